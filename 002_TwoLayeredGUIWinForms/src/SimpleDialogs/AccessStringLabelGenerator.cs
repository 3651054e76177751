using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// The base class of all <see cref="LabelGenerator{TWindowsElement}" /> implementation dealing with
    /// WinForms dialog generators.
    /// </summary>
    public abstract class WinFormsLabelGenerator : LabelGenerator<Control>
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        protected WinFormsLabelGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }
    }

    /// <summary>
    /// A class for generating WinForms representations of <see cref="AccessString" />.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    [LabelGenerator(typeof(AccessString))]
    internal sealed class AccessStringLabelGenerator : WinFormsLabelGenerator
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        public AccessStringLabelGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Creates a new WinForms label element from the specified <see cref="AccessString" /> object.
        /// </summary>
        /// <param name="labelInfo">An object containing all information (possibly with <see langword="null" />) needed to create
        /// a label.</param>
        /// <param name="dialogElementRepresentation">A WinForms representation of the dialog element this label is associated
        /// with, or <see langword="null" /> if the label is used for a form container.</param>
        /// <returns>A label consisting of a WinForms element.</returns>
        protected override Control CreateLabel(object labelInfo, Control dialogElementRepresentation)
        {
            // The cast throws if labelInfo is not an AccessString; the registering attribute
            // routes only that type to this generator.
            var currInfo = (AccessString)labelInfo;
            return new Label
            {
                Text = WinFormsUtilities.GetAccessString(currInfo),
                UseMnemonic = true, // a & in Text signifies a mnemonic defined by the following character
                AutoSize = true,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }
    }
}
