/*
 * Hosts a wizard: LaunchWizard starts it with settings and GUI factories, the bool-returning
 * ClearWizard removes it, and CanClearWizard with its change event reports whether clearing is
 * possible.
 */
using System;

namespace TwoLayeredGUI.Wizard
{
    public interface IWizardDisplay<TSettings, TGui> : IWizardDisplayButtons
        where TSettings : class
    {
        void LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory);
        bool ClearWizard();
        bool CanClearWizard { get; }
        event EventHandler CanClearWizardChanged;
    }
}
