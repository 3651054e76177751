/*
 * Wizard structure usable for any GUI type: pages are indexed up to PageCount and started through
 * RunPage with a controller, settings, a GUI factory directory and a parent GUI; sub-wizards are
 * indexed the same way up to SubWizardCount.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IRunnableWizard<TSettings> where TSettings : class
    {
        int PageCount { get; }
        IActivePage<TGui> RunPage<TGui>(IInternalWizardController controller, int index, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory, TGui parent);
        IWizardPage GetPage(int index);

        int SubWizardCount { get; }
        IRunnableWizard<TSettings> GetSubWizard(int index);
        bool IsWizard<TSpecialSettings>(IRunnableWizard<TSpecialSettings> wizard) where TSpecialSettings : class;
    }
}
