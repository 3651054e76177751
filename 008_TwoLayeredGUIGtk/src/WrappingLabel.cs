using System;
using Gdk;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// A Gtk.Label that word-wraps to accomidate changing sizes in layout.
    /// </summary>
    [System.CLSCompliant(false)]
    public class WrappingLabel : global::Gtk.Label
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        public WrappingLabel()
        {
            this.WidgetFlags |= WidgetFlags.NoWindow;
            // The text is measured and drawn from this private layout, not from the label's own
            // layout.
            this.wrappingLayout = new Pango.Layout(PangoContext);
            InitializeLayout();
        }


        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="raw">The raw pointer for the native widget.</param>
        public WrappingLabel(IntPtr raw)
            : base(raw)
        {
            this.WidgetFlags |= WidgetFlags.NoWindow;
            this.wrappingLayout = new Pango.Layout(PangoContext);
            InitializeLayout();
        }


        /// <summary>
        /// Performs necessary cleanup operations for the widget, including disposing
        /// of internal objects.
        /// </summary>
        public override void Dispose()
        {
            // The private Pango layout is disposed before the base disposal runs.
            this.wrappingLayout.Dispose();

            // Prevents crashing during a bug in the GTK# layer.
            System.GC.SuppressFinalize(this);

            // Call the base object's disposal method as required.
            base.Dispose();
        }


        /// <summary>
        /// Initializes the wrapping layout with basic properties.
        /// </summary>
        private void InitializeLayout()
        {
            // A zero size request lets the parent shrink the label; the wrap width then follows
            // the allocation.
            this.SetSizeRequest(0, 0);
            this.wrappingLayout.Wrap = Pango.WrapMode.Word;
        }


        /// <summary>
        /// Receives notification that the widget's size is being negotiated.
        /// </summary>
        protected override void OnSizeRequested (ref Requisition requisition)
        {
            int width, height;
            // The request is the size of the text already wrapped at the last allocated width.
            this.wrappingLayout.GetPixelSize(out width, out height);
            requisition.Width = width;
            requisition.Height = height;

            // Measurements didn't get through last time, so just set our minimum width
            // to the smaller of our width or specified, and trigger the resize event again.
            if (previousWidth != width) {
                this.previousWidth = width;
                // The request changes only when the measured width changes; when it is stable,
                // nothing is requeued and the cycle ends.
                SetSizeRequest(Math.Min(minTextWidth, width), height);
            }
        }


        /// <summary>
        /// Receives notification that the widget's size has been determined.
        /// </summary>
        /// <param name="allocation">A rectangle stating the dimensions assigned to
        /// the widget.</param>
        protected override void OnSizeAllocated(Rectangle allocation)
        {
            // Adjust the label to the new size.
            if (lastAllocatedWidth != allocation.Width) {
                // Widths below MinTextWidth are ignored, so the text is never wrapped narrower
                // than that minimum.
                if (allocation.Width >= minTextWidth) {
                    lastAllocatedWidth = allocation.Width;
                    // Pango widths are in Pango units; 200 pixels times PangoScale (1024) gives
                    // 204800.
                    this.wrappingLayout.Width = Convert.ToInt32(allocation.Width * Pango.Scale.PangoScale);
                    // A new wrap width changes the text height, so the size request is recomputed.
                    QueueResize();
                }
            }

            base.OnSizeAllocated(allocation);
        }


        /// <summary>
        /// Receives notification that the widget requires re-painting.
        /// </summary>
        /// <param name="evnt">An Gdk.EventExpose object providing information
        /// regarding the custom paint request.</param>
        protected override bool OnExposeEvent(Gdk.EventExpose evnt)
        {
            // Calculate where to paint the layout.
            int width, height;
            this.wrappingLayout.GetPixelSize(out width, out height);
            // Centers the text by alignment; Xalign 0.05 on 100 spare pixels shifts it 5 pixels to
            // the right.
            int xOffset = Allocation.X + Convert.ToInt32((Allocation.Width - width) * this.Xalign);
            int yOffset = Allocation.Y + Convert.ToInt32((Allocation.Height - height) * this.Yalign);

            // Paint the layout
            evnt.Window.DrawLayout(this.Style.TextGC(State), xOffset, yOffset, this.wrappingLayout);
            return true;
        }


        /// <summary>
        /// Gets or sets the text being displayed by the label.
        /// </summary>
        /// <remarks>May be <i>null</i>.</remarks>
        public string WrappableText
        {
            get { return this.Text; }
            set {
                base.Text = value;
                // Pango is given an empty string in place of null, while base.Text receives the
                // value unchanged.
                this.wrappingLayout.SetText(value ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the minimum text width for the label.
        /// </summary>
        public int MinTextWidth
        {
            get { return minTextWidth; }
            set {
                if (value < 0) {
                    // A negative minimum width is rejected.
                    throw new ArgumentOutOfRangeException("The assigned value was negative.", (Exception)null);
                }

                if (value != minTextWidth) {
                    minTextWidth = value;

                    // Re-invoke size requests to correct for accidental requests for the first time.
                    previousWidth = -1;
                    SetSizeRequest(0, 0);
                }
            }
        }

        /// <summary>
        /// The Layout object used to format text in the label. Must not be null.
        /// </summary>
        private readonly Pango.Layout wrappingLayout;

        /// <summary>
        /// The minimum TextWidth to span for the label.
        /// </summary>
        private int minTextWidth = 0;

        /// <summary>
        /// A variable used to store the width of the text during a size enumerator.
        /// </summary>
        private int previousWidth = -1;

        /// <summary>
        /// The most-recently assigned width for the label.
        /// </summary>
        private int lastAllocatedWidth = -1;
    }
}
