using TwoLayeredGUI.FileSystem;
using System;

namespace TwoLayeredGUI.WPF.FileSystem {

	/// <summary>
	/// Implements an <see cref="IDirectoryDialogProvider"/> shows a WPF <see cref="DirectoryDialog"/> to the user.
	/// </summary>
	public class DirectoryDialogProvider : IDirectoryDialogProvider {
		/// <summary>
		/// Shows this provider's directory selection dialog and returns the selected directory path or <c>null</c> on cancellation.
		/// </summary>
		/// <param name="settings"> The dialog to show.</param>
		/// <returns>The selected directory path as its absolute path or <c>null</c> when user canceled the dialog.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> is null.</exception>
		public String SelectDirectory(TwoLayeredGUI.FileSystem.DirectoryDialogSettings settings) {
			// All work, including the ArgumentNullException for null settings, is done by
			// DirectoryDialog.SelectDirectory.
			return DirectoryDialog.SelectDirectory(settings);
		}
	}
}
