/*
 * Checks string values against a regular expression and records DoesNotMatchMessage when there is
 * no match. The value and the pattern text are passed as its two arguments, matching the {0} and
 * {1} of the default message.
 */
using System;
using System.Text.RegularExpressions;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public class RegexStringValidator:ValueValidator<string> {
        public static readonly string DefaultDoesNotMatchMessage = "The string \"{0}\" does not match the regular expression \"{1}\".";

        private readonly Regex regex;

        public RegexStringValidator(string pattern)
        : this(pattern, DefaultDoesNotMatchMessage) {
        }

        public RegexStringValidator(Regex regex)
        : this(regex, DefaultDoesNotMatchMessage) {
        }

        /// <summary>
        /// Builds the Regex from the pattern here, so an invalid pattern throws ArgumentException
        /// from the Regex constructor.
        /// </summary>
        public RegexStringValidator(string pattern, string doesNotMatchMessage)
        : this(new Regex(pattern), doesNotMatchMessage) {
        }

        private string doesNotMatchMessage = DefaultDoesNotMatchMessage;

        public RegexStringValidator(Regex regex, string doesNotMatchMessage) {
            if(regex == null) {
                throw new ArgumentNullException("regex");
            }
            this.regex = regex;
            this.DoesNotMatchMessage = doesNotMatchMessage;
        }

        public string DoesNotMatchMessage {
            get {
                return this.doesNotMatchMessage;
            }
            set {
                this.doesNotMatchMessage = value??"";
            }
        }

        protected override void DoValidate(ValidationInfo<string> info) {
            // IsMatch succeeds on a match anywhere in the string unless the pattern is anchored:
            // "\d+" accepts "ab1", while "^\d+$" rejects it.
            if(!this.regex.IsMatch(info.Value)) {
                AddError(this.doesNotMatchMessage, info.Value, this.regex.ToString());
            }
        }
    }
}
