/*
 * Stacks one widget per boolean option in a vertical box between a top and a bottom description
 * label; the widgets come from a derived class's CreateOptionWidget. Each option's link is
 * watched, so a change raises OptionChanged with the option's index and its current state, read
 * through Values. Values wraps the same descriptor list on every call, so its reads and writes go
 * straight to the links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gtk;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Shows a list of options, one below the other, between an optional top and bottom
    /// description. Derived classes create the widget of each option.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class CustomOptionPanel : VBox
    {
        /// <summary>
        /// Filled in option order by the constructor; a descriptor's position here is its option's
        /// index in Values and in OptionChanged.
        /// </summary>
        private readonly List<InputControlDescriptor<Widget>> descriptors = new List<InputControlDescriptor<Widget>>();
        /// <summary>
        /// Both labels start hidden; NoShowAll keeps ShowAll from revealing them until
        /// SetDescription gives them text.
        /// </summary>
        private readonly Label lTopDesc = new Label { Wrap = true, Xalign = 0, UseUnderline = false, NoShowAll = true };
        private readonly Label lBottomDesc = new Label { Wrap = true, Xalign = 0, UseUnderline = false, NoShowAll = true };

        /// <summary>
        /// With no options the panel holds only its two description labels.
        /// </summary>
        protected CustomOptionPanel() : this(new BooleanValue[0])
        {
        }

        /// <summary>
        /// The box is not homogeneous, and its spacing is taken from the default basic settings.
        /// </summary>
        protected CustomOptionPanel(IEnumerable<BooleanValue> options)
            : base(false, Convert.ToInt32(GtkUtilities.DefaultBasicSettings.AdjustedControlListSpacing))
        {
            if (options == null)
                throw new ArgumentNullException("options");

            PackStart(lTopDesc, false, false, 0);
            foreach (var option in options)
            {
                // The descriptors made so far are passed before this one is added, so the new
                // option sees only the options before it.
                var descriptor = CreateOptionWidget(option, descriptors);
                // Captured per option so the handler reports this option's position, e.g. the
                // third option reports 2.
                int index = descriptors.Count;
                descriptors.Add(descriptor);
                PackStart(descriptor.EditorControl, false, false, 0);
                descriptor.Link.Changed += (sender, e) =>
                {
                    if (OptionChanged != null)
                        OptionChanged(this, new OptionEventArgs(index, Values[index]));
                };
            }
            PackStart(lBottomDesc, false, false, 0);
        }

        /// <summary>
        /// Wraps an existing native widget; no options or change handlers are set up, so Values is
        /// empty.
        /// </summary>
        protected CustomOptionPanel(IntPtr raw) : base(raw)
        {
        }

        /// <summary>
        /// Creates the widget of an option; the widgets of the options before it are passed along,
        /// for instance to join a radio button group.
        /// </summary>
        protected abstract InputControlDescriptor<Widget> CreateOptionWidget(BooleanValue optionDef,
            IEnumerable<InputControlDescriptor<Widget>> existingWidgets);

        /// <summary>
        /// The states of the options, in their order.
        /// </summary>
        public IArray<bool> Values
        {
            get { return new OptionValues(descriptors); }
        }

        /// <summary>
        /// Raised when an option is set or cleared.
        /// </summary>
        public event EventHandler<OptionEventArgs> OptionChanged;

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
            // Null or empty text hides the label and keeps ShowAll from showing it; any other text
            // shows it.
            label.NoShowAll = label.Text.Length <= 0;
            label.Visible = !label.NoShowAll;
        }

        private sealed class OptionValues : IArray<bool>
        {
            private readonly List<InputControlDescriptor<Widget>> descriptors;

            public OptionValues(List<InputControlDescriptor<Widget>> descriptors)
            {
                this.descriptors = descriptors;
            }

            /// <summary>
            /// Reads and writes go to the descriptor's link; the getter casts the link value to
            /// bool, so a link holding anything else throws.
            /// </summary>
            public bool this[int index]
            {
                get { return (bool)descriptors[index].Link.Value; }
                set { descriptors[index].Link.Value = value; }
            }

            public int Count
            {
                get { return descriptors.Count; }
            }

            public IEnumerator<bool> GetEnumerator()
            {
                return descriptors.Select(descriptor => (bool)descriptor.Link.Value).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
