using System;
using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.GUIProviderExtension {
  /// <summary>
  /// Provides utility methods to ease the way of using directory dialog boxes.
  /// </summary>
  public static class DirectoryDialogUtilities {
    /// <summary>
    /// Constructs an instance of <see cref="DirectoryDialogSettings"/> that is default-initialized
    /// and invokes a directory dialog box with the settings newly created.
    /// </summary>
    /// <param name="provider">an instance of <see cref="IDirectoryDialogProvider"/>.</param>
    /// <returns>the path to the selected directory, as returned by <paramref name="provider"/>.</returns>
    public static string SelectDirectory(this IDirectoryDialogProvider provider) {
      // Extension methods can be called on null, so the receiver is checked here.
      if (provider == null) throw new ArgumentNullException("provider");

      // Fresh default settings are created on every call, so nothing carries over between calls.
      return provider.SelectDirectory(new DirectoryDialogSettings());
    }
  }
}
