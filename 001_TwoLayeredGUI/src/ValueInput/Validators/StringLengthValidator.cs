/*
 * Checks a string's length against a minimum and a maximum bound and records a too-short or
 * too-long message, each formatted from the text, its length and the bound it breaks. The
 * single-bound constructors set the minimum to 0, so in practice only the maximum can fail.
 */
using System;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public class StringLengthValidator:ValueValidator<string> {

        public static readonly string DefaultTooShortMessage = "The text \"{0}\" (length: {1} character(s)) is shorter than the minimum allowable length ({2}).";

        public static readonly string DefaultTooLongMessage = "The text \"{0}\" (length: {1} character(s)) is longer than the maximum allowable length ({2}).";

        private readonly int minLength;
        private readonly int maxLength;

        public StringLengthValidator(int maxLength)
        : this(0, maxLength) {
        }

        public StringLengthValidator(int minLength, int maxLength)
        : this(minLength, maxLength, DefaultTooShortMessage, DefaultTooLongMessage) {
        }

        public StringLengthValidator(int maxLength, string tooLongMessage)
        : this(0, maxLength, DefaultTooShortMessage, tooLongMessage) {
        }

        /// <summary>
        /// These initializers run before the constructor body, which then overwrites both fields
        /// through the setters that map null to "".
        /// </summary>
        private string tooShortMessage = DefaultTooShortMessage;
        private string tooLongMessage = DefaultTooLongMessage;

        public StringLengthValidator(int minLength, int maxLength, string tooShortMessage, string tooLongMessage) {
            this.minLength = minLength;
            this.maxLength = maxLength;
            this.TooShortMessage = tooShortMessage;
            this.TooLongMessage = tooLongMessage;
        }

        public string TooShortMessage {
            get {
                return this.tooShortMessage;
            }
            set {
                this.tooShortMessage = value??"";
            }
        }

        public string TooLongMessage {
            get {
                return this.tooLongMessage;
            }
            set {
                this.tooLongMessage = value??"";
            }
        }

        protected override void DoValidate(ValidationInfo<string> info) {
            // Both bounds are inclusive: with bounds 2 and 5, lengths 2 to 5 pass; "a" (length 1)
            // records the too-short message with arguments "a", 1, 2, and "abcdefg" (length 7)
            // records the too-long one with "abcdefg", 7, 5. The two checks are independent of
            // each other.
            if(info.Value.Length < this.minLength) {
                AddError(this.tooShortMessage, info.Value, info.Value.Length, this.minLength);
            }
            if(info.Value.Length > this.maxLength) {
                AddError(this.tooLongMessage, info.Value, info.Value.Length, this.maxLength);
            }
        }
    }
}
