using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WinForms
{
	/// <summary>
	/// Provides utility methods for the WinForms.
	/// </summary>
	public static class WinFormsUtilities
	{
		/// <summary>
		/// Returns all controls recursively contained in a control.
		/// </summary>
		/// <param name="parent">
		/// The control whose children to return.
		/// </param>
		/// <returns>
		/// An <see cref="IEnumerable{T}"/> of <see cref="Control"/>
		/// containing all the children of <paramref name="parent"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="parent"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// The returned sequence is generated breadth-first.
		/// The method uses a queue internally to generate the sequence.
		/// </remarks>
		public static IEnumerable<Control> GetAllChildren(this Control parent)
		{
			// This check runs only when enumeration starts, because the method is an iterator, not
			// when it is called.
			if (parent == null)
				throw new ArgumentNullException("parent");

			var next = new Queue<Control>();
			next.Enqueue(parent);

			while (next.Count > 0)
			{
				Control ctl = next.Dequeue();

				// Each child is yielded before its own children are queued, so all direct children
				// of a control come out before any grandchildren. The parent itself is never
				// yielded, and a control with no children gives an empty sequence.
				foreach (Control child in ctl.Controls)
				{
					yield return child;
					next.Enqueue(child);
				}
			}
		}

		/// <summary>
		/// Generates an access string from a localizable <see cref="AccessString"/> value.
		/// </summary>
		/// <param name="text">
		/// The <see cref="AccessString"/> value.
		/// </param>
		/// <returns>
		/// The access string.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="text"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// An access string is a .Net text string where a single ampersand marks the following character as the mnemonic.
		/// </remarks>
		public static string GetAccessString(this AccessString text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// The ampersand goes in front of the character at MnemonicIndex; for example, "Save"
			// with index 0 becomes "&Save".
			if (text.HasMnemonic)
				return text.Text.Insert(text.MnemonicIndex, "&");
 			else
				return text.Text;
		}

		/// <summary>
		/// Tells whether a control is alive, i.e. is not disposed or disposing.
		/// </summary>
		/// <param name="control">
		/// The <see cref="Control"/> to test.
		/// </param>
		/// <returns>
		/// <c>true</c> if <paramref name="control"/> is not <c>null</c>
		/// and is not disposed or disposing; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="control"/> is <c>null</c>.
		/// </exception>
		public static bool IsAlive(this Control control)
		{
			if (control == null)
				throw new ArgumentNullException("control");

			return !control.Disposing && !control.IsDisposed;
		}

		/// <summary>
		/// Converts a <see cref="DefaultButtonKind"/> value to a
		/// corresponding <see cref="DialogResult"/> value.
		/// </summary>
		/// <param name="kind">
		/// The button kind to convert.
		/// Must be a defined value of <see cref="DefaultButtonKind"/>
		/// and not the value <see cref="DefaultButtonKind.None"/> in particular.
		/// </param>
		/// <returns>
		/// The corresponding <see cref="DialogResult"/> value:
		/// <see cref="DialogResult.OK"/> for <see cref="DefaultButtonKind.Ok"/>
		/// and <see cref="DefaultButtonKind.Close"/>,
		/// <see cref="DialogResult.Cancel"/> for <see cref="DefaultButtonKind.Cancel"/>,
		/// <see cref="DialogResult.Abort"/> for <see cref="DefaultButtonKind.Abort"/>,
		/// <see cref="DialogResult.Retry"/> for <see cref="DefaultButtonKind.Retry"/>,
		/// <see cref="DialogResult.Ignore"/> for <see cref="DefaultButtonKind.Ignore"/>,
		/// <see cref="DialogResult.Yes"/> for <see cref="DefaultButtonKind.Yes"/>,
		/// and <see cref="DialogResult.No"/> for <see cref="DefaultButtonKind.No"/>.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="kind"/> is <see cref="DefaultButtonKind.None"/>
		/// or an undefined value.
		/// </exception>
		public static DialogResult ButtonKindToDialogResult(DefaultButtonKind kind)
		{
			switch (kind)
			{
				case DefaultButtonKind.Ok:
				// Close and OK both map to DialogResult.OK, so a caller cannot tell them apart
				// from the result.
				case DefaultButtonKind.Close:
					return DialogResult.OK;

				case DefaultButtonKind.Cancel:
					return DialogResult.Cancel;

				case DefaultButtonKind.Abort:
					return DialogResult.Abort;

				case DefaultButtonKind.Retry:
					return DialogResult.Retry;

				case DefaultButtonKind.Ignore:
					return DialogResult.Ignore;

				case DefaultButtonKind.Yes:
					return DialogResult.Yes;

				case DefaultButtonKind.No:
					return DialogResult.No;

				default:
					throw new ArgumentOutOfRangeException("kind");
			}
		}

		/// <summary>
		/// Converts a <see cref="MessageBoxButtons"/> value to an array
		/// of button definitions.
		/// </summary>
		/// <param name="buttons">
		/// The <see cref="MessageBoxButtons"/> values to convert.
		/// This must be a defined value of <see cref="MessageBoxButtons"/>.
		/// </param>
		/// <returns>
		/// The corresponding button definitions as an array, ordered appropriately.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="buttons"/> is not a defined value.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Same reasoning as in System.Windows.Forms namespace.")]
		public static ButtonDef[] MessageBoxButtonsToButtonDefs(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
			case MessageBoxButtons.OK:
				// A single OK button is given as a Close button rather than an OK button, which
				// matches a plain message box with one dismiss button.
				return new[] { ButtonDef.CloseButton, };

			case MessageBoxButtons.OKCancel:
				// Array order is the order in which the buttons are defined, and
				// MessageBoxDefaultButtonToIndex indexes into it.
				return new[] { ButtonDef.OkButton, ButtonDef.CancelButton, };

			case MessageBoxButtons.AbortRetryIgnore:
				return new[] { ButtonDef.AbortButton, ButtonDef.RetryButton, ButtonDef.IgnoreButton, };

			case MessageBoxButtons.YesNo:
				return new[] { ButtonDef.YesButton, ButtonDef.NoButton, };

			case MessageBoxButtons.YesNoCancel:
				return new[] { ButtonDef.YesButton, ButtonDef.NoButton, ButtonDef.CancelButton, };

			case MessageBoxButtons.RetryCancel:
				return new[] { ButtonDef.RetryButton, ButtonDef.CancelButton, };

			default:
				throw new ArgumentOutOfRangeException("buttons");
			}
		}

		/// <summary>
		/// Converts from a <see cref="MessageBoxIcon"/> to an equivalent <see cref="MessageBoxSettings"/>.
		/// </summary>
		/// <param name="icon">
		/// The <see cref="MessageBoxIcon"/> to convert.
		/// This must be a defined value of <see cref="MessageBoxIcon"/>.
		/// </param>
		/// <returns>
		/// <paramref name="icon"/> converted to an equivalent <see cref="MessageBoxSettings"/> value.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="icon"/> is not a defined value.
		/// </exception>
		/// <remarks>
		/// <see cref="MessageBoxIcon.Asterisk"/>, <see cref="MessageBoxIcon.None"/>,
		/// <see cref="MessageBoxIcon.Exclamation"/>, <see cref="MessageBoxIcon.Hand"/>, and
		/// <see cref="MessageBoxIcon.Question"/> are converted to
		/// <see cref="MessageBoxSettings.Information"/>, a new settings instance without buttons,
		/// <see cref="MessageBoxSettings.Warning"/>, <see cref="MessageBoxSettings.Error"/>, and
		/// <see cref="MessageBoxSettings.Confirmation"/>, respectively.
		/// Note, however, that no clone is made, thus any modifications affect the global values!
		/// </remarks>
		public static MessageBoxSettings MessageBoxIconToSettings(MessageBoxIcon icon)
		{
			switch (icon)
			{
			case MessageBoxIcon.None:
				// Only None gets a fresh instance, here with an empty button array. The other
				// cases return shared static settings.
				return new MessageBoxSettings(new ButtonDef[0]);

			case MessageBoxIcon.Hand:
				return MessageBoxSettings.Error;

			case MessageBoxIcon.Question:
				return MessageBoxSettings.Confirmation;

			case MessageBoxIcon.Exclamation:
				return MessageBoxSettings.Warning;

			case MessageBoxIcon.Asterisk:
				return MessageBoxSettings.Information;

			default:
				throw new ArgumentOutOfRangeException("icon");
			}
		}

		/// <summary>
		/// Converts from a <see cref="MessageBoxDefaultButton"/> value to an index.
		/// </summary>
		/// <param name="btn">
		/// The <see cref="MessageBoxDefaultButton"/> value to convert.
		/// </param>
		/// <returns>
		/// An integral value corresponding to the <see cref="MessageBoxDefaultButton"/> value.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="btn"/> is not <see cref="MessageBoxDefaultButton.Button1"/>,
		/// <see cref="MessageBoxDefaultButton.Button2"/>, or <see cref="MessageBoxDefaultButton.Button3"/>.
		/// </exception>
		/// <remarks>
		/// <see cref="MessageBoxDefaultButton.Button1"/>, <see cref="MessageBoxDefaultButton.Button2"/>, and
		/// <see cref="MessageBoxDefaultButton.Button3"/> are converted to 0, 1, and 2, respectively.
		/// </remarks>
		public static int MessageBoxDefaultButtonToIndex(MessageBoxDefaultButton btn)
		{
			// The index is zero-based so it can be used directly on the array from
			// MessageBoxButtonsToButtonDefs.
			switch (btn)
			{
			case MessageBoxDefaultButton.Button1:
				return 0;

			case MessageBoxDefaultButton.Button2:
				return 1;

			case MessageBoxDefaultButton.Button3:
				return 2;

			default:
				throw new ArgumentOutOfRangeException("btn");
			}
		}

		/// <summary>
		/// Sets the number of columns and rows of a <see cref="TableLayoutPanel"/>,
		/// allowing for custom <see cref="ColumnStyle"/> and <see cref="RowStyle"/> factories.
		/// </summary>
		/// <param name="ctl">
		/// The <see cref="TableLayoutPanel"/> to set the table size of.
		/// </param>
		/// <param name="columnCount">
		/// The number of columns.
		/// </param>
		/// <param name="rowCount">
		/// The number of rows.
		/// </param>
		/// <param name="columnStyleFactory">
		/// The factory function for new column styles.
		/// </param>
		/// <param name="rowStyleFactory">
		/// The factory function for new row styles.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="ctl"/>, <paramref name="columnStyleFactory"/>, or
		/// <paramref name="rowStyleFactory"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Either <paramref name="columnCount"/> or <paramref name="rowCount"/> is below 1.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Invoking <paramref name="columnStyleFactory"/> or <paramref name="rowStyleFactory"/>
		/// returned <c>null</c>.
		/// </exception>
		public static void SetTableSize(
			this TableLayoutPanel ctl,
			int columnCount, int rowCount,
			Func<ColumnStyle> columnStyleFactory,
			Func<RowStyle> rowStyleFactory
			)
		{
			if (ctl == null)
				throw new ArgumentNullException("ctl");
			if (columnCount < 1)
				throw new ArgumentOutOfRangeException("columnCount", "There must be at least one column.");
			if (rowCount < 1)
				throw new ArgumentOutOfRangeException("rowCount", "There must be at least one row.");

			// The counts must be set before the styles are synchronized, because
			// UpdateColumnAndRowStyles sizes the style collections to ColumnCount and RowCount.
			ctl.ColumnCount = columnCount;
			ctl.RowCount = rowCount;

			UpdateColumnAndRowStyles(ctl, columnStyleFactory, rowStyleFactory);
		}

		/// <summary>
		/// Sets the number of columns and rows of a <see cref="TableLayoutPanel"/>
		/// using a default factories.
		/// </summary>
		/// <param name="ctl">
		/// The <see cref="TableLayoutPanel"/> to set the table size of.
		/// </param>
		/// <param name="columnCount">
		/// The number of columns.
		/// </param>
		/// <param name="rowCount">
		/// The number of rows.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="ctl"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Either <paramref name="columnCount"/> or <paramref name="rowCount"/> is below 1.
		/// </exception>
		/// <remarks>
		/// This is equivalent to <c>ctl.SetTableSize(columnCount, rowCount, () => new ColumnStyle(SizeType.AutoSize), () => new RowStyle(SizeType.AutoSize))</c>.
		/// The default factories always return new instances.
		/// </remarks>
		public static void SetTableSize(this TableLayoutPanel ctl, int columnCount, int rowCount)
		{
			SetTableSize(ctl,
				columnCount, rowCount,
				() => new ColumnStyle(SizeType.AutoSize),
				() => new RowStyle(SizeType.AutoSize)
			);
		}

		/// <summary>
		/// Ensures that the number of <see cref="ColumnStyle"/> and <see cref="RowStyle"/> entries in a <see cref="TableLayoutPanel"/>
		/// is equal to the number of columns and rows for the table layout panel, respectively.
		/// Implementation can optionally be customized by specifying factory methods for new column and row styles.
		/// </summary>
		/// <param name="ctl">
		/// The <see cref="TableLayoutPanel"/> to update the styles of.
		/// </param>
		/// <param name="columnStyleFactory">
		/// The factory function for new column styles.
		/// </param>
		/// <param name="rowStyleFactory">
		/// The factory function for new row styles.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="ctl"/>, <paramref name="columnStyleFactory"/>, or <paramref name="rowStyleFactory"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Invoking <paramref name="columnStyleFactory"/> or <paramref name="rowStyleFactory"/>
		/// returned <c>null</c>.
		/// </exception>
		public static void UpdateColumnAndRowStyles(this TableLayoutPanel ctl, Func<ColumnStyle> columnStyleFactory, Func<RowStyle> rowStyleFactory)
		{
			if (ctl == null)
				throw new ArgumentNullException("ctl");

			if (columnStyleFactory == null)
				throw new ArgumentNullException("columnStyleFactory");
			if (rowStyleFactory == null)
				throw new ArgumentNullException("rowStyleFactory");

			// Surplus styles are removed from the end, so the styles of the columns that remain
			// keep their settings.
			while (ctl.ColumnStyles.Count > ctl.ColumnCount)
				ctl.ColumnStyles.RemoveAt(ctl.ColumnStyles.Count - 1);

			// The factory is called once per missing column. If it returns null partway through,
			// the styles added so far stay in place.
			while (ctl.ColumnStyles.Count < ctl.ColumnCount)
			{
				var newStyle = columnStyleFactory();
				if (newStyle != null)
					ctl.ColumnStyles.Add(newStyle);
				else
					throw new ArgumentException("columnStyleFactory returned null.");
			}

			// Rows follow the same rules as columns: trim from the end, then append new styles
			// from the factory.
			while (ctl.RowStyles.Count > ctl.RowCount)
				ctl.RowStyles.RemoveAt(ctl.RowStyles.Count - 1);

			while (ctl.RowStyles.Count < ctl.RowCount)
			{
				var newStyle = rowStyleFactory();
				if (newStyle != null)
					ctl.RowStyles.Add(newStyle);
				else
					throw new ArgumentException("rowStyleFactory returned null.");
			}
		}

		/// <summary>
		/// Ensures that the number of <see cref="ColumnStyle"/> and <see cref="RowStyle"/> entries in a <see cref="TableLayoutPanel"/>
		/// is equal to the number of columns and rows for the table layout panel, respectively.
		/// </summary>
		/// <param name="ctl">
		/// The <see cref="TableLayoutPanel"/> to update the styles of.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="ctl"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// This is equivalent to <c>ctl.UpdateColumnAndRowStyles(() => new ColumnStyle(SizeType.AutoSize), () => new RowStyle(SizeType.AutoSize))</c>.
		/// </remarks>
		public static void UpdateColumnAndRowStyles(this TableLayoutPanel ctl)
		{
			UpdateColumnAndRowStyles(ctl,
				() => new ColumnStyle(SizeType.AutoSize),
				() => new RowStyle(SizeType.AutoSize)
			);
		}

		/// <summary>
		/// Sets the size type and width for a <see cref="ColumnStyle"/>.
		/// </summary>
		/// <param name="style">
		/// The <see cref="ColumnStyle"/> to modify.
		/// </param>
		/// <param name="sizeType">
		/// The size type to assign to the style.
		/// This must a defined value of <see cref="SizeType"/>.
		/// </param>
		/// <param name="width">
		/// The width to assign to the style.
		/// The value must not be less than zero and does not apply
		/// to <see cref="SizeType.AutoSize"/> or <see cref="SizeType.Percent"/>.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="style"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="sizeType"/> is not a defined value or
		/// <paramref name="width"/> is less than zero.
		/// </exception>
		public static void SetColumnStyle(this ColumnStyle style, SizeType sizeType, float width = 0)
		{
			if (style == null)
				throw new ArgumentNullException("style");

			style.SizeType = sizeType;
			style.Width = width;
		}

		/// <summary>
		/// Sets the size type and height for a <see cref="RowStyle"/>.
		/// </summary>
		/// <param name="style">
		/// The <see cref="RowStyle"/> to modify.
		/// </param>
		/// <param name="sizeType">
		/// The size type to assign to the style.
		/// This must a defined value of <see cref="SizeType"/>.
		/// </param>
		/// <param name="height">
		/// The height to assign to the style.
		/// The value must not be less than zero and does not apply
		/// to <see cref="SizeType.AutoSize"/> or <see cref="SizeType.Percent"/>.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="style"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="sizeType"/> is not a defined value or
		/// <paramref name="height"/> is less than zero.
		/// </exception>
		public static void SetRowStyle(this RowStyle style, SizeType sizeType, float height)
		{
			if (style == null)
				throw new ArgumentNullException("style");

			style.SizeType = sizeType;
			style.Height = height;
		}

		/// <summary>
		/// Adds a control to a <see cref="TableLayoutPanel"/>.
		/// </summary>
		/// <param name="parent">
		/// The <see cref="TableLayoutPanel"/> to add the control to.
		/// </param>
		/// <param name="ctl">
		/// The <see cref="Control"/> to add to the form.
		/// </param>
		/// <param name="column">
		/// The column position where the control is added.
		/// </param>
		/// <param name="row">
		/// The row position where the control is added.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="parent"/> or <paramref name="ctl"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="column"/> or <paramref name="row"/> is less than zero.
		/// </exception>
		/// <remarks>
		/// The control is given a column and row span of 1.
		/// </remarks>
		public static void AddTableControl(this TableLayoutPanel parent, Control ctl, int column, int row)
		{
			AddTableControl(parent, ctl, column, row, 1, 1);
		}

		/// <summary>
		/// Adds a control to a <see cref="TableLayoutPanel"/>.
		/// </summary>
		/// <param name="parent">
		/// The <see cref="TableLayoutPanel"/> to add the control to.
		/// </param>
		/// <param name="ctl">
		/// The <see cref="Control"/> to add to the form.
		/// </param>
		/// <param name="column">
		/// The column position where the control is added.
		/// </param>
		/// <param name="row">
		/// The row position where the control is added.
		/// </param>
		/// <param name="columnSpan">
		/// The number of columns the control will occupy.
		/// </param>
		/// <param name="rowSpan">
		/// The number of rows the control will occupy.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="parent"/> or <paramref name="ctl"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="column"/> or <paramref name="row"/> is less than zero.
		/// </exception>
		public static void AddTableControl(this TableLayoutPanel parent, Control ctl, int column, int row, int columnSpan, int rowSpan)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");
			if (ctl == null)
				throw new ArgumentNullException("ctl");

			if (column < 0)
				throw new ArgumentOutOfRangeException("column", "The column index was less than zero.");
			if (row < 0)
				throw new ArgumentOutOfRangeException("row", "The row index was less than zero.");

			parent.Controls.Add(ctl, column, row);

			// A span of 1 is the panel's default, so the setter is called only for other values.
			if (columnSpan != 1)
				parent.SetColumnSpan(ctl, columnSpan);
			if (rowSpan != 1)
				parent.SetRowSpan(ctl, rowSpan);
		}

		/// <summary>
		/// Closes, hides, or does nothing to a form.
		/// </summary>
		/// <param name="form">
		/// The form to act on.
		/// </param>
		/// <param name="mode">
		/// The form action to perform.
		/// Must be a defined value of <see cref="FormCloseMode"/>.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="form"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="mode"/> is not a defined value.
		/// </exception>
		/// <remarks>
		/// If <paramref name="mode"/> is <see cref="FormCloseMode.Close"/>, the <see cref="Form.Close"/>
		/// method is called.
		/// If <paramref name="mode"/> is <see cref="FormCloseMode.Hide"/>, the <see cref="Form.Hide"/>
		/// method is called.
		/// If <paramref name="mode"/> is <see cref="FormCloseMode.None"/>, nothing happens.
		/// </remarks>
		public static void Close(this Form form, FormCloseMode mode)
		{
			if (form == null)
				throw new ArgumentNullException("form");

			switch (mode)
			{
			case FormCloseMode.Close:
				form.Close();
				break;

			case FormCloseMode.Hide:
				form.Hide();
				break;

			case FormCloseMode.None:
				break;

			default:
				throw new ArgumentOutOfRangeException("mode");
			}
		}

		/// <summary>
		/// Gets an <see cref="AnchorStyles"/> enumeration value with
		/// <see cref="AnchorStyles.Top"/>, <see cref="AnchorStyles.Bottom"/>,
		/// <see cref="AnchorStyles.Left"/>, and <see cref="AnchorStyles.Right"/>
		/// bits set, i.e. all four directions.
		/// </summary>
		public static AnchorStyles AllAnchors
		{
			get
			{
				return
					AnchorStyles.Top | AnchorStyles.Bottom |
					AnchorStyles.Left | AnchorStyles.Right;
			}
		}


		private static BasicSettings defaultBasicSettings;
		/// <summary>
		/// Gets the default <see cref="BasicSettings"/>.
		/// </summary>
		public static BasicSettings DefaultBasicSettings
		{
			get
			{
				// The value is computed once and cached, so later changes to the screen are not
				// reflected. On a 1920x1080 working area the limits are 1280 wide and 720 high.
				if (defaultBasicSettings == null)
					defaultBasicSettings = new BasicSettings
					{
						LineHeight = 10,
						MaxWindowWidth = Screen.PrimaryScreen.WorkingArea.Width * 2 / 3,
						MaxWindowHeight = Screen.PrimaryScreen.WorkingArea.Height * 2 / 3
					};

				return defaultBasicSettings;
			}
		}

		/// <summary>
		/// Gets the minimum button size of some <see cref="BasicSettings"/> with integer precision.
		/// </summary>
		/// <param name="basicSettings">
		/// The <see cref="BasicSettings"/> to extract the minimum button size from.
		/// </param>
		/// <returns>
		/// A <see cref="Size"/> value corresponding to the minimum button size in <paramref name="basicSettings"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="basicSettings"/> is <c>null</c>.
		/// </exception>
		public static Size GetMinButtonSize(this BasicSettings basicSettings)
		{
			if (basicSettings == null)
				throw new ArgumentNullException("basicSettings");

			// If the adjusted sizes are floating-point, Convert.ToInt32 rounds halves to even, so
			// 10.5 becomes 10 and 11.5 becomes 12.
			return new Size(
				Convert.ToInt32(basicSettings.AdjustedMinButtonWidth),
				Convert.ToInt32(basicSettings.AdjustedMinButtonHeight)
			);
		}


		/// <summary>
		/// Loads a <see cref="Bitmap"/> from a <see cref="IBitmapProvider"/>.
		/// </summary>
		/// <param name="source">
		/// The <see cref="IBitmapProvider"/> to load the <see cref="Bitmap"/> from.
		/// </param>
		/// <returns>
		/// The loaded <see cref="Bitmap"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="source"/> is <c>null</c>.
		/// </exception>
		public static Bitmap LoadBitmap(this IBitmapProvider source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			// A GDI+ bitmap built from a stream needs that stream to stay open for its whole
			// lifetime. The copy made below owns its own pixel data, so the stream and the first
			// bitmap can be disposed here.
			using (var stream = source.GetPngStream())
			using (var loaded = new Bitmap(stream))
			{
				var result = new Bitmap(loaded);
				return result;
			}
		}

		/// <summary>
		/// Limits an auto-sized label to a maximum size and gives it the height of its wrapped text.
		/// </summary>
		/// <param name="label">The label to limit.</param>
		/// <param name="maximumSize">The label's new <see cref="Control.MaximumSize"/>.</param>
		/// <remarks>
		/// Under Mono, an auto-sized label outside a layout panel keeps the width limit but stays
		/// one line tall; on .NET, the label already takes the wrapped height by itself.
		/// </remarks>
		public static void SetWrappingMaximumSize(this Label label, Size maximumSize)
		{
			label.MinimumSize = Size.Empty;
			label.MaximumSize = maximumSize;
			label.MinimumSize = new Size(0, label.GetPreferredSize(maximumSize).Height);
		}
	}
}
