/*
 * Defines a string input value whose InitialValue setter turns null into an empty string, so a
 * null assigned there reads back as "".
 */
using System;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public class StringValue:TypedInputValue<String> {
        public StringValue(params ValueValidator<String>[] validators)
        : base(validators) {
        }

        public StringValue(AccessString text, params ValueValidator<String>[] validators)
        : base(text, validators) {
        }

        public StringValue(AccessString text, String initialValue, params ValueValidator<String>[] validators)
        : base(text, initialValue, validators) {
        }

        public sealed override ValueKind Kind {
            get {
                return ValueKind.String;
            }
        }

        public sealed override string InitialValue {
            get {
                return base.InitialValue;
            }
            // Sealed override, so a subclass can't replace this null-to-empty mapping; Kind is
            // sealed the same way and always reports String.
            set {
                base.InitialValue = value??"";
            }
        }
    }
}
