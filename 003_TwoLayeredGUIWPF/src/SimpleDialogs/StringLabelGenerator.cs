/*
 * Turns a string label into a WPF Label that is attached to the dialog element's control through
 * Target.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [LabelGeneratorAttribute(typeof(String))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    sealed class StringLabelGenerator : WpfLabelGenerator
    {
        public StringLabelGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UIElement CreateLabel(object labelInfo, UIElement dialogElementRepresentation)
        {
            // Setting Target links the label to the control, so WPF moves focus to that control
            // when the label's access key is pressed. The cast throws if labelInfo is not a
            // string.
            return new Label
            {
                Content = (String)labelInfo,
                Target = dialogElementRepresentation
            };
        }
    }
}
