namespace TwoLayeredGUI.WPF.DialogBoxUtilities {
	/// <summary>
	/// Contains helper controls used to build <see cref="DialogBox"/> dialog boxes.
	/// </summary>
	internal class NamespaceDoc {
	}
}
