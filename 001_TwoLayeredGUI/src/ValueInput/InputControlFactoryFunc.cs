/*
 * Factory delegate that takes InputControlFactoryArgs and returns an InputControlDescriptor for a
 * reference-type control; its parameter is named e after the EventHandler pattern.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "This is modelled after the EventHandler pattern which suggests e as a name for the event arguments object.")]
    public delegate InputControlDescriptor<TControl> InputControlFactoryFunc<TControl>(InputControlFactoryArgs e) where TControl : class;
}
