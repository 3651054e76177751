using System;
using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk.SimpleDialogs
{
	#region FormContainerGenerator Class

	// Creates a presentation for a FormContainerElement instance.
	[DialogElementGenerator(typeof(FormContainerElement))]
	internal sealed class FormContainerGenerator : GtkDialogElementGenerator
	{
		public FormContainerGenerator(GtkDialogGenerator dialogGenerator)
			: base(dialogGenerator)
		{
		}

		protected override UpdateableLabeledElement<Widget> CreateElement(
			BasicSettings basicSettings,
			DialogElement element,
			Widget labelElement,
			LabeledElement<Widget>[] childElements)
		{
			// Need a table to put the attached elements in.
			Table table = new Table(Convert.ToUInt32(childElements.Length), 2, false);
			uint labelSpacing = Convert.ToUInt32(basicSettings.AdjustedLabelSpacing);
			uint rowSpacing = Convert.ToUInt32(basicSettings.AdjustedVControlSpacing);
			// The table has one row per child and two columns, label and element; with no children
			// it has no rows.
			for (int i = 0; i < childElements.Length; i++)
			{
				uint i_u = Convert.ToUInt32(i);
				LabeledElement<Widget> le = childElements[i];

				#region Form Row

				// Arrange a labeled row and add it to the table.
				Widget leElement;
				// Spacing is added as top padding on every row but the first, so no gap appears
				// above the first row or below the last.
				if (i > 0)
				{
					// Fill-in a non-first row with padding on top for visual spacing between elements.
					leElement = new Alignment(
						0,
						0,
						1,
						1)
						{
							TopPadding = rowSpacing,
							Child = le.Element,
						};
				}
				else
				{
					// No padding needed.
					leElement = le.Element;
				}

				// Either fill the first table cell with the label and the second with its element, or
				// span both cells with the element.
				if (le.HasSeparateLabel)
				{
					// The label is padded on its right for spacing towards its element.
					Alignment paddedLabel = new Alignment(
						0,
						0,
						1,
						1)
						{
							RightPadding = labelSpacing,
							Child = le.Label,
						};
					// The label column only shrinks and fills, while the element column also
					// expands horizontally, so extra width goes to the elements.
					table.AttachInCell(
						paddedLabel,
						0,
						i_u,
						AttachOptions.Shrink | AttachOptions.Fill,
						AttachOptions.Shrink | AttachOptions.Fill);
					table.AttachInCell(
						leElement,
						1,
						i_u,
						GtkUtilities.AllAttachOptions,
						AttachOptions.Shrink | AttachOptions.Fill);
				}
				else
				{
					// Span both cells.
					table.Attach(leElement, 0, 2, i_u, i_u + 1);
				}

				#endregion
			}

			// The table itself is the managed widget, so disabling the container desensitizes all
			// its rows at once; the container's own label is handed on for the parent layout.
			TypedDialogElementGtkUpdateManager<DialogElement, Widget> updateManager =
				new TypedDialogElementGtkUpdateManager<DialogElement, Widget>(element, table);
			UpdateableLabeledElement<Widget> retVal = new UpdateableLabeledElement<Widget>(updateManager,
			                                                                               table,
			                                                                               labelElement);
			return retVal;
		}
	}

	#endregion

	#region GroupContainerGenerator Class

	// Creates a presentation for a GroupContainerElement instance.
	[DialogElementGenerator(typeof(GroupContainerElement))]
	internal sealed class GroupContainerGenerator : GtkDialogElementGenerator
	{
		public GroupContainerGenerator(GtkDialogGenerator dialogGenerator)
			: base(dialogGenerator)
		{
		}

		protected override UpdateableLabeledElement<Widget> CreateElement(
			BasicSettings basicSettings,
			DialogElement element,
			Widget labelElement,
			LabeledElement<Widget>[] childElements)
		{
			// Need a vertical arrangement for the elements in the group.
			VBox vbox = new VBox(false, Convert.ToInt32(basicSettings.AdjustedVControlSpacing));
			uint labelSpacing = Convert.ToUInt32(basicSettings.AdjustedLabelSpacing);
			// A child with a separate label gets a heading row of label plus a rule filling the
			// remaining width, with the element below; spacing between all rows comes from the
			// VBox.
			for (int i = 0; i < childElements.Length; i++)
			{
				LabeledElement<Widget> le = childElements[i];

				#region Group Row

				// Arrange a labeled row and add it to the box.
				if (le.HasSeparateLabel)
				{
					// For alignment purposes, it is easiest to put the label and separator in a horizontal box.
					HBox horzBox = new HBox(false, 0);
					// Right padding keeps the separator labelSpacing pixels away from the label
					// text.
					horzBox.PackStart(le.Label.WithPadding(0, 0, 0, labelSpacing), false, false, 0);
					horzBox.PackEnd(new HSeparator(), true, true, 0);
					vbox.Add(horzBox);
				}
				vbox.Add(le.Element);

				#endregion
			}

			// As with the form container, disabling the group desensitizes the whole box and all
			// its rows.
			TypedDialogElementGtkUpdateManager<DialogElement, Widget> updateManager =
				new TypedDialogElementGtkUpdateManager<DialogElement, Widget>(element, vbox);
			UpdateableLabeledElement<Widget> retVal = new UpdateableLabeledElement<Widget>(updateManager,
			                                                                               vbox,
			                                                                               labelElement);
			return retVal;
		}
	}

	#endregion
}
