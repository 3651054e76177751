/*
 * Launches a wizard in a dialog with the given settings, returning a bool result.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IWizardDialogProvider
    {
        bool LaunchWizard<TSettings>(WizardDialogSettings dialogSettings, IRunnableWizard<TSettings> wizard, TSettings settings) where TSettings : class;
    }
}
