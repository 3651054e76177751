using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.WPF.FileSystem
{
    /// <summary>
    /// Implements an <see cref="IFileDialogProvider"/> that shows the WPF <see cref="FileDialog"/> to the user.
    /// </summary>
    public class FileDialogProvider : IFileDialogProvider
    {
        /// <summary>
        /// Selects a file using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog.</param>
        /// <returns>The full path of the file, or <c>null</c> if the user canceled the dialog.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="settings"/> is null.</exception>
        public string SelectFile(FileDialogSettings settings)
        {
            return FileDialog.SelectFile(settings);
        }

        /// <summary>
        /// Selects one or more files using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog.</param>
        /// <returns>The full paths of the files, or <c>null</c> if the user canceled the dialog.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="settings"/> is null.</exception>
        public string[] SelectFiles(FileDialogSettings settings)
        {
            return FileDialog.SelectFiles(settings);
        }
    }
}
