namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A namespace with classes and structures for creating simple and customizable commonly used Windows dialog boxes
    /// using the Windows Forms API.
    /// All of its features are reachable from within classes based on <see cref="TwoLayeredGUI.SimpleDialogs.DialogGenerator{TWindowsElement}" />.
    /// </summary>
    internal class NamespaceDoc { }
}
