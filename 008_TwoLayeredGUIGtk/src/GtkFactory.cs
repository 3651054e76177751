/*
 * Builds GTK# widgets from the toolkit-neutral descriptions: button bars, single buttons, dialog
 * windows, Pango fonts and input controls for typed values. CreateButtonBar turns each ButtonDef
 * into a button or toggle button and hands them to the private ButtonBar container, which computes
 * a flow layout in its size request and places the buttons when allocated. CreateInputWidget picks
 * a label and editor for each ValueKind and wraps the editor in an IInputControlLink that converts
 * values. It keeps label and editor in step with PropertyChanged until the widgets are destroyed.
 * Enum editors and edit-command buttons come from generic factories created by reflection from the
 * input's ValueType.
 */
namespace TwoLayeredGUI.Gtk {

	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Collections;
	using System.Globalization;
	using Pango;
	using TwoLayeredGUI.Graphics;
	using TwoLayeredGUI.FlowView;
	using TwoLayeredGUI.Gtk.FlowView;
	using TwoLayeredGUI.ValueInput;
	using TwoLayeredGUI.ValueInput.Commands;
	using Gtk = global::Gtk;
	
	/// <summary>
	/// Extension methods on the settings and value types, so callers can write
	/// settings.CreateButtonBar(out buttons) or input.CreateInputWidget(factory).
	/// </summary>
	public static class GtkFactory {
	
		/// <summary>
		/// Windowless container that lays its buttons out in uniform cells. Each cell gets the
		/// largest width and height among minRequisition and all button requests. The layout is
		/// computed in OnSizeRequested and stored in buttonLines, and OnSizeAllocated only shifts
		/// it into place, so a size request must happen before allocation for the buttons to be
		/// placed.
		/// </summary>
		private sealed class ButtonBar: Gtk.Container {
		
			private readonly BasicSettings basicSettings;
			private readonly FlowManager<LinkedFlowItem<Gtk.Widget>> flowManager = new FlowManager<LinkedFlowItem<Gtk.Widget>>();
			
			/// <summary>
			/// The constructor sets only one of these two, depending on orientation, and the other
			/// stays zero; in OnSizeRequested zero means the line length has no limit.
			/// </summary>
			private int maxWidth;
			private int maxHeight;
			/// <summary>
			/// Lower bound for every button cell, whatever the buttons themselves request.
			/// </summary>
			private readonly Gtk.Requisition minRequisition;
		
			private readonly LinkedFlowItem<Gtk.Widget>[] buttons;
			private readonly ControlButtonLayout layout;
			
			private int minButtonWidth, minButtonHeight;
			/// <summary>
			/// Length of the longest line along the flow direction, rounded; OnSizeAllocated aligns
			/// all lines against it.
			/// </summary>
			private int maxButtonLineLength;
				
			/// <summary>
			/// Item positions relative to the bar's own origin; null until the first size request
			/// with at least one button.
			/// </summary>
			private FlowItemWithPosition<LinkedFlowItem<Gtk.Widget>>[] buttonLines;
			
			/// <summary>
			/// An unknown layout throws ArgumentOutOfRangeException before the buttons are checked;
			/// CreateButtonBar turns this into an ArgumentException about the settings.
			/// </summary>
			public ButtonBar(BasicSettings basicSettings, ControlButtonLayout layout, IEnumerable<Gtk.Widget> buttons, Gtk.Requisition minRequisition): base() {
				if (basicSettings == null)
					throw new ArgumentNullException("basicSettings");
				// Without its own window the bar draws into its parent's window, so child
				// allocations must include the bar's allocation X and Y, which OnSizeAllocated
				// adds.
				this.WidgetFlags |= Gtk.WidgetFlags.NoWindow;
				this.basicSettings = basicSettings;
				switch (layout) {
				case ControlButtonLayout.BottomCenter:
				case ControlButtonLayout.BottomRight:
					// Horizontal layouts wrap buttons into new lines when a line would exceed the
					// maximum window width.
					maxWidth = Convert.ToInt32(basicSettings.MaxWindowWidth);
					break;
				case ControlButtonLayout.RightSide:
					// The vertical layout wraps into new columns by the maximum window height
					// instead.
					maxHeight = Convert.ToInt32(basicSettings.MaxWindowHeight);
					break;
				default:
					throw new ArgumentOutOfRangeException("layout");
				}
				this.layout = layout;
				if (buttons == null)
					throw new ArgumentNullException("buttons");
				if (buttons.Contains(null))
					throw new ArgumentNullException("buttons contained a null element.", default(Exception));
				// Each widget is wrapped so FlowManager can place it while keeping a reference
				// back to the widget; the array keeps the caller's order.
				this.buttons = buttons.Select(btn => new LinkedFlowItem<Gtk.Widget>(btn)).ToArray();
				// Add runs OnAdded, which makes this bar the parent of each button.
				foreach (var btn in buttons)
					this.Add(btn);
				this.minRequisition = minRequisition;
			}
			
			/// <summary>
			/// Constructor for wrapping an existing native object: it uses default settings and an
			/// empty button array, so size requests return at once and ForAll visits nothing.
			/// </summary>
			public ButtonBar(IntPtr raw): base(raw) {
				this.WidgetFlags |= Gtk.WidgetFlags.NoWindow;
				this.basicSettings = GtkUtilities.DefaultBasicSettings;
				this.layout = ControlButtonLayout.BottomRight;
				this.buttons = new LinkedFlowItem<Gtk.Widget>[0];
			}
			
			protected override void OnSizeRequested(ref Gtk.Requisition requisition) {
				// With no buttons the requisition is left as passed in and buttonLines stays null.
				if (buttons.Length <= 0)
					return;
				
				// The same spacing separates buttons within a line and lines from each other.
				var spacing = Convert.ToInt32(basicSettings.AdjustedControlListSpacing);
			
				flowManager.ItemSpacing = spacing;
				flowManager.LineSpacing = spacing;
			
				minButtonWidth = minRequisition.Width;
				minButtonHeight = minRequisition.Height;
				
				// Every button's request widens the common cell. For example, buttons requesting
				// 80x25 and 95x30 with a 85x27 minimum give 95x30 cells.
				foreach (var btnRequisition in buttons.Select(btn => btn.LinkedObject).Select(widget => widget.SizeRequest())) {
					minButtonWidth = Math.Max(minButtonWidth, btnRequisition.Width);
					minButtonHeight = Math.Max(minButtonHeight, btnRequisition.Height);
				}
				
				// BottomCenter aligns lines at their start here; the centring itself is done by
				// the offset in OnSizeAllocated. BottomRight aligns shorter lines to the end of
				// the longest one.
				switch (layout) {
				case ControlButtonLayout.BottomRight:
					flowManager.Alignment = FlowAlignment.End;
					flowManager.Orientation = FlowOrientation.Horizontal;
					break;
				case ControlButtonLayout.BottomCenter:
					flowManager.Alignment = FlowAlignment.Start;
					flowManager.Orientation = FlowOrientation.Horizontal;
					break;
				case ControlButtonLayout.RightSide:
					flowManager.Alignment = FlowAlignment.Center;
					flowManager.Orientation = FlowOrientation.Vertical;
					break;
				}
				
				// The line limit is the current requisition dimension if positive, else maxWidth
				// or maxHeight, else Int32.MaxValue. For RightSide the uniform size is given as
				// height then width, because lines run vertically. For example, width 0 and
				// maxWidth 600 allow lines up to 600 long.
				var buttonLines = (layout == ControlButtonLayout.RightSide)
				                      ? flowManager.MakeLines(requisition.Height <= 0 ? maxHeight <= 0 ? Int32.MaxValue : maxHeight : requisition.Height,
				                                              new UniformFlowSizeProvider<LinkedFlowItem<Gtk.Widget>>(minButtonHeight, minButtonWidth),
				                                              buttons)
				                      : flowManager.MakeLines(requisition.Width <= 0 ? maxWidth <= 0 ? Int32.MaxValue : maxWidth : requisition.Width,
				                                              new UniformFlowSizeProvider<LinkedFlowItem<Gtk.Widget>>(minButtonWidth, minButtonHeight),
				                                              buttons);
				maxButtonLineLength = Convert.ToInt32(Math.Round(buttonLines.Max(line => line.Length)));
				// Placing against the longest line makes End alignment right-justify shorter lines
				// within that length.
				this.buttonLines = flowManager.PlaceItems(maxButtonLineLength, buttonLines);
				// The requisition grows to cover the far edge of every placed button but never
				// shrinks below the value passed in.
				requisition.Width = Convert.ToInt32(Math.Round(Math.Max(requisition.Width, this.buttonLines.Max(btn => btn.X + btn.Width))));
				requisition.Height = Convert.ToInt32(Math.Round(Math.Max(requisition.Height, this.buttonLines.Max(btn => btn.Y + btn.Height))));
			}
			
			/// <summary>
			/// Shifts the positions computed at size request by the allocation origin plus an
			/// alignment offset; RightSide gets no offset beyond the origin.
			/// </summary>
			protected override void OnSizeAllocated(Gdk.Rectangle allocation) {
				int offsetX = allocation.X;
				int offsetY = allocation.Y;
				switch (layout) {
				case ControlButtonLayout.BottomCenter:
					// Centred buttons are shifted by half the free space. For example, a 300
					// wide allocation with 200 long lines shifts them by 50.
					offsetX += (allocation.Width - maxButtonLineLength) / 2;
					break;
				case ControlButtonLayout.BottomRight:
					// Right-aligned buttons take all the free space on the left. For example, a
					// 300 wide allocation with 200 long lines shifts them by 100.
					offsetX += allocation.Width - maxButtonLineLength;
					break;
				}
				if (buttonLines != null)
					foreach (var btn in buttonLines) {
						// The widget is reached through the LinkedFlowItem nested in the placed
						// item.
						Gtk.Widget widget = btn.Item.Item.LinkedObject;
						Gdk.Rectangle rect = btn.GetRectangle();
						rect.Offset(offsetX, offsetY);
						widget.Allocation = rect;
					}
			}
			
			protected override void OnAdded(Gtk.Widget widget) {
				if (widget == null)
					throw new ArgumentNullException("widget");
				widget.Parent = this;
			}
			
			protected override void OnRemoved(Gtk.Widget widget) {
				if (widget == null)
					throw new ArgumentNullException("widget");
				widget.Unparent();
			}
			
			/// <summary>
			/// GTK walks the children through this, for example when showing or destroying the
			/// container; every button given at construction is visited whatever include_internals
			/// is.
			/// </summary>
			protected override void ForAll(bool include_internals, Gtk.Callback callback) {
				if (callback == null)
					throw new ArgumentNullException("callback");
				foreach (var button in buttons)
					callback(button.LinkedObject);
			}
		}
		
		/// <summary>
		/// Pairs a created widget with the ButtonDef it was made from; the constructor rejects null
		/// for either, and only the widget is read back.
		/// </summary>
		private struct DefinedWidget {
		
			private readonly Gtk.Widget widget;
			private readonly ButtonDef definition;
			
			public DefinedWidget(Gtk.Widget widget, ButtonDef definition) {
				if (widget == null)
					throw new ArgumentNullException("widget");
				if (definition == null)
					throw new ArgumentNullException("definition");
				this.widget = widget;
				this.definition = definition;
			}
			public Gtk.Widget Widget {
				get {
					return widget;
				}
			}
		}
		
		/// <summary>
		/// Same as the overload below, using the default basic settings.
		/// </summary>
		[CLSCompliant(false)]
		public static Gtk.Widget CreateButtonBar(this DialogBoxSettings settings, out Gtk.Widget[] buttons) {
			return CreateButtonBar(settings, GtkUtilities.DefaultBasicSettings, out buttons);
		}
		
		[CLSCompliant(false)]
		public static Gtk.Widget CreateButtonBar(this DialogBoxSettings settings, TwoLayeredGUI.Graphics.BasicSettings basicSettings, out Gtk.Widget[] buttons) {
			if (basicSettings == null)
				throw new ArgumentNullException("basicSettings");
			if (settings == null)
				throw new ArgumentNullException("settings");
			// ShowDetails buttons get toggle widgets only when the list holds no HideDetails
			// button. Otherwise they become plain buttons.
			var includeToggles = !settings.ControlButtons.ButtonKindList.Any(btnKind => btnKind == DefaultButtonKind.HideDetails);
			// One slot per control button, so indices match settings.ControlButtons.
			var displayedWidgets = new DefinedWidget[settings.ControlButtons.Count];
			for (int i = 0; i < displayedWidgets.Length; i++) {
				var btn = settings.ControlButtons[i];
				var btnWidget = (includeToggles && btn.Kind == DefaultButtonKind.ShowDetails)
				                    ? btn.CreateToggleControl(basicSettings)
				                    : btn.CreateControl(basicSettings);
				displayedWidgets[i] = new DefinedWidget(btnWidget, btn);
			}
			buttons = displayedWidgets.Select(btn => btn.Widget).ToArray();
			try {
				return new ButtonBar(basicSettings, settings.ControlButtonLayout, displayedWidgets.Select(ctl => ctl.Widget),
				                     GtkUtilities.GetMinimumButtonSize(basicSettings));
			}
			catch (ArgumentOutOfRangeException ex) {
				throw new ArgumentException("The control button layout of the passed settings object is invalid.", ex);
			}
		}
		
		[CLSCompliant(false)]
		public static Gtk.Button CreateControl(this ButtonDef settings) {
			return CreateControl(settings, GtkUtilities.DefaultBasicSettings);
		}
		
		[CLSCompliant(false)]
		public static Gtk.Button CreateToggleControl(this ButtonDef settings) {
			return CreateToggleControl(settings, GtkUtilities.DefaultBasicSettings);
		}
		
		[CLSCompliant(false)]
		public static Gtk.Button CreateControl(this ButtonDef settings, BasicSettings basicSettings) {
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (basicSettings == null)
				throw new ArgumentNullException("basicSettings");
			Gtk.Button btn = new DefinedButton(settings) {
				Requisition = GtkUtilities.GetMinimumButtonSize(basicSettings)
			};
			return btn;
		}
		
		[CLSCompliant(false)]
		public static Gtk.Button CreateToggleControl(this ButtonDef settings, BasicSettings basicSettings) {
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (basicSettings == null)
				throw new ArgumentNullException("basicSettings");
			Gtk.Button btn = new DefinedToggleButton(settings) {
				Requisition = GtkUtilities.GetMinimumButtonSize(basicSettings)
			};
			return btn;
		}
		
		[CLSCompliant(false)]
		public static ButtonWindow CreateControl(this DialogBoxSettings settings) {
			if (settings == null)
				throw new ArgumentNullException("settings");
			return new ButtonWindow {
				Title = settings.Title != null ? settings.Title : ""
			};
		}
		
		[CLSCompliant(false)]
		public static FontDescription CreateFont(this TwoLayeredGUI.Graphics.Font font) {
			if (font == null)
				throw new ArgumentNullException("font");
			FontDescription pangoFont = new FontDescription();
			if (font.Bold)
				pangoFont.Weight = Weight.Bold;
			if (font.Italic)
				pangoFont.Style = Pango.Style.Italic;
			pangoFont.Size = Convert.ToInt32(Math.Round(font.Size * Pango.Scale.PangoScale));
			switch (font.FontType) {
			case GenericFont.SansSerif:
				pangoFont.Family = "sans";
				break;
			case GenericFont.Serif:
				pangoFont.Family = "serif";
				break;
			case GenericFont.Monospace:
				pangoFont.Family = "monospace";
				break;
			case GenericFont.Custom:
				pangoFont.Family = font.Name != null ? font.Name : "sans";
				break;
			default:
				pangoFont.Family = "sans";
				break;
			}
			return pangoFont;
		}
		
		[CLSCompliant(false)]
		public static FontDescription CreateFontForWidgets(this TwoLayeredGUI.Graphics.Font font, Gtk.Widget widget, params Gtk.Widget[] moreWidgets) {
			if (widget == null)
				throw new ArgumentNullException("widget");
			if (moreWidgets == null)
				throw new ArgumentNullException("moreWidgets");
			if (moreWidgets.Contains(null))
				throw new ArgumentNullException("The moreWidgets array contained a null element.", default(Exception));
			FontDescription pangoFont = CreateFont(font);
			widget.ModifyFont(pangoFont);
			foreach (var moreWidget in moreWidgets)
				moreWidget.ModifyFont(pangoFont);
			widget.Destroyed += (sender, e) => {
				widget.ModifyFont(null);
				foreach (var moreWidget in moreWidgets)
					moreWidget.ModifyFont(null);
				pangoFont.Dispose();
			};
			return pangoFont;
		}

		/// <summary>
		/// Adapts a Gtk.Entry to IInputControlLink: Value reads the entry text, and setting it
		/// writes null as the empty string and other objects through ToString.
		/// </summary>
		private sealed class StringInputLink: IInputControlLink {
			private readonly Gtk.Entry widget;
			
			public StringInputLink(Gtk.Entry widget): base() {
				if (widget == null)
					throw new ArgumentNullException("widget");
				this.widget = widget;
				// Re-raises each change of the entry, including changes made through Value, as the
				// link's own Changed with the link as sender; the null check covers the case with
				// no subscribers.
				widget.Changed += (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
			}
			public object Value {
				get {
					return widget.Text;
				}
				set {
					widget.Text = (value != null ? value : "").ToString();
				}
			}
			
			public event EventHandler Changed;
		}
		
		/// <summary>
		/// Value is the check button's Active flag boxed as bool. The setter takes only a bool;
		/// anything else, null included, throws an ArgumentException naming the expected and the
		/// assigned type.
		/// </summary>
		private class BooleanInputLink: IInputControlLink {
			private readonly Gtk.CheckButton widget;
			
			public BooleanInputLink(Gtk.CheckButton widget): base() {
				if (widget == null)
					throw new ArgumentNullException("widget");
				this.widget = widget;
				widget.Toggled += (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
			}
			public object Value {
				get {
					return widget.Active;
				}
				set {
					if (value is bool)
						widget.Active = (bool)value;
					else
						throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} expected, but {1} assigned.",
						                                          typeof(bool).FullName, value != null ? value.GetType().FullName : "null"));
				}
			}
			
			public event EventHandler Changed;
		}
		
		/// <summary>
		/// Reads the spin button as an int; the setter takes only a boxed int and throws an
		/// ArgumentException otherwise.
		/// </summary>
		private class Int32InputLink: IInputControlLink {
			private readonly Gtk.SpinButton widget;
			
			public Int32InputLink(Gtk.SpinButton widget): base() {
				if (widget == null)
					throw new ArgumentNullException("widget");
				this.widget = widget;
				widget.ValueChanged += (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
			}
			public object Value {
				get {
					return widget.ValueAsInt;
				}
				set {
					if (value is int)
						widget.Value = (int)value;
					else
						throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} expected, but {1} assigned.",
						                                          typeof(int).FullName, value != null ? value.GetType().FullName : "null"));
				}
			}
			
			public event EventHandler Changed;
		}
		
		/// <summary>
		/// The spin button's double value is returned as float. The setter requires a boxed float,
		/// so a boxed double or int throws even when its value would fit.
		/// </summary>
		private class SingleInputLink: IInputControlLink {
			private readonly Gtk.SpinButton widget;
			
			public SingleInputLink(Gtk.SpinButton widget): base() {
				if (widget == null)
					throw new ArgumentNullException("widget");
				this.widget = widget;
				widget.ValueChanged += (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
			}
			public object Value {
				get {
					return Convert.ToSingle(widget.Value);
				}
				set {
					if (value is float)
						widget.Value = (float)value;
					else
						throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} expected, but {1} assigned.", 
						                                          typeof(float).FullName, value != null ? value.GetType().FullName : "null"));
				}
			}
			
			public event EventHandler Changed;
		}
		
		/// <summary>
		/// Reads the object stored in column 1 of the active row and converts it with
		/// EnumValue&lt;T&gt;.ValueOfListItem; with no active row it returns default(T).
		/// </summary>
		private class EnumInputLink<T>: IInputControlLink {
			private readonly Gtk.ComboBox widget;
			
			public EnumInputLink(Gtk.ComboBox widget): base() {
				if (widget == null)
					throw new ArgumentNullException("widget");
				this.widget = widget;
				widget.Changed += (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
			}
			public object Value {
				get {
					Gtk.TreeIter iter;
					return widget.GetActiveIter(out iter)
					           ? EnumValue<T>.ValueOfListItem(widget.Model.GetValue(iter, 1))
					           : default(T);
				}
				set {
					// Accepts a T, or null only when T is a reference type. The column 1 objects
					// are gathered in row order, so the index IndexOfListItem returns is a row
					// index; an empty model sets -1, which selects nothing.
					if (value is T || !typeof(T).IsValueType && value == null) {
						Gtk.TreeIter iter;
						if (widget.Model.IterChildren(out iter)) {
							var values = new List<object>(widget.Model.IterNChildren());
							do { values.Add(widget.Model.GetValue(iter, 1)); } while (widget.Model.IterNext(ref iter));
							widget.Active = EnumValue<T>.IndexOfListItem(values, (T)value);
						}
						else
							widget.Active = -1;
					}
					else
						throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} expected, but {1} assigned.",
						                                           typeof(T).FullName, value != null ? value.GetType().FullName : "null"));
				}
			}
			
			public event EventHandler Changed;
		}
		
		[CLSCompliant(false)]
		public static InputControlDescriptor<Gtk.Widget> CreateInputWidget(this InputValue input, InputControlFactoryFunc<Gtk.Widget> customWidgetFactory) {
			if (input == null)
				throw new ArgumentNullException("input");
			var controlDescriptor = default(InputControlDescriptor<Gtk.Widget>);
			switch (input.Kind) {
			case ValueKind.String: {
				// The cast trusts Kind to match the runtime type; a mismatch throws
				// InvalidCastException.
				var stringInput = (StringValue)input;
				var label = new Gtk.Label() {
					TextWithMnemonic = GtkUtilities.GetAccessString(input.Text),
					UseUnderline = true,
					Xalign = 0,
					Sensitive = input.Enabled
				};
				if (input.TextFont != null)
					input.TextFont.CreateFontForWidgets(label);
				// Clearing the captured variable stops the PropertyChanged handler from touching a
				// destroyed label.
				label.Destroyed += (sender, e) => label = null;
				var entry = new Gtk.Entry() {
					Sensitive = input.Enabled
				};
				if (input.ValueFont != null)
					input.ValueFont.CreateFontForWidgets(entry);
				// The label's underlined access key moves focus to the entry.
				label.MnemonicWidget = entry;
				var link = new StringInputLink(entry) { Value = stringInput.InitialValue };
				var propertyChangedHandler = new PropertyChangedEventHandler((sender, e) => {
					if (label != null) {
						if (CommonUtilities.IncludesProperty(e, "Text"))
							label.Text = GtkUtilities.GetAccessString(input.Text);
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							label.Sensitive = input.Enabled;
					}
					if (entry != null) {
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							entry.Sensitive = input.Enabled;
					}
				});
				input.PropertyChanged += propertyChangedHandler;
				// The handler stays on the input until the entry is destroyed; removing it ends
				// the input's references to these widgets.
				entry.Destroyed += (sender, e) => input.PropertyChanged -= propertyChangedHandler;
				controlDescriptor = new InputControlDescriptor<Gtk.Widget>(input, label, entry, link);
				break; }
			case ValueKind.Boolean: {
				var booleanInput = (BooleanValue)input;
				var checkBox = new Gtk.CheckButton() {
					Label = GtkUtilities.GetAccessString(input.Text),
					UseUnderline = true,
					Sensitive = input.Enabled
				};
				if (input.TextFont != null)
					input.TextFont.CreateFontForWidgets(checkBox);
				var propertyChangedHandler = new PropertyChangedEventHandler((sender, e) => {
					if (checkBox != null) {
						if (CommonUtilities.IncludesProperty(e, "Text"))
							checkBox.Label = GtkUtilities.GetAccessString(input.Text);
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							checkBox.Sensitive = input.Enabled;
					}
				});
				input.PropertyChanged += propertyChangedHandler;
				// Here the check button is both label and editor, so its destruction removes the
				// handler and clears the reference.
				checkBox.Destroyed += (sender, e) => {
					input.PropertyChanged -= propertyChangedHandler;
					checkBox = null;
				};
				var link = new BooleanInputLink(checkBox) { Value = booleanInput.InitialValue };
				// This descriptor takes no separate label, because the check button shows the text
				// itself.
				controlDescriptor = new InputControlDescriptor<Gtk.Widget>(input, checkBox, link);
				break; }
			case ValueKind.Int32: {
				var int32Input = (Int32Value)input;
				var label = new Gtk.Label() {
					TextWithMnemonic = GtkUtilities.GetAccessString(input.Text),
					UseUnderline = true,
					Xalign = 0,
					Sensitive = input.Enabled
				};
				if (input.TextFont != null)
					input.TextFont.CreateFontForWidgets(label);
				label.Destroyed += (sender, e) => label = null;
				// The range comes from the input's limits, with a step of 1 and no decimal places.
				var spinButton = new Gtk.SpinButton(int32Input.MinValue, int32Input.MaxValue, 1) {
					Digits = 0,
					Sensitive = input.Enabled
				};
				if (input.ValueFont != null)
					input.ValueFont.CreateFontForWidgets(spinButton);
				label.MnemonicWidget = spinButton;
				var link = new Int32InputLink(spinButton) { Value = int32Input.InitialValue };
				var propertyChangedHandler = new PropertyChangedEventHandler((sender, e) => {
					if (label != null) {
						if (CommonUtilities.IncludesProperty(e, "Text"))
							label.Text = GtkUtilities.GetAccessString(input.Text);
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							label.Sensitive = input.Enabled;
					}
					if (spinButton != null)
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							spinButton.Sensitive = input.Enabled;
				});
				input.PropertyChanged += propertyChangedHandler;
				spinButton.Destroyed += (sender, e) => input.PropertyChanged -= propertyChangedHandler;
				controlDescriptor = new InputControlDescriptor<Gtk.Widget>(input, label, spinButton, link);
				break; }
			case ValueKind.Single: {
				var singleInput = (SingleValue)input;
				var label = new Gtk.Label() {
					TextWithMnemonic = GtkUtilities.GetAccessString(input.Text),
					UseUnderline = true,
					Xalign = 0,
					Sensitive = input.Enabled
				};
				if (input.TextFont != null)
					input.TextFont.CreateFontForWidgets(label);
				label.Destroyed += (sender, e) => label = null;
				// Convert.ToUInt32 throws OverflowException for a negative number of decimal
				// places.
				var spinButton = new Gtk.SpinButton(singleInput.MinValue, singleInput.MaxValue, 1) {
					Digits = Convert.ToUInt32(singleInput.SignificantDecimalPlaces),
					Sensitive = input.Enabled
				};
				if (input.ValueFont != null)
					input.ValueFont.CreateFontForWidgets(spinButton);
				label.MnemonicWidget = spinButton;
				var link = new SingleInputLink(spinButton) { Value = singleInput.InitialValue };
				var propertyChangedHandler = new PropertyChangedEventHandler((sender, e) => {
					if (label != null) {
						if (CommonUtilities.IncludesProperty(e, "Text"))
							label.Text = GtkUtilities.GetAccessString(input.Text);
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							label.Sensitive = input.Enabled;
					}
					if (spinButton != null)
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							spinButton.Sensitive = input.Enabled;
				});
				input.PropertyChanged += propertyChangedHandler;
				spinButton.Destroyed += (sender, e) => input.PropertyChanged -= propertyChangedHandler;
				controlDescriptor = new InputControlDescriptor<Gtk.Widget>(input, label, spinButton, link);
				break; }
			case ValueKind.Enum: {
				// The factory is closed over the input's value type and gets the input as its
				// constructor argument. That constructor takes an EnumValue<T>, so an input of
				// another class has no matching constructor and Activator throws.
				var factoryType = typeof(EnumInputFactory<>).MakeGenericType(input.ValueType);
				var factory = (Container<InputControlDescriptor<Gtk.Widget>>)Activator.CreateInstance(factoryType, input);
				controlDescriptor = factory.Value;
				break; }
			default:
				if (customWidgetFactory == null)
					throw new ArgumentException("input is a custom value, but customWidgetFactory is null.");
				// The custom factory gets no disposal manager, only the input.
				controlDescriptor = customWidgetFactory(new InputControlFactoryArgs(input, default(IDisposalManager)));
				if (controlDescriptor == null)
					throw new ArgumentException("The customWidgetFactory function returned null.");
				break;
			}
			// Every kind, custom ones included, passes through here, so a single path handles edit
			// commands.
			controlDescriptor.EditorControl = AddEditCommands(input, controlDescriptor.EditorControl, controlDescriptor.Link);
			return controlDescriptor;
		}
		/// <summary>
		/// Does all its work in the constructor and exposes the finished descriptor through Value,
		/// so it can be created by reflection for any T.
		/// </summary>
		private sealed class EnumInputFactory<T>: Container<InputControlDescriptor<Gtk.Widget>> {
			public EnumInputFactory(EnumValue<T> inputVal): base() {
				if (inputVal == null)
					throw new ArgumentNullException("inputVal");
				var label = new Gtk.Label() {
					TextWithMnemonic = GtkUtilities.GetAccessString(inputVal.Text),
					UseUnderline = true,
					Xalign = 0,
					Sensitive = inputVal.Enabled
				};
				if (inputVal.TextFont != null)
					inputVal.TextFont.CreateFontForWidgets(label);
				label.Destroyed += (sender, e) => label = null;
				// Column 0 holds the display string used by the renderer; column 1 holds the item
				// object that EnumInputLink reads back.
				var itemsModel = new Gtk.ListStore(typeof(string), typeof(object));
				var comboBox = new Gtk.ComboBox(itemsModel) {
					Sensitive = inputVal.Enabled
				};
				foreach (var item in inputVal.ListItems)
					itemsModel.AppendValues(item.ToString(), item);
				var crItemTitle = new Gtk.CellRendererText();
				comboBox.PackStart(crItemTitle, true);
				comboBox.AddAttribute(crItemTitle, "text", 0);
				// Index of the initial value in Values; -1 when it is not found leaves nothing
				// selected. The link below sets the selection again from the list items.
				comboBox.Active = inputVal.Values.IndexOf(inputVal.InitialValue);
				if (inputVal.ValueFont != null)
					inputVal.ValueFont.CreateFontForWidgets(comboBox);
				var link = new EnumInputLink<T>(comboBox) { Value = inputVal.InitialValue };
				var propertyChangedHandler = new PropertyChangedEventHandler((sender, e) => {
					if (label != null) {
						if (CommonUtilities.IncludesProperty(e, "Text"))
							label.Text = GtkUtilities.GetAccessString(inputVal.Text);
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							label.Sensitive = inputVal.Enabled;
					}
					if (comboBox != null)
						if (CommonUtilities.IncludesProperty(e, "Enabled"))
							comboBox.Sensitive = inputVal.Enabled;
				});
				inputVal.PropertyChanged += propertyChangedHandler;
				// Destroying the combo box disposes the model and renderer and detaches the
				// handler from the input.
				comboBox.Destroyed += (sender, e) => {
					itemsModel.Dispose();
					crItemTitle.Destroy();
					crItemTitle.Dispose();
					inputVal.PropertyChanged -= propertyChangedHandler;
				};
				this.Value = new InputControlDescriptor<Gtk.Widget>(inputVal, label, comboBox, link);
			}
		}

		[CLSCompliant(false)]
		public static InputControlDescriptor<Gtk.Widget>[] CreateInputWidgets(this IEnumerable<InputValue> values, InputControlFactoryFunc<Gtk.Widget> customWidgetFactory) {
			if (values == null)
				throw new ArgumentNullException("values");
			var valueArray = values.ToArray();
			var widgets = new InputControlDescriptor<Gtk.Widget>[valueArray.Length];
			for (int i = 0; i < valueArray.Length; i++) {
				var value = valueArray[i];
				if (value == null)
					throw new ArgumentNullException("One of the elements of values was null.", default(Exception));
				var widget = CreateInputWidget(value, customWidgetFactory);
				widgets[i] = widget;
			}
			return widgets;
		}
		
		/// <summary>
		/// Closes ValueEditFactory over the input's value type; its constructor takes a
		/// TypedInputValue&lt;T&gt;, so the input must be of that class.
		/// </summary>
		private static Gtk.Widget AddEditCommands(InputValue input, Gtk.Widget editorWidget, IInputControlLink link) {
			if (input == null)
				throw new ArgumentNullException("input");
			if (editorWidget == null)
				throw new ArgumentNullException("editorWidget");
			if (link == null)
				throw new ArgumentNullException("link");
			var factoryType = typeof(ValueEditFactory<>).MakeGenericType(input.ValueType);
			var factory = (Container<Gtk.Widget>)Activator.CreateInstance(factoryType, input, editorWidget, link);
			return factory.Value;
		}
		/// <summary>
		/// Returns the editor unchanged when the input has no edit commands; otherwise returns an
		/// HBox holding the editor and a command button, built in the constructor.
		/// </summary>
		private class ValueEditFactory<T>: Container<Gtk.Widget> {
			
			private const string DefaultButtonText = "···";
			
			public ValueEditFactory(TypedInputValue<T> input, Gtk.Widget editorWidget, IInputControlLink link) {
				// input = obviously the input value
				// editorWidget = the result of the default X-Widget-Factory
				// link = the IInputControlLink object of the input value
				if (input == null)
					throw new ArgumentNullException("input");
				if (editorWidget == null)
					throw new ArgumentNullException("editorWidget");
				if (link == null)
					throw new ArgumentNullException("link");
				int editCommandCount = input.EditCommands.Count;
				Gtk.Widget editCommandWidget;
				// One command gets its own button; two or more share a "···" button that opens a
				// menu with one item per command.
				switch (editCommandCount) {
				case 0:
					this.Value = editorWidget;
					return;
				case 1:
					var cmd = input.EditCommands[0];
					var cmdButton = new Gtk.Button();
					if (cmd.HasIcon)
						cmdButton.Child = GtkUtilities.LoadImage(cmd.Icon);
					else
						cmdButton.Child = new Gtk.Label(DefaultButtonText);
					if (cmd.HasInfoText)
						cmdButton.TooltipText = cmd.InfoText;
					// The link is passed so the command's editor can read and write the current
					// value.
					cmdButton.Clicked += (sender, e) => cmd.InvokeEditor(link);
					editCommandWidget = cmdButton;
					break;
				default:
					var b = Gtk.Button.NewWithLabel(DefaultButtonText);
					var m = new Gtk.Menu();
					b.Clicked += (sender, e) => {
						// The position function puts the menu's top left under the button: window
						// origin plus the allocation's left and bottom. For example, origin
						// (100,200) with a button at left 10 and bottom 40 gives (110,240).
						m.Popup(null, b, (Gtk.Menu menu, out int x, out int y, out bool push_in) => {
							b.GdkWindow.GetOrigin(out x, out y);
							x += b.Allocation.Left;
							y += b.Allocation.Bottom;
							push_in = true;
						}, 0, Gtk.Global.CurrentEventTime);
					};
					foreach (var currentCmd in input.EditCommands) {
						Gtk.MenuItem item;
						if (currentCmd.HasIcon)
							item = new Gtk.ImageMenuItem(currentCmd.HasDisplayName ? GtkUtilities.GetAccessString(currentCmd.DisplayName) : "") {
								Image = GtkUtilities.LoadImage(currentCmd.Icon)
							};
						else
							item = new Gtk.MenuItem(currentCmd.HasDisplayName ? GtkUtilities.GetAccessString(currentCmd.DisplayName) : "");
						// Each item is shown on its own, since appending it to the menu does not
						// show it.
						item.ShowAll();
						m.Append(item);
						// The foreach variable is new on each pass, so each item invokes its own
						// command.
						item.Activated += (sender, e) => currentCmd.InvokeEditor(link);
					}
					editCommandWidget = b;
					break;
				}
				// The button starts with the input's Enabled state and then follows the editor's
				// sensitivity on each of its state changes, so the PropertyChanged handlers that
				// switch the editor also reach the button.
				editCommandWidget.Sensitive = input.Enabled;
				editorWidget.StateChanged += (o, args) => editCommandWidget.Sensitive = editorWidget.Sensitive;
				// The editor fills the free width, and the command button keeps its natural width
				// at the end.
				var buttonWrapper = new Gtk.HBox(false, 0);
				buttonWrapper.PackStart(editorWidget, true, true, 0);
				buttonWrapper.PackEnd(editCommandWidget, false, true, 0);
				this.Value = buttonWrapper;
			}
		}
	}
}
