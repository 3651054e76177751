namespace TwoLayeredGUI.FileSystem
{
    using System;

    /// <summary>Represents a converter of filename patterns to the popular wildcard terms used in
    /// the Microsoft operating systems, console interface, and file searching functions.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public class GlobStyleConverter : FileNamePatternConverter<string>
    {
        /// <summary>Converts the given file name pattern part to its wildcard counterpart, and
        /// applies it to the specified prefix.</summary>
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
            // The checks match exact part kinds. Any other FlowNamePatternPart subclass falls
            // through to RejectPart.
            var literalPart = part as FileNamePatternLiteralPart;
            if (literalPart != null)
            {
                // Literal text is appended unescaped, so any '*' or '?' inside a literal will act
                // as a wildcard in the glob result.
                return (prefix ?? "") + literalPart.Literal;
            }

            var wildcardPart = part as FileNamePatternWildcardPart;
            if (wildcardPart != null)
            {
                // AnyNumber true becomes "*", false becomes "?". Example: [*][".txt"] gives
                // "*.txt".
                return (prefix ?? "") + (wildcardPart.AnyNumber ? "*" : "?");
            }

            // RejectPart always throws, so the return after it only satisfies the compiler.
            this.RejectPart(part);
            return null;
        }
    }
}
