/*
 * Dialog settings for a message box, adding to the base dialog settings a message text, an
 * optional details text with its own font, a remember-choice option with its label, and an icon.
 * Four shared presets carry only a title and an icon loaded from a manifest resource. Every
 * constructor except the plain buttons one copies either a preset or a caller's template through
 * Assign, then overwrites the message and details and fills the button list. Message-only
 * constructors start from Information, and exception constructors start from Error. The property
 * setters raise PropertyChanging and PropertyChanged only when the new value differs from the
 * stored one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI
{
    [Serializable]
    public sealed class MessageBoxSettings : DialogBoxSettings
    {
        /// <summary>
        /// Starts empty and is kept non-null by the constructors and the Message setter.
        /// </summary>
        private string message = "";
        /// <summary>
        /// Starts null and stays null unless an exception constructor, Assign or the Details setter
        /// fills it.
        /// </summary>
        private string details;
        private Font detailsFont;
        /// <summary>
        /// Every instance starts with this label, and Assign replaces it with the source instance's
        /// label object.
        /// </summary>
        private AccessString rememberChoice = new AccessString("Remember my choice", 'm');
        private bool canRememberChoice;
        private IBitmapProvider messageIcon;
        /// <summary>
        /// The presets are built with the params constructor and no buttons, so beyond the defaults
        /// they set only a title and an icon. The static properties return these same objects, so
        /// changing one changes what every later constructor copies from it.
        /// </summary>
        private static readonly MessageBoxSettings information = new MessageBoxSettings()
                                                                     {
                                                                         Title = "Information",
                                                                         MessageIcon =
                                                                             new ManifestResourceBitmapProvider(
                                                                             "infoIcon")
                                                                     };
        private static readonly MessageBoxSettings confirmation = new MessageBoxSettings()
                                                                      {
                                                                          Title = "Confirmation",
                                                                          MessageIcon =
                                                                              new ManifestResourceBitmapProvider(
                                                                              "confirmationIcon")
                                                                      };
        private static readonly MessageBoxSettings warning = new MessageBoxSettings()
                                                                 {
                                                                     Title = "Warning",
                                                                     MessageIcon =
                                                                         new ManifestResourceBitmapProvider(
                                                                         "warningIcon")
                                                                 };
        private static readonly MessageBoxSettings error = new MessageBoxSettings()
                                                               {
                                                                   Title = "Error",
                                                                   MessageIcon =
                                                                       new ManifestResourceBitmapProvider(
                                                                       "errorIcon")
                                                               };

        /// <summary>
        /// Unlike the other constructors, this one copies no preset and checks nothing itself; the
        /// buttons go straight to the base constructor. Calling it with no arguments is how the
        /// presets are built.
        /// </summary>
        public MessageBoxSettings(params ButtonDef[] buttons) :
            base(buttons)
        { }

        /// <summary>
        /// The base constructor gets an empty array here because the buttons are added only after
        /// the checks and the preset copy.
        /// </summary>
        public MessageBoxSettings(string message, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            // This uses the (message, innerException) overload of ArgumentNullException. The cast
            // to Exception picks it over the (paramName, message) overload, so the text becomes
            // the exception's message.
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }

            // Assign must run first: it overwrites message and details with the preset's values,
            // which would otherwise erase the caller's message.
            this.Assign(MessageBoxSettings.information);
            this.message = message;
            // When no buttons are given, a single Close button is added, so this constructor never
            // leaves the list empty.
            if (buttons.Any())
            {
                this.ControlButtons.AddRange(buttons);
            }
            else
            {
                this.ControlButtons.Add(ButtonDef.CloseButton);
            }
        }

        /// <summary>
        /// The title is checked and set only after the chained constructor has run. A null message
        /// or button is therefore reported before a null title, and the Information title copied
        /// there gets replaced.
        /// </summary>
        public MessageBoxSettings(string title, string message, params ButtonDef[] buttons) :
            this(message, buttons)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            Title = title;
        }

        /// <summary>
        /// The message comes from exception.Message and the details from exception.ToString(),
        /// which includes the exception type and stack trace; the details font is set to monospace.
        /// </summary>
        public MessageBoxSettings(Exception exception, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }

            this.Assign(MessageBoxSettings.error);
            this.message = exception.Message;
            this.details = exception.ToString();
            this.detailsFont = new Font(GenericFont.Monospace);
            if (buttons.Any())
            {
                this.ControlButtons.AddRange(buttons);
            }
            else
            {
                // The default buttons for exceptions are Close followed by ShowDetails, in that
                // order.
                this.ControlButtons.Add(ButtonDef.CloseButton);
                this.ControlButtons.Add(ButtonDef.ShowDetailsButton);
            }
        }

        /// <summary>
        /// Works like the exception constructor, except that the caller's message replaces
        /// exception.Message; the details still come from exception.ToString().
        /// </summary>
        public MessageBoxSettings(string message, Exception exception, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }

            this.Assign(MessageBoxSettings.error);
            this.message = message;
            this.details = exception.ToString();
            this.detailsFont = new Font(GenericFont.Monospace);
            if (buttons.Any())
            {
                this.ControlButtons.AddRange(buttons);
            }
            else
            {
                this.ControlButtons.Add(ButtonDef.CloseButton);
                this.ControlButtons.Add(ButtonDef.ShowDetailsButton);
            }
        }

        /// <summary>
        /// Everything comes from the template through Assign. Given buttons replace the list after
        /// it is cleared, while an empty buttons array leaves the list as Assign left it. Unlike
        /// the later template constructors, this one adds no default Close button.
        /// </summary>
        public MessageBoxSettings(MessageBoxSettings template, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }

            this.Assign(template);
            if (buttons.Any())
            {
                // Clear drops whatever Assign left in the list, so the new buttons are not
                // appended after it.
                this.ControlButtons.Clear();
                this.ControlButtons.AddRange(buttons);
            }
        }

        public MessageBoxSettings(MessageBoxSettings template, string message, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }

            this.Assign(template);
            this.message = message;
            if (buttons.Any())
            {
                this.ControlButtons.Clear();
                this.ControlButtons.AddRange(buttons);
            }
            else if (this.ControlButtons.IsEmpty())
            {
                // The list falls back to a single Close button only when neither the template nor
                // the caller supplied any buttons.
                this.ControlButtons.Add(ButtonDef.CloseButton);
            }
        }

        /// <summary>
        /// Chains to the template-and-message constructor, then replaces the template's title; a
        /// null title is rejected only after all the other checks have passed.
        /// </summary>
        public MessageBoxSettings(MessageBoxSettings template, string title, string message, params ButtonDef[] buttons) :
            this(template, message, buttons)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            Title = title;
        }

        /// <summary>
        /// The message and details come from the exception and override the template's. The
        /// template's buttons are kept unless buttons are given, and Close plus ShowDetails are
        /// added only if the list is still empty.
        /// </summary>
        public MessageBoxSettings(MessageBoxSettings template, Exception exception, params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }
            
            this.Assign(template);
            this.message = exception.Message;
            this.details = exception.ToString();
            this.detailsFont = new Font(GenericFont.Monospace);
            if (buttons.Any())
            {
                this.ControlButtons.Clear();
                this.ControlButtons.AddRange(buttons);
            }
            else if (this.ControlButtons.IsEmpty())
            {
                this.ControlButtons.Add(ButtonDef.CloseButton);
                this.ControlButtons.Add(ButtonDef.ShowDetailsButton);
            }
        }

        /// <summary>
        /// Uses the caller's message, with the exception's ToString() as details and a monospace
        /// details font; the buttons are handled the same way as in the other exception template
        /// constructor.
        /// </summary>
        public MessageBoxSettings(MessageBoxSettings template, string message, Exception exception,
                                  params ButtonDef[] buttons) :
            base(new ButtonDef[0])
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Any((btn) => btn == null))
            {
                throw new ArgumentNullException(
                    "One of the buttons was null.", (Exception)null);
            }
            
            this.Assign(template);
            this.message = message;
            this.details = exception.ToString();
            this.detailsFont = new Font(GenericFont.Monospace);
            if (buttons.Any())
            {
                this.ControlButtons.Clear();
                this.ControlButtons.AddRange(buttons);
            }
            else if (this.ControlButtons.IsEmpty())
            {
                this.ControlButtons.Add(ButtonDef.CloseButton);
                this.ControlButtons.Add(ButtonDef.ShowDetailsButton);
            }
        }

        #region Properties

        public string Message
        {
            get { return this.message; }
            set
            {
                if (this.message != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("Message"));
                    // Null is stored as an empty string. The comparison above uses the raw value,
                    // so assigning null when the message is already empty still raises both
                    // events.
                    this.message = value ?? "";
                    OnPropertyChanged(new PropertyChangedEventArgs("Message"));
                }
            }
        }

        public string Details
        {
            get { return this.details; }
            set
            {
                if (this.details != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("Details"));
                    // Null becomes an empty string here too; only this setter does that, so the
                    // getter can still return null if the details were never filled.
                    this.details = value ?? "";
                    OnPropertyChanged(new PropertyChangedEventArgs("Details"));
                }
            }
        }

        public Font DetailsFont
        {
            get { return this.detailsFont; }
            set
            {
                if (this.detailsFont != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("DetailsFont"));
                    // There is no coalescing here: assigning null clears the font.
                    this.detailsFont = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DetailsFont"));
                }
            }
        }

        public bool CanRememberChoice
        {
            get { return this.canRememberChoice; }
            set
            {
                if (this.canRememberChoice != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("CanRememberChoice"));
                    this.canRememberChoice = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CanRememberChoice"));
                }
            }
        }

        public AccessString RememberChoice
        {
            get { return this.rememberChoice; }
            set
            {
                if (this.rememberChoice != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("RememberChoice"));
                    // Null is replaced by a new empty AccessString, which keeps this property
                    // non-null after the setter runs.
                    this.rememberChoice = value ?? new AccessString();
                    OnPropertyChanged(new PropertyChangedEventArgs("RememberChoice"));
                }
            }
        }

        public IBitmapProvider MessageIcon
        {
            get { return this.messageIcon; }
            set
            {
                if (this.messageIcon != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("MessageIcon"));
                    // Null is allowed and stored as given.
                    this.messageIcon = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MessageIcon"));
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies the base settings first, then this class's fields, but only when other is a
        /// MessageBoxSettings. A plain DialogBoxSettings source leaves the message, details, font,
        /// icon and remember-choice values untouched.
        /// </summary>
        public override void Assign(DialogBoxSettings other)
        {
            base.Assign(other);
            var otherMessageBox = other as MessageBoxSettings;
            if (otherMessageBox != null)
            {
                // The fields are written directly, bypassing the setters, so no per-property
                // events fire. Instead, one pair of events with a null property name is raised,
                // which is the INotifyPropertyChanged convention for all properties changing.
                OnPropertyChanging(new PropertyChangingEventArgs(null));
                this.message = otherMessageBox.message;
                this.details = otherMessageBox.details;
                // The label object is shared with the source, while the font and icon below each
                // get their own copy through CloneTyped.
                this.rememberChoice = otherMessageBox.rememberChoice;
                this.canRememberChoice = otherMessageBox.canRememberChoice;
                // A null font or icon on the source leaves this instance's current value in place
                // instead of clearing it.
                if (otherMessageBox.detailsFont != null)
                {
                    this.detailsFont = otherMessageBox.detailsFont.CloneTyped();
                }
                if (otherMessageBox.messageIcon != null)
                {
                    this.messageIcon = otherMessageBox.messageIcon.CloneTyped();
                }
                OnPropertyChanged(new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Returns the shared preset itself, not a copy; pass it as a template to get a separate
        /// instance.
        /// </summary>
        public static MessageBoxSettings Information
        {
            get { return MessageBoxSettings.information; }
        }

        public static MessageBoxSettings Confirmation
        {
            get { return MessageBoxSettings.confirmation; }
        }

        public static MessageBoxSettings Warning
        {
            get { return MessageBoxSettings.warning; }
        }

        public static MessageBoxSettings Error
        {
            get { return MessageBoxSettings.error; }
        }
    }
}
