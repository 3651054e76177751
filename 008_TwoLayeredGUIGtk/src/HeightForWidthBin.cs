using System;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// A bin whose height depends on the width it is given; subclasses measure their contents and
	/// lay them out for each new width.
	/// </summary>
	[CLSCompliant(false)]
	public abstract class HeightForWidthBin : Bin
	{
		private int minContentsWidth;
		/// <summary>
		/// The minimal requested horizontal space for the widget. If the assigned allocation is bigger,
		/// then the requisition of the child widget is assigned.
		/// </summary>
		public int MinContentsWidth {
			get {
				return minContentsWidth;
			}
			set {
				if (value < 0)
					throw new ArgumentOutOfRangeException("The assigned value was negative.", (Exception)null);
				if (value != minContentsWidth) {
					minContentsWidth = value;
					// Resetting the cached width forces the next size request to apply the new
					// minimum.
					previousWidth = -1;
					// Resetting the explicit request to 0 starts a new size negotiation.
					SetSizeRequest(0, 0);
				}
			}
		}
		protected abstract Requisition GetContentsRequisition();
		protected abstract void AssignAllocation(Gdk.Rectangle allocation);
		protected HeightForWidthBin() {
			// The bin draws into its parent's window and has no window of its own.
			WidgetFlags |= WidgetFlags.NoWindow;
			SetSizeRequest(0, 0);
		}
		protected HeightForWidthBin(IntPtr raw): base(raw) {
			WidgetFlags |= WidgetFlags.NoWindow;
			SetSizeRequest(0, 0);
		}
		private int previousWidth = -1;
		protected sealed override void OnSizeRequested(ref Requisition requisition) {
			requisition = GetContentsRequisition();
			if (previousWidth != requisition.Width || HeightRequest != requisition.Height) {
				previousWidth = requisition.Width;
				// The width request is capped by MinContentsWidth, so the parent may give the bin
				// less than its contents ask for; the height then follows the width.
				SetSizeRequest(Math.Min(minContentsWidth, requisition.Width), requisition.Height);
			}
		}
		private int lastAllocatedWidth = -1;
		protected sealed override void OnSizeAllocated(Gdk.Rectangle allocation) {
			// A resize is queued only when the width changes, and it asks for the new height.
			// Changes in height alone do not queue it, which keeps the loop from running again
			// and again.
			AssignAllocation(allocation);
			if (lastAllocatedWidth != allocation.Width) {
				lastAllocatedWidth = allocation.Width;
				QueueResize();
			}
			base.OnSizeAllocated(allocation);
		}
	}
}
