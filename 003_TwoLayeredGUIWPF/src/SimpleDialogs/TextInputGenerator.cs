/*
 * Shows a TextInputElement as a TextBox that starts with the element's text and keeps the two
 * texts in sync both ways. Element Text notifications overwrite the box's contents. Each edit in
 * the box writes the full text back into the element.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using TwoLayeredGUI.Graphics;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(TextInputElement))]
    sealed class TextInputGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public TextInputGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var textInputElement = (TextInputElement)element;

            // The text is set in the initializer, before the update manager attaches its handler,
            // so this initial value is not echoed back into the element.
            var textControl = new TextBox()
            {
                Text = textInputElement.Text
            };

            // The minimum width is bound to AdjustedTallTextBoxWidth, matching the other input
            // controls.
            textControl.SetBinding(FrameworkElement.MinWidthProperty, new Binding
            {
                Path = new PropertyPath("AdjustedTallTextBoxWidth"),
                Source = basicSettings
            });

            var updateManager = new UpdateManager(textInputElement, textControl);

            return new UpdateableLabeledElement<UIElement>(updateManager, textControl, labelElement);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<TextInputElement, TextBox>
        {
            public UpdateManager(TextInputElement dialogElement, TextBox control)
                : base(dialogElement, control)
            {
                control.TextChanged += this.TextChanged;
            }

            protected override void ProcessUpdate(NotificationInfo info)
            {
                if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        case "Text":
                            // Assigning Text here raises the TextChanged handler below, which
                            // writes the same string back into the element.
                            this.Control.Text = (string)propertyInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }

            void TextChanged(object sender, TextChangedEventArgs e)
            {
                // This runs on every change to the text, not only when the box loses focus.
                this.DialogElement.Text = this.Control.Text;
            }
        }
    }
}
