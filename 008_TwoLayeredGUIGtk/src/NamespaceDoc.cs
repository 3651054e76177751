namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Provides a library for using specialized GUI elements atop Gtk#.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
