namespace TwoLayeredGUI.WinForms.FileSystem
{
    /// <summary>
    /// <see cref="T:TwoLayeredGUI.FileSystem"/> support for the Windows Forms layer.
    /// </summary>
    /// <remarks>
    /// This namespace provides access to file and folder dialogs.
    /// </remarks>
    internal class NamespaceDoc
    {
        // Intentionally left empty.
    } // class NamespaceDoc
} // namespace TwoLayeredGUI.WinForms.FileSystem
