/*
 * Adds change notifications to the base list. Add, Insert, RemoveAt, Move and Clear first let the
 * base list apply the change and then report it to overridable hooks, which do nothing by default.
 * Remove reports through RemoveAt. A failed Remove and a Move to the same index report nothing.
 */
namespace TwoLayeredGUI
{
  using System;
  using System.Linq;

  public abstract class CreatingNotifyingListBase<T> : CreatingListBase<T>
  {
    #region Methods

    public override T Add()
    {
      T createdItem = base.Add();
      this.ItemAdded(this.Count - 1, createdItem);
      return createdItem;
    }

    public override T Insert(int index)
    {
      T createdItem = base.Insert(index);
      this.ItemAdded(index, createdItem);
      return createdItem;
    }

    public override Boolean Remove(T item)
    {
      // Remove goes through RemoveAt, so a removal is reported exactly once and a derived class
      // only needs to hook RemoveAt.
      Int32 index = this.IndexOf(item);
      if (index >= 0)
      {
        this.RemoveAt(index);
        return true;
      }

      return false;
    }

    public override T RemoveAt(Int32 index)
    {
      T removedElement = base.RemoveAt(index);
      this.ItemRemoved(index, removedElement);
      return removedElement;
    }

    public override void Move(Int32 oldIndex, Int32 newIndex)
    {
      base.Move(oldIndex, newIndex);
      // Moving an item onto its own index is not reported.
      if (oldIndex != newIndex)
      {
        this.ItemMoved(oldIndex, newIndex, this[newIndex]);
      }
    }

    public override void Clear()
    {
      // The items are copied before clearing, because the list is empty afterwards.
      T[] removedItemsArray = this.ToArray();

      base.Clear();

      // Each removed item is reported with the position it had before the clear, so a list of
      // three reports indexes 0, 1 and 2.
      for (int index = 0; index < removedItemsArray.Length; ++index)
      {
        this.ItemRemoved(index, removedItemsArray[index]);
      }
    }

    protected virtual void ItemAdded(Int32 index, T item) { }
    protected virtual void ItemRemoved(Int32 index, T item) { }
    protected virtual void ItemMoved(Int32 oldIndex, Int32 newIndex, T item) { }

    #endregion
  }
}
