    /*
     * Builds a whole-number spin button for an Int32InputElement and keeps its value and range in
     * step with the element. User edits flow back through ValueChanged. Number, Minimum and
     * Maximum notifications are applied to the widget, and every other notification is passed to
     * the base manager.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(Int32InputElement))]
        internal sealed class Int32InputGenerator : GtkDialogElementGenerator
        {
            public Int32InputGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var inputElement = (Int32InputElement)element;
                // A step of 1 and zero digits make the spin button show and step by whole numbers
                // between Minimum and Maximum.
                var numericUpDown = new Gtk.SpinButton(inputElement.Minimum, inputElement.Maximum, 1) {
                    Digits = 0,
                    Value = inputElement.Number,
                };
                // Only the width is fixed, to the adjusted tall text box width; the widget's
                // current height request is kept.
                numericUpDown.SetSizeRequest(
                    Convert.ToInt32(basicSettings.AdjustedTallTextBoxWidth), numericUpDown.HeightRequest);

                var updateManager = new UpdateManager(inputElement, numericUpDown);

                return new UpdateableLabeledElement<Gtk.Widget>(
                    updateManager,
                    numericUpDown,
                    labelElement);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<Int32InputElement, Gtk.SpinButton>
            {
                // constructor registers for events
                public UpdateManager(Int32InputElement dialogElement, Gtk.SpinButton widget)
                    : base(dialogElement, widget)
                {
                    widget.ValueChanged += this.ValueChanged;
                }

                protected override void ProcessUpdate(NotificationInfo notificationInfo)
                {
                    var propChangedInfo = notificationInfo as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            case "Number": this.Widget.Value = (int)propChangedInfo.NewValue; return;
                            // Range changes are written to the adjustment's lower and upper bounds
                            // of the existing widget.
                            case "Minimum": this.Widget.Adjustment.Lower = (int)propChangedInfo.NewValue; return;
                            case "Maximum": this.Widget.Adjustment.Upper = (int)propChangedInfo.NewValue; return;
                        }
                    }
                    base.ProcessUpdate(notificationInfo);
                }

                private void ValueChanged(object sender, EventArgs e)
                {
                    // The widget value is a double. Math.Round uses banker's rounding by default,
                    // so 2.5 becomes 2 and 3.5 becomes 4 before being stored as Number.
                    this.DialogElement.Number = (int)Math.Round(this.Widget.Value);
                }
            }
        }
    }
