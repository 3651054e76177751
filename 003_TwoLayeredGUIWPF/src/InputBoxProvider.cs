/*
 * Adapts InputBox to IInputBoxProvider, with no custom control factory and the inherited
 * InvokeAdjustWindow as window callback.
 */
namespace TwoLayeredGUI.WPF
{
    using System.Windows;
    using TwoLayeredGUI.ValueInput;

    public class InputBoxProvider : WindowProvider, IInputBoxProvider
    {
        public bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            return InputBox.Show(settings, null, InvokeAdjustWindow, out resultingValues);
        }
    }
}
