using System;
using System.Linq;

using Gdk;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Decorates a control with error information, such as validation failures.
    /// </summary>
    internal class ErrorMarker : Table
    {
        private Widget editorWidget;

        private Widget iconDisplay;
        private Gdk.Pixbuf icon;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorMarker"/> class.
        /// </summary>
        public ErrorMarker()
            : base(1, 2, false)
        {
            //Ensure the container-like behavior of the GTK# widget between invocations.
            this.WidgetFlags |= WidgetFlags.NoWindow;
        }
        /// <summary>
        /// Restores a <see cref="ErrorMarker"/> instance from an unmanaged pointer that was returned as the result of
        /// an external call.
        /// </summary>
        /// <param name="raw">The pointer that was returned by an external method.</param>
        public ErrorMarker(IntPtr raw)
            : base(raw)
        {
            //Ensure the container-like behavior of the GTK# widget between invocations.
            this.WidgetFlags |= WidgetFlags.NoWindow;
        }

        /// <summary>
        /// Frees resources associated with this instance.
        /// </summary>
        public override void Dispose()
        {
            // The marker disposes the icon it holds, so an icon shared elsewhere becomes unusable
            // afterwards.
            if (icon != null)
                icon.Dispose();

            System.GC.SuppressFinalize(this);
            base.Dispose();
        }

        /// <summary>
        /// Applies the specified error message to the error marker.
        /// </summary>
        /// <param name="message">The error message.</param>
        public void SetErrorMessage(string message)
        {
            // An empty or null message removes the icon, which clears the error state.
            if (string.IsNullOrEmpty(message))
            {
                if (iconDisplay != null)
                {
                    this.Remove(iconDisplay);
                    iconDisplay.Destroy();
                    iconDisplay = null;
                }
            }
            else if (icon != null)
            {
                // The icon widget is built once and reused; later messages only replace the
                // tooltip.
                if (iconDisplay == null)
                {
                    // The event box gives the image a window of its own, so the tooltip can
                    // receive pointer events.
                    var eventBox = new EventBox();
                    var padding = new Alignment(0, 0, 1, 1)
                    {
                        LeftPadding = 2,
                    };
                    eventBox.Add(padding);

                    var image = new global::Gtk.Image(icon);
                    padding.Add(image);

                    iconDisplay = eventBox;
                    this.Attach(iconDisplay, 1, 2, 0, 1, AttachOptions.Shrink | AttachOptions.Fill,
                        AttachOptions.Shrink | AttachOptions.Fill, 0, 0);
                    this.ShowAll();
                }

                iconDisplay.HasTooltip = true;
                iconDisplay.TooltipText = message;
            }
        }

        /// <summary>
        /// Gets or sets the editor widget decorate.
        /// </summary>
        public Widget EditorWidget
        {
            get
            {
                return editorWidget;
            }
            set
            {
                // Reassigning the same widget is a no-op, which avoids detaching and reattaching
                // it.
                if (editorWidget != value)
                {
                    if (editorWidget != null)
                        this.Remove(editorWidget);

                    editorWidget = value;
                    if (editorWidget != null)
                    {
                        this.Attach(editorWidget, 0, 1, 0, 1, GtkUtilities.AllAttachOptions,
                            GtkUtilities.AllAttachOptions, 0, 0);
                        this.QueueResize();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the icon used to indicate the presence of errors.
        /// </summary>
        public Gdk.Pixbuf Icon
        {
            get
            {
                return icon;
            }
            set
            {
                // Changing the icon does not update an icon already on display; only newly built
                // displays use it.
                icon = value;
            }
        }
    }
}
