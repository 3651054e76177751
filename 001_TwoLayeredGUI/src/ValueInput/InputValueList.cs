/*
 * A serializable list of InputValue definitions that wraps a List and refuses null through Add,
 * Insert and the indexer setter, so every stored item is non-null. Lookups and Remove use the
 * list's default equality. Clone returns a new list holding the same InputValue objects, not
 * copies of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TwoLayeredGUI.ValueInput {
    [Serializable]
    public sealed class InputValueList:IList<InputValue>, ICloneable {
        private readonly List<InputValue> items = new List<InputValue>();

        public InputValueList() {
        }

        public InputValue this[int index] {
            get {
                return this.items[index];
            }
            // Replacing an item keeps the same non-null rule that Add and Insert enforce.
            set {
                if(value == null) {
                    throw new ArgumentNullException("null cannot be inserted into the list.");
                }
                this.items[index] = value;
            }
        }

        public int Count {
            get {
                return this.items.Count;
            }
        }

        bool ICollection<InputValue>.IsReadOnly {
            get {
                return false;
            }
        }

        public int IndexOf(InputValue item) {
            return this.items.IndexOf(item);
        }

        public void Insert(int index, InputValue item) {
            if(item == null) {
                throw new ArgumentNullException("item");
            }
            this.items.Insert(index, item);
        }

        public void RemoveAt(int index) {
            this.items.RemoveAt(index);
        }

        public void Add(InputValue item) {
            if(item == null) {
                throw new ArgumentNullException("item");
            }
            this.items.Add(item);
        }

        public void Clear() {
            this.items.Clear();
        }

        public bool Contains(InputValue item) {
            return this.items.Contains(item);
        }

        public void CopyTo(InputValue[] array, int arrayIndex) {
            this.items.CopyTo(array, arrayIndex);
        }

        public bool Remove(InputValue item) {
            return this.items.Remove(item);
        }

        public IEnumerator<InputValue> GetEnumerator() {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Shallow copy: AddRange enumerates this list into the clone's items, so both lists share
        /// the InputValue instances, but later adds or removals in one list don't affect the other.
        /// </summary>
        public object Clone() {
            var clone = new InputValueList();
            clone.items.AddRange(this);
            return clone;
        }
    }
}
