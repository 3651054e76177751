using System;
using System.Collections.Generic;
using System.Resources;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk
{
    using Gtk = global::Gtk;

    /// <summary>
    /// Provides a message box that can show it in an individual dialog box with buttons.
    /// </summary>
    /// <remarks>
    /// To reduce code size and because it is bad design, none of the Show methods accepts a parent window.
    /// In order to change the dialog position, supply the new position in the settings object BEFORE calling Show.
    /// </remarks>
    public static class MessageBox
    {
        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed).</param>
        /// <param name="rememberChoice">Whether the user chose to remember the choice or not for future displayings.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para><para>-or-</para><para><paramref name="settings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        [CLSCompliant(false)]
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Gtk.Window> adjustWindow, out bool rememberChoice)
        {
            if (basicSettings == null)
                throw new ArgumentNullException(nameof(basicSettings));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            // Font descriptions created below are gathered here and handed to the window, which
            // then owns them and releases them with itself.
            var resources = new List<IDisposable>();

            // create text panel and padd box for it
            // note that we do not need to specify the widget type for ButtonWindow because the message text is not bound to any input value type

            var buttonsOffset = 0;

            // Two columns, two rows: the icon sits in column 0 and the message in column 1 of the
            // top row; the bottom row spans both columns for the remember-choice option.
            var contentHolderTable = new Gtk.Table(2, 2, false);

            // The font is set on the outer table so the nested widgets inherit it, rather than
            // being set on each one.
            if (settings.DialogFont != null) //note that we want to inherit this font instead in the nested markup widgets
            {
                var font = GtkFactory.CreateFont(settings.DialogFont);
                contentHolderTable.ModifyFont(font);

                // Registered for release with the window, because the table keeps using it while
                // the dialog is shown.
                resources.Add(font);
            }

            // "message icon" assisting label from the left of the text

            if (settings.MessageIcon != null)
            {

                // A failing icon load only drops the icon; the box is still shown with text alone.
                try
                {
                    var messageImg = GtkUtilities.LoadImage(settings.MessageIcon);

                    var istextholder = new Gtk.Alignment(0, 0, 1, 1);
                    istextholder.RightPadding = Convert.ToUInt32(basicSettings.AdjustedLabelSpacing);
                    istextholder.Add(messageImg);
                    GtkUtilities.AttachInCell(contentHolderTable, istextholder, 0, 0, Gtk.AttachOptions.Fill | Gtk.AttachOptions.Shrink, Gtk.AttachOptions.Fill | Gtk.AttachOptions.Shrink);

                    // Tracks the width the icon column takes, so the text can be narrowed by the
                    // same amount; for a 32-pixel image with 12 pixels of spacing the offset is
                    // 44.
                    buttonsOffset += Convert.ToInt32(istextholder.RightPadding) + messageImg.WidthRequest;

                }
                catch (InvalidOperationException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
            // "message" text

            var textlabel = new WrappingLabel();
            // A null message shows as an empty label rather than failing.
            textlabel.WrappableText = settings.Message ?? "";
            textlabel.Wrap = true;
            textlabel.Justify = Gtk.Justification.Left;
            textlabel.UseUnderline = false;
            textlabel.Xalign = 0;
            textlabel.Yalign = 0.5f;
            // The text width is reduced by the icon column; with a wide text width of 400 and an
            // offset of 44 the text gets at least 356 pixels, keeping the whole row at the same
            // width with or without an icon.
            textlabel.MinTextWidth = Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth - buttonsOffset); //subtract from this the "icon" widget width, if present

            GtkUtilities.AttachInCell(contentHolderTable, textlabel, 1, 0);

            // "remember the choice" option

            Gtk.CheckButton chkRemChoice = null;
            // The check box is only built when the settings allow remembering; otherwise the out
            // value is always false.
            if (settings.CanRememberChoice)
            {
                var chkRemChoiceScr = new Gtk.Alignment(0, 0, 1, 1);
                // The top padding separates the option from the message above it.
                chkRemChoiceScr.TopPadding = Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset);
                chkRemChoice = new Gtk.CheckButton(GtkUtilities.GetAccessString(settings.RememberChoice));
                chkRemChoiceScr.Add(chkRemChoice);
                // Attached across both columns of the second row, so it starts under the icon, not
                // under the text.
                contentHolderTable.Attach(chkRemChoiceScr, 0, 2, 1, 2);
            }

            // "details" display

            Gtk.ScrolledWindow detailscontainer = null;
            // The details area is only built when details text exists; a null container is then
            // passed to the dialog.
            if (settings.Details != null)
            {
                detailscontainer = new Gtk.ScrolledWindow();
                detailscontainer.ShadowType = Gtk.ShadowType.In;
                // Line wrapping is off and editing disabled, so long lines such as stack traces
                // keep their layout and can be scrolled.
                var detailstxt = new Gtk.TextView(); //we don't have to add it to the window
                detailstxt.WrapMode = Gtk.WrapMode.None;
                detailstxt.Editable = false;
                detailstxt.Buffer.Text = settings.Details;
                detailscontainer.Add(detailstxt);

                // The details font wins over the dialog font; with neither set the text view keeps
                // the inherited look.
                Pango.FontDescription detailsfont = null;
                if (settings.DetailsFont != null)
                {
                    detailsfont = GtkFactory.CreateFont(settings.DetailsFont);
                }
                else if (settings.DialogFont != null)
                {
                    detailsfont = GtkFactory.CreateFont(settings.DialogFont);
                }
                if (detailsfont != null)
                {
                    detailstxt.ModifyFont(detailsfont);
                    // Registered for release with the window, because the text view keeps using it
                    // while the dialog is shown.
                    resources.Add(detailsfont);
                }

                // A fixed size for the scrolled area keeps long details from growing the dialog.
                detailscontainer.SetSizeRequest(Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth), Convert.ToInt32(basicSettings.AdjustedWideTextBoxHeight));

                // The content is widened to match the details area so both line up; height is left
                // to GTK.
                contentHolderTable.SetSizeRequest(Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth), -1);
            }

            using (var window = DialogBox.Create(basicSettings, settings, contentHolderTable, detailscontainer))
            {
                // This is set before adjustWindow runs, so the callback can still override the
                // position.
                window.WindowPosition = Gtk.WindowPosition.Center;

                if (adjustWindow != null)
                    adjustWindow(window);

                // The fonts are released together with the window when it is disposed at the end
                // of the using block.
                window.RegisterUnmanaged(resources);

                window.Modal = true; //always modal

                // Run blocks until the dialog is closed.
                window.Run();

                // The check box state is read after Run, so it reflects the user's final choice
                // whatever button closed the dialog.
                if (chkRemChoice != null)
                    rememberChoice = chkRemChoice.Active;
                else
                    rememberChoice = false;

                // A close without any button is reported as the close button, so callers never
                // receive null.
                if (window.ClosingButton != null)
                    return window.ClosingButton;
                else
                    return ButtonDef.CloseButton;
            }
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed).</param>
        /// <param name="rememberChoice">Whether the user chose to remember the choice or not for future displayings.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException">settings is null.</exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        [CLSCompliant(false)]
        public static ButtonDef Show(MessageBoxSettings settings, Action<Gtk.Window> adjustWindow, out bool rememberChoice)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, settings, adjustWindow, out rememberChoice);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed).</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para><para>-or-</para><para><paramref name="settings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        [CLSCompliant(false)]
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Gtk.Window> adjustWindow)
        {
            bool rememberChoice;
            // The remember-choice result is discarded.
            return Show(basicSettings, settings, adjustWindow, out rememberChoice);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed).</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException">settings is null.</exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        [CLSCompliant(false)]
        public static ButtonDef Show(MessageBoxSettings settings, Action<Gtk.Window> adjustWindow)
        {
            bool rememberChoice;
            // The remember-choice result is discarded.
            return Show(settings, adjustWindow, out rememberChoice);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para><para>-or-</para><para><paramref name="settings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings)
        {
            // No window adjustment is applied.
            return Show(basicSettings, settings, (Action<Gtk.Window>)null);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException">settings is null.</exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(MessageBoxSettings settings)
        {
            // No window adjustment and default basic settings.
            return Show(settings, (Action<Gtk.Window>)null);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string message, params ButtonDef[] buttons)
        {
            // The message and buttons become a fresh settings object with no icon or details.
            return Show(basicSettings, new MessageBoxSettings(message, buttons));
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(string message, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, message, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string title, string message, params ButtonDef[] buttons)
        {
            // The title, message and buttons become a fresh settings object.
            return Show(basicSettings, new MessageBoxSettings(title, message, buttons));
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(string title, string message, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, title, message, buttons);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, params ButtonDef[] buttons)
        {
            // The template provides everything other than the message and buttons given here.
            return Show(basicSettings, new MessageBoxSettings(template, message, buttons));
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string message, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, message, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string title, string message, params ButtonDef[] buttons)
        {
            // The template provides everything other than the title, message and buttons given
            // here.
            return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons));
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string title, string message, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, title, message, buttons);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // The index refers to the buttons list; a negative index is rejected by the settings
            // object.
            return Show(basicSettings, new MessageBoxSettings(message, buttons) { PreselectedControlButton = preselectedButton });
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string title, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // The index refers to the buttons list; a negative index is rejected by the settings
            // object.
            return Show(basicSettings, new MessageBoxSettings(title, message, buttons) { PreselectedControlButton = preselectedButton });
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(string title, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, title, message, preselectedButton, buttons);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // The index refers to the buttons list; a negative index is rejected by the settings
            // object.
            return Show(basicSettings, new MessageBoxSettings(template, message, buttons) { PreselectedControlButton = preselectedButton });
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string title, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // The index refers to the buttons list; a negative index is rejected by the settings
            // object.
            return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons) { PreselectedControlButton = preselectedButton });
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The index of the button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">preselectedButton is less than 0.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string title, string message, int preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, title, message, preselectedButton, buttons);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            var msgBoxSettings = new MessageBoxSettings(message, buttons);
            // IndexOf returns the first button of that kind, so with two Apply buttons the first
            // is preselected; a kind that is not present yields -1.
            msgBoxSettings.PreselectedControlButton = msgBoxSettings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);

            // Shown with no window adjustment.
            return Show(basicSettings, msgBoxSettings);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, string title, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            var msgBoxSettings = new MessageBoxSettings(title, message, buttons);
            // IndexOf returns the first button of that kind; a kind that is not present yields -1.
            msgBoxSettings.PreselectedControlButton = msgBoxSettings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);

            // Shown with no window adjustment.
            return Show(basicSettings, msgBoxSettings);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(string title, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, title, message, preselectedButton, buttons);
        }





        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            var msgBoxSettings = new MessageBoxSettings(template, message, buttons);
            // IndexOf returns the first button of that kind; a kind that is not present yields -1.
            msgBoxSettings.PreselectedControlButton = msgBoxSettings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);

            // Shown with no window adjustment.
            return Show(basicSettings, msgBoxSettings);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para></exception>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string title, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            var msgBoxSettings = new MessageBoxSettings(template, title, message, buttons);
            // IndexOf returns the first button of that kind; a kind that is not present yields -1.
            msgBoxSettings.PreselectedControlButton = msgBoxSettings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);

            // Shown with no window adjustment.
            return Show(basicSettings, msgBoxSettings);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="template">Template to initialize the message box with.</param>
        /// <param name="title">Title to show in the box.</param>
        /// <param name="message">Message to show in the box.</param>
        /// <param name="preselectedButton">The kind of button in <paramref name="buttons" /> or in the <see cref="TwoLayeredGUI.ValueInput.ControlButtonCollection"/> of the message box settings to preselect. If the same kind of button is included more times, the first occurence is used.</param>
        /// <param name="buttons">Buttons to use for the message box.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        /// <exception cref="System.IO.IOException">An icon was specified, but the image could not be found or loaded.</exception>
        /// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
        public static ButtonDef Show(MessageBoxSettings template, string title, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
        {
            // Uses the shared default basic settings.
            return Show(GtkUtilities.DefaultBasicSettings, template, title, message, preselectedButton, buttons);
        }

        #region Compatibility
        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="type">The type of message to show.</param>
        /// <param name="bt">The buttons to use with the message box.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        /// <returns>The ResponseType of the button that was clicked to dismiss the message box.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException"><paramref name="format"/> is no valid composite format string.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="type" /> is not an valid message type.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="bt" /> is not an valid button type.</exception>
        [CLSCompliant(false)]
        public static Gtk.ResponseType Run(Gtk.MessageType type, Gtk.ButtonsType bt, IFormatProvider provider, string format, params object[] args)
        {
            // Maps the GTK message type and button set into settings and buttons, then turns the
            // kind of the closing button back into a GTK response; a close without any button maps
            // from the close button kind.
            return GtkUtilities.ButtonKindToResponseType(Show(GtkUtilities.MessageTypeToSettings(type), string.Format(provider, format, args), GtkUtilities.ButtonsTypeToButtonDefs(bt)).Kind);
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="type">The type of message to show.</param>
        /// <param name="bt">The buttons to use with the message box.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        /// <returns>The ResponseType of the button that was clicked to dismiss the message box.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException"><paramref name="format"/> is no valid composite format string.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="type" />  is not an valid message type.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="bt" /> is not an valid button type.</exception>
        [CLSCompliant(false)]
        public static Gtk.ResponseType Run(Gtk.MessageType type, Gtk.ButtonsType bt, string format, params object[] args)
        {
            // Same mapping as above, formatted with the current culture.
            return GtkUtilities.ButtonKindToResponseType(Show(GtkUtilities.MessageTypeToSettings(type), string.Format(format, args), GtkUtilities.ButtonsTypeToButtonDefs(bt)).Kind);
        }

        /// <summary>
        /// Shows an information message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowInformation(BasicSettings basicSettings, string format, params object[] args)
        {
            // A single close button; the result is ignored because there is only one way to close
            // the box.
            Show(basicSettings, MessageBoxSettings.Information, string.Format(format, args), ButtonDef.CloseButton);
        }

        /// <summary>
        /// Shows an information message box.
        /// </summary>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowInformation(string format, params object[] args)
        {
            // Uses the shared default basic settings.
            ShowInformation(GtkUtilities.DefaultBasicSettings, format, args);
        }

        /// <summary>
        /// Shows an information message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowInformation(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; a single close button.
            Show(basicSettings, MessageBoxSettings.Information, string.Format(provider, format, args), ButtonDef.CloseButton);
        }

        /// <summary>
        /// Shows an information message box.
        /// </summary>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowInformation(IFormatProvider provider, string format, params object[] args)
        {
            // Uses the shared default basic settings.
            ShowInformation(GtkUtilities.DefaultBasicSettings, provider, format, args);
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(BasicSettings basicSettings, string format, params object[] args)
        {
            // The error template is copied into a new settings object with a single close button.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, string.Format(format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; a single close button.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, string.Format(provider, format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        public static void ShowError(BasicSettings basicSettings, Exception exception)
        {
            // The exception supplies the message and the details text.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, exception));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(BasicSettings basicSettings, Exception exception, string format, params object[] args)
        {
            // The formatted text replaces the exception's own message; the exception still fills
            // the details.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, string.Format(format, args), exception));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; the exception still fills the details.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, string.Format(provider, format, args), exception));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(string format, params object[] args)
        {
            // Uses the default basic settings and a single close button.
            Show(new MessageBoxSettings(MessageBoxSettings.Error, string.Format(format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; a single close button.
            Show(new MessageBoxSettings(MessageBoxSettings.Error, string.Format(provider, format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        public static void ShowError(Exception exception)
        {
            // The exception supplies the message and the details text.
            Show(new MessageBoxSettings(MessageBoxSettings.Error, exception));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(Exception exception, string format, params object[] args)
        {
            // The formatted text replaces the exception's own message; the exception still fills
            // the details.
            Show(new MessageBoxSettings(MessageBoxSettings.Error, string.Format(format, args), exception));
        }

        /// <summary>
        /// Shows an error message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowError(Exception exception, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; the exception still fills the details.
            Show(new MessageBoxSettings(MessageBoxSettings.Error, string.Format(provider, format, args), exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(BasicSettings basicSettings, string format, params object[] args)
        {
            // The warning template is copied into a new settings object with a single close
            // button.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; a single close button.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(provider, format, args), ButtonDef.CloseButton));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        public static void ShowWarning(BasicSettings basicSettings, Exception exception)
        {
            // The exception supplies the message and the details text.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(BasicSettings basicSettings, Exception exception, string format, params object[] args)
        {
            // The formatted text replaces the exception's own message; the exception still fills
            // the details.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(format, args), exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; the exception still fills the details.
            Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(provider, format, args), exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(string format, params object[] args)
        {
            // No buttons are passed here, so the buttons come from the warning template alone.
            Show(new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(format, args)));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(IFormatProvider provider, string format, params object[] args)
        {
            // No buttons are passed here, so the buttons come from the warning template alone.
            Show(new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(provider, format, args)));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        public static void ShowWarning(Exception exception)
        {
            // The exception supplies the message and the details text.
            Show(new MessageBoxSettings(MessageBoxSettings.Warning, exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(Exception exception, string format, params object[] args)
        {
            // The formatted text replaces the exception's own message; the exception still fills
            // the details.
            Show(new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(format, args), exception));
        }

        /// <summary>
        /// Shows a warning message box.
        /// </summary>
        /// <param name="exception">An exception whose message and stacktrace to show.</param>
        /// <param name="provider">An object that provides formatting for the <paramref name="format"/> string.</param>
        /// <param name="format">The message to show. This is a composite format string.</param>
        /// <param name="args">The composite string's parameters.</param>
        public static void ShowWarning(Exception exception, IFormatProvider provider, string format, params object[] args)
        {
            // Formatted with the given provider; the exception still fills the details.
            Show(new MessageBoxSettings(MessageBoxSettings.Warning, string.Format(provider, format, args), exception));
        }
        #endregion Compatibility

    }

    /// <summary>
    /// Provides a message box that can show it in an individual dialog box with buttons.
    /// </summary>
    public class MessageBoxProvider : WindowProvider, IMessageBoxProvider
    {
        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="settings">Settings on how to display the message box.</param>
        /// <param name="rememberChoice">Whether the user chose to remember the choice or not for future displayings.</param>
        /// <returns>The button that was pressed to close the window.</returns>
        public ButtonDef Show(MessageBoxSettings settings, out bool rememberChoice)
        {
            // Routes the provider's own window adjustment into the dialog and passes the
            // remember-choice result through.
            return MessageBox.Show(settings, this.InvokeAdjustWindow, out rememberChoice);
        }
    }
}
