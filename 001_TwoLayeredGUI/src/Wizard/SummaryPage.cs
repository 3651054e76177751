using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A wizard page that shows a text made from the settings, for instance to check them before
    /// they are used.
    /// </summary>
    [Serializable]
    public class SummaryPage<TSettings> : WizardPage<TSettings>
        where TSettings : class
    {
        private readonly Func<IWizardController<TSettings>, string> loadSummaryFunc;

        public SummaryPage(string title, string description, Func<IWizardController<TSettings>, string> loadSummaryFunc)
            : base(title, description)
        {
            if (loadSummaryFunc == null)
                throw new ArgumentNullException("loadSummaryFunc");
            this.loadSummaryFunc = loadSummaryFunc;
        }

        public virtual string LoadSummary(IWizardController<TSettings> controller)
        {
            return loadSummaryFunc(controller) ?? "";
        }
    }
}
