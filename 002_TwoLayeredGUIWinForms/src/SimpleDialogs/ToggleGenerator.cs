/*
 * Builds a toggle element as a check box with the element's label beside it, and with an optional
 * child element underneath. These are arranged in a three-column, three-row auto-sizing table. The
 * UpdateManager links the check box's Checked state to the element's IsActivated, in both
 * directions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Dialog element generator for toggle elements.
  /// </summary>
  [DialogElementGenerator (typeof (ToggleElement))]
  internal sealed class ToggleGenerator : WinFormsDialogElementGenerator
  {
    [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
    public ToggleGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    /// <summary>
    /// The label control goes into the table itself, to the right of the check box. The result is
    /// therefore built without a separate label, and the check box's own Text is left empty.
    /// </summary>
    protected override UpdateableLabeledElement<Control> CreateElement (TwoLayeredGUI.Graphics.BasicSettings basicSettings, DialogElement element, Control labelElement,
        LabeledElement<Control>[] childElements)
    {
      ToggleElement toggleElement = (ToggleElement)element;

      var tableLayout = new TableLayoutPanel
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink
      };
      tableLayout.ColumnCount = 3;
      tableLayout.RowCount = 3;
      WinFormsUtilities.UpdateColumnAndRowStyles (tableLayout);

      // Column 0 fits the check box, column 1 is a fixed gap of the label spacing, and column 2
      // takes all remaining width for the label. The style indexing here relies on
      // UpdateColumnAndRowStyles having been called after the counts were set.
      tableLayout.ColumnStyles[0].SizeType = SizeType.AutoSize;
      tableLayout.ColumnStyles[1].SizeType = SizeType.Absolute;
      tableLayout.ColumnStyles[1].Width = Convert.ToInt32 (basicSettings.AdjustedLabelSpacing);
      tableLayout.ColumnStyles[2].SizeType = SizeType.Percent;
      tableLayout.ColumnStyles[2].Width = 100;

      tableLayout.RowStyles[0].SizeType = SizeType.AutoSize;

      var checkBox = new CheckBox { Checked = toggleElement.IsActivated, Text = "", AutoSize = true };
      tableLayout.Controls.Add (checkBox, 0, 0);
      tableLayout.Controls.Add(labelElement, 2, 0);

      var updateManager = new UpdateManager (toggleElement, checkBox);

      // Only when the element has a child does row 1 become a fixed vertical gap. In that case the
      // first entry of childElements is expected to exist; it is indented on the left by the
      // indentation setting and added to the table with a span of 3.
      if (toggleElement.Child != null)
      {
        tableLayout.RowStyles[1].SizeType = SizeType.Absolute;
        tableLayout.RowStyles[1].Height = Convert.ToInt32 (basicSettings.AdjustedVControlSpacing);

        childElements[0].Element.Margin = new Padding (Convert.ToInt32 (basicSettings.AdjustedIndentation), 0, 0, 0);
        WinFormsUtilities.AddTableControl (tableLayout, childElements[0].Element, 0, 2, 3, 1);
      }

      return new UpdateableLabeledElement<Control> (updateManager, tableLayout);
    }

    private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<ToggleElement, CheckBox>
    {
      public UpdateManager (ToggleElement dialogElement, CheckBox control)
          : base (dialogElement, control)
      {
        control.CheckedChanged += CheckedChanged;
      }
      

      /// <summary>
      /// Only "IsActivated" is handled locally. Other notifications go to the base implementation.
      /// </summary>
      protected override void ProcessUpdate (NotificationInfo info)
      {
        var changedInfo = info as PropertyChangedNotificationInfo;
        if (changedInfo != null)
        {
          switch (changedInfo.PropertyName)
          {
            case "IsActivated":
              // update activation state
              Control.Checked = (bool)changedInfo.NewValue;
              return;
          }
        }

        base.ProcessUpdate (info);
      }

      /// <summary>
      /// Writes the check box state into the element whenever the user, or code, changes it.
      /// </summary>
      private void CheckedChanged (object sender, EventArgs e)
      {
        DialogElement.IsActivated = Control.Checked;
      }
    }
  }
}
