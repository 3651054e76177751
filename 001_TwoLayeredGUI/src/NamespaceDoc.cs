/*
 * An empty internal class with only a public parameterless constructor and no other members.
 */
namespace TwoLayeredGUI
{
    internal class NamespaceDoc
    {
        public NamespaceDoc()
        { }
    }
}
