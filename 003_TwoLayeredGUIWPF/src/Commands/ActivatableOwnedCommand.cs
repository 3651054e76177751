using System;
using System.Windows.Input;

namespace TwoLayeredGUI.WPF.Commands
{
    /// <summary>
    /// A command that acts on the control that owns it and that the owner switches on and off
    /// through <see cref="AllowExecution"/>.
    /// </summary>
    public abstract class ActivatableOwnedCommand<TOwner> : ICommand where TOwner : class
    {
        private readonly TOwner owner;
        private bool allowExecution = true;

        protected ActivatableOwnedCommand(TOwner owner)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");
            this.owner = owner;
        }

        protected TOwner Owner
        {
            get { return owner; }
        }

        public bool AllowExecution
        {
            get { return allowExecution; }
            set
            {
                if (allowExecution != value)
                {
                    allowExecution = value;
                    if (CanExecuteChanged != null)
                        CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return allowExecution;
        }

        public abstract void Execute(object parameter);
    }
}
