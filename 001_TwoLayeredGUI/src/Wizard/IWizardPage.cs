/*
 * Wizard page metadata: title, description, kind and settable Allow flags for the four navigation
 * buttons.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IWizardPage
    {
        string Title { get; }
        string Description { get; }
        WizardPageKind Kind { get; }

        bool AllowBack { get; set; }
        bool AllowNext { get; set; }
        bool AllowCancel { get; set; }
        bool AllowFinish { get; set; }
    }
}
