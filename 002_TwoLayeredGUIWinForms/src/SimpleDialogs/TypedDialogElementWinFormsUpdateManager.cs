using System;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WinForms.SimpleDialogs
{
    /// <summary>
    /// A <see cref="DialogElementUpdateManager" /> for WinForms-based <see cref="DialogElement" /> objects.
    /// </summary>
    /// <typeparam name="TElement">The type of <see cref="DialogElement" /> this object is associated with.</typeparam>
    /// <typeparam name="TControl">The type of WinForms control associated with this update object.</typeparam>
    public class TypedDialogElementWinFormsUpdateManager<TElement, TControl> : TypedDialogElementUpdateManager<TElement>
        where TElement : DialogElement
        where TControl : Control
    {
        /// <summary>
        /// The WinForms control managed by this object.
        /// </summary>
        private readonly TControl control;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="dialogElement">The dialog element this object is associated with.</param>
        /// <param name="control">A control showing the state of <paramref name="dialogElement" />.</param>
        public TypedDialogElementWinFormsUpdateManager(TElement dialogElement, TControl control) : base(dialogElement)
        {
            // The control is required, because its Enabled state and its Disposed event are used
            // right away.
            if (control == null)
                throw new ArgumentNullException("control");

            this.control = control;
            // Sets the initial enabled state here, because later changes arrive only through
            // ProcessUpdate notifications.
            control.Enabled = !dialogElement.IsEffectivelyDisabled;
            // Disposing the control breaks the link to the dialog element, so a form that has been
            // thrown away no longer receives updates.
            control.Disposed += ControlDisposed;
        }

        /// <summary>
        /// Gets the WinForms control managed by this object.
        /// </summary>
        public TControl Control
        {
            get
            {
                return control;
            }
        }

        /// <summary>
        /// Handles calls from <see cref="System.ComponentModel.Component.Disposed" />. Calls <see cref="DisconnectFromDialogElement" /> to
        /// destroy incoming references.
        /// </summary>
        /// <param name="sender">The control triggering the event.</param>
        /// <param name="e">The event paramters.</param>
        private void ControlDisposed(object sender, EventArgs e)
        {
            DisconnectFromDialogElement();
        }

        /// <summary>
        /// Processes updates in <paramref name="info" />.
        /// </summary>
        /// <param name="info">The notification info.</param>
        protected override void ProcessUpdate(NotificationInfo info)
        {
            var newInfo = info as PropertyChangedNotificationInfo;
            if (newInfo != null)
                switch (newInfo.PropertyName)
                {
                    // Handled here for every control type; other property names fall through to
                    // the base class.
                    case "IsEffectivelyDisabled":
                        Control.Enabled = !(bool)newInfo.NewValue;
                        return;
                }
            base.ProcessUpdate(info);
        }
    }
}
