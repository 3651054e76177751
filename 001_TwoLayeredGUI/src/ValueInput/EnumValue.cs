using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
	/// <summary>
	/// Represents a value that takes exactly one of a predefined set
	/// of values - like a CLI enumeration value - and is optionally
	/// associated with a user-defined display name.
	/// </summary>
	/// <typeparam name="T">The type of the values continued in this value.</typeparam>
	/// <remarks>If the generic type arguments is an enumeration type,
	/// the values in the underlying collection holding all available
	/// enumeration values are initialized in the constructor.
	/// For this implementation, display names can be
	/// optionally specified for each value (or left blank), which would
	/// then be displayed instead of the actual values.</remarks>
	[Serializable]
	public class EnumValue<T>:TypedInputValue<T> {
		/// <summary>
		/// Holds ListValue wrappers, so each allowed value keeps its own custom display name.
		/// </summary>
		private readonly ValueList values;
		private Func<T, string> retrieveDisplayNameFunc;


		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance with an initially empty value set.
		/// </summary>
		public EnumValue(params ValueValidator<T>[] validators)
			: base(validators) {
			// Every constructor must create this list; the chained constructors rely on it
			// existing before AddRange.
			this.values = new ValueList(this);
		}

		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance with a given display text and initially empty value set.
		/// </summary>
		public EnumValue(AccessString text, params ValueValidator<T>[] validators)
			: base(text, validators) {
			this.values = new ValueList(this);
		}

		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance display text and initial value and initially empty value set.
		/// </summary>
		public EnumValue(AccessString text, T initialValue, params ValueValidator<T>[] validators)
			: base(text, initialValue, validators) {
			this.values = new ValueList(this);
		}

		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance with the specified initial collection of values
		/// (plus a custom set of validators).
		/// </summary>
		public EnumValue(IEnumerable<T> values, params ValueValidator<T>[] validators)
			:this(validators) {
			// AddRange adds through the duplicate check, so a duplicate in values throws partway
			// through construction.
			this.values.AddRange(values);
		}

		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance with a given display text and the
		/// specified initial collection of values (plus a custom set of validators).
		/// </summary>
		public EnumValue(AccessString text, IEnumerable<T> values, params ValueValidator<T>[] validators)
			:this(text, validators) {
			this.values.AddRange(values);
		}

		/// <summary>
		/// Initializes a new <see cref="EnumValue&lt;T&gt;"/> instance with a given display text,
		/// initial value and the specified initial collection of values (plus a custom set of validators).
		/// </summary>
		public EnumValue(AccessString text, IEnumerable<T> values, T initialValue, params ValueValidator<T>[] validators)
			:this(text, initialValue, validators) {
			this.values.AddRange(values);
		}


		/// <summary>
		/// Creates a new <see cref="EnumValue&lt;T&gt;"/> instance with the default initial value, a list of validators and the specified <see cref="EnumValue&lt;T&gt;.Values"/> initialized
		/// to match all possible enumeration values.</summary>
		/// <returns>A new <see cref="EnumValue&lt;T&gt;"/> instance with its <see cref="EnumValue&lt;T&gt;.Values"/> initialized
		///   to match all possible enumeration values.</returns>
		/// <exception cref="InvalidOperationException"><c>T</c> is not an enumeration type.</exception>
		/// <remarks>The type argument must be an enumeration type, otherwise a
		///   <see cref="InvalidOperationException"/> will be thrown. The display name for the created 
		///   values will be the respective names of the enumeration values. To create instances that hold 
		///   subsets of enumeration values or have custom display names, use one of the constructors.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "The generic type argument is used by the method.")]
		public static EnumValue<T> FromEnumType(params ValueValidator<T>[] validators) {
			return FromEnumType(null, validators);
		}

		/// <summary>
		/// Creates a new <see cref="EnumValue&lt;T&gt;"/> instance with the default initial value and
		/// specified <see cref="EnumValue&lt;T&gt;.Values"/> initialized to match all possible enumeration values.
		/// </summary>
		/// <returns>A new <see cref="EnumValue&lt;T&gt;"/> instance with its <see cref="EnumValue&lt;T&gt;.Values"/> initialized
		///   to match all possible enumeration values.</returns>
		/// <exception cref="InvalidOperationException"><c>T</c> is not an enumeration type.</exception>
		/// <remarks>The type argument must be an enumeration type, otherwise a
		///   <see cref="InvalidOperationException"/> will be thrown. The display name for the created 
		///   values will be the respective names of the enumeration values. To create instances that hold 
		///   subsets of enumeration values or have custom display names, use one of the constructors.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "The generic type argument is used by the method.")]
		public static EnumValue<T> FromEnumType(AccessString text, params ValueValidator<T>[] validators) {
			return FromEnumType(text, default(T), validators);
		}

		/// <summary>
		/// Creates a new <see cref="EnumValue&lt;T&gt;"/> instance with the specified initial value and
		/// specified <see cref="EnumValue&lt;T&gt;.Values"/> initialized to match all possible enumeration values.
		/// </summary>
		/// <returns>A new <see cref="EnumValue&lt;T&gt;"/> instance with its <see cref="EnumValue&lt;T&gt;.Values"/> initialized
		///   to match all possible enumeration values.</returns>
		/// <exception cref="InvalidOperationException"><c>T</c> is not an enumeration type.</exception>
		/// <remarks>The type argument must be an enumeration type, otherwise a
		///   <see cref="InvalidOperationException"/> will be thrown. The display name for the created 
		///   values will be the respective names of the enumeration values. To create instances that hold 
		///   subsets of enumeration values or have custom display names, use one of the constructors.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "The generic type argument is used by the method.")]
		public static EnumValue<T> FromEnumType(AccessString text, T initialValue, params ValueValidator<T>[] validators) {
			if(!typeof(T).IsEnum)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} is not a CLI enumeration type.", typeof(T)));
			var res = new EnumValue<T>(text, initialValue, validators);
			// Enum.GetValues yields one entry per declared name; enums with two names for the same
			// underlying value are reduced to a single entry so the duplicate check in Add passes.
			foreach(var value in System.Enum.GetValues(typeof(T)).Cast<T>().Distinct())
				res.AddValueWithDisplayName(value, System.Enum.GetName(typeof(T), value));
			return res;
		}


		/// <summary>
		/// Gets the kind of this value.
		/// </summary>
		public sealed override ValueKind Kind {
			get { return ValueKind.Enum; }
		}

		/// <summary>
		/// Gets the list of values allowed for this value.
		/// </summary>
		public IList<T> Values {
			get { return this.values; }
		}

		/// <summary>
		/// Gets a collection that allows to retrieve and/or assign display names to items in the value list.
		/// </summary>
		public IArray<string> DisplayNames {
			get { return this.values.DisplayNames; }
		}

		/// <summary>
		/// Gets the display name of the specified value.
		/// </summary>
		/// <param name="value">The value to retrieve the display name for.</param>
		/// <exception cref="ArgumentException">The specified item was not contained
		///   in the current <see cref="Values"/> list.</exception>
		public string GetDisplayNameByValue(T value) {
			// Matches by ItemEquals, so a null value is found if null is in the list.
			int index = this.values.IndexOf(value);
			if(index >= 0)
				return this.values[index].CustomDisplayName;
			else
				throw new ArgumentException("The indicated value is not in the list.");
		}

		/// <summary>
		/// Sets the display name of the specified value.
		/// </summary>
		/// <param name="value">The value to retrieve the display name for.</param>
		/// <param name="displayName">The display name for the specified value.</param>
		/// <exception cref="ArgumentException">The specified item was not contained
		///   in the current <see cref="Values"/> list.</exception>
		public void SetDisplayNameByValue(T value, string displayName) {
			int index = this.values.IndexOf(value);
			if(index >= 0)
				this.values[index].CustomDisplayName = displayName;
			else
				throw new ArgumentException("The indicated value is not in the list.");
		}


		/// <summary>
		/// Adds to new value to the collection of possible values.
		/// </summary>
		/// <param name="value">The actual value to add. Duplicates are not allowed,
		///   but null values are allowed.</param>
		/// <param name="displayName">The display name that should be used for the value. This value
		///   cannot be null.</param>
		/// <exception cref="ArgumentNullException"><paramref name="displayName"/> is null; <paramref name="value"/> may not be null, but can be.</exception>
		/// <exception cref="ArgumentException">The specified value was already contained.</exception>
		public void AddValueWithDisplayName(T value, string displayName) {
			// The display name is set before the add, and the duplicate check in Add throws before
			// anything is stored.
			var newItem = new ListValue(this, value);
			newItem.CustomDisplayName = displayName;
			this.values.Add(newItem);
		}

		/// <summary>
		/// Gets or sets a delegate function that is called when the display name of an enumeration value
		/// is requested that has no custom display name specified.
		/// </summary>
		/// <remarks>If set, <paramref name="retrieveDisplayNameFunc"/> is called when a display name
		///   is needed for a value in the <see cref="Values"/> list that does not have a custom display name
		///   defined in the <see cref="DisplayNames"/> list property. If this property returns <c>null</c>
		///   for a value, <see cref="Object.ToString"/> is called to retrieve a default name instead.
		///   Custom display names can always be defined at any time and always have a higher priority than
		///   the result of this function.</remarks>
		public Func<T, string> RetrieveDisplayNameFunc {
			get { return this.retrieveDisplayNameFunc; }

			set {
				// Compares delegates by value equality, so an equal delegate rebuilt from the same
				// target and method raises no notification.
				if(this.retrieveDisplayNameFunc != value) {
					OnPropertyChanging(new System.ComponentModel.PropertyChangingEventArgs("RetrieveDisplayNameFunc"));
					this.retrieveDisplayNameFunc = value;
					OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("RetrieveDisplayNameFunc"));
				}
			}
		}


		/// <summary>
		/// Gets the individual objects of individual items in the values list.
		/// </summary>
		/// <remarks>This property is mainly to allow interfacing of
		///   the <see cref="EnumValue&lt;T&gt;"/> instances with the standard WPF
		///   list-based controls. The list items returned by this property can be supplied
		///   to <see cref=" EnumValue&lt;T&gt;.IndexOfListItem(IEnumerable--1, T)"/>
		///   and <see cref=" EnumValue&lt;T&gt;.ValueOfListItem(object)"/> to obtain the index
		///   of a specific <typeparamref name="T"/> instance in the <see cref="Values"/> property
		///   or its value, respectively.</remarks>
		public IEnumerable<object> ListItems {
			// Yields the ListValue wrappers themselves; their ToString supplies the displayed
			// text, and ValueOfListItem maps them back.
			get { return this.values.RawValues.Cast<object>(); }
		}

		/// <summary>
		/// Determines the actual value a list items refers to.
		/// </summary>
		/// <param name="listItem">A list item retrieved by <see cref="EnumValue&lt;T&gt;.ListItems"/>.</param>
		/// <returns>The <typeparamref name="T"/> value the specified list item refers to.</returns>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "The type argument is used by and significant to the static method.")]
		public static T ValueOfListItem(object listItem) {
			if(listItem == null)
				throw new ArgumentNullException("listItem");
			// Only wrappers from some EnumValue<T> of the same T are accepted; any other object
			// throws.
			var castedListItem = listItem as ListValue;
			if(castedListItem == null)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The supplied object \"{0}\" is not a valid list item supported by this method.", listItem));
			return castedListItem.Item;
		}

		/// <summary>
		/// Determines the index of a value in the specified list or <c>-1</c> if the value
		/// is not there.
		/// </summary>
		/// <param name="listItems">The items to look for the value.</param>
		/// <param name="item">The value to look for.</param>
		/// <returns>The index of the specified value in the <paramref name="listItems"/> collection;
		///   <c>-1</c> if it is not contained.</returns>
		/// <exception cref="ArgumentException"><paramref name="listItems"/> contained an instance whose
		///   type was not supported, e.g. was not previously retrieved by <see cref="ListItems"/>. The given
		///   instance can, however, be <c>null</c>.</exception>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static int IndexOfListItem(System.Collections.IEnumerable listItems, T item) {
			if(listItems == null)
				throw new ArgumentNullException("listItems");
			// Enumerates the list once for the null scan and again for the search, so the source
			// must support repeated enumeration.
			if(listItems.Cast<object>().Contains(null))
				throw new ArgumentNullException("listItems contained a null element.", (Exception)null);
			try {
				int index = 0;
				// Cast throws InvalidCastException lazily on the first foreign element, which is
				// turned into an ArgumentException below.
				foreach(var listItem in listItems.Cast<ListValue>()) {
					if(listItem.ItemEquals(item))
						return index;
					index++;
				}
			} catch(InvalidCastException ex) {
				throw new ArgumentException("One or more elements in the listItems enumeration had unsupported types.", ex);
			}
			// -1 also results for an empty list.
			return -1;
		}



		/// <summary>
		/// Stores a single editable enumeration value together with its display name.
		/// </summary>
		[Serializable]
		private class ListValue {
			private readonly EnumValue<T> owner;
			private readonly T item;
			private string customDisplayName;

			public ListValue(EnumValue<T> owner, T item) {
				if(owner == null)
					throw new ArgumentNullException("owner");
				this.owner = owner;
				this.item = item;
			}


			public T Item {
				get { return this.item; }
			}

			public string CustomDisplayName {
				get { return this.customDisplayName; }

				set {
					if(this.customDisplayName != value) {
						this.customDisplayName = value;
					}
				}
			}


			public bool ItemEquals(T other) {
				// A null item equals only null; for a non-null other, Equals is called on other
				// because this.item cannot be dereferenced.
				if(this.item == null) {
					if(other == null)
						return true;
					// Only reached with a null item and non-null other, so this normally returns
					// false unless other's Equals treats null as equal.
					return other.Equals(this.item);
				} else
					return this.item.Equals(other);
			}


			public override string ToString() {
				// Priority: custom name, then the owner's delegate, then ToString, then the
				// literal "null". A delegate returning null is returned as is here.
				if(this.customDisplayName != null)
					return this.customDisplayName;
				else if(this.owner.retrieveDisplayNameFunc != null)
					return this.owner.retrieveDisplayNameFunc(this.item);
				else if(this.item != null)
					return this.item.ToString();
				else
					return "null";
			}
		}


		[Serializable]
		private class ValueList:IList<T> {
			private readonly EnumValue<T> owner;
			private readonly List<ListValue> items = new List<ListValue>();
			private readonly ValueDisplayNameAccessor displayNames;


			public ValueList(EnumValue<T> owner) {
				if(owner == null)
					throw new ArgumentNullException("owner");
				this.owner = owner;
				this.displayNames = new ValueDisplayNameAccessor(this);
			}


			/// <summary>
			/// Gets the individual objects of individual items in the values list.
			/// </summary>
			public IEnumerable<ListValue> RawValues {
				get { return this.items; }
			}

			public IArray<string> DisplayNames {
				get { return this.displayNames; }
			}

			//Checks that a given item is not yet contained in the collection
			//the given index can be supplied to ignore items at that index
			private void CheckContainsItem(T item, int excludeIndex) {
				// excludeIndex lets a replace at the same position keep an equal value; -1
				// excludes nothing.
				int index = IndexOf(item);
				if(index >= 0 && index != excludeIndex)
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The item {0} is already in the list (position = {1}).", item == null ? "<null>" : "\"" + item.ToString() + "\"", index));
			}


			#region IList<T> member wrappers for ListValue-based functions

			public void Add(ListValue item) {
				if(item == null)
					throw new ArgumentNullException("item");

				// Throws before adding, so the list is unchanged on a duplicate.
				CheckContainsItem(item.Item, -1);

				this.items.Add(item);
			}

			public void Insert(int index, ListValue item) {
				if(item == null)
					throw new ArgumentNullException("item");

				CheckContainsItem(item.Item, -1);

				this.items.Insert(index, item);
			}

			public ListValue this[int index] {
				get { return this.items[index]; }

				set {
					if(value == null)
						throw new ArgumentNullException("value");
					// Passing index allows replacing an item with an equal value at its own
					// position.
					CheckContainsItem(value.Item, index);
					this.items[index] = value;
				}
			}


			public IEnumerator<ListValue> GetEnumerator() {
				return this.items.GetEnumerator();
			}

			#endregion


			#region IList<T> implementation

			T IList<T>.this[int index] {
				get { return this.items[index].Item; }

				set {
					// Replacing a value keeps the old custom display name, so renaming entries by
					// value does not lose their labels.
					ListValue oldItem = this.items[index];	//Obtain old item to copy some extra info
					// Goes through the ListValue indexer, which rejects a value already present at
					// another index.
					this[index] = new ListValue(this.owner, value) {
						CustomDisplayName = oldItem.CustomDisplayName
					};
				}
			}

			public int Count {
				get { return this.items.Count; }
			}

			bool ICollection<T>.IsReadOnly {
				get { return false; }
			}

			public int IndexOf(T item) {
				return this.items.FindIndex(v => v.ItemEquals(item));
			}

			void ICollection<T>.Add(T item) {
				// Checked here as well as in Add; the outer check throws before a wrapper is
				// created.
				CheckContainsItem(item, -1);
				Add(new ListValue(this.owner, item));
			}

			void IList<T>.Insert(int index, T item) {
				CheckContainsItem(item, -1);
				Insert(index, new ListValue(this.owner, item));
			}

			public void RemoveAt(int index) {
				this.items.RemoveAt(index);
			}

			public bool Remove(T item) {
				// Values are unique, so removing the first match removes the only one.
				int index = IndexOf(item);
				if(index >= 0) {
					this.items.RemoveAt(index);
					return true;
				} else
					return false;
			}

			public void Clear() {
				this.items.Clear();
			}

			public bool Contains(T item) {
				return this.items.Any(v => v.ItemEquals(item));
			}

			public void CopyTo(T[] array, int arrayIndex) {
				//Basically a copy of the code in Array.Copy
				//(required due to the lack of the T* parameter there)
				if(array == null)
					throw new ArgumentNullException("array");
				if(arrayIndex < 0)
					throw new ArgumentOutOfRangeException("arrayIndex", "The array index must not be less than zero.");
				// Checks mirror Array.Copy so callers see the same exceptions as with a List<T>.
				var arrayType = array.GetType();
				if(arrayType.GetArrayRank() > 1)
					throw new ArgumentException("The array must not be multidimensional.", "array");
				// An empty collection still needs arrayIndex inside the array, so copying into an
				// empty array always throws.
				if(arrayIndex >= array.Length)
					throw new ArgumentException("arrayIndex must be less than the length of array.");
				// Example: Count 3, arrayIndex 2, Length 4 gives 5 > 4 and throws.
				if(arrayIndex + this.Count > array.Length)
					throw new ArgumentException("The destination array does not provide enough space for all the elements of the collection.");
				// Allows a destination array of a base type, such as object[] for any T.
				if(!arrayType.GetElementType().IsAssignableFrom(typeof(T)))
					throw new ArgumentException("The array type is invalid.", "array");

				for(int index = 0; index < this.Count; index++)
					array[arrayIndex + index] = this[index].Item;
			}

			System.Collections.Generic.IEnumerator<T> IEnumerable<T>.GetEnumerator() {
				return this.items.Select(v => v.Item).GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return this.items.Select(v => v.Item).GetEnumerator();
			}
			#endregion



			[Serializable]
			private class ValueDisplayNameAccessor:IArray<string> {
				private readonly ValueList owner;


				public ValueDisplayNameAccessor(ValueList owner) {
					if(owner == null)
						throw new ArgumentNullException("owner");
					this.owner = owner;
				}


				#region IArray<string> implementation

				public string this[int index] {
					get { return this.owner[index].CustomDisplayName; }
					// Sets only the custom name; assigning null makes the value fall back to the
					// delegate or ToString.
					set { this.owner[index].CustomDisplayName = value; }
				}

				public int Count {
					get { return this.owner.Count; }
				}


				public IEnumerator<string> GetEnumerator() {
					for(int index = 0; index < this.owner.Count; index++)
						yield return this.owner[index].CustomDisplayName;
				}

				System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
					for(int index = 0; index < this.owner.Count; index++)
						yield return this.owner[index].CustomDisplayName;
				}
				#endregion
			}
		}
	}
}
