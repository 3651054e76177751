namespace TwoLayeredGUI.WinForms.FileSystem
{
    /// <summary>
    /// Provides access to the Windows Forms directory dialog.
    /// </summary>
    public class DirectoryDialogProvider : TwoLayeredGUI.FileSystem.IDirectoryDialogProvider
    {
        /// <summary>
        /// Selects a directory using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the directory dialog</param>
        /// <returns>
        /// The full path of the directory, or <c>null</c> if the user canceled the dialog.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public string SelectDirectory(TwoLayeredGUI.FileSystem.DirectoryDialogSettings settings)
        {
            // Forwards unchanged, so null handling and the null-on-cancel result come from the
            // static DirectoryDialog helper; this class only adapts it to the provider interface.
            return DirectoryDialog.SelectDirectory(settings);
        }
    } // class DirectoryDialogProvider
} // namespace TwoLayeredGUI.WinForms.FileSystem
