/*
 * Settable button definitions for a wizard display's back, next, cancel and finish buttons.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IWizardDisplayButtons
    {
        ButtonDef BackButton { get; set; }
        ButtonDef NextButton { get; set; }
        ButtonDef CancelButton { get; set; }
        ButtonDef FinishButton { get; set; }
    }
}
