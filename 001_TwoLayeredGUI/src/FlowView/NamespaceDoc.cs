namespace TwoLayeredGUI.FlowView
{
    /// <summary>Provides classes and utilities for laying out pieces of data to flow in a
    /// two-dimensional space.</summary>
    internal class NamespaceDoc
    {
    }
}
