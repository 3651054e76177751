using System;
using System.Windows.Forms;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// The base of the providers that show a form; <see cref="AdjustForm"/> lets the caller change
    /// each form before it is shown.
    /// </summary>
    public abstract class FormProvider
    {
        public event Action<Form> AdjustForm;

        protected void InvokeAdjustForm(Form form)
        {
            if (form == null)
                throw new ArgumentNullException("form");

            if (AdjustForm != null)
                AdjustForm(form);
        }
    }
}
