/*
 * Builds the WPF control for an Int32InputElement, an Int32Box that starts with the element's
 * minimum, maximum and number. It also sets up an update manager that keeps element and control in
 * sync both ways. Property changes on the element arrive through ProcessUpdate and are copied onto
 * the control. The control's ValueChanged event writes the current value back into the element's
 * Number.
 */
using System.Windows.Data;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.WPF.ValueInputUtilities;
using System.Windows;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(Int32InputElement))]
    sealed class Int32InputGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public Int32InputGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var numericInputElement = (Int32InputElement)element;

            // Object initializer assignments run in the order written, so Minimum and Maximum are
            // already set when Value is assigned.
            var numericInputControl = new Int32Box()
            {
                Minimum = numericInputElement.Minimum,
                Maximum = numericInputElement.Maximum,
                Value = numericInputElement.Number
            };

            // The minimum width is bound to AdjustedTallTextBoxWidth on the settings object rather
            // than copied once, so later changes reported by that object resize the box.
            numericInputControl.SetBinding(FrameworkElement.MinWidthProperty, new Binding
            {
                Path = new PropertyPath("AdjustedTallTextBoxWidth"),
                Source = basicSettings
            });

            var updateManager = new UpdateManager(numericInputElement, numericInputControl);

            return new UpdateableLabeledElement<UIElement>(updateManager, numericInputControl, labelElement);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<Int32InputElement, Int32Box>
        {
            public UpdateManager(Int32InputElement dialogElement, Int32Box control)
                : base(dialogElement, control)
            {
                // The handler stays attached for as long as the control raises events to this
                // manager, giving the control-to-element direction of the sync.
                control.ValueChanged += this.ValueChanged;
            }



            protected override void ProcessUpdate(NotificationInfo info)
            {
                // Only Number, Minimum and Maximum are handled here. Every other notification,
                // including other property names, goes to the base class. Each cast to int throws
                // if NewValue is not a boxed Int32.
                if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        case "Number":
                            this.Control.Value = (int)propertyInfo.NewValue;
                            return;
                        case "Minimum":
                            this.Control.Minimum = (int)propertyInfo.NewValue;
                            return;
                        case "Maximum":
                            this.Control.Maximum = (int)propertyInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }

            void ValueChanged(object sender, RoutedEventArgs e)
            {
                // The routed event arguments are not used; the value is read straight from the
                // control.
                this.DialogElement.Number = this.Control.Value;
            }
        }



    }
}
