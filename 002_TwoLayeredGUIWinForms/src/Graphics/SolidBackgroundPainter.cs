using System;
using System.Drawing;

namespace TwoLayeredGUI.WinForms.Graphics
{
    /// <summary>
    /// Fills an element background with a solid color.
    /// </summary>
    /// <typeparam name="TElement">The type of element handled by the background painter</typeparam>
    public class SolidBackgroundPainter<TElement> : BackgroundPainter<TElement>
    {
        /// <summary>
        /// The orientation given to the base constructor is still checked, although a solid fill
        /// does not use it.
        /// </summary>
        private readonly Color color;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidBackgroundPainter{T}"/> class,
        /// using the specified parameters.
        /// </summary>
        /// <param name="color">The color of the fill</param>
        /// <param name="orientation">
        /// One of the <see cref="TwoLayeredGUI.Graphics.Orientation"/> values
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The value of <paramref name="orientation"/> is outside the valid range.
        /// </exception>
        public SolidBackgroundPainter(Color color, TwoLayeredGUI.Graphics.Orientation orientation)
            : base(orientation)
        {
            // Color is a struct, so the painter keeps its own value that later changes by the
            // caller cannot alter.
            this.color = color;
        } // SolidBackgroundPainter

        #region Properties

        /// <summary>
        /// Gets the color of the fill.
        /// </summary>
        /// <value>A <see cref="Color"/> object</value>
        public Color Color
        {
            get { return color; }
        } // Color

        #endregion // Properties

        #region Instance methods

        /// <summary>
        /// Fills the area using the specified <see cref="System.Drawing.Color"/>.
        /// </summary>
        /// <param name="graphics">The target <see cref="System.Drawing.Graphics"/> surface</param>
        /// <param name="rect">The target area</param>
        /// <param name="element">The element that is to be filled</param>
        /// <exception cref="ArgumentNullException">
        /// <list type="table">
        /// <listheader>
        ///   <term>Parameter</term>
        ///   <description>Condition</description>
        /// </listheader>
        /// <item>
        ///   <term><paramref name="graphics"/></term>
        ///   <description>The value is <c>null</c>.</description>
        /// </item>
        /// <item>
        ///   <term><paramref name="element"/></term>
        ///   <description>The value is <c>null</c>.</description>
        /// </item>
        /// </list>
        /// </exception>
        public override void FillRectangle(System.Drawing.Graphics graphics, Rectangle rect, TElement element)
        {
            if (graphics == null)
                throw new ArgumentNullException("graphics");

            if (element == null)
                throw new ArgumentNullException("element");

            // A new brush per call, disposed right away so that no GDI+ handle stays open between
            // paints.
            using (SolidBrush brush = new SolidBrush(this.color))
                graphics.FillRectangle(brush, rect);
        } // FillRectangle

        #endregion // Instance methods
    } // class SolidBackgroundPainter
} // namespace TwoLayeredGUI.WinForms.Graphics
