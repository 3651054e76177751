namespace TwoLayeredGUI.FileSystem
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>Represents a converter of filename patterns to .NET regular expressions.
    /// </summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public class RegexConverter : FileNamePatternConverter<string>
    {
        /// <summary>Converts the given file name pattern part to its regular expression
        /// counterpart, and applies it to the specified prefix.</summary>
        /// <param name="part">The file name pattern part to convert. Note that this class CANNOT
        /// handle regex parts; passing one throws an exception.</param>
        /// <param name="prefix">An optional prefix for the converted output. This could be the
        /// output of a previous call to this method, or null if this is the first part to convert.
        /// </param>
        /// <returns>The converted part: that is, the previous output (the <paramref name="prefix"/>
        /// ) with <paramref name="part"/> appended.</returns>
        /// <exception cref="ArgumentException">An invalid pattern part type was specified.
        /// </exception>
        protected override string ConvertPart(FileNamePatternPart part, string prefix)
        {
            var literalPart = part as FileNamePatternLiteralPart;
            if (literalPart != null)
            {
                // Escaping keeps literal characters such as '.' from acting as regex operators.
                // For example, ".txt" becomes "\.txt".
                return (prefix ?? "") + Regex.Escape(literalPart.Literal);
            }

            var wildcardPart = part as FileNamePatternWildcardPart;
            if (wildcardPart != null)
            {
                // The output has no anchors, so a match can occur anywhere within a name unless
                // the caller adds "^" and "$". Example: [*][".txt"] gives ".*\.txt".
                return (prefix ?? "") + (wildcardPart.AnyNumber ? ".*" : ".");
            }

            // RejectPart always throws, so null is never actually returned.
            this.RejectPart(part);
            return null;
        }
    }
}
