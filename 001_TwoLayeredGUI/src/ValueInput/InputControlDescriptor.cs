/*
 * Binds an input value definition to an editor control, an optional label control and a link that
 * carries the edited value. The constructor subscribes to the link's Changed event, so each change
 * runs Validate while AutoValidationOnChange stays true; toggling that property removes or re-adds
 * the same handler. Validation wraps the link's current value in a ValidationInfo, runs the
 * definition's validators and raises Validated with the value and the messages, but only when
 * Validated has at least one handler.
 */
using System;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput {
    public class InputControlDescriptor<TControl> where TControl:class {
        private readonly TControl labelControl;
        private TControl editorControl;
        private readonly InputValue valueDef;
        private readonly IInputControlLink link;
        /// <summary>
        /// Backing delegate for Validated; the event accessors read it and swap it atomically.
        /// </summary>
        private EventHandler<ValidatedEventArgs> validated;

        /// <summary>
        /// Passes default(TControl) as the label, which is null because TControl is a reference
        /// type, so HasLabel is false.
        /// </summary>
        public InputControlDescriptor(InputValue valueDef, TControl editorControl, IInputControlLink link)
        : this(valueDef, default(TControl), editorControl, link) {
        }

        private bool isSingleLineControl = true;

        /// <summary>
        /// Starts true because the constructor has already subscribed ValueUpdated to link.Changed;
        /// the AutoValidationOnChange setter relies on this pairing to add or remove the handler
        /// only when the flag actually changes.
        /// </summary>
        private bool autoValidationOnChange = true;

        public InputControlDescriptor(InputValue valueDef, TControl labelControl, TControl editorControl, IInputControlLink link) {
            if(valueDef == null) {
                throw new ArgumentNullException("valueDef");
            }
            if(editorControl == null) {
                throw new ArgumentNullException("editorControl");
            }
            if(link == null) {
                throw new ArgumentNullException("link");
            }

            this.valueDef = valueDef;
            this.labelControl = labelControl;
            this.editorControl = editorControl;
            this.link = link;

            link.Changed += ValueUpdated;
        }

        public TControl LabelControl {
            get {
                return this.labelControl;
            }
        }

        public TControl EditorControl {
            get {
                return this.editorControl;
            }
            // Unlike the label, the editor can be replaced after construction, but never with
            // null.
            set {
                if(value == null) {
                    throw new ArgumentNullException("value");
                }
                this.editorControl = value;
            }
        }

        public InputValue ValueDef {
            get {
                return this.valueDef;
            }
        }

        public IInputControlLink Link {
            get {
                return this.link;
            }
        }

        public bool HasLabel {
            get {
                return this.labelControl != null;
            }
        }

        public bool IsSingleLineControl {
            get {
                return this.isSingleLineControl;
            }
            set {
                this.isSingleLineControl = value;
            }
        }


        private void ValueUpdated(object sender, EventArgs e) {
            this.Validate();
        }

        /// <summary>
        /// Validates the link's value on its own, so ValidationInfo sees a one-element value list
        /// at index 0. A null link value makes ValidationInfo throw ArgumentNullException.
        /// </summary>
        public void Validate() {
            this.DoValidate(new ValidationInfo<object>(this.link.Value));
        }

        /// <summary>
        /// Validates the link's value as position valueIndex among values, so validators that
        /// compare against other positions, such as the uniqueness check, can see them; valueIndex
        /// must lie in [0, values.Count).
        /// </summary>
        public void Validate(int valueIndex, IImmutableArray<object> values) {
            this.DoValidate(new ValidationInfo<object>(this.link.Value, valueIndex, values));
        }

        private void DoValidate(ValidationInfo<object> validationInfo) {
            if(validationInfo == null) {
                throw new ArgumentNullException("validationInfo");
            }
            // Copied to a local so a concurrent unsubscribe can't null the field between the check
            // and the call. With no subscribers the validators are not run at all.
            EventHandler<ValidatedEventArgs> validated = this.validated;
            if(validated != null) {
                string[] errorMessages = this.valueDef.Validators.ValidateAll(validationInfo);
                validated(this, new ValidatedEventArgs(validationInfo.Value, errorMessages));
            }
        }

        /// <summary>
        /// Lock-free add and remove: each accessor combines or removes the handler on a snapshot
        /// and publishes it with CompareExchange, retrying if another thread replaced the field in
        /// between.
        /// </summary>
        public event EventHandler<ValidatedEventArgs> Validated {
            add {
                EventHandler<ValidatedEventArgs> current = this.validated;
                EventHandler<ValidatedEventArgs> previous;
                do {
                    previous = current;
                    EventHandler<ValidatedEventArgs> updated = (EventHandler<ValidatedEventArgs>)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<ValidatedEventArgs>>(ref this.validated, updated, previous);
                } while(current != previous);
            }
            remove {
                EventHandler<ValidatedEventArgs> current = this.validated;
                EventHandler<ValidatedEventArgs> previous;
                do {
                    previous = current;
                    EventHandler<ValidatedEventArgs> updated = (EventHandler<ValidatedEventArgs>)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<ValidatedEventArgs>>(ref this.validated, updated, previous);
                } while(current != previous);
            }
        }

        public bool AutoValidationOnChange {
            get {
                return this.autoValidationOnChange;
            }
            set {
                if(this.autoValidationOnChange != value) {
                    if(value) {
                        this.link.Changed += this.ValueUpdated;
                    } else {
                        this.link.Changed -= this.ValueUpdated;
                    }
                    this.autoValidationOnChange = value;
                }
            }
        }
    }
}
