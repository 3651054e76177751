/*
 * Defines a Single (float) input value with minimum and maximum bounds, defaulting to 0 and 100,
 * and a count of significant decimal places defaulting to 2. The bound setters keep MinValue <=
 * MaxValue by moving the other bound, and every setter raises PropertyChanging and PropertyChanged
 * only when the value actually differs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public class SingleValue:TypedInputValue<Single> {
        private Single minValue;
        private Single maxValue = 100;
        private byte significantDecimalPlaces = 2;

        public SingleValue(params ValueValidator<Single>[] validators)
        : base(validators) {
        }

        public SingleValue(AccessString text, params ValueValidator<Single>[] validators)
        : base(text, validators) {
        }

        public SingleValue(AccessString text, Single initialValue, params ValueValidator<Single>[] validators)
        : base(text, initialValue, validators) {
        }

        public sealed override ValueKind Kind {
            get {
                return ValueKind.Single;
            }
        }

        /// <summary>
        /// Only stored and announced here; this class does no rounding of the value.
        /// </summary>
        public byte SignificantDecimalPlaces {
            get {
                return this.significantDecimalPlaces;
            }
            set {
                if(this.significantDecimalPlaces != value) {
                    this.OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("SignificantDecimalPlaces"));
                    this.significantDecimalPlaces = value;
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SignificantDecimalPlaces"));
                }
            }
        }

        public Single MinValue {
            get {
                return this.minValue;
            }
            set {
                // Uses Equals rather than != on Single, so setting NaN while NaN is already stored
                // counts as no change.
                if(!value.Equals(this.minValue)) {
                    this.OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("MinValue"));
                    this.minValue = value;
                    this.MaxValue = Math.Max(this.minValue, this.maxValue);
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MinValue"));
                }
            }
        }

        public Single MaxValue {
            get {
                return this.maxValue;
            }
            // Lowering the maximum below the minimum drags the minimum down: with min 0 and max
            // 100, setting -5 stores -5, then MinValue = Min(0, -5) = -5, and that setter's
            // MaxValue = Max(-5, -5) call changes nothing.
            set {
                if(!value.Equals(this.maxValue)) {
                    this.OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("MaxValue"));
                    this.maxValue = value;
                    this.MinValue = Math.Min(this.minValue, this.maxValue);
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MaxValue"));
                }
            }
        }
    }
}
