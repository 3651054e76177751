using System;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A class for generating WinForms representations of <see cref="FormContainerElement" />.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    [DialogElementGenerator(typeof(FormContainerElement))]
    internal sealed class FormContainerGenerator : WinFormsDialogElementGenerator
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public FormContainerGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Takes a WinForms representation of a <see cref="FormContainerElement" /> and a label element, both of which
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
            // Uses three columns: the label, a fixed gap, and the element. Rows alternate between
            // content and spacer, so n children need 2n-1 rows; for example, 3 children give 5
            // rows.
            var gridControl = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 3,
                RowCount = childElements.Length*2 - 1,
            };
            // Creates the style entries so that the indexed ColumnStyles and RowStyles accesses
            // below exist.
            gridControl.UpdateColumnAndRowStyles();
            gridControl.ColumnStyles[0].SizeType = SizeType.AutoSize;
            gridControl.ColumnStyles[1].SizeType = SizeType.Absolute;
            gridControl.ColumnStyles[1].Width = Convert.ToInt32(basicSettings.AdjustedLabelSpacing);
            gridControl.ColumnStyles[2].SizeType = SizeType.Percent;
            // Odd rows are spacers with a fixed height taken from the vertical control spacing.
            for (int currRow = 1; currRow < gridControl.RowCount; currRow += 2)
            {
                gridControl.RowStyles[currRow].SizeType = SizeType.Absolute;
                gridControl.RowStyles[currRow].Height = Convert.ToInt32(basicSettings.AdjustedVControlSpacing);
            }
            for (int i = 0; i < childElements.Length; i++)
            {
                gridControl.RowStyles[i*2].SizeType = SizeType.AutoSize;

                LabeledElement<Control> currChild = childElements[i];

                currChild.Element.Dock = DockStyle.Fill;
                if (currChild.HasSeparateLabel)
                {
                    currChild.Label.Dock = DockStyle.Left;

                    gridControl.AddTableControl(currChild.Label, 0, i*2);
                    gridControl.AddTableControl(currChild.Element, 2, i*2);
                }
                else
                {
                    // A child without a separate label spans all three columns, so it is not
                    // squeezed into the element column.
                    gridControl.AddTableControl(currChild.Element, 0, i*2, 3, 1);
                }
            }

            // The panel gets its own update manager, so disabling the form container disables the
            // whole grid.
            DialogElementUpdateManager updateManager = new TypedDialogElementWinFormsUpdateManager<DialogElement, Control>(element, gridControl);
            return new UpdateableLabeledElement<Control>(updateManager, gridControl, labelElement);
        }
    }
}
