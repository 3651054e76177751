/*
 * Extension methods for lists that create their own items, where callers ask for a new item
 * instead of passing one in. AsList wraps such a list in an IList<T> view that forwards reading,
 * searching, removal and clearing to it. Add, Insert and the indexer setter throw
 * NotSupportedException, since each would need the caller to supply an item. AddSeveral and
 * InsertSeveral call the list's own Add or Insert once per requested item and return the created
 * items in creation order. The parametrized overloads work the same way, but take each creation
 * argument from a callback given the item's offset within the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TwoLayeredGUI
{
    public static class ListUtilities
    {
        /// <summary>
        /// Returns a new adapter on each call. The adapter keeps no copy, so later changes to
        /// creatingList show through it, and a null argument is rejected by the adapter's
        /// constructor.
        /// </summary>
        public static IList<T> AsList<T>(this ICreatingList<T> creatingList)
        {
            return new CreatingListAdapter<T>(creatingList);
        }

        /// <summary>
        /// Items are created eagerly before the method returns, not during enumeration: with count
        /// 3, Add runs three times at once. A count of 0 makes no call and yields an empty
        /// sequence. If one Add throws, nothing is returned, and this method does not remove the
        /// items it already created.
        /// </summary>
        public static IEnumerable<T> AddSeveral<T>(this ICreatingList<T> list, int count)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative.");
            }

            var result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = list.Add();
            }
            // The identity Select returns an iterator over the array instead of the array itself,
            // so callers cannot cast the result back to T[] and overwrite its entries.
            return result.Select((e) => e);
        }

        /// <summary>
        /// Validates list, then count, and creates every item before returning, just like
        /// AddSeveral; index itself is not checked here, so range errors come from the list's
        /// Insert.
        /// </summary>
        public static IEnumerable<T> InsertSeveral<T>(this ICreatingList<T> list, int index, int count)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative.");
            }

            var result = new T[count];
            for (int i = 0; i < count; i++)
            {
                // Each item goes one slot after the previous one, which keeps the batch contiguous
                // and in creation order: index 2 with count 3 inserts at 2, 3 and 4.
                result[i] = list.Insert(index + i);
            }
            return result.Select((e) => e);
        }

        /// <summary>
        /// Like the unparametrized AsList, this returns a fresh adapter over the same list, and the
        /// adapter's constructor rejects null.
        /// </summary>
        public static IList<T> AsList<T, TParam>(this IParametrizedCreatingList<T, TParam> creatingList)
        {
            return new ParametrizedCreatingListAdapter<T, TParam>(creatingList);
        }

        /// <summary>
        /// Checks list, then paramFunc, then count. paramFunc is called once per item, in order,
        /// with offsets 0 to count-1, and its result is passed to Add.
        /// </summary>
        public static IEnumerable<T> AddSeveral<T, TParam>(this IParametrizedCreatingList<T, TParam> list,
                                                           int count, Func<int, TParam> paramFunc)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (paramFunc == null)
            {
                throw new ArgumentNullException("paramFunc");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative.");
            }

            var result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = list.Add(paramFunc(i));
            }
            return result.Select((e) => e);
        }

        /// <summary>
        /// paramFunc receives the offset within the batch, not the target position: index 5 with
        /// count 2 calls paramFunc(0) for position 5 and paramFunc(1) for position 6.
        /// </summary>
        public static IEnumerable<T> InsertSeveral<T, TParam>(this IParametrizedCreatingList<T, TParam> list,
                                                              int index, int count, Func<int, TParam> paramFunc)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (paramFunc == null)
            {
                throw new ArgumentNullException("paramFunc");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative.");
            }

            var result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = list.Insert(index + i, paramFunc(i));
            }
            return result.Select((e) => e);
        }

        /// <summary>
        /// IList&lt;T&gt; view over an ICreatingList&lt;T&gt;. Every member forwards to the wrapped
        /// list, except the three that would take an item from outside.
        /// </summary>
        private sealed class CreatingListAdapter<T> : IList<T>
        {
            private readonly ICreatingList<T> innerList;

            public CreatingListAdapter(ICreatingList<T> innerList)
            {
                if(innerList == null)
                {
                    throw new ArgumentNullException("innerList");
                }
                this.innerList = innerList;
            }

            #region IList<T> Members

            /// <summary>
            /// Reads go through to the wrapped list; assigning throws because an existing slot
            /// cannot be given an outside item.
            /// </summary>
            public T this[int index]
            {
                get
                {
                    return innerList[index];
                }
                set
                {
                    throw new NotSupportedException("Assigning items is not supported by this implementation.");
                }
            }

            public int Count
            {
                get { return innerList.Count; }
            }

            /// <summary>
            /// Reports false because removal and clearing do change the wrapped list; only adding
            /// or assigning an outside item is rejected.
            /// </summary>
            public bool IsReadOnly
            {
                get { return false; }
            }

            public int IndexOf(T item)
            {
                return innerList.IndexOf(item);
            }

            public void Insert(int index, T item)
            {
                throw new NotSupportedException("Inserting custom items is not supported by this implementation.");
            }

            public void RemoveAt(int index)
            {
                innerList.RemoveAt(index);
            }

            public void Add(T item)
            {
                throw new NotSupportedException("Inserting custom items is not supported by this implementation.");
            }

            public void Clear()
            {
                innerList.Clear();
            }

            public bool Contains(T item)
            {
                return innerList.Contains(item);
            }

            /// <summary>
            /// The checks run in this order: null array, negative index, rank, then room. Nothing
            /// is written unless all of them pass. For room, arrayIndex 2 with Count 5 needs a
            /// Length of at least 7, so a 6-element array throws.
            /// </summary>
            public void CopyTo(T[] array, int arrayIndex)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (arrayIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("arrayIndex");
                }
                if (array.Rank > 1)
                {
                    throw new ArgumentException("array is multidimensional.");
                }
                if (arrayIndex + innerList.Count > array.Length)
                {
                    throw new ArgumentException(
                        "array does not provide enough space for the contents of the list, starting at arrayIndex.");
                }

                // Copies through the wrapped list's indexer, reading Count again on every pass.
                for (int i = 0; i < innerList.Count; i++)
                {
                    array[arrayIndex + i] = innerList[i];
                }
            }

            public bool Remove(T item)
            {
                return innerList.Remove(item);
            }

            #endregion

            #region IEnumerable<T> Members

            /// <summary>
            /// Both enumerators come straight from the wrapped list, so enumeration sees its live
            /// contents.
            /// </summary>
            public IEnumerator<T> GetEnumerator()
            {
                return innerList.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return innerList.GetEnumerator();
            }

            #endregion
        }


        /// <summary>
        /// Same forwarding and rejecting as CreatingListAdapter, for lists whose items are created
        /// from a TParam argument. IList&lt;T&gt; offers no way to pass that argument, so Add and
        /// Insert throw here too.
        /// </summary>
        private sealed class ParametrizedCreatingListAdapter<T, TParam> : IList<T>
        {
            private readonly IParametrizedCreatingList<T, TParam> innerList;

            public ParametrizedCreatingListAdapter(IParametrizedCreatingList<T, TParam> innerList)
            {
                if(innerList == null)
                {
                    throw new ArgumentNullException("innerList");
                }
                this.innerList = innerList;
            }

            #region IList<T> Members

            public T this[int index]
            {
                get
                {
                    return innerList[index];
                }
                set
                {
                    throw new NotSupportedException("Assigning items is not supported by this implementation.");
                }
            }

            public int Count
            {
                get { return innerList.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public int IndexOf(T item)
            {
                return innerList.IndexOf(item);
            }

            public void Insert(int index, T item)
            {
                throw new NotSupportedException("Inserting custom items is not supported by this implementation.");
            }

            public void RemoveAt(int index)
            {
                innerList.RemoveAt(index);
            }

            public void Add(T item)
            {
                throw new NotSupportedException("Inserting custom items is not supported by this implementation.");
            }

            public void Clear()
            {
                innerList.Clear();
            }

            public bool Contains(T item)
            {
                return innerList.Contains(item);
            }

            /// <summary>
            /// Same checks and copy as CreatingListAdapter.CopyTo: for arrayIndex 0 and Count 4,
            /// the array needs at least 4 elements.
            /// </summary>
            public void CopyTo(T[] array, int arrayIndex)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (arrayIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("arrayIndex");
                }
                if (array.Rank > 1)
                {
                    throw new ArgumentException("array is multidimensional.");
                }
                if (arrayIndex + innerList.Count > array.Length)
                {
                    throw new ArgumentException(
                        "array does not provide enough space for the contents of the list, starting at arrayIndex.");
                }

                for (int i = 0; i < innerList.Count; i++)
                {
                    array[arrayIndex + i] = innerList[i];
                }
            }

            public bool Remove(T item)
            {
                return innerList.Remove(item);
            }

            #endregion

            #region IEnumerable<T> Members

            public IEnumerator<T> GetEnumerator()
            {
                return innerList.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return innerList.GetEnumerator();
            }

            #endregion
        }
    }
}
