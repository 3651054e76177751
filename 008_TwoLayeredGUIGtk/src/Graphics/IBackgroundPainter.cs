using System;

namespace TwoLayeredGUI.Gtk.Graphics
{
    /// <summary>
    /// Represents an interface for drawing custom shapes using an element's properties.
    /// </summary>
    /// <typeparam name="TElement">The type of element object that the background is
    /// being drawn for.</typeparam>
    [System.CLSCompliant(false)]
    public interface IBackgroundPainter<TElement>
    {
        /// <summary>
        /// Paints a custom background for the given rectangle and element.
        /// </summary>
        /// <param name="drawable">A Drawable into which to draw information. May not be null.</param>
        /// <param name="gc">GC object used for managing rending operations.</param>
        /// <param name="rect">The rectangular region to paint.</param>
        /// <param name="element">The element whose background is being drawn.
        /// Used for obtaining properties such as bold, italics, etc.</param>
        void FillRectangle(Gdk.Drawable drawable, Gdk.GC gc, Gdk.Rectangle rect, TElement element);

        /// <summary>
        /// Gets the space between the left side of the graphic rect and where
        /// the fill applies, if any.
        /// </summary>
        int StartOffset { get; }

        /// <summary>
        /// Gets the space between the right side of the graphic rect and where
        /// the fill applies, if any.
        /// </summary>
        int EndOffset { get; }

        /// <summary>
        /// Gets the orientation that was assigned to the painter at construction
        /// or assignmnet.
        /// </summary>
        TwoLayeredGUI.Graphics.Orientation Orientation { get; }
    }
}
