/*
 * Adds debug extension methods to a wizard GUI factory directory that return a string of its
 * stored types. A null directory is rejected.
 */
namespace TwoLayeredGUI.Debug
{
  using System;

  using TwoLayeredGUI.Wizard;

  public static class WizardGuiFactoryDebugUtilities
  {
    #region Methods

    public static String GetStoredTypes<TGui>(this WizardGuiFactoryDirectory<TGui> factoryDirectory, Int32 indentationDepth)
    {
      if (factoryDirectory == null)
      {
        throw new ArgumentNullException("factoryDirectory");
      }

      return factoryDirectory.GetStoredTypesString(indentationDepth);
    }

    public static String GetStoredTypes<TGui>(this WizardGuiFactoryDirectory<TGui> factoryDirectory)
    {
      // Defaults the indentation depth to 2.
      return GetStoredTypes(factoryDirectory, 2);
    }

    #endregion
  }
}
