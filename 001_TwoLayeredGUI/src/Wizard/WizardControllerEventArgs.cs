using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Event data that carries the controller of the wizard page concerned.
    /// </summary>
    [Serializable]
    public class WizardControllerEventArgs<TSettings> : EventArgs
        where TSettings : class
    {
        private readonly IWizardController<TSettings> controller;

        public WizardControllerEventArgs(IWizardController<TSettings> controller)
        {
            if (controller == null)
                throw new ArgumentNullException("controller");
            this.controller = controller;
        }

        public IWizardController<TSettings> Controller
        {
            get { return controller; }
        }
    }
}
