namespace TwoLayeredGUI.WinForms.Graphics
{
    /// <summary>
    /// <see cref="T:TwoLayeredGUI.Graphics"/> support for the Windows Forms layer.
    /// </summary>
    /// <remarks>
    /// This namespace provides classes for customized painting.
    /// </remarks>
    internal class NamespaceDoc
    {
        // Intentionally left empty.
    } // class NamespaceDoc
} // namespace TwoLayeredGUI.WinForms.Graphics
