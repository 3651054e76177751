using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using TwoLayeredGUI.ValueInput.Validators;
using TwoLayeredGUI.ValueInput.Commands;

namespace TwoLayeredGUI.ValueInput {
	/// <summary>
	/// Describes a value as it is used in an input box (or multiple input boxes) to display the value and allow manipulation.
	/// </summary>
	/// <typeparam name="TValue">The type of the underlying value. This type is also restricted by the type
	///   parameter of the <see cref="Validators"/> list.</typeparam>
	[Serializable]
	public abstract class TypedInputValue<TValue>:InputValue {
		/// <summary>
		/// Holds only non-null commands; the wrapper rejects null on Add, Insert and indexer set,
		/// which a plain List would accept.
		/// </summary>
		private readonly EditCommandList editCommands = new EditCommandList();
		private TValue initialValue;
		private readonly IValueValidatorList<TValue> validators;


		/// <summary>
		/// Delegates with a null text; null checks on validators happen in the three-argument
		/// constructor.
		/// </summary>
		internal TypedInputValue(params ValueValidator<TValue>[] validators)
			: this(null, validators) {
		}

		internal TypedInputValue(AccessString text, params ValueValidator<TValue>[] validators)
			: this(text, default(TValue), validators) {
		}

		/// <summary>
		/// Text and InitialValue are virtual, so subclass overrides run before subclass
		/// constructors finish; they must not touch fields the subclass sets up.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The respective setter is not allowed to use any members introduced in subclasses.")]
		internal TypedInputValue(AccessString text, TValue initialValue, params ValueValidator<TValue>[] validators)
			:this(new ValueValidatorList<TValue>()) {
			// A null params array is only possible if a caller passes null explicitly; the empty
			// case (no validators) is fine.
			if(validators == null)
				throw new ArgumentNullException("validators");
			if (validators.Contains(null))
				throw new ArgumentNullException("validators contained a null element.", (Exception)null);
			this.Text = text;
			// Goes through the setter, so a non-default initial value raises change notifications
			// during construction.
			this.InitialValue = initialValue;
			// Validators are added after text and initial value are set, so those assignments are
			// not validated by them.
			this.validators.AddRange(validators);
		}

		/// <summary>
		/// Takes ownership of the supplied list as is; it is not copied, so later changes to it
		/// show up in Validators.
		/// </summary>
		internal TypedInputValue(IValueValidatorList<TValue> validatorList) {
			if(validatorList == null)
				throw new ArgumentNullException("validatorList");
			this.validators = validatorList;
		}


		/// <summary>
		/// Gets the data type represented by instances of this value.
		/// </summary>
		public sealed override Type ValueType {
			get { return typeof(TValue); }
		}

		/// <summary>
		/// Gets the initial value.
		/// </summary>
		public virtual TValue InitialValue {
			get { return this.initialValue; }

			set {
				//Perform an equals test, covering also the case when an instance is null
				if (this.initialValue == null ^ value == null || (this.initialValue != null && !this.initialValue.Equals(value))) {
					OnPropertyChanging(new PropertyChangingEventArgs("InitialValue"));
					this.initialValue = value;
					OnPropertyChanged(new PropertyChangedEventArgs("InitialValue"));
				}
			}
		}

		/// <summary>
		/// Gets the list of input validators that are applied to this input value.
		/// </summary>
		public IValueValidatorList<TValue> Validators {
			get { return this.validators; }
		}

		/// <summary>
		/// Exposes the same list instance as Validators, so both views always agree.
		/// </summary>
		internal sealed override IValueValidatorContainer UntypedValidators {
			get { return this.validators; }
		}

		/// <summary>
		/// Gets the list of edit commands that are executable for this input value.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "This design with nested generic arguments enables a maximum degree of flexibility.")]
		public IList<EditValueCommand<TValue>> EditCommands {
			get { return this.editCommands; }
		}



		/// <summary>
		/// Custom list type for holding edit commands. 
		/// </summary>
		[Serializable]
		private class EditCommandList:IList<EditValueCommand<TValue>> {
			private readonly List<EditValueCommand<TValue>> items = new List<EditValueCommand<TValue>>();

			#region IList<EditValueCommand<TValue>> Members

			public EditValueCommand<TValue> this[int index] {
				get { return this.items[index]; }

				set {
					if (value == null)
						throw new ArgumentNullException("value");
					this.items[index] = value;
				}
			}

			#endregion

			#region ICollection<EditValueCommand<TValue>> Members

			public int Count {
				get { return this.items.Count; }
			}

			bool ICollection<EditValueCommand<TValue>>.IsReadOnly {
				get { return false; }
			}

			#endregion

			#region IList<EditValueCommand<TValue>> Members

			public int IndexOf(EditValueCommand<TValue> item) {
				return this.items.IndexOf(item);
			}

			public void Insert(int index, EditValueCommand<TValue> item) {
				if (item == null)
					throw new ArgumentNullException("item");
				this.items.Insert(index, item);
			}

			public void RemoveAt(int index) {
				this.items.RemoveAt(index);
			}

			#endregion

			#region ICollection<EditValueCommand<TValue>> Members

			public void Add(EditValueCommand<TValue> item) {
				if (item == null)
					throw new ArgumentNullException("item");
				this.items.Add(item);
			}

			public void Clear() {
				this.items.Clear();
			}

			public bool Contains(EditValueCommand<TValue> item) {
				return this.items.Contains(item);
			}

			public void CopyTo(EditValueCommand<TValue>[] array, int arrayIndex) {
				this.items.CopyTo(array, arrayIndex);
			}

			public bool Remove(EditValueCommand<TValue> item) {
				return this.items.Remove(item);
			}

			#endregion

			public IEnumerator<EditValueCommand<TValue>> GetEnumerator() {
				return this.items.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return ((System.Collections.IEnumerable)this.items).GetEnumerator();
			}
		}
	}


	/// <summary>
	/// A Boolean truth value that can be true or false.
	/// </summary>
	[Serializable]
	public class BooleanValue:TypedInputValue<bool> {
		/// <summary>
		/// Initializes a new <see cref="BooleanValue"/> instance without text and with a custom set of validators.
		/// </summary>
		public BooleanValue(params ValueValidator<bool>[] validators)
			: base(validators) {
		}

		/// <summary>
		/// Initializes a new <see cref="BooleanValue"/> instance with a given display text and with a custom set of validators.
		/// </summary>
		public BooleanValue(AccessString text, params ValueValidator<bool>[] validators)
			: base(text, validators) {
		}

		/// <summary>
		/// Initializes a new <see cref="BooleanValue"/> instance with a given display text, initial value and with a custom set of validators.
		/// </summary>
		public BooleanValue(AccessString text, bool initialValue, params ValueValidator<bool>[] validators)
			: base(text, initialValue, validators) {
		}

		/// <summary>
		/// Gets the kind of this value.
		/// </summary>
		public sealed override ValueKind Kind {
			get { return ValueKind.Boolean; }
		}
	}
}
