using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A wizard page that only shows a text.
    /// </summary>
    [Serializable]
    public class TextPage<TSettings> : WizardPage<TSettings>
        where TSettings : class
    {
        private readonly string text;

        public TextPage(string title, string text) : base(title, "")
        {
            this.text = text ?? "";
        }

        public string Text
        {
            get { return text; }
        }

        public override WizardPageKind Kind
        {
            get { return WizardPageKind.TextPage; }
        }
    }
}
