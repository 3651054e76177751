using System;
using System.Diagnostics.CodeAnalysis;

using TwoLayeredGUI;


namespace TwoLayeredGUI.GUIProviderExtension
{
    /// <summary>
    /// Provides utility methods for message boxes.
    /// </summary>
    public static class MessageBoxUtilities
    {                
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="message">The text to display.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, params ButtonDef[] buttons)
        {
            // The checkbox state is thrown away. Callers who need it must call the provider
            // directly.
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // In this overload the message comes before the buttons. The two-string overloads take
            // the message first and the title second.
            return provider.Show(new MessageBoxSettings(message, buttons), out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, string title,
            params ButtonDef[] buttons)
        {
            // Note the argument order here: message first, then title. The settings constructor
            // takes title first.
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            return provider.Show(new MessageBoxSettings(title, message, buttons), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message,
            params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // The template supplies defaults. The message and buttons given here take its place
            // for this call.
            return provider.Show(new MessageBoxSettings(template, message, buttons), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message, string title,
            params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            return provider.Show(new MessageBoxSettings(template, title, message, buttons), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Value that is the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, int preselectedButton,
            params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // The preselected index is set after construction and is not checked against the
            // number of buttons.
            return provider.Show(new MessageBoxSettings(message, buttons) {
                PreselectedControlButton = preselectedButton
            }, out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Value that is the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, string title,
            int preselectedButton, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            return provider.Show(new MessageBoxSettings(title, message, buttons) {
                PreselectedControlButton = preselectedButton
            }, out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Value that is the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message, int preselectedButton,
            params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            return provider.Show(new MessageBoxSettings(template, message, buttons) {
                PreselectedControlButton = preselectedButton
            }, out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Value that is the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message, string title,
            int preselectedButton, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            return provider.Show(new MessageBoxSettings(template, title, message, buttons) {
                PreselectedControlButton = preselectedButton
            }, out checkboxChecked);
        }


        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Kind of ButtonDef that becomes the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, DefaultButtonKind preselectedButton,
            params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            var settings = new MessageBoxSettings(message, buttons);
            // The kind is turned into an index by its first position in the button list. If no
            // button has that kind, IndexOf gives -1 and -1 is passed on unchanged.
            settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
            return provider.Show(settings, out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Kind of ButtonDef that becomes the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, string message, string title,
            DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            var settings = new MessageBoxSettings(title, message, buttons);
            // This is the same lookup as above. Because it runs after construction, it searches
            // the buttons as the settings object stored them.
            settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
            return provider.Show(settings, out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Kind of ButtonDef that becomes the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message,
            DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            var settings = new MessageBoxSettings(template, message, buttons);
            // With a template, the list that is searched is whatever the settings hold once the
            // template has been merged.
            settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
            return provider.Show(settings, out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="template">A template settings object with properties set to defaults.</param>
        /// <param name="title">Title of the window. If null, it is empty.</param>
        /// <param name="message">The text to display.</param>
        /// <param name="preselectedButton">Kind of ButtonDef that becomes the default to be selected in the list of buttons.</param>
        /// <param name="buttons">Buttons to be displayed. Their order affects the index that will be returned.</param>
        /// <returns>Button selected by the user. Identical to one of the specified buttons.</returns>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <exception cref="System.ArgumentNullException">buttons is null.</exception>
        public static ButtonDef Show(this IMessageBoxProvider provider, MessageBoxSettings template, string message,
            string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            var settings = new MessageBoxSettings(template, title, message, buttons);
            // This overload takes both a template and a title. The preselected kind is turned into
            // an index in the same way.
            settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
            return provider.Show(settings, out checkboxChecked);
        }
        
        #region Channeling Provider

        /// <summary>
        /// Shows the specified message box provider as an information box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
        public static void ShowInformation(this IMessageBoxProvider provider, string format, params object[] args)
        {
            // String.Format uses the current culture here and throws if format is null or does not
            // match args.
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // Information boxes always get exactly one Close button. The buttons chosen by the
            // user are ignored because nothing is returned.
            provider.Show(
                new MessageBoxSettings(MessageBoxSettings.Information, String.Format(format, args),
                new ButtonDef[] { ButtonDef.CloseButton }), out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as an information box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="formatProvider">Culture information for formatting operations.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowInformation(this IMessageBoxProvider provider, IFormatProvider formatProvider,
            string format, params object[] args)
        {
            // This is the same as the overload above, except that formatProvider sets the culture
            // used for formatting.
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(
                new MessageBoxSettings(MessageBoxSettings.Information, String.Format(formatProvider, format, args),
                new ButtonDef[] { ButtonDef.CloseButton }), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider as an error box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
        public static void ShowError(this IMessageBoxProvider provider, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // Error boxes built from a format string get one Close button, the same as information
            // boxes.
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Error, String.Format(format, args), new ButtonDef[] { ButtonDef.CloseButton }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as an error box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="formatProvider">Culture information for formatting operations.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowError(this IMessageBoxProvider provider,
            IFormatProvider formatProvider, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Error, String.Format(formatProvider, format, args),
                new ButtonDef[] { ButtonDef.CloseButton }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as an error box, using
        /// the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception containing an error message and a stack trace.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowError(this IMessageBoxProvider provider, Exception exception)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // An empty button array is passed, so which buttons appear is left to the settings
            // object or the provider.
            provider.Show(new MessageBoxSettings(MessageBoxSettings.Error, exception, new ButtonDef[] { }), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider as an error box using custom text,
        /// and showing the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception to be shown as a stack trace.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
        public static void ShowError(this IMessageBoxProvider provider, Exception exception, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // Custom text and the exception are both passed. The exception may be null here
            // because nothing checks it.
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Error, String.Format(format, args), exception, new ButtonDef[] { }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as an error box using custom text,
        /// and showing the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception to be shown as a stack trace.</param>
        /// <param name="formatProvider">Culture information for formatting operations.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowError(this IMessageBoxProvider provider, Exception exception, IFormatProvider formatProvider, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Error, String.Format(formatProvider, format, args), exception, new ButtonDef[] { }),
                out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider as a warning box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
        public static void ShowWarning(this IMessageBoxProvider provider, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // Warnings get no buttons from this code, unlike information and error boxes.
            provider.Show(new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(format, args), new ButtonDef[] { }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as a warning box.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="formatProvider">Culture information for formatting operations.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowWarning(this IMessageBoxProvider provider, IFormatProvider formatProvider,
            string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(
                new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(formatProvider, format, args),
                new ButtonDef[] { }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as a warning box, using
        /// the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception containing an error message and a stack trace.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowWarning(this IMessageBoxProvider provider, Exception exception)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            // As with ShowError(Exception), the exception is passed with no null check.
            provider.Show(new MessageBoxSettings(MessageBoxSettings.Warning, exception, new ButtonDef[] { }), out checkboxChecked);
        }

        /// <summary>
        /// Shows the specified message box provider as a warning box using custom text,
        /// and showing the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception to be shown as a stack trace.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
        public static void ShowWarning(this IMessageBoxProvider provider, Exception exception, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Warning, String.Format(format, args), exception, new ButtonDef[] { }),
                out checkboxChecked);
        }
        /// <summary>
        /// Shows the specified message box provider as a warning box using custom text,
        /// and showing the specified exception to display a browsable stack trace.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="exception">Exception to be shown as a stack trace.</param>
        /// <param name="formatProvider">Culture information for formatting operations.</param>
        /// <param name="format">Formatting specification of the message.</param>
        /// <param name="args">Arguments that are part of the formatting, in parallel by by their index.</param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowWarning(this IMessageBoxProvider provider, Exception exception, IFormatProvider formatProvider, string format, params object[] args)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            bool checkboxChecked;
            provider.Show(new MessageBoxSettings(
                MessageBoxSettings.Warning, String.Format(formatProvider, format, args), exception, new ButtonDef[] { }),
                out checkboxChecked);
        }

        #endregion
    }
}
