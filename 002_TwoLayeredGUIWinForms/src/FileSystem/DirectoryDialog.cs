using System;
using System.Windows.Forms;
using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.WinForms.FileSystem
{
    /// <summary>
    /// Lets the user choose a directory, through the Windows Forms folder browser.
    /// </summary>
    public static class DirectoryDialog
    {
        /// <summary>
        /// Returns the chosen directory, or null when the dialog was canceled.
        /// </summary>
        public static string SelectDirectory(DirectoryDialogSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = settings.IsDirectoryCreationAppropriate })
            {
                // With no initial selection, the dialog opens at its own default location.
                if (settings.InitialSelection != null)
                    dialog.SelectedPath = settings.InitialSelection;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
