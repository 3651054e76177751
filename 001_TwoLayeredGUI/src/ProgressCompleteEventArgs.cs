using System;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Tells whether the work of a progress indicator ran to its end or was canceled.
    /// </summary>
    [Serializable]
    public class ProgressCompleteEventArgs : EventArgs
    {
        private readonly bool completed;

        public ProgressCompleteEventArgs(bool completed)
        {
            this.completed = completed;
        }

        public bool Completed
        {
            get { return completed; }
        }
    }
}
