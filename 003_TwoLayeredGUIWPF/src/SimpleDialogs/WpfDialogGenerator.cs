using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Represents a WPF-based generator for simple dialogs.
    /// </summary>
    public class WpfDialogGenerator : DialogGenerator<UIElement>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfDialogGenerator"/> class with the default generators registered.
        /// </summary>
        public WpfDialogGenerator() : this(true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfDialogGenerator"/> class.
        /// </summary>
        /// <param name="registerDefaultGenerators"><c>true</c>, if the default generators should be instantiated and registered; otherwise, <c>false</c>.</param>
        public WpfDialogGenerator(bool registerDefaultGenerators)
        {
            // With false, nothing is registered, and the caller must register every generator
            // itself.
            if (registerDefaultGenerators)
            {
                // Generators are found in this assembly through their generator attributes and
                // created by reflection, each with this instance as its constructor argument.
                var assembly = typeof(WpfDialogGenerator).Assembly;
                this.RegisterAllDialogElementGenerators(assembly);
                this.RegisterAllLabelGenerators(assembly);
            }
        }



        /// <summary>
        /// Creates the default wrapper for the label elements when appropriate.
        /// </summary>
        /// <returns>The new label wrapper element.</returns>
        protected override UIElement CreateLabelWrapper()
        {
            // Not focusable, so the wrapper adds no extra tab stop in front of the element.
            return new ContentControl
            {
                Focusable = false
            };
        }

        /// <summary>
        /// Sets the provided element as the sole content of the label element wrapper.
        /// </summary>
        /// <param name="labelElementWrapper">The wrapper for the label element.</param>
        /// <param name="newLabelElement">The new label element.</param>
        protected override void UpdateLabel(UIElement labelElementWrapper, UIElement newLabelElement)
        {
            ((ContentControl)labelElementWrapper).Content = newLabelElement;
        }



        /// <summary>
        /// Gets the default basic settings for the dialog.
        /// </summary>
        protected override BasicSettings DefaultBasicSettings { get { return WPFUtilities.DefaultBasicSettings; } }
    }
}
