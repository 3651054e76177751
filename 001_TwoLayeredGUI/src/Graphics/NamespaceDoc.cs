/*
 * Declares an empty internal class with no fields, methods or behavior.
 */
namespace TwoLayeredGUI.Graphics {
  internal class NamespaceDoc {
  }
}
