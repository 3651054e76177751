using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// A form with a bar of defined buttons. Clicking a closing button sets
    /// <see cref="ClosingButton"/> and closes the form; a details button shows and hides the
    /// details area.
    /// </summary>
    public class ButtonForm : Form
    {
        private ButtonDef closingButton;
        private bool detailsVisible;
        private FormCloseMode closeMode = FormCloseMode.Close;
        private readonly List<IDisposable> unmanagedObjects = new List<IDisposable>();

        public ButtonForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// The button that closed the form, or null while it is open or when it was closed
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
                        this.Close(closeMode);
                }
            }
        }

        /// <summary>
        /// Shows the form modally and returns the button that closed it; a form closed otherwise,
        /// for example through the title bar, reports the close button.
        /// </summary>
        public new ButtonDef ShowDialog()
        {
            base.ShowDialog();
            return closingButton ?? ButtonDef.CloseButton;
        }

        /// <summary>
        /// What setting <see cref="ClosingButton"/> does to the form.
        /// </summary>
        public FormCloseMode CloseMode
        {
            get { return closeMode; }
            set { closeMode = value; }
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
                    foreach (var button in this.GetAllChildren().OfType<IDetailsButton>())
                        button.UpdateDetailsState(detailsVisible);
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
            foreach (var ctl in this.GetAllChildren())
            {
                var button = ctl as IDefinedButton;
                if (button != null && button.Settings.RequiresValidInput)
                    ctl.Enabled = isValid;
            }
        }

        /// <summary>
        /// Hands objects such as fonts and bitmaps to the form, which disposes them with itself.
        /// </summary>
        public void RegisterUnmanaged(IEnumerable<IDisposable> objects)
        {
            if (objects == null)
                throw new ArgumentNullException("objects");
            foreach (var obj in objects)
            {
                if (obj == null)
                    throw new ArgumentNullException("objects contained null.", (Exception)null);
                unmanagedObjects.Add(obj);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                foreach (var obj in unmanagedObjects)
                    obj.Dispose();
                unmanagedObjects.Clear();
            }
        }
    }
}
