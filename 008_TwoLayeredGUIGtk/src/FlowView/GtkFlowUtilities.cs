/*
 * Extension methods that convert a FlowItemWithPosition's location and its main, complete, before
 * and after boxes to and from Gdk points and rectangles. Each getter rounds every coordinate with
 * Math.Round, which rounds halves to even, then converts it to Int32; Convert.ToInt32 throws
 * OverflowException for values outside the Int32 range. Each setter writes the integer values
 * straight back, so a get-then-set round trip drops any fractional part. Every method throws
 * ArgumentNullException for a null item.
 */
using System;
using TwoLayeredGUI.FlowView;

namespace TwoLayeredGUI.Gtk.FlowView
{
	public static class GtkFlowUtilities
	{
		[CLSCompliant(false)]
		public static Gdk.Point GetLocation<TItem>(this FlowItemWithPosition<TItem> item)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			// Halves round to even: X = 10.5 gives 10 and X = 11.5 gives 12.
			return new Gdk.Point(Convert.ToInt32(Math.Round(item.X)), Convert.ToInt32(Math.Round(item.Y)));
		}

		[CLSCompliant(false)]
		public static void SetLocation<TItem>(this FlowItemWithPosition<TItem> item, Gdk.Point location)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			// Only the position changes; Width and Height are left as they were.
			item.X = location.X;
			item.Y = location.Y;
		}

		[CLSCompliant(false)]
		public static Gdk.Rectangle GetRectangle<TItem>(this FlowItemWithPosition<TItem> item)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			// Width and height are rounded on their own, not from the rounded edges: X = 0.4 and
			// Width = 0.4 give 0 and 0, though X + Width = 0.8 would round to 1.
			return new Gdk.Rectangle(
				Convert.ToInt32(Math.Round(item.X)),
				Convert.ToInt32(Math.Round(item.Y)),
				Convert.ToInt32(Math.Round(item.Width)),
				Convert.ToInt32(Math.Round(item.Height))
			);
		}

		[CLSCompliant(false)]
		public static Gdk.Rectangle GetCompleteRectangle<TItem>(this FlowItemWithPosition<TItem> item)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			return new Gdk.Rectangle(
				Convert.ToInt32(Math.Round(item.CompleteX)),
				Convert.ToInt32(Math.Round(item.CompleteY)),
				Convert.ToInt32(Math.Round(item.CompleteWidth)),
				Convert.ToInt32(Math.Round(item.CompleteHeight))
			);
		}

		[CLSCompliant(false)]
		public static void SetCompleteRectangle<TItem>(this FlowItemWithPosition<TItem> item, Gdk.Rectangle rectangle)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			// All four values are replaced together, so the complete box takes exactly the
			// rectangle's integer bounds.
			item.CompleteX = rectangle.X;
			item.CompleteY = rectangle.Y;
			item.CompleteWidth = rectangle.Width;
			item.CompleteHeight = rectangle.Height;
		}

		[CLSCompliant(false)]
		public static Gdk.Rectangle GetBeforeRectangle<TItem>(this FlowItemWithPosition<TItem> item)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			return new Gdk.Rectangle(
				Convert.ToInt32(Math.Round(item.BeforeX)),
				Convert.ToInt32(Math.Round(item.BeforeY)),
				Convert.ToInt32(Math.Round(item.BeforeWidth)),
				Convert.ToInt32(Math.Round(item.BeforeHeight))
			);
		}

		[CLSCompliant(false)]
		public static void SetBeforeRectangle<TItem>(this FlowItemWithPosition<TItem> item, Gdk.Rectangle rectangle)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			item.BeforeX = rectangle.X;
			item.BeforeY = rectangle.Y;
			item.BeforeWidth = rectangle.Width;
			item.BeforeHeight = rectangle.Height;
		}

		[CLSCompliant(false)]
		public static Gdk.Rectangle GetAfterRectangle<TItem>(this FlowItemWithPosition<TItem> item)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			return new Gdk.Rectangle(
				Convert.ToInt32(Math.Round(item.AfterX)),
				Convert.ToInt32(Math.Round(item.AfterY)),
				Convert.ToInt32(Math.Round(item.AfterWidth)),
				Convert.ToInt32(Math.Round(item.AfterHeight))
			);
		}

		[CLSCompliant(false)]
		public static void SetAfterRectangle<TItem>(this FlowItemWithPosition<TItem> item, Gdk.Rectangle rectangle)
			where TItem : class, IFlowItem
		{
			if (item == null) throw new ArgumentNullException("item");

			item.AfterX = rectangle.X;
			item.AfterY = rectangle.Y;
			item.AfterWidth = rectangle.Width;
			item.AfterHeight = rectangle.Height;
		}
	}
}
