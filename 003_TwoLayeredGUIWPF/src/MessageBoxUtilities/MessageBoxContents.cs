using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF.MessageBoxUtilities {
/// <summary>
/// Represents the visual contents of a message box.
/// </summary>
public sealed class MessageBoxContents : Control {

    /// <summary>
    /// The static constructor is needed because metadata overrides are calls that a field
    /// initializer cannot make.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
    static MessageBoxContents() {
        // Without this key override, the control would look up the base Control style and get no
        // template of its own, so nothing would render.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBoxContents), new FrameworkPropertyMetadata(typeof(MessageBoxContents)));
        // The container itself is not focusable, so keyboard focus passes to the elements inside
        // its template.
        FocusableProperty.OverrideMetadata(typeof(MessageBoxContents), new FrameworkPropertyMetadata(false));
    }

    /// <summary>Identifies the <see cref="BasicSettings"/> dependency property.</summary>
    public static readonly DependencyProperty BasicSettingsProperty = DependencyProperty.Register("BasicSettings", typeof(BasicSettings), typeof(MessageBoxContents), new PropertyMetadata(WPFUtilities.DefaultBasicSettings), value => value != null);

    /// <summary>
    /// Gets or sets the basic settings for the message box.
    /// </summary>
    /// <value>The basic settings.</value>
    public BasicSettings BasicSettings {
        get { return (BasicSettings)GetValue(BasicSettingsProperty); }
        // Assigning null throws, because the registration's validation callback rejects it.
        // Instances never assigned share the DefaultBasicSettings value that was read when the
        // type was initialised.
        set { SetValue(BasicSettingsProperty, value); }
    }

    /// <summary>Identifies the <see cref="Message"/> dependency property.</summary>
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(MessageBoxContents));

    /// <summary>
    /// Gets or sets the message to be displayed.
    /// </summary>
    /// <value>The message to be displayed.</value>
    public string Message {
        get { return (string)GetValue(MessageProperty); }
        set { SetValue(MessageProperty, value); }
    }

    /// <summary>Identifies the <see cref="Icon"/> dependency property.</summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(MessageBoxContents));

    /// <summary>
    /// Gets or sets the icon that should be displayed in the message box.
    /// </summary>
    /// <value>The icon. A null reference indicates that no icon should be shown.</value>
    public ImageSource Icon {
        get { return (ImageSource)GetValue(IconProperty); }
        set { SetValue(IconProperty, value); }
    }

    /// <summary>Identifies the <see cref="RememberChoiceText"/> dependency property.</summary>
    public static readonly DependencyProperty RememberChoiceTextProperty = DependencyProperty.Register("RememberChoiceText", typeof(object), typeof(MessageBoxContents));

    /// <summary>
    /// Gets or sets the text associated with the "remember my choice" checkbox.
    /// </summary>
    /// <value>The text.</value>
    public object RememberChoiceText {
        // This is typed as object because it holds whatever WPFUtilities.GetAccessString returns.
        get { return GetValue(RememberChoiceTextProperty); }
        set { SetValue(RememberChoiceTextProperty, value); }
    }

    /// <summary>Identifies the <see cref="CanRememberChoice"/> dependency property.</summary>
    public static readonly DependencyProperty CanRememberChoiceProperty = DependencyProperty.Register("CanRememberChoice", typeof(bool), typeof(MessageBoxContents));

    /// <summary>
    /// Gets or sets a value indicating whether the user can set a checkbox to indicate if they want the message not to be displayed again in future.
    /// </summary>
    /// <value><c>true</c> if the user can elect not to be shown the message again; otherwise <c>false</c>.</value>
    public bool CanRememberChoice {
        get { return (bool)GetValue(CanRememberChoiceProperty); }
        // MessageBox.Show sets this from the settings. The property stores only the flag and shows
        // or hides nothing by itself.
        set { SetValue(CanRememberChoiceProperty, value); }
    }

    /// <summary>Identifies the <see cref="RememberChoice"/> dependency property.</summary>
    public static readonly DependencyProperty RememberChoiceProperty = DependencyProperty.Register("RememberChoice", typeof(bool), typeof(MessageBoxContents), new PropertyMetadata(false));

    /// <summary>
    /// Gets or sets a value indicating whether the user has elected not to show the message again in future.
    /// </summary>
    /// <value><c>true</c> if the user has chosen not to be shown the message again; otherwise <c>false</c>.</value>
    public bool RememberChoice {
        get { return (bool)GetValue(RememberChoiceProperty); }
        // MessageBox.Show reads this once the dialog has closed to fill its rememberChoice output.
        // The value defaults to false.
        set { SetValue(RememberChoiceProperty, value); }
    }

}

}
