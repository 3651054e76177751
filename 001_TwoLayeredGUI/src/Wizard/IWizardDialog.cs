/*
 * Wizard display that also carries a settable window title.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IWizardDialog<TSettings, TGui> : IWizardDisplay<TSettings, TGui> where TSettings : class
    {
        string Title { get; set; }
    }
}
