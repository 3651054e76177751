/*
 * Bundles one WPF-backed provider for each dialog kind behind the IGUIProvider interface. Each
 * provider is created once with the GUIProvider and kept in a readonly field, so every read of a
 * property returns the same instance for the object's lifetime. Every dialog kind is exposed
 * twice: as a public property typed as the concrete WPF provider, for callers who need its extra
 * members, and as an explicit interface property that returns that same object under the abstract
 * provider type. Every Supports flag returns true, so callers going through the interface never
 * need a fallback for this implementation.
 */
namespace TwoLayeredGUI.WPF
{
    using System.Diagnostics.CodeAnalysis;
    using TwoLayeredGUI.FileSystem;
    using TwoLayeredGUI.ValueInput;
    using TwoLayeredGUI.Wizard;
    using TwoLayeredGUI.WPF.FileSystem;
    using TwoLayeredGUI.WPF.Wizard;


    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "GUI", Justification = "In accordance with the library name, GUI is written in capitals here.")]
    public class GUIProvider : IGUIProvider
    {
        /// <summary>
        /// Created eagerly; because the instance never changes, state a caller sets on a provider
        /// stays in effect for all later dialogs shown through this GUIProvider.
        /// </summary>
        private readonly MessageBoxProvider messageBox = new MessageBoxProvider();
        private readonly InputBoxProvider inputBox = new InputBoxProvider();
        private readonly ProgressDialogProvider progressDialog = new ProgressDialogProvider();
        private readonly FileDialogProvider fileDialog = new FileDialogProvider();
        private readonly DirectoryDialogProvider directoryDialog = new DirectoryDialogProvider();
        private readonly WizardDialogProvider wizardDialog = new WizardDialogProvider();
        private readonly DialogBoxProvider dialogBox = new DialogBoxProvider();


        public MessageBoxProvider MessageBox { get { return this.messageBox; } }

        /// <summary>
        /// Explicit implementation, so code holding a GUIProvider sees the concrete type while code
        /// holding IGUIProvider sees only the interface, both backed by the same field.
        /// </summary>
        IMessageBoxProvider IGUIProvider.MessageBox { get { return this.messageBox; } }

        public bool SupportsMessageBox { get { return true; } }


        public InputBoxProvider InputBox { get { return this.inputBox; } }

        IInputBoxProvider IGUIProvider.InputBox { get { return this.inputBox; } }

        public bool SupportsInputBox { get { return true; } }


        public ProgressDialogProvider ProgressDialog { get { return this.progressDialog; } }

        IProgressDialogProvider IGUIProvider.ProgressDialog { get { return this.progressDialog; } }

        public bool SupportsProgressDialog { get { return true; } }


        public FileDialogProvider FileDialog { get { return this.fileDialog; } }

        IFileDialogProvider IGUIProvider.FileDialog { get { return this.fileDialog; } }

        public bool SupportsFileDialog { get { return true; } }


        public DirectoryDialogProvider DirectoryDialog { get { return this.directoryDialog; } }

        IDirectoryDialogProvider IGUIProvider.DirectoryDialog { get { return this.directoryDialog; } }

        public bool SupportsDirectoryDialog { get { return true; } }


        public WizardDialogProvider WizardDialog { get { return this.wizardDialog; } }

        IWizardDialogProvider IGUIProvider.WizardDialog { get { return this.wizardDialog; } }

        public bool SupportsWizardDialog { get { return true; } }


        public DialogBoxProvider DialogBox { get { return this.dialogBox; } }

        IDialogBoxProvider IGUIProvider.DialogBox { get { return this.dialogBox; } }

        public bool SupportsDialogBox { get { return true; } }
    }
}
