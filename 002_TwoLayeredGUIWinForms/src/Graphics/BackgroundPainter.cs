using System;
using System.Drawing;

namespace TwoLayeredGUI.WinForms.Graphics
{
    /// <summary>
    /// A base class for other background painter classes.
    /// </summary>
    /// <typeparam name="TElement">The type of data handled by the background painter</typeparam>
    public abstract class BackgroundPainter<TElement> : IBackgroundPainter<TElement>
    {
        /// <summary>
        /// Read-only after construction, so it only ever holds Horizontal or Vertical.
        /// </summary>
        private readonly TwoLayeredGUI.Graphics.Orientation orientation;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundPainter{TElement}"/> class.
        /// </summary>
        /// <param name="orientation">
        /// One of the <see cref="TwoLayeredGUI.Graphics.Orientation"/> values
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The value of <paramref name="orientation"/> is outside the valid range.
        /// </exception>
        protected BackgroundPainter(TwoLayeredGUI.Graphics.Orientation orientation)
        {
            // An explicit whitelist, because casting an integer to the enum can produce values
            // outside the defined members; those are rejected here.
            switch (orientation)
            {
                case TwoLayeredGUI.Graphics.Orientation.Horizontal:
                case TwoLayeredGUI.Graphics.Orientation.Vertical:
                    this.orientation = orientation;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("orientation");
            }
        } // BackgroundPainter

        #region IBackgroundPainter<TElement> Members

        /// <inheritdoc/>
        public abstract void FillRectangle(System.Drawing.Graphics graphics, Rectangle rect, TElement element);

        #region Orientation

        /// <inheritdoc/>
        public virtual int StartOffset
        {
            // Default for painters that draw exactly inside the given rectangle; derived classes
            // may override it.
            get { return 0; }
        } // StartOffset

        /// <inheritdoc/>
        public virtual int EndOffset
        {
            get { return 0; }
        } // EndOffset

        /// <inheritdoc/>
        public virtual TwoLayeredGUI.Graphics.Orientation Orientation
        {
            // Virtual, so a derived class could return a value the constructor never checked; fill
            // code should still handle other values.
            get { return orientation; }
        } // Orientation

        #endregion // Orientation

        #endregion // IBackgroundPainter<TElement> Members
    } // class BackgroundPainter<TElement>
} // namespace TwoLayeredGUI.WinForms.Graphics
