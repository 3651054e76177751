/*
 * A list whose callers never pass in items: Add and Insert obtain each new item from the abstract
 * CreateItem, store it in a private List and return it so the caller can fill it in. Removal,
 * moving, lookup and enumeration pass straight to that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TwoLayeredGUI
{
    /// <summary>
    /// A list that creates its items itself, through <see cref="CreateItem"/>, when one is added or
    /// inserted.
    /// </summary>
    [Serializable]
    public abstract class CreatingListBase<T> : ICreatingList<T>
    {
        private readonly List<T> items = new List<T>();

        protected abstract T CreateItem();

        public T this[int index]
        {
            get { return items[index]; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public virtual T Add()
        {
            T item = CreateItem();
            items.Add(item);
            return item;
        }

        public virtual T Insert(int index)
        {
            // An index equal to Count appends, and the check runs before CreateItem, so a bad
            // index creates nothing.
            if (index < 0 || index > items.Count)
                throw new ArgumentOutOfRangeException("index");
            T item = CreateItem();
            items.Insert(index, item);
            return item;
        }

        public virtual bool Remove(T item)
        {
            return items.Remove(item);
        }

        public virtual T RemoveAt(int index)
        {
            // The item is read before removal so it can be returned; an index out of range throws
            // here.
            T item = items[index];
            items.RemoveAt(index);
            return item;
        }

        public virtual void Clear()
        {
            items.Clear();
        }

        public virtual void Move(int oldIndex, int newIndex)
        {
            // The list loses one item and regains it, so every current index stays valid; for
            // example, with items a, b, c, Move(0, 2) gives b, c, a.
            if (newIndex < 0 || newIndex >= items.Count)
                throw new ArgumentOutOfRangeException("newIndex");
            T item = items[oldIndex];
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, item);
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
