using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Provides data for events connected to a controlling object
    /// (<see cref="IWizardController{TSettings}"/>) where a choice was made.
    /// </summary>
    /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
    [Serializable]
    public class WizardChoiceEventArgs<TSettings> : WizardControllerEventArgs<TSettings>
        where TSettings : class
    {
        #region Fields
        /// <summary>
        /// Any Int32 is stored unchecked. A negative value, such as -1, means no valid choice was
        /// made.
        /// </summary>
        private readonly Int32 choice;
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="WizardChoiceEventArgs{TSettings}"/>.
        /// </summary>
        /// <param name="controller">The controlling object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="controller"/> is null.</exception>
        public WizardChoiceEventArgs(IWizardController<TSettings> controller, Int32 choice)
        :
        base(controller)
        {
            // There is no range check here, so readers must test for negative values themselves.
            this.choice = choice;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets a value indicating which choice was made. The value has a minimum of zero, and a
        /// negative value indicates that no valid choice was made.
        /// </summary>
        public Int32 Choice
            {get {return choice;}}
        #endregion
    }
}
