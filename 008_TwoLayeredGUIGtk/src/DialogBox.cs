using System;
using System.Collections.Generic;
using System.Linq;

using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.Gtk.SimpleDialogs;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Simplifies creation of dialog box windows.
    ///  Cannot be inherited.
    /// </summary>
    public static class DialogBox
    {
        #region Create(TwoLayeredGUI.Graphics.BasicSettings, DialogBoxSettings, Gtk.Widget, Gtk.Widget)
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and custom contents and detail widgets.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="details">Optional supplementary contents, which may be toggled with optional buttons.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>,
        /// <paramref name="settings"/>, or <paramref name="contents"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings,
            Widget contents, Widget details)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (settings == null)
                throw new ArgumentNullException("settings");
            if (contents == null)
                throw new ArgumentNullException("contents");

            // A null title becomes an empty string, because the window title needs a string value.
            var result = new ButtonWindow()
            {
                Resizable = false,
                Title = settings.Title ?? "",
                TypeHint = Gdk.WindowTypeHint.Dialog,
                SkipTaskbarHint = true, //only really makes an actual difference in GTK on Windows
                SkipPagerHint = true,
            };

            //Install the custom font, if any.
            if (settings.DialogFont != null)
            {
                var dialogFont = GtkFactory.CreateFont(settings.DialogFont);
                result.ModifyFont(dialogFont);

                // The font description is handed to the window, which holds it for release
                // together with itself.
                result.RegisterUnmanaged(dialogFont);
            }

            //Set up the sensible layout framework.
            var layoutMain = new Table(4, 2, false);
            //Rows: headline, contents, buttons, details
            //Columns: edges (buttons), contents
            var marginBox = new Alignment(0, 0, 1, 1);
            result.Add(marginBox);
            //Settings.AdjustedWindowPadding contains the offset, not the preferred padding.
            GtkUtilities.SetUniformPadding(marginBox, Convert.ToUInt32(basicSettings.AdjustedWindowPadding));
            marginBox.Add(layoutMain);

            //Create and add the headline if desired.
            if (settings.HasHeadline)
            {
                var headline = new WrappingLabel()
                {
                    WrappableText = settings.Headline,
                    Wrap = true,
                    Justify = Justification.Left,
                    UseUnderline = false,
                    Xalign = 0.0f,
                    MinTextWidth = Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth),
                };

                // A custom dialog font is rebuilt fresh so the enlargement below does not change
                // the font already applied to the window.
                Pango.FontDescription boldHeadlineFont;
                if (settings.DialogFont != null)
                {
                    boldHeadlineFont = GtkFactory.CreateFont(settings.DialogFont);
                }
                else
                {
                    // Copy so the enlargement below does not alter the window's shared context
                    // font.
                    boldHeadlineFont = result.PangoContext.FontDescription.Copy();
                }

                //Enlarge by one and a half points.
                boldHeadlineFont.Size += Convert.ToInt32(1.5 * Pango.Scale.PangoScale);
                headline.ModifyFont(boldHeadlineFont);

                result.RegisterUnmanaged(boldHeadlineFont);

                //Put in a padding wrapper.
                var headlineMargins = new Alignment(0, 0, 1, 1);
                headlineMargins.Add(headline);
                // Spaces the headline from the contents below it, using the same gap as the button
                // bar.
                headlineMargins.SetPadding(0, Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset), 0, 0);

                GtkUtilities.AttachInCell(layoutMain, headlineMargins, 0, 0,
                    AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill,
                    AttachOptions.Shrink | AttachOptions.Fill);
            }

            //Add the contents' area.  Since the contents area is always present, there is no need for meta-containers.
            GtkUtilities.AttachInCell(layoutMain, contents, 0, 1);

            //Create the detail area if it is desired.
            Widget detailsArea = null;
            // Details are only wrapped here; they are attached to the table later by the
            // DetailsShown handler.
            if (details != null)
            {
                var detailsMargins = new Alignment(0, 0, 1, 1)
                {
                    TopPadding = Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset),
                };
                detailsMargins.Add(details);

                detailsArea = detailsMargins;
            }

            Widget[] buttonWidgets;
            // buttonWidgets is index-aligned with settings.ControlButtons; the preselection below
            // relies on that.
            var buttonContainer = GtkFactory.CreateButtonBar(settings, basicSettings, out buttonWidgets);

            //The layout of the buttons within the containing window depends upon the layout mode.
            switch (settings.ControlButtonLayout)
            {
                case ControlButtonLayout.BottomRight:
                case ControlButtonLayout.BottomCenter:
                    //Create the wrapper for the buttons and add it at the bottom.
                    var footerMargins = new Alignment(0, 0, 1, 1);
                    footerMargins.Add(buttonContainer);
                    footerMargins.TopPadding = Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset); //set padding above

                    GtkUtilities.AttachInCell(layoutMain, footerMargins, 0, 2,
                        AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill,
                        AttachOptions.Shrink | AttachOptions.Fill);

                    break;

                case ControlButtonLayout.RightSide:
                    //Put the buttons on the far right side.
                    var sideMargins = new Alignment(0, 0, 1, 1);
                    sideMargins.Add(buttonContainer);
                    sideMargins.LeftPadding = Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset);

                    // Spans rows 0 to 2 in column 1, so the side buttons sit beside the headline
                    // and contents but not beside the details.
                    layoutMain.Attach(sideMargins, 1, 2, 0, 2, AttachOptions.Shrink | AttachOptions.Fill,
                        AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill, 0, 0);

                    break;
            }

            //Assign the initial keyboard focus.  Use validator methods if the specified index is out of range.
            var defaultButtonIndex = settings.DefaultControlButton;
            // An out-of-range index falls back to the settings' own search; if that also fails, no
            // default button is set.
            if (!settings.ControlButtons.IsValidIndex(defaultButtonIndex))
                defaultButtonIndex = settings.FindDefaultControlButton();
            if (settings.ControlButtons.IsValidIndex(defaultButtonIndex))
                result.DefaultButton = settings.ControlButtons[defaultButtonIndex];

            var cancelButtonIndex = settings.CancelControlButton;
            if (!settings.ControlButtons.IsValidIndex(cancelButtonIndex))
                cancelButtonIndex = settings.FindCancelControlButton();
            // Same fallback as for the default button; with no valid index, no cancel button is
            // assigned.
            if (settings.ControlButtons.IsValidIndex(cancelButtonIndex))
                result.CancelButton = settings.ControlButtons[cancelButtonIndex];

            var preselectedButtonIndex = settings.PreselectedControlButton;
            // No search fallback here: an invalid preselected index simply leaves the focus
            // unchanged.
            if (buttonWidgets.IsValidIndex(preselectedButtonIndex))
                result.Focus = buttonWidgets[preselectedButtonIndex];

            //Register event handlers for the detail area.
            //These events are able to handle both the built-in expand/shrink toggling and custom code.
            if (details != null)
            {
                result.DetailsShown += (sender, e) =>
                    {
                        // Re-checking the state guards against a stale event after the visibility
                        // has already changed back.
                        if (result.DetailsVisible)
                        {
                            GtkUtilities.AttachInCell(layoutMain, detailsArea, 0, 3);
                            detailsArea.ShowAll();
                        }
                    };
                result.DetailsHidden += (sender, e) =>
                    {
                        if (!result.DetailsVisible)
                        {
                            detailsArea.HideAll();
                            // Removed, not just hidden, so the non-resizable window shrinks back
                            // to fit without the details.
                            layoutMain.Remove(detailsArea);
                        }
                    };

                //Apply the specified visibility for the detail area.
                result.DetailsVisible = !settings.HideDetails;
            }

            return result;
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and custom contents and detail widgets.
        /// </summary>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="details">Optional supplementary contents, which may be toggled with optional buttons.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="contents"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(DialogBoxSettings settings, Widget contents, Widget details)
        {
            return Create(GtkUtilities.DefaultBasicSettings, settings, contents, details);
        }

        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a custom contents widget.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>,
        /// <paramref name="settings"/>, or <paramref name="contents"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, Widget contents)
        {
            return Create(basicSettings, settings, contents, null);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a custom contents widget.
        /// </summary>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="contents"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(DialogBoxSettings settings, Widget contents)
        {
            return Create(settings, contents, null);
        }

        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and custom contents and detail widgets.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="details">Optional supplementary contents, which may be toggled with optional buttons.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>,
        /// <paramref name="contents"/>, or <paramref name="buttons"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, string title, Widget contents, Widget details,
            params ButtonDef[] buttons)
        {
            return Create(basicSettings, new DialogBoxSettings(title, buttons), contents, details);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and custom contents and detail widgets.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="details">Optional supplementary contents, which may be toggled with optional buttons.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="contents"/> or <paramref name="buttons"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(string title, Widget contents, Widget details, params ButtonDef[] buttons)
        {
            return Create(new DialogBoxSettings(title, buttons), contents, details);
        }

        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a custom contents widget.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>,
        /// <paramref name="contents"/>, or <paramref name="buttons"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, string title, Widget contents,
            params ButtonDef[] buttons)
        {
            return Create(basicSettings, new DialogBoxSettings(title, buttons), contents);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a custom contents widget.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="contents">The actual contents of the dialog.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="contents"/> or <paramref name="buttons"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(string title, Widget contents, params ButtonDef[] buttons)
        {
            return Create(new DialogBoxSettings(title, buttons), contents);
        }
        #endregion

        #region Create(TwoLayeredGUI.Graphics.BasicSettings, DialogBoxSettings, DialogGenerator<Gtk.Widget>, DialogElement)
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="dialogGenerator">The dialog generator used to control rendering of the
        /// <see cref="DialogElement"/> tree.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the button
        /// window.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>,
        /// <paramref name="settings"/>, or <paramref name="dialogGenerator"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings,
            DialogGenerator<global::Gtk.Widget> dialogGenerator, DialogElement root)
        {
            if (dialogGenerator == null)
                throw new ArgumentNullException("dialogGenerator");

            // No details widget is passed, so dialogs built from an element tree have no
            // collapsible details area.
            var result = Create(basicSettings, settings, dialogGenerator.CreateUserInterface(root));
            result.Resizable = false;
            result.WindowPosition = WindowPosition.Center;

            return result;
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the button
        /// window.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or <paramref name="settings"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, DialogElement root)
        {
            // The generator uses the same basic settings as the window, so the contents and the
            // frame are measured alike.
            var dialogGenerator = new GtkDialogGenerator() { BasicSettings = basicSettings };
            return Create(basicSettings, settings, dialogGenerator, root);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="dialogGenerator">The dialog generator used to control rendering of the
        /// <see cref="DialogElement"/> tree.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the button
        /// window.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="dialogGenerator"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(DialogBoxSettings settings, DialogGenerator<global::Gtk.Widget> dialogGenerator,
            DialogElement root)
        {
            return Create(GtkUtilities.DefaultBasicSettings, settings, dialogGenerator, root);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="settings">The settings for the button window.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the button
        /// window.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="root"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(DialogBoxSettings settings, DialogElement root)
        {
            return Create(GtkUtilities.DefaultBasicSettings, settings, root);
        }

        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="dialogGenerator">The dialog generator used to control rendering of the
        /// <see cref="DialogElement"/> tree.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the button
        /// window.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="dialogGenerator"/>, or <paramref name="buttons"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, string title,
            DialogGenerator<global::Gtk.Widget> dialogGenerator, DialogElement root, params ButtonDef[] buttons)
        {
            return Create(basicSettings, new DialogBoxSettings(title, buttons), dialogGenerator, root);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="dialogGenerator">The dialog generator used to control rendering of the
        /// <see cref="DialogElement"/> tree.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the
        /// button window.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="dialogGenerator"/>, <paramref name="root"/>, or
        /// <paramref name="buttons"/> is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(string title, DialogGenerator<global::Gtk.Widget> dialogGenerator,
            DialogElement root, params ButtonDef[] buttons)
        {
            return Create(new DialogBoxSettings(title, buttons), dialogGenerator, root);
        }

        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new button window.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the
        /// button window.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or <paramref name="buttons"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(BasicSettings basicSettings, string title, DialogElement root,
            params ButtonDef[] buttons)
        {
            return Create(basicSettings, new DialogBoxSettings(title, buttons), root);
        }
        /// <summary>
        /// Creates a <see cref="ButtonWindow"/> instance based on the specified settings (as necessary)
        /// and a set of <see cref="DialogElement"/> objects to be rendered by the specified dialog generator.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="root">The root of the <see cref="DialogElement"/> tree to be rendered within the
        /// button window.</param>
        /// <param name="buttons">The set of buttons included in the dialog.</param>
        /// <returns>The <see cref="ButtonWindow"/> object created from the specified settings.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="root"/> or <paramref name="buttons"/>
        /// is a null reference.</exception>
        [CLSCompliant(false)]
        public static ButtonWindow Create(string title, DialogElement root, params ButtonDef[] buttons)
        {
            return Create(new DialogBoxSettings(title, buttons), root);
        }
        #endregion
    }
}
