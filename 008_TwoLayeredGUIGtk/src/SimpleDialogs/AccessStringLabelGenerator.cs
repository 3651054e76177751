/*
 * Builds the Gtk label for a dialog element from AccessString label information, as a
 * left-aligned, vertically centered Label whose mnemonic activates the element's widget.
 */
using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk.SimpleDialogs
{
	#region AccessStringLabelGenerator Class

	[LabelGenerator(typeof(AccessString))]
	internal sealed class AccessStringLabelGenerator : GtkLabelGenerator
	{
		public AccessStringLabelGenerator(GtkDialogGenerator dialogGenerator)
			: base(dialogGenerator)
		{
		}

		protected override Widget CreateLabel(object labelInfo, Widget dialogElementRepresentation)
		{
			// Any labelInfo that is not an AccessString makes this cast throw an
			// InvalidCastException.
			AccessString labelContent = (AccessString)labelInfo;

			// Initial setup
			Label label = new Label
				{
					UseUnderline = true,
					TextWithMnemonic = labelContent.GetAccessString(),
					MnemonicWidget = dialogElementRepresentation,
					Xalign = 0,
					Yalign = 0.5F,
				};

			// Return the label.
			return label;
		}
	}

	#endregion
}
