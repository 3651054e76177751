using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF.FileSystem {
	/// <summary>
	/// A control that allows user to select a directory.
	/// </summary>
	public sealed class DirectorySelector : Control {
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
		static DirectorySelector() {
			// Overriding the default style key makes WPF look up this type's own style rather than
			// the Control style. Without that style the control has no template.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DirectorySelector), new FrameworkPropertyMetadata(typeof(DirectorySelector)));
			// The selector itself is not a tab stop, so focus goes to the controls in its
			// template.
			FocusableProperty.OverrideMetadata(typeof(DirectorySelector), new FrameworkPropertyMetadata(false));
		}

		/// <summary>
		/// Identifies the <see cref="SelectedPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(
			"SelectedPath",
			typeof(string),
			typeof(DirectorySelector),
			new PropertyMetadata(
				new PropertyChangedCallback(ProcessSelectedPathChanged)
				)
			);

		/// <summary>
		/// Identifies the <see cref="SelectedPathChanged"/> <a href="http://msdn.microsoft.com/en-us/library/ms742924.aspx">routed event</a>.
		/// </summary>
		public static readonly RoutedEvent SelectedPathChangedEvent = EventManager.RegisterRoutedEvent("SelectedPathChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DirectorySelector));

		private static void ProcessSelectedPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			((DirectorySelector) sender).ProcessSelectedPathChanged();
		}

		/// <summary>
		/// WPF calls this only when the value actually changes, and a change to null raises the
		/// event too.
		/// </summary>
		private void ProcessSelectedPathChanged() {
			RaiseSelectedPathChangedEvent();
		}

		/// <summary>
		/// Occurs when the <see cref="SelectedPath"/> changed.
		/// </summary>
		public event RoutedEventHandler SelectedPathChanged {
			// Handlers are stored in the routed event system. Because the event bubbles, ancestors
			// of the selector also receive it.
			add { this.AddHandler(SelectedPathChangedEvent, value); }
			remove { this.RemoveHandler(SelectedPathChangedEvent, value); }
		}

		private void RaiseSelectedPathChangedEvent() {
			RoutedEventArgs selPathChanged = new RoutedEventArgs(SelectedPathChangedEvent);
			RaiseEvent(selPathChanged);
		}

		/// <summary>
		/// Gets/sets the <see cref="string"/> with the <see cref="Path.GetFullPath">absolute path</see> to the currently selected directory, which is the value for the  <see cref="SelectedPathProperty"/> dependency property.
		/// </summary>
		public string SelectedPath {
			// The value may be null, which means no directory is selected.
			get { return (string) GetValue(SelectedPathProperty); }
			set { SetValue(SelectedPathProperty, value); }
		}
	}
}
