using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// A file filter that allows or disallows a set of files by pattern.
	/// </summary>
	[Serializable]
	public sealed class FileFilter : ICloneable
	{
		#region 選択リスト

		/// <summary>
		/// Null-rejecting wrapper over List&lt;T&gt;, so every pattern in Patterns is non-null.
		/// </summary>
		[Serializable]
		private class PatternList : IList<FileNamePattern>
		{
			private readonly List<FileNamePattern> items = new List<FileNamePattern>();
			/// <param name="value"><see langword="null"/> is invalid.</param>
			/// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
			public FileNamePattern this[int index]
			{
				get
				{
					return items[index];
				}
				set
				{
					if (value == null)
						throw new ArgumentNullException("The assigned value was null.", (Exception)null);
					items[index] = value;
				}
			}

			public Int32 Count
			{
				get { return items.Count; }
			}

			bool ICollection<FileNamePattern>.IsReadOnly
			{
				get { return false; }
			}

			#region IList<string> メンバ

			public int IndexOf(FileNamePattern item)
			{
				return items.IndexOf(item);
			}

			/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
			public void Insert(int index, FileNamePattern item)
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
			public void Add(FileNamePattern item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				items.Add(item);
			}

			public void Clear()
			{
				items.Clear();
			}

			public bool Contains(FileNamePattern item)
			{
				return items.Contains(item);
			}

			public void CopyTo(FileNamePattern[] array, int arrayIndex)
			{
				items.CopyTo(array, arrayIndex);
			}

			public bool Remove(FileNamePattern item)
			{
				return items.Remove(item);
			}

			#endregion

			#region IEnumerable<string> メンバ

			public IEnumerator<FileNamePattern> GetEnumerator()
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

		/// <summary>
		/// A single shared static instance whose Patterns and DisplayName remain changeable, so
		/// changes through AllFilesFilter reach every user; clone it before editing.
		/// </summary>
		private static readonly FileFilter allFilesFilter = new FileFilter("All files", new FileNamePattern(new FileNamePatternWildcardPart(true), new FileNamePatternLiteralPart("."), new FileNamePatternWildcardPart(true)));
		private String displayName = "";
		private readonly PatternList patterns = new PatternList();

		/// <summary>
		/// A filter that matches all files.
		/// </summary>
		/// <remarks>
		/// <para>It has the <see cref="DisplayName"/> "All files" and a single pattern made of a wildcard, a literal "." and another wildcard.</para>
		/// </remarks>
		public static FileFilter AllFilesFilter
		{
			get { return allFilesFilter; }
		}

		/// <summary>
		/// Creates an instance of this type.
		/// </summary>
		public FileFilter()
		{
		}

		/// <summary>
		/// Initializes the type's instance.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		public FileFilter(String displayName)
		{
			// Null becomes "", keeping DisplayName non-null for formatting.
			this.displayName = displayName ?? "";
		}

		/// <summary>
		/// Initializes the type's instance.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		/// <param name="patterns">The patterns to add to <see cref="Patterns"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="patterns"/> is <see langword="null"/>.</exception>
		public FileFilter(String displayName, IEnumerable<FileNamePattern> patterns)
			: this(displayName)
		{
			if (patterns == null)
				throw new ArgumentNullException("patterns");
			// Null entries in the sequence still fail, because the list's Add throws
			// ArgumentNullException.
			CommonUtilities.AddRange(this.patterns, patterns);
		}

		/// <summary>
		/// Initializes the type's instance.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		/// <param name="firstPattern">The first pattern to add to <see cref="Patterns"/>.</param>
		/// <param name="morePatterns">Further patterns to add to <see cref="Patterns"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="firstPattern"/> or <paramref name="morePatterns"/> are <see langword="null"/>.</exception>
		public FileFilter(String displayName, FileNamePattern firstPattern, params FileNamePattern[] morePatterns)
			: this(displayName)
		{
			if (firstPattern == null)
				throw new ArgumentNullException("firstPattern");
			if (morePatterns == null)
				throw new ArgumentNullException("morePatterns");
			patterns.Add(firstPattern);
			CommonUtilities.AddRange(patterns, morePatterns);
		}

		/// <summary>
		/// Initializes the type's instance.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		/// <param name="extensions">The patterns to add to <see cref="Patterns"/>, in textual form.</param>
		/// <exception cref="ArgumentNullException"><paramref name="extensions"/> is <see langword="null"/>.</exception>
		public FileFilter(String displayName, IEnumerable<String> extensions)
			: this(displayName)
		{
			if (extensions == null)
				throw new ArgumentNullException("extensions");
			foreach (var extension in extensions)
			{
				if (extension == null)
					throw new ArgumentNullException("extensions contained a null element.", (Exception)null);
				// Each text entry is parsed into a pattern; the parsing rules belong to
				// FileNamePattern.
				patterns.Add(new FileNamePattern(extension));
			}
		}

		/// <summary>
		/// Initializes the type's instance.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		/// <param name="firstExtension">The first pattern to add to <see cref="Patterns"/>, in textual form.</param>
		/// <param name="moreExtensions">Further patterns to add to <see cref="Patterns"/>, in textual form.</param>
		/// <exception cref="ArgumentNullException"><paramref name="firstExtension"/> or <paramref name="moreExtensions"/> are <see langword="null"/>.</exception>
		public FileFilter(String displayName, String firstExtension, params String[] moreExtensions)
			: this(displayName)
		{
			if (firstExtension == null)
				throw new ArgumentNullException("firstExtension");
			if (moreExtensions == null)
				throw new ArgumentNullException("moreExtensions");
			patterns.Add(new FileNamePattern(firstExtension));
			foreach (var extension in moreExtensions)
			{
				if (extension == null)
					throw new ArgumentNullException("moreExtensions contained a null element.", (Exception)null);
				patterns.Add(new FileNamePattern(extension));
			}
		}

		/// <summary>
		/// The filter's displayed name in the file open or save dialog. May not be <see langword="null"/>, but may be "".
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is converted to "".</para>
		/// </remarks>
		public String DisplayName
		{
			get { return displayName; }
			set { displayName = value ?? ""; }
		}

		/// <summary>
		/// The filter's included file patterns.
		/// </summary>
		public IList<FileNamePattern> Patterns
		{
			get { return patterns; }
		}

		#region 共通機能

		/// <summary>
		/// Generates a standard textual representation of the instance.
		/// </summary>
		/// <returns>A value string containing <see cref="DisplayName"/>, and all patterns, generated with the default <see cref="FileFilterStringSettings"/>.</returns>
		/// <remarks>
		/// <para>The text representation can further be used for <see cref="IFileDialogProvider"/> classes, either directly or by replacing some of its compoenents to
		/// match the provider's requirements.</para>
		/// </remarks>
		public override String ToString()
		{
			return ToString(new FileFilterStringSettings());
		}

		/// <summary>
		/// Generates a textual representation of the instance.
		/// </summary>
		/// <param name="settings">A structure containing information about the generation settings.</param>
		/// <returns>Returns a string containing <see cref="DisplayName"/>, and all patterns separated by ';' with generators configured by <paramref name="settings"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> is <see langword="null"/>.</exception>
		public String ToString(FileFilterStringSettings settings)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");
			return settings.GenerateString(this);
		}

		/// <summary>
		/// Create a deep copy of the instance.
		/// </summary>
		/// <returns>Returns a copy of the current instance.</returns>
		public Object Clone()
		{
			// The constructor copies the name; patterns are deep-copied one by one so the copy
			// shares no mutable pattern objects.
			var retval = new FileFilter(displayName);
			foreach (var pattern in patterns)
				retval.patterns.Add(CommonUtilities.CloneTyped(pattern));
			return retval;
		}

		#endregion
	}
}
