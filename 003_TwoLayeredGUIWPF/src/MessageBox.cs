using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.WPF.MessageBoxUtilities;

namespace TwoLayeredGUI.WPF {
/// <summary>
/// Displays a message box.
/// </summary>
public static class MessageBox {

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="settings">A <see cref="MessageBoxSettings"/> object that describes the properties of the message box to show.</param>
    /// <param name="adjustWindow">An action that provides an opportunity to adjust the newly-created message box window before it is shown.</param>
    /// <param name="rememberChoice">Indicates whether the "remember my choice" checkbox was activated.</param>
    /// <returns>The control button that has been used to close the message box.</returns>
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "The out parameter mode exactly reflects what happens here.")]
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Window> adjustWindow, out bool rememberChoice) {

        // Both settings objects are checked before anything is built, so a missing argument fails
        // before any window exists.
        if (basicSettings == null) throw new ArgumentNullException("basicSettings");
        if (settings == null) throw new ArgumentNullException("settings");

        // The contents object is kept in a local rather than reached through the window, because
        // the "remember my choice" state is read back from it after the dialog closes.
        MessageBoxContents messageBoxContents = new MessageBoxContents();
        messageBoxContents.Message = settings.Message;
        if (settings.MessageIcon != null)
            messageBoxContents.Icon = WPFUtilities.LoadBitmap(settings.MessageIcon);
        messageBoxContents.CanRememberChoice = settings.CanRememberChoice;
        // A missing RememberChoice text falls back to a fresh AccessString, so the text is always
        // set, even when CanRememberChoice is false.
        messageBoxContents.RememberChoiceText = WPFUtilities.GetAccessString(settings.RememberChoice ?? new AccessString());
        messageBoxContents.BasicSettings = basicSettings;

        // This stays null when the settings carry no details, and null is what DialogBox.Create
        // then receives.
        TextBox detailsTextBox = null;
        if (settings.Details != null) {
            detailsTextBox = new TextBox();
            // The details box has a fixed height from the basic settings. With automatic scroll
            // bars, long details scroll inside the box instead of enlarging the dialog.
            detailsTextBox.Height = basicSettings.AdjustedWideTextBoxHeight;
            detailsTextBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            detailsTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            detailsTextBox.Text = settings.Details;
            // Read-only keeps the details from being edited while still letting the user select
            // the text.
            detailsTextBox.IsReadOnly = true;
            if (settings.DetailsFont != null)
                WPFUtilities.ApplyFont(settings.DetailsFont, detailsTextBox);
        }

        ButtonWindow window = DialogBox.Create(settings, messageBoxContents, detailsTextBox);
        // These window settings are applied after DialogBox.Create, so they take precedence over
        // whatever it set for them.
        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        window.SizeToContent = SizeToContent.WidthAndHeight;
        // Combined with SizeToContent, the window grows with its content but never wider than a
        // third of the primary screen; for example, a 1920-wide screen gives at most 640.
        window.MaxWidth = SystemParameters.PrimaryScreenWidth / 3.0;
        // The dialog font goes on the whole window, while DetailsFont above affects only the
        // details box.
        if (settings.DialogFont != null)
            WPFUtilities.ApplyFont(settings.DialogFont, window);

        // The callback runs after every default has been applied and just before the window is
        // shown, so anything it changes wins.
        if (adjustWindow != null)
            adjustWindow(window);
        // ShowDialog blocks until the window is closed, so the lines below see the final state.
        window.ShowDialog();

        // This is assigned on every path that returns normally, and it reflects the checkbox as it
        // stood when the dialog closed.
        rememberChoice = messageBoxContents.RememberChoice;
        // When the window records no closing button, CloseButton is reported instead, so callers
        // never receive null.
        return window.ClosingButton ?? ButtonDef.CloseButton;
    }

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="settings">A <see cref="MessageBoxSettings" /> object that describes the properties of the message box to show.</param>
    /// <param name="adjustWindow">An action that provides an opportunity to adjust the newly created message box window before it is shown.</param>
    /// <param name="rememberChoice">Indicates whether the "remember my choice" checkbox was activated.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "The out parameter mode exactly reflects what happens here.")]
    public static ButtonDef Show(MessageBoxSettings settings, Action<Window> adjustWindow, out bool rememberChoice) {
        // Every overload without a BasicSettings argument uses WPFUtilities.DefaultBasicSettings.
        return Show(WPFUtilities.DefaultBasicSettings, settings, adjustWindow, out rememberChoice);
    }

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="settings">A <see cref="MessageBoxSettings" /> object that describes the properties of the message box to show.</param>
    /// <param name="adjustWindow">An action that provides an opportunity to adjust the newly-created message box windows before it is shown.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Window> adjustWindow) {
        bool rememberChoice;
        // The "remember my choice" result is computed but dropped by this overload.
        return Show(basicSettings, settings, adjustWindow, out rememberChoice);
    }

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="settings">A <see cref="MessageBoxSettings" /> object that describes the properties of the message box to show.</param>
    /// <param name="adjustWindow">An action that provides an opportunity to adjust the newly created message box window before it is shown.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings settings, Action<Window> adjustWindow) {
        return Show(WPFUtilities.DefaultBasicSettings, settings, adjustWindow);
    }

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="settings">A <see cref="MessageBoxSettings" /> object that describes the properties of the message box to show.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings) {
        // The cast selects the adjustWindow overload. A bare null would also fit the template
        // overload below, with null as the message and no buttons.
        return Show(basicSettings, settings, (Action<Window>)null);
    }

    /// <summary>
    /// Creates and displays a new message box window.
    /// </summary>
    /// <param name="settings">A <see cref="MessageBoxSettings" /> object that describes the properties of the message box to show.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings settings) {
        return Show(WPFUtilities.DefaultBasicSettings, settings);
    }

    /// <summary>
    /// Displays a message box with the specified message and buttons.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, params ButtonDef[] buttons) {
        // With no title or template, everything except the message and buttons comes from the
        // MessageBoxSettings constructor defaults.
        return Show(basicSettings, new MessageBoxSettings(message, buttons));
    }

    /// <summary>
    /// Displays a message box with the specified message and buttons.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, message, buttons);
    }

    /// <summary>
    /// Displays a message box with the specified message, caption and buttons.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, string title, params ButtonDef[] buttons) {
        // The constructor takes the title before the message, the reverse of this method's
        // parameters. Swapping them would put the message in the caption.
        return Show(basicSettings, new MessageBoxSettings(title, message, buttons));
    }

    /// <summary>
    /// Displays a message box with the specified message, caption and buttons.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, string title, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, message, title, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption and buttons.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, params ButtonDef[] buttons) {
        // The template supplies everything except the message and buttons, which is why its
        // documentation asks for it to hold neither.
        return Show(basicSettings, new MessageBoxSettings(template, message, buttons));
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption and buttons.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption and buttons.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, params ButtonDef[] buttons) {
        // Again the title comes before the message in the constructor.
        return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons));
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption and buttons.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, string title, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, title, buttons);
    }

    /// <summary>
    /// Displays a message box with the specified message, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, int preselectedButton, params ButtonDef[] buttons) {
        // The index is passed on unchecked, so an index outside the button list is not rejected
        // here.
        return Show(basicSettings, new MessageBoxSettings(message, buttons) { PreselectedControlButton = preselectedButton });
    }

    /// <summary>
    /// Displays a message box with the specified message, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, int preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box with the specified message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, string title, int preselectedButton, params ButtonDef[] buttons) {
        // Title before message, as in the constructor.
        return Show(basicSettings, new MessageBoxSettings(title, message, buttons) { PreselectedControlButton = preselectedButton });
    }

    /// <summary>
    /// Displays a message box with the specified message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, string title, int preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, message, title, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons) {
        // The preselected index is set on the new settings object, so it overrides any value
        // copied from the template.
        return Show(basicSettings, new MessageBoxSettings(template, message, buttons) { PreselectedControlButton = preselectedButton });
    }

    /// <summary>
    /// Displays a message box using the specified template, message and buttons.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, int preselectedButton, params ButtonDef[] buttons) {
        // Title before message, as in the constructor.
        return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons) { PreselectedControlButton = preselectedButton });
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The zero-based index of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, string title, int preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, title, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box with the specified message, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        var settings = new MessageBoxSettings(message, buttons);
        // The index is looked up only after construction because it must refer to the button list
        // that the settings object built from the buttons.
        settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
        return Show(basicSettings, settings);
    }

    /// <summary>
    /// Displays a message box with the specified message, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        // Forwards to the kind-based overload with the default basic settings.
        return Show(WPFUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box with the specified message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        var settings = new MessageBoxSettings(title, message, buttons);
        // Same lookup as in the message-only variant: the kind is turned into a position in the
        // settings' own button list.
        settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
        return Show(basicSettings, settings);
    }

    /// <summary>
    /// Displays a message box using the specified message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, message, title, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        var settings = new MessageBoxSettings(template, message, buttons);
        // Lookup against the list built from the given buttons, not against any buttons in the
        // template.
        settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
        return Show(basicSettings, settings);
    }

    /// <summary>
    /// Displays a message box using the specified template, message and buttons.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        var settings = new MessageBoxSettings(template, title, message, buttons);
        // The kind is turned into a position after the title, message and buttons are in place.
        settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
        return Show(basicSettings, settings);
    }

    /// <summary>
    /// Displays a message box using the specified template, message, caption, buttons and the button that should be pre-selected.
    /// </summary>
    /// <param name="template">The template to use (do not provide a message, a title, a pre-selected button or any buttons).</param>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The title to display in the caption bar of the message box.</param>
    /// <param name="preselectedButton">The kind of the button that should be pre-selected.</param>
    /// <param name="buttons">The buttons to be rendered in the message box. The button matching the <paramref name="preselectedButton"/> parameter will be pre-selected.</param>
    /// <returns>
    /// The control button that has been used to close the message box.
    /// </returns>
    public static ButtonDef Show(MessageBoxSettings template, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons) {
        return Show(WPFUtilities.DefaultBasicSettings, template, message, title, preselectedButton, buttons);
    }

    /// <summary>Displays a message box with the specified message, caption and buttons.</summary>
    /// <param name="message">The message.</param>
    /// <param name="title">The title.</param>
    /// <param name="button">The button.</param>
	/// <returns>One of the <see cref="MessageBoxResult"/> values.</returns>
	/// <remarks>Provided for compatibility only. If you are writing new code, consider using the newer Show methods, which provide more flexibility.</remarks>
    public static MessageBoxResult Show(string message, string title, MessageBoxButton button) {
        // This is a round trip: the MessageBoxButton choice becomes ButtonDefs, and the kind of
        // the button that closed the box is mapped back to a MessageBoxResult.
        return WPFUtilities.ButtonKindToMessageBoxResult(Show(message, title, WPFUtilities.MessageBoxButtonToButtonDefs(button)).Kind);
    }

    /// <summary>Displays a message box with the specified message, caption, buttons and icon.</summary>
    /// <param name="message">The message.</param>
    /// <param name="title">The title.</param>
    /// <param name="button">The button.</param>
    /// <param name="icon">The icon.</param>
	/// <returns>One of the <see cref="MessageBoxResult"/> values.</returns>
	/// <remarks>Provided for compatibility only. If you are writing new code, consider using the newer Show methods, which provide more flexibility.</remarks>
    public static MessageBoxResult Show(string message, string title, MessageBoxButton button, MessageBoxImage icon) {
        // The icon is carried by a settings template, which fills the template slot of the newer
        // overloads.
        return WPFUtilities.ButtonKindToMessageBoxResult(Show(WPFUtilities.MessageBoxImageToSettings(icon), message, title, WPFUtilities.MessageBoxButtonToButtonDefs(button)).Kind);
    }

    /// <summary>
    /// Displays a message box with the specified message, caption, buttons, icon and default button.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="title">The title.</param>
    /// <param name="button">The button.</param>
    /// <param name="icon">The icon.</param>
    /// <param name="defaultResult">The default result.</param>
	/// <returns>One of the <see cref="MessageBoxResult"/> values.</returns>
	/// <remarks>Provided for compatibility only. If you are writing new code, consider using the newer Show methods, which provide more flexibility.</remarks>
	public static MessageBoxResult Show(string message, string title, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) {
        // The constructor order is template, title, message, which differs from this method's
        // parameter order.
        var settings = new MessageBoxSettings(WPFUtilities.MessageBoxImageToSettings(icon), title, message, WPFUtilities.MessageBoxButtonToButtonDefs(button));
        // None means no default was requested, so the default and preselected buttons are left as
        // the constructor set them.
        if (defaultResult != MessageBoxResult.None) {
            // The default button is also made the preselected one, so both point at the same
            // button.
            settings.DefaultControlButton = settings.ControlButtons.ButtonKindList.IndexOf(WPFUtilities.MessageBoxResultToButtonKind(defaultResult));
            settings.PreselectedControlButton = settings.DefaultControlButton;
        }
        return WPFUtilities.ButtonKindToMessageBoxResult(Show(settings).Kind);
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Information"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowInformation(BasicSettings basicSettings, string format, params object[] args) {
        // The result is discarded, and Close is the only button. String.Format throws for a null
        // or malformed format before any window is created.
        Show(
            basicSettings,
            MessageBoxSettings.Information,
            String.Format(format, args),
            new[] { ButtonDef.CloseButton }
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Information"/> template.
    /// </summary>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowInformation(string format, params object[] args) {
        // Forwards with the default basic settings; formatting uses the current culture.
        ShowInformation(WPFUtilities.DefaultBasicSettings, format, args);
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Information"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowInformation(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args) {
        // Same as the overload above, except that the message is formatted with the supplied
        // provider.
        Show(
            basicSettings,
            MessageBoxSettings.Information,
            String.Format(provider, format, args),
            new[] { ButtonDef.CloseButton }
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Information"/> template.
    /// </summary>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowInformation(IFormatProvider provider, string format, params object[] args) {
        ShowInformation(WPFUtilities.DefaultBasicSettings, provider, format, args);
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowError(BasicSettings basicSettings, string format, params object[] args) {
        // Unlike ShowInformation, this builds the settings directly from the Error template
        // instead of going through a template overload.
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowError(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args) {
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(provider, format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    public static void ShowError(BasicSettings basicSettings, Exception exception) {
        // This is an empty button array rather than a Close button, so the buttons shown come from
        // what the constructor makes of the template and the exception.
        Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, exception, new ButtonDef[0]));
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowError(BasicSettings basicSettings, Exception exception, string format, params object[] args) {
        // The formatted text is passed together with the exception, and the button array is again
        // empty.
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowError(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args) {
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(provider, format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowError(string format, params object[] args) {
        // These overloads use the default basic settings through Show(MessageBoxSettings).
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowError(IFormatProvider provider, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(provider, format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    public static void ShowError(Exception exception) {
        // The exception-only form, with default basic settings and an empty button array.
        Show(new MessageBoxSettings(MessageBoxSettings.Error, exception, new ButtonDef[0]));
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowError(Exception exception, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Error"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowError(Exception exception, IFormatProvider provider, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Error,
                String.Format(provider, format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowWarning(BasicSettings basicSettings, string format, params object[] args) {
        // This mirrors ShowError, using the Warning template and a single Close button.
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowWarning(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args) {
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(provider, format, args),
                new[] { ButtonDef.CloseButton }
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    public static void ShowWarning(BasicSettings basicSettings, Exception exception) {
        // As with ShowError, the exception overloads pass an empty button array.
        Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, exception, new ButtonDef[0]));
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowWarning(BasicSettings basicSettings, Exception exception, string format, params object[] args) {
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="basicSettings">The basic settings to use for the message box.</param>
    /// <param name="exception">The exception to display.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowWarning(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args) {
        Show(
            basicSettings,
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(provider, format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowWarning(string format, params object[] args) {
        // This format-only warning passes an empty button array, not the Close button that the
        // basic-settings variants pass.
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(format, args),
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowWarning(IFormatProvider provider, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(provider, format, args),
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    public static void ShowWarning(Exception exception) {
        // The exception-only warning uses default basic settings and an empty button array.
        Show(new MessageBoxSettings(MessageBoxSettings.Warning, exception, new ButtonDef[0]));
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
    public static void ShowWarning(Exception exception, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

    /// <summary>
    /// Displays a message with the <see cref="MessageBoxSettings.Warning"/> template.
    /// </summary>
    /// <param name="exception">The exception to display.</param>
    /// <param name="provider">An object that supplies culture-specific formatting information.</param>
    /// <param name="format">The message format.</param>
    /// <param name="args">The arguments for the message format.</param>
    public static void ShowWarning(Exception exception, IFormatProvider provider, string format, params object[] args) {
        Show(
            new MessageBoxSettings(
                MessageBoxSettings.Warning,
                String.Format(provider, format, args),
                exception,
                new ButtonDef[0]
            )
        );
    }

}

}
