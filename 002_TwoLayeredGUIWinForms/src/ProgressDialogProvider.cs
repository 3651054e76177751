namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// A class for implementing <see cref="IProgressDialogProvider" /> using Windows Forms.
    /// </summary>
    public class ProgressDialogProvider : IProgressDialogProvider
    {
        /// <summary>
        /// Creates a Windows Forms progress dialog box from the specified settings.
        /// Same as <see cref="ProgressDialog.Create(ProgressDialogSettings)" />.
        /// </summary>
        /// <param name="settings">The settings of the progress dialog.</param>
        /// <returns>The newly created <see cref="IProgressDialogController" /> object.</returns>
        public IProgressDialogController Create(ProgressDialogSettings settings)
        {
            // Kept identical to ProgressDialog.Create, so both entry points produce the same
            // controller.
            return ProgressDialog.Create(settings);
        }
    }
}
