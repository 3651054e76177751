/*
 * Two-value orientation enum: horizontal or vertical.
 */
namespace TwoLayeredGUI.Graphics
{
    public enum Orientation
    {
        Horizontal,
        Vertical,
    }
}
