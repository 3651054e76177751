/*
 * Carries the outcome of validating one value: the value itself, which must be non-null, and a
 * copied array of error messages that may be empty but holds no null entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public class ValidatedEventArgs:EventArgs {
        private readonly object currentValue;
        private readonly string[] errorMessages;

        public ValidatedEventArgs(object currentValue, IEnumerable<string> errorMessages) {
            if(currentValue == null) {
                throw new ArgumentNullException("currentValue");
            }
            if(errorMessages == null) {
                throw new ArgumentNullException("errorMessages");
            }
            if(errorMessages.Contains(null)) {
                throw new ArgumentNullException("The errorMessages enumeration contained a null element.");
            }
            this.currentValue = currentValue;
            // ToArray snapshots the sequence, so later changes to the caller's collection don't
            // reach ErrorMessages.
            this.errorMessages = errorMessages.ToArray();
        }

        public object CurrentValue {
            get {
                return this.currentValue;
            }
        }

        public IEnumerable<string> ErrorMessages {
            get {
                return this.errorMessages;
            }
        }

        /// <summary>
        /// Valid exactly when the message array is empty; two messages, for example, make IsValid
        /// false.
        /// </summary>
        public bool IsValid {
            get {
                return this.errorMessages.Length <= 0;
            }
        }
    }
}
