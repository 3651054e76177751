using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.Gtk.FileSystem
{
    /// <summary>
    /// Generates and presents a dialog box based on <see cref="DirectoryDialogSettings"/>-based instructions
    /// using GTK# widgets.
    /// </summary>
    public class DirectoryDialogProvider : IDirectoryDialogProvider
    {
        /// <summary>
        /// Displays the folder-selection dialog to the user, applying the specified settings.
        /// Allows the user to choose a new or existing folder.
        /// </summary>
        /// <param name="settings">The settings for the dialog.</param>
        /// <returns>The folder the user selected, or a null/empty reference if the dialog was cancelled.</returns>
        public string SelectDirectory(DirectoryDialogSettings settings)
        {
            // Forwards to the static dialog, so a null settings argument throws the same
            // exception.
            return DirectoryDialog.SelectDirectory(settings);
        }
    }
}
