/*
 * Rejects string values that are null, empty or whitespace only, adding EmptyStringMessage as the
 * error and passing the value along as its argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public class NonEmptyStringValidator:ValueValidator<string> {
        public static readonly string DefaultEmptyStringMessage = "The value is empty.";
        private string emptyStringMessage = DefaultEmptyStringMessage;

        public NonEmptyStringValidator() {
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
            Justification = "This class literally deals with strings.")]
        public NonEmptyStringValidator(string emptyStringMessage) {
            // Goes through the property, so a null message becomes "".
            this.EmptyStringMessage = emptyStringMessage;
        }

        public string EmptyStringMessage {
            get {
                return this.emptyStringMessage;
            }
            set {
                this.emptyStringMessage = value??"";
            }
        }

        protected override void DoValidate(ValidationInfo<String> info) {
            // IsNullOrWhiteSpace means "   " or a lone tab fails as well as "", while "a " passes.
            if(String.IsNullOrWhiteSpace(info.Value)) {
                AddError(this.emptyStringMessage, info.Value);
            }
        }
    }
}
