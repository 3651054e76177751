/*
 * Fills a rectangle with a two-color linear gradient through Cairo, running left to right for a
 * horizontal painter and top to bottom for a vertical one.
 */
using System;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk.Graphics
{
	[CLSCompliant(false)]
	public class GradientBackgroundPainter<TElement>: BackgroundPainter<TElement>
	{
		readonly Gdk.Color color1;
		readonly Gdk.Color color2;
		

		public GradientBackgroundPainter(Gdk.Color color1, Gdk.Color color2, Orientation orientation)
			:base(orientation)
		{
			this.color1 = color1;
			this.color2 = color2;			
		}

		public Gdk.Color Color1 { get { return color1; } }

		public Gdk.Color Color2 { get { return color2; } }

		public override void FillRectangle(Gdk.Drawable drawable, Gdk.GC gc, Gdk.Rectangle rect, TElement element)
		{
			if (drawable == null) throw new ArgumentNullException("drawable");
			if (gc == null) throw new ArgumentNullException("gc");
			if (element == null) throw new ArgumentNullException("element");
			
			using (var cr = Gdk.CairoHelper.Create(drawable))
			{
				try
				{
					// The gradient line starts at the top-left corner and ends at the top-right
					// corner when horizontal, or at the bottom-left corner when vertical, so
					// color1 sits at offset 0 and color2 at offset 1.
					using(Cairo.Gradient linGrad = new Cairo.LinearGradient(rect.Left, rect.Top, 
						(Orientation == Orientation.Horizontal ? rect.Right : rect.Left), 
						(Orientation == Orientation.Horizontal ? rect.Top : rect.Bottom)))
					{
						linGrad.AddColorStop(0, GtkUtilities.ToCairoColor(color1));
						linGrad.AddColorStop(1, GtkUtilities.ToCairoColor(color2));

						cr.SetSource(linGrad);
						Gdk.CairoHelper.Rectangle(cr, rect);
						cr.Fill();
					}
				}
				finally
				{
					// The context's target surface is disposed in finally, before the context
					// itself, so it is released even if painting throws.
					cr.GetTarget().Dispose();
				}
			}
		}
	}
}
