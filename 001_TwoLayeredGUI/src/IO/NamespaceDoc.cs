using System.Diagnostics.CodeAnalysis;


namespace TwoLayeredGUI.IO
{
    /// <summary>
    /// Contains classes to enhance IO functionality in .NET.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
