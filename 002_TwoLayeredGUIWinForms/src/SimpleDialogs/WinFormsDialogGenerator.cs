/*
 * Builds WinForms controls for dialogs by filling in the platform-specific parts of the generic
 * dialog generator. Unless told otherwise, the constructor scans this assembly and registers every
 * element generator and label generator it finds. Labels are held in auto-sizing panels whose
 * content can be swapped later.
 */
using System.Windows.Forms;
using TwoLayeredGUI.SimpleDialogs;
namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
  /// <summary>
  /// WinForms-based implementation of the generator for resizing GUIs supporting labels.
  /// </summary>
  public class WinFormsDialogGenerator : DialogGenerator<Control>
  {
    public WinFormsDialogGenerator ()
        : this (true)
    {
    }

    /// <summary>
    /// Pass false to start with no generators registered, for example to register a custom set
    /// afterwards.
    /// </summary>
    public WinFormsDialogGenerator (bool registerDefaultGenerators)
    {
      if (registerDefaultGenerators)
      {
        var assembly = typeof (WinFormsDialogGenerator).Assembly;
        RegisterAllDialogElementGenerators (assembly);
        RegisterAllLabelGenerators (assembly);
      }
    }

    /// <summary>
    /// Creates a label wrapper element.
    /// </summary>
    protected override Control CreateLabelWrapper ()
    {
      return new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
    }


    /// <summary>
    /// Replaces the wrapper's content rather than the wrapper itself, so the wrapper's place in the
    /// layout is kept. A null new label leaves the wrapper empty.
    /// </summary>
    protected override void UpdateLabel (Control labelElementWrapper, Control newLabelElement)
    {
      var labelPanel = (Panel) labelElementWrapper;
      labelPanel.Controls.Clear ();
      if (newLabelElement != null) labelPanel.Controls.Add (newLabelElement);
    }
    
    protected override TwoLayeredGUI.Graphics.BasicSettings DefaultBasicSettings
    {
      get { return WinFormsUtilities.DefaultBasicSettings; }
    }
  }
}
