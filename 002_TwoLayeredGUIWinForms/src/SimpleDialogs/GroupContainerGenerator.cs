using System;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A class for generating WinForms representations of <see cref="GroupContainerElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(GroupContainerElement))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    internal class GroupContainerGenerator : WinFormsDialogElementGenerator
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public GroupContainerGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Takes a WinForms representation of a <see cref="GroupContainerElement" /> and a label element, both of which
        /// may be <see langword="null" />, as well as an array of its child elements, and returns an
        /// <see cref="UpdateableLabeledElement{TWindowsElement}" /> element for inserting the specified label and child
        /// elements into the dialog box.
        /// </summary>
        /// <param name="basicSettings">The basic graphical settings with which the dialog was created.</param>
        /// <param name="element">The dialog element for which to create a
        /// <see cref="UpdateableLabeledElement{TWindowsElement}" /> element.</param>
        /// <param name="labelElement">A label element, or <see langword="null" />.</param>
        /// <param name="childElements">An array with one item for each element of the
        /// <see cref="CompositeDialogElement.Children" /> array of <paramref name="element" />.</param>
        /// <returns>The WinForms representation of the <see cref="UpdateableLabeledElement{TWindowsElement}" /> object.</returns>
        protected override UpdateableLabeledElement<Control> CreateElement(BasicSettings basicSettings, DialogElement element,
                                                                           Control labelElement, LabeledElement<Control>[] childElements)
        {
            TableLayoutPanel containerTable = new TableLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            containerTable.ColumnCount = 1;
            // Each child uses four rows: separator and label, spacing, element, and spacing before
            // the next separator. The last spacing row is dropped, so n children give 4n-1 rows;
            // for example, 2 children give 7 rows.
            containerTable.RowCount = childElements.Length * 4 - 1;
            containerTable.CellPaint +=
                delegate(object sender, TableLayoutCellPaintEventArgs e) {
                    // draw separator
                    if (e.Row % 4 == 0) // 0, 4, 8, 12...
                    {
                        LabeledElement<Control> currChild = childElements[e.Row / 4];
                        // The line starts after the label's width, so it never overlaps the label
                        // text.
                        int left = currChild.HasSeparateLabel ? currChild.Label.Width : 0;
                        int top = e.CellBounds.Top + e.CellBounds.Height / 2;
                        int lineHeight = 5;
                        ControlPaint.DrawBorder3D(e.Graphics, left, top, e.CellBounds.Width - left,
                                                  lineHeight, Border3DStyle.Etched, Border3DSide.Top);
                    }
                };
            containerTable.UpdateColumnAndRowStyles();
            containerTable.ColumnStyles[0].SizeType = SizeType.AutoSize;

            for (int i = 0; i < childElements.Length; i++)
            {
                containerTable.RowStyles[i * 4].SizeType = SizeType.AutoSize; // label and element
                containerTable.RowStyles[i * 4 + 1].SizeType = SizeType.Absolute; // separator
                containerTable.RowStyles[i * 4 + 1].Height = Convert.ToInt32(basicSettings.AdjustedVControlSpacing);
                containerTable.RowStyles[i * 4 + 2].SizeType = SizeType.AutoSize; // element
                // The last child has no trailing spacing row, because RowCount leaves it out.
                if (i < childElements.Length - 1)
                {
                    containerTable.RowStyles[i * 4 + 3].SizeType = SizeType.Absolute; // space above next separator
                    containerTable.RowStyles[i * 4 + 3].Height = Convert.ToInt32(basicSettings.AdjustedVControlSpacing);
                }

                LabeledElement<Control> currChild = childElements[i];

                if (currChild.HasSeparateLabel)
                {
                    currChild.Label.Dock = DockStyle.Left;

                    containerTable.AddTableControl(currChild.Label, 0, i * 4);
                }

                // The left margin indents each element beneath its label, by the adjusted
                // indentation.
                currChild.Element.Margin = new Padding(Convert.ToInt32(basicSettings.AdjustedIndentation), 0, 0, 0);
                currChild.Element.Dock = DockStyle.Fill;

                containerTable.AddTableControl(currChild.Element, 0, i * 4 + 2);
            }

            DialogElementUpdateManager updateManager = new TypedDialogElementWinFormsUpdateManager<DialogElement, Control>(element, containerTable);
            return new UpdateableLabeledElement<Control>(updateManager, containerTable, labelElement);
        }
    }
}
