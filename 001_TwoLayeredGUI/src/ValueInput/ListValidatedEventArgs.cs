/*
 * Carries per-position validation results for a list of values, as one array of error messages per
 * position. The constructor copies each inner sequence into an array, and IsValid is true only
 * when every position has no messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public class ListValidatedEventArgs:EventArgs {
        private readonly string[][] errorMessages;
        private readonly bool isValid;

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "An optimal modularity can only be achieved with nested generics at this position.")]
        public ListValidatedEventArgs(IEnumerable<IEnumerable<string>> errorMessages) {
            if(errorMessages == null) {
                throw new ArgumentNullException("errorMessages");
            }
            // Rejects a null inner sequence up front, since ToArray on it would throw.
            if(errorMessages.Contains(null)) {
                throw new ArgumentNullException("errorMessage contained a null element.");
            }

           var errorMessagesList = new List<string[]>();
            foreach(var errorMessage in errorMessages) {
                errorMessagesList.Add(errorMessage.ToArray());
            }
            this.errorMessages = errorMessagesList.ToArray();
            this.isValid = true;
            // Example: messages [[], ["too long"]] give ValueCount 2 and IsValid false, while an
            // empty outer sequence gives IsValid true.
            foreach(var error in errorMessages) {
                if(error != null && error.Any()) {
                    this.isValid = false;
                    break;
                }
            }
        }

        public int ValueCount {
            get {
                return this.errorMessages.Length;
            }
        }

        /// <summary>
        /// valueIndex must be in [0, ValueCount); otherwise the array indexer throws
        /// IndexOutOfRangeException.
        /// </summary>
        public IEnumerable<string> GetErrorMessages(int valueIndex) {
            return this.errorMessages[valueIndex];
        }

        public bool IsValid {
            get {
                return this.isValid;
            }
        }
    }
}
