using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Gtk;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// A control that arranges a variable number of checkboxes with friendly labels in one column.
	/// Individual checkboxes can be enabled or disabled independently of each other.
	/// </summary>
	[System.CLSCompliant(false)]
	public class OptionPanel : CustomOptionPanel
	{
		#region Init

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public OptionPanel()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance with checkboxes created from the specified options.
		/// </summary>
		/// <param name="options">
		/// A non-empty set of options for constructing checkboxes. The checkboxes will be
		/// arranged in vertically stacked rows in the same order as they appear in this sequence.
		/// </param>
		public OptionPanel(IEnumerable<BooleanValue> options)
			: base(options)
		{
		}

		/// <summary>
		/// Initializes a new instance with checkboxes created from the specified options.
		/// </summary>
		/// <param name="firstOption">
		/// The first option for constructing a checkbox.
		/// </param>
		/// <param name="moreOptions">
		/// Additional options for constructing checkboxes. The checkboxes for all options will be
		/// arranged in vertically stacked rows in the same order as they appear, beginning with
		/// <paramref name="firstOption"/> and followed by the options from
		/// <paramref name="moreOptions"/>.
		/// </param>
		public OptionPanel(BooleanValue firstOption, params BooleanValue[] moreOptions)
			: this(new BooleanValue[] { firstOption }.Concat(moreOptions))
		{
		}

		/// <summary>
		/// Initializes a new instance as a wrapper for an existing native instance.
		/// </summary>
		/// <param name="raw">The handle to the existing native instance.</param>
		public OptionPanel(IntPtr raw)
			: base(raw)
		{
		}

		#endregion

		/// <inheritdoc />
		protected override InputControlDescriptor<Widget> CreateOptionWidget(
			BooleanValue optionDef,
			IEnumerable<InputControlDescriptor<Widget>> existingWidgets)
		{
			// A null option is rejected before any widget is built, so no handler is left
			// subscribed to a half-made checkbox.
			if (optionDef == null)
			{
				throw new ArgumentNullException("optionDef");
			}

			// The label comes from the option's access string with UseUnderline set, so the
			// underlined character becomes the keyboard mnemonic.
			CheckButton cb = new CheckButton
				{
					Label = optionDef.Text.GetAccessString(),
					Active = optionDef.InitialValue,
					UseUnderline = true,
					Xalign = 0, // The alignment of the checkbox itself depends on the presense of the content (the label).
					Sensitive = optionDef.Enabled,
				};

			// Changes to option properties need to be reflected in the widget.
			PropertyChangedEventHandler chg = delegate(object sender, PropertyChangedEventArgs e)
				{
					// cb is set to null once the widget is destroyed, so a property change that
					// arrives later leaves the destroyed widget alone.
					if (cb != null)
					{
						if (e.IncludesProperty("Text"))
						{
							cb.Label = optionDef.Text.GetAccessString();
						}
						if (e.IncludesProperty("Enabled"))
						{
							cb.Sensitive = optionDef.Enabled;
						}
					}
				};
			// From here the option holds a reference to this handler, and through it to the
			// checkbox, until the Destroyed handler below removes it.
			optionDef.PropertyChanged += chg;

			// Dispose of event subscription and avoid memory leak.
			cb.Destroyed += delegate
				{
					optionDef.PropertyChanged -= chg;
					// Clearing the captured variable also turns the change handler above into a
					// no-op if it is still queued or running.
					cb = null;
				};

			// Optional boolean options are handled by CheckBox controls.
			return new InputControlDescriptor<Widget>(optionDef, cb, new OptionControlLink(cb));
		}

		#region OptionControlLink Class

		/// <summary>
		/// Adapts a CheckButton to IInputControlLink, exposing Active as a boxed bool and raising
		/// Changed on every toggle.
		/// </summary>
		private class OptionControlLink : IInputControlLink
		{
			private readonly CheckButton widget;

			public OptionControlLink(CheckButton widget)
			{
				if (widget == null)
				{
					throw new ArgumentNullException("widget");
				}
				this.widget = widget;
				// Toggled fires for clicks and for programmatic changes to Active, including those
				// made through Value, so Changed follows both.
				widget.Toggled += delegate
					{
						if (this.db != null)
						{
							this.db(this, EventArgs.Empty);
						}
					};
			}

			public object Value
			{
				get
				{
					return widget.Active;
				}
				set
				{
					// Only a boxed bool is accepted; null or any other type, including a string
					// such as "true", throws.
					if (value is bool)
					{
						widget.Active = (bool)value;
					}
					else
					{
						throw new ArgumentException("A boolean value is required.");
					}
				}
			}

			private EventHandler db;

			/// <summary>
			/// Lock-free add and remove: the new delegate is stored only if db still holds the
			/// value it was built from, otherwise the loop retries with the newer value so
			/// concurrent subscriptions are not lost.
			/// </summary>
			public event EventHandler Changed
			{
				add
				{
					EventHandler h = db, h2;
					do
					{
						h2 = h;
						h = System.Threading.Interlocked.CompareExchange(
							ref db,
							(EventHandler)Delegate.Combine(h2, value),
							h2);
					}
					while (h != h2);
				}
				remove
				{
					EventHandler h = db, h2;
					do
					{
						h2 = h;
						h = System.Threading.Interlocked.CompareExchange(
							ref db,
							(EventHandler)Delegate.Remove(h2, value),
							h2);
					}
					while (h != h2);
				}
			}
		}

		#endregion
	}
}
