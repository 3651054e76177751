using System;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.ValueInput.Commands;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
	/// <summary>
	/// A custom value, e.g. any entity specified by the user that is not otherwise supported in the <see cref="ValueKind"/> type.
	/// </summary>
	/// <typeparam name="TValue">The type of the underlying value. This type is also restricted by the type
	///   parameter of the <see cref="TypedInputValue{TValue}.Validators"/> list.</typeparam>
	[Serializable]
	public class CustomValue<TValue>:TypedInputValue<TValue> {
		/// <summary>
		/// Initializes a new <see cref="CustomValue&lt;TValue&gt;"/> instance without text and with a custom list of validators.
		/// </summary>
		public CustomValue(params ValueValidator<TValue>[] validators)
			: base(validators) {
		}

		/// <summary>
		/// Initializes a new <see cref="CustomValue&lt;TValue&gt;"/> instance with a given display text and a with custom list of validators.
		/// </summary>
		public CustomValue(AccessString text, params ValueValidator<TValue>[] validators)
			: base(text, validators) {
		}

		/// <summary>
		/// Initializes a new <see cref="CustomValue&lt;TValue&gt;"/> instance with a given display text and initial value and with a custom list of validators.
		/// </summary>
		public CustomValue(AccessString text, TValue initialValue, params ValueValidator<TValue>[] validators)
			: base(text, initialValue, validators) {
		}

		/// <summary>
		/// Shares the supplied validator list directly rather than copying it.
		/// </summary>
		internal CustomValue(IValueValidatorList<TValue> validatorList)
			: base(validatorList) {
		}


		/// <summary>
		/// Gets the kind of this value.
		/// </summary>
		public sealed override ValueKind Kind {
			get { return ValueKind.Custom; }
		}
	}


	/// <summary>
	/// A custom value, e.g. any entity specified by the user that is not otherwise supported in the <see cref="ValueKind"/> type.
	/// Additional settings can be passed to the input framework. 
	/// </summary>
	/// <typeparam name="TValue">The type of the underlying value. This type is also restricted by the type
	///   parameter of the <see cref="TypedInputValue{TValue}.Validators"/> list.</typeparam>
	/// <typeparam name="TSettings">The type of the settings.</typeparam>
	[Serializable]
	public class ConfigurableCustomValue<TValue, TSettings>:CustomValue<TValue> {
		/// <summary>
		/// Never null after construction; every constructor and the setter reject null.
		/// </summary>
		private TSettings settings;


		/// <summary>
		/// Initializes a new <see cref="ConfigurableCustomValue&lt;TValue, TSettings&gt;"/> instance without text and with a custom set of validators.
		/// </summary>
		public ConfigurableCustomValue(TSettings settings, params ValueValidator<TValue>[] validators)
			: base(validators) {
			// Checked after the base constructor has run, so base validation errors surface first.
			if(settings == null)
				throw new ArgumentNullException("settings");
			this.settings = settings;
		}

		/// <summary>
		/// Initializes a new <see cref="ConfigurableCustomValue&lt;TValue, TSettings&gt;"/> instance with a given display text and with a custom set of validators.
		/// </summary>
		public ConfigurableCustomValue(AccessString text, TSettings settings, params ValueValidator<TValue>[] validators)
			: base(text, validators) {
			if(settings == null)
				throw new ArgumentNullException("settings");
			this.settings = settings;
		}

		/// <summary>
		/// Initializes a new <see cref="ConfigurableCustomValue&lt;TValue, TSettings&gt;"/> instance with a given display text, initial value and
		/// with a custom set of validators.
		/// </summary>
		public ConfigurableCustomValue(AccessString text, TValue initialValue, TSettings settings, params ValueValidator<TValue>[] validators)
			: base(text, initialValue, validators) {
			if(settings == null)
				throw new ArgumentNullException("settings");
			this.settings = settings;
		}

		internal ConfigurableCustomValue(TSettings settings, IValueValidatorList<TValue> validatorList)
			: base(validatorList) {
			if(settings == null)
				throw new ArgumentNullException("settings");
			this.settings = settings;
		}


		/// <summary>
		/// Gets or sets the settings object that gets passed to the (input/output) framework.
		/// </summary>
		public TSettings Settings {
			get { return this.settings; }

			set {
				if(value == null)
					throw new ArgumentNullException("The assigned value was null.", (Exception)null);
				// Safe to call Equals because settings can never be null here; notifications are
				// skipped when the new value is equal.
				if(!this.settings.Equals(value)) {
					OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("Settings"));
					this.settings = value;
					OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Settings"));
				}
			}
		}
	}
}
