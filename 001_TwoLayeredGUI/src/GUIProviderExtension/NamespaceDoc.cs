namespace TwoLayeredGUI.GUIProviderExtension
{
    /// <summary>
    /// Contains extension methods and classes for extending GUI providers.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
