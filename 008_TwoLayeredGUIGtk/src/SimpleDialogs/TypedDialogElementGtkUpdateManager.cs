using System;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk.SimpleDialogs
{
	/// <summary>
	/// Synchronizes a particular Gtk dialog element and its representation when certain events occur.
	/// </summary>
	/// <typeparam name="TElement">The type of dialog element.</typeparam>
	/// <typeparam name="TWidget">The type of Gtk widget to which <typeparamref name="TElement"/> corresponds.</typeparam>
	[System.CLSCompliant(false)]
	public class TypedDialogElementGtkUpdateManager<TElement, TWidget> : TypedDialogElementUpdateManager<TElement>
		where TElement : DialogElement
		where TWidget : global::Gtk.Widget
	{
		private readonly TWidget widget;

		/// <summary>
		/// Initializes a new instance based on the specified properties, including one that identifies when a
		/// representation should be cleaned up.
		/// </summary>
		/// <param name="dialogElement">The dialog element containing the information.</param>
		/// <param name="widget">The Gtk widget, to be cleaned up when applicable, associated with the dialog element.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="dialogElement"/> is null,
		/// or
		/// <paramref name="widget"/> is null.
		/// </exception>
		public TypedDialogElementGtkUpdateManager(TElement dialogElement, TWidget widget)
			: base(dialogElement)
		{
			if (widget == null)
			{
				throw new ArgumentNullException("widget");
			}

			this.widget = widget;

			// Set initial state.
			widget.Sensitive = !dialogElement.IsEffectivelyDisabled;

			// Perform cleanup when widget is destroyed.
			widget.Destroyed += this.WidgetDestroyed;
		}

		/// <summary>
		/// The managed widget.
		/// </summary>
		public TWidget Widget
		{
			get { return this.widget; }
		}

		private void WidgetDestroyed(object sender, EventArgs e)
		{
			this.DisconnectFromDialogElement();
		}

		/// <inheritdoc />
		protected override void ProcessUpdate(NotificationInfo info)
		{
			// Include special handling for changes regarding enabled overall.
			PropertyChangedNotificationInfo pcel = info as PropertyChangedNotificationInfo;
			if (pcel != null)
			{
				switch (pcel.PropertyName)
				{
					case "IsEffectivelyDisabled":
						// Note logic is reversed between Gtk and TwoLayeredGUI.
						this.widget.Sensitive = !(bool)pcel.NewValue;
						// The change is fully handled here and is not passed on to the base class.
						return;
				}
			}

			// Determine the kind of update and add handling as appropriate for this dialog element.
			base.ProcessUpdate(info);
		}
	}
}
