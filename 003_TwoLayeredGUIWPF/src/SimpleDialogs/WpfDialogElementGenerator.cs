using System.Windows;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Provides a built-in infrastructure for creating dialog elements in WPF dialogs based on simple declarations.
    /// </summary>
    public abstract class WpfDialogElementGenerator : DialogElementGenerator<UIElement>
    {

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        protected WpfDialogElementGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

    }

}
