/*
 * Indexed list whose Add and Insert build items from a parameter and return the new item,
 * alongside removal, move and lookup operations.
 */
namespace TwoLayeredGUI
{
    public interface IParametrizedCreatingList<T, TParam> : IImmutableArray<T>
    {
        T Add(TParam parameter);
        T Insert(int index, TParam parameter);

        bool Remove(T item);
        T RemoveAt(int index);

        void Clear();

        void Move(int oldIndex, int newIndex);

        bool Contains(T item);

        int IndexOf(T item);
    }
}
