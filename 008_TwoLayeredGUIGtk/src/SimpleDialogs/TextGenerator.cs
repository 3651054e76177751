    /*
     * Displays a TextElement's text in a left-aligned, vertically centered label. The
     * UpdateManager sets the text once when it is built and replaces it on each Text notification.
     * Nothing flows back from the widget, and other notifications go to the base manager.
     */
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(TextElement))]
        internal sealed class TextGenerator : GtkDialogElementGenerator
        {
            public TextGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var textGenerator = (TextElement)element;
                var label = new Gtk.Label();
                // Underscores in the text are shown as they are, not treated as mnemonic markers.
                label.UseUnderline = false;
                label.Xalign = 0;
                label.Yalign = 0.5f;
                var updateManager = new UpdateManager(textGenerator, label);

                return new UpdateableLabeledElement<Gtk.Widget>(
                    updateManager,
                    label,
                    labelElement);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<TextElement, Gtk.Label>
            {
                // constructor registers for events
                public UpdateManager(TextElement dialogElement, Gtk.Label widget)
                    : base(dialogElement, widget)
                {
                    // Copies the initial text; later changes arrive only through ProcessUpdate.
                    widget.Text = dialogElement.Text;
                }

                protected override void ProcessUpdate(NotificationInfo notificationInfo)
                {
                    var propChangedInfo = notificationInfo as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            case "Text": this.Widget.Text = (string)propChangedInfo.NewValue; return;
                        }
                    }
                    // Notifications other than Text, and all non-property notifications, are left
                    // to the base manager.
                    base.ProcessUpdate(notificationInfo);
                }
            }
        }
    }
