/*
 * Raises separate events when a list item is inserted, removed or replaced.
 */
using System;

namespace TwoLayeredGUI
{
    public interface INotifyListChanged
    {
        event EventHandler<ListChangedEventArgs> ItemInserted;
        event EventHandler<ListChangedEventArgs> ItemRemoved;
        event EventHandler<ListChangedEventArgs> ItemReplaced;
    }
}
