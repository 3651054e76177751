using System;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Represents a common framework for updating dialog element representations based on changes to dialog element representations of type <see cref="UIElement" />.
    /// </summary>
    /// <typeparam name="TElement">The actual type of dialog element to be handled.</typeparam>
    /// <typeparam name="TControl">The actual type of user interface control object used as the dialog element representation.</typeparam>
    public class TypedDialogElementWpfUpdateManager<TElement, TControl> : TypedDialogElementUpdateManager<TElement>
        where TElement : DialogElement
        where TControl : UIElement
    {

        private readonly TControl control;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogElement">The dialog element to be handled.</param>
        /// <param name="control">The associated user interface control.</param>
        public TypedDialogElementWpfUpdateManager(TElement dialogElement, TControl control)
            : base(dialogElement)
        {
            if (control == null) throw new ArgumentNullException("control");

            this.control = control;

            // The initial enabled state is set from the element at construction. Later changes
            // arrive through ProcessUpdate.
            control.IsEnabled = !dialogElement.IsEffectivelyDisabled;
        }

        /// <summary>
        /// Gets the associated user interface control.
        /// </summary>
        public TControl Control
        {
            get
            {
                return control;
            }
        }

        /// <summary>
        /// Processes a notification to this object.
        /// </summary>
        /// <param name="info">The information provided with the notification.</param>
        protected override void ProcessUpdate(NotificationInfo info)
        {
            var prop = info as PropertyChangedNotificationInfo;
            if (prop != null)
            {
                switch (prop.PropertyName)
                {
                    // Only IsEffectivelyDisabled is handled here. Any other property name, and any
                    // notification that is not a property change, goes to the base class.
                    case "IsEffectivelyDisabled":
                        {
                            var ctrl = control;
                            {
                                ctrl.IsEnabled = !(bool)prop.NewValue;
                            }
                        }
                        break;
                    default:
                        base.ProcessUpdate(info);
                        break;
                }
            }
            else
            {
                base.ProcessUpdate(info);
            }

        }

    }

}
