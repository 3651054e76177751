/*
 * Serializable event data pairing an integer index with a boolean state, both set once by the
 * constructor and read-only afterward; unlike ListChangedEventArgs, this class is not sealed.
 */
using System;

namespace TwoLayeredGUI
{
    [Serializable]
    public class OptionEventArgs : EventArgs
    {
        private readonly int index;
        private readonly bool state;

        public OptionEventArgs(int index, bool state)
        {
            this.index = index;
            this.state = state;
        }

        public int Index
        {
            get { return this.index; }
        }

        public bool State
        {
            get { return this.state; }
        }
    }
}
