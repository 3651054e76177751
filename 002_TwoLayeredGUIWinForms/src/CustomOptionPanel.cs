using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// Shows a list of options, one below the other, between an optional top and bottom
    /// description. Derived classes create the control of each option.
    /// </summary>
    public abstract class CustomOptionPanel : TableLayoutPanel
    {
        private readonly InputControlDescriptor<Control>[] descriptors;
        private readonly Label lTopDesc = CreateDescriptionLabel();
        private readonly Label lBottomDesc = CreateDescriptionLabel();

        protected CustomOptionPanel(BasicSettings basicSettings, IEnumerable<BooleanValue> options)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (options == null)
                throw new ArgumentNullException("options");

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowOnly;
            ColumnCount = 1;
            Controls.Add(lTopDesc);
            descriptors = options.Select(option => CreateOptionControl(option)).ToArray();
            var margin = new Padding(3, 0, 3, Convert.ToInt32(basicSettings.AdjustedControlListSpacing));
            for (int i = 0; i < descriptors.Length; i++)
            {
                int index = i;
                descriptors[i].EditorControl.Margin = margin;
                Controls.Add(descriptors[i].EditorControl);
                descriptors[i].Link.Changed += (sender, e) =>
                {
                    if (OptionChanged != null)
                        OptionChanged(this, new OptionEventArgs(index, Values[index]));
                };
            }
            Controls.Add(lBottomDesc);
        }

        private static Label CreateDescriptionLabel()
        {
            return new Label { AutoSize = true, UseMnemonic = false, Visible = false, MaximumSize = new Size(400, 0), Margin = new Padding(3, 3, 3, 10) };
        }

        protected abstract InputControlDescriptor<Control> CreateOptionControl(BooleanValue optionDef);

        /// <summary>
        /// The states of the options, in their order.
        /// </summary>
        public IArray<bool> Values
        {
            get { return new OptionValues(this); }
        }

        /// <summary>
        /// Raised when an option is set or cleared.
        /// </summary>
        public event EventHandler<OptionEventArgs> OptionChanged;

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

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            var maximumSize = new Size(Math.Max(400, Width - 10), 0);
            lTopDesc.MaximumSize = maximumSize;
            lBottomDesc.MaximumSize = maximumSize;
        }

        private sealed class OptionValues : IArray<bool>
        {
            private readonly CustomOptionPanel owner;

            public OptionValues(CustomOptionPanel owner)
            {
                this.owner = owner;
            }

            public bool this[int index]
            {
                get { return (bool)owner.descriptors[index].Link.Value; }
                set { owner.descriptors[index].Link.Value = value; }
            }

            public int Count
            {
                get { return owner.descriptors.Length; }
            }

            public IEnumerator<bool> GetEnumerator()
            {
                return owner.descriptors.Select(descriptor => (bool)descriptor.Link.Value).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
