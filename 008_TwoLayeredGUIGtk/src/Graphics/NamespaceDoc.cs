using System.Runtime.CompilerServices;

namespace TwoLayeredGUI.Gtk.Graphics {
	/// <summary>
	/// TwoLayeredGUI.Gtk.Graphics is a sub-namespace of TwoLayeredGUI.Gtk that consists of classes managing the user interface behavior that depends on the graphics device.
	/// </summary>
	[CompilerGenerated]
	class NamespaceDoc {
	}
}
