/*
 * Serializable, sealed event data carrying one integer index, set once by the constructor and
 * exposed read-only through Index.
 */
using System;

namespace TwoLayeredGUI
{
    [Serializable]
    public sealed class ListChangedEventArgs : EventArgs
    {
        private readonly int index;

        public ListChangedEventArgs(int index)
        {
            this.index = index;
        }

        public int Index
        {
            get { return this.index; }
        }
    }
}
