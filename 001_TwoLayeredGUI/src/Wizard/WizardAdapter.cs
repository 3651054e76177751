/*
 * Lets a wizard written for one settings type run inside a wizard list for another. Each time a
 * page runs, settingsFunc maps the outer settings to the inner type, and every other member
 * forwards to the wrapped wizard. Sub-wizards come back wrapped in new adapters with the same
 * function, so the whole subtree sees mapped settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace TwoLayeredGUI.Wizard {
  [Serializable]
  public class WizardAdapter<TSettings, TSpecialSettings> : WizardAdapterBase<TSettings>, IRunnableWizard<TSettings> where TSettings : class where TSpecialSettings : class {
    public WizardAdapter(IRunnableWizard<TSpecialSettings> wizard, Func<TSettings, TSpecialSettings> settingsFunc) {
      if (wizard == null)
        throw new ArgumentNullException("wizard");
      if (settingsFunc == null)
        throw new ArgumentNullException("settingsFunc");
      this.wizard = wizard;
      this.settingsFunc = settingsFunc;
    }


    #region IRunnableWizard<TSettings> メンバ

    public int PageCount {
      get { return wizard.PageCount; }
    }

    public IActivePage<TGui> RunPage<TGui>(IInternalWizardController controller, int index, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory, TGui parent) {
      // The mapping runs on every page run, not once per wizard. If the inner wizard is a Wizard,
      // a null result makes its ActivePage throw ArgumentNullException.
      return wizard.RunPage(controller, index, settingsFunc(settings), factoryDirectory, parent);
    }

    public IWizardPage GetPage(int index) {
      return wizard.GetPage(index);
    }

    public int SubWizardCount {
      get { return wizard.SubWizardCount; }
    }

    public IRunnableWizard<TSettings> GetSubWizard(int index) {
      // A new adapter is built on every call, so reference comparisons between results fail;
      // IsWizard is the way to match them.
      return new WizardAdapter<TSettings, TSpecialSettings>(wizard.GetSubWizard(index), settingsFunc);
    }

    public bool IsWizard<TWizardSettings>(IRunnableWizard<TWizardSettings> wizard) where TWizardSettings : class {
      // Matches the adapter itself or anything the inner wizard recognises, so a list lookup finds
      // an entry whether it is given the adapter or the wrapped wizard.
      return ReferenceEquals(wizard, this) || this.wizard.IsWizard(wizard);
    }

    #endregion


    internal sealed override Type SpecialSettingsType {
      get { return typeof(TSpecialSettings); }
    }


    private readonly IRunnableWizard<TSpecialSettings> wizard;
    private readonly Func<TSettings, TSpecialSettings> settingsFunc;
  }
}
