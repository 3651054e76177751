using System;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// A toggle button made from a <see cref="ButtonDef"/>; as the details button of a
    /// <see cref="ButtonForm"/> it shows the details while it is checked.
    /// </summary>
    public class DefinedToggleButton : CheckBox, IDetailsButton, IDefinedButton
    {
        private readonly ButtonDef definition;

        public DefinedToggleButton(BasicSettings basicSettings, ButtonDef definition)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (definition == null)
                throw new ArgumentNullException("definition");
            this.definition = definition;
            Appearance = Appearance.Button;
            UseMnemonic = true;
            DefinedButton.Apply(this, basicSettings, definition);
        }

        public ButtonDef Definition
        {
            get { return definition; }
        }

        ButtonDef IDefinedButton.Settings
        {
            get { return definition; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var form = FindForm() as ButtonForm;
            if (form == null)
                return;
            if (definition.IsCloseButton)
                form.ClosingButton = definition;
            else if (definition.Kind == DefaultButtonKind.ShowDetails)
                form.DetailsVisible = Checked;
        }

        public void UpdateDetailsState(bool detailsShown)
        {
            if (definition.Kind == DefaultButtonKind.ShowDetails)
                Checked = detailsShown;
        }
    }
}
