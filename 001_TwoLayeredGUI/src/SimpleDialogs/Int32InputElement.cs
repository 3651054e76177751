/*
 * Integer input whose Number is kept within the range from Minimum to Maximum. Each bound setter
 * pulls the other bound and the number along with it.
 */
using System;

namespace TwoLayeredGUI.SimpleDialogs {
	public class Int32InputElement : DialogElement {
		private int number;
		private int minimum = int.MinValue;
		private int maximum = int.MaxValue;

		public int Number {
			get {
				return number;
			}
			set {
				// Example: with Minimum 0 and Maximum 10, setting 15 stores 10 and setting -3
				// stores 0.
				int newValue = Math.Max(minimum, Math.Min(maximum, value));
				if(number != newValue) {
					number = newValue;
					OnPropertyChanged("Number", newValue);
				}
			}
		}

		public int Minimum {
			get {
				return minimum;
			}
			set {
				if(minimum != value) {
					minimum = value;
					OnPropertyChanged("Minimum", value);

					// Raising Minimum past Maximum first lifts Maximum to the same value, and the
					// number is moved up afterwards.
					if(maximum < minimum) {
						Maximum = minimum;
					}
					if(number < minimum) {
						Number = minimum;
					}
				}
			}
		}

		public int Maximum {
			get {
				return maximum;
			}
			set {
				if(maximum != value) {
					maximum = value;
					OnPropertyChanged("Maximum", value);

					if(minimum > maximum) {
						Minimum = maximum;
					}
					if(number > maximum) {
						Number = maximum;
					}
				}
			}
		}
	}
}
