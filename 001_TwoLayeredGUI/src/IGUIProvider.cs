/*
 * Single access point to a GUI backend's dialog providers: message box, input box, progress
 * dialog, file dialog, directory dialog, wizard dialog and dialog box. Each provider property is
 * paired with a Supports flag, so callers can test what the backend offers.
 */
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI
{
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "GUI", Justification = "In accordance with the library name, GUI is written in capitals here.")]
    public interface IGUIProvider
    {
        /// <summary>
        /// Check SupportsMessageBox before relying on this provider, since the interface itself
        /// does not say what an unsupporting backend returns here.
        /// </summary>
        IMessageBoxProvider MessageBox { get; }
        bool SupportsMessageBox { get; }

        IInputBoxProvider InputBox { get; }
        bool SupportsInputBox { get; }

        IProgressDialogProvider ProgressDialog { get; }
        bool SupportsProgressDialog { get; }

        IFileDialogProvider FileDialog { get; }
        bool SupportsFileDialog { get; }

        IDirectoryDialogProvider DirectoryDialog { get; }
        bool SupportsDirectoryDialog { get; }

        IWizardDialogProvider WizardDialog { get; }
        bool SupportsWizardDialog { get; }

        IDialogBoxProvider DialogBox { get; }
        bool SupportsDialogBox { get; }
    }
}
