namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// Instantiates progress dialogs for programming on top of the Windows Presentation Foundation (WPF).
    /// </summary>
    public class ProgressDialogProvider : IProgressDialogProvider
    {

        /// <summary>
        /// Creates a progress dialog.
        /// </summary>
        /// <param name="settings">The settings for the progress dialog.</param>
        /// <returns>The progress dialog controller.</returns>
        public IProgressDialogController Create(ProgressDialogSettings settings)
        {
            // Delegates to the static factory, so a null settings argument causes the same
            // ArgumentNullException.
            return ProgressDialog.Create(settings);
        }

    }
}
