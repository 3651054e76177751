using System;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput {
    /// <summary>
    /// Carries what a factory needs to build an input control; the disposal manager is optional.
    /// </summary>
    public class InputControlFactoryArgs {
        private readonly InputValue inputValue;
        private readonly IDisposalManager disposalManager;

        /// <summary>
        /// Only inputValue is required; disposalManager may be null.
        /// </summary>
        public InputControlFactoryArgs(InputValue inputValue, IDisposalManager disposalManager) {
            if(inputValue == null) {
                throw new ArgumentNullException("inputValue");
            }
            this.inputValue = inputValue;
            this.disposalManager = disposalManager;
        }

        /// <summary>
        ///     Gets the value definition.
        /// </summary>
        public InputValue InputValue {
            get {
                return this.inputValue;
            }
        }

        /// <summary>
        ///     Gets the disposal manager.
        /// </summary>
        public IDisposalManager DisposalManager {
            get {
                return this.disposalManager;
            }
        }

        /// <summary>
        ///     Returns true, if the <see cref="DisposalManager"/> is not null.
        /// </summary>
        public bool HasDisposalManager {
            get {
                return this.disposalManager != null;
            }
        }
    }
}
