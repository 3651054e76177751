using System;
using System.Linq;
using System.Windows;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// A window with a bar of defined buttons. Clicking a closing button sets
    /// <see cref="ClosingButton"/> and closes the window; a details button shows and hides the
    /// details area.
    /// </summary>
    public class ButtonWindow : Window
    {
        private ButtonDef closingButton;
        private bool detailsVisible;

        /// <summary>
        /// The button that closed the window, or null while it is open or when it was closed
        /// otherwise.
        /// </summary>
        public ButtonDef ClosingButton
        {
            get { return closingButton; }
            set
            {
                if (closingButton != value)
                {
                    closingButton = value;
                    if (value != null)
                        Close();
                }
            }
        }

        /// <summary>
        /// Shows the window modally and returns the button that closed it; a window closed
        /// otherwise, for example through the title bar, reports the close button.
        /// </summary>
        public new ButtonDef ShowDialog()
        {
            base.ShowDialog();
            return closingButton ?? ButtonDef.CloseButton;
        }

        public bool DetailsVisible
        {
            get { return detailsVisible; }
            set
            {
                if (detailsVisible != value)
                {
                    detailsVisible = value;
                    EventHandler handler = detailsVisible ? DetailsShown : DetailsHidden;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler DetailsShown;

        public event EventHandler DetailsHidden;

        /// <summary>
        /// Enables the buttons that require valid input only while the input is valid.
        /// </summary>
        public void UpdateValidationResult(bool isValid)
        {
            foreach (var element in this.GetAllVisualChildren().OfType<UIElement>())
            {
                var button = element as IDefinedButton;
                if (button != null && button.Settings.RequiresValidInput)
                    element.IsEnabled = isValid;
            }
        }
    }
}
