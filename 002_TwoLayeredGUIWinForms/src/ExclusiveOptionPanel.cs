/*
 * Builds one RadioButton per boolean option on top of CustomOptionPanel and exposes the chosen
 * option as an index over the inherited Values list. Each button takes the option's initial state
 * once and then follows only its later Text and Enabled changes. An OptionControlLink reports the
 * button's Checked state as the option's value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// An option panel in which exactly one option is chosen, shown as radio buttons.
    /// </summary>
    public class ExclusiveOptionPanel : CustomOptionPanel
    {
        public ExclusiveOptionPanel(BasicSettings basicSettings, IEnumerable<BooleanValue> options)
            : base(basicSettings, options)
        {
        }

        public ExclusiveOptionPanel(IEnumerable<BooleanValue> options)
            : base(WinFormsUtilities.DefaultBasicSettings, options)
        {
        }

        /// <summary>
        /// The index of the chosen option, or -1 when none is chosen.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // Scans from the last position down, so if several values are true the highest
                // index wins; for example, [true, false, true] gives 2.
                for (int position = Values.Count - 1; position >= 0; position--)
                {
                    if (Values[position])
                        return position;
                }
                return -1;
            }
            set
            {
                // Writes true at the given position and false everywhere else, so an index outside
                // 0 to Count-1, such as -1, clears every value.
                for (int position = Values.Count - 1; position >= 0; position--)
                    Values[position] = (position == value);
            }
        }

        protected override InputControlDescriptor<Control> CreateOptionControl(BooleanValue optionDef)
        {
            if (optionDef == null)
                throw new ArgumentNullException("optionDef");
            RadioButton ctl = new RadioButton
            {
                Text = optionDef.Text.GetAccessString(),
                Checked = optionDef.InitialValue,
                AutoSize = true,
                Enabled = optionDef.Enabled
            };
            // Only Text and Enabled are followed after creation; later changes to InitialValue do
            // not reach the button.
            PropertyChangedEventHandler chg = (sender, e) =>
            {
                if (e.IncludesProperty("Text"))
                    ctl.Text = optionDef.Text.GetAccessString();
                if (e.IncludesProperty("Enabled"))
                    ctl.Enabled = optionDef.Enabled;
            };
            optionDef.PropertyChanged += chg;
            // Unsubscribing on disposal stops the option's event from reaching a disposed button.
            ctl.Disposed += (sender, e) => optionDef.PropertyChanged -= chg;
            return new InputControlDescriptor<Control>(optionDef, ctl, new OptionControlLink(ctl));
        }

        private class OptionControlLink : IInputControlLink
        {
            private readonly RadioButton ctl;

            public OptionControlLink(RadioButton ctl)
            {
                this.ctl = ctl;
                // CheckedChanged fires on both checking and unchecking, so a change of selection
                // can raise Changed on more than one link.
                ctl.CheckedChanged += (sender, e) =>
                {
                    if (Changed != null)
                        Changed(this, new EventArgs());
                };
            }

            public object Value
            {
                get { return ctl.Checked; }
                set
                {
                    // Only a boxed bool is accepted; any other value, null included, is rejected.
                    if (value is bool)
                        ctl.Checked = (bool)value;
                    else
                        throw new ArgumentException("A boolean value is required.");
                }
            }

            public event EventHandler Changed;
        }
    }
}
