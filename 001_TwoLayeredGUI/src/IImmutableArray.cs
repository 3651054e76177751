/*
 * Read-only, enumerable sequence exposing only an indexer and Count.
 */
using System.Collections.Generic;

namespace TwoLayeredGUI
{
    public interface IImmutableArray<T>
        : IEnumerable<T>
    {
        T this[int index] { get; }
        int Count { get; }
    }
}
