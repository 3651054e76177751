/*
 * Builds and shows a modal message dialog from a MessageBoxSettings object and returns the
 * ButtonDef that closed it. One Show method does all the work. It lays out an optional icon, the
 * message label and an optional "remember choice" checkbox on a panel by hand, adds an optional
 * read-only details box, and sizes the panel from its children's extents. It then passes the panel
 * and the details box to DialogBox.Create. Every other overload only fills in defaults
 * (WinFormsUtilities.DefaultBasicSettings, a null form adjuster, or settings built from message,
 * title, buttons or a template) and then calls a more complete overload, ending in that method.
 * The DialogResult overloads convert WinForms enums to settings and convert the result back, while
 * ShowInformation, ShowError and ShowWarning format text and discard the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
   public static class MessageBox
   {
      /// <summary>
      /// Throws ArgumentNullException for a null basicSettings or settings, while adjustForm may be
      /// null. rememberChoice receives the checkbox state once the dialog has closed, and is false
      /// when settings.CanRememberChoice is false, because no checkbox is created then.
      /// </summary>
      [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification="The out parameter mode exactly reflects what happens here.")]
      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Form> adjustForm, out bool rememberChoice)
      {
         if (basicSettings == null)
            throw new ArgumentNullException("basicSettings");
         if (settings == null)
            throw new ArgumentNullException("settings");
         // Fonts and bitmaps created for this dialog are collected here and handed to the dialog
         // through RegisterUnmanaged before it is shown. This method never disposes them itself.
         var disposables = new List<IDisposable>();
         // The panel does not size itself. Its size comes from the MinimumSize computed further
         // down from the children's extents, so every child is placed with absolute Left and Top
         // values.
         var panel = new Panel { AutoSize = false, Dock = DockStyle.None, AutoSizeMode = AutoSizeMode.GrowAndShrink };
         if (settings.DialogFont != null)
         {
            // The font is built from settings.DialogFont combined with SystemFonts.DialogFont and
            // set on the panel, so children that do not set their own font inherit it.
            panel.Font = WinFormsFactory.CreateFont(settings.DialogFont, SystemFonts.DialogFont);
            disposables.Add(panel.Font);
         }
         PictureBox iconCtl = null;
         if (settings.MessageIcon != null)
         {
            // An icon whose loading throws InvalidOperationException or ArgumentException is
            // dropped silently. iconCtl then stays null, and the layout below follows the no-icon
            // branch.
            try
            {
               Bitmap icon = WinFormsUtilities.LoadBitmap(settings.MessageIcon);
               disposables.Add(icon);
               iconCtl = new PictureBox();
               iconCtl.Image = icon;
               iconCtl.AutoSize = false;
               iconCtl.Size = icon.Size;
               iconCtl.BorderStyle = BorderStyle.None;
               iconCtl.Parent = panel;
               // The icon's Top is set only later, once the label's height is known.
               iconCtl.Left = 0;
            }
            catch (InvalidOperationException)
            {}
            catch (ArgumentException)
            {}
         }
         // UseMnemonic is false so that an ampersand in the message is shown literally instead of
         // underlining the next character. A null message becomes an empty label.
         var messageCtl = new Label { AutoSize = true, Text = settings.Message ?? "", UseMnemonic = false, TextAlign = ContentAlignment.TopLeft };
         messageCtl.Parent = panel;
         if (iconCtl != null)
         {
            // With an icon, the label wraps within half the primary screen width, less the icon
            // width and a 15-pixel gap. For example, a 1920-pixel screen and a 32-pixel icon give
            // 960 - 15 - 32 = 913, and with Left = 32 + 15 = 47 the label's right edge stays at or
            // before 960.
            messageCtl.SetWrappingMaximumSize(new Size(Screen.PrimaryScreen.Bounds.Width/2 - 15 - iconCtl.Width, 0));
            messageCtl.Left = iconCtl.Right + 15;
            // The shorter of icon and label is centred vertically against the taller one. For
            // example, a 20-pixel label beside a 32-pixel icon gets Top = (32 - 20) / 2 = 6, while
            // the icon stays at 0. Equal heights take this branch, with both at 0.
            if (messageCtl.Height >= iconCtl.Height)
            {
               messageCtl.Top = 0;
               iconCtl.Top = (messageCtl.Height - iconCtl.Height) / 2;
            }
            else
            {
               iconCtl.Top = 0;
               messageCtl.Top = (iconCtl.Height - messageCtl.Height) / 2;
            }
         }
         else
         {
            // Without an icon, the label gets a minimum width of half the primary screen width.
            // That width also becomes the panel's minimum width below, since the panel's width is
            // taken from messageCtl.Right.
            messageCtl.MinimumSize = new Size(Screen.PrimaryScreen.Bounds.Width / 2, 0);
            messageCtl.Left = 0;
            messageCtl.Top = 0;
         }
         CheckBox rememberCtl = null;
         if (settings.CanRememberChoice)
         {
            rememberCtl = new CheckBox
            {
               AutoSize = true,
               Text = WinFormsUtilities.GetAccessString(settings.RememberChoice),
               Parent = panel,
               Left = 0
            };
            if (iconCtl != null)
            {
               // The checkbox goes 10 pixels below whichever of icon and label is taller. After
               // centring, the taller one starts at Top 0, so its bottom is the lowest edge.
               if (iconCtl.Height >= messageCtl.Height)
                  rememberCtl.Top = iconCtl.Bottom + 10;
               else
                  rememberCtl.Top = messageCtl.Bottom + 10;
            }
            else
            {
               rememberCtl.Top = messageCtl.Bottom + 10;
            }
         }
         TextBox detailsCtl = null;
         if (settings.Details != null)
         {
            // Details appear in a read-only, multiline box with no word wrap and both scrollbars,
            // so long lines scroll instead of wrapping.
            detailsCtl = new TextBox { WordWrap = false, ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Both, Text = settings.Details };
            if (settings.DetailsFont != null)
            {
               // DetailsFont takes precedence over DialogFont. With neither set, the box's font is
               // left unchanged here, and each font created is added to disposables.
               detailsCtl.Font = WinFormsFactory.CreateFont(settings.DetailsFont, SystemFonts.DialogFont);
               disposables.Add(detailsCtl.Font);
            }
            else if (settings.DialogFont != null)
            {
               detailsCtl.Font = WinFormsFactory.CreateFont(settings.DialogFont, SystemFonts.DialogFont);
                  disposables.Add(detailsCtl.Font);
            }
            // The box is made eight text lines high by measuring "Gg" in its own font. For
            // example, a measured height of 15.6 rounds to 16 and gives 128 pixels. The
            // MinimumSize from basicSettings can then enlarge the box, because setting MinimumSize
            // grows a smaller control.
            using (var gfx = detailsCtl.CreateGraphics())
            {
               detailsCtl.Height = Convert.ToInt32(gfx.MeasureString("Gg", detailsCtl.Font).Height) * 8;
               detailsCtl.MinimumSize = new Size(Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth), Convert.ToInt32(basicSettings.AdjustedWideTextBoxHeight));
            }
         }
         // Because the panel does not auto-size, its minimum size is the bottom-right extent of
         // its children. Without a checkbox, that is the label's right edge and the lower of the
         // label and icon bottoms. With one, it is the wider of label and checkbox and the
         // checkbox's bottom, which lies below everything else. The icon's right edge is not
         // needed, because the label always sits to its right.
         if (rememberCtl == null)
            panel.MinimumSize = new Size(messageCtl.Right, (iconCtl == null) ? messageCtl.Bottom : Math.Max(messageCtl.Bottom, iconCtl.Bottom));
         else
            panel.MinimumSize = new Size(Math.Max(messageCtl.Right, rememberCtl.Right), rememberCtl.Bottom);
         // The checkbox state and the closing button are both read before the dialog is disposed
         // at the end of this block.
         using (var dialog = DialogBox.Create(settings, panel, detailsCtl))
         {
            dialog.StartPosition = FormStartPosition.CenterScreen;
            // adjustForm runs after StartPosition and RegisterUnmanaged are set and before
            // ShowDialog, so a caller can change the fully built form, including its start
            // position, before it appears.
            dialog.RegisterUnmanaged(disposables);
            if (adjustForm != null)
               adjustForm(dialog);
            dialog.ShowDialog();
            if (rememberCtl != null)
               rememberChoice = rememberCtl.Checked;
            else
               rememberChoice = false;
            // When the dialog records no closing button, ButtonDef.CloseButton is returned instead
            // of null.
            return dialog.ClosingButton ?? ButtonDef.CloseButton;
         }
      }

      /// <summary>
      /// Same as the full overload, using WinFormsUtilities.DefaultBasicSettings.
      /// </summary>
      [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification="The out parameter mode exactly reflects what happens here.")]
      public static ButtonDef Show(MessageBoxSettings settings, Action<Form> adjustForm, out bool rememberChoice)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, settings, adjustForm, out rememberChoice);
      }

      /// <summary>
      /// Overloads without the out parameter discard the remember-choice state.
      /// </summary>
      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings, Action<Form> adjustForm)
      {
         bool ignored;
         return Show(basicSettings, settings, adjustForm, out ignored);
      }

      public static ButtonDef Show(MessageBoxSettings settings, Action<Form> adjustForm)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, settings, adjustForm);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings settings)
      {
         // The cast selects the overload taking Action<Form>; an uncast null would also match the
         // string message parameter of the template overload.
         return Show(basicSettings, settings, (Action<Form>)null);
      }

      public static ButtonDef Show(MessageBoxSettings settings)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, settings);
      }

      /// <summary>
      /// The message-and-buttons overloads build a fresh MessageBoxSettings and then behave like
      /// Show(basicSettings, settings).
      /// </summary>
      public static ButtonDef Show(BasicSettings basicSettings, string message, params ButtonDef[] buttons)
      {
         return Show(basicSettings, new MessageBoxSettings(message, buttons));
      }

      public static ButtonDef Show(string message, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, string message, string title, params ButtonDef[] buttons)
      {
         // The MessageBoxSettings constructor takes the title before the message, which is the
         // reverse of this method's parameter order.
         return Show(basicSettings, new MessageBoxSettings(title, message, buttons));
      }

      public static ButtonDef Show(string message, string title, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, title, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, params ButtonDef[] buttons)
      {
         // The template supplies the remaining settings of a new settings object that carries the
         // given message and buttons.
         return Show(basicSettings, new MessageBoxSettings(template, message, buttons));
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, params ButtonDef[] buttons)
      {
         // Title and message are again swapped into the constructor's order.
         return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons));
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, string title, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, title, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, string message, int preselectedButton, params ButtonDef[] buttons)
      {
         // preselectedButton is a position in buttons and is stored as PreselectedControlButton
         // without any range check here.
         return Show(basicSettings, new MessageBoxSettings(message, buttons) { PreselectedControlButton = preselectedButton });
      }

      public static ButtonDef Show(string message, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, string message, string title, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(basicSettings, new MessageBoxSettings(title, message, buttons) { PreselectedControlButton = preselectedButton });
      }

      public static ButtonDef Show(string message, string title, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, title, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(basicSettings, new MessageBoxSettings(template, message, buttons) { PreselectedControlButton = preselectedButton });
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(basicSettings, new MessageBoxSettings(template, title, message, buttons) { PreselectedControlButton = preselectedButton });
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, string title, int preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, title, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         MessageBoxSettings settings = new MessageBoxSettings(message, buttons);
         // The kind is converted to its position in the settings' control button list, so the
         // preselection follows the buttons actually built from the arguments.
         settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
         return Show(basicSettings, settings);
      }

      public static ButtonDef Show(string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         MessageBoxSettings settings = new MessageBoxSettings(title, message, buttons);
         settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
         return Show(basicSettings, settings);
      }

      public static ButtonDef Show(string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, message, title, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message,DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         MessageBoxSettings settings = new MessageBoxSettings(template, message, buttons);
         settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
         return Show(basicSettings, settings);
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, preselectedButton, buttons);
      }

      public static ButtonDef Show(BasicSettings basicSettings, MessageBoxSettings template, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         MessageBoxSettings settings = new MessageBoxSettings(template, title, message, buttons);
         settings.PreselectedControlButton = settings.ControlButtons.ButtonKindList.IndexOf(preselectedButton);
         return Show(basicSettings, settings);
      }

      public static ButtonDef Show(MessageBoxSettings template, string message, string title, DefaultButtonKind preselectedButton, params ButtonDef[] buttons)
      {
         return Show(WinFormsUtilities.DefaultBasicSettings, template, message, title, preselectedButton, buttons);
      }

      /// <summary>
      /// These overloads mirror the System.Windows.Forms.MessageBox signatures. WinForms button
      /// sets are converted to ButtonDefs, and the kind of the closing button is converted back to
      /// a DialogResult.
      /// </summary>
      public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
      {
         MessageBoxSettings settings = new MessageBoxSettings(title, message, WinFormsUtilities.MessageBoxButtonsToButtonDefs(buttons));
         return WinFormsUtilities.ButtonKindToDialogResult(Show(settings).Kind);
      }

      public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
      {
         // The icon is turned into a settings template, which forms the base for the title,
         // message and buttons.
         MessageBoxSettings settings = new MessageBoxSettings(WinFormsUtilities.MessageBoxIconToSettings(icon), title, message, WinFormsUtilities.MessageBoxButtonsToButtonDefs(buttons));
         return WinFormsUtilities.ButtonKindToDialogResult(Show(settings).Kind);
      }

      public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
      {
         // The same index is used as both the default and the preselected control button.
         int defaultButtonIndex = WinFormsUtilities.MessageBoxDefaultButtonToIndex(defaultButton);
         MessageBoxSettings settings = new MessageBoxSettings(WinFormsUtilities.MessageBoxIconToSettings(icon), title, message, WinFormsUtilities.MessageBoxButtonsToButtonDefs(buttons))
         {
            DefaultControlButton = defaultButtonIndex,
            PreselectedControlButton = defaultButtonIndex
         };
         return WinFormsUtilities.ButtonKindToDialogResult(Show(settings).Kind);
      }

      /// <summary>
      /// ShowInformation formats with the current culture, shows an Information-template dialog
      /// with a single Close button, and ignores which button closed it. A malformed format string
      /// throws FormatException before any dialog is built.
      /// </summary>
      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowInformation(BasicSettings basicSettings, string format, params object[] args)
      {
         Show(basicSettings, MessageBoxSettings.Information, String.Format(format, args), ButtonDef.CloseButton);
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowInformation(string format, params object[] args)
      {
         ShowInformation(WinFormsUtilities.DefaultBasicSettings, format, args);
      }

      /// <summary>
      /// Same as above, but formatting uses the given provider.
      /// </summary>
      public static void ShowInformation(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
      {
         Show(basicSettings, MessageBoxSettings.Information, String.Format(provider, format, args), ButtonDef.CloseButton);
      }

      public static void ShowInformation(IFormatProvider provider, string format, params object[] args)
      {
         ShowInformation(WinFormsUtilities.DefaultBasicSettings, provider, format, args);
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowError(BasicSettings basicSettings, string format, params object[] args)
      {
         // Error dialogs use MessageBoxSettings.Error as the template with one Close button.
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, String.Format(format, args), ButtonDef.CloseButton));
      }

      public static void ShowError(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, String.Format(provider, format, args), ButtonDef.CloseButton));
      }

      public static void ShowError(BasicSettings basicSettings, Exception exception)
      {
         // Only the exception is handed to the settings constructor; no message text or buttons
         // are given here.
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowError(BasicSettings basicSettings, Exception exception, string format, params object[] args)
      {
         // Both the formatted message and the exception are passed to the settings.
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, String.Format(format, args), exception));
      }

      public static void ShowError(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Error, String.Format(provider, format, args), exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowError(string format, params object[] args)
      {
         // Overloads without basicSettings go through Show(MessageBoxSettings), which supplies
         // WinFormsUtilities.DefaultBasicSettings.
         Show(new MessageBoxSettings(MessageBoxSettings.Error, String.Format(format, args), ButtonDef.CloseButton));
      }

      public static void ShowError(IFormatProvider provider, string format, params object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Error, String.Format(provider, format, args), ButtonDef.CloseButton));
      }

      public static void ShowError(Exception exception)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Error, exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowError(Exception exception, string format, params object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Error, String.Format(format, args), exception));
      }

      public static void ShowError(Exception exception, IFormatProvider provider, string format, params object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Error, String.Format(provider, format, args), exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowWarning(BasicSettings basicSettings, string format, params object[] args)
      {
         // The warning overloads follow the error overloads, with MessageBoxSettings.Warning as
         // the template.
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(format, args), ButtonDef.CloseButton));
      }

      public static void ShowWarning(BasicSettings basicSettings, IFormatProvider provider, string format, params object[] args)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(provider, format, args), ButtonDef.CloseButton));
      }

      public static void ShowWarning(BasicSettings basicSettings, Exception exception)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowWarning(BasicSettings basicSettings, Exception exception, string format, params object[] args)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(format, args), exception));
      }

      public static void ShowWarning(BasicSettings basicSettings, Exception exception, IFormatProvider provider, string format, params object[] args)
      {
         Show(basicSettings, new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(provider, format, args), exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowWarning(string format, params Object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(format, args)));
      }

      public static void ShowWarning(IFormatProvider provider, string format, params object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(provider, format, args)));
      }

      public static void ShowWarning(Exception exception)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Warning, exception));
      }

      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification="There is an otherwise equivalent overload of the method that does accept an IFormatProvider.")]
      public static void ShowWarning(Exception exception, string format, params object[] args)
      {
         // Combines a message formatted with the current culture and the exception.
         Show(new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(format, args), exception));
      }

      public static void ShowWarning(Exception exception, IFormatProvider provider, string format, params object[] args)
      {
         Show(new MessageBoxSettings(MessageBoxSettings.Warning, String.Format(provider, format, args), exception));
      }
   }
   }
