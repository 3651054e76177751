using System;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A class for generating WinForms representations of <see cref="GroupedToggleElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(GroupedToggleElement))]
    internal sealed class GroupedToggleGenerator : WinFormsDialogElementGenerator
    {
        /// <summary>
        /// A <see cref="DialogElementUpdateManager" /> for WinForms <see cref="GroupedToggleElement" /> objects.
        /// </summary>
        private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<GroupedToggleElement, RadioButton>
        {
            /// <summary>
            /// Initializes a new instance of this type.
            /// </summary>
            /// <param name="dialogElement">The dialog element this object is associated with.</param>
            /// <param name="control">A WinForms radio button used to display and update the state of <paramref name="dialogElement" />.</param>
            public UpdateManager(GroupedToggleElement dialogElement, RadioButton control)
                : base(dialogElement, control)
            {
                control.CheckedChanged += CheckedChanged;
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
                        case "IsActivated":
                            Control.Checked = (bool)newInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }

            /// <summary>
            /// Handles calls from <see cref="RadioButton.CheckedChanged" />.
            /// </summary>
            /// <param name="sender">The control calling the method.</param>
            /// <param name="e">The event arguments.</param>
            private void CheckedChanged(object sender, System.EventArgs e)
            {
                DialogElement.IsActivated = Control.Checked;
            }
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public GroupedToggleGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Takes a WinForms representation of a <see cref="GroupedToggleElement" /> and a label element, both of which
        /// may be <see langword="null" />, as well as an array of <see langword="null" /> values, and returns an
        /// <see cref="UpdateableLabeledElement{TWindowsElement}" /> element for inserting the specified label and child
        /// elements into the dialog box.
        /// </summary>
        /// <param name="basicSettings">The basic graphical settings with which the dialog was created.</param>
        /// <param name="element">The dialog element for which to create a
        /// <see cref="UpdateableLabeledElement{TWindowsElement}" /> element.</param>
        /// <param name="labelElement">A label element, or <see langword="null" />.</param>
        /// <param name="childElements">An array of length 1.</param>
        /// <returns>The WinForms representation of the <see cref="UpdateableLabeledElement{TWindowsElement}" /> object.</returns>
        protected override UpdateableLabeledElement<Control> CreateElement(BasicSettings basicSettings, DialogElement element,
                                                                           Control labelElement, LabeledElement<Control>[] childElements)
        {
            // The radio button sits in column 0, the label in column 2, and the optional child in
            // row 2, spanning all columns.
            var currElement = (GroupedToggleElement)element;

            var containerTable = new TableLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            containerTable.ColumnCount = 3;
            containerTable.RowCount = 3;
            containerTable.UpdateColumnAndRowStyles();
            containerTable.ColumnStyles[1].SizeType = SizeType.Absolute;
            containerTable.ColumnStyles[1].Width = Convert.ToInt32(basicSettings.AdjustedLabelSpacing);
            containerTable.ColumnStyles[2].SizeType = SizeType.Percent;
            containerTable.ColumnStyles[2].Width = 100;

            var radioButton = new RadioButton { Checked = currElement.IsActivated, Text = "", AutoSize = true };
            containerTable.Controls.Add(radioButton, 0, 0);
            // The label is placed beside the button instead of being passed on as a separate
            // label, so the result below is built without one.
            containerTable.Controls.Add(labelElement, 2, 0);

            // Created before the child is added; it links the radio button to IsActivated in both
            // directions.
            DialogElementUpdateManager updateManager = new UpdateManager(currElement, radioButton);

            // Without a child, rows 1 and 2 stay empty and keep their default styles.
            if (currElement.Child != null)
            {
                containerTable.RowStyles[1].SizeType = SizeType.Absolute;
                containerTable.RowStyles[1].Height = Convert.ToInt32(basicSettings.AdjustedVControlSpacing);
                // Indents the child so it reads as subordinate to the toggle.
                childElements[0].Element.Margin = new Padding(Convert.ToInt32(basicSettings.AdjustedIndentation), 0, 0, 0);

                containerTable.AddTableControl(childElements[0].Element, 0, 2, 3, 1);
            }

            return new UpdateableLabeledElement<Control>(updateManager, containerTable);
        }
    }
}
