namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// This is the concrete implementation of the 'simple dialogs' concept using WPF.
    /// <remarks>
    /// All non-abstract classes opened for inheritance in the assembly are placed in this
    /// namespace to hide the convoluted inheritance hierarchy from the API reference.
    /// </remarks>
    /// </summary>
    class NamespaceDoc { }
}
