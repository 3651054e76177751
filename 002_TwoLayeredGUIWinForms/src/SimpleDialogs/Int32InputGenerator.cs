using System;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;


using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A class for generating WinForms representations of <see cref="Int32InputElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(Int32InputElement))]
    internal sealed class Int32InputGenerator : WinFormsDialogElementGenerator
    {
        /// <summary>
        /// A <see cref="DialogElementUpdateManager" /> for WinForms <see cref="Int32InputElement" /> objects.
        /// </summary>
        private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<Int32InputElement, NumericUpDown>
        {
            /// <summary>
            /// Initializes a new instance of this type.
            /// </summary>
            /// <param name="dialogElement">The dialog element this object is associated with.</param>
            /// <param name="control">A WinForms numeric up-down control used to display and update the state of <paramref name="dialogElement" />.</param>
            public UpdateManager(Int32InputElement dialogElement, NumericUpDown control)
                : base(dialogElement, control)
            {
                control.ValueChanged += ValueChanged;
            }

            /// <summary>
            /// Processes updates in <paramref name="info" />.
            /// </summary>
            /// <param name="info">The notification info.</param>
            protected override void ProcessUpdate(NotificationInfo info)
            {
                var newInfo = info as PropertyChangedNotificationInfo;
                if (newInfo != null)
                    switch (newInfo.PropertyName)
                    {
                        case "Number":
                            // Setting Value raises ValueChanged, which writes the same number back
                            // to the element.
                            Control.Value = (int)newInfo.NewValue;
                            return;
                        // The element's bounds are applied one at a time; NumericUpDown adjusts
                        // Value if it falls outside the new range.
                        case "Minimum":
                            Control.Minimum = (int)newInfo.NewValue;
                            return;
                        case "Maximum":
                            Control.Maximum = (int)newInfo.NewValue;
                            return;

                    }
                base.ProcessUpdate(info);
            }

            /// <summary>
            /// Handles calls from <see cref="NumericUpDown.ValueChanged" />.
            /// </summary>
            /// <param name="sender">The control calling the method.</param>
            /// <param name="e">The event arguments.</param>
            private void ValueChanged(object sender, System.EventArgs e)
            {
                // DecimalPlaces is 0 and the bounds are ints, so the decimal converts back without
                // loss.
                DialogElement.Number = (int)Control.Value;
            }
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public Int32InputGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Takes a WinForms representation of a <see cref="Int32InputElement" /> and a label element, both of which may be
        /// <see langword="null" />, as well as an array of <see langword="null" /> values, and returns an
        /// <see cref="UpdateableLabeledElement{TExecutionElement}" /> element for inserting the specified label and child
        /// elements into the dialog box.
        /// </summary>
        /// <param name="basicSettings">The basic graphical settings with which the dialog was created.</param>
        /// <param name="element">The dialog element for which to create a
        /// <see cref="UpdateableLabeledElement{TExecutionElement}" /> element.</param>
        /// <param name="labelElement">A label element, or <see langword="null" />.</param>
        /// <param name="childElements">An array of length 0.</param>
        /// <returns>The WinForms representation of the <see cref="UpdateableLabeledElement{TExecutionElement}" /> object.</returns>
        protected override UpdateableLabeledElement<Control> CreateElement(BasicSettings basicSettings, DialogElement element,
                                                                           Control labelElement, LabeledElement<Control>[] childElements)
        {
            Int32InputElement currElement = (Int32InputElement)element;

            // Minimum and Maximum are set before Value, so the initial number is checked against
            // the element's range and not the control's default range.
            var numericUpDownControl = new NumericUpDown
            {
                DecimalPlaces = 0,
                Minimum = currElement.Minimum,
                Maximum = currElement.Maximum,
                Value = currElement.Number,
                AutoSize = true,
                MinimumSize = new Size(Convert.ToInt32(basicSettings.AdjustedTallTextBoxWidth), 0),
            };
            UpdateManager updateManager = new UpdateManager(currElement, numericUpDownControl);
            return new UpdateableLabeledElement<Control>(updateManager, numericUpDownControl, labelElement);
        }
    }
}
