using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// The base of every wizard page: its title and description, which of the wizard's buttons it
    /// allows, and the validation of the settings it edits. A front end shows each page type
    /// through a factory that is registered in a <see cref="WizardGuiFactoryDirectory{TGui}"/>.
    /// </summary>
    [Serializable]
    public abstract class WizardPage<TSettings> : IWizardPage
        where TSettings : class
    {
        private readonly string title;
        private readonly string description;
        private bool allowBack = true;
        private bool allowNext = true;
        private bool allowCancel = true;
        private bool allowFinish;

        protected WizardPage() : this("", "")
        { }

        protected WizardPage(string title, string description)
        {
            this.title = title ?? "";
            this.description = description ?? "";
        }

        public string Title
        {
            get { return title; }
        }

        public string Description
        {
            get { return description; }
        }

        public virtual WizardPageKind Kind
        {
            get { return WizardPageKind.SettingsPage; }
        }

        public bool AllowBack
        {
            get { return allowBack; }
            set { allowBack = value; }
        }

        public bool AllowNext
        {
            get { return allowNext; }
            set { allowNext = value; }
        }

        public bool AllowCancel
        {
            get { return allowCancel; }
            set { allowCancel = value; }
        }

        public bool AllowFinish
        {
            get { return allowFinish; }
            set { allowFinish = value; }
        }

        /// <summary>
        /// Raised when the page's settings are validated; a handler calls
        /// <see cref="WizardValidationEventArgs{TSettings}.SetInvalid"/> to reject them.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<WizardValidationEventArgs<TSettings>> Validating;

        /// <summary>
        /// Tells whether the settings that the page shows are valid, as the handlers of
        /// <see cref="Validating"/> judge them.
        /// </summary>
        public virtual bool ValidateSettings(IWizardController<TSettings> controller)
        {
            var e = new WizardValidationEventArgs<TSettings>(controller);
            if (Validating != null)
                Validating(this, e);
            return e.IsValid;
        }
    }
}
