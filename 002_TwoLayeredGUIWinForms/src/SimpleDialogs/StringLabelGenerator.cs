/*
 * Turns a string label description into an auto-sized WinForms Label, with its text vertically
 * centred on the left. UseMnemonic is off, so an ampersand in the text is shown as written rather
 * than marking an access key.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Label generator for strings.
  /// </summary>
  [LabelGenerator (typeof (string))]
  [SuppressMessage ("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
  internal sealed class StringLabelGenerator : WinFormsLabelGenerator
  {
    public StringLabelGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    protected override Control CreateLabel (object labelInfo, Control dialogElementRepresentation)
    {
      var textLabel = new Label()
      {
        Text = (string)labelInfo,
        UseMnemonic = false,
        AutoSize = true,
        TextAlign = ContentAlignment.MiddleLeft
      };

      return textLabel;
    }
  }
}
