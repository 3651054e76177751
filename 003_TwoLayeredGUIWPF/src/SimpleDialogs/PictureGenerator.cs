/*
 * Displays a PictureElement's bitmap in a WPF Image placed inside a ContentControl, and reports
 * mouse input on it back to the element in bitmap pixel coordinates. The update manager loads the
 * bitmap when it is created and again on every Bitmap change. It recomputes the displayed size
 * from the element's optional PixelWidth and PixelHeight and the bitmap's own pixel size. Mouse
 * move, press and release on the image are scaled from control coordinates to bitmap pixels. They
 * are passed to the element only while a bitmap with a non-zero area is shown.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using System;
using TwoLayeredGUI.SimpleDialogs;
using System.Windows.Media.Imaging;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(PictureElement))]
    sealed class PictureGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public PictureGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var pixelBufferElement = (PictureElement)element;

            // The image cannot take focus and is anchored at the top left of the space it is
            // given, so the explicit Width and Height chosen by UpdateSize decide its size.
            var image = new Image()
            {
                Focusable = false,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top
            };

            // The wrapper is what the dialog receives as the element, while the update manager
            // works on the inner Image.
            var wrapper = new ContentControl
            {
                Content = image
            };

            var updateManager = new UpdateManager(pixelBufferElement, image);
            return new UpdateableLabeledElement<UIElement>(updateManager, wrapper, labelElement);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<PictureElement, Image>
        {
            public UpdateManager(PictureElement dialogElement, Image control)
                : base(dialogElement, control)
            {
                // With no bitmap, Source stays unset and UpdateSize below falls through to a zero
                // size.
                if (dialogElement.Bitmap is not null)
                    control.Source = WPFUtilities.LoadBitmap(dialogElement.Bitmap);
                // This must run after Source is assigned, because UpdateSize reads the bitmap's
                // pixel size from Source.
                this.UpdateSize();

                control.MouseMove += this.MouseMoved;
                control.MouseDown += this.MousePressed;
                control.MouseUp += this.MouseReleased;
            }



            protected override void ProcessUpdate(NotificationInfo info)
            {
                if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        case "Bitmap":
                            // A null bitmap clears Source, so the size recomputed next becomes
                            // zero unless PixelWidth and PixelHeight are both set.
                            var newBitmap = (IBitmapProvider?)propertyInfo.NewValue;
                            if (newBitmap is not null)
                                this.Control.Source = WPFUtilities.LoadBitmap(newBitmap);
                            else
                                this.Control.Source = null;
                            this.UpdateSize();
                            return;
                        case "PixelWidth":
                        case "PixelHeight":
                            this.UpdateSize();
                            return;
                    }
                base.ProcessUpdate(info);
            }

            /// <summary>
            /// Chooses one of four sizing cases and sets both Width and Height in each, so
            /// ControlToImage always finds numeric values. If both dimensions are given, the image
            /// is stretched to exactly that size and may be distorted. If only one is given,
            /// Uniform stretch is used and the other dimension follows the bitmap's aspect ratio.
            /// If neither is given, the bitmap's own pixel size is used. A Source that is not a
            /// BitmapSource counts as no bitmap.
            /// </summary>
            void UpdateSize()
            {
                var source = this.Control.Source as BitmapSource;
                if (this.DialogElement.PixelWidth is not null)
                {
                    if (this.DialogElement.PixelHeight is not null)
                    {
                        this.Control.Stretch = Stretch.Fill;
                        this.Control.Width = this.DialogElement.PixelWidth.Value;
                        this.Control.Height = this.DialogElement.PixelHeight.Value;
                    }
                    else
                    {
                        this.Control.Stretch = Stretch.Uniform;
                        this.Control.Width = this.DialogElement.PixelWidth.Value;
                        // The check on the bitmap's width avoids dividing by zero. Example:
                        // PixelWidth 200 and a 400x300 bitmap give 200 / 400 * 300 = 150.
                        // Math.Round rounds midpoints to even by default.
                        if (source is not null && source.PixelWidth > 0)
                            this.Control.Height = Convert.ToInt32(Math.Round(this.DialogElement.PixelWidth.Value / (double)source.PixelWidth * source.PixelHeight));
                        else this.Control.Height = 0;
                    }
                }
                else if (this.DialogElement.PixelHeight is not null)
                {
                    this.Control.Stretch = Stretch.Uniform;
                    this.Control.Height = this.DialogElement.PixelHeight.Value;
                    // Example: PixelHeight 100 and a 400x300 bitmap give 100 / 300 * 400 = 133.33,
                    // rounded to a width of 133. Without a bitmap, or with zero height, the width
                    // becomes 0.
                    if (source is not null && source.PixelHeight > 0)
                        this.Control.Width = Convert.ToInt32(Math.Round(this.DialogElement.PixelHeight.Value / (double)source.PixelHeight * source.PixelWidth));
                    else this.Control.Width = 0;
                }
                else
                {
                    this.Control.Stretch = Stretch.Fill;
                    if (source is not null)
                    {
                        this.Control.Width = source.PixelWidth;
                        this.Control.Height = source.PixelHeight;
                    }
                    else
                    {
                        this.Control.Width = 0;
                        this.Control.Height = 0;
                    }
                }
            }





            /// <summary>
            /// Scales a point by the ratio of bitmap pixels to control size on each axis. Example:
            /// a 400-pixel-wide bitmap shown 200 wide maps control x 50 to bitmap x 100. The
            /// product is computed in Int64 so two large dimensions cannot overflow Int32 while
            /// checking for a zero area. With no bitmap or a zero area, the result is the origin.
            /// </summary>
            Point ControlToImage(Point pt)
            {
                if (this.Control.Source is BitmapSource source && Convert.ToInt64(source.PixelWidth) * source.PixelHeight > 0)
                    return new Point(source.PixelWidth / this.Control.Width * pt.X, source.PixelHeight / this.Control.Height * pt.Y);
                else return new Point(0, 0);
            }

            /// <summary>
            /// Left, Right and Middle map to 0, 1 and 2. Any other button, such as the extra side
            /// buttons, maps to null, and the press and release handlers then report nothing.
            /// </summary>
            static int? MouseButtonToIndex(System.Windows.Input.MouseButton button)
            {
                switch (button)
                {
                    case System.Windows.Input.MouseButton.Left:
                        return 0;
                    case System.Windows.Input.MouseButton.Right:
                        return 1;
                    case System.Windows.Input.MouseButton.Middle:
                        return 2;
                    default: return null;
                }
            }

            /// <summary>
            /// A press is forwarded with pressed set to true only when a non-empty bitmap is shown
            /// and the button maps to an index. Convert.ToInt32 rounds the scaled coordinates to
            /// the nearest integer, with ties going to even.
            /// </summary>
            void MousePressed(object sender, MouseButtonEventArgs e)
            {
                if (e == null)
                    throw new ArgumentNullException("e");

                if (this.Control.Source is BitmapSource source && Convert.ToInt64(source.PixelWidth) * source.PixelHeight > 0)
                    if (MouseButtonToIndex(e.ChangedButton) is int index)
                    {
                        var point = this.ControlToImage(e.GetPosition(this.Control));
                        this.DialogElement.ExecutePointingDeviceButtonChanged(new PointingDeviceButtonEventArgs(Convert.ToInt32(point.X), Convert.ToInt32(point.Y), index, true));
                    }
            }

            /// <summary>
            /// Mirrors MousePressed, with false as the pressed flag, under the same bitmap and
            /// button conditions.
            /// </summary>
            void MouseReleased(object sender, MouseButtonEventArgs e)
            {
                if (e == null)
                    throw new ArgumentNullException("e");

                if (this.Control.Source is BitmapSource source && Convert.ToInt64(source.PixelWidth) * source.PixelHeight > 0)
                    if (MouseButtonToIndex(e.ChangedButton) is int index)
                    {
                        var point = this.ControlToImage(e.GetPosition(this.Control));
                        this.DialogElement.ExecutePointingDeviceButtonChanged(new PointingDeviceButtonEventArgs(Convert.ToInt32(point.X), Convert.ToInt32(point.Y), index, false));
                    }
            }

            /// <summary>
            /// A move is reported whatever buttons are held, but only while a bitmap with a
            /// non-zero area is shown.
            /// </summary>
            void MouseMoved(object sender, MouseEventArgs e)
            {
                if (e == null)
                    throw new ArgumentNullException("e");
                if (this.Control.Source is BitmapSource source && Convert.ToInt64(source.PixelWidth) * source.PixelHeight > 0)
                {
                    var point = this.ControlToImage(e.GetPosition(this.Control));
                    this.DialogElement.ExecutePointingDeviceMoved(new PointingDeviceEventArgs(Convert.ToInt32(point.X), Convert.ToInt32(point.Y)));
                }
            }
        }
    }
}
