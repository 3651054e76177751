/*
 * Flags a value that equals any other value in the list being validated, using the value's Equals,
 * and records one error for each matching position.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public class UniqueValueValidator<TValue>:ValueValidator<TValue> {
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "This error message belongs to this class.")]
        public static readonly string DefaultNotUniqueMessage = "The value \"{0}\" matches the value at position {1}.";

        private string notUniqueMessage = DefaultNotUniqueMessage;

        public UniqueValueValidator() {
        }

        public UniqueValueValidator(string notUniqueMessage) {
            this.NotUniqueMessage = notUniqueMessage;
        }

        public string NotUniqueMessage {
            get {
                return this.notUniqueMessage;
            }
            set {
                this.notUniqueMessage = value??"";
            }
        }

        protected override void DoValidate(ValidationInfo<TValue> info) {
            // Skips the value's own index and any position CheckValue rejects. For values ["a",
            // "b", "a"] at index 0, position 2 matches, and NotUniqueMessage gets "a" and 2.
            for(int i = 0; i < info.Values.Count; i++) {
                if(i != info.ValueIndex && this.CheckValue(i, info.Values[i])) {
                    if(info.Value.Equals(info.Values[i])) {
                        this.AddError(this.notUniqueMessage, info.Value, i);
                    }
                }
            }
        }

        /// <summary>
        /// Hook for subclasses to exclude positions from the comparison; the base includes every
        /// position.
        /// </summary>
        protected virtual bool CheckValue(int valueIndex, object value) {
            return true;
        }
    }
}
