/*
 * Tests how a dynamic GUI provider hands out registered dialog providers, refuses or replaces them
 * and defers to a fallback, and how a wrapper passes calls on. The nested directory provider
 * answers every request with a fixed path, which lets each test tell the registered instances
 * apart.
 */
using System;
using TwoLayeredGUI;
using TwoLayeredGUI.FileSystem;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class ProviderTests
    {
        private sealed class DirectoryProvider : IDirectoryDialogProvider
        {
            private readonly string answer;

            public DirectoryProvider(string answer)
            {
                this.answer = answer;
            }

            public string SelectDirectory(DirectoryDialogSettings settings)
            {
                return answer;
            }
        }

        [Fact]
        public void DynamicProviderHandsOutWhatIsRegisteredAndRefusesTheRest()
        {
            var provider = new DynamicGUIProvider();
            Assert.False(provider.SupportsDirectoryDialog);
            // A kind that is not registered reports false, and its getter throws instead of
            // returning null.
            Assert.Throws<NotSupportedException>(() => provider.DirectoryDialog);

            provider.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/a"));

            Assert.True(provider.SupportsDirectoryDialog);
            Assert.Equal("/a", provider.DirectoryDialog.SelectDirectory(new DirectoryDialogSettings()));
            // Without the type argument, the type is inferred as the nested class rather than the
            // interface, and this call is refused.
            Assert.Throws<ArgumentException>(() => provider.RegisterProvider(new DirectoryProvider("/b")));
        }

        [Fact]
        public void DynamicProviderOverwritesOnlyWhileAllowed()
        {
            var provider = new DynamicGUIProvider();
            provider.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/a"));
            provider.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/b"));
            // While overwriting is allowed, the later registration replaces the earlier one. The
            // null settings argument goes to the stub, which does not use it.
            Assert.Equal("/b", provider.DirectoryDialog.SelectDirectory(null));

            provider.AllowOverwrite = false;
            // Once overwriting is off, a second registration throws and leaves the existing
            // provider in place.
            Assert.Throws<InvalidOperationException>(
                () => provider.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/c")));
            Assert.Equal("/b", provider.DirectoryDialog.SelectDirectory(null));
        }

        [Fact]
        public void DynamicProviderFallsBackForWhatItLacks()
        {
            var fallback = new DynamicGUIProvider();
            fallback.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/fallback"));
            var provider = new DynamicGUIProvider { Fallback = fallback };

            // Support for what the provider lacks is taken from the fallback, and a kind that
            // neither of them has stays unsupported.
            Assert.True(provider.SupportsDirectoryDialog);
            Assert.False(provider.SupportsFileDialog);
            Assert.Equal("/fallback", provider.DirectoryDialog.SelectDirectory(null));
            Assert.Throws<NotSupportedException>(() => provider.FileDialog);

            provider.RegisterProvider<IDirectoryDialogProvider>(new DirectoryProvider("/own"));
            // The provider's own registration takes precedence over the fallback's.
            Assert.Equal("/own", provider.DirectoryDialog.SelectDirectory(null));
        }

        [Fact]
        public void WrapperPassesCallsOn()
        {
            var inner = new DynamicGUIProvider();
            var directoryProvider = new DirectoryProvider("/x");
            inner.RegisterProvider<IDirectoryDialogProvider>(directoryProvider);
            var wrapper = new GUIProviderWrapper(inner);

            // The wrapper returns the very same instance that was registered.
            Assert.Same(directoryProvider, wrapper.DirectoryDialog);
            Assert.True(wrapper.SupportsDirectoryDialog);
            // Unsupported kinds show through the wrapper unchanged, including the throwing getter.
            Assert.False(wrapper.SupportsMessageBox);
            Assert.Throws<NotSupportedException>(() => wrapper.MessageBox);
        }
    }
}
