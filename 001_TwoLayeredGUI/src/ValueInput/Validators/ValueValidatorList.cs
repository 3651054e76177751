/*
 * Holds an ordered list of validators for one value type, refuses null entries, and raises
 * ItemInserted, ItemRemoved or ItemReplaced with the affected index after each change. ValidateAll
 * runs every validator and gathers the messages of those that fail, while Validate stops at the
 * first failure and returns only a flag. The non-generic IValueValidatorContainer versions take a
 * ValidationInfo<object>, rebuild it as ValidationInfo<TValue> by casting the value, and forward
 * to the typed methods. Handlers live in three delegate fields that lock-free compare-and-swap
 * loops update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace TwoLayeredGUI.ValueInput.Validators {
    [Serializable]
    public sealed class ValueValidatorList<TValue>:IValueValidatorList<TValue>, INotifyListChanged {
        /// <summary>
        /// Backing list; the members below wrap each change to it so the matching change event
        /// fires.
        /// </summary>
        private readonly List<ValueValidator<TValue>> items = new List<ValueValidator<TValue>>();

        #region IList<T>

        public ValueValidator<TValue> this[int index] {
            get {
                return this.items[index];
            }
            set {
                if(value == null) {
                    throw new ArgumentNullException("null cannot be assigned to this property.");
                }
                // Assigning the item already at that index (as compared by !=) does nothing and
                // raises no ItemReplaced.
                if(value != this.items[index]) {
                    this.items[index] = value;
                    this.OnItemReplaced(new ListChangedEventArgs(index));
                }
            }
        }

        public int Count {
            get {
                return this.items.Count;
            }
        }

        bool ICollection<ValueValidator<TValue>>.IsReadOnly {
            get {
                return false;
            }
        }

        public int IndexOf(ValueValidator<TValue> item) {
            return this.items.IndexOf(item);
        }

        public void Insert(int index, ValueValidator<TValue> item) {
            if(item == null) {
                throw new ArgumentNullException("item");
            }
            this.items.Insert(index, item);
            this.OnItemInserted(new ListChangedEventArgs(index));
        }

        /// <summary>
        /// Raises ItemRemoved with the removed item's former index; an out-of-range index throws
        /// before any event is raised.
        /// </summary>
        public void RemoveAt(int index) {
            this.items.RemoveAt(index);
            this.OnItemRemoved(new ListChangedEventArgs(index));
        }

        public void Add(ValueValidator<TValue> item) {
            if(item == null) {
                throw new ArgumentNullException("item");
            }
            this.items.Add(item);
            // The new item is at the end, so the reported index is Count - 1 after adding; the
            // first Add reports 0.
            this.OnItemInserted(new ListChangedEventArgs(this.items.Count - 1));
        }

        public void Clear() {
            // Count is captured before clearing so one ItemRemoved can be raised per former item,
            // from the highest index down: clearing 3 items reports 2, 1, then 0. Handlers run
            // after the list is already empty.
            int count = this.items.Count;
            this.items.Clear();
            for(int i = count - 1; i >= 0; i--) {
                this.OnItemRemoved(new ListChangedEventArgs(i));
            }
        }

        public bool Contains(ValueValidator<TValue> item) {
            return this.items.Contains(item);
        }

        public void CopyTo(ValueValidator<TValue>[] array, int arrayIndex) {
            this.items.CopyTo(array, arrayIndex);
        }

        public bool Remove(ValueValidator<TValue> item) {
            // Removes only the first matching item, and goes through RemoveAt so ItemRemoved fires
            // with its index.
            int index = this.items.IndexOf(item);
            if(index >= 0) {
                this.RemoveAt(index);
                return true;
            } else {
                return false;
            }
        }

        public IEnumerator<ValueValidator<TValue>> GetEnumerator() {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Runs every validator in order, even after one fails, and concatenates the ErrorMessages
        /// of each failing one; an empty list, or one where every validator passes, yields an empty
        /// array.
        /// </summary>
        public string[] ValidateAll(ValidationInfo<TValue> info) {
            if(info == null) {
                throw new ArgumentNullException("info");
            }
            var errorMessages = new List<string>();
            foreach(var validator in this.items) {
                if(!validator.Validate(info)) {
                    errorMessages.AddRange(validator.ErrorMessages);
                }
            }
            return errorMessages.ToArray();
        }

        public bool Validate(ValidationInfo<TValue> info) {
            if(info == null) {
                throw new ArgumentNullException("info");
            }
            // Short-circuits: validators after the first failing one are not called, so their
            // messages are never produced.
            foreach(var validator in this.items) {
                if(!validator.Validate(info)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True once at least one validator is present; on an empty list, ValidateAll and Validate
        /// both report success.
        /// </summary>
        public bool HasValidators {
            get {
                return this.items.Count > 0;
            }
        }

        /// <summary>
        /// Explicit interface forms for code that only knows values as object; the cast happens
        /// once, in CastInfoObject.
        /// </summary>
        string[] IValueValidatorContainer.ValidateAll(ValidationInfo<object> info) {
            return this.ValidateAll(ValueValidatorList<TValue>.CastInfoObject(info));
        }

        bool IValueValidatorContainer.Validate(ValidationInfo<object> info) {
            return this.Validate(ValueValidatorList<TValue>.CastInfoObject(info));
        }

        /// <summary>
        /// Rebuilds the info with the same index and sibling list but a typed value. A value of the
        /// wrong type, for example a boxed int when TValue is long, throws InvalidCastException,
        /// which is rethrown as ArgumentException naming both types. info.Value is never null here
        /// because ValidationInfo rejects null.
        /// </summary>
        private static ValidationInfo<TValue> CastInfoObject(ValidationInfo<object> info) {
            if(info == null) {
                throw new ArgumentNullException("info");
            }
            try {
                return new ValidationInfo<TValue>((TValue)info.Value, info.ValueIndex, info.Values);
            } catch(InvalidCastException ex) {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The value of type {0} cannot be cast to a value of type {1}.", info.Value.GetType(), typeof(TValue)), ex);
            }
        }

        /// <summary>
        /// One delegate field per change event; the On methods read a local copy, and the accessors
        /// swap the fields with CompareExchange.
        /// </summary>
        private EventHandler<ListChangedEventArgs> itemInserted;
        private EventHandler<ListChangedEventArgs> itemRemoved;
        private EventHandler<ListChangedEventArgs> itemReplaced;

        /// <summary>
        /// Copying to a local first means a handler unsubscribed on another thread between the null
        /// check and the call can't leave a null delegate to invoke.
        /// </summary>
        private void OnItemInserted(ListChangedEventArgs e) {
            if(e == null) {
                throw new ArgumentNullException("e");
            }
            EventHandler<ListChangedEventArgs> itemInserted = this.itemInserted;
            if(itemInserted != null) {
                itemInserted(this, e);
            }
        }

        /// <summary>
        /// Lock-free add and remove: combine or remove the handler on a snapshot, publish it with
        /// CompareExchange, and retry with the newly observed value if another thread changed the
        /// field meanwhile.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> ItemInserted {
            add {
                EventHandler<ListChangedEventArgs> itemInserted = this.itemInserted;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemInserted;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Combine(previous, value);
                    itemInserted = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemInserted, updated, previous);
                } while(itemInserted != previous);
            }
            remove {
                EventHandler<ListChangedEventArgs> itemInserted = this.itemInserted;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemInserted;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Remove(previous, value);
                    itemInserted = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemInserted, updated, previous);
                } while(itemInserted != previous);
            }
        }

        private void OnItemRemoved(ListChangedEventArgs e) {
            if(e == null) {
                throw new ArgumentNullException("e");
            }
            EventHandler<ListChangedEventArgs> itemRemoved = this.itemRemoved;
            if(itemRemoved != null) {
                itemRemoved(this, e);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as ItemInserted, on the itemRemoved field.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> ItemRemoved {
            add {
                EventHandler<ListChangedEventArgs> itemRemoved = this.itemRemoved;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemRemoved;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Combine(previous, value);
                    itemRemoved = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemRemoved, updated, previous);
                } while(itemRemoved != previous);
            }
            remove {
                EventHandler<ListChangedEventArgs> itemRemoved = this.itemRemoved;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemRemoved;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Remove(previous, value);
                    itemRemoved = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemRemoved, updated, previous);
                } while(itemRemoved != previous);
            }
        }

        private void OnItemReplaced(ListChangedEventArgs e) {
            if(e == null) {
                throw new ArgumentNullException("e");
            }
            EventHandler<ListChangedEventArgs> itemReplaced = this.itemReplaced;
            if(itemReplaced != null) {
                itemReplaced(this, e);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as ItemInserted, on the itemReplaced field; only the
        /// indexer setter raises this event.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> ItemReplaced {
            add {
                EventHandler<ListChangedEventArgs> itemReplaced = this.itemReplaced;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemReplaced;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Combine(previous, value);
                    itemReplaced = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemReplaced, updated, previous);
                } while(itemReplaced != previous);
            }
            remove {
                EventHandler<ListChangedEventArgs> itemReplaced = this.itemReplaced;
                EventHandler<ListChangedEventArgs> previous;
                do {
                    previous = itemReplaced;
                    EventHandler<ListChangedEventArgs> updated = (EventHandler<ListChangedEventArgs>)Delegate.Remove(previous, value);
                    itemReplaced = System.Threading.Interlocked.CompareExchange<EventHandler<ListChangedEventArgs>>(ref this.itemReplaced, updated, previous);
                } while(itemReplaced != previous);
            }
        }
    }
}
