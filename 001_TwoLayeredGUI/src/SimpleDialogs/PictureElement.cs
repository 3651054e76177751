/*
 * Picture element that holds optional pixel dimensions and a bitmap provider, sending each change
 * with its new value to update managers and PropertyChanged subscribers. It also turns pointer
 * input delivered from outside into events. ExecutePointingDeviceButtonChanged routes by press
 * state to the pressed or released event, and ExecutePointingDeviceMoved raises the moved event.
 * The event argument classes are immutable and serializable; they carry integer coordinates and,
 * for buttons, an index and a press state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.SimpleDialogs {
	public class PictureElement : DialogElement {
		/// <summary>
		/// Null leaves a size unspecified; no range checks apply, so zero or negative values are
		/// stored as given.
		/// </summary>
		private int? pixelWidth, pixelHeight;
		private IBitmapProvider bitmap;

		public int? PixelWidth {
			get {
				return pixelWidth;
			}
			set {
				// Lifted comparison: going from null to a number counts as a change, while null to
				// null does not.
				if(pixelWidth != value) {
					pixelWidth = value;
					OnPropertyChanged("PixelWidth", value);
				}
			}
		}

		public int? PixelHeight {
			get {
				return pixelHeight;
			}
			set {
				if(pixelHeight != value) {
					pixelHeight = value;
					OnPropertyChanged("PixelHeight", value);
				}
			}
		}

		public IBitmapProvider Bitmap {
			get {
				return bitmap;
			}
			set {
				// Interface references compare by identity, so assigning a different provider with
				// equal content still raises a change.
				if(bitmap != value) {
					bitmap = value;
					OnPropertyChanged("Bitmap", value);
				}
			}
		}

		public event EventHandler<PointingDeviceButtonEventArgs> PointingDeviceButtonPressed;

		protected virtual void OnPointingDeviceButtonPressed(PointingDeviceButtonEventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			// Copied locally so that a handler removed after the check cannot leave a null
			// delegate to call.
			EventHandler<PointingDeviceButtonEventArgs> e_ = PointingDeviceButtonPressed;
			if(e_ != null) {
				e_(this, e);
			}
		}

		public event EventHandler<PointingDeviceButtonEventArgs> PointingDeviceButtonReleased;

		protected virtual void OnPointingDeviceButtonReleased(PointingDeviceButtonEventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			EventHandler<PointingDeviceButtonEventArgs> e_ = PointingDeviceButtonReleased;
			if(e_ != null) {
				e_(this, e);
			}
		}

		public void ExecutePointingDeviceButtonChanged(PointingDeviceButtonEventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			// A press and its later release arrive as two separate calls; nothing here pairs them
			// up.
			if(e.IsPressed) {
				OnPointingDeviceButtonPressed(e);
			} else {
				OnPointingDeviceButtonReleased(e);
			}
		}

		public event EventHandler<PointingDeviceEventArgs> PointingDeviceMoved;

		protected virtual void OnPointingDeviceMoved(PointingDeviceEventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			EventHandler<PointingDeviceEventArgs> e_ = PointingDeviceMoved;
			if(e_ != null) {
				e_(this, e);
			}
		}

		public void ExecutePointingDeviceMoved(PointingDeviceEventArgs e) {
			// Null is rejected inside OnPointingDeviceMoved rather than here.
			OnPointingDeviceMoved(e);
		}
	}

	/// <remarks>
	/// This class is immutable and thus thread-safe.
	/// </remarks>
	[Serializable]
	public class PointingDeviceEventArgs : EventArgs {
		/// <summary>
		/// Fixed at construction, with no bounds enforced, so coordinates may be negative.
		/// </summary>
		private readonly int x, y;

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "As this is a horizontal coordinate, x is a meaningful name.")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y", Justification = "As this is a vertical coordinate, y is a meaningful name.")]
		public PointingDeviceEventArgs(int x, int y) {
			this.x = x;
			this.y = y;
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X", Justification = "As this is a horizontal coordinate, X is a meaningful name.")]
		public int X {
			get {
				return x;
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y", Justification = "As this is a vertical coordinate, Y is a meaningful name.")]
		public int Y {
			get {
				return y;
			}
		}
	}

	[Serializable]
	public class PointingDeviceButtonEventArgs : PointingDeviceEventArgs {
		/// <summary>
		/// Taken as given; no range is enforced on the button index.
		/// </summary>
		private readonly int buttonIndex;
		private readonly bool isPressed;

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "As this is a horizontal coordinate, x is a meaningful name.")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y", Justification = "As this is a vertical coordinate, y is a meaningful name.")]
		public PointingDeviceButtonEventArgs(int x, int y, int buttonIndex, bool isPressed)
			: base(x, y) {
			this.buttonIndex = buttonIndex;
			this.isPressed = isPressed;
		}

		public int ButtonIndex {
			get {
				return buttonIndex;
			}
		}

		public bool IsPressed {
			get {
				return isPressed;
			}
		}
	}
}
