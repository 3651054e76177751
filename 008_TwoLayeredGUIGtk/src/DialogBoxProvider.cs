using Gtk;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Generates and presents a <see cref="ButtonWindow"/> dialog box using GTK# widgets.
    /// </summary>
    public class DialogBoxProvider : WindowProvider, IDialogBoxProvider
    {
        /// <summary>
        /// Displays a dialog box based on the specified settings and root element.
        /// </summary>
        /// <param name="settings">The settings for the dialog box.</param>
        /// <param name="root">The root of <see cref="DialogElement"/> tree to be displayed within the dialog box.</param>
        /// <returns>The specific button that the user chose to close the dialog.</returns>
        public ButtonDef Show(DialogBoxSettings settings, DialogElement root)
        {
            // The window is disposed when the modal run returns, so handlers must not keep it
            // beyond that.
            using (var buttonWindow = DialogBox.Create(settings, root))
            {
                InvokeAdjustWindow(buttonWindow);
                // Blocks until the dialog closes and returns the button that closed it.
                return buttonWindow.Run();
            }
        }
    }
}
