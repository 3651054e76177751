using System;
using TwoLayeredGUI.ValueInput.Commands;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// An edit command for filenames with directory paths.
	/// </summary>
	[Serializable]
	public sealed class EditFileNameCommand : EditValueCommand<String>
	{
		private readonly IFileDialogProvider guiProvider;
		private readonly FileDialogSettings dialogSettings = new FileDialogSettings();

		/// <summary>
		/// Initializes the instance of the type.
		/// </summary>
		/// <param name="guiProvider">The file dialog provider to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="guiProvider"/> is <see langword="null"/>.</exception>
		public EditFileNameCommand(IFileDialogProvider guiProvider)
		{
			if (guiProvider == null)
				throw new ArgumentNullException("guiProvider");
			this.guiProvider = guiProvider;
			// Each instance gets the bundled file icon by default; assigning Icon afterwards
			// replaces it.
			this.Icon = new ManifestResourceBitmapProvider("fileOpenCommand");
		}

		/// <summary>
		/// Initializes the instance of the type with a specific <see cref="EditValueCommand{T}.DisplayName"/>
		/// </summary>
		/// <param name="guiProvider">The file dialog provider to use.</param>
		/// <param name="displayName">The value for <see cref="EditValueCommand{T}.DisplayName"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="guiProvider"/> is <see langword="null"/>.</exception>
		public EditFileNameCommand(IFileDialogProvider guiProvider, AccessString displayName)
			: this(guiProvider)
		{
			this.DisplayName = displayName;
		}

		/// <summary>
		/// Gets access to the dialog settings.
		/// </summary>
		public FileDialogSettings DialogSettings
		{
			get { return dialogSettings; }
		}

		/// <summary>
		/// Perform GUI invocation and transfer data from or to the value.
		/// </summary>
		/// <param name="value">The current filename; receives the selected filename.</param>
		/// <returns><see langword="true"/> if a file was selected; <see langword="false"/> otherwise.</returns>
		public override Boolean InvokeEditor(ref String value)
		{
			var dialogSettings = CommonUtilities.CloneTyped(this.dialogSettings);
			// Clearing the cloned list drops any preset initial selections, so the current value
			// is the only one shown.
			dialogSettings.InitialSelection.Clear();
			// A null value becomes "", since the initial selection list rejects null entries.
			dialogSettings.InitialSelection.Add(value ?? "");
			var filename = guiProvider.SelectFile(dialogSettings);
			if (filename != null)
			{
				value = filename;
				return true;
			}
			else
				return false;
		}
	}
}
