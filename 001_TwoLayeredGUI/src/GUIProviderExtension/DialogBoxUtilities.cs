using System;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.GUIProviderExtension {
  /// <summary>
  /// Provides utility methods to ease the way of using dialog boxes.
  /// </summary>
  public static class DialogBoxUtilities {
    
    /// <summary>
    /// Constructs an instance of <see cref="DialogBoxSettings"/> and invokes a dialog box with the settings newly created.
    /// </summary>
    /// <param name="provider">an instance of <see cref="IDialogBoxProvider"/>.</param>
    /// <param name="title">the title of the dialog box.</param>
    /// <param name="root">the root element of the dialog box.</param>
    /// <param name="buttons">the buttons that are going to be put at the bottom of the dialog box.</param>
    /// <returns>the <see cref="ButtonDef"/> object that represents the button that is clicked by the user to close the dialog box.</returns>
    public static ButtonDef Show(this IDialogBoxProvider provider, string title, DialogElement root, params ButtonDef[] buttons) {
      // An extension method can be invoked on a null reference. This check turns that into an
      // ArgumentNullException instead of a NullReferenceException at the call below.
      if (provider == null) throw new ArgumentNullException("provider");

      // When no buttons are listed, params passes an empty array. An explicit null is passed on
      // unchanged.
      return provider.Show(new DialogBoxSettings(title, buttons), root);
    }
  }
}
