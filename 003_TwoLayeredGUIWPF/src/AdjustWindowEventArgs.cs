using System;
using System.Windows;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// Carries a window that is about to be shown, so that handlers can adjust it.
    /// </summary>
    public class AdjustWindowEventArgs : EventArgs
    {
        private readonly Window window;

        public AdjustWindowEventArgs(Window window)
        {
            if (window == null)
                throw new ArgumentNullException("window");
            this.window = window;
        }

        public Window Window
        {
            get { return window; }
        }
    }
}
