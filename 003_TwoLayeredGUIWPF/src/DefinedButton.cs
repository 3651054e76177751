using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// A push button made from a <see cref="ButtonDef"/>. A closing button closes the
    /// <see cref="ButtonWindow"/> that contains it and reports itself as the closing button.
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
            DefinedButton.Apply(this, definition);
        }

        /// <summary>
        /// Gives a button the text, tool tip and enabled state of a definition, and keeps them up
        /// to date while the button is loaded.
        /// </summary>
        internal static void Apply(ButtonBase button, ButtonDef definition)
        {
            PropertyChangedEventHandler changed = (sender, e) =>
            {
                button.Content = WPFUtilities.GetAccessString(definition.Text);
                button.ToolTip = definition.ToolTip;
                button.IsEnabled = definition.Enabled;
            };
            changed(definition, new PropertyChangedEventArgs(null));
            button.Loaded += (sender, e) => definition.PropertyChanged += changed;
            button.Unloaded += (sender, e) => definition.PropertyChanged -= changed;
        }

        public ButtonDef Definition
        {
            get { return definition; }
        }

        ButtonDef IDefinedButton.Settings
        {
            get { return definition; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            var window = Window.GetWindow(this) as ButtonWindow;
            if (definition.IsCloseButton && window != null)
                window.ClosingButton = definition;
        }
    }

    /// <summary>
    /// A toggle button made from a <see cref="ButtonDef"/>; as the details button of a
    /// <see cref="ButtonWindow"/> it shows the details while it is checked.
    /// </summary>
    public class DefinedToggleButton : ToggleButton, IDefinedButton, IDetailsButton
    {
        private readonly ButtonDef definition;

        public DefinedToggleButton(BasicSettings basicSettings, ButtonDef definition)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (definition == null)
                throw new ArgumentNullException("definition");
            this.definition = definition;
            DefinedButton.Apply(this, definition);
        }

        ButtonDef IDefinedButton.Settings
        {
            get { return definition; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            var window = Window.GetWindow(this) as ButtonWindow;
            if (window == null)
                return;
            if (definition.IsCloseButton)
                window.ClosingButton = definition;
            else if (definition.Kind == DefaultButtonKind.ShowDetails)
                window.DetailsVisible = IsChecked == true;
        }

        public void UpdateDetailsState(bool detailsShown)
        {
            if (definition.Kind == DefaultButtonKind.ShowDetails)
                IsChecked = detailsShown;
        }
    }
}
