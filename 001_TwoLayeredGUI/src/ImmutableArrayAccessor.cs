using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace TwoLayeredGUI
{
    /// <summary>
    /// <para>
    /// Wrapper class for an array-style thing (IList) that implements
    /// the interface IImmutableArray.
    /// </para>
    /// 
    /// <para>
    /// IList is one of the most book-accepted array defining interfaces,
    /// and a class that uses another array-style thing (IList) for storage can
    /// expose it safely as a readonly collection by using an instance of this class.
    /// </para>
    /// </summary>
    public class ImmutableArrayAccessor : IImmutableArray<object>
    {
        /// <summary>
        /// Only a reference is kept, so changes to the source list can be seen through this
        /// accessor.
        /// </summary>
        private readonly IList source;


        /// <summary>
        /// Initializes a new instance of the <see cref="ImmutableArrayAccessor"/> class.
        /// </summary>
        /// <param name="source">The source of the array.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public ImmutableArrayAccessor(IList source)
        {
            // This rejects null so that the indexer and Count never have to check.
            if (source == null) throw new ArgumentNullException("source");
            this.source = source;
        }

        /// <summary>
        /// Gets an element of the Array, without allowing to change it.
        /// </summary>
        public object this[int index] {
            // Index bounds and their exceptions are left to the source list.
            get { return source[index]; }
        }

        /// <summary>
        /// Gets the number of elements in the Array.
        /// </summary>
        public int Count {
            get { return source.Count; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the elements of the array.
        /// </summary>
        /// <returns>
        /// An enumerator, that yields the elements of the array.
        /// </returns>
        public IEnumerator<object> GetEnumerator()
        {
            // Cast<object> turns the non-generic list into a typed sequence. Every element,
            // including value types and null, passes the cast.
            return source.Cast<object>().GetEnumerator();
        }

        #region IEnumerable on IList

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return source.GetEnumerator();
        }
        #endregion
    }
}
