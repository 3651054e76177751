/*
 * Supplies the toggle control for grouped toggle elements by overriding ToggleGenerator's factory
 * to return a RadioButton instead of a CheckBox.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(GroupedToggleElement))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    sealed class GroupedToggleGenerator : ToggleGenerator
    {
        public GroupedToggleGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override ToggleButton CreateToggleControl()
        {
            // A new GUID string is made on every call, so each created button gets a group name
            // that no other button shares.
            return new RadioButton()
            {
                GroupName = Guid.NewGuid().ToString()
            };
        }
    }
}
