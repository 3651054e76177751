/*
 * Empty internal class that declares no members and has no behavior.
 */
namespace TwoLayeredGUI.SimpleDialogs {
	internal class NamespaceDoc {
	}
}
