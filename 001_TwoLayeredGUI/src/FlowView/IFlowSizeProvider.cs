/*
 * Measuring contract for flow layout, with begin and end calls and two queries for the minimum
 * length and minimum in-line size of an item's parts from firstPart to lastPart.
 */
namespace TwoLayeredGUI.FlowView
{
    public interface IFlowSizeProvider<TItem> where TItem : class, IFlowItem
    {
        void BeginMeasuring();
        void EndMeasuring();

        double GetItemMinLength(TItem item, int firstPart, int lastPart);
        double GetItemMinSizeInLine(TItem item, int firstPart, int lastPart);
    }
}
