using System.Windows;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Provides a built-in infrastructure for creating WPF dialogs based on simple declarations.
    /// </summary>
    public abstract class WpfLabelGenerator : LabelGenerator<UIElement>
    {

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        protected WpfLabelGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

    }
    
}
