using System;
using TwoLayeredGUI.ValueInput.Commands;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// An edit command for directory names.
	/// </summary>
	/// <remarks>
	/// <para>The class is good for file paths without the filename component, e.g. output directories, and similar directory paths.</para>
	/// </remarks>
	[Serializable]
	public sealed class EditDirectoryNameCommand : EditValueCommand<String>
	{
		private readonly IDirectoryDialogProvider guiProvider;
		private readonly DirectoryDialogSettings dialogSettings = new DirectoryDialogSettings();

		/// <summary>
		/// Initializes the instance of the type.
		/// </summary>
		/// <param name="guiProvider">The directory dialog provider to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="guiProvider"/> is <see langword="null"/>.</exception>
		public EditDirectoryNameCommand(IDirectoryDialogProvider guiProvider)
		{
			if (guiProvider == null)
				throw new ArgumentNullException("guiProvider");
			this.guiProvider = guiProvider;
			// Each instance gets the bundled directory icon by default; assigning Icon afterwards
			// replaces it.
			this.Icon = new ManifestResourceBitmapProvider("directoryOpenCommand");
		}

		/// <summary>
		/// Initializes the instance of the type with a specific <see cref="EditValueCommand{T}.DisplayName"/>
		/// </summary>
		/// <param name="guiProvider">The directory dialog provider to use.</param>
		/// <param name="displayName">The value for <see cref="EditValueCommand{T}.DisplayName"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="guiProvider"/> is <see langword="null"/>.</exception>
		public EditDirectoryNameCommand(IDirectoryDialogProvider guiProvider, AccessString displayName)
			: this(guiProvider)
		{
			this.DisplayName = displayName;
		}

		/// <summary>
		/// Gets access to the dialog settings.
		/// </summary>
		public DirectoryDialogSettings DialogSettings
		{
			get { return dialogSettings; }
		}

		/// <summary>
		/// Perform GUI invocation and transfer data from or to the value.
		/// </summary>
		/// <param name="value">The current directory; receives the selected directory.</param>
		/// <returns><see langword="true"/> if a directory was selected; <see langword="false"/> otherwise.</returns>
		public override Boolean InvokeEditor(ref String value)
		{
			// Working on a clone keeps the shared DialogSettings from carrying this call's initial
			// selection into later invocations.
			var dialogSettings = CommonUtilities.CloneTyped(this.dialogSettings);
			dialogSettings.InitialSelection = value;
			var directory = guiProvider.SelectDirectory(dialogSettings);
			// A null result means the user picked nothing; value is then left as it was.
			if (directory != null)
			{
				value = directory;
				return true;
			}
			else
				return false;
		}
	}
}
