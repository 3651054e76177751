/*
 * Wraps a two-column Gtk# list store so that rows can be read and changed as typed values. Each
 * row keeps the value, wrapped in NamedObject, in column 0 and its ToString text in column 1. The
 * add and insert methods always write both columns together. Values returns a fresh IList view
 * over the same store, so reading and editing through it acts on the rows directly rather than on
 * a copy. Enumerating the store yields the wrappers, and the view unwraps them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// A list store of typed values: column 0 holds the value, wrapped in a
    /// <see cref="NamedObject{T}"/> so that Gtk# keeps it as a managed object, and column 1 its
    /// text, which tree views and combo boxes show.
    /// </summary>
    [CLSCompliant(false)]
    public class TypedListStore<T> : ListStore, IEnumerable<NamedObject<T>>
    {
        /// <summary>
        /// The column types must match what AddValue writes: an object for the wrapper and a string
        /// for the text.
        /// </summary>
        public TypedListStore() : base(typeof(object), typeof(string))
        {
        }

        /// <summary>
        /// Wraps an existing native store, whose columns are not checked against the layout the
        /// other members assume.
        /// </summary>
        public TypedListStore(IntPtr raw) : base(raw)
        {
        }

        private static string GetText(T value)
        {
            // A null value gets an empty text rather than throwing.
            return value == null ? "" : value.ToString();
        }

        public void AddValue(T value)
        {
            AppendValues(new NamedObject<T>(value), GetText(value));
        }

        public void AddValues(IEnumerable<T> values)
        {
            if (values == null)
                throw new ArgumentNullException("values");
            foreach (var value in values)
                AddValue(value);
        }

        public void InsertValue(int index, T value)
        {
            InsertWithValues(index, new NamedObject<T>(value), GetText(value));
        }

        public int Count
        {
            // Counts the top-level rows, which in a list store are all of its rows.
            get { return IterNChildren(); }
        }

        public bool Contains(T value)
        {
            // Goes through the view, so the search is linear and uses the default equality
            // comparer of T.
            return Values.Contains(value);
        }

        /// <summary>
        /// The values, in their order; changes are made in the store.
        /// </summary>
        public IList<T> Values
        {
            get { return new ValueList(this); }
        }

        private T GetValueAt(int index)
        {
            TreeIter iter;
            if (!IterNthChild(out iter, index))
                throw new ArgumentOutOfRangeException("index");
            // The cast throws if column 0 of the row holds anything other than a NamedObject<T>.
            return ((NamedObject<T>)GetValue(iter, 0)).Object;
        }

        public IEnumerator<NamedObject<T>> GetEnumerator()
        {
            TreeIter iter;
            // An empty store yields nothing, because GetIterFirst fails. Otherwise the do-while
            // reads the first row before it asks for the next one.
            if (GetIterFirst(out iter))
            {
                do
                {
                    yield return (NamedObject<T>)GetValue(iter, 0);
                } while (IterNext(ref iter));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class ValueList : IList<T>
        {
            private readonly TypedListStore<T> store;

            public ValueList(TypedListStore<T> store)
            {
                this.store = store;
            }

            public T this[int index]
            {
                get { return store.GetValueAt(index); }
                set
                {
                    // Setting an entry removes the row and inserts a new one at the same position,
                    // so the text column is recomputed. An index equal to Count fails in RemoveAt
                    // before anything is inserted.
                    RemoveAt(index);
                    Insert(index, value);
                }
            }

            public int Count
            {
                get { return store.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public void Add(T item)
            {
                store.AddValue(item);
            }

            public void Insert(int index, T item)
            {
                store.InsertValue(index, item);
            }

            public void RemoveAt(int index)
            {
                TreeIter iter;
                // IterNthChild fails for a negative index or one at or past the row count.
                if (!store.IterNthChild(out iter, index))
                    throw new ArgumentOutOfRangeException("index");
                store.Remove(ref iter);
            }

            public bool Remove(T item)
            {
                int index = IndexOf(item);
                if (index < 0)
                    return false;
                RemoveAt(index);
                return true;
            }

            public void Clear()
            {
                store.Clear();
            }

            public int IndexOf(T item)
            {
                // Example: for the values 5, 7, 5, IndexOf(5) returns 0, the first match.
                var comparer = EqualityComparer<T>.Default;
                int index = 0;
                foreach (var value in this)
                {
                    if (comparer.Equals(value, item))
                        return index;
                    index++;
                }
                return -1;
            }

            public bool Contains(T item)
            {
                return IndexOf(item) >= 0;
            }

            public void CopyTo(T[] array, int arrayIndex)
            {
                // Copies through a temporary list, so the usual List<T>.CopyTo checks on array and
                // arrayIndex apply.
                this.ToList().CopyTo(array, arrayIndex);
            }

            public IEnumerator<T> GetEnumerator()
            {
                // Unwraps each NamedObject from the store's own enumeration.
                return store.Select(item => item.Object).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
