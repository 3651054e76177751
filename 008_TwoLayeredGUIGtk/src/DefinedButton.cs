/*
 * Turns a ButtonDef into a Gtk button and keeps its label, sensitivity and tool tip in step with
 * the definition's property changes. When clicked, a close button tells the ButtonWindow around it
 * which definition closed it.
 */
using System;
using Gtk;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// A push button made from a <see cref="ButtonDef"/>. A closing button closes the
    /// <see cref="ButtonWindow"/> that contains it and reports itself as the closing button.
    /// </summary>
    [CLSCompliant(false)]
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

            // The label is the text's access string, with its mnemonic underline shown.
            UseUnderline = true;
            Label = definition.Text.GetAccessString();
            Sensitive = definition.Enabled;
            TooltipText = definition.ToolTip;
            // Icons are left out when the settings suppress them or the definition has none.
            if (!basicSettings.SuppressButtonIcons && definition.Icon != null)
            {
                // A broken icon only leaves the button without one.
                try
                {
                    Image = definition.Icon.LoadImage();
                }
                catch (InvalidOperationException) { }
                catch (ArgumentException) { }
            }
            // Only the properties named in the change are copied to the button; the others stay as
            // they are.
            System.ComponentModel.PropertyChangedEventHandler changed = (sender, e) =>
            {
                if (e.IncludesProperty("Text"))
                    Label = definition.Text.GetAccessString();
                if (e.IncludesProperty("Enabled"))
                    Sensitive = definition.Enabled;
                if (e.IncludesProperty("ToolTip"))
                    TooltipText = definition.ToolTip;
            };
            definition.PropertyChanged += changed;
            // Unsubscribing on destroy stops the definition from updating a destroyed button and
            // from holding a reference to it through the handler.
            Destroyed += (sender, e) => definition.PropertyChanged -= changed;
        }

        public DefinedButton(ButtonDef definition)
            : this(GtkUtilities.DefaultBasicSettings, definition)
        {
        }

        public DefinedButton(IntPtr raw) : base(raw)
        {
            // A wrapped native button gets the close button definition, so clicking it reports it
            // as the closing button.
            definition = ButtonDef.CloseButton;
        }

        public ButtonDef Definition
        {
            get { return definition; }
        }

        ButtonDef IDefinedButton.Settings
        {
            get { return definition; }
        }

        protected override void OnClicked()
        {
            // The base handling runs first; outside a ButtonWindow, or for a definition that does
            // not close, nothing more happens.
            base.OnClicked();
            var buttonWindow = GtkUtilities.FindWindow(this) as ButtonWindow;
            if (definition.IsCloseButton && buttonWindow != null)
                buttonWindow.ClosingButton = definition;
        }
    }
}
