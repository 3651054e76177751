/*
 * Read-only indexed and enumerable view of the item placements in one flow line, plus that line's
 * overall length and size values.
 */
using System.Collections.Generic;

namespace TwoLayeredGUI.FlowView
{
    public interface IFlowLine<TItem> : IEnumerable<IFlowItemInLine<TItem>> where TItem : class, IFlowItem
    {
        int ItemCount { get; }
        IFlowItemInLine<TItem> this[int index] { get; }

        // Visuals

        double Length { get; }
        double Size { get; }
    }
}
