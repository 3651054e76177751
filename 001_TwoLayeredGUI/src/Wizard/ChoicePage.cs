using System;
using System.Collections.Generic;
using System.Linq;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A wizard page on which one of several options is chosen, shown as exclusive options or as
    /// a list.
    /// </summary>
    [Serializable]
    public class ChoicePage<TSettings> : WizardPage<TSettings>
        where TSettings : class
    {
        private readonly IImmutableArray<BooleanValue> options;
        private readonly Func<IWizardController<TSettings>, int> loadChoiceFunc;
        private readonly Action<IWizardController<TSettings>, int> storeChoiceAction;
        private string topDesc = "";
        private string bottomDesc = "";

        public ChoicePage(string title, string description,
            Func<IWizardController<TSettings>, int> loadChoiceFunc,
            Action<IWizardController<TSettings>, int> storeChoiceAction,
            BooleanValue firstOption, params BooleanValue[] moreOptions)
            : base(title, description)
        {
            if (loadChoiceFunc == null)
                throw new ArgumentNullException("loadChoiceFunc");
            if (storeChoiceAction == null)
                throw new ArgumentNullException("storeChoiceAction");
            if (firstOption == null)
                throw new ArgumentNullException("firstOption");
            if (moreOptions == null)
                throw new ArgumentNullException("moreOptions");
            if (moreOptions.Contains(null))
                throw new ArgumentNullException("moreOptions contains a null item.", (Exception)null);

            this.loadChoiceFunc = loadChoiceFunc;
            this.storeChoiceAction = storeChoiceAction;
            this.options = new[] { firstOption }.Concat(moreOptions).ToArray().ToArrayAccessor();
        }

        public IImmutableArray<BooleanValue> Options
        {
            get { return options; }
        }

        /// <summary>
        /// Whether the options are shown as a list instead of exclusive options.
        /// </summary>
        public bool ShowAsList { get; set; }

        public string TopDesc
        {
            get { return topDesc; }
            set { topDesc = value ?? ""; }
        }

        public string BottomDesc
        {
            get { return bottomDesc; }
            set { bottomDesc = value ?? ""; }
        }

        [field: NonSerialized]
        public event EventHandler<WizardChoiceEventArgs<TSettings>> ChoiceChanged;

        /// <summary>
        /// Returns the index of the option to choose when the page is shown.
        /// </summary>
        public virtual int LoadChoice(IWizardController<TSettings> controller)
        {
            return loadChoiceFunc(controller);
        }

        /// <summary>
        /// Stores the chosen index into the settings when the page is left.
        /// </summary>
        public virtual void StoreChoice(IWizardController<TSettings> controller, int choice)
        {
            storeChoiceAction(controller, choice);
        }

        /// <summary>
        /// The front ends call this whenever the chosen option changes.
        /// </summary>
        public void FireChoiceChanged(IWizardController<TSettings> controller, int choice)
        {
            if (ChoiceChanged != null)
                ChoiceChanged(this, new WizardChoiceEventArgs<TSettings>(controller, choice));
        }
    }
}
