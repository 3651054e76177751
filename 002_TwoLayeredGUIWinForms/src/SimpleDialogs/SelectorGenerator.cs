/*
 * Shows a selector element as a ComboBox in DropDownList style, so the user can only choose among
 * the element's items and cannot type free text. The UpdateManager keeps the combo box's item list
 * and selected index in step with the element, in both directions. Item insertions, removals and
 * replacements from the element are mirrored one at a time. A whole-list change triggers a full
 * rebuild, and a user's selection is written back to the element.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// Dialog element generator for selector elements.
  /// </summary>
  [DialogElementGenerator (typeof (SelectorElementBase))]
  internal sealed class SelectorGenerator : WinFormsDialogElementGenerator
  {
    [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
    public SelectorGenerator (WinFormsDialogGenerator dialogGenerator)
        : base (dialogGenerator)
    {
    }

    /// <summary>
    /// The minimum width comes from the adjusted tall text-box width in the basic settings.
    /// Selectors therefore line up with the text inputs built from the same settings.
    /// </summary>
    protected override UpdateableLabeledElement<Control> CreateElement (TwoLayeredGUI.Graphics.BasicSettings basicSettings, DialogElement element, Control labelElement, LabeledElement<Control>[] childElements)
    {
      SelectorElementBase selectorElement = (SelectorElementBase)element;

      var comboBox = new ComboBox
      {
        DropDownStyle = ComboBoxStyle.DropDownList,
        AutoSize = true,
        MinimumSize = new Size (Convert.ToInt32 (basicSettings.AdjustedTallTextBoxWidth), 0)
      };

      var updateManager = new UpdateManager (selectorElement, comboBox);

      return new UpdateableLabeledElement<Control> (updateManager, comboBox, labelElement);
    }

    private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<SelectorElementBase, ComboBox>
    {
      /// <summary>
      /// The order matters here. Items are filled in before the index is set, so the index refers
      /// to a populated list. The handler is attached last, so setting the initial selection does
      /// not echo back to the element.
      /// </summary>
      public UpdateManager (SelectorElementBase dialogElement, ComboBox control)
          : base (dialogElement, control)
      {
        // initialize list contents
        RefreshList ();

        // set initial selection
        control.SelectedIndex = dialogElement.SelectedIndex;

        // register change handler
        control.SelectedIndexChanged += SelectedItemChanged;
      }

      /// <summary>
      /// List-change notifications are handled entirely by UpdateList and never reach the base
      /// class. Property notifications other than SelectedIndex are passed on.
      /// </summary>
      protected override void ProcessUpdate (NotificationInfo info)
      {
        var listChangeInfo = info as ListChangeNotificationInfo;
        if (listChangeInfo != null)
        {
          // perform list update
          UpdateList (listChangeInfo);
        }
        else
        {
          var propertyChangeInfo = info as PropertyChangedNotificationInfo;
          if (propertyChangeInfo != null)
          {
            switch (propertyChangeInfo.PropertyName)
            {
              case "SelectedIndex":
                // update selected index
                Control.SelectedIndex = (int)propertyChangeInfo.NewValue;
                return;
            }
          }
          base.ProcessUpdate (info);
        }
      }

      [SuppressMessage ("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "These casts do not happen sequentially, but alternatively in different cases.")]
      private void UpdateList (ListChangeNotificationInfo info)
      {
        // The element's Items already reflect the change when this runs, which is why insert and
        // replace read the new value at the same index. Example: an insertion at index 2 copies
        // DialogElement.Items[2] into position 2 of the combo box. Change kinds not listed here
        // are ignored.
        switch (info.Change)
        {
          case ListChangeKind.ItemInserted:
            int newIndex = ((ListItemChangeNotificationInfo)info).Index;
            Control.Items.Insert (newIndex, DialogElement.Items[newIndex]);
            break;
          case ListChangeKind.ItemRemoved:
            Control.Items.RemoveAt (((ListItemChangeNotificationInfo)info).Index);
            break;
          case ListChangeKind.ItemReplaced:
            int changedIndex = ((ListItemChangeNotificationInfo)info).Index;
            Control.Items[changedIndex] = DialogElement.Items[changedIndex];
            break;
          case ListChangeKind.ListChanged:
            RefreshList ();
            break;
        }
      }

      /// <summary>
      /// Clears the list and re-adds every item in order, so combo box indices match the element's
      /// Items indices one to one.
      /// </summary>
      private void RefreshList ()
      {        
        // empty list
        Control.Items.Clear ();
        // insert new items
        foreach (object item in DialogElement.Items) Control.Items.Add (item);
      }

      /// <summary>
      /// Copies the user's choice, as an index, back into the element.
      /// </summary>
      private void SelectedItemChanged (object sender, EventArgs e)
      {
        DialogElement.SelectedIndex = Control.SelectedIndex;
      }
    }
  }
}
