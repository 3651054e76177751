/*
 * Shows a picture element's bitmap in a WinForms PictureBox and forwards mouse activity on it back
 * to the element in image pixel coordinates. CreateElement puts the picture box inside an
 * auto-sizing panel and attaches an UpdateManager. The manager loads the bitmap, sizes the box
 * from the element's optional PixelWidth and PixelHeight, and reapplies that sizing whenever the
 * bitmap or either dimension changes. Mouse moves, presses and releases are rescaled from control
 * coordinates to image coordinates before the element is notified, and they are dropped while
 * there is no image or its area is zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Dialog element generator for pictures.
  /// </summary>
  [DialogElementGenerator (typeof (PictureElement))]
  internal sealed class PictureGenerator : WinFormsDialogElementGenerator
  {
    [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
    public PictureGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    /// <summary>
    /// The picture box is wrapped in a GrowAndShrink panel, and the panel is what gets returned as
    /// the element. The panel therefore follows the picture box's size whenever UpdateSize changes
    /// it.
    /// </summary>
    protected override UpdateableLabeledElement<Control> CreateElement (TwoLayeredGUI.Graphics.BasicSettings basicSettings, DialogElement element, Control labelElement, LabeledElement<Control>[] childElements)
    {
      PictureElement picElement = (PictureElement)element;
      var picBox = new PictureBox { AutoSize = true };
      var panel = new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
      panel.Controls.Add (picBox);
      var updateManager = new UpdateManager (picElement, picBox);
      
      return new UpdateableLabeledElement<Control> (updateManager, panel, labelElement);
    }

    private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<PictureElement, PictureBox>
    {
      /// <summary>
      /// The bitmap is loaded before UpdateSize runs, because the width-only and height-only cases
      /// need the image's dimensions to keep its aspect ratio.
      /// </summary>
      public UpdateManager (PictureElement dialogElement, PictureBox control)
          : base (dialogElement, control)
      {
        // initialize image
        if (dialogElement.Bitmap != null) control.Image = WinFormsUtilities.LoadBitmap (dialogElement.Bitmap);

        // initialize size
        UpdateSize ();
        
        control.MouseMove += MouseMoved;
        control.MouseDown += MousePressed;
        control.MouseUp += MouseReleased;
      }

      /// <summary>
      /// Bitmap, PixelWidth and PixelHeight changes are handled here and return early. Any other
      /// notification falls through to the base implementation.
      /// </summary>
      protected override void ProcessUpdate (NotificationInfo info)
      {
        var changedInfo = info as PropertyChangedNotificationInfo;
        if (changedInfo != null)
        {
          switch (changedInfo.PropertyName)
          {
            case "Bitmap":
              // update image
              // dispose of old image
              if (Control.Image != null)
              {
                // The old image is detached from the control before it is disposed, so the control
                // never holds a disposed image. A null new value leaves the box with no image.
                var oldImage = Control.Image;
                Control.Image = null;
                oldImage.Dispose ();
              }
              var bitmapProvider = (TwoLayeredGUI.Graphics.IBitmapProvider)changedInfo.NewValue;
              if (bitmapProvider != null) Control.Image = WinFormsUtilities.LoadBitmap (bitmapProvider);

              // update size
              UpdateSize ();
              return;
            
            // A change to either dimension only re-runs the sizing logic. The loaded image is
            // kept.
            case "PixelWidth":
            case "PixelHeight":
              // update size
              UpdateSize ();
              return;
          }
        }

        base.ProcessUpdate (info);
      }

      /// <summary>
      /// Picks one of four modes from which dimensions are set. Both set: the image is stretched to
      /// exactly that size, so it may be distorted. Only one set: Zoom, and the other side is
      /// derived from the image's aspect ratio. Neither set: AutoSize, so the box takes the image's
      /// own size.
      /// </summary>
      private void UpdateSize ()
      {
        int? pixelWidth = DialogElement.PixelWidth;
        int? pixelHeight = DialogElement.PixelHeight;

        if (pixelWidth.HasValue)
        {
          if (pixelHeight.HasValue)
          {
            // width and height specified

            // stretch image to fill given area
            Control.SizeMode = PictureBoxSizeMode.StretchImage;

            // setting bounds to predefined value
            Control.Width = DialogElement.PixelWidth.Value;
            Control.Height = DialogElement.PixelHeight.Value;
          }
          else
          {
            // width specified

            // stretch image keeping the original ratio
            Control.SizeMode = PictureBoxSizeMode.Zoom;

            // setting bounds to predefined value
            Control.Width = DialogElement.PixelWidth.Value;
            // Example: with PixelWidth 200 and a 400x300 image, the height is 200 / 400 * 300 =
            // 150. Convert.ToInt32 rounds to the nearest integer, with halves going to even.
            // Without an image, or with zero width, the height becomes 0.
            if (Control.Image != null && Control.Image.Width > 0)
                Control.Height = Convert.ToInt32 ((double)DialogElement.PixelWidth.Value / Control.Image.Width * Control.Image.Height);
            else Control.Height = 0; // in this case, no height but not width available
          }
        }
        else if (pixelHeight.HasValue)
        {
          // height specified

          // stretch image keeping the original ratio
          Control.SizeMode = PictureBoxSizeMode.Zoom;

          // setting bounds to predefined value
          Control.Height = DialogElement.PixelHeight.Value;
          // Example: with PixelHeight 100 and a 400x300 image, the width is 100 / 300 * 400 =
          // 133.33, which becomes 133.
          if (Control.Image != null && Control.Image.Height > 0)
              Control.Width = Convert.ToInt32 ((double)DialogElement.PixelHeight.Value / Control.Image.Height * Control.Image.Width);
          else Control.Width = 0; // in this case, no width but not height available
        }
        else
        {
          // neither width nor heigth specified

          // make the image fit the available space
          // since it is in an auto-sizing container, the container will be resized according to the image size
          Control.SizeMode = PictureBoxSizeMode.AutoSize;
        }
      }

      /// <summary>
      /// Scales a point from the displayed size to the image's own pixel size, one axis at a time.
      /// Example: a 400x300 image shown at 200x150 maps the control point (50, 30) to (100, 60).
      /// </summary>
      private Point ControlToImage (Point pt)
      {
        // The area is computed in Int64, so multiplying two large int dimensions cannot overflow.
        // Point.Empty is returned when there is no image or the area is zero.
        if (Control.Image != null && Convert.ToInt64 (Control.Image.Width) * Control.Image.Height > 0)
        {
          return new Point (
              x: Convert.ToInt32 ((double)Control.Image.Width / Control.Width * pt.X),
              y: Convert.ToInt32 ((double)Control.Image.Height / Control.Height * pt.Y)
              );
        }
        else
        {
          // in this case, we cannot calculate
          return Point.Empty;
        }
      }

      /// <summary>
      /// Maps a button to 0 for left, 1 for right and 2 for middle. When several flags are set,
      /// left wins over right and right over middle. Any other button yields null, and no event is
      /// raised for it.
      /// </summary>
      private static int? MouseButtonToIndex (MouseButtons button)
      {
        if ((button & MouseButtons.Left) != 0) return 0;
        if ((button & MouseButtons.Right) != 0) return 1;
        if ((button & MouseButtons.Middle) != 0) return 2;
        return null;
      }

      /// <summary>
      /// Presses and releases differ only in the final flag passed to the event args: true here and
      /// false in MouseReleased.
      /// </summary>
      private void MousePressed (object sender, MouseEventArgs e)
      {
        if (e == null) throw new ArgumentNullException ("e");

        if (Control.Image != null && Convert.ToInt64 (Control.Image.Width) * Control.Image.Height > 0)
        {
          var button = MouseButtonToIndex (e.Button);
          if (button != null)
          {
            var pt = ControlToImage (e.Location);
            DialogElement.ExecutePointingDeviceButtonChanged (new PointingDeviceButtonEventArgs (pt.X, pt.Y, button.Value, true));
          }
        }
      }

      private void MouseReleased (object sender, MouseEventArgs e)
      {
        if (e == null) throw new ArgumentNullException ("e");

        if (Control.Image != null && Convert.ToInt64 (Control.Image.Width) * Control.Image.Height > 0)
        {
          var button = MouseButtonToIndex (e.Button);
          if (button != null)
          {
            var pt = ControlToImage (e.Location);
            DialogElement.ExecutePointingDeviceButtonChanged (new PointingDeviceButtonEventArgs (pt.X, pt.Y, button.Value, false));
          }
        }
      }

      /// <summary>
      /// Movement is reported for any button state, including no button pressed. It is still
      /// suppressed while there is no image or the image has zero area.
      /// </summary>
      private void MouseMoved (object sender, MouseEventArgs e)
      {
        if (e == null) throw new ArgumentNullException ("e");

        if (Control.Image != null && Convert.ToInt64 (Control.Image.Width) * Control.Image.Height > 0)
        {
          Point pt = ControlToImage (e.Location);
          DialogElement.ExecutePointingDeviceMoved (new PointingDeviceEventArgs (pt.X, pt.Y));
        }
      }
    }
  }
}
