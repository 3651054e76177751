using System;
using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk.SimpleDialogs
{
	#region ActionGenerator Class

	[DialogElementGenerator(typeof(ActionElement))]
	internal sealed class ActionGenerator : GtkDialogElementGenerator
	{
		public ActionGenerator(GtkDialogGenerator dialogGenerator)
			: base(dialogGenerator)
		{
		}

		protected override UpdateableLabeledElement<Widget> CreateElement(
			BasicSettings basicSettings,
			DialogElement element,
			Widget labelElement,
			LabeledElement<Widget>[] childElements)
		{
			ActionElement ae = (ActionElement)element;

			// Create the button to be displayed.
			Button button = new Button(labelElement)
				{
					Xalign = 0.5F,
					Yalign = 0.5F,
				};

			// Ensure updates to the underlying label information are represented in the widget.
			UpdateManager updateManager = new UpdateManager(ae, button);

			// Attach a dialog element to the return value.
			return new UpdateableLabeledElement<Widget>(updateManager, button);
		}

		#region UpdateManager Class

		private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<ActionElement, Button>
		{
			public UpdateManager(ActionElement dialogElement, Button widget)
				: base(dialogElement, widget)
			{
				// Activate when the button is clicked.
				widget.Clicked += this.InvokeAction;
			}

			private void InvokeAction(object sender, EventArgs e)
			{
				this.DialogElement.ExecuteAction();
			}
		}

		#endregion
	}

	#endregion
}
