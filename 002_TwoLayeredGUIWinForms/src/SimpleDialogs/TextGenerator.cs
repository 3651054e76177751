/*
 * Displays a text element as a read-only WinForms Label. The UpdateManager copies the element's
 * Text when it is created and again whenever a "Text" property change arrives. Nothing is written
 * back, because the label takes no input. UseMnemonic is off, so ampersands appear literally.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Dialog element generator for text-displaying labels.
  /// </summary>
  [DialogElementGenerator (typeof (TextElement))]
  internal sealed class TextGenerator : WinFormsDialogElementGenerator
  {
    [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
    public TextGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    protected override UpdateableLabeledElement<Control> CreateElement (TwoLayeredGUI.Graphics.BasicSettings basicSettings, DialogElement element, Control labelElement, LabeledElement<Control>[] childElements)
    {
      TextElement textElement = (TextElement)element;
      var textLabel = new Label()
      {
        AutoSize = true,
        UseMnemonic = false,
        TextAlign = ContentAlignment.MiddleLeft
      };

      var updateManager = new UpdateManager (textElement, textLabel);
      return new UpdateableLabeledElement<Control> (updateManager, textLabel, labelElement);
    }

    private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<TextElement, Label>
    {
      public UpdateManager (TextElement dialogElement, Label control)
          : base(dialogElement, control)
      {
        // initialize text
        control.Text = dialogElement.Text;
      }

      /// <summary>
      /// Only the "Text" property is handled here. Every other notification goes to the base
      /// implementation.
      /// </summary>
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
    }
  }
}
