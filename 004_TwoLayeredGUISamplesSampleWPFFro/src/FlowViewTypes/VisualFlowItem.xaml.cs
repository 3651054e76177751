/*
 * Draws one positioned flow item as a strip of colored rectangles, one per part in its FirstPart
 * to LastPart range. It also shows markers for line breaks forced before or after the item. The
 * constructor builds everything from the given item and orientation, and the orientation is also
 * exposed through a read-only property. Hovering switches the background between lime and yellow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using TwoLayeredGUI.FlowView;
using static TwoLayeredGUI.Samples.SampleCore.Example;

namespace TwoLayeredGUI.Samples.SampleWPFFrontend.FlowViewTypes
{
    /// <summary>
    /// Interaction logic for VisualFlowItem.xaml
    /// </summary>
	public partial class VisualFlowItem : UserControl
	{
		private readonly Orientation orientation;
	    public VisualFlowItem(Orientation orientation,FlowItemWithPosition<FlowItem> item)

		{
			// This must run first, because sp and the four marker elements used below are created
			// by it from the XAML.
			InitializeComponent();
			this.orientation = orientation;
            // This lets the XAML bindings read the positioned item.
            DataContext = item;
            // The loop includes LastPart: with FirstPart 1 and LastPart 3 it adds parts 1, 2 and
            // 3, colored PaleVioletRed, Blue and PaleVioletRed, since even indexes are blue. In
            // Vertical orientation each part's Width and Height are swapped.
            for(int i=item.Item.FirstPart; i<=item.Item.LastPart;i++)
			sp.Children.Add(new Rectangle
			{
				Width = orientation == Orientation.Horizontal ? item.Item.Item[i].Width : item.Item.Item[i].Height,
				Height = orientation == Orientation.Vertical ? item.Item.Item[i].Width : item.Item.Item[i].Height,
                Fill = i%2==0? Brushes.Blue: Brushes.PaleVioletRed
			});
            // Only the marker pair matching the orientation can become visible; the others stay
            // Collapsed so they take no layout space.
            hWrapBeforeMarker.Visibility = orientation == Orientation.Horizontal && item.Item.Item.ForceLineBreakBefore ? Visibility.Visible : Visibility.Collapsed;
            hWrapAfterMarker.Visibility = orientation == Orientation.Horizontal && item.Item.Item.ForceLineBreakAfter ? Visibility.Visible : Visibility.Collapsed;
            vWrapBeforeMarker.Visibility = orientation == Orientation.Vertical && item.Item.Item.ForceLineBreakBefore ? Visibility.Visible : Visibility.Collapsed;
            vWrapAfterMarker.Visibility = orientation == Orientation.Vertical && item.Item.Item.ForceLineBreakAfter ? Visibility.Visible : Visibility.Collapsed;

		}

	    public Orientation Orientation
	    {
	        get { return orientation; }
	    }

	    protected override void OnMouseEnter(MouseEventArgs e)
	    {
	        base.OnMouseEnter(e);
	        Background = Brushes.Lime;
	    }
	    /// <summary>
	    /// Leaving sets Yellow rather than restoring whatever Background the control had before the
	    /// mouse entered.
	    /// </summary>
	    protected override void OnMouseLeave(MouseEventArgs e)
	    {
	        base.OnMouseLeave(e);
	        Background = Brushes.Yellow;
	    }
	    
	}
}
