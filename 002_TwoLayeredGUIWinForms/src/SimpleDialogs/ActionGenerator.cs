using System;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// The base class of all <see cref="DialogElementGenerator{TWindowsElement}" /> implementation dealing with
    /// WinForms dialog generators.
    /// </summary>
    public abstract class WinFormsDialogElementGenerator : DialogElementGenerator<Control>
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        protected WinFormsDialogElementGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }
    }

    /// <summary>
    /// A class for generating WinForms representations of <see cref="ActionElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(ActionElement))]
    internal sealed class ActionGenerator : WinFormsDialogElementGenerator
    {
        /// <summary>
        /// A <see cref="DialogElementUpdateManager" /> for WinForms <see cref="ActionElement" /> objects.
        /// </summary>
        private sealed class UpdateManager : TypedDialogElementWinFormsUpdateManager<ActionElement, Control>
        {
            /// <summary>
            /// Initializes a new instance of this type.
            /// </summary>
            /// <param name="dialogElement">The dialog element this object is associated with.</param>
            /// <param name="control">A WinForms button executing the action of <paramref name="dialogElement" />.</param>
            public UpdateManager(ActionElement dialogElement, Control control)
                : base(dialogElement, control)
            {
                // The button has no other Click handler, so a click invokes only the dialog
                // element's action.
                control.Click += InvokeAction;
            }

            /// <summary>
            /// Invokes the action of the dialog element associated with this object.
            /// </summary>
            /// <param name="sender">The control invoking the method.</param>
            /// <param name="e">The event arguments.</param>
            private void InvokeAction(object sender, EventArgs e)
            {
                // Runs on the UI thread that raised Click.
                DialogElement.ExecuteAction();
            }
        }

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogGenerator">The dialog generator associated with this object.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public ActionGenerator(WinFormsDialogGenerator dialogGenerator)
            : base(dialogGenerator) { }

        /// <summary>
        /// Takes a WinForms representation of an <see cref="ActionElement" /> and a label element, both of which may be
        /// <see langword="null" />, as well as an array of <see langword="null" /> values, and returns an
        /// <see cref="UpdateableLabeledElement{TExecutionElement}" /> element for inserting the specified label and child
        /// elements into the dialog box.
        /// </summary>
        /// <param name="basicSettings">The basic graphical settings with which the dialog was created.</param>
        /// <param name="element">The dialog element for which to create a
        /// <see cref="UpdateableLabeledElement{TWindowsElement}" /> element.</param>
        /// <param name="labelElement">A label element, or <see langword="null" />.</param>
        /// <param name="childElements">An array of length 0.</param>
        /// <returns>The WinForms representation of the <see cref="UpdateableLabeledElement{TWindowsElement}" /> object.</returns>
        protected override UpdateableLabeledElement<Control> CreateElement(BasicSettings basicSettings, DialogElement element,
                                                                           Control labelElement, LabeledElement<Control>[] childElements)
        {
            // This generator is registered only for ActionElement, so the cast matches the element
            // type it receives.
            var currElement = (ActionElement)element;
            var buttonElement = new Button
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            // The update manager subscribes to the button's events and syncs its Enabled state, so
            // it has to exist before the element is returned.
            var updateManager = new UpdateManager(currElement, buttonElement);
            return new UpdateableLabeledElement<Control>(updateManager, buttonElement, labelElement);
        }
    }
}
