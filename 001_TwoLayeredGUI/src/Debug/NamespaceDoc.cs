namespace TwoLayeredGUI.Debug
{
  /// <summary>
  ///   The namespace <see href="TwoLayeredGUI.Debug" /> provides a set of debug utility methods, helping for example to get specific debug information about certain objects.
  /// </summary>
  internal class NamespaceDoc
  {
  }
}
