using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF.DialogBoxUtilities {
	/// <summary>
	/// A control wrapper for the contents of <see cref="DialogBox"/> dialog boxes.
	/// </summary>
	/// <remarks>
	/// In addition to a <see cref="ContentControl.Content">Content</see>, a dialog box may have an optional header, a footer with optional details, and a dialog box may dispose of a button bar. This control provides the content as well as the button bar.
	/// </remarks>
	public sealed class DialogBoxContents : ContentControl  {
		/// <summary>
		/// Identifies the <see cref="BasicSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BasicSettingsProperty = DependencyProperty.Register(
			"BasicSettings",
			typeof(Graphics.BasicSettings),
			typeof(DialogBoxContents),
			new PropertyMetadata(WPFUtilities.DefaultBasicSettings),
			value => value != null);

		/// <summary>
		/// Identifies the <see cref="DetailsDisplay"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DetailsDisplayProperty = DependencyProperty.Register(
			"DetailsDisplay",
			typeof(UIElement),
			typeof(DialogBoxContents),
			new PropertyMetadata(null, OnDetailsDisplayChanged));

		/// <summary>
		/// Identifies the <see cref="ShowDetails"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowDetailsProperty = DependencyProperty.Register(
			"ShowDetails",
			typeof(bool),
			typeof(DialogBoxContents),
			new PropertyMetadata(false, OnShowDetailsChanged));

		/// <summary>
		/// Identifies the <see cref="DetailsVisibility"/> dependency property key.
		/// </summary>
		private static readonly DependencyPropertyKey DetailsVisibilityPropertyKey = DependencyProperty.RegisterReadOnly(
			"DetailsVisibility",
			typeof(Visibility),
			typeof(DialogBoxContents),
			new PropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// Identifies the <see cref="DetailsVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DetailsVisibilityProperty = DetailsVisibilityPropertyKey.DependencyProperty;

		/// <summary>
		/// Identifies the <see cref="ButtonBar"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ButtonBarProperty = DependencyProperty.Register("ButtonBar", typeof(UIElement), typeof(DialogBoxContents), new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="ControlButtonLayout"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ControlButtonLayoutProperty = DependencyProperty.Register(
			"ControlButtonLayout",
			typeof(ControlButtonLayout),
			typeof(DialogBoxContents),
			new PropertyMetadata(ControlButtonLayout.BottomRight),
			val => {
				// Only these three layouts pass validation. Any other value, for example an
				// integer cast to the enum, makes SetValue throw an ArgumentException and the old
				// value is kept.
				switch ((ControlButtonLayout) val) {
					case ControlButtonLayout.BottomRight:
					case ControlButtonLayout.BottomCenter:
					case ControlButtonLayout.RightSide:
						return true;
				}
				return false;
			}
		);

		/// <summary>
		/// Identifies the <see cref="Headline"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeadlineProperty = DependencyProperty.Register(
			"Headline",
			typeof(string),
			typeof(DialogBoxContents)
		);

		/// <summary>
		/// Gets/sets the <see cref="BasicSettings"/> in effect, which is the value for the <see cref="BasicSettingsProperty"/> dependency property.
		/// </summary>
		public Graphics.BasicSettings BasicSettings {
			get { return (Graphics.BasicSettings) GetValue(BasicSettingsProperty); }
			// The registration's validation rejects null, so assigning null throws. The default
			// value is WPFUtilities.DefaultBasicSettings.
			set { SetValue(BasicSettingsProperty, value); }
		}

		/// <summary>
		/// The static callback forwards to the instance. Changes to DetailsDisplay and to
		/// ShowDetails both end in the same visibility update, so the order they are set in does
		/// not matter.
		/// </summary>
		private static void OnDetailsDisplayChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			((DialogBoxContents) sender).OnDetailsDisplayChanged();
		}

		private void OnDetailsDisplayChanged() {
			UpdateDetailsVisibility();
		}

		/// <summary>
		/// Gets/sets the optional <b>WPF</b> object containing the details of the dialog box, which is the value for the  <see cref="DetailsDisplayProperty"/> dependency property.
		/// </summary>
		public UIElement DetailsDisplay {
			get { return (UIElement) GetValue(DetailsDisplayProperty); }
			set { SetValue(DetailsDisplayProperty, value); }
		}

		/// <summary>
		/// Gets/sets whether details of the current dialog box are shown, which is the value for the <see cref="ShowDetailsProperty"/> dependency property.
		/// </summary>
		public bool ShowDetails {
			get { return (bool) GetValue(ShowDetailsProperty); }
			set { SetValue(ShowDetailsProperty, value); }
		}

		private static void OnShowDetailsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			((DialogBoxContents) sender).OnShowDetailsChanged();
		}

		private void OnShowDetailsChanged() {
			UpdateDetailsVisibility();
		}

		/// <summary>
		/// Details are visible only when both conditions hold. If ShowDetails is true but
		/// DetailsDisplay is null, the result is Collapsed.
		/// </summary>
		private void UpdateDetailsVisibility() {
			if (ShowDetails && DetailsDisplay != null)
				DetailsVisibility = Visibility.Visible;
			else
				DetailsVisibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Gets the value indicating whether the details should be displayed, which is the value for the <see cref="DetailsVisibilityProperty"/> dependency property.
		/// </summary>
		public Visibility DetailsVisibility {
			get { return (Visibility) GetValue(DetailsVisibilityProperty); }
			// The setter uses the read-only key, so outside code can read this value but never set
			// it. It is always derived in UpdateDetailsVisibility.
			private set { SetValue(DetailsVisibilityPropertyKey, value); }
		}

		/// <summary>
		/// Gets/sets the <b>WPF</b> object containing the button bar of the dialog box, which is the value for the  <see cref="ButtonBarProperty"/> dependency property.
		/// </summary>
		public UIElement ButtonBar {
			get { return GetValue(ButtonBarProperty) as UIElement; }
			set { SetValue(ButtonBarProperty, value); }
		}

		/// <summary>
		/// Gets/sets the on-screen layout of control buttons, which is the value for the  <see cref="ControlButtonLayoutProperty"/> dependency property.
		/// </summary>
		public ControlButtonLayout ControlButtonLayout {
			get { return (ControlButtonLayout) GetValue(ControlButtonLayoutProperty); }
			set { SetValue(ControlButtonLayoutProperty, value); }
		}

		/// <summary>
		/// Gets/sets the text to display in the header, or clears the headline is no headline is to be displayed, which is the value  of the  <see cref="HeadlineProperty"/> dependency property.
		/// </summary>
		public string Headline {
			// A null value means no headline is displayed.
			get { return GetValue(HeadlineProperty) as string; }
			set { SetValue(HeadlineProperty, value); }
		}

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
		static DialogBoxContents() {
			// Overriding the default style key makes WPF look up this type's own style instead of
			// the ContentControl style. Turning off focusability keeps the wrapper from becoming a
			// tab stop, so focus goes to the controls inside.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogBoxContents), new FrameworkPropertyMetadata(typeof(DialogBoxContents)));
			FocusableProperty.OverrideMetadata(typeof(DialogBoxContents), new FrameworkPropertyMetadata(false));
		}
	}
}
