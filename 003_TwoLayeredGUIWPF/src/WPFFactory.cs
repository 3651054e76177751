/*
 * Builds the WPF controls for a dialog from the library's settings objects: a button bar with a
 * uniform-cell flow layout, single buttons, toggle buttons, a window, and labelled input editors
 * with their value links. CreateButtonBar turns each ButtonDef into a Button or ToggleButton and
 * places them in a ButtonBar panel, whose measure pass builds flow lines that its arrange pass
 * then places. CreateInputControl picks an editor by the input's Kind and wires
 * input.PropertyChanged so that label text and enabled state follow the input. Its handlers are
 * removed again only when a disposal manager is given. Enum inputs and edit-command buttons are
 * built by generic factories that are closed over the input's ValueType through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TwoLayeredGUI.FlowView;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.ValueInput.Commands;

namespace TwoLayeredGUI.WPF{[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1709:IdentifiersShouldBeCasedCorrectly",Justification="WPF in capital letters is a very common way to write that abbreviations, as opposed to Wpf.")]public static class WPFFactory{public static FrameworkElement CreateButtonBar(this DialogBoxSettings settings,Graphics.BasicSettings basicSettings){if(settings==null)
throw new ArgumentNullException("settings");if(basicSettings==null)
throw new ArgumentNullException("basicSettings");if(settings.ControlButtons.Count<=0)
return new Canvas();bool toggleButtonFollows=!settings.ControlButtons.ButtonKindList.Any(btnKind=>btnKind==DefaultButtonKind.HideDetails);DefinedControl[] buttons=new DefinedControl[settings.ControlButtons.Count];for(int i=0;i<buttons.Length;++i){ButtonDef bt=settings.ControlButtons[i];Control element;if(toggleButtonFollows&&bt.Kind==DefaultButtonKind.ShowDetails)
element=CreateToggleControl(bt,basicSettings);else
element=CreateControl(bt,basicSettings);buttons[i]=new DefinedControl(element,bt);}
// Children are added in the same order as settings.ControlButtons, so an index into buttons is
// also a settings index. When no HideDetails button is defined, the ShowDetails button became a
// ToggleButton above. ToggleButton does not derive from Button, so the casts below leave it
// without IsDefault or IsCancel.
var bar=new ButtonBar(basicSettings,settings.ControlButtonLayout);foreach(DefinedControl b in buttons)
bar.Children.Add(b.Element);int defaultIndex=settings.DefaultControlButton;if(!CommonUtilities.IsValidIndex(buttons,defaultIndex))
defaultIndex=settings.FindDefaultControlButton();if(CommonUtilities.IsValidIndex(buttons,defaultIndex)){Button defaultElement=buttons[defaultIndex].Element as Button;if(defaultElement!=null)
defaultElement.IsDefault=true;}
// The cancel button follows the same rule as the default one: an out-of-range CancelControlButton
// falls back to FindCancelControlButton, and nothing is marked if that index is also out of range.
int cancelIndex=settings.CancelControlButton;if(!CommonUtilities.IsValidIndex(buttons,cancelIndex))
cancelIndex=settings.FindCancelControlButton();if(CommonUtilities.IsValidIndex(buttons,cancelIndex)){Button cancelElement=buttons[cancelIndex].Element as Button;if(cancelElement!=null)
cancelElement.IsCancel=true;}
// Focus is set in Loaded because the element must be in the visual tree before it can take
// keyboard focus. The index is range-checked only here, at creation time.
if(CommonUtilities.IsValidIndex(buttons,settings.PreselectedControlButton))
bar.Loaded+=(sender,e)=>buttons[settings.PreselectedControlButton].Element.Focus();return bar;}
/// <summary>
/// Pairs each created element with the ButtonDef it came from; both parts are required non-null.
/// </summary>
private struct DefinedControl{private readonly UIElement element;private readonly ButtonDef definition;public DefinedControl(UIElement element,ButtonDef definition){if(element==null)
throw new ArgumentNullException("element");if(definition==null)
throw new ArgumentNullException("definition");this.element=element;this.definition=definition;}
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
"CA1811:AvoidUncalledPrivateCode",Justification="The getter is supplied to provide a complete API, even though "+"it might not be used in the current implementation.")]public UIElement Element{get{return element;}}
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
"CA1811:AvoidUncalledPrivateCode",Justification="The getter is supplied to provide a complete API, even though "+"it might not be used in the current implementation.")]public ButtonDef Definition{get{return definition;}}}
/// <summary>
/// Lays out the buttons through a FlowManager. BottomCenter centers horizontal rows, BottomRight aligns rows to the
/// end, and RightSide stacks a column aligned to the start. Any other layout value throws.
/// </summary>
private class ButtonBar:Panel,IDetailsButton{private readonly Graphics.BasicSettings basicSettings;private readonly ControlButtonLayout layout;private readonly TwoLayeredGUI.FlowView.FlowManager<TwoLayeredGUI.FlowView.LinkedFlowItem<System.Windows.UIElement>>flowManager=new TwoLayeredGUI.FlowView.FlowManager<TwoLayeredGUI.FlowView.LinkedFlowItem<System.Windows.UIElement>>();private TwoLayeredGUI.FlowView.IFlowLines<TwoLayeredGUI.FlowView.LinkedFlowItem<System.Windows.UIElement>>buttonLines;public ButtonBar(Graphics.BasicSettings basicSettings,ControlButtonLayout layout){if(basicSettings==null)
throw new ArgumentNullException("basicSettings");this.basicSettings=basicSettings;switch(layout){case ControlButtonLayout.BottomCenter:flowManager.Alignment=FlowAlignment.Center;flowManager.Orientation=TwoLayeredGUI.FlowView.FlowOrientation.Horizontal;break;case ControlButtonLayout.BottomRight:flowManager.Alignment=FlowAlignment.End;flowManager.Orientation=TwoLayeredGUI.FlowView.FlowOrientation.Horizontal;break;case ControlButtonLayout.RightSide:flowManager.Alignment=FlowAlignment.Start;flowManager.Orientation=TwoLayeredGUI.FlowView.FlowOrientation.Vertical;break;default:throw new System.ComponentModel.InvalidEnumArgumentException("layout",(int)layout,typeof(ControlButtonLayout));}
// Storing the layout after the switch means an unsupported value has already thrown, so
// MeasureOverride and ArrangeOverride only ever see the three handled layouts.
this.layout=layout;}
/// <summary>
/// With no children the method returns before MakeLines, so buttonLines is not rebuilt.
/// </summary>
protected override Size MeasureOverride(Size availableSize){if(Children.Count<=0)
return Size.Empty;
// Measuring with unbounded space yields each child's natural size, which is then used only to size
// one shared cell.
foreach(var child in Children.Cast<UIElement>())
child.Measure(new Size(Double.PositiveInfinity,Double.PositiveInfinity));
var displayButtons=Children.Cast<UIElement>().Select(child=>child.DesiredSize).ToArray();
// Every button gets the same cell: the largest desired width and height, but never smaller than
// the adjusted minimum. With a minimum of 75x23 and children of 60x20 and 90x25, the cell is
// 90x25.
Size btnSize=new Size(basicSettings.AdjustedMinButtonWidth,basicSettings.AdjustedMinButtonHeight);
foreach(Size bt in displayButtons)
{if(bt.Width>btnSize.Width)
btnSize.Width=bt.Width;if(bt.Height>btnSize.Height)
btnSize.Height=bt.Height;}
double availableLength;
// For the RightSide layout the flow runs along Y, so the cell is swapped: the flow manager's width
// becomes the length along the flow (90x25 turns into 25x90), and item and line spacing swap too.
// An infinite extent becomes Int32.MaxValue so that MakeLines gets a finite bound.
if(layout==ControlButtonLayout.RightSide)
{flowManager.ItemSpacing=basicSettings.AdjustedVControlSpacing;flowManager.LineSpacing=basicSettings.AdjustedHControlSpacing;btnSize=new Size(btnSize.Height,btnSize.Width);availableLength=Double.IsInfinity(availableSize.Height)?Int32.MaxValue:availableSize.Height;}
else
{flowManager.ItemSpacing=basicSettings.AdjustedHControlSpacing;flowManager.LineSpacing=basicSettings.AdjustedVControlSpacing;availableLength=Double.IsInfinity(availableSize.Width)?Int32.MaxValue:availableSize.Width;}
// The lines are kept for ArrangeOverride, so arranging relies on the most recent measure pass. For
// RightSide, the lines are columns: their sizes add up across the width, and the longest one gives the
// height.
buttonLines=flowManager.MakeLines(availableLength,new TwoLayeredGUI.FlowView.UniformFlowSizeProvider<TwoLayeredGUI.FlowView.LinkedFlowItem<System.Windows.UIElement>>(
btnSize.Width,btnSize.Height),
Children.Cast<UIElement>().Select(child=>new TwoLayeredGUI.FlowView.LinkedFlowItem<System.Windows.UIElement>(child)));if(layout==ControlButtonLayout.RightSide)
return new Size(buttonLines.Sum(line=>line.Size),buttonLines.Max(line=>line.Length));else
return new Size(buttonLines.Max(line=>line.Length),buttonLines.Sum(line=>line.Size));}
/// <summary>
/// The extent along the flow direction (the height for RightSide) is passed on. LinkedObject is the
/// child element that was wrapped during measuring.
/// </summary>
protected override Size ArrangeOverride(Size finalSize){double actualOrthogonalSize=layout==ControlButtonLayout.RightSide?finalSize.Height:finalSize.Width;var layoutButtons=flowManager.PlaceItems(actualOrthogonalSize,buttonLines);foreach(var btn in layoutButtons)
btn.Item.Item.LinkedObject.Arrange(new Rect(btn.X,btn.Y,btn.Width,btn.Height));return finalSize;}
/// <summary>
/// Forwards the details state to every visual descendant that implements IDetailsButton, such as
/// the toggle button created for ShowDetails, so the bar can be addressed as one IDetailsButton.
/// </summary>
void IDetailsButton.UpdateDetailsState(bool detailsShown)
{foreach(IDetailsButton detButton in WPFUtilities.GetAllVisualChildren(this).OfType<IDetailsButton>())
detButton.UpdateDetailsState(detailsShown);}}
/// <summary>
/// basicSettings is not checked here; it goes straight to the DefinedButton constructor.
/// </summary>
public static Button CreateControl(this ButtonDef settings,Graphics.BasicSettings basicSettings){if(settings==null)
throw new ArgumentNullException("settings");Button result=new TwoLayeredGUI.WPF.DefinedButton(basicSettings,settings);return result;}
/// <summary>
/// Uses WPFUtilities.DefaultBasicSettings for sizing and spacing.
/// </summary>
public static Button CreateControl(this ButtonDef settings)
{return CreateControl(settings,WPFUtilities.DefaultBasicSettings);}
/// <summary>
/// CreateButtonBar uses this for the ShowDetails button when the bar has no separate HideDetails
/// button, so that one control switches between both states.
/// </summary>
public static ToggleButton
CreateToggleControl(this ButtonDef settings,Graphics.BasicSettings basicSettings){if(settings==null)
throw new ArgumentNullException("settings");var result=new TwoLayeredGUI.WPF.DefinedToggleButton(basicSettings,settings);return result;}
public static ToggleButton
CreateToggleControl(this ButtonDef settings)
{return CreateToggleControl(settings,WPFUtilities.DefaultBasicSettings);}
/// <summary>
/// Only the title is copied from the settings; the returned window holds no buttons.
/// </summary>
public static ButtonWindow CreateControl(this DialogBoxSettings settings){if(settings==null)
throw new ArgumentNullException("settings");var button=new ButtonWindow();button.Title=settings.Title;return button;}
/// <summary>
/// Without a disposal manager, the PropertyChanged handlers stay attached to input for as long as
/// input lives.
/// </summary>
public static InputControlDescriptor<UIElement> CreateInputControl(this InputValue input,InputControlFactoryFunc<UIElement> customControlFactory)
{return CreateInputControl(input,customControlFactory,null);}
/// <summary>
/// The input's runtime type must match its Kind, because each branch casts to it (for example, a
/// String kind needs a StringValue). Each built-in branch creates the editor first, then the link,
/// whose Value is set to InitialValue, and then the handler that mirrors Text and Enabled.
/// </summary>
public static InputControlDescriptor<UIElement> CreateInputControl(this InputValue input,InputControlFactoryFunc<UIElement> customControlFactory,IDisposalManager disposalManager){if(input==null)
throw new ArgumentNullException("input");InputControlDescriptor<UIElement> result;switch(input.Kind)
{case ValueKind.String:
{var lText=new Label
{Content=WPFUtilities.GetAccessString(input.Text),VerticalAlignment=VerticalAlignment.Center,IsEnabled=input.Enabled,};if(input.TextFont!=null)
WPFUtilities.ApplyFont(input.TextFont,lText);var tbText=new TextBox
{IsEnabled=input.Enabled,};lText.Target=tbText;if(input.ValueFont!=null)
WPFUtilities.ApplyFont(input.ValueFont,tbText);var link=new StringInputLink(tbText)
{Value=((StringValue)input).InitialValue
};System.ComponentModel.PropertyChangedEventHandler chg=
(sender,e)=>
{if(e.IncludesProperty("Text"))
lText.Content=WPFUtilities.GetAccessString(input.Text);if(e.IncludesProperty("Enabled"))
{lText.IsEnabled=input.Enabled;tbText.IsEnabled=input.Enabled;}};input.PropertyChanged+=chg;if(disposalManager!=null)
disposalManager.Disposing+=(sender,e)=>input.PropertyChanged-=chg;result=new InputControlDescriptor<UIElement>(input,lText,tbText,link);}
// The check box shows its own caption, so this descriptor has no separate label control.
break;case ValueKind.Boolean:
{var cBoolean=new CheckBox
{Content=WPFUtilities.GetAccessString(input.Text),IsEnabled=input.Enabled,};if(input.TextFont!=null)
WPFUtilities.ApplyFont(input.TextFont,cBoolean);System.ComponentModel.PropertyChangedEventHandler chg=
(sender,e)=>
{if(e.IncludesProperty("Text"))
cBoolean.Content=WPFUtilities.GetAccessString(input.Text);if(e.IncludesProperty("Enabled"))
cBoolean.IsEnabled=input.Enabled;};input.PropertyChanged+=chg;if(disposalManager!=null)
disposalManager.Disposing+=(sender,e)=>input.PropertyChanged-=chg;var link=new BooleanInputLink(cBoolean)
{Value=((BooleanValue)input).InitialValue,};result=new InputControlDescriptor<UIElement>(input,cBoolean,link);}
// The Int32Box is given the input's MinValue and MaxValue, so range limits are applied by the box
// itself.
break;case ValueKind.Int32:
{var int32Input=(Int32Value)input;var lNumber=new Label
{Content=WPFUtilities.GetAccessString(input.Text),VerticalAlignment=VerticalAlignment.Center,IsEnabled=input.Enabled,};if(input.TextFont!=null)
WPFUtilities.ApplyFont(input.TextFont,lNumber);var tbNumber=new Int32Box
{IsEnabled=input.Enabled,Minimum=int32Input.MinValue,Maximum=int32Input.MaxValue,};lNumber.Target=tbNumber;if(input.ValueFont!=null)
WPFUtilities.ApplyFont(input.ValueFont,tbNumber);var link=new Int32InputLink(tbNumber)
{Value=int32Input.InitialValue
};System.ComponentModel.PropertyChangedEventHandler chg=
(sender,e)=>
{if(e.IncludesProperty("Text"))
lNumber.Content=WPFUtilities.GetAccessString(input.Text);if(e.IncludesProperty("Enabled"))
{lNumber.IsEnabled=input.Enabled;tbNumber.IsEnabled=input.Enabled;}};input.PropertyChanged+=chg;if(disposalManager!=null)
disposalManager.Disposing+=(sender,e)=>input.PropertyChanged-=chg;result=new InputControlDescriptor<UIElement>(input,lNumber,tbNumber,link);}
// A plain TextBox is used here, and SingleInputLink parses its text only when the value is read.
break;case ValueKind.Single:
{var lNumber=new Label
{Content=WPFUtilities.GetAccessString(input.Text),VerticalAlignment=VerticalAlignment.Center,IsEnabled=input.Enabled,};if(input.TextFont!=null)
WPFUtilities.ApplyFont(input.TextFont,lNumber);var tbNumber=new TextBox
{IsEnabled=input.Enabled,};lNumber.Target=tbNumber;if(input.ValueFont!=null)
WPFUtilities.ApplyFont(input.ValueFont,tbNumber);var link=new SingleInputLink(tbNumber)
{Value=((SingleValue)input).InitialValue
};System.ComponentModel.PropertyChangedEventHandler chg=
(sender,e)=>
{if(e.IncludesProperty("Text"))
lNumber.Content=WPFUtilities.GetAccessString(input.Text);if(e.IncludesProperty("Enabled"))
{lNumber.IsEnabled=input.Enabled;tbNumber.IsEnabled=input.Enabled;}};input.PropertyChanged+=chg;if(disposalManager!=null)
disposalManager.Disposing+=(sender,e)=>input.PropertyChanged-=chg;result=new InputControlDescriptor<UIElement>(input,lNumber,tbNumber,link);}
// The enum factory is EnumInputFactory<ValueType>, created with (input, disposalManager), so input
// must be an EnumValue of that type. The finished descriptor is read from the factory's Value.
break;case ValueKind.Enum:
{Type factoryType=typeof(EnumInputFactory<>).MakeGenericType(input.ValueType);var factory=(Container<InputControlDescriptor<UIElement>>)Activator.CreateInstance(factoryType,input,disposalManager);result=factory.Value;}
// Every kind not handled above counts as custom. A missing factory, or a factory that returns
// null, throws ArgumentException.
break;default:
{if(customControlFactory==null)
throw new ArgumentException("input is a custom value, but customControlFactory is null.");result=customControlFactory(new InputControlFactoryArgs(input,disposalManager));if(result==null)
throw new ArgumentException("The customControlFactory function returned null.");}
break;}
// This applies to all kinds, custom ones included. EditorControl is replaced by the plain editor
// when there are no edit commands, and otherwise by a panel holding the editor and an edit button.
result.EditorControl=AddEditCommands(input,result.EditorControl,result.Link);return result;}
public static InputControlDescriptor<UIElement>[] CreateInputControls(this IEnumerable<InputValue> values,InputControlFactoryFunc<UIElement> customControlFactory)
{return CreateInputControls(values,customControlFactory,null);}
/// <summary>
/// values is read into an array once, and the result keeps its order and length. A null element
/// throws, and controls already created for earlier elements are discarded.
/// </summary>
public static InputControlDescriptor<UIElement>[] CreateInputControls(this IEnumerable<InputValue> values,InputControlFactoryFunc<UIElement> customControlFactory,IDisposalManager disposalManager){if(values==null)
throw new ArgumentNullException("values");InputValue[] inputValues=values.ToArray();InputControlDescriptor<UIElement>[] result=new InputControlDescriptor<UIElement>[inputValues.Length];for(int i=0;i<inputValues.Length;++i)
{InputValue input=inputValues[i];if(input==null)
throw new ArgumentNullException("One of the elements of values was null.",(Exception)null);InputControlDescriptor<UIElement> iv=CreateInputControl(input,customControlFactory,disposalManager);result[i]=iv;}
return result;}
/// <summary>
/// Changed fires on every TextChanged, which includes text set through the Value setter.
/// </summary>
private class StringInputLink:IInputControlLink{private readonly System.Windows.Controls.TextBox control;public StringInputLink(System.Windows.Controls.TextBox control)
{if(control==null)
throw new ArgumentNullException("control");this.control=control;control.TextChanged+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};}
/// <summary>
/// Setting null gives empty text; any other object is shown through its ToString.
/// </summary>
public object Value
{get{return control.Text;}set
{control.Text=(value??"").ToString();}}public event EventHandler Changed;}
/// <summary>
/// Both Checked and Unchecked raise Changed, so either direction of a toggle is reported.
/// </summary>
private class BooleanInputLink:IInputControlLink{private readonly System.Windows.Controls.CheckBox control;public BooleanInputLink(System.Windows.Controls.CheckBox control)
{if(control==null)
throw new ArgumentNullException("control");this.control=control;control.Checked+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};control.Unchecked+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};}
/// <summary>
/// The getter returns the nullable IsChecked, which is boxed as null when indeterminate. The setter
/// accepts only a boxed bool and throws ArgumentException for anything else, including null.
/// </summary>
public object Value
{get{return control.IsChecked;}set
{if(value is bool)
control.IsChecked=(bool)value;else
throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
"{0} expected, but {1} assigned.",typeof(bool).FullName,value==null?"null":value.GetType().FullName));}}
public event EventHandler Changed;}
private class Int32InputLink:IInputControlLink{private readonly TwoLayeredGUI.WPF.Int32Box control;public Int32InputLink(TwoLayeredGUI.WPF.Int32Box control){if(control==null)
throw new ArgumentNullException("control");this.control=control;control.ValueChanged+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};}
/// <summary>
/// The setter unboxes to int, so only a boxed Int32 can be assigned; a boxed long, for example,
/// throws InvalidCastException.
/// </summary>
public object Value
{get{return control.Value;}set
{control.Value=(int)value;}}
public event EventHandler Changed;}
private class SingleInputLink:IInputControlLink{private readonly System.Windows.Controls.TextBox control;public SingleInputLink(System.Windows.Controls.TextBox control)
{if(control==null)
throw new ArgumentNullException("control");this.control=control;control.TextChanged+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};}
/// <summary>
/// The getter parses the text with the current culture, and text that does not parse gives 0 (for
/// example "abc" reads as 0f). The setter writes value.ToString(), which also uses the current
/// culture, so set and get agree within one culture.
/// </summary>
public object Value
{get{float value;if(float.TryParse(control.Text,out value))
return value;else
return 0f;}set
{control.Text=(value??"").ToString();}}public event EventHandler Changed;}
/// <summary>
/// Changed is raised on SelectionChanged, including the selection made when Value is assigned.
/// </summary>
private class EnumInputLink<T>:IInputControlLink{private readonly ComboBox control;public EnumInputLink(ComboBox control)
{if(control==null)
throw new ArgumentNullException("control");this.control=control;control.SelectionChanged+=(sender,e)=>
{if(Changed!=null)
Changed(this,new EventArgs());};}
/// <summary>
/// The getter maps the selected list item back to its value through EnumValue&lt;T&gt;, and gives
/// default(T) when nothing is selected. The setter accepts a T, or null when T is a reference type,
/// and selects the index found by IndexOfListItem.
/// </summary>
public object Value
{get
{if(control.SelectedItem!=null)
return EnumValue<T>.ValueOfListItem(control.SelectedItem);else
return default(T);}set
{if((value is T)||(!typeof(T).IsValueType&&(value==null)))
control.SelectedIndex=EnumValue<T>.IndexOfListItem(control.Items,(T)value);else
throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
"{0} expected, but {1} assigned.",typeof(T).FullName,value.GetType().FullName));}}
public event EventHandler Changed;}
/// <summary>
/// Built through reflection by CreateInputControl; the descriptor is exposed as Value. The
/// non-editable combo box lists ListItems in order. Its selection is set from
/// Values.IndexOf(InitialValue), and then set again by the link's Value setter.
/// </summary>
private sealed class EnumInputFactory<T>:Container<InputControlDescriptor<UIElement>>{public EnumInputFactory(EnumValue<T> inputVal,IDisposalManager disposalManager){if(inputVal==null)
throw new ArgumentNullException("inputVal");var lText=new Label
{Content=WPFUtilities.GetAccessString(inputVal.Text),VerticalAlignment=VerticalAlignment.Center,IsEnabled=inputVal.Enabled,};if(inputVal.TextFont!=null)
WPFUtilities.ApplyFont(inputVal.TextFont,lText);var cb=new ComboBox
{IsEditable=false,IsEnabled=inputVal.Enabled,};foreach(object listItem in inputVal.ListItems)
cb.Items.Add(listItem);cb.SelectedIndex=inputVal.Values.IndexOf(inputVal.InitialValue);lText.Target=cb;if(inputVal.ValueFont!=null)
WPFUtilities.ApplyFont(inputVal.ValueFont,cb);var link=new EnumInputLink<T>(cb){Value=inputVal.InitialValue};System.ComponentModel.PropertyChangedEventHandler chg=
(sender,e)=>
{if(e.IncludesProperty("Text"))
lText.Content=WPFUtilities.GetAccessString(inputVal.Text);if(e.IncludesProperty("Enabled"))
{lText.IsEnabled=inputVal.Enabled;cb.IsEnabled=inputVal.Enabled;}};inputVal.PropertyChanged+=chg;if(disposalManager!=null)
disposalManager.Disposing+=(sender,e)=>inputVal.PropertyChanged-=chg;this.Value=new InputControlDescriptor<UIElement>(inputVal,lText,cb,link);}}
/// <summary>
/// Creates ValueEditFactory&lt;ValueType&gt; with (input, editorElement, link) through reflection,
/// so input must be a TypedInputValue of that value type.
/// </summary>
private static UIElement AddEditCommands(InputValue input,UIElement editorElement,IInputControlLink link)
{if(input==null)
throw new ArgumentNullException("input");if(editorElement==null)
throw new ArgumentNullException("editorElement");if(link==null)
throw new ArgumentNullException("link");Type factoryType=typeof(ValueEditFactory<>).MakeGenericType(input.ValueType);var factory=(Container<UIElement>)Activator.CreateInstance(factoryType,input,editorElement,link);return factory.Value;}
/// <summary>
/// With no edit commands, the editor is returned unchanged and the method returns before the panel
/// code at its end. One command becomes a button that calls that command directly. Two or more
/// become a button that opens a menu with one item per command. Each command gets the link, so it
/// can read and write the editor's value.
/// </summary>
private class ValueEditFactory<T>:Container<UIElement>{private const string DefaultButtonText="···";public ValueEditFactory(TypedInputValue<T> input,UIElement editorElement,IInputControlLink link){if(input==null)
throw new ArgumentNullException("input");if(editorElement==null)
throw new ArgumentNullException("editorElement");if(link==null)
throw new ArgumentNullException("link");int buttonCount=input.EditCommands.Count;switch(buttonCount)
{case 0:
this.Value=editorElement;return;case 1:
{var cmd=input.EditCommands[0];var btEdit=new Button();if(cmd.HasIcon)
{var image=new Image();var bitmapImage=WPFUtilities.LoadBitmap(cmd.Icon);image.Source=bitmapImage;image.Width=bitmapImage.PixelWidth;image.Height=bitmapImage.PixelHeight;btEdit.Content=image;}
else
btEdit.Content=DefaultButtonText;btEdit.Click+=(sender,e)=>cmd.InvokeEditor(link);this.Value=btEdit;}
// The menu is placed below the button and opened by its Click. Each MenuItem gets its own handler,
// which captures currentCmd for that item.
break;default:
{var btEdit=new Button();btEdit.Content=DefaultButtonText;var menu=new ContextMenu();menu.PlacementTarget=btEdit;menu.Placement=PlacementMode.Bottom;btEdit.Click+=(sender,e)=>menu.IsOpen=true;foreach(EditValueCommand<T> currentCmd in input.EditCommands)
{var mi=new MenuItem();if(currentCmd.HasIcon)
{var image=new Image();var bitmapImage=WPFUtilities.LoadBitmap(currentCmd.Icon);image.Source=bitmapImage;image.Width=bitmapImage.PixelWidth;image.Height=bitmapImage.PixelHeight;mi.Icon=image;}
// A command without a display name gets a menu item with no header text, shown only by its icon if
// it has one.
if(currentCmd.HasDisplayName)
mi.Header=WPFUtilities.GetAccessString(currentCmd.DisplayName);menu.Items.Add(mi);mi.Click+=(sender,e)=>currentCmd.InvokeEditor(link);}
this.Value=btEdit;}
break;}
// The edit button starts with input.Enabled and is then bound to the editor's IsEnabled, so it
// follows when the PropertyChanged handler enables or disables the editor. The button is docked
// right and added first, so the editor, added last, fills the remaining width.
this.Value.IsEnabled=input.Enabled;WPFUtilities.CreateBinding(this.Value,UIElement.IsEnabledProperty,
editorElement,UIElement.IsEnabledProperty);var panel=new DockPanel();DockPanel.SetDock(this.Value,Dock.Right);panel.Children.Add(this.Value);panel.Children.Add(editorElement);this.Value=panel;}}}}
