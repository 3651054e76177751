using System.Windows;

namespace TwoLayeredGUI.WPF {
/// <summary>
/// Base class for message box provider objects.
/// </summary>
public class MessageBoxProvider : WindowProvider, IMessageBoxProvider {

	/// <inheritdoc />
	public ButtonDef Show(MessageBoxSettings settings, out bool rememberChoice) {
		// The inherited InvokeAdjustWindow hook is applied to each new window just before it is
		// shown.
		return MessageBox.Show(settings, InvokeAdjustWindow, out rememberChoice);
	}

}

}
