using System;
using System.Text;
using System.Globalization;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// Contains settings for the generation of a string file filter representation by <see cref="FileFilter.ToString(FileFilterStringSettings)"/>.
	/// </summary>
	[Serializable]
	public sealed class FileFilterStringSettings
	{
		/// <summary>
		/// The default value for the <see cref="TextFormat"/> property.
		/// </summary>
		public static readonly String DefaultTextFormat = "{0} ({1})";
		/// <summary>
		/// The default value for the <see cref="PatternDelimiter"/> property.
		/// </summary>
		public static readonly String DefaultPatternDelimiter = ";";
		private String textFormat = DefaultTextFormat;
		private String patternDelimiter = DefaultPatternDelimiter;
		/// <summary>
		/// Null by default, so each pattern is appended through its own ToString().
		/// </summary>
		private FileNamePatternConverter<String> patternConverter;

		/// <summary>
		/// The format to use to format <see cref="FileFilter.DisplayName"/> and matching patterns for output.
		/// </summary>
		/// <remarks>
		/// <para>The standard format is <c>{0} ({1})</c>.</para>
		/// </remarks>
		public String TextFormat
		{
			get { return textFormat; }
			// Null is allowed here and treated as "" when generating, which yields an empty
			// string.
			set { textFormat = value; }
		}

		/// <summary>
		/// The pattern delimiter to use to separate patterns in the pattern component of the entire filter.
		/// </summary>
		/// <remarks>
		/// <para>The standard value is <c>";"</c>.</para>
		/// </remarks>
		public String PatternDelimiter
		{
			get { return patternDelimiter; }
			set { patternDelimiter = value; }
		}

		/// <summary>
		/// The converter to use for all patterns. May be <see langword="null"/> to use the patterns' own string representation.
		/// </summary>
		/// <remarks>
		/// <para>The converter will be used to produce the full formatted pattern component which is passed as argument {1} for the <see cref="TextFormat"/> property.</para>
		/// </remarks>
		public FileNamePatternConverter<String> PatternConverter
		{
			get { return patternConverter; }
			set { patternConverter = value; }
		}

		/// <summary>
		/// Generates the string format for the given filter.
		/// </summary>
		/// <param name="filter">The filter to generate a representative string for.</param>
		/// <returns>The filter's string representation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="filter"/> is <see langword="null"/>.</exception>
		public String GenerateString(FileFilter filter)
		{
			if (filter == null)
				throw new ArgumentNullException("filter");
			StringBuilder patternBuilder = new StringBuilder();
			for (Int32 i = 0; i < filter.Patterns.Count; i++)
			{
				var pattern = filter.Patterns[i];
				// The delimiter goes only between patterns; for example, patterns a and b with ";"
				// give "a;b", and no patterns give "".
				if (i > 0)
					patternBuilder.Append(patternDelimiter ?? "");
				if (patternConverter != null)
					patternBuilder.Append(patternConverter.Convert(pattern));
				else
					patternBuilder.Append(pattern);
			}
			// The default format gives, for example, "Text files (*.txt;*.log)"; a format without
			// {1} drops the patterns.
			return String.Format(CultureInfo.InvariantCulture, textFormat ?? "", filter.DisplayName, patternBuilder.ToString());
		}
	}
}
