using System;
using System.ComponentModel;
using System.Linq;

namespace TwoLayeredGUI.Graphics {
  /// <summary>
  /// Represents any font that is supported by the controlling layer.
  /// </summary>
  [Serializable]
  public class Font :
        ICloneable
    ,   INotifyPropertyChanging
    ,   INotifyPropertyChanged
  {
    /// <summary>
    /// These initializers apply to every constructor, so a font starts as Default, 10 point,
    /// regular weight and upright unless a constructor sets otherwise. The name stays null unless
    /// one is given.
    /// </summary>
    private GenericFont   fontType  = GenericFont.Default;
    private string        name;
    private float         size      = 10;
    private bool          bold      = false;
    private bool          italic    = false;

    #region Constructors and cloning

    /// <summary>
    /// Initializes an actually uninitialized instance of the <see cref="Font"/> class.
    /// </summary>
    /// <remarks>
    /// <para>This method is usually invoked to create font object for serialization purpose only.</para>
    /// <para>The font created by this method will have type <see cref="GenericFont.Default"/>.</para>
    /// </remarks>
    public Font() {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified generic font type.
    /// </summary>
    /// <param name="fontType">the generic font type of this new font.</param>
    public Font(GenericFont fontType) {
      // The accepted constants are listed by hand instead of checked with Enum.IsDefined. A
      // constant added to GenericFont must also be added here and in the FontType setter, or both
      // will reject it.
      switch (fontType) {
        // Well-known constants are ok.
        case GenericFont.Custom:
        case GenericFont.Default:
        case GenericFont.SansSerif:
        case GenericFont.Serif:
        case GenericFont.Monospace:
          this.fontType = fontType;
          break;

        // Anything else is out of range.
        default:
          throw new ArgumentOutOfRangeException("fontType");
      }
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified generic font type, size,
    /// weight, and style.
    /// </summary>
    /// <param name="fontType">the generic font type of this new font.</param>
    /// <param name="size">the size in point of this new font.</param>
    public Font(GenericFont fontType, float size) : this(fontType) {
      this.size = size;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified generic font type and styling.
    /// </summary>
    /// <param name="fontType">the generic font type of this new font.</param>
    /// <param name="bold">a <see cref="bool"/> value indicating whether this font should be boldface; <see langword="true"/> for boldface: otherwise, <see langword="false"/>.</param>
    /// <param name="italic">a <see cref="bool"/> value indicating whether this font should be italic;
    /// <see langword="true"/> for italic; otherwise <see langword="false"/>.</param>
    public Font(GenericFont fontType, bool bold, bool italic) : this(fontType) {
      this.bold     = bold;
      this.italic   = italic;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified generic font type and styling.
    /// </summary>
    /// <param name="fontType">the generic font type of this new font.</param>
    /// <param name="size">the size in point of this new font.</param>
    /// <param name="bold">a <see cref="bool"/> value indicating whether this font should be boldface; <see langword="true"/> for boldface: otherwise, <see langword="false"/>.</param>
    /// <param name="italic">a <see cref="bool"/> value indicating whether this font should be italic;
    /// <see langword="true"/> for italic; otherwise <see langword="false"/>.</param>
    public Font(GenericFont fontType, float size, bool bold, bool italic) : this(fontType, bold, italic) {
      // The chained constructor checks the type first, so an unknown type throws before the size
      // is stored.
      this.size     = size;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified font name, size,
    /// weight, and style.
    /// </summary>
    /// <param name="name">the name of the font.</param>
    public Font(string name) {
      // The name constructors leave the font type at GenericFont.Default; they do not switch it to
      // Custom.
      this.name = name;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified font name, size,
    /// weight, and style.
    /// </summary>
    /// <param name="name">the name of the font.</param>
    /// <param name="size">the size in point of this new font.</param>
    public Font(string name, float size) {
      this.name = name;
      this.size = size;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified font name, size,
    /// weight, and style.
    /// </summary>
    /// <param name="name">the name of the font.</param>
    /// <param name="bold">a <see cref="bool"/> value indicating whether this font should be boldface; <see langword="true"/> for boldface: otherwise, <see langword="false"/>.</param>
    /// <param name="italic">a <see cref="bool"/> value indicating whether this font should be italic;
    /// <see langword="true"/> for italic; otherwise <see langword="false"/>.</param>
    public Font(string name, bool bold, bool italic) {
      this.name     = name;
      this.bold     = bold;
      this.italic   = italic;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class with specified font name, size,
    /// weight, and style.
    /// </summary>
    /// <param name="name">the name of the font.</param>
    /// <param name="size">the size in point of this new font.</param>
    /// <param name="bold">a <see cref="bool"/> value indicating whether this font should be boldface; <see langword="true"/> for boldface: otherwise, <see langword="false"/>.</param>
    /// <param name="italic">a <see cref="bool"/> value indicating whether this font should be italic;
    /// <see langword="true"/> for italic; otherwise <see langword="false"/>.</param>
    public Font(string name, float size, bool bold, bool italic) {
      this.name     = name;
      this.size     = size;
      this.bold     = bold;
      this.italic   = italic;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Font"/> class as a copy of an existing <see cref="Font"/> object.
    /// </summary>
    /// <param name="template">the template from which the new object is created.</param>
    public Font(Font template) {
      // The fields are copied directly, bypassing the setters, so no change events fire. Event
      // subscribers are not copied, so the new font starts with no listeners.
      if (template == null) throw new ArgumentNullException("template");

      this.fontType = template.fontType;
      this.name     = template.name;
      this.size     = template.size;
      this.bold     = template.bold;
      this.italic   = template.italic;
    }

    #endregion

    /// <summary>
    /// Gets or sets the generic font type.
    /// </summary>
    /// <value>A <see cref="GenericFont"/> value indicating the generic font type.</value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// The value is not defined in the <see cref="GenericFont"/> enumeration.
    /// </exception>
    public GenericFont FontType {
      get {
        return this.fontType;
      }
      set {
        switch (value) {
          // Well-known constants are ok.
          case GenericFont.Custom:
          case GenericFont.Default:
          case GenericFont.SansSerif:
          case GenericFont.Serif:
          case GenericFont.Monospace:
            // Follow the rule.
            if (this.fontType != value) {
              // Fire an event first.
              this.OnPropertyChanging(new PropertyChangingEventArgs("FontType"));

              this.fontType = value;

              // Fire another event.
              this.OnPropertyChanged(new PropertyChangedEventArgs("FontType"));
            }
            break;

          // Anything else is out of range.
          default:
            // This overload takes a message and an inner exception, so the exception's ParamName
            // is null.
            throw new ArgumentOutOfRangeException("The specified value is not a known GenericFont constant.", (Exception)null);
        }
      }
    }
    /// <summary>
    /// Gets the name of this instance of <see cref="Font"/>.
    /// </summary>
    /// <value>A <see cref="string"/> value indicating the name of this font; it's safe to be <see langword="null"/>.</value>
    public string Name {
      get {
        return this.name;
      }
      set {
        // String != compares by value, so an equal string from another source raises no events.
        // Null to null is also silent.
        if (this.name != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("Name"));
          this.name = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Name"));
        }
      }
    }
    /// <summary>
    /// Gets the size of this <see cref="Font"/> object.
    /// </summary>
    /// <value>A <see cref="float"/> value indicating the size of this font; the value must be non-negative.</value>
    public float Size {
      get {
        return this.size;
      }
      set {
        // Floats are compared exactly. Because NaN != NaN is always true, assigning NaN when the
        // size is already NaN raises both events every time.
        if (this.size != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("Size"));
          this.size = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Size"));
        }
      }
    }
    /// <summary>
    /// Gets the weight of this <see cref="Font"/> object.
    /// </summary>
    /// <value>A <see cref="bool"/> value indicating whether this font has boldface; <see langword="true"/> for boldface; otherwise, <see langword="false"/>.</value>
    public bool Bold {
      get {
        return this.bold;
      }
      set {
        if (this.bold != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("Bold"));
          this.bold = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Bold"));
        }
      }
    }
    /// <summary>
    /// Gets the style of this <see cref="Font"/> object.
    /// </summary>
    /// <value>A <see cref="bool"/> value indicating whether this font is italic; <see langword="true"/> for italic; otherwise, <see langword="false"/>.</value>
    public bool Italic {
      get {
        return this.italic;
      }
      set {
        if (this.italic != value) {
          this.OnPropertyChanging(new PropertyChangingEventArgs("Italic"));
          this.italic = value;
          this.OnPropertyChanged(new PropertyChangedEventArgs("Italic"));
        }
      }
    }

    #region Cloning method

    /// <summary>
    /// Creates and initializes a new clone of this object.
    /// </summary>
    /// <returns>A <see cref="Object"/> value that is a copy of the current instance.</returns>
    public object Clone() {
      // The clone is built by the copy constructor, so it carries the same values but none of this
      // font's event subscribers.
      return new Font(this);
    }

    #endregion

    #region Property change handling

    /// <summary>
    /// Raises the <see cref="PropertyChanging"/> event.
    /// </summary>
    /// <param name="e">A <see cref="PropertyChangingEventArgs"/> describing the occurring property change.</param>
    /// <seealso cref="PropertyChanging"/>
    protected virtual void OnPropertyChanging(PropertyChangingEventArgs e) {
      // With no subscribers the event field is null, and nothing is raised.
      if (this.PropertyChanging != null)
        this.PropertyChanging(this, e);
    }
    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="e">A <see cref="PropertyChangedEventArgs"/> describing the property that was changed.</param>
    /// <seealso cref="PropertyChanged"/>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, e);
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
  }
}
