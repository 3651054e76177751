/*
 * Presents a text input element as a single-line TextBox that keeps its text in sync with the
 * element in both directions. The box's minimum width comes from the basic settings. A "Text"
 * property change from the element replaces the box's text, and every edit in the box is copied
 * back into the element's Text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Dialog element generator for text input elements.
  /// </summary>
  [DialogElementGenerator (typeof (TextInputElement))]
  internal sealed class TextInputGenerator : WinFormsDialogElementGenerator
  {
    [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
    public TextInputGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    protected override UpdateableLabeledElement<Control> CreateElement (TwoLayeredGUI.Graphics.BasicSettings basicSettings, DialogElement element, Control labelElement, LabeledElement<Control>[] childElements)
    {
      TextInputElement textInputElement = (TextInputElement)element;
      // The initial text is assigned here, before the UpdateManager attaches its TextChanged
      // handler. That first assignment is therefore not written back to the element.
      var textBox = new TextBox()
      {
        Text = textInputElement.Text,
        Multiline = false,
        AutoSize = true,
        MinimumSize = new Size (Convert.ToInt32 (basicSettings.AdjustedTallTextBoxWidth), 0)
      };

      var updateManager = new UpdateManager (textInputElement, textBox);

      return new UpdateableLabeledElement<Control> (updateManager, textBox, labelElement);
    }

    private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<TextInputElement, TextBox>
    {
      public UpdateManager (TextInputElement dialogElement, TextBox textBox)
          : base (dialogElement, textBox)
      {
        // register text change handler
        textBox.TextChanged += TextChanged;
      }

      protected override void ProcessUpdate (NotificationInfo info)
      {
        var changedInfo = info as PropertyChangedNotificationInfo;
        if (changedInfo != null)
        {
          switch (changedInfo.PropertyName)
          {
            case "Text":
              // update text
              Control.Text = (string)changedInfo.NewValue;
              return;
          }
        }

        base.ProcessUpdate (info);
      }

      /// <summary>
      /// Runs on every change to the control's text and pushes the full current string into the
      /// element.
      /// </summary>
      private void TextChanged (object sender, EventArgs e)
      {
        DialogElement.Text = Control.Text;
      }
    }
  }
}
