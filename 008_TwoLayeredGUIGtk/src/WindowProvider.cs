using System;

using Gtk;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Generates and presents a specific sort of dialog box using GTK# widgets.
    /// </summary>
    public abstract class WindowProvider
    {
        /// <summary>
        /// Occurs when the host window is adjusted to the containing object's satisfaction.
        /// Allows additional resources or information to be attached to windows,
        /// such as custom title bar menus or icons.
        /// </summary>
        public event EventHandler<AdjustWindowEventArgs> AdjustWindow;

        /// <summary>
        /// Informs interested parties that the specified <see cref="Window"/> object has been created
        /// and is ready for optional adjustments prior to being shown.
        /// </summary>
        /// <param name="window">The window being invoked.</param>
        /// <exception cref="ArgumentNullException"><paramref name="window"/> is a null reference.</exception>
        [CLSCompliant(false)]
        protected void InvokeAdjustWindow(Window window)
        {
            if (window == null)
                throw new ArgumentNullException("window");

            // The handler is only called when one is subscribed; creating the event arguments is
            // skipped otherwise.
            if (AdjustWindow != null)
            {
                var eventArgs = new AdjustWindowEventArgs(window);
                // Handlers run synchronously before the caller shows the window, so changes made
                // here are in place at first display.
                AdjustWindow(this, eventArgs);
            }
        }
    }
}
