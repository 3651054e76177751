/*
 * Enum of generic font families, where Custom and Default are exclusive choices rather than
 * combinable flags.
 */
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.Graphics
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Default and Custom are intentionally exclusive.")]
    public enum GenericFont
    {
        Custom,
        Default,
        SansSerif,
        Serif,
        Monospace,
    }
}
