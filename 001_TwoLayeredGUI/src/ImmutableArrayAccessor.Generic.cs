using System;
using System.Collections;
using System.Collections.Generic;

using TwoLayeredGUI.IO;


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
    /// <typeparam name="T">Type of the items in the array</typeparam>
    public class ImmutableArrayAccessor<T> : IImmutableArray<T>
    {
        /// <summary>
        /// The list is shared, not copied. The view is read-only, but the owner can still change
        /// the contents.
        /// </summary>
        private readonly IList<T> source;


        /// <summary>
        /// Initializes a new instance of the <see cref="ImmutableArrayAccessor&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="source">The source of the array.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public ImmutableArrayAccessor(IList<T> source)
        {
            if (source == null) throw new ArgumentNullException("source");
            this.source = source;
        }

        /// <summary>
        /// Gets an element of the Array, without allowing to change it.
        /// </summary>
        public T this[int index] {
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
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {            
            // Both enumerators come from the source, so changing the list while enumerating is
            // handled however that list handles it.
            return source.GetEnumerator();                
        }


        #region IEnumerable on IList<T>

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return source.GetEnumerator();
        }
        #endregion
        
    }
}
