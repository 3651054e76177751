    /*
     * Binds a single-line entry to a TextInputElement in both directions. The entry starts with
     * the element's text, and every edit is copied back through the Changed signal. Text
     * notifications overwrite the entry, and other notifications go to the base manager.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(TextInputElement))]
        internal sealed class TextInputGenerator : GtkDialogElementGenerator
        {
            public TextInputGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var inputElement = (TextInputElement)element;
                var entry = new Gtk.Entry(inputElement.Text);
                // Only the width is fixed, to the adjusted tall text box width; the entry's
                // current height request is kept.
                entry.SetSizeRequest(
                    Convert.ToInt32(basicSettings.AdjustedTallTextBoxWidth), entry.HeightRequest);

                var updateManager = new UpdateManager(inputElement, entry);

                return new UpdateableLabeledElement<Gtk.Widget>(
                    updateManager,
                    entry,
                    labelElement);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<TextInputElement, Gtk.Entry>
            {
                // constructor registers for events
                public UpdateManager(TextInputElement dialogElement, Gtk.Entry widget)
                    : base(dialogElement, widget)
                {
                    // Changed fires on each edit, so the element's Text follows the entry
                    // character by character rather than only when editing ends.
                    widget.Changed += this.TextChanged;
                }

                protected override void ProcessUpdate(NotificationInfo notificationInfo)
                {
                    var propChangedInfo = notificationInfo as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            // Incoming Text notifications replace the whole entry contents.
                            case "Text": this.Widget.Text = (string)propChangedInfo.NewValue; return;
                        }
                    }
                    base.ProcessUpdate(notificationInfo);
                }

                private void TextChanged(object sender, EventArgs e)
                {
                    // The element receives the full current text of the entry, not only the
                    // changed part.
                    this.DialogElement.Text = this.Widget.Text;
                }
            }
        }
    }
