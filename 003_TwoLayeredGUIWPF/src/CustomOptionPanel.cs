using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// Shows a list of options, one below the other. Derived classes create the control of each
    /// option; the handlers they attach to the option definitions are removed through
    /// <see cref="InstanceDisposalManager"/> once the panel is unloaded.
    /// </summary>
    public abstract class CustomOptionPanel : StackPanel
    {
        private readonly DisposalManager instanceDisposalManager = new DisposalManager();
        private readonly InputControlDescriptor<UIElement>[] descriptors;
        private readonly InputLinkValueAccessor values;

        protected CustomOptionPanel(IEnumerable<BooleanValue> options)
        {
            if (options == null)
                throw new ArgumentNullException("options");

            descriptors = options.Select(option => CreateOptionControl(option)).ToArray();
            values = new InputLinkValueAccessor(descriptors.Select(descriptor => descriptor.Link).ToArray());
            foreach (var descriptor in descriptors)
                Children.Add(descriptor.EditorControl);
            Unloaded += (sender, e) => instanceDisposalManager.Dispose();
        }

        protected IDisposalManager InstanceDisposalManager
        {
            get { return instanceDisposalManager; }
        }

        protected abstract InputControlDescriptor<UIElement> CreateOptionControl(BooleanValue optionDef);

        /// <summary>
        /// The states of the options, in their order.
        /// </summary>
        public IArray<object> Values
        {
            get { return values; }
        }
    }
}
