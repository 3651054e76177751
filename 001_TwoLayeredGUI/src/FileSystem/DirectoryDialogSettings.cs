using System;
using System.Reflection;
using System.Globalization;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// A class that holds all settings of a directory open or save dialog.
	/// </summary>
	[Serializable]
	public class DirectoryDialogSettings : ICloneable
	{
		/// <summary>
		/// Defaults to allowing creation, so a fresh instance or a clone of one permits creating a
		/// missing directory.
		/// </summary>
		private Boolean isDirectoryCreationAppropriate = true;
		private String initialSelection = null;

		/// <summary>
		/// Indicates whether the directory is to be created if it does not exist yet.
		/// </summary>
		public Boolean IsDirectoryCreationAppropriate
		{
			get { return isDirectoryCreationAppropriate; }
			set { isDirectoryCreationAppropriate = value; }
		}

		/// <summary>
		/// The initially selected directory, or <see langword="null"/> if there is no initially selected directory, or it shall not be changed from the default
		/// behavior of the matching GUI provider.
		/// </summary>
		public String InitialSelection
		{
			get { return initialSelection; }
			set { initialSelection = value; }
		}

		/// <summary>
		/// ICloneable.Clone で使用する。初期化処理を実行するコードをオーバーライドして追加できるようにする。
		/// </summary>
		protected virtual DirectoryDialogSettings CreateClone()
		{
			// GetType() yields the runtime type, so a derived settings class clones into its own
			// type as long as it has a public parameterless constructor.
			var thisType = this.GetType();
			var defaultCtor = thisType.GetConstructor(Type.EmptyTypes);
			if (defaultCtor != null)
				return (DirectoryDialogSettings)defaultCtor.Invoke(new Object[0]);
			else
				throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The type {0} does not override the CreateClone() method and does not have a constructor with a signature supported in the default implementation", thisType));
		}

		#region ICloneable メンバ

		/// <summary>
		/// Creates a copy of the settings.
		/// </summary>
		public virtual object Clone()
		{
			// Order matters: CreateClone yields a default-constructed instance and Assign then
			// overwrites it, so a derived class must override Assign to get its own fields copied.
			var retval = CreateClone();
			retval.Assign(this);
			return retval;
		}

		#endregion

		/// <summary>
		/// Copies the settings from the supplied object into the current object.
		/// </summary>
		/// <param name="other">The settings to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="other"/> is <see langword="null"/>.</exception>
		public virtual void Assign(DirectoryDialogSettings other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			// Both values are plain assignments, so the copy shares the same path string and keeps
			// nothing else.
			initialSelection = other.initialSelection;
			isDirectoryCreationAppropriate = other.isDirectoryCreationAppropriate;
		}
	}
}
