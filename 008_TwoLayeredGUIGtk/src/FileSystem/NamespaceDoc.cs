using System.Runtime.CompilerServices;

namespace TwoLayeredGUI.Gtk.FileSystem {
	/// <summary>
	/// TwoLayeredGUI.Gtk.FileSystem is a sub-namespace of TwoLayeredGUI.Gtk that consists of classes managing file dialogs.
	/// </summary>
	[CompilerGenerated]
	class NamespaceDoc {
	}
}
