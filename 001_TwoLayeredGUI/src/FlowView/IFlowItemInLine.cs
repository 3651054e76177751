namespace TwoLayeredGUI.FlowView
{
    public interface IFlowItemInLine<TItem> where TItem : class, IFlowItem
    {
        /// <summary>
        /// A piece of one item placed in a single line; FirstPart and LastPart bound the sub-items
        /// it covers, so an item split over two lines appears once in each.
        /// </summary>
        TItem Item { get; }

        /// <summary>
        /// Gets the beginning of the range within the list of all sub-items of the current item
        /// that lies within the current line.
        /// </summary>
        /// <remarks>
        /// Usually all sub-items. But in special cases items can be split into several lines.
        /// </remarks>
        int FirstPart { get; }
        /// <summary>
        /// Gets the last index of the range within the list of all sub-items of the current item
        /// that lies within the current line.
        /// </summary>
        /// <remarks>
        /// Usually all sub-items. But in special cases items can be split into several lines.
        /// </remarks>
        int LastPart { get; }

        // Visuals

        /// <summary>
        /// Gets the horizontal or vertical coordinate
        /// </summary>
        double Position { get; }
        /// <summary>
        /// Extent along the flow direction, matching Position as its coordinate axis.
        /// </summary>
        double Length { get; }

        /// <summary>
        /// PositionInLine and SizeInLine measure across the flow, within the line's Size.
        /// </summary>
        double PositionInLine { get; }
        double SizeInLine { get; }
    }
}
