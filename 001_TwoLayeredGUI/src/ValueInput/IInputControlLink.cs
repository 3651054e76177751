/*
 * Links an input control to an untyped Value, with a Changed event.
 */
using System;

namespace TwoLayeredGUI.ValueInput
{
    public interface IInputControlLink
    {
        object Value { get; set; }
        event EventHandler Changed;
    }
}
