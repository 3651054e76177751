/*
 * Three alignment choices, start, center or end, for items within a flow.
 */
namespace TwoLayeredGUI.FlowView
{
    public enum FlowAlignment
    {
        Start,
        Center,
        End,
    }
}
