using System;


namespace TwoLayeredGUI
{    
    /// <summary>
    /// Encapsulates the index of an item in a list.
    /// </summary>
    [Serializable]
    public class IndexedEventArgs : EventArgs
    {
        private readonly int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexedEventArgs"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        public IndexedEventArgs(int index)
        {
            // Any int is accepted, including negative numbers. It is up to the receiver to
            // interpret the value.
            this.index = index;
        }
        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index {
            get { return index; }
        }        
    }
}
