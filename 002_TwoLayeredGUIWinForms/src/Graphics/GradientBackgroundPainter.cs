using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TwoLayeredGUI.WinForms.Graphics
{
    /// <summary>
    /// Fills an element background with a color gradient.
    /// </summary>
    /// <typeparam name="TElement">The type of element handled by the background painter</typeparam>
    public class GradientBackgroundPainter<TElement> : BackgroundPainter<TElement>
    {
        /// <summary>
        /// Readonly fields keep the painter immutable, so one instance can be shared between
        /// elements.
        /// </summary>
        private readonly Color color1;
        private readonly Color color2;

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientBackgroundPainter{T}"/> class,
        /// using the specified parameters.
        /// </summary>
        /// <param name="color1">The first color of the gradient</param>
        /// <param name="color2">The second color of the gradient</param>
        /// <param name="orientation">
        /// One of the <see cref="TwoLayeredGUI.Graphics.Orientation"/> values
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The value of <paramref name="orientation"/> is outside the valid range.
        /// </exception>
        public GradientBackgroundPainter(Color color1, Color color2, TwoLayeredGUI.Graphics.Orientation orientation)
            : base(orientation)
        {
            this.color1 = color1;
            this.color2 = color2;
        } // GradientBackgroundPainter

        #region Properties

        /// <summary>
        /// Gets the first color of the fill gradient.
        /// </summary>
        /// <value>A <see cref="Color"/> object</value>
        public Color Color1
        {
            get { return color1; }
        } // Color1

        /// <summary>
        /// Gets the second color of the fill gradient.
        /// </summary>
        /// <value>A <see cref="Color"/> object</value>
        public Color Color2
        {
            get { return color2; }
        } // Color2

        #endregion // Properties

        #region Instance methods

        /// <summary>
        /// Fills the area using the appropriately colored gradient brush.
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
            // The element is not used to paint, but it is still required so that the contract
            // matches the solid painter.
            if (graphics == null)
                throw new ArgumentNullException("graphics");

            if (element == null)
                throw new ArgumentNullException("element");

            Brush brush;

            switch (Orientation)
            {
                // A horizontal gradient has both points on the top edge, so the color changes only
                // along X and color1 is on the left.
                case TwoLayeredGUI.Graphics.Orientation.Horizontal:
                    // Gradient runs from left to right
                    brush = new LinearGradientBrush(
                        new Point(rect.Left, rect.Top),
                        new Point(rect.Right, rect.Top),
                        this.color1, this.color2);
                    break;
                // A vertical gradient has both points on the left edge, so the color changes only
                // along Y.
                case TwoLayeredGUI.Graphics.Orientation.Vertical:
                    // Gradient runs from top to bottom
                    brush = new LinearGradientBrush(
                        new Point(rect.Left, rect.Top),
                        new Point(rect.Left, rect.Bottom),
                        this.color1, this.color2);
                    break;
                // Only reachable if a derived class overrides Orientation with another value,
                // because the base constructor rejects such values.
                default:
                    // No orientation - use a solid brush for the first color
                    brush = new SolidBrush(this.color1);
                    break;
            }

            // Disposing the brush matters because each GDI+ brush holds an unmanaged handle and a
            // new one is made on every fill.
            using (brush)
                graphics.FillRectangle(brush, rect);
        } // FillRectangle

        #endregion // Instance methods
    } // class GradientBackgroundPainter
} // namespace TwoLayeredGUI.WinForms.Graphics
