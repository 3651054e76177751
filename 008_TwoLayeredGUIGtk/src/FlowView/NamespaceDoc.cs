using System.Runtime.CompilerServices;

namespace TwoLayeredGUI.Gtk.FlowView {
	/// <summary>
	/// TwoLayeredGUI.Gtk.FlowView is a subnamespace of TwoLayeredGUI.Gtk that consists of classes managing a GTK flow view.
	/// </summary>
	[CompilerGenerated]
	class NamespaceDoc {
	}
}
