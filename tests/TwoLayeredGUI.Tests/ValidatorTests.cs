/*
 * Checks each string validator and the unique value validator. Every check builds a ValidationInfo
 * for one value and calls Validate. A failing call leaves the formatted text in ErrorMessages, and
 * a passing call clears HasErrors again.
 */
using System.Linq;
using TwoLayeredGUI.ValueInput.Validators;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void StringValidatorsRejectWithTheirMessages()
        {
            var nonEmpty = new NonEmptyStringValidator("Enter something.");
            // A string of spaces only fails, so whitespace counts as empty here.
            Assert.False(nonEmpty.Validate(new ValidationInfo<string>("  ")));
            Assert.Equal(new[] { "Enter something." }, nonEmpty.ErrorMessages);
            Assert.True(nonEmpty.Validate(new ValidationInfo<string>("x")));
            Assert.False(nonEmpty.HasErrors);

            // {0} receives the checked value and {1} the pattern, so "A1" yields "A1 is not
            // ^[a-z]+$".
            var regex = new RegexStringValidator(@"^[a-z]+$", "{0} is not {1}");
            Assert.False(regex.Validate(new ValidationInfo<string>("A1")));
            Assert.Equal(@"A1 is not ^[a-z]+$", regex.ErrorMessages.Single());

            // Length 3 passes while lengths 1 and 4 fail, so the upper bound 3 is inclusive.
            var length = new StringLengthValidator(2, 3);
            Assert.False(length.Validate(new ValidationInfo<string>("a")));
            Assert.True(length.Validate(new ValidationInfo<string>("abc")));
            Assert.False(length.Validate(new ValidationInfo<string>("abcd")));
        }

        [Fact]
        public void UniqueValidatorComparesWithTheOtherValuesOnly()
        {
            // Indices 0 and 2 both hold "a". Validating index 0 skips its own slot and finds the
            // repeat at index 2, which fills {1}.
            var values = new object[] { "a", "b", "a" }.ToArrayAccessor();
            var unique = new UniqueValueValidator<string>("{0} repeats {1}");

            Assert.False(unique.Validate(new ValidationInfo<string>("a", 0, values)));
            Assert.Equal("a repeats 2", unique.ErrorMessages.Single());
            Assert.True(unique.Validate(new ValidationInfo<string>("b", 1, values)));
        }
    }
}
