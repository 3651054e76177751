    /*
     * Builds a toggle as a pair of grouped radio buttons, optionally stacked above an indented
     * child element. Radio buttons in one group cannot be switched off directly, so a second
     * button that is never placed in a container takes the active state whenever the visible one
     * should appear off. The UpdateManager keeps the element's IsActivated and the visible button
     * in step in both directions. It also disposes the hidden button when the visible one is
     * destroyed.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(GroupedToggleElement))]
        internal sealed class GroupedToggleGenerator : GtkDialogElementGenerator
        {
            public GroupedToggleGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                // The cast requires the element to be a ToggleElement; any other type throws
                // InvalidCastException here.
                var toggle = (ToggleElement)element;

                // add spacing between the toggle button and the child element by wrapping them in a box
                Gtk.VBox widgetContainer = null;
                if (toggle.Child != null) {
                    // The box is created only when there is a child; otherwise widgetContainer
                    // stays null, and each later use is guarded by the same Child check. The
                    // spacing is the adjusted vertical control spacing converted to whole pixels.
                    widgetContainer = new Gtk.VBox(false, Convert.ToInt32(basicSettings.AdjustedVControlSpacing));
                }

                // create the radio button that is used to visualize the actual state
                var actualStateButton = new Gtk.RadioButton("");
                {
                    // Created with an empty text, the button already holds a default child. That
                    // child is removed and disposed so the supplied label widget can take its
                    // place, because a Bin holds only one child.
                    var child = actualStateButton.Child;
                    if (child != null) {
                        actualStateButton.Remove(child);
                        GtkUtilities.DisposeWidget(child);
                    }
                    actualStateButton.Add(labelElement);
                }

                // create the radio button the user interacts with
                var userButton = new Gtk.RadioButton(actualStateButton);

                // initialize the states of both buttons
                if (toggle.IsActivated) {
                    actualStateButton.Active = true;
                }
                else {
                    userButton.Active = true;
                }

                // wrap the button in a manager, it updates the state of the buttons
                var updateManager = new UpdateManager(toggle, actualStateButton, userButton);

                // add additional spacing to the buttons
                if (toggle.Child != null) {
                    // childElements[0] is read only when there is a child, so the array need not
                    // hold anything otherwise.
                    widgetContainer.Add(actualStateButton);
                    widgetContainer.Add(
                        GtkUtilities.WithPadding(
                            childElements[0].Element,
                            0,
                            0,
                            Convert.ToUInt32(basicSettings.AdjustedIndentation),
                            0
                            )
                        );
                }

                // No separate label is passed, since the label already sits inside the visible
                // button. The result is the box when there is a child, or the bare button
                // otherwise.
                return new UpdateableLabeledElement<Gtk.Widget>(
                    updateManager,
                    toggle.Child != null ? (Gtk.Widget)widgetContainer : actualStateButton);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<ToggleElement, Gtk.RadioButton>
            {
                /// <summary>
                /// Hidden group member that is activated to turn the visible button off. It gets no
                /// parent here, so it is disposed in WidgetDestroyed rather than together with the
                /// widget tree.
                /// </summary>
                private readonly Gtk.RadioButton dummyRadioButton;

                // constructor registers for events
                public UpdateManager(ToggleElement dialogElement, Gtk.RadioButton widget, Gtk.RadioButton dummyRadioButton)
                    : base(dialogElement, widget)
                {
                    if (dummyRadioButton == null) {
                        throw new ArgumentNullException("dummyRadioButton");
                    }

                    this.dummyRadioButton = dummyRadioButton;

                    // register for signals to be notified when the state of the button changes
                    widget.Toggled += this.WidgetToggled;
                    widget.Destroyed += this.WidgetDestroyed;
                }


                /// <summary>
                /// IsActivated true activates the visible button. False activates the hidden one,
                /// which deactivates the visible button through the group; other notifications go
                /// to the base class.
                /// </summary>
                protected override void ProcessUpdate(NotificationInfo info)
                {
                    var propChangedInfo = info as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            case "IsActivated":
                                if ((bool)propChangedInfo.NewValue) {
                                    this.Widget.Active = true;
                                }
                                else {
                                    this.dummyRadioButton.Active = true;
                                }
                                return;
                        }
                    }
                    base.ProcessUpdate(info);
                }

                private void WidgetToggled(object sender, EventArgs e)
                {
                    // Toggled fires on both activation and deactivation, so copying Active covers
                    // both directions.
                    this.DialogElement.IsActivated = this.Widget.Active;
                }

                private void WidgetDestroyed(object sender, EventArgs e)
                {
                    GtkUtilities.DisposeWidget(this.dummyRadioButton);
                }
            }
        }
    }
