namespace TwoLayeredGUI.WinForms.FlowView
{
    /// <summary>
    /// <see cref="T:TwoLayeredGUI.FlowView"/> support for the Windows Forms layer.
    /// </summary>
    /// <remarks>
    /// This namespace provides utility methods for flow views.
    /// </remarks>
    internal class NamespaceDoc
    {
        // Intentionally left empty.
    } // class NamespaceDoc
} // namespace TwoLayeredGUI.WinForms.FlowView
