    /*
     * Shows a PictureElement's bitmap, optionally scaled, and reports mouse moves and button
     * changes to the element in source-image pixel coordinates. The image sits in an event box
     * that receives pointer events, inside a horizontal box. The UpdateManager owns two pixbufs:
     * the unscaled one loaded from the element's bitmap and the scaled copy shown by the image
     * widget. It rebuilds the copy whenever the bitmap or a requested size changes and disposes
     * both when the image is destroyed.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(PictureElement))]
        internal sealed class PictureGenerator : GtkDialogElementGenerator
        {
            public PictureGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var inputElement = (PictureElement)element;
                var image = new Gtk.Image();
                // Gtk.Image has no window of its own, so the event box supplies one to receive
                // pointer events.
                var eventBox = new Gtk.EventBox {
                    Child = image,
                };
                var widget = new Gtk.HBox(false, 0);
                // Packing without expand or fill keeps the picture at its natural size at the
                // start of the row instead of stretching it.
                widget.PackStart(eventBox, false, false, 0);

                var updateManager = new UpdateManager(inputElement, image, eventBox);
                return new UpdateableLabeledElement< Gtk.Widget >(updateManager, widget, labelElement);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<PictureElement, Gtk.Image>
            {
                /// <summary>
                /// Unscaled source loaded from the element's bitmap, or null when there is no
                /// bitmap. The displayed scaled copy is held separately in Widget.Pixbuf.
                /// </summary>
                private Gdk.Pixbuf currentPixbuf;

                // constructor registers for events
                public UpdateManager(PictureElement dialogElement, Gtk.Image widget, Gtk.EventBox evtBox)
                    : base(dialogElement, widget)
                {
                    if (evtBox == null) {
                        throw new ArgumentNullException("evtBox");
                    }

                    // we need to manually release the image, since it was not created by ourselves,
                    // but translated from the native bitmap
                    widget.DestroyEvent += this.ImageDestroyed;

                    // load the initial image, update the scaled version
                    if (dialogElement.Bitmap != null) {
                        // Without a bitmap currentPixbuf stays null, and UpdateScaledImage then
                        // leaves the image empty.
                        this.currentPixbuf = GtkUtilities.LoadPixbuf(dialogElement.Bitmap);
                    }
                    this.UpdateScaledImage();

                    // enable mouse move and click
                    evtBox.Events |= Gdk.EventMask.PointerMotionMask | Gdk.EventMask.ButtonPressMask | Gdk.EventMask.ButtonReleaseMask;
                    // These handlers rely on the motion and button masks added just above; without
                    // them GDK does not deliver these events to the event box.
                    evtBox.MotionNotifyEvent += this.MouseMoved;
                    evtBox.ButtonPressEvent += this.MousePressed;
                    evtBox.ButtonReleaseEvent += this.MouseReleased;
                }

                private void ImageDestroyed(object sender, EventArgs e)
                {
                    // destroy the bitmap used by the widget
                    if (this.Widget.Pixbuf != null) {
                        // The pixbuf is detached from the widget before being disposed, so the
                        // widget no longer refers to it.
                        var oldPixbuf = this.Widget.Pixbuf;
                        this.Widget.Pixbuf = null;
                        oldPixbuf.Dispose();
                    }

                    // destroy the native bitmap from the element
                    if (this.currentPixbuf != null) {
                        this.currentPixbuf.Dispose();
                    }
                }

                protected override void ProcessUpdate(NotificationInfo info)
                {
                    var propChangedInfo = info as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            case "Bitmap":
                                // The old source is disposed before it is replaced. The displayed
                                // copy is then rebuilt from the new source, or cleared when the
                                // new bitmap is null.
                                if (this.currentPixbuf != null) {
                                    this.currentPixbuf.Dispose();
                                }
                                var newBmp = (IBitmapProvider)propChangedInfo.NewValue;
                                if (newBmp != null) {
                                    this.currentPixbuf = GtkUtilities.LoadPixbuf(newBmp);
                                }
                                else {
                                    this.currentPixbuf = null;
                                }

                                this.UpdateScaledImage();
                                return;

                            // A changed requested size only needs the displayed copy rebuilt from
                            // the unchanged source.
                            case "PixelWidth":
                            case "PixelHeight":
                                this.UpdateScaledImage();
                                return;
                        }
                    }

                    base.ProcessUpdate(info);
                }


                private void UpdateScaledImage()
                {
                    // Width times height is computed in 64 bits so large sizes cannot overflow:
                    // 50000 by 50000 gives 2,500,000,000, above Int32.MaxValue. A missing source
                    // or a zero area clears the displayed image.
                    if (this.currentPixbuf == null || Convert.ToInt64(this.currentPixbuf.Width) * this.currentPixbuf.Height <= 0) {
                        // destroy the old image if available
                        if (this.Widget.Pixbuf != null) {
                            var oldPixbuf = this.Widget.Pixbuf;
                            this.Widget.Pixbuf = null;
                            oldPixbuf.Dispose();
                        }
                        return;
                    }

                    Gdk.Pixbuf newPixbuf;
                    // With both sizes set, the image is scaled to exactly that size, ignoring the
                    // aspect ratio.
                    if (this.DialogElement.PixelWidth != null) {
                        if (this.DialogElement.PixelHeight != null) {
                            newPixbuf = this.currentPixbuf.ScaleSimple(
                                this.DialogElement.PixelWidth.Value, this.DialogElement.PixelHeight.Value, Gdk.InterpType.Bilinear);
                        }
                        else {
                            // Only the width is set, so the height keeps the aspect ratio: a 200
                            // by 100 source with PixelWidth 50 gets height 50 / 200 * 100 = 25.
                            newPixbuf = this.currentPixbuf.ScaleSimple(
                                this.DialogElement.PixelWidth.Value,
                                Convert.ToInt32(((double)this.DialogElement.PixelWidth.Value) / this.currentPixbuf.Width * this.currentPixbuf.Height),
                                Gdk.InterpType.Bilinear);
                        }
                    }
                    else {
                        if (this.DialogElement.PixelHeight != null) {
                            // Only the height is set, so the width keeps the aspect ratio: a 200
                            // by 100 source with PixelHeight 50 gets width 50 / 100 * 200 = 100.
                            newPixbuf = this.currentPixbuf.ScaleSimple(
                                Convert.ToInt32(((double)this.DialogElement.PixelHeight.Value) / this.currentPixbuf.Height * this.currentPixbuf.Width),
                                this.DialogElement.PixelHeight.Value, Gdk.InterpType.Bilinear);
                        }
                        else {
                            // With no size requested, a copy is shown, so the displayed pixbuf is
                            // a separate object from the source and both can be disposed
                            // independently.
                            newPixbuf = this.currentPixbuf.Copy();
                        }
                    }

                    // The previous displayed copy is disposed before the new one is assigned.
                    if (this.Widget.Pixbuf != null) {
                        this.Widget.Pixbuf.Dispose();
                    }
                    this.Widget.Pixbuf = newPixbuf;
                }

                /// <summary>
                /// Same emptiness test as in UpdateScaledImage; the mouse handlers use it to ignore
                /// events while no picture is shown.
                /// </summary>
                private bool IsImageEmpty()
                {
                    return this.currentPixbuf == null || Convert.ToInt64(this.currentPixbuf.Width) * this.currentPixbuf.Height <= 0;
                }

                private Gdk.Point WidgetToImage(Gdk.Point pt)
                {
                    if (this.IsImageEmpty()) {
                        return new Gdk.Point(0, 0);
                    }
                    else {
                        // Widget coordinates are scaled by the ratio of source size to the image
                        // widget's allocated size. For a 200 pixel wide source shown 50 pixels
                        // wide, x = 10 maps to 200 / 50 * 10 = 40; Convert.ToInt32 rounds halves
                        // to even.
                        return new Gdk.Point(
                            Convert.ToInt32((double)this.currentPixbuf.Width / this.Widget.Allocation.Width * pt.X),
                            Convert.ToInt32((double)this.currentPixbuf.Height / this.Widget.Allocation.Height * pt.Y));
                    }
                }

                /// <summary>
                /// Maps GDK button numbers to the element's indices: 1 (primary) to 0, 3
                /// (secondary) to 1, and 2 (middle) to 2. Any other button yields null and is
                /// ignored by the handlers.
                /// </summary>
                private static int? MouseButtonToIndex(uint button)
                {
                    switch (button) {
                        case 1: return 0;
                        case 3: return 1;
                        case 2: return 2;
                    }
                    return null;
                }

                private void MousePressed(object o, Gtk.ButtonPressEventArgs args)
                {
                    if (args == null) {
                        throw new ArgumentNullException("args");
                    }

                    if (!this.IsImageEmpty()) {
                        var buttonIndex = MouseButtonToIndex(args.Event.Button);
                        if (buttonIndex != null) {
                            var pos = this.WidgetToImage(
                                new Gdk.Point(
                                    Convert.ToInt32(args.Event.X),
                                    Convert.ToInt32(args.Event.Y)));
                            // A press reports true as the pressed state; MouseReleased uses the
                            // same mapping and reports false.
                            this.DialogElement.ExecutePointingDeviceButtonChanged(
                                new PointingDeviceButtonEventArgs(pos.X, pos.Y, buttonIndex.Value, true));
                        }
                    }
                }

                private void MouseReleased(object o, Gtk.ButtonReleaseEventArgs args)
                {
                    if (args == null) {
                        throw new ArgumentNullException("args");
                    }

                    if (!this.IsImageEmpty()) {
                        var buttonIndex = MouseButtonToIndex(args.Event.Button);
                        if (buttonIndex != null) {
                            var pos = this.WidgetToImage(
                                new Gdk.Point(
                                    Convert.ToInt32(args.Event.X),
                                    Convert.ToInt32(args.Event.Y)));
                            this.DialogElement.ExecutePointingDeviceButtonChanged(
                                new PointingDeviceButtonEventArgs(pos.X, pos.Y, buttonIndex.Value, false));
                        }
                    }
                }

                private void MouseMoved(object o, Gtk.MotionNotifyEventArgs args)
                {
                    if (args == null) {
                        throw new ArgumentNullException("args");
                    }

                    if (!this.IsImageEmpty()) {
                        var pos = this.WidgetToImage(
                            new Gdk.Point(
                                Convert.ToInt32(args.Event.X),
                                Convert.ToInt32(args.Event.Y)));
                        // Motion is reported as a position only, with no button information, and
                        // only while an image is shown.
                        this.DialogElement.ExecutePointingDeviceMoved(
                            new PointingDeviceEventArgs(pos.X, pos.Y));
                    }
                }
            }
        }
    }
