using System;
using System.Drawing;

namespace TwoLayeredGUI.WinForms.Graphics
{
    /// <summary>
    /// Paints a background for an element, for instance the side bar or the header of a wizard
    /// for the current page.
    /// </summary>
    /// <typeparam name="TElement">The type of element that the background is painted for.</typeparam>
    public interface IBackgroundPainter<TElement>
    {
        /// <summary>
        /// Paints the background of <paramref name="rect"/> for <paramref name="element"/>.
        /// </summary>
        void FillRectangle(System.Drawing.Graphics graphics, Rectangle rect, TElement element);

        /// <summary>
        /// The space between the start of the rectangle and where the fill applies.
        /// </summary>
        int StartOffset { get; }

        /// <summary>
        /// The space between the end of the rectangle and where the fill applies.
        /// </summary>
        int EndOffset { get; }

        TwoLayeredGUI.Graphics.Orientation Orientation { get; }
    }
}
