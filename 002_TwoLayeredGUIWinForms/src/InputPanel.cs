using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// Lays out the controls of a list of input values, one row each with its label, its editor
    /// and its validation messages, between an optional top and bottom description. Every change
    /// revalidates all values, so that rules across values such as uniqueness stay current.
    /// </summary>
    public class InputPanel : TableLayoutPanel
    {
        private readonly InputControlDescriptor<Control>[] descriptors;
        private readonly InputLinkValueAccessor values;
        private readonly string[][] errorMessages;
        private readonly Label lTopDesc = CreateDescriptionLabel();
        private readonly Label lBottomDesc = CreateDescriptionLabel();

        public InputPanel(IEnumerable<InputValue> values) : this(values, null)
        { }

        public InputPanel(IEnumerable<InputValue> values, InputControlFactoryFunc<Control> customControlFactory)
        {
            if (values == null)
                throw new ArgumentNullException("values");

            descriptors = values.CreateInputControls(customControlFactory);
            this.values = new InputLinkValueAccessor(descriptors.Select(descriptor => descriptor.Link).ToArray());
            errorMessages = descriptors.Select(descriptor => new string[0]).ToArray();

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowOnly;
            ColumnCount = 3;
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            int row = 0;
            Controls.Add(lTopDesc, 0, row++);
            SetColumnSpan(lTopDesc, 3);
            for (int i = 0; i < descriptors.Length; i++)
            {
                var descriptor = descriptors[i];
                var errorLabel = new Label { AutoSize = true, ForeColor = Color.Red, UseMnemonic = false, Visible = false, Anchor = AnchorStyles.Left };
                descriptor.EditorControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                // An editor that reports a preferred height below its own, as Mono's NumericUpDown
                // does, keeps the size it was created with.
                if (descriptor.EditorControl.PreferredSize.Height < descriptor.EditorControl.Height)
                    descriptor.EditorControl.AutoSize = false;
                if (descriptor.HasLabel)
                {
                    descriptor.LabelControl.Anchor = AnchorStyles.Left;
                    Controls.Add(descriptor.LabelControl, 0, row);
                }
                if (descriptor.IsSingleLineControl)
                {
                    Controls.Add(descriptor.EditorControl, 1, row);
                }
                else
                {
                    // A multi-line editor gets a row of its own below its label.
                    row++;
                    Controls.Add(descriptor.EditorControl, 0, row);
                    SetColumnSpan(descriptor.EditorControl, 2);
                }
                Controls.Add(errorLabel, 2, row++);

                int index = i;
                descriptor.AutoValidationOnChange = false;
                descriptor.Validated += (sender, e) =>
                {
                    errorMessages[index] = e.ErrorMessages.ToArray();
                    errorLabel.Text = string.Join(Environment.NewLine, errorMessages[index]);
                    errorLabel.Visible = !e.IsValid;
                };
                descriptor.Link.Changed += (sender, e) =>
                {
                    RevalidateAll();
                    if (ValueChanged != null)
                        ValueChanged(this, new IndexedEventArgs(index));
                };
            }
            Controls.Add(lBottomDesc, 0, row++);
            SetColumnSpan(lBottomDesc, 3);
            RowCount = row;
        }

        private static Label CreateDescriptionLabel()
        {
            return new Label { AutoSize = true, UseMnemonic = false, Visible = false, MaximumSize = new Size(400, 0), Margin = new Padding(3, 3, 3, 10) };
        }

        /// <summary>
        /// The current values of the controls, in the order of the input values.
        /// </summary>
        public IArray<object> Values
        {
            get { return values; }
        }

        public string TopDesc
        {
            get { return lTopDesc.Text; }
            set
            {
                lTopDesc.Text = value ?? "";
                lTopDesc.Visible = lTopDesc.Text.Length > 0;
            }
        }

        public string BottomDesc
        {
            get { return lBottomDesc.Text; }
            set
            {
                lBottomDesc.Text = value ?? "";
                lBottomDesc.Visible = lBottomDesc.Text.Length > 0;
            }
        }

        /// <summary>
        /// Raised after every validation with the messages of all values.
        /// </summary>
        public event EventHandler<ListValidatedEventArgs> ValidationResultChanged;

        /// <summary>
        /// Raised when a value has been changed in its control.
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

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            var maximumSize = new Size(Math.Max(400, Width - 10), 0);
            lTopDesc.MaximumSize = maximumSize;
            lBottomDesc.MaximumSize = maximumSize;
        }
    }
}
