using System;
using System.ComponentModel;

namespace TwoLayeredGUI.Graphics {
  /// <summary>
  /// Grants access to basic settings about the layout of the user interface.
  /// </summary>
  public class BasicSettings : INotifyPropertyChanging, INotifyPropertyChanged {

    #region Property change handling

    /// <summary>
    /// Raises the <see cref="PropertyChanging"/> event.
    /// </summary>
    /// <param name="e">A <see cref="PropertyChangingEventArgs"/> describing the occurring property change.</param>
    /// <seealso cref="PropertyChanging"/>
    protected virtual void OnPropertyChanging(PropertyChangingEventArgs e) {
      if (this.PropertyChanging != null) this.PropertyChanging(this, e);
    }
    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="e">A <see cref="PropertyChangedEventArgs"/> describing the property that was changed.</param>
    /// <seealso cref="PropertyChanged"/>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
      if (this.PropertyChanged != null) this.PropertyChanged(this, e);
    }
    /// <summary>
    /// Occurs before the value of some property is going to be changed.
    /// </summary>
    /// <seealso cref="OnPropertyChanging"/>
    public event PropertyChangingEventHandler PropertyChanging;
    /// <summary>
    /// Occurs after the value of some property has been changed.
    /// </summary>
    /// <seealso cref="OnPropertyChanged"/>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Private backing fields

    /// <summary>
    /// There is no initializer, so the line height starts at 0 and every Adjusted value is 0 until
    /// LineHeight is assigned.
    /// </summary>
    private double   lineHeight;
    /// <summary>
    /// All fields from here on, except the maximum window sizes, the flag and the icon, are
    /// multiples of LineHeight. Each Adjusted property multiplies the stored factor by lineHeight.
    /// </summary>
    private double   buttonBarOffset      = 0.8;
    private double   minButtonWidth       = 5;
    private double   minButtonHeight      = 1.6;
    private double   windowPadding        = 1;
    private double   labelSpacing         = 0.7;
    private double   hControlSpacing      = 0.4;
    private double   vControlSpacing      = 0.3;
    private double   controlListSpacing   = 0.2;

    // Please note that the default text box dimensions are relative.
    private double   wideTextBoxWidth     = 60;
    /// <summary>
    /// Example: with LineHeight 20, the wide text box is 60 × 20 = 1200 wide and 10 × 20 = 200
    /// high.
    /// </summary>
    private double   wideTextBoxHeight    = 10;
    private double   tallTextBoxWidth     = 10;
    private double   tallTextBoxHeight    = 50;

    // The default minimum dimensions are relative as well.
    private double   minDialogBoxWidth    = 41;
    private double   minDialogBoxHeight   = 25;
    /// <summary>
    /// These two are absolute device-independent values, not LineHeight multiples. Zero or less
    /// means no limit, and they start at 0.
    /// </summary>
    private double   maxWindowWidth;
    private double   maxWindowHeight;

    private double   adornerSideBarWidth  = 8;
    private double   headerBarHeight      = 5.5;
    private double   indentation          = 1.6;
    private bool     suppressButtonIcons  = true;
    /// <summary>
    /// The provider stores only a resource name, looked up in this library's assembly. The bitmap
    /// is not read until GetPngStream is called. Each settings instance gets its own provider.
    /// </summary>
    private IBitmapProvider validationErrorIcon = new ManifestResourceBitmapProvider("validationError");

    #endregion

    /// <summary>
    /// Gets or sets the value the user interface employs to lay out its peripheral components.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the anticipated height of a button in device-independent units.</value>
    /// <remarks>
    /// <para>
    /// The height of the edit sheets in a dialog box should be approximately at 80% of this value.
    /// </para>
    /// </remarks>
    public double LineHeight {
      get {
        return this.lineHeight;
      }
      set {
        // As with the other doubles, the comparison is exact: assigning NaN over NaN always raises
        // events.
        if (this.lineHeight != value) {
          // A null property name signals that all properties may have changed. Every Adjusted
          // value depends on lineHeight, so naming them one by one would be needed otherwise.
          this.OnPropertyChanging(new PropertyChangingEventArgs(null));
          this.lineHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs(null));
        }
      }
    }
    /// <summary>
    /// Gets or sets the maximum width of a window.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the maximum width in device-independent units; zero or less means no restriction.</value>
    public double MaxWindowWidth {
      get {
        return this.maxWindowWidth;
      }
      set {
        if (this.maxWindowWidth != value) {
          // The restricted minimum width depends on this value, so it is announced too. The
          // Changing events go outer to inner and the Changed events inner to outer, so the
          // notifications nest.
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedRestrictedMinDialogBoxWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MaxWindowWidth"));
          this.maxWindowWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MaxWindowWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedRestrictedMinDialogBoxWidth"));
        }
      }
    }
    /// <summary>
    /// Gets or sets the maximum height of a window.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the maximum height in device-independent units; zero or less means no restriction.</value>
    public double MaxWindowHeight {
      get {
        return this.maxWindowHeight;
      }
      set {
        if (this.maxWindowHeight != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedRestrictedMinDialogBoxHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MaxWindowHeight"));
          this.maxWindowHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MaxWindowHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedRestrictedMinDialogBoxHeight"));
        }
      }
    }
    /// <summary>
    /// Gets or sets the offset of the dialog box button bar from the maximum size of the dialog box.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the offset of the button bar in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 0.8.</remarks>
    public double ButtonBarOffset {
      get {
        return this.buttonBarOffset;
      }
      set {
        if (this.buttonBarOffset != value) {
          // Every factor setter announces its Adjusted counterpart alongside itself. A new factor
          // property must do the same, or bound views will keep a stale computed value.
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedButtonBarOffset"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("ButtonBarOffset"));
          this.buttonBarOffset = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("ButtonBarOffset"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedButtonBarOffset"));
        }
      }
    }
    /// <summary>
    /// Gets the calculated offset of the dialog box button bar from the maximum size of the dialog box.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the offset of the button bar in device-independent units.</value>
    public double AdjustedButtonBarOffset {
      get {
        // Example: with LineHeight 20, the default offset is 20 × 0.8 = 16.
        return this.lineHeight * this.buttonBarOffset;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the minimum horizontal size of a dialog box button.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the minimum horizontal size of a dialog box button in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 5.</remarks>
    public double MinButtonWidth {
      get {
        return this.minButtonWidth;
      }
      set {
        if (this.minButtonWidth != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedMinButtonWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MinButtonWidth"));
          this.minButtonWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MinButtonWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedMinButtonWidth"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated minimum horizontal size of a dialog box button.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the minimum horizontal size of a dialog box button in device-independent units.</value>
    public double AdjustedMinButtonWidth {
      get {
        // Example: with LineHeight 20, the default minimum button width is 20 × 5 = 100.
        return this.lineHeight * this.minButtonWidth;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the minimum vertical size of a dialog box button.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the minimum vertical size of a dialog box button in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 1.6.</remarks>
    public double MinButtonHeight {
      get {
        return this.minButtonHeight;
      }
      set {
        if (this.minButtonHeight != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedMinButtonHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MinButtonHeight"));
          this.minButtonHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MinButtonHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedMinButtonHeight"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated minimum vertical size of a dialog box button.
    /// </summary>
    /// <value>A <see cref="double"/> value specifying the minimum vertical size of a dialog box button in device-independent units.</value>
    public double AdjustedMinButtonHeight {
      get {
        // Example: with LineHeight 20, the default minimum button height is 20 × 1.6 = 32.
        return this.lineHeight * this.minButtonHeight;
      }
    }
    /// <summary>
    /// Gets or sets the padding between the window border and the dialog box.
    /// </summary>
    /// <value>A <see cref="double"/> value indicating the padding in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 1.</remarks>
    public double WindowPadding {
      get {
        return this.windowPadding;
      }
      set {
        if (this.windowPadding != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedWindowPadding"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("WindowPadding"));
          this.windowPadding = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("WindowPadding"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedWindowPadding"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated padding between the window border and the dialog box.
    /// </summary>
    /// <value>A <see cref="double"/> value indicating the padding in device-independent units.</value>
    public double AdjustedWindowPadding {
      get {
        // Example: with LineHeight 20, the default padding is 20 × 1 = 20.
        return this.lineHeight * this.windowPadding;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the spacing between adjancent labels in dialog boxes.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 0.7.</remarks>
    public double LabelSpacing {
      get {
        return this.labelSpacing;
      }
      set {
        if (this.labelSpacing != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedLabelSpacing"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("LabelSpacing"));
          this.labelSpacing = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("LabelSpacing"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedLabelSpacing"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated spacing between adjancent labels in dialog boxes.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in device-independent units.</value>
    public double AdjustedLabelSpacing {
      get {
        return this.lineHeight * this.labelSpacing;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the spacing between adjancent controls in dialog boxes in horizontal direction.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 0.4.</remarks>
    public double HControlSpacing {
      get {
        return this.hControlSpacing;
      }
      set {
        if (this.hControlSpacing != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedHControlSpacing"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("HControlSpacing"));
          this.hControlSpacing = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("HControlSpacing"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedHControlSpacing"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated spacing between adjancent controls in dialog boxes in horizontal direction.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in device-independent units.</value>
    public double AdjustedHControlSpacing {
      get {
        return this.lineHeight * this.hControlSpacing;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the spacing between adjancent controls in dialog boxes in vertical direction.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 0.3.</remarks>
    public double VControlSpacing {
      get {
        return this.vControlSpacing;
      }
      set {
        if (this.vControlSpacing != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedVControlSpacing"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("VControlSpacing"));
          this.vControlSpacing = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("VControlSpacing"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedVControlSpacing"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated spacing between adjancent controls in dialog boxes in vertical direction.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in device-independent units.</value>
    public double AdjustedVControlSpacing {
      get {
        return this.lineHeight * this.vControlSpacing;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating the spacing between two adjancent list items.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 0.2.</remarks>
    public double ControlListSpacing {
      get {
        return this.controlListSpacing;
      }
      set {
        if (this.controlListSpacing != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedControlListSpacing"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("ControlListSpacing"));
          this.controlListSpacing = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("ControlListSpacing"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedControlListSpacing"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated spacing between two adjancent list items.
    /// </summary>
    /// <value>A <see cref="double"/> value of the spacing in device-independent units.</value>
    public double AdjustedControlListSpacing {
      get {
        return this.lineHeight * this.controlListSpacing;
      }
    }
    /// <summary>
    /// Gets or sets the width of regular text boxes in dialog boxes in a locale formatted in wide-with-short style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the width in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>
    /// <para>English is in wide-with-short style.</para>
    /// <para>The default value is 60.</para>
    /// </remarks>
    public double WideTextBoxWidth {
      get {
        return this.wideTextBoxWidth;
      }
      set {
        if (this.wideTextBoxWidth != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedWideTextBoxWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("WideTextBoxWidth"));
          this.wideTextBoxWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("WideTextBoxWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedWideTextBoxWidth"));
        }
      }
    }
    /// <summary>
    /// Gets the calculated width of regular text boxes in dialog boxes in a locale formatted in wide-with-short style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the width in device-independent units.</value>
    public double AdjustedWideTextBoxWidth {
      get {
        return this.lineHeight * this.wideTextBoxWidth;
      }
    }
    /// <summary>
    /// Gets or sets the height of regular text boxes in dialog boxes in a locale formatted in wide-with-short style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the height in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 10.</remarks>
    public double WideTextBoxHeight {
      get {
        return this.wideTextBoxHeight;
      }
      set {
        if (this.wideTextBoxHeight != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedWideTextBoxHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("WideTextBoxHeight"));
          this.wideTextBoxHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("WideTextBoxHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedWideTextBoxHeight"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated height of regular text boxes in dialog boxes in a locale formatted in wide-with-short style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the height in device-independent units.</value>
    public double AdjustedWideTextBoxHeight {
      get {
        return this.lineHeight * this.wideTextBoxHeight;
      }
    }
    /// <summary>
    /// Gets or sets the width of regular text boxes in dialog boxes in a locale formatted in tall-with-narrow style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the width in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>
    /// <para>English is in wide-with-short style while most East Asian languages are in tall-with-narrow style.</para>
    /// <para>The default value is 10.</para>
    /// </remarks>
    public double TallTextBoxWidth {
      get {
        return this.tallTextBoxWidth;
      }
      set {
        if (this.tallTextBoxWidth != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedTallTextBoxWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("TallTextBoxWidth"));
          this.tallTextBoxWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("TallTextBoxWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedTallTextBoxWidth"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated width of regular text boxes in dialog boxes in a locale formatted in tall-with-narrow style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the width in device-independent units.</value>
    public double AdjustedTallTextBoxWidth {
      get {
        return this.lineHeight * this.tallTextBoxWidth;
      }
    }
    /// <summary>
    /// Gets or sets the height of regular text boxes in dialog boxes in a locale formatted in tall-with-narrow style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the height in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 50.</remarks>
    public double TallTextBoxHeight {
      get {
        return this.tallTextBoxHeight;
      }
      set {
        if (this.tallTextBoxHeight != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedTallTextBoxHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("TallTextBoxHeight"));
          this.tallTextBoxHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("TallTextBoxHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedTallTextBoxHeight"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated height of regular text boxes in dialog boxes in a locale formatted in tall-with-narrow style.
    /// </summary>
    /// <value>A <see cref="double"/> value of the height in device-independent units.</value>
    public double AdjustedTallTextBoxHeight {
      get {
        return this.lineHeight * this.tallTextBoxHeight;
      }
    }
    /// <summary>
    /// Gets or sets the minimum width of dialog boxes when the content of the dialog box is taking in account.
    /// </summary>
    /// <value>A <see cref="double"/> value of the minimum width in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 41.</remarks>
    public double MinDialogBoxWidth {
      get {
        return this.minDialogBoxWidth;
      }
      set {
        if (this.minDialogBoxWidth != value) {
          // Both the adjusted and the restricted minimum width derive from this factor, so all
          // three names are raised, nested in the same order as for the other setters.
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedRestrictedMinDialogBoxWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedMinDialogBoxWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MinDialogBoxWidth"));
          this.minDialogBoxWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MinDialogBoxWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedMinDialogBoxWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedRestrictedMinDialogBoxWidth"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated minimum width of dialog boxes when the content of the dialog box is taking in account.
    /// </summary>
    /// <value>A <see cref="double"/> value of the minimum width in device-independent units.</value>
    public double AdjustedMinDialogBoxWidth {
      get {
        return this.lineHeight * this.minDialogBoxWidth;
      }
    }
    /// <summary>
    /// The computed minimum width is capped by MaxWindowWidth only when that limit is positive.
    /// Example: with LineHeight 20 the minimum is 41 × 20 = 820. MaxWindowWidth 600 gives 600,
    /// while 0 or -5 gives 820. The value can drop below 820, but never rises above it.
    /// </summary>
    public double AdjustedRestrictedMinDialogBoxWidth {
      get {
        if (this.maxWindowWidth > 0) return Math.Min(this.maxWindowWidth, this.AdjustedMinDialogBoxWidth);
        else return this.AdjustedMinDialogBoxWidth;
      }
    }
    /// <summary>
    /// Gets or sets the minimum height of dialog boxes when the content of the dialog box is taking in account.
    /// </summary>
    /// <value>A <see cref="double"/> value of the minimum height in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 25.</remarks>
    public double MinDialogBoxHeight {
      get {
        return this.minDialogBoxHeight;
      }
      set {
        if (this.minDialogBoxHeight != value) {
          // Both derived heights depend on this factor, so they are announced around the factor's
          // own events.
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedRestrictedMinDialogBoxHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedMinDialogBoxHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("MinDialogBoxHeight"));
          this.minDialogBoxHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("MinDialogBoxHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedMinDialogBoxHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedRestrictedMinDialogBoxHeight"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the calculated minimum height of dialog boxes when the content of the dialog box is taking in account.
    /// </summary>
    /// <value>A <see cref="double"/> value of the minimum height in device-independent units.</value>
    public double AdjustedMinDialogBoxHeight {
      get {
        return this.lineHeight * this.minDialogBoxHeight;
      }
    }
    /// <summary>
    /// Example: with LineHeight 20 the minimum height is 25 × 20 = 500. MaxWindowHeight 400 gives
    /// 400, while 0 or less leaves 500.
    /// </summary>
    public double AdjustedRestrictedMinDialogBoxHeight {
      get {
        if (this.maxWindowHeight > 0) return Math.Min(this.maxWindowHeight, this.AdjustedMinDialogBoxHeight);
        else return this.AdjustedMinDialogBoxHeight;
      }
    }
    /// <summary>
    /// Gets or sets the width of the bar that puts some colored adorners beside stack panels and tool containers.
    /// </summary>
    /// <value>A <see cref="double"/> value for the width of the side adorner in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 8.</remarks>
    public double AdornerSideBarWidth {
      get {
        return this.adornerSideBarWidth;
      }
      set {
        if (this.adornerSideBarWidth != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedAdornerSideBarWidth"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdornerSideBarWidth"));
          this.adornerSideBarWidth = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdornerSideBarWidth"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedAdornerSideBarWidth"));
        }
      }
    }
    /// <summary>
    /// Gets a value indicating the width of the bar that puts some colored adorners beside stack panels and tool containers.
    /// </summary>
    /// <value>A <see cref="double"/> value for the width of the side adorner in device-independent units.</value>
    public double AdjustedAdornerSideBarWidth {
      get {
        return this.lineHeight * this.adornerSideBarWidth;
      }
    }
    /// <summary>
    /// Gets or sets the height of the header bar in scrolling frames.
    /// </summary>
    /// <value>A <see cref="double"/> value for the height of the header bar in <see cref="LineHeight"/> lengths.</value>
    /// <remarks>The default value is 5.5.</remarks>
    public double HeaderBarHeight {
      get {
        return this.headerBarHeight;
      }
      set {
        if (this.headerBarHeight != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedHeaderBarHeight"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("HeaderBarHeight"));
          this.headerBarHeight = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("HeaderBarHeight"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedHeaderBarHeight"));
        }
      }
    }
    /// <summary>
    /// Gets the height of the header bar in scrolling frames.
    /// </summary>
    /// <value>A <see cref="double"/> value for the height of the header bar in device-independent units.</value>
    public double AdjustedHeaderBarHeight {
      get {
        // Example: with LineHeight 20, the default header bar is 20 × 5.5 = 110 high.
        return this.lineHeight * this.headerBarHeight;
      }
    }
    /// <summary>
    /// Gets or sets the indentaion of list views at one level.
    /// </summary>
    /// <value>A <see cref="double"/> value indicating the amount of indentaion in <see cref="LineHeight"/> lenghts.</value>
    /// <remarks>The default value is 1.6.</remarks>
    public double Indentation {
      get {
        return this.indentation;
      }
      set {
        if (this.indentation != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("AdjustedIndentation"));
          this.OnPropertyChanging(new PropertyChangingEventArgs("Indentation"));
          this.indentation = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Indentation"));
          this.OnPropertyChanged(new PropertyChangedEventArgs("AdjustedIndentation"));
        }
      }
    }
    /// <summary>
    /// Gets the indentaion of list views at one level in device-independent units.
    /// </summary>
    /// <value>A <see cref="double"/> value indicating the amount of indentaion.</value>
    public double AdjustedIndentation {
      get {
        // Example: with LineHeight 20, one indentation level is 20 × 1.6 = 32.
        return this.lineHeight * this.indentation;
      }
    }
    /// <summary>
    /// Gets or sets whether to suppress the icons on dialog box buttons.
    /// </summary>
    /// <value><see langword="true"/> if the icon should be suppressed; otherwise, <see langword="false"/>.</value>
    /// <remarks>The default value is <see langword="true"/>.</remarks>
    public bool SuppressButtonIcons {
      get {
        return this.suppressButtonIcons;
      }
      set {
        if (this.suppressButtonIcons != value) {
          // This is a plain flag, not scaled by LineHeight, so there is no Adjusted counterpart to
          // announce.
          this.OnPropertyChanging(new PropertyChangingEventArgs("SuppressButtonIcons"));
          this.suppressButtonIcons = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("SuppressButtonIcons"));
        }
      }
    }
    /// <summary>
    /// Gets or sets the icon that indicates the presence of validation error.
    /// </summary>
    /// <value>A <see cref="IBitmapProvider"/> implementation offering the icon.</value>
    public IBitmapProvider ValidationErrorIcon {
      get {
        return this.validationErrorIcon;
      }

      set {
        // The operands are typed as an interface, so != compares references. A distinct but
        // equivalent provider still raises events. Null is accepted as a value.
        if (this.validationErrorIcon != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("ValidationErrorIcon"));
          this.validationErrorIcon = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("ValidationErrorIcon"));
        }
      }
    }
  }
}
