using System;
using Gtk;
using TwoLayeredGUI.Graphics;
using System.Collections.Generic;
using Cairo;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// Extension helpers that adapt the toolkit-neutral types (AccessString, BasicSettings,
	/// IBitmapProvider, ButtonDef) to Gtk# widgets, colours and text metrics.
	/// </summary>
	public static class GtkUtilities
	{
		/// <summary>
		/// Used in IGUIProvider implementations to get string representation of AccessString.
		/// </summary>
		/// <param name="text">The string/mnemonic pair.</param>
		/// <returns>Accelerated/Mnemonized label text.</returns>
		public static string GetAccessString(this AccessString text)
		{
			if (text == null) throw new ArgumentNullException("text");
			// Gtk marks the mnemonic with an underscore placed before the character, so "_" goes
			// in at MnemonicIndex; for "Open" with index 0 the result is "_Open".
			return text.HasMnemonic? text.Text.Insert(text.MnemonicIndex, "_"): text.Text;
		}
		/// <summary>
		/// Destroys and disposes the widget.
		/// </summary>
		[CLSCompliant(false)]
		public static void DisposeWidget(this Widget widget)
		{
			if (widget == null) throw new ArgumentNullException("widget");
			// Destroy removes the widget from the Gtk side first, and Dispose then frees the
			// managed wrapper, so this order is kept.
			widget.Destroy();
			widget.Dispose();
		}
		/// <summary>
		/// Returns a response ID to be used for a corresponding DefaultButtonKind:
		/// Cancel: ResponseType.Cancel,
		/// Close: ResponseType.Close,
		/// Ok: ResponseType.Ok,
		/// Yes: ResponseType.Yes,
		/// No: ResponseType.No.
		/// </summary>
		[CLSCompliant(false)]
		public static ResponseType ButtonKindToResponseType(DefaultButtonKind kind)
		{
			switch (kind) {
				case DefaultButtonKind.Ok: return ResponseType.Ok;
				case DefaultButtonKind.Cancel: return ResponseType.Cancel;
				case DefaultButtonKind.Close: return ResponseType.Close;
				case DefaultButtonKind.Apply: return ResponseType.Apply;
				case DefaultButtonKind.Help: return ResponseType.Help;
				// Abort has no matching Gtk response, so it maps to Cancel and cannot be told
				// apart from Cancel in the response.
				case DefaultButtonKind.Abort: return ResponseType.Cancel;
				case DefaultButtonKind.Yes: return ResponseType.Yes;
				case DefaultButtonKind.No: return ResponseType.No;
				// Save and Discard reuse Accept and Reject because Gtk defines no response IDs
				// named after them.
				case DefaultButtonKind.Save: return ResponseType.Accept;
				case DefaultButtonKind.Discard: return ResponseType.Reject;
				default: throw new ArgumentOutOfRangeException("kind");
			}
		}
		/// <summary>
		/// Returns an array of ButtonDef instances corresponding to a selected Gtk.ButtonsType value.
		/// </summary>
		[CLSCompliant(false)]
		public static ButtonDef[] ButtonsTypeToButtonDefs(ButtonsType buttons)
		{
			switch (buttons) {
				// None gives an empty array rather than null, so callers can enumerate the result
				// without a check.
				case ButtonsType.None: return new ButtonDef[0];
				case ButtonsType.Ok: return new ButtonDef[]{ButtonDef.OkButton};
				case ButtonsType.Close: return new ButtonDef[]{ButtonDef.CloseButton};
				case ButtonsType.Cancel: return new ButtonDef[]{ButtonDef.CancelButton};
				case ButtonsType.YesNo: return new ButtonDef[]{ButtonDef.YesButton, ButtonDef.NoButton};
				case ButtonsType.OkCancel: return new ButtonDef[]{ButtonDef.OkButton, ButtonDef.CancelButton};
				default: throw new ArgumentOutOfRangeException("buttons");
			}
		}
		/// <summary>
		/// Converts a Gtk.MessageType value into a predefined MessageBoxSettings instance used to display a message box or input box.
		/// </summary>
		[CLSCompliant(false)]
		public static MessageBoxSettings MessageTypeToSettings(MessageType messageType)
		{
			switch (messageType) {
				case MessageType.Info: return MessageBoxSettings.Information;
				case MessageType.Warning: return MessageBoxSettings.Warning;
				case MessageType.Question: return MessageBoxSettings.Confirmation;
				case MessageType.Error: return MessageBoxSettings.Error;
				// Other gets a fresh instance with no buttons instead of a shared predefined one.
				case MessageType.Other: return new MessageBoxSettings(new ButtonDef[0]);
				default: throw new ArgumentOutOfRangeException("messageType");
			}
		}
		/// <summary>
		/// Returns the closest containing Window of a widget.
		/// </summary>
		[CLSCompliant(false)]
		public static Window FindWindow(this Widget widget)
		{
			if (widget == null) throw new ArgumentNullException("widget");
			// The search starts with the widget itself, so a Window passed in is returned
			// unchanged; it returns null when no ancestor is a Window.
			for (Widget currentWidget = widget; currentWidget != null; currentWidget = currentWidget.Parent) {
				Window window = currentWidget as Window;
				if (window != null) return window;
			}
			return null;
		}
		/// <summary>
		/// Enumerates all Gtk.Widget instances that exist as the direct children of a widget.
		/// </summary>
		[CLSCompliant(false)]
		public static IEnumerable<Widget> AllTypedChildren(this Widget parent)
		{
			return parent.AllTypedChildren(false);
		}
		/// <summary>
		/// Enumerates all Gtk.Widget instances that exist as the direct children of a widget and possibly recursively.
		/// </summary>
		/// <param name="recursive">Whether the children should be searched recursively as Gtk.Container instances are found.</param>
		[CLSCompliant(false)]
		public static IEnumerable<Widget> AllTypedChildren(this Widget parent, bool recursive)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			// A widget that is not a Container yields nothing, and it throws no error.
			var container = parent as Container;
			if (container != null) {
				foreach (var chi in container.AllChildren) {
					var childWidget = chi as Widget;
					// AllChildren can hold objects that are not widgets; they are skipped.
					if (childWidget == null) continue;
					yield return childWidget;
					// The search goes depth first, so each child comes just before its own
					// descendants.
					if (!recursive) continue;
					foreach (var item in childWidget.AllTypedChildren(true))
						yield return item;
				}
			}
		}
		/// <summary>
		/// Adds a new page to a Gtk.Notebook, identified by its access string.
		/// </summary>
		/// <param name="title">The string with the mnemonic that represents this page in GtkNotebook UI.</param>
		[CLSCompliant(false)]
		public static void AppendPageWithTitle(this Notebook notebook, Widget tab, AccessString title)
		{
			if (title == null) throw new ArgumentNullException("title");
			notebook.AppendPageWithTitle(tab, title.GetAccessString());
		}
		/// <summary>
		/// Adds a new page to a Gtk.Notebook, identified by its access string.
		/// </summary>
		/// <param name="title">The string with the mnemonic that represents this page in GtkNotebook UI.</param>
		[CLSCompliant(false)]
		public static void AppendPageWithTitle(this Notebook notebook, Widget tab, string title)
		{
			if (notebook == null) throw new ArgumentNullException("notebook");
			if (title == null) throw new ArgumentNullException("title");
			if (tab == null) throw new ArgumentNullException("tab");
			// TextWithMnemonic makes the underscore inserted by GetAccessString act as the tab's
			// access key.
			notebook.AppendPage(tab, new Label{TextWithMnemonic = title});
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xOptions and yOptions parameters set to AllAttachOptions,
		/// xPadding and yPadding set to 0 and two margin parameters calculated from the column and row parameters.
		/// </summary>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row)
		{
			AttachInCell(parent, child, column, row, 0);
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xOptions and yOptions parameters set to AllAttachOptions,
		/// xPadding and yPadding set to 'padding' and two margin parameters calculated from the column and row parameters.
		/// </summary>
		/// <param name="padding">The padding in pixels for both axes.</param>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row, uint padding)
		{
			AttachInCell(parent, child, column, row, padding, padding);
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xOptions and yOptions parameters set to AllAttachOptions,
		/// xPadding and yPadding set to respective parameters and two margin parameters calculated from the column and row parameters.
		/// </summary>
		/// <param name="xPadding">The padding in pixels for the horizontal axis.</param>
		/// <param name="yPadding">The padding in pixels for the vertical axis.</param>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row, uint xPadding, uint yPadding)
		{
			AttachInCell(parent, child, column, row, AllAttachOptions, AllAttachOptions, xPadding, yPadding);
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xPadding and yPadding parameters set to 'padding' and two margin parameters calculated from the column and row parameters.
		/// </summary>
		/// <param name="xOptions">The x options used to build the table.</param>
		/// <param name="yOptions">The y options used to build the table.</param>
		/// <param name="padding">The padding in pixels for both axes.</param>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row, AttachOptions xOptions, AttachOptions yOptions, uint padding)
		{
			AttachInCell(parent, child, column, row, xOptions, yOptions, padding, padding);
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xPadding and yPadding parameters set to 0 and two margin parameters calculated from the column and row parameters.
		/// </summary>
		/// <param name="xOptions">The x options used to build the table.</param>
		/// <param name="yOptions">The y options used to build the table.</param>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row, AttachOptions xOptions, AttachOptions yOptions)
		{
			AttachInCell(parent, child, column, row, xOptions, yOptions, 0);
		}
		/// <summary>
		/// This method calls Gtk.Table.Attach() with xPadding and yPadding parameters set to 'padding' and two margin parameters calculated from the column and row parameters.
		/// </summary>
		/// <param name="xOptions">The x options used to build the table.</param>
		/// <param name="yOptions">The y options used to build the table.</param>
		/// <param name="xPadding">The padding in pixels for the horizontal axis.</param>
		/// <param name="yPadding">The padding in pixels for the vertical axis.</param>
		[CLSCompliant(false)]
		public static void AttachInCell(this Table parent, Widget child, uint column, uint row, AttachOptions xOptions, AttachOptions yOptions, uint xPadding, uint yPadding)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			if (child == null) throw new ArgumentNullException("child");
			// The child fills exactly one cell; column 2, row 1 attaches from 2 to 3 and from 1 to
			// 2.
			parent.Attach(child, column, column + 1, row, row + 1, xOptions, yOptions, xPadding, yPadding);
		}
		/// <summary>
		/// Sets the four padding values of the Gtk.Alignment to one value.
		/// </summary>
		[CLSCompliant(false)]
		public static void SetUniformPadding(this Alignment alignment, uint padding)
		{
			alignment.SetUniformPadding(padding, padding);
		}
		/// <summary>
		/// Sets the four padding values of the Gtk.Alignment to two values.
		/// </summary>
		/// <param name="hPadding">The padding for left and right.</param>
		/// <param name="vPadding">The padding for top and bottom.</param>
		[CLSCompliant(false)]
		public static void SetUniformPadding(this Alignment alignment, uint hPadding, uint vPadding)
		{
			if (alignment == null) throw new ArgumentNullException("alignment");
			alignment.LeftPadding = alignment.RightPadding = hPadding;
			alignment.TopPadding = alignment.BottomPadding = vPadding;
		}
		/// <summary>
		/// Assigns the contents of this widget to Gtk.Alignment.Child and gives it uniform padding.
		/// </summary>
		[CLSCompliant(false)]
		public static Widget WithPadding(this Widget widget, uint uniformPadding)
		{
			return widget.WithPadding(uniformPadding, uniformPadding);
		}
		/// <summary>
		/// Assigns the contents of this widget to Gtk.Alignment.Child and gives it uniform padding per axis.
		/// </summary>
		/// <param name="hPadding">The horizontal padding (assigned to both left and right side).</param>
		/// <param name="vPadding">The vertical padding (assigned to both top and bottom side).</param>
		[CLSCompliant(false)]
		public static Widget WithPadding(this Widget widget, uint hPadding, uint vPadding)
		{
			// The order is swapped on purpose: the four-value overload takes top, bottom, left,
			// right, so vertical comes first.
			return widget.WithPadding(vPadding, vPadding, hPadding, hPadding);
		}
		/// <summary>
		/// Assigns the contents of this widget to Gtk.Alignment.Child and gives it individual padding values.
		/// </summary>
		[CLSCompliant(false)]
		public static Widget WithPadding(this Widget widget, uint top, uint bottom, uint left, uint right)
		{
			if (widget == null) throw new ArgumentNullException("widget");
			// Alignment(0, 0, 1, 1) lets the child fill all the space inside the padding instead
			// of keeping its own requested size.
			return new Alignment(0, 0, 1, 1) {
				LeftPadding = left,
				TopPadding = top,
				RightPadding = right,
				BottomPadding = bottom,
				Child = widget
			};
		}
		/// <summary>
		/// Assigns the contents of this widget to Gtk.Alignment.Child and gives it an appropriate padding according to basicSettings.AdjustedLabelSpacing.
		/// </summary>
		[CLSCompliant(false)]
		public static Widget WithLabelSpacing(this BasicSettings basicSettings, Widget widget)
		{
			if (basicSettings == null) throw new ArgumentNullException("basicSettings");
			if (widget == null) throw new ArgumentNullException("widget");
			// The spacing goes only on the right, which separates a label from the control that
			// follows it. Convert throws if the adjusted value is negative or too large for a
			// uint.
			uint labelSpacing = Convert.ToUInt32(basicSettings.AdjustedLabelSpacing);
			return new Alignment(0, 0, 1, 1) {
				RightPadding = labelSpacing,
				Child = widget
			};
		}
		/// <summary>
		/// Ensures that the window is closed in a standard way, as a requirement for a modal dialog.
		/// </summary>
		[CLSCompliant(false)]
		public static void Close(this Window window)
		{
			if (window == null) throw new ArgumentNullException("window");
			// A synthetic delete event lets DeleteEvent handlers and a modal dialog's run loop
			// respond the same way as a title-bar close; the window is hidden only if no handler
			// reports the event as handled.
			if (!window.ProcessEvent(Gdk.EventHelper.New(Gdk.EventType.Delete)))
				window.Hide();
		}
		private static BasicSettings defaultBasicSettings;
		/// <summary>
		/// The default TwoLayeredGUI.Graphics.BasicSettings instance with additional values provided for Gtk#.
		/// </summary>
		public static BasicSettings DefaultBasicSettings {
			get {
				// Built lazily on first access, so the default screen must exist by then; the
				// screen size is read only once, and later screen changes are not picked up. The
				// limits are two thirds of the screen, so a 1920x1080 screen gives 1280x720.
				return defaultBasicSettings ?? (defaultBasicSettings = new BasicSettings{
					LineHeight = 10,
					MaxWindowWidth = Gdk.Screen.Default.Width * 2 / 3,
					MaxWindowHeight = Gdk.Screen.Default.Height * 2 / 3
				});
			}
		}
		/// <summary>
		/// Retrieves the height of a line of text in the widget using the specified font, including both ascent and descent.
		/// </summary>
		[CLSCompliant(false)]
		public static int GetTextHeight(this Widget widget, Pango.FontDescription font)
		{
			if (widget == null) throw new ArgumentNullException("widget");
			if (font == null) throw new ArgumentNullException("font");
			var context = widget.PangoContext;
			if (context == null)
				throw new ArgumentException("The widget does not have a Pango context.");
			// The font metrics are in Pango units, so the sum is converted to pixels, and the
			// metrics object is disposed once the sum is read.
			using (var metrics = context.GetMetrics(font, null))
				return Convert.ToInt32((metrics.Ascent + metrics.Descent) / Pango.Scale.PangoScale);
		}
		/// <summary>
		/// All Gtk.AttachOptions values OR-ed into one.
		/// </summary>
		[CLSCompliant(false)]
		public static readonly AttachOptions AllAttachOptions = AttachOptions.Expand | AttachOptions.Fill | AttachOptions.Shrink;
		/// <summary>
		/// Obtains the minimum button size as a Gtk.Requisition.
		/// </summary>
		[CLSCompliant(false)]
		public static Requisition GetMinimumButtonSize(this BasicSettings basicSettings)
		{
			if (basicSettings == null) throw new ArgumentNullException("basicSettings");
			return new Requisition {
				Width = Convert.ToInt32(basicSettings.AdjustedMinButtonWidth),
				Height = Convert.ToInt32(basicSettings.AdjustedMinButtonHeight)
			};
		}
		/// <summary>
		/// Generates a Gtk.Image instance from a bitmap provider.
		/// </summary>
		[CLSCompliant(false)]
		public static Image LoadImage(this IBitmapProvider source)
		{
			if (source == null) throw new ArgumentNullException("source");
			using (var stream = source.GetPngStream()) {
				// The pixbuf decodes the whole stream here, so the stream can be closed when the
				// using block ends.
				Gdk.Pixbuf bmp = new Gdk.Pixbuf(stream);
				var result = new Image(bmp);
				// The image does not own the pixbuf, so it is released when the image is
				// destroyed.
				result.DestroyEvent += delegate {bmp.Dispose();};
				return result;
			}
		}
		/// <summary>
		/// Generates a Gdk.Pixbuf instance from a bitmap provider.
		/// </summary>
		[CLSCompliant(false)]
		public static Gdk.Pixbuf LoadPixbuf(this IBitmapProvider source)
		{
			if (source == null) throw new ArgumentNullException("source");
			using (var stream = source.GetPngStream())
				return new Gdk.Pixbuf(stream);
		}
		/// <summary>
		/// Converts a Cairo.Color instance to a Gdk.Color instance.
		/// </summary>
		[CLSCompliant(false)]
		public static Gdk.Color ToGdkColor(this Cairo.Color cl)
		{
			// Cairo components run from 0 to 1, and this scales them to bytes; 0.5 gives 127.5,
			// which rounds to 128. Components outside 0 to 1 make Convert throw, and alpha is
			// dropped.
			return new Gdk.Color(Convert.ToByte(cl.R * 255), Convert.ToByte(cl.G * 255), Convert.ToByte(cl.B * 255));
		}
		/// <summary>
		/// Converts a Gdk.Color instance to a Cairo.Color instance.
		/// </summary>
		[CLSCompliant(false)]
		public static Cairo.Color ToCairoColor(this Gdk.Color cl)
		{
			// Gdk stores 16-bit components, so 65535 maps to 1.0; alpha is set to Cairo's default.
			return new Cairo.Color(cl.Red / 65535d, cl.Green / 65535d, cl.Blue / 65535d);
		}
	}
}
