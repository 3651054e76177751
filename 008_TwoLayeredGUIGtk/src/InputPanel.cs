using System;
using System.Collections.Generic;
using System.Linq;
using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Lays out the widgets of a list of input values, one row each with its label and its editor,
    /// between an optional top and bottom description. An invalid value is marked beside its
    /// editor, with the messages as tool tip. Every change revalidates all values, so that rules
    /// across values such as uniqueness stay current.
    /// </summary>
    [CLSCompliant(false)]
    public class InputPanel : Table
    {
        private readonly InputControlDescriptor<Widget>[] descriptors;
        private readonly ErrorMarker[] markers;
        private readonly InputLinkValueAccessor values;
        private readonly string[][] errorMessages;
        private readonly Label lTopDesc = new Label { Wrap = true, Xalign = 0, UseUnderline = false, NoShowAll = true };
        private readonly Label lBottomDesc = new Label { Wrap = true, Xalign = 0, UseUnderline = false, NoShowAll = true };
        private BasicSettings basicSettings = GtkUtilities.DefaultBasicSettings;

        public InputPanel(IEnumerable<InputValue> values) : this(values, null)
        {
        }

        public InputPanel(IEnumerable<InputValue> values, InputControlFactoryFunc<Widget> customWidgetFactory)
            : base(1, 2, false)
        {
            if (values == null)
                throw new ArgumentNullException("values");

            descriptors = values.CreateInputWidgets(customWidgetFactory);
            this.values = new InputLinkValueAccessor(descriptors.Select(descriptor => descriptor.Link).ToArray());
            errorMessages = descriptors.Select(descriptor => new string[0]).ToArray();
            markers = new ErrorMarker[descriptors.Length];

            uint row = 0;
            Attach(lTopDesc, 0, 2, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
            row++;
            for (int i = 0; i < descriptors.Length; i++)
            {
                var descriptor = descriptors[i];
                markers[i] = new ErrorMarker { EditorWidget = descriptor.EditorControl };
                if (descriptor.HasLabel)
                    Attach(descriptor.LabelControl, 0, 1, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
                if (descriptor.IsSingleLineControl)
                {
                    Attach(markers[i], 1, 2, row, row + 1, GtkUtilities.AllAttachOptions, AttachOptions.Fill, 0, 0);
                }
                else
                {
                    // A multi-line editor gets a row of its own below its label.
                    row++;
                    Attach(markers[i], 0, 2, row, row + 1, GtkUtilities.AllAttachOptions, GtkUtilities.AllAttachOptions, 0, 0);
                }
                row++;

                int index = i;
                descriptor.AutoValidationOnChange = false;
                descriptor.Validated += (sender, e) =>
                {
                    errorMessages[index] = e.ErrorMessages.ToArray();
                    markers[index].SetErrorMessage(string.Join(Environment.NewLine, errorMessages[index]));
                };
                descriptor.Link.Changed += (sender, e) =>
                {
                    RevalidateAll();
                    if (ValueChanged != null)
                        ValueChanged(this, new IndexedEventArgs(index));
                };
            }
            Attach(lBottomDesc, 0, 2, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
            ApplyBasicSettings();
        }

        public BasicSettings BasicSettings
        {
            get { return basicSettings; }
            set
            {
                basicSettings = value ?? GtkUtilities.DefaultBasicSettings;
                ApplyBasicSettings();
            }
        }

        private void ApplyBasicSettings()
        {
            RowSpacing = Convert.ToUInt32(basicSettings.AdjustedVControlSpacing);
            ColumnSpacing = Convert.ToUInt32(basicSettings.AdjustedLabelSpacing);
            Gdk.Pixbuf icon = null;
            try
            {
                icon = basicSettings.ValidationErrorIcon.LoadPixbuf();
            }
            // A broken icon only leaves the marker without one.
            catch (InvalidOperationException) { }
            catch (ArgumentException) { }
            foreach (var marker in markers)
                marker.Icon = icon;
        }

        /// <summary>
        /// The current values of the widgets, in the order of the input values.
        /// </summary>
        public IArray<object> Values
        {
            get { return values; }
        }

        public string TopDesc
        {
            get { return lTopDesc.Text; }
            set { SetDescription(lTopDesc, value); }
        }

        public string BottomDesc
        {
            get { return lBottomDesc.Text; }
            set { SetDescription(lBottomDesc, value); }
        }

        private static void SetDescription(Label label, string text)
        {
            label.Text = text ?? "";
            label.NoShowAll = label.Text.Length <= 0;
            label.Visible = !label.NoShowAll;
        }

        /// <summary>
        /// Raised after every validation with the messages of all values.
        /// </summary>
        public event EventHandler<ListValidatedEventArgs> ValidationResultChanged;

        /// <summary>
        /// Raised when a value has been changed in its widget.
        /// </summary>
        public event EventHandler<IndexedEventArgs> ValueChanged;

        /// <summary>
        /// Validates every value against all current values and reports the result.
        /// </summary>
        public void RevalidateAll()
        {
            descriptors.ValidateAll();
            if (ValidationResultChanged != null)
                ValidationResultChanged(this, new ListValidatedEventArgs(errorMessages));
        }
    }
}
