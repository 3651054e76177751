using TwoLayeredGUI.ValueInput;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF {


	/// <summary>
	/// Implements an exclusive <see cref="CustomOptionPanel"/>.
	/// </summary>
	public class ExclusiveOptionPanel : CustomOptionPanel {
		/// <summary>
		/// Identifies the <see cref="SelectedIndex"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ExclusiveOptionPanel), new PropertyMetadata(-1, SelectedIndexChanged));

		/// <summary>
		/// This array lists the options in the order they were passed in. It is used to map a
		/// checked radio button back to its index.
		/// </summary>
		private readonly BooleanValue[] options;
		/// <summary>
		/// Each panel gets its own GUID as the group name, so two panels in one window form
		/// separate radio groups and do not uncheck each other.
		/// </summary>
		private readonly string groupName = System.Guid.NewGuid().ToString();

		/// <summary>
		/// This adapter links one radio button to the base panel's value handling.
		/// </summary>
		private class OptionControlLink : IInputControlLink {
			private readonly RadioButton ctl;

			public OptionControlLink(RadioButton ctl) {
				if (ctl == null)
					throw new System.ArgumentNullException("ctl");

				this.ctl = ctl;
				// Changed is raised only when a button becomes checked. The buttons unchecked by
				// the group raise no Changed.
				ctl.Checked += (sender, e) => { if (Changed != null) Changed(this, new System.EventArgs()); };
			}

			public object Value {
				// IsChecked is a nullable bool, so this yields a boxed bool or null.
				get { return ctl.IsChecked; }
				set {
					// Only a bool is accepted. Null or any other type throws an ArgumentException.
					if (value is bool)
						ctl.IsChecked = (bool) value;
					else
						throw new System.ArgumentException("A boolean value is required.");
				}
			}

			public event System.EventHandler Changed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExclusiveOptionPanel"/> class.
		/// </summary>
		/// <param name="options">The options to display.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="options"/> is <c>null</c>.</exception>
		public ExclusiveOptionPanel(IEnumerable<BooleanValue> options)
			: base(options) {
			// The constructor argument is enumerated twice, once by the base constructor and once
			// here. With the params constructor, Concat is lazy, so both passes read the same
			// items.
			this.options = options.ToArray();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExclusiveOptionPanel"/> class.
		/// </summary>
		/// <param name="firstOption">The first option to display.</param>
		/// <param name="moreOptions">The remaining options to display.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="firstOption"/> or <paramref name="moreOptions"/> is <c>null</c>.</exception>
		public ExclusiveOptionPanel(BooleanValue firstOption, params BooleanValue[] moreOptions)
			: this(new[] { firstOption }.Concat(moreOptions)) {
		}

		private static void SelectedIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			((ExclusiveOptionPanel) sender).SelectedIndexChanged();
		}

		/// <summary>
		/// Every value becomes true only at the selected index. With three options and index 1 the
		/// values become false, true, false. An index of -1, or one out of range, sets them all to
		/// false.
		/// </summary>
		private void SelectedIndexChanged() {
			int selIdx = SelectedIndex;
			for (int i = Values.Count - 1; i >= 0; i--)
				Values[i] = (i == selIdx);
		}

		/// <summary>
		/// Gets or sets the index of the currently selected option.
		/// </summary>
		/// <value>The index of the currently selected option, or -1 if no particular option is selected  (may happen if the <see cref="CustomOptionPanel.AllowAllOptionsFalse"/> is <c>true</c>).</value>
		public int SelectedIndex {
			get { return (int) GetValue(SelectedIndexProperty); }
			set { SetValue(SelectedIndexProperty, value); }
		}

		/// <summary>
		/// Called when an option control is being created.
		/// </summary>
		/// <param name="optionDef">The option definition, never <c>null</c>.</param>
		/// <returns>A new <see cref="InputControlDescriptor{TControl}"/> for the option definition,  or <c>null</c> to ignore it.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="optionDef"/> is <c>null</c>.</exception>
		protected override InputControlDescriptor<UIElement> CreateOptionControl(BooleanValue optionDef) {
			if (optionDef == null)
				throw new System.ArgumentNullException("optionDef");

			// The shared group name makes WPF uncheck the other buttons of this panel when one is
			// checked.
			RadioButton rb = new RadioButton {
				                                 Content = WPFUtilities.GetAccessString(optionDef.Text),
				                                 IsChecked = optionDef.InitialValue,
				                                 GroupName = groupName,
				                                 IsEnabled = optionDef.Enabled
			                                 };
			// Only changes to Text and Enabled are copied to the radio button. A changed
			// InitialValue has no effect after creation.
			PropertyChangedEventHandler chg = (sender, e) => {
				                                  if (CommonUtilities.IncludesProperty(e, "Text"))
				                                  	rb.Content = WPFUtilities.GetAccessString(optionDef.Text);
				                                  if (CommonUtilities.IncludesProperty(e, "Enabled"))
				                                  	rb.IsEnabled = optionDef.Enabled;
				                                  };
			optionDef.PropertyChanged += chg;
			// The option keeps a reference to this handler, and through it to the radio button.
			// The handler is removed on disposal so the option stops updating the button.
			InstanceDisposalManager.Disposing += (sender, e) => optionDef.PropertyChanged -= chg;
			// IndexOf returns the first match. If the same BooleanValue appears twice, checking
			// the second button selects the first one's index.
			rb.Checked += (sender, e) => SelectedIndex = System.Array.IndexOf(options, optionDef); // Note: AllowAllOptionsFalse property not needed since this control cannot be unchecked.
			return new InputControlDescriptor<UIElement>(optionDef, rb,
			                                             new OptionControlLink(rb));
		}
	}
}
