using System;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk.Graphics
{
	[CLSCompliant(false)]
	public class SolidBackgroundPainter<TElement>: BackgroundPainter<TElement>
	{
		
		readonly Gdk.Color color;

		public SolidBackgroundPainter(Gdk.Color color, Orientation orientation)
			:base(orientation)
		{
			
			this.color = color;
		}

		public Gdk.Color Color { get { return color; } }

		/// <summary>
		/// Fills the whole rect with Color; element must be non-null but does not affect the
		/// result.
		/// </summary>
		public override void FillRectangle(Gdk.Drawable drawable, Gdk.GC gc, Gdk.Rectangle rect, TElement element)
		{
			if (drawable == null) throw new ArgumentNullException("drawable");
			if (gc == null) throw new ArgumentNullException("gc");
			if (element == null) throw new ArgumentNullException("element");

			// The color goes into the foreground of a gc of its own, since the gc passed in is
			// often a style gc that other widgets share.
			using (var fillGc = new Gdk.GC(drawable)) {
				fillGc.RgbFgColor = color;
				drawable.DrawRectangle(fillGc, true, rect);
			}
		}
	}
}
