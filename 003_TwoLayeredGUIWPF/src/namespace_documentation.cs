namespace TwoLayeredGUI.WPF {
/// <summary>
/// Contains WPF-specific high-level GUI elements.
/// </summary>
class NamespaceDoc {
}

}

namespace TwoLayeredGUI.WPF.MessageBoxUtilities {

/// <summary>
/// Contains utility classes WPF message boxes are based on.
/// </summary>
class NamespaceDoc {
}

}
