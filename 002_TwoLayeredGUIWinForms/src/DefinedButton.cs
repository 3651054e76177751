using System;
using System.ComponentModel;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// A push button made from a <see cref="ButtonDef"/>. A closing button closes the
    /// <see cref="ButtonForm"/> that contains it and reports itself as the closing button.
    /// </summary>
    public class DefinedButton : Button, IDefinedButton
    {
        private readonly ButtonDef definition;

        public DefinedButton(BasicSettings basicSettings, ButtonDef definition)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (definition == null)
                throw new ArgumentNullException("definition");
            this.definition = definition;
            UseMnemonic = true;
            DefinedButton.Apply(this, basicSettings, definition);
        }

        /// <summary>
        /// Gives a button the text, icon, tool tip and enabled state of a definition, and keeps
        /// them up to date while the button exists.
        /// </summary>
        internal static void Apply(ButtonBase button, BasicSettings basicSettings, ButtonDef definition)
        {
            button.Text = definition.Text.GetAccessString();
            button.Enabled = definition.Enabled;
            if (!basicSettings.SuppressButtonIcons && definition.Icon != null)
            {
                // A broken icon only leaves the button without one.
                try
                {
                    button.Image = definition.Icon.LoadBitmap();
                    button.TextImageRelation = TextImageRelation.ImageBeforeText;
                }
                catch (InvalidOperationException) { }
                catch (ArgumentException) { }
            }
            var toolTip = new ToolTip();
            toolTip.SetToolTip(button, definition.ToolTip);
            PropertyChangedEventHandler changed = (sender, e) =>
            {
                if (e.IncludesProperty("Text"))
                    button.Text = definition.Text.GetAccessString();
                if (e.IncludesProperty("Enabled"))
                    button.Enabled = definition.Enabled;
                if (e.IncludesProperty("ToolTip"))
                    toolTip.SetToolTip(button, definition.ToolTip);
            };
            definition.PropertyChanged += changed;
            button.Disposed += (sender, e) =>
            {
                definition.PropertyChanged -= changed;
                toolTip.Dispose();
            };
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
            if (definition.IsCloseButton)
            {
                var form = FindForm() as ButtonForm;
                if (form != null)
                    form.ClosingButton = definition;
            }
        }
    }
}
