using System;
using System.Drawing;
using TwoLayeredGUI.FlowView;

namespace TwoLayeredGUI.WinForms.FlowView
{
    /// <summary>
    /// Provides utility methods for converting types used outside <see cref="T:TwoLayeredGUI.WinForms"/>.
    /// </summary>
    public static class WinFormsFlowUtilities
    {
        #region TwoLayeredGUI.FlowView.FlowItemWithPosition<TItem>

        #region Actual position

        /// <summary>
        /// Gets the actual location of the flow item.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to retrieve the location of</param>
        /// <returns>A new <see cref="T:System.Drawing.Point"/> containing the actual flow item location</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="SetLocation{TItem}">SetLocation</seealso>
        public static Point GetLocation<TItem>(this FlowItemWithPosition<TItem> item) where TItem : class, IFlowItem
        {
            // Same null check as every extension method here, because an extension method can be
            // called on a null reference without a NullReferenceException.
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4; values
            // outside the int range make Convert.ToInt32 throw OverflowException.
            return new Point(Convert.ToInt32(Math.Round(item.X)), Convert.ToInt32(Math.Round(item.Y)));
        } // GetLocation

        /// <summary>
        /// Sets the actual location of the flow item.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to modify the location of</param>
        /// <param name="location">
        /// A <see cref="T:System.Drawing.Point"/> object containing the new actual location
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="GetLocation{TItem}">GetLocation</seealso>
        public static void SetLocation<TItem>(this FlowItemWithPosition<TItem> item, Point location) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Integer coordinates widen to the item's fractional coordinates without loss, so
            // SetLocation then GetLocation returns the same point.
            item.X = location.X;
            item.Y = location.Y;
        } // SetLocation

        /// <summary>
        /// Gets the actual flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to retrieve the rectangle of</param>
        /// <returns>A new <see cref="T:System.Drawing.Rectangle"/> containing the actual flow item location and size</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        public static Rectangle GetRectangle<TItem>(this FlowItemWithPosition<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Each component is rounded on its own, so Right may differ by one from the rounded
            // sum; for example X 0.6 and Width 0.6 give 1 and 1, while 1.2 rounds to 1.
            return new Rectangle(
                Convert.ToInt32(Math.Round(item.X)),
                Convert.ToInt32(Math.Round(item.Y)),
                Convert.ToInt32(Math.Round(item.Width)),
                Convert.ToInt32(Math.Round(item.Height)));
        } // GetRectangle

        #endregion // Actual position

        #region Complete position

        /// <summary>
        /// Gets the complete flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to retrieve the rectangle of</param>
        /// <returns>A new <see cref="T:System.Drawing.Rectangle"/> containing the complete flow item location and size</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="SetCompleteRectangle{TItem}">SetCompleteRectangle</seealso>
        public static Rectangle GetCompleteRectangle<TItem>(this FlowItemWithPosition<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Uses the Complete coordinates, which are kept apart from the actual X, Y, Width and
            // Height; the rounding rules match GetRectangle.
            return new Rectangle(
                Convert.ToInt32(Math.Round(item.CompleteX)),
                Convert.ToInt32(Math.Round(item.CompleteY)),
                Convert.ToInt32(Math.Round(item.CompleteWidth)),
                Convert.ToInt32(Math.Round(item.CompleteHeight)));
        } // GetCompleteRectangle

        /// <summary>
        /// Sets the complete flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to modify the rectangle of</param>
        /// <param name="rectangle">
        /// A <see cref="T:System.Drawing.Rectangle"/> object containing the new complete location and size
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="GetCompleteRectangle{TItem}">GetCompleteRectangle</seealso>
        public static void SetCompleteRectangle<TItem>(this FlowItemWithPosition<TItem> item, Rectangle rectangle) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // All four fields are written, so no part of an older complete rectangle remains.
            item.CompleteX = rectangle.X;
            item.CompleteY = rectangle.Y;
            item.CompleteWidth = rectangle.Width;
            item.CompleteHeight = rectangle.Height;
        } // SetCompleteRectangle

        #endregion // Complete position

        #region Before position

        /// <summary>
        /// Gets the previous flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to retrieve the rectangle of</param>
        /// <returns>A new <see cref="T:System.Drawing.Rectangle"/> containing the previous flow item location and size</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="SetBeforeRectangle{TItem}">SetBeforeRectangle</seealso>
        public static Rectangle GetBeforeRectangle<TItem>(this FlowItemWithPosition<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Same banker's rounding and overflow rule as the other getters, applied to the Before
            // coordinates.
            return new Rectangle(
                Convert.ToInt32(Math.Round(item.BeforeX)),
                Convert.ToInt32(Math.Round(item.BeforeY)),
                Convert.ToInt32(Math.Round(item.BeforeWidth)),
                Convert.ToInt32(Math.Round(item.BeforeHeight)));
        } // GetBeforeRectangle

        /// <summary>
        /// Sets the previous flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to modify the rectangle of</param>
        /// <param name="rectangle">
        /// A <see cref="T:System.Drawing.Rectangle"/> object containing the new previous location and size
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="GetBeforeRectangle{TItem}">GetBeforeRectangle</seealso>
        public static void SetBeforeRectangle<TItem>(this FlowItemWithPosition<TItem> item, Rectangle rectangle) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // The Before fields are overwritten as a whole from the integer rectangle.
            item.BeforeX = rectangle.X;
            item.BeforeY = rectangle.Y;
            item.BeforeWidth = rectangle.Width;
            item.BeforeHeight = rectangle.Height;
        } // SetBeforeRectangle

        #endregion // Before position

        #region After position

        /// <summary>
        /// Gets the next flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to retrieve the rectangle of</param>
        /// <returns>A new <see cref="T:System.Drawing.Rectangle"/> containing the next flow item location and size</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="SetAfterRectangle{TItem}">SetAfterRectangle</seealso>
        public static Rectangle GetAfterRectangle<TItem>(this FlowItemWithPosition<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // Same rounding and overflow rule, applied to the After coordinates.
            return new Rectangle(
                Convert.ToInt32(Math.Round(item.AfterX)),
                Convert.ToInt32(Math.Round(item.AfterY)),
                Convert.ToInt32(Math.Round(item.AfterWidth)),
                Convert.ToInt32(Math.Round(item.AfterHeight)));
        } // GetAfterRectangle

        /// <summary>
        /// Sets the next flow item rectangle.
        /// </summary>
        /// <typeparam name="TItem">The type of data belonging to the flow item</typeparam>
        /// <param name="item">The object to modify the rectangle of</param>
        /// <param name="rectangle">
        /// A <see cref="T:System.Drawing.Rectangle"/> object containing the new next location and size
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="item"/> is <c>null</c>.
        /// </exception>
        /// <seealso cref="GetAfterRectangle{TItem}">GetAfterRectangle</seealso>
        public static void SetAfterRectangle<TItem>(this FlowItemWithPosition<TItem> item, Rectangle rectangle) where TItem : class, IFlowItem
        {
            if (item == null)
                throw new ArgumentNullException("item");
            
            // The After fields are overwritten as a whole from the integer rectangle.
            item.AfterX = rectangle.X;
            item.AfterY = rectangle.Y;
            item.AfterWidth = rectangle.Width;
            item.AfterHeight = rectangle.Height;
        } // SetAfterRectangle

        #endregion // After position

        #endregion // TwoLayeredGUI.FlowView.FlowItemWithPosition<TItem>
    } // class WinFormsFlowUtilities
} // namespace TwoLayeredGUI.WinForms.FlowView
