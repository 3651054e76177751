/*
 * Carries a Gtk window to event handlers; the constructor rejects null with ArgumentNullException.
 */
using System;
using Gtk;


namespace TwoLayeredGUI.Gtk
{
	public class AdjustWindowEventArgs: EventArgs
	{
		readonly Window window;
		
		[CLSCompliant(false)]
		public AdjustWindowEventArgs (Window window)
		{
			if (window == null)
				throw new ArgumentNullException ("window");
			this.window = window;
		}
		
		[CLSCompliant(false)]
		public Window Window { get { return window; } }
	}
}
