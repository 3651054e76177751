using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Gdk;
using Gtk;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Offers a group of value inputs as mutually exclusive radio buttons. At most one option can be selected.
    /// When an option is selected, the others are not.
    /// </summary>
    [CLSCompliant(false)]
    public class ExclusiveOptionPanel : CustomOptionPanel
    {
        #region OptionControlLink
        /// <summary>
        /// Bridge the gap between events and values within an <see cref="CheckButton"/> instance.
        /// </summary>
        private class OptionControlLink : IInputControlLink
        {
            private readonly CheckButton widget;

            /// <summary>
            /// Occurs when the value represented by a control is changed.
            /// </summary>
            public event EventHandler Changed;

            /// <summary>
            /// Initializes a new instance of the <see cref="OptionControlLink"/> class with the specified widget.
            /// </summary>
            /// <param name="widget">The widget managed by this instance and representing value inputs.</param>
            /// <exception cref="ArgumentNullException"><paramref name="widget"/> is a null reference.</exception>
            public OptionControlLink(CheckButton widget)
            {
                if (widget == null)
                    throw new ArgumentNullException("widget");

                this.widget = widget;

                // Toggled fires for both the option being selected and the one being cleared, so
                // one selection change raises Changed twice.
                widget.Toggled += (sender, e) =>
                {
                    if (Changed != null)
                    {
                        Changed(this, new EventArgs());
                    }
                };
            }

            /// <summary>
            /// Gets or sets the value represented by the control.
            /// </summary>
            public object Value
            {
                get
                {
                    return widget.Active;
                }
                set
                {
                    // Only booleans are accepted; null or any other type throws instead of being
                    // converted.
                    if (value is bool)
                    {
                        widget.Active = (bool)value;
                    }
                    else
                    {
                        throw new ArgumentException("A boolean value is required.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusiveOptionPanel"/> class that is empty.
        /// </summary>
        public ExclusiveOptionPanel()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusiveOptionPanel"/> class that contains
        /// the specified value inputs.
        /// </summary>
        /// <param name="options">The set of options.</param>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> is a null reference.</exception>
        public ExclusiveOptionPanel(IEnumerable<BooleanValue> options)
            : base(options)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusiveOptionPanel"/> class that contains
        /// the specified value inputs.
        /// </summary>
        /// <param name="firstOption">The first option.</param>
        /// <param name="moreOptions">Zero or more options after the first option.</param>
        /// <exception cref="ArgumentNullException"><paramref name="firstOption"/> or <paramref name="moreOptions"/>
        /// is a null reference.</exception>
        public ExclusiveOptionPanel(BooleanValue firstOption, params BooleanValue[] moreOptions)
            : this(new[] { firstOption }.Concat(moreOptions))
        {
        }
        /// <summary>
        /// Restores a display object from an unmanaged pointer that was returned as the result of an external call.
        /// </summary>
        /// <param name="raw">The pointer that was returned by an external method.</param>
        public ExclusiveOptionPanel(IntPtr raw)
            : base(raw)
        {
        }

        #region Specialized members
        /// <summary>
        /// Gets or sets the zero-based index of the currently selected option, or -1 if no such item is available.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // The scan runs from the end, so if several values are true the highest index
                // wins.
                for (var position = Values.Count - 1; position >= 0; position--)
                {
                    if (Values[position])
                        return position;
                }

                return -1;
            }
            set
            {
                for (var position = Values.Count - 1; position >= 0; position--)
                {
                    // Any value outside the range, such as -1, clears every option.
                    Values[position] = (position == value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Exposes the standard way to visualize the specified option definition as an input control
        /// with knowledge of the related controls within the same group.
        /// </summary>
        /// <param name="optionDef">The option definition to be converted into an input control.</param>
        /// <param name="existingWidgets">The existing input controls, which will help with selection of an
        /// appropriate <see cref="RadioButton.Group"/> for the control to be generated.</param>
        /// <returns>The widget that implements the user interface required to change the value defined by the
        /// specified definition, with appropriate grouping.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="optionDef"/> or
        /// <paramref name="existingWidgets"/> is a null reference.</exception>
        protected override InputControlDescriptor<Widget> CreateOptionWidget(BooleanValue optionDef,
            IEnumerable<InputControlDescriptor<Widget>> existingWidgets)
        {
            if (optionDef == null)
                throw new ArgumentNullException("optionDef");
            if (existingWidgets == null)
                throw new ArgumentNullException("existingWidgets");

            //Extract the radio button information automatically.
            var group = existingWidgets.Select(desc => desc.EditorControl).
                OfType<RadioButton>().FirstOrDefault();

            RadioButton rb;
            if (group != null)
            {
                rb = new RadioButton(group, GtkUtilities.GetAccessString(optionDef.Text));
            }
            else
            {
                rb = new RadioButton(GtkUtilities.GetAccessString(optionDef.Text));
            }

            // Set after joining the group, so an active option deactivates the others already
            // created.
            rb.Active = optionDef.InitialValue;
            rb.UseUnderline = true;
            rb.Xalign = 0.0f;
            rb.Sensitive = optionDef.Enabled;

            var chg = new PropertyChangedEventHandler((sender, e) =>
            {
                // rb becomes null once the widget is destroyed, so late property notices are
                // ignored.
                if (rb != null)
                {
                    //Handle dynamic updates to the option definition.
                    //If both properties were updated simultaneously, it is likely that one does not exist yet, so
                    //both need to be checked independently.
                    if (e.IncludesProperty("Text"))
                    {
                        rb.Label = GtkUtilities.GetAccessString(optionDef.Text);
                    }
                    if (e.IncludesProperty("Enabled"))
                    {
                        rb.Sensitive = optionDef.Enabled;
                    }
                }
            });
            optionDef.PropertyChanged += chg;

            // Unsubscribing on destroy stops the option definition from keeping the destroyed
            // widget alive through the handler.
            rb.Destroyed += (sender, e) =>
                {
                    optionDef.PropertyChanged -= chg;
                    rb = null;
                };

            return new InputControlDescriptor<Widget>(optionDef, rb, new OptionControlLink(rb));
        }
    }
}
