using System;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// Provides progress dialog controllers to support <see cref="FancyMessageBox"/> output operations that specify
	/// progress outputs as an option.
	/// </summary>
	/// <remarks>
	/// To support these operations for custom controllers, instantiate this class and assign each instance to the
	/// <see cref="FancyMessageBox.Provider"/> property.
	/// </remarks>
	public class ProgressDialogProvider : IProgressDialogProvider
	{
		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface based on the specified
		/// settings.
		/// </summary>
		/// <param name="settings"> The settings used for the dialog.</param>
		/// <returns>
		/// An <see cref="IProgressDialogController"/> instance.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="settings"/> is null.
		/// </exception>
		public IProgressDialogController Create(ProgressDialogSettings settings)
		{
			// This always uses GtkUtilities.DefaultBasicSettings; a null settings argument is
			// rejected by ProgressDialog.Create.
			return ProgressDialog.Create(settings);
		}
	}
}
