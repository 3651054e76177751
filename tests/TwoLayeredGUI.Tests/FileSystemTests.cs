/*
 * Tests how file filters turn into display strings and patterns into regular expressions, and
 * checks that a cloned filter owns its pattern list.
 */
using System.Text.RegularExpressions;
using TwoLayeredGUI.FileSystem;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class FileSystemTests
    {
        [Fact]
        public void ExtensionFiltersReadAsGlobPatterns()
        {
            var filter = new FileFilter("Text files", "txt", "log");
            var settings = new FileFilterStringSettings { PatternConverter = new GlobStyleConverter() };

            // Each extension becomes a *.ext glob. The globs are joined with semicolons and put
            // after the display name in the default text format.
            Assert.Equal("Text files (*.txt;*.log)", filter.ToString(settings));
            Assert.Equal("Text files|*.txt;*.log",
                filter.ToString(new FileFilterStringSettings { TextFormat = "{0}|{1}", PatternConverter = new GlobStyleConverter() }));
        }

        [Fact]
        public void PatternsTurnIntoRegularExpressionsThatEscapeLiterals()
        {
            var pattern = new FileNamePattern(new FileNamePatternLiteralPart("a.b"), new FileNamePatternWildcardPart(true));
            // The expression is anchored at both ends, so a match must cover the whole name.
            var regex = new Regex("^" + new RegexConverter().Convert(pattern) + "$");

            Assert.Matches(regex, "a.b-anything");
            // The dot of the literal part is escaped, so it matches only a dot and not x.
            Assert.DoesNotMatch(regex, "axb");
        }

        [Fact]
        public void ClonedFiltersShareNoPatterns()
        {
            var filter = new FileFilter("Images", "png");
            var clone = filter.CloneTyped();
            // Clearing the clone's patterns must leave the original's single pattern in place.
            clone.Patterns.Clear();

            Assert.Single(filter.Patterns);
            Assert.Equal("Images", clone.DisplayName);
        }
    }
}
