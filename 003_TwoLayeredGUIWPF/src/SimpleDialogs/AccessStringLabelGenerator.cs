using System.Windows.Controls;
using System.Windows;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Allows a dialog generator to create dialog elements of type <see cref="AccessString" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    [LabelGenerator(typeof(AccessString))]
    internal sealed class AccessStringLabelGenerator : WpfLabelGenerator
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        public AccessStringLabelGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

        protected override UIElement CreateLabel(object labelInfo, UIElement dialogElementRepresentation)
        {
            // The attribute routes only AccessString label info to this generator, so the cast
            // here is expected to succeed.
            var accessStr = (AccessString)labelInfo;

            // Target links the label's access key to the control, so pressing the key moves focus
            // to that control.
            return new Label
            {
                Content = WPFUtilities.GetAccessString(accessStr),
                Target = dialogElementRepresentation
            };
        }
    }
}
