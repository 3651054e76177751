/*
 * Bundles the value being validated with its position in a list of sibling values, so validators
 * can compare it against the others. The value must be non-null.
 */
using System;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public class ValidationInfo<TValue> {
        private readonly TValue value;
        private readonly int valueIndex;
        private readonly IImmutableArray<object> values;

        /// <summary>
        /// Standalone form: the value sits alone at index 0 of a one-element list built from
        /// itself.
        /// </summary>
        public ValidationInfo(TValue value) {
            if(value == null) {
                throw new ArgumentNullException("value");
            }

            this.value = value;
            this.valueIndex = 0;
            this.values = CommonUtilities.ToArrayAccessor<object>(new object[]{value});
        }

        public ValidationInfo(TValue value, int valueIndex, IImmutableArray<object> values) {
            if(value == null) {
                throw new ArgumentNullException("value");
            }
            if(values == null) {
                throw new ArgumentNullException("values");
            }
            // valueIndex must be within [0, values.Count); for a list of 3, indices 0 to 2 are
            // accepted, and an empty list rejects every index.
            if(valueIndex < 0 || valueIndex >= values.Count) {
                throw new ArgumentOutOfRangeException("valueIndex");
            }

            this.value = value;
            this.valueIndex = valueIndex;
            this.values = values;
        }

        public TValue Value {
            get {
                return this.value;
            }
        }

        public int ValueIndex {
            get {
                return this.valueIndex;
            }
        }

        public IImmutableArray<object> Values {
            get {
                return this.values;
            }
        }
    }
}
