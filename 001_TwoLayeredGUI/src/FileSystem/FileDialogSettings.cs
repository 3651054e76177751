using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// A class that holds all settings of a file open or save dialog.
	/// </summary>
	[Serializable]
	public class FileDialogSettings : ICloneable
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public FileDialogSettings()
		{
		}

		/// <summary>
		/// Creates the new instance used by <see cref="Clone"/>.
		/// </summary>
		/// <returns>A new instance of the current type.</returns>
		/// <remarks>
		/// <para>The default implementation uses the public parameterless constructor of the current type. Derived types without such a constructor
		/// have to override this method.</para>
		/// </remarks>
		protected virtual FileDialogSettings CreateClone()
		{
			var thisType = this.GetType();
			var defaultCtor = thisType.GetConstructor(Type.EmptyTypes);
			if (defaultCtor != null)
				return (FileDialogSettings)defaultCtor.Invoke(new Object[0]);
			else
				throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The type {0} does not override the CreateClone() method and does not have a constructor with a signature supported in the default implementation", thisType));
		}

		#region ICloneable メンバ

		/// <summary>
		/// Creates a copy of the settings.
		/// </summary>
		public virtual object Clone()
		{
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
		public virtual void Assign(FileDialogSettings other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			title = other.title;
			mode = other.mode;
			// Filters are deep-copied one by one, so editing a clone's filter leaves the source
			// untouched; the entries are appended, so the target should start empty, as a freshly
			// created clone does.
			CommonUtilities.AddRange(filters, other.filters.Select(filter => CommonUtilities.CloneTyped(filter)));
			// Strings are immutable, so copying the references is enough for the selections.
			CommonUtilities.AddRange(initialSelection, other.initialSelection);
		}

		private String title = "";
		private readonly FilterList filters = new FilterList();
		private readonly InitialSelectionList initialSelection = new InitialSelectionList();
		/// <summary>
		/// Left at the enum's default value and never validated on construction, unlike the setter.
		/// </summary>
		private FileDialogMode mode;

		/// <summary>
		/// The title of the dialog.
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is converted to "".</para>
		/// </remarks>
		public String Title
		{
			get { return title; }
			set { title = value ?? ""; }
		}

		/// <summary>
		/// File filters to use. Each file filter element entry generates one entry in the dialog's file-filter drop-down.
		/// </summary>
		public IList<FileFilter> Filters
		{
			get { return filters; }
		}

		/// <summary>
		/// The dialog's mode.
		/// </summary>
		public FileDialogMode Mode
		{
			get { return mode; }
			set
			{
				// Only Open and Save are accepted, which rules out undefined numeric casts of the
				// enum.
				switch (value)
				{
				case FileDialogMode.Open:
				case FileDialogMode.Save:
					mode = value;
					break;
				default:
					// The arguments are passed as (message, inner exception), so ParamName stays
					// unset.
					throw new ArgumentOutOfRangeException("The assigned value was not a valid enumeration constant.", (Exception)null);
				}
			}
		}

		/// <summary>
		/// The initially selected names, or an empty list if there are not initialed selections.
		/// </summary>
		public IList<String> InitialSelection
		{
			get { return initialSelection; }
		}

		#region 選択リスト

		/// <summary>
		/// Wraps List&lt;T&gt; only to reject null entries through every way of adding or
		/// replacing, so readers of Filters never see null.
		/// </summary>
		[Serializable]
		private class FilterList : IList<FileFilter>
		{
			private readonly List<FileFilter> items = new List<FileFilter>();
			/// <param name="value"><see langword="null"/> is invalid.</param>
			/// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
			public FileFilter this[int index]
			{
				get
				{
					return items[index];
				}
				set
				{
					if (value == null)
						throw new ArgumentNullException("value");
					items[index] = value;
				}
			}

			public Int32 Count
			{
				get { return items.Count; }
			}

			bool ICollection<FileFilter>.IsReadOnly
			{
				get { return false; }
			}

			#region IList<string> メンバ

			public int IndexOf(FileFilter item)
			{
				return items.IndexOf(item);
			}

			/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
			public void Insert(int index, FileFilter item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				items.Insert(index, item);
			}

			public void RemoveAt(int index)
			{
				items.RemoveAt(index);
			}

			#endregion

			#region ICollection<string> メンバ

			/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
			public void Add(FileFilter item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				items.Add(item);
			}

			public void Clear()
			{
				items.Clear();
			}

			public bool Contains(FileFilter item)
			{
				return items.Contains(item);
			}

			public void CopyTo(FileFilter[] array, int arrayIndex)
			{
				items.CopyTo(array, arrayIndex);
			}

			public bool Remove(FileFilter item)
			{
				return items.Remove(item);
			}

			#endregion

			#region IEnumerable<string> メンバ

			public IEnumerator<FileFilter> GetEnumerator()
			{
				return items.GetEnumerator();
			}

			#endregion

			#region IEnumerable メンバ

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return items.GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// Same null-rejecting wrapper as FilterList; providers can rely on every selection being a
		/// non-null string.
		/// </summary>
		[Serializable]
		private class InitialSelectionList : IList<String>
		{
			private readonly List<String> items = new List<String>();
			/// <param name="value"><see langword="null"/> is invalid.</param>
			/// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
			public String this[int index]
			{
				get
				{
					return items[index];
				}
				set
				{
					if (value == null)
						throw new ArgumentNullException("value");
					items[index] = value;
				}
			}

			public Int32 Count
			{
				get { return items.Count; }
			}

			bool ICollection<String>.IsReadOnly
			{
				get { return false; }
			}

			#region IList<string> メンバ

			public int IndexOf(string item)
			{
				return items.IndexOf(item);
			}

			/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
			public void Insert(int index, string item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				items.Insert(index, item);
			}

			public void RemoveAt(int index)
			{
				items.RemoveAt(index);
			}

			#endregion

			#region ICollection<string> メンバ

			/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
			public void Add(string item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				items.Add(item);
			}

			public void Clear()
			{
				items.Clear();
			}

			public bool Contains(string item)
			{
				return items.Contains(item);
			}

			public void CopyTo(string[] array, int arrayIndex)
			{
				items.CopyTo(array, arrayIndex);
			}

			public bool Remove(string item)
			{
				return items.Remove(item);
			}

			#endregion

			#region IEnumerable<string> メンバ

			public IEnumerator<String> GetEnumerator()
			{
				return items.GetEnumerator();
			}

			#endregion

			#region IEnumerable メンバ

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return items.GetEnumerator();
			}

			#endregion
		}

		#endregion
	}
}
