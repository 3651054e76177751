namespace TwoLayeredGUI.FileSystem
{
    /// <summary>Provides classes and utilities for dealing with files and folders in storage.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
