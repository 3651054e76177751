/*
 * Creates a page GUI under a parent for a controller, with FreePage releasing a GUI it created.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IWizardGuiFactory<TSettings, TGui>
        where TSettings : class
    {
        TGui CreatePage(IWizardController<TSettings> controller, TGui parent);
        void FreePage(IWizardController<TSettings> controller, TGui gui);
    }
}
