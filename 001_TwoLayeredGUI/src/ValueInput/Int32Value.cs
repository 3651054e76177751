/*
 * Defines an Int32 input value with minimum and maximum bounds that start at the full Int32 range.
 * The two bound setters keep MinValue <= MaxValue by pushing the other bound, and each raises
 * PropertyChanging and PropertyChanged around its change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public class Int32Value:TypedInputValue<int> {
        private int minValue = Int32.MinValue;
        private int maxValue = Int32.MaxValue;

        public Int32Value(params ValueValidator<int>[] validators)
        : base(validators) {
        }

        public Int32Value(AccessString text, params ValueValidator<int>[] validators)
        : base(text, validators) {
        }

        public Int32Value(AccessString text, int initialValue, params ValueValidator<int>[] validators)
        : base(text, initialValue, validators) {
        }


        public sealed override ValueKind Kind {
            get {
                return ValueKind.Int32;
            }
        }

        public int MinValue {
            get {
                return this.minValue;
            }
            // Raising the minimum above the maximum drags the maximum up: with min 0 and max 10,
            // setting 20 stores 20, then MaxValue = Max(20, 10) = 20, and that setter's own
            // MinValue = Min(20, 20) call is a no-op, so the recursion ends. The events nest as
            // MinValue changing, MaxValue changing and changed, then MinValue changed.
            set {
                if(value != this.minValue) {
                    this.OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("MinValue"));
                    this.minValue = value;
                    this.MaxValue = Math.Max(this.minValue, this.maxValue);
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MinValue"));
                }
            }
        }

        public int MaxValue {
            get {
                return this.maxValue;
            }
            set {
                if(value != this.maxValue) {
                    this.OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("MaxValue"));
                    this.maxValue = value;
                    this.MinValue = Math.Min(this.minValue, this.maxValue);
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MaxValue"));
                }
            }
        }
    }
}
