/*
 * Shows an input box built from the given settings; the bool return lets callers test the outcome
 * in an if condition and then read the out array of resulting values inside that block.
 */
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput
{
    public interface IInputBoxProvider
    {
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        bool Show(InputBoxSettings settings, out object[] resultingValues);
    }
}
