using System;

using CommonIO = System.IO;

using Gtk;
using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.Gtk.FileSystem
{
    /// <summary>
    /// Simplifies calling a dialog that allows the user to select a directory.
    /// Cannot be inherited.
    /// </summary>
    public static class DirectoryDialog
    {
        /// <summary>
        /// Opens a dialog, allowing the user to select a directory.
        /// </summary>
        /// <param name="settings">The settings of the dialog.</param>
        /// <returns>The directory the user selected, or a null/empty reference if the dialog was cancelled.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> is a null reference.</exception>
        public static string SelectDirectory(DirectoryDialogSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            // A CreateFolder action lets the user create a new folder as well as choose an
            // existing one.
            using (var dialog = new FileChooserDialog("",
                null,
                settings.IsDirectoryCreationAppropriate ? FileChooserAction.CreateFolder : FileChooserAction.SelectFolder,
                GtkUtilities.GetAccessString(ButtonDef.OkButton.Text), ResponseType.Ok,
                GtkUtilities.GetAccessString(ButtonDef.CancelButton.Text), ResponseType.Cancel))
            {
                // With no initial selection, the chooser opens at its own default location.
                if (settings.InitialSelection != null)
                    dialog.SelectFilename(settings.InitialSelection);

                try
                {
                    var result = dialog.Run();
                    // Closing or cancelling gives a response other than Ok and returns null.
                    if (result == (int)ResponseType.Ok)
                        return dialog.Filename;
                    else
                        return null;
                }
                finally
                {
                    // Destroy is called before the using block disposes the dialog, so the window
                    // closes even if Run throws.
                    dialog.Destroy();
                }
            }
        }
        /// <summary>
        /// Opens a dialog, allowing the user to select a directory.
        /// </summary>
        /// <returns>The directory the user selected, or a null/empty reference if the dialog was cancelled.</returns>
        public static string SelectDirectory()
        {
            return SelectDirectory(new DirectoryDialogSettings());
        }
    }
}
