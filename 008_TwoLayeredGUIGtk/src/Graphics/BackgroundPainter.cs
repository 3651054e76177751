/*
 * Abstract base for GTK background painters that fixes their orientation and leaves the drawing to
 * FillRectangle in subclasses.
 */
using System;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk.Graphics
{
	[CLSCompliant(false)]
	public abstract class BackgroundPainter<TElement> : IBackgroundPainter<TElement>
	{
		readonly Orientation orientation;

		/// <summary>
		/// Only Horizontal and Vertical are accepted; any other value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		protected BackgroundPainter(Orientation orientation)
		{
			switch (orientation) 
			{ 
				case Orientation.Horizontal:
				case Orientation.Vertical:
					this.orientation = orientation; 
					break;

				default:
					throw new ArgumentOutOfRangeException("orientation");
			}
		}

		/// <summary>
		/// Both offsets are zero unless a subclass overrides them.
		/// </summary>
		public virtual Int32 StartOffset { get { return 0; } }

		public virtual Int32 EndOffset { get { return 0; } }

		public virtual Orientation Orientation
		{
			get { return orientation; }
		}

		public abstract void FillRectangle(Gdk.Drawable drawable, Gdk.GC gc, Gdk.Rectangle rect, TElement element);
	}
}
