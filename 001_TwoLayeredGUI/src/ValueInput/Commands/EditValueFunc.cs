/*
 * Delegate that may edit a value in place through its ref parameter and returns a bool result.
 */
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput.Commands
{
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Knowledge about passing by reference is is very basic and can be expected of API users.")]
    public delegate bool EditValueFunc<T>(ref T value);
}
