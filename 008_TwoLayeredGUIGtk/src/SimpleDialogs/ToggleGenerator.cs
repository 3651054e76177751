    /*
     * Builds the Gtk# widget for a toggle dialog element: a check button that starts in the
     * element's activation state and holds the label widget if one is given. When the element has
     * a child, the button and the already created child widget are stacked in a vertical box, with
     * the child indented by the adjusted indentation. The nested update manager keeps both sides
     * in step. Toggling the button writes IsActivated into the element, and an IsActivated
     * property change from the element sets the button's state.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        /// <summary>
        /// Shows a <see cref="ToggleElement"/> as a check button with the element's label; a
        /// child element is placed indented below it.
        /// </summary>
        [DialogElementGeneratorAttribute(typeof(ToggleElement))]
        internal sealed class ToggleGenerator : GtkDialogElementGenerator
        {
            public ToggleGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var toggle = (ToggleElement)element;

                var checkButton = new Gtk.CheckButton { Active = toggle.IsActivated };
                if (labelElement != null)
                    checkButton.Add(labelElement);

                var updateManager = new UpdateManager(toggle, checkButton);

                // Without a child, the check button itself is the element's widget. With a child,
                // childElements[0] is taken as the child's widget, so the array must have at least
                // one entry in that case.
                if (toggle.Child == null)
                    return new UpdateableLabeledElement<Gtk.Widget>(updateManager, checkButton);

                // The spacing between button and child comes from the settings, converted to the
                // integer that VBox takes.
                var widgetContainer = new Gtk.VBox(false, Convert.ToInt32(basicSettings.AdjustedVControlSpacing));
                widgetContainer.Add(checkButton);
                widgetContainer.Add(GtkUtilities.WithPadding(childElements[0].Element, 0, 0,
                    Convert.ToUInt32(basicSettings.AdjustedIndentation), 0));
                return new UpdateableLabeledElement<Gtk.Widget>(updateManager, widgetContainer);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<ToggleElement, Gtk.CheckButton>
            {
                public UpdateManager(ToggleElement dialogElement, Gtk.CheckButton widget)
                    : base(dialogElement, widget)
                {
                    // The handler reads the widget's state after the toggle, so the element always
                    // receives the new value.
                    widget.Toggled += (sender, e) => this.DialogElement.IsActivated = this.Widget.Active;
                }

                protected override void ProcessUpdate(NotificationInfo info)
                {
                    var propChangedInfo = info as PropertyChangedNotificationInfo;
                    // Only IsActivated changes are mirrored onto the button, and the cast below
                    // expects its new value to be a bool.
                    if (propChangedInfo != null && propChangedInfo.PropertyName == "IsActivated") {
                        // When the state actually changes, setting Active can raise Toggled, which
                        // writes the same value back into the element.
                        this.Widget.Active = (bool)propChangedInfo.NewValue;
                        return;
                    }
                    // Every other notification is left to the base class.
                    base.ProcessUpdate(info);
                }
            }
        }
    }
