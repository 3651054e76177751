    /*
     * Turns a string into a left-aligned, vertically centered Gtk label whose mnemonic widget is
     * the element's widget.
     */
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [LabelGeneratorAttribute(typeof(string))]
        internal sealed class StringLabelGenerator : GtkLabelGenerator
        {
            public StringLabelGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override Gtk.Widget CreateLabel(object labelInfo, Gtk.Widget dialogElementRepresentation)
            {
                var label = new Gtk.Label();
                // With underlines off, underscores in the text are shown literally instead of
                // marking a mnemonic.
                label.UseUnderline = false;
                label.Text = (string)labelInfo;
                label.MnemonicWidget = dialogElementRepresentation;
                label.Xalign = 0;
                label.Yalign = 0.5f;
                return label;
            }
        }
    }
