/*
 * Tests the message box helpers and the result memory with a provider that answers without showing
 * anything. The provider counts its calls, keeps the last settings and returns the button of the
 * set kind, or the preselected button when no kind is set, together with a fixed remember flag.
 * The memory tests check that a choice is reused only when the provider reports that it should be
 * remembered, and that Yes to all stands for Yes only within one operation.
 */
using System;
using System.Linq;
using TwoLayeredGUI;
using TwoLayeredGUI.GUIProviderExtension;
using TwoLayeredGUI.Samples.SampleCore;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class MessageBoxTests
    {
        /// <summary>
        /// Answers with the button of the given kind, or the preselected one, as a user would.
        /// </summary>
        private sealed class AnsweringProvider : IMessageBoxProvider
        {
            public DefaultButtonKind? Answer;
            public bool Remember;
            public int Calls;
            public MessageBoxSettings LastSettings;

            public ButtonDef Show(MessageBoxSettings settings, out bool rememberChoice)
            {
                Calls++;
                LastSettings = settings;
                rememberChoice = Remember;
                // First throws if no button of the wanted kind is present.
                return Answer.HasValue
                    ? settings.ControlButtons.First(button => button.Kind == Answer.Value)
                    : settings.ControlButtons[settings.PreselectedControlButton];
            }
        }

        [Fact]
        public void UtilitiesPreselectTheButtonOfTheGivenKind()
        {
            var provider = new AnsweringProvider();
            var result = provider.Show("Go on?", DefaultButtonKind.No, ButtonDef.YesButton, ButtonDef.NoButton);
            Assert.Same(ButtonDef.NoButton, result);
            // No is the second of the two buttons, so its index is 1. Answer is unset, so the
            // result comes from that preselected button.
            Assert.Equal(1, provider.LastSettings.PreselectedControlButton);
            Assert.Equal("Go on?", provider.LastSettings.Message);
        }

        [Fact]
        public void ExceptionMessagesOfferDetailsBehindAButtonThatDoesNotClose()
        {
            var settings = new MessageBoxSettings(new InvalidOperationException("broken"));
            Assert.Equal("broken", settings.Message);
            Assert.Contains("InvalidOperationException", settings.Details);
            // An exception yields its message as the text, details that contain its type, and a
            // Close button followed by a ShowDetails button.
            Assert.Equal(new[] { DefaultButtonKind.Close, DefaultButtonKind.ShowDetails }, settings.ControlButtons.ButtonKindList.ToArray());
            Assert.True(settings.HideDetails);
            Assert.False(settings.ControlButtons[1].IsCloseButton);
            // The details button does not close the box, so Close at index 0 is the button found
            // for cancelling.
            Assert.Equal(0, settings.FindCancelControlButton());

            var fromTemplate = new MessageBoxSettings(settings, new InvalidOperationException("again"), ButtonDef.OkButton);
            // The buttons passed in replace the template's buttons.
            Assert.Equal(new[] { DefaultButtonKind.Ok }, fromTemplate.ControlButtons.ButtonKindList.ToArray());
        }

        [Fact]
        public void MemoryRemembersOnlyChoicesTheUserAskedToKeep()
        {
            var provider = new AnsweringProvider { Answer = DefaultButtonKind.No };
            var memory = new MessageResultMemory(provider);
            var settings = Example.GetConfirmationMessage();

            Assert.Equal(DefaultButtonKind.No, memory.ShowMessageBox("q", settings).Kind);
            // Nothing is kept, because the provider did not ask to remember the choice.
            Assert.False(memory.Contains("q"));

            provider.Remember = true;
            memory.ShowMessageBox("q", settings);
            provider.Answer = DefaultButtonKind.Yes;
            // The remembered No is returned without asking, even though the provider would now
            // answer Yes.
            Assert.Equal(DefaultButtonKind.No, memory.ShowMessageBox("q", settings).Kind);
            // Only the call with remembering off and the call with it on reached the provider.
            Assert.Equal(2, provider.Calls);
        }

        [Fact]
        public void MemoryTurnsYesToAllIntoYesUntilTheOperationEnds()
        {
            var provider = new AnsweringProvider { Answer = DefaultButtonKind.YesToAll };
            var memory = new MessageResultMemory(provider);
            var settings = new MessageBoxSettings("Overwrite?", ButtonDef.YesButton, ButtonDef.YesToAllButton, ButtonDef.NoButton);

            memory.StartOperation();
            memory.ShowMessageBox("overwrite", settings);
            // Within the operation, the earlier Yes to all is answered as plain Yes, without a
            // second call.
            Assert.Same(ButtonDef.YesButton, memory.ShowMessageBox("overwrite", settings));
            Assert.Equal(1, provider.Calls);

            memory.FinishOperation();
            memory.ShowMessageBox("overwrite", settings);
            // After the operation ends, the provider is asked again.
            Assert.Equal(2, provider.Calls);
            // A memory built without a provider cannot show anything, so it throws.
            Assert.Throws<InvalidOperationException>(() => new MessageResultMemory().ShowMessageBox("x", settings));
        }
    }
}
