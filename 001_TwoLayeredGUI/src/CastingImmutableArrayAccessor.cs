/*
 * Presents a list of TSource as a read-only list of TTarget by keeping a reference to it rather
 * than copying it. The indexer, Count and the enumerator all read the wrapped list on each call,
 * so later changes to that list show through this view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TwoLayeredGUI
{
    /// <summary>
    /// A read-only view of a list whose items are seen as another type that they convert to.
    /// </summary>
    public class CastingImmutableArrayAccessor<TSource, TTarget> : IImmutableArray<TTarget>
        where TSource : TTarget
    {
        private readonly IList<TSource> source;

        public CastingImmutableArrayAccessor(IList<TSource> source)
        {
            if (source == null) throw new ArgumentNullException("source");
            this.source = source;
        }

        public TTarget this[int index]
        {
            // The constraint TSource : TTarget lets each item convert implicitly here, without a
            // cast.
            get { return source[index]; }
        }

        public int Count
        {
            get { return source.Count; }
        }

        public IEnumerator<TTarget> GetEnumerator()
        {
            // Cast converts the items one at a time as the enumeration proceeds.
            return source.Cast<TTarget>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
