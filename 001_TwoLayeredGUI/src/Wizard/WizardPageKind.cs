/*
 * Distinguishes wizard settings pages from text pages.
 */
namespace TwoLayeredGUI.Wizard
{
    public enum WizardPageKind
    {
        SettingsPage,
        TextPage,
    }
}
