using TwoLayeredGUI.SimpleDialogs;
using System;

namespace TwoLayeredGUI.WPF {

	/// <summary>
	/// The abstract base class for corresponding with the user through simple dialogs shown in WPF windows.
	/// </summary>
	public abstract class WindowProvider {

		/// <summary>
		/// Raises the <see cref="AdjustWindow"/> event.
		/// </summary>
		/// <param name="window">The window that will be shown to the user.</param>
		/// <exception cref="ArgumentNullException"><paramref name="window"/> is <c>null</c>.</exception>
		protected void InvokeAdjustWindow(System.Windows.Window window) {
			// The window is checked even when no handler is subscribed, so a null window always
			// fails here.
			if (window == null)
				throw new ArgumentNullException("window");

			// Without subscribers no event arguments are created.
			if (this.AdjustWindow != null) {
				AdjustWindowEventArgs e = new AdjustWindowEventArgs(window);
				this.AdjustWindow(this, e);
			}
		}

		/// <summary>
		/// Raised when a simple dialog is about to be shown to the user.
		/// </summary>
		/// <remarks>
		/// Handlers have the opportunity to configure the window to their needs.
		/// </remarks>
		public event EventHandler<AdjustWindowEventArgs> AdjustWindow;
	}

	/// <summary>
	/// Implements an <see cref="IDialogBoxProvider"/> that shows simple dialogs in modal WPF dialog boxes.
	/// </summary>
	public class DialogBoxProvider : WindowProvider, IDialogBoxProvider {
		/// <summary>
		/// Shows a dialog box with the given settings and contents and returns the button chosen by the user.
		/// </summary>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <returns>The button that closed the dialog box.</returns>
		public ButtonDef Show(DialogBoxSettings settings, DialogElement root) {
			// The window is fully built before handlers see it, and it is shown only after all
			// handlers have run, so their changes apply to the first display.
			ButtonWindow dlg = DialogBox.Create(settings, root);
			InvokeAdjustWindow(dlg);
			// The ButtonDef that closed the modal window is returned as it is.
			return dlg.ShowDialog();
		}
	}
}
