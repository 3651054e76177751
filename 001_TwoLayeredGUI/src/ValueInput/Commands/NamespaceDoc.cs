/*
 * Declares one internal class with no members, fields or methods, so it adds no behavior.
 */
namespace TwoLayeredGUI.ValueInput.Commands {
	internal class NamespaceDoc {
	}
}
