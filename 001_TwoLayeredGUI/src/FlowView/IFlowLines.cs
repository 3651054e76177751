/*
 * Read-only indexed and enumerable collection of flow lines, with LineCount giving how many there
 * are.
 */
using System.Collections.Generic;

namespace TwoLayeredGUI.FlowView
{
    public interface IFlowLines<TItem> : IEnumerable<IFlowLine<TItem>> where TItem : class, IFlowItem
    {
        int LineCount { get; }
        IFlowLine<TItem> this[int index] { get; }
    }
}
