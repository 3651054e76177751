/*
 * Describes one flow item by its forced line breaks before and after it and its number of parts.
 */
namespace TwoLayeredGUI.FlowView
{
    public interface IFlowItem
    {
        bool ForceLineBreakBefore { get; }
        bool ForceLineBreakAfter { get; }

        int PartCount { get; }
    }
}
