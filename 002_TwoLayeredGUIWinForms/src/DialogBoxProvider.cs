using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms
{
    public class DialogBoxProvider : FormProvider, IDialogBoxProvider
    {
        public ButtonDef Show(DialogBoxSettings settings, DialogElement root)
        {
            using (var form = DialogBox.Create(settings, root))
            {
                InvokeAdjustForm(form);
                form.ShowDialog();
                // A form closed without a button, for example through the title bar, reports the
                // close button.
                return form.ClosingButton ?? ButtonDef.CloseButton;
            }
        }
    }
}
