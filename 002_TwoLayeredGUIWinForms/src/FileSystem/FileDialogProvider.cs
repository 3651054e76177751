namespace TwoLayeredGUI.WinForms.FileSystem
{
    /// <summary>
    /// Provides access to the Windows Forms <see cref="System.Windows.Forms.FileDialog"/> class.
    /// </summary>
    public class FileDialogProvider : TwoLayeredGUI.FileSystem.IFileDialogProvider
    {
        /// <summary>
        /// Selects a file using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog</param>
        /// <returns>
        /// The full path of the file, or <c>null</c> if the user canceled the dialog.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public string SelectFile(TwoLayeredGUI.FileSystem.FileDialogSettings settings)
        {
            // Forwards unchanged, so validation and the null-on-cancel result come from the static
            // FileDialog.SelectFile.
            return FileDialog.SelectFile(settings);
        } // SelectFile

        /// <summary>
        /// Selects one or more files using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog</param>
        /// <returns>
        /// The full paths of the files, or <c>null</c> if the user canceled the dialog.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public string[] SelectFiles(TwoLayeredGUI.FileSystem.FileDialogSettings settings)
        {
            // Forwards unchanged; in save mode this shows the list-based dialog instead of the
            // native multi-select dialog.
            return FileDialog.SelectFiles(settings);
        } // SelectFiles
    } // class FileDialogProvider
} // namespace TwoLayeredGUI.WinForms.FileSystem
