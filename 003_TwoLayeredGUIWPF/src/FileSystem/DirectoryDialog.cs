using System;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF.FileSystem {
	/// <summary>
	/// Offers methods to show the user a modal dialog box and let him select a directory.
	/// </summary>
	public static class DirectoryDialog {
		/// <summary>
		/// Initiates a directory dialog with the specified settings and allows the user to select a directory.
		/// </summary>
		/// <param name="settings">The settings with default directory and title.</param>
		/// <returns>The selected directory path as its absolute path or <c>null</c> when user chose Cancel button.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> is null.</exception>
		public static string SelectDirectory(TwoLayeredGUI.FileSystem.DirectoryDialogSettings settings) {
			if (settings == null)
				throw new ArgumentNullException("settings");

			DirectorySelector selector = new DirectorySelector();
			// The initial path is set before any handler is attached, so its change event is not
			// seen by the handler below. The Loaded handler covers that initial state.
			selector.SelectedPath = settings.InitialSelection;
			ButtonWindow dlg = DialogBox.Create("", selector, ButtonDef.OkCancelButtons);
			dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// The window is as wide as the adjusted minimum dialog width and twice the adjusted
			// minimum dialog height.
			dlg.Width = WPFUtilities.DefaultBasicSettings.AdjustedMinDialogBoxWidth;
			dlg.Height = 2 * WPFUtilities.DefaultBasicSettings.AdjustedMinDialogBoxHeight;
			// Confirmation is allowed only while a path is selected. This is re-evaluated on every
			// path change and once when the selector is loaded.
			RoutedEventHandler enableOK = (sender, e) => dlg.UpdateValidationResult(selector.SelectedPath != null);
			selector.SelectedPathChanged += enableOK;
			selector.Loaded += enableOK;
			// Only a button of kind Ok returns the path. Any other button, or closing the
			// window, yields null.
			return (dlg.ShowDialog().Kind == DefaultButtonKind.Ok) ? selector.SelectedPath : null;
		}

		/// <summary>
		/// Initiates a directory dialog with the default and allows the user to select a directory.
		/// </summary>
		/// <returns>The selected directory path as its absolute path or <c>null</c> when user chose Cancel button.</returns>
		public static string SelectDirectory() {
			return SelectDirectory(new TwoLayeredGUI.FileSystem.DirectoryDialogSettings());
		}
	}
}
