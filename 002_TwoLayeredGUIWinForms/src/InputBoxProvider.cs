/*
 * Shows input boxes through InputBox, with no custom control factory, letting AdjustForm
 * subscribers change each form first.
 */
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
    public class InputBoxProvider : FormProvider, IInputBoxProvider
    {
        public bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            return InputBox.Show(settings, null, InvokeAdjustForm, out resultingValues);
        }
    }
}
