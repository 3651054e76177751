/*
 * A Grid that holds a reference to its dialog element update manager.
 */
using System.Windows.Controls;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    sealed class UpdateableGrid : Grid
    {
        public DialogElementUpdateManager UpdateManager { get; set; } = null!;
    }
}
