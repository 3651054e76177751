/*
 * Two layout directions for a flow: horizontal or vertical.
 */
namespace TwoLayeredGUI.FlowView
{
    public enum FlowOrientation
    {
        Horizontal,
        Vertical,
    }
}
