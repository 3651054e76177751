/*
 * Shows a ToggleElement as a toggle button, a CheckBox unless a subclass overrides
 * CreateToggleControl, and uses the label element as the button's content. When the element has a
 * child, the button and the child's already generated control are stacked vertically. The child is
 * wrapped so that its left margin can follow the indentation from the basic settings. The update
 * manager keeps the button's IsChecked and the element's IsActivated in sync.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TwoLayeredGUI.SimpleDialogs;
using System.Windows.Data;
using TwoLayeredGUI.Graphics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using TwoLayeredGUI.WPF.ValueInputUtilities;
using TwoLayeredGUI.WPF.Converters;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(ToggleElement))]
    class ToggleGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public ToggleGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        /// <summary>
        /// Overridable factory method. GroupedToggleGenerator replaces it to produce a RadioButton,
        /// and all other wiring here stays the same.
        /// </summary>
        protected virtual ToggleButton CreateToggleControl()
        {
            return new CheckBox();
        }

        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var toggleElement = (ToggleElement)element;

            // The vertical container exists only when there is a child element to show under the
            // toggle.
            StackPanel? container = null;

            if (toggleElement.Child != null)
                container = new()
                {
                    Orientation = System.Windows.Controls.Orientation.Vertical
                };

            var toggleControl = this.CreateToggleControl();
            // The initial state is set before the update manager attaches its Checked and
            // Unchecked handlers, so this assignment is not written back to the element.
            toggleControl.IsChecked = toggleElement.IsActivated;
            // The label becomes the button's content, so clicking the label text toggles the
            // button as well.
            toggleControl.Content = labelElement;

            var updateManager = new UpdateManager(toggleElement, toggleControl);

            if (toggleElement.Child is not null)
            {
                container!.Children.Add(toggleControl);

                // Only the first generated child element is used. The wrapper receives the
                // indentation margin, so the child's own Margin is left untouched.
                var childElementWrapper = new ContentControl
                {
                    Content = childElements[0].Element
                };

                var converter = new SingleSideThicknessConverter();

                // The left margin is bound to AdjustedIndentation, so it follows later changes to
                // that setting on the settings object.
                childElementWrapper.SetBinding(FrameworkElement.MarginProperty, new Binding
                {
                    Path = new PropertyPath("AdjustedIndentation"),
                    Converter = converter,
                    ConverterParameter = "Left",
                    Source = basicSettings
                });

                container.Children.Add(childElementWrapper);
            }

            // Unlike the other generators, no label element is passed here, because the label is
            // already inside the toggle button.
            return new UpdateableLabeledElement<UIElement>(updateManager, toggleElement.Child is null ? toggleControl : container!);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<ToggleElement, ToggleButton>
        {
            public UpdateManager(ToggleElement dialogElement, ToggleButton control)
                : base(dialogElement, control)
            {
                control.Checked += this.Checked;
                control.Unchecked += this.Unchecked;
            }

            protected override void ProcessUpdate(NotificationInfo info)
            {
                if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        // The cast throws if NewValue is not a boxed bool.
                        case "IsActivated":
                            this.Control.IsChecked = (bool)propertyInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }

            private void Checked(object sender, RoutedEventArgs e)
            {
                // Checked and Unchecked each carry a fixed value, so neither handler has to read
                // IsChecked, which can be null.
                this.DialogElement.IsActivated = true;
            }

            void Unchecked(object sender, RoutedEventArgs e)
            {
                this.DialogElement.IsActivated = false;
            }
        }
    }
}
