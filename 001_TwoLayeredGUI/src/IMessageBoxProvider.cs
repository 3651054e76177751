/*
 * Shows a message box built from settings and returns the chosen button, with an out flag telling
 * whether to remember that choice.
 */
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI
{
    public interface IMessageBoxProvider
    {
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "The out parameter mode exactly reflects what happens here.")]
        ButtonDef Show(MessageBoxSettings settings, out bool rememberChoice);
    }
}
