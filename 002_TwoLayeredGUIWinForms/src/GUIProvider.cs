using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.WinForms.FileSystem;
using TwoLayeredGUI.WinForms.Wizard;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// Provides an implementation of <see cref="IGUIProvider"/> for <see cref="T:TwoLayeredGUI.WinForms"/>.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
        MessageId = "GUI", Justification = "In accordance with the library name, GUI is written in capitals here.")]
    public class GUIProvider : IGUIProvider
    {
        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.MessageBoxProvider"/> class.
        /// </summary>
        private readonly MessageBoxProvider messageBox = new MessageBoxProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.InputBoxProvider"/> class.
        /// </summary>
        private readonly InputBoxProvider inputBox = new InputBoxProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.ProgressDialogProvider"/> class.
        /// </summary>
        private readonly ProgressDialogProvider progressDialog = new ProgressDialogProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.FileSystem.FileDialogProvider"/> class.
        /// </summary>
        private readonly FileDialogProvider fileDialog = new FileDialogProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.FileSystem.DirectoryDialogProvider"/> class.
        /// </summary>
        private readonly DirectoryDialogProvider directoryDialog = new DirectoryDialogProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.Wizard.WizardDialogProvider"/> class.
        /// </summary>
        private readonly WizardDialogProvider wizardDialog = new WizardDialogProvider();

        /// <summary>
        /// A reference to an object implementing the <see cref="TwoLayeredGUI.WinForms.DialogBoxProvider"/> class.
        /// </summary>
        private readonly DialogBoxProvider dialogBox = new DialogBoxProvider();

        #region IGUIProvider Members

        #region MessageBox

        /// <inheritdoc />
        public MessageBoxProvider MessageBox
        {
            // The typed public property and the explicit interface property return the same
            // instance, so callers get one provider whichever way they reach it.
            get { return this.messageBox; }
        } // MessageBox

        /// <inheritdoc />
        IMessageBoxProvider IGUIProvider.MessageBox
        {
            get { return this.messageBox; }
        } // MessageBox

        /// <inheritdoc />
        public bool SupportsMessageBox
        {
            // Every Supports flag is a constant true, because each provider here is created
            // eagerly and is never null.
            get { return true; }
        } // SupportsMessageBox

        #endregion // MessageBox

        #region InputBox

        /// <inheritdoc />
        public InputBoxProvider InputBox
        {
            get { return this.inputBox; }
        } // InputBox

        /// <inheritdoc />
        IInputBoxProvider IGUIProvider.InputBox
        {
            get { return this.inputBox; }
        } // InputBox

        /// <inheritdoc />
        public bool SupportsInputBox
        {
            get { return true; }
        } // SupportsInputBox

        #endregion // InputBox

        #region ProgressDialog

        /// <inheritdoc />
        public ProgressDialogProvider ProgressDialog
        {
            get { return this.progressDialog; }
        } // ProgressDialog

        /// <inheritdoc />
        IProgressDialogProvider IGUIProvider.ProgressDialog
        {
            get { return this.progressDialog; }
        } // ProgressDialog

        /// <inheritdoc />
        public bool SupportsProgressDialog
        {
            get { return true; }
        } // SupportsProgressDialog

        #endregion // ProgressDialog

        #region FileDialog

        /// <inheritdoc />
        public FileDialogProvider FileDialog
        {
            get { return this.fileDialog; }
        } // FileDialog

        /// <inheritdoc />
        TwoLayeredGUI.FileSystem.IFileDialogProvider IGUIProvider.FileDialog
        {
            get { return this.fileDialog; }
        } // FileDialog

        /// <inheritdoc />
        public bool SupportsFileDialog
        {
            get { return true; }
        } // SupportsFileDialog

        #endregion // FileDialog

        #region DirectoryDialog

        /// <inheritdoc />
        public DirectoryDialogProvider DirectoryDialog
        {
            get { return this.directoryDialog; }
        } // DirectoryDialog

        /// <inheritdoc />
        TwoLayeredGUI.FileSystem.IDirectoryDialogProvider IGUIProvider.DirectoryDialog
        {
            get { return this.directoryDialog; }
        } // DirectoryDialog

        /// <inheritdoc />
        public bool SupportsDirectoryDialog
        {
            get { return true; }
        } // SupportsDirectoryDialog

        #endregion // DirectoryDialog

        #region WizardDialog

        /// <inheritdoc />
        public WizardDialogProvider WizardDialog
        {
            get { return this.wizardDialog; }
        } // WizardDialog

        /// <inheritdoc />
        TwoLayeredGUI.Wizard.IWizardDialogProvider IGUIProvider.WizardDialog
        {
            get { return this.wizardDialog; }
        } // WizardDialog

        /// <inheritdoc />
        public bool SupportsWizardDialog
        {
            get { return true; }
        } // SupportsWizardDialog

        #endregion // WizardDialog

        #region DialogBox

        /// <inheritdoc />
        public DialogBoxProvider DialogBox
        {
            get { return this.dialogBox; }
        } // DialogBox

        /// <inheritdoc />
        IDialogBoxProvider IGUIProvider.DialogBox
        {
            get { return this.dialogBox; }
        } // DialogBox

        /// <inheritdoc />
        public bool SupportsDialogBox
        {
            // Callers that check Supports flags before use will always find the dialog box
            // available in this layer.
            get { return true; }
        } // SupportsDialogBox

        #endregion // DialogBox

        #endregion // IGUIProvider Members
    } // class GUIProvider
} // namespace TwoLayeredGUI.WinForms
