namespace TwoLayeredGUI.FlowView
{
    using System;

    /// <summary>Represents a flow item with its calculated position.</summary>
    /// <remarks>This class is serializable, assuming that the specific implementations of itself do
    /// not have any extra fields; in any case, serialization of all new fields should be handled by
    /// the object.</remarks>
    /// <typeparam name="TItem">The type of items to flow.</typeparam>
    [Serializable]
    public class FlowItemWithPosition<TItem> where TItem : class, IFlowItem
    {
        /// <summary>
        /// This is the only value fixed at construction. All the geometry below is plain settable
        /// state that PlaceItem fills in.
        /// </summary>
        private readonly IFlowItemInLine<TItem> item;
        private double x;
        private double y;
        private double width;
        private double height;
        /// <summary>
        /// The Complete rectangle is the item's full cell: its own box widened by half the spacing
        /// to each neighbour, and stretched to the area edge for first and last items.
        /// </summary>
        private double completeX;
        private double completeY;
        private double completeWidth;
        private double completeHeight;
        /// <summary>
        /// The Before rectangle is the part of the Complete rectangle up to the item's midpoint
        /// along the flow.
        /// </summary>
        private double beforeX;
        private double beforeY;
        private double beforeWidth;
        private double beforeHeight;
        /// <summary>
        /// The After rectangle runs from the item's midpoint to the end of the Complete rectangle.
        /// Before and After together tile the Complete rectangle.
        /// </summary>
        private double afterX;
        private double afterY;
        private double afterWidth;
        private double afterHeight;

        /// <summary>Initializes a new instance of the <see cref="FlowItemWithPosition{TItem}"/>
        /// class.</summary>
        /// <param name="item">The item inside a line that represents the flow item.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
        public FlowItemWithPosition(IFlowItemInLine<TItem> item)
        {
            // Null is rejected here because every placed item must refer back to its line entry.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.item = item;
        }

        /// <summary>Gets the item inside a line that represents the flow item.</summary>
        public IFlowItemInLine<TItem> Item
        {
            get { return this.item; }
        }

        /// <summary>Gets or sets the X-coordinate of the item.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            Justification = "X is a meaningful name in the context of coordinates.")]
        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        /// <summary>Gets or sets the Y-coordinate of the item.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly",
            Justification = "Y is a meaningful name in the context of coordinates.")]
        public double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        /// <summary>Gets or sets the width of the item.</summary>
        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>Gets or sets the height of the item.</summary>
        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>Gets or sets the complete X-coordinate of the item.</summary>
        public double CompleteX
        {
            get { return this.completeX; }
            set { this.completeX = value; }
        }

        /// <summary>Gets or sets the complete Y-coordinate of the item.</summary>
        public double CompleteY
        {
            get { return this.completeY; }
            set { this.completeY = value; }
        }

        /// <summary>Gets or sets the complete width of the item.</summary>
        public double CompleteWidth
        {
            get { return this.completeWidth; }
            set { this.completeWidth = value; }
        }

        /// <summary>Gets or sets the complete height of the item.</summary>
        public double CompleteHeight
        {
            get { return this.completeHeight; }
            set { this.completeHeight = value; }
        }

        /// <summary>Gets or sets the pre-rectangle X-coordinate of the item.</summary>
        public double BeforeX
        {
            get { return this.beforeX; }
            set { this.beforeX = value; }
        }

        /// <summary>Gets or sets the pre-rectangle Y-coordinate of the item.</summary>
        public double BeforeY
        {
            get { return this.beforeY; }
            set { this.beforeY = value; }
        }

        /// <summary>Gets or sets the pre-rectangle width of the item.</summary>
        public double BeforeWidth
        {
            get { return this.beforeWidth; }
            set { this.beforeWidth = value; }
        }

        /// <summary>Gets or sets the pre-rectangle height of the item.</summary>
        public double BeforeHeight
        {
            get { return this.beforeHeight; }
            set { this.beforeHeight = value; }
        }

        /// <summary>Gets or sets the post-rectangle X-coordinate of the item.</summary>
        public double AfterX
        {
            get { return this.afterX; }
            set { this.afterX = value; }
        }

        /// <summary>Gets or sets the post-rectangle Y-coordinate of the item.</summary>
        public double AfterY
        {
            get { return this.afterY; }
            set { this.afterY = value; }
        }

        /// <summary>Gets or sets the post-rectangle width of the item.</summary>
        public double AfterWidth
        {
            get { return this.afterWidth; }
            set { this.afterWidth = value; }
        }

        /// <summary>Gets or sets the post-rectangle height of the item.</summary>
        public double AfterHeight
        {
            get { return this.afterHeight; }
            set { this.afterHeight = value; }
        }
    }
}
