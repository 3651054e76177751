/*
 * Declares an empty internal class, NamespaceDoc, in this namespace.
 */
namespace TwoLayeredGUI.WinForms
{
   class NamespaceDoc {}
}
