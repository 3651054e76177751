/*
 * Event data pairing a new value of any type with the path string of the changed cell; the path
 * must not be null.
 */
using System;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
	public class CellRendererChangedEventArgs<T>: EventArgs
	{
		readonly T newValue;
		readonly string path;
		
		public CellRendererChangedEventArgs (T newValue, string path)
		{
			if (path == null)
				throw new ArgumentNullException ("path");
			
			this.newValue = newValue;
			this.path = path;
		}
		
		public T NewValue { get { return newValue; } }
		public string Path { get { return path; } }
	}
}
