using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Provides data for events connected to a controlling object
    /// (<see cref="IWizardController{TSettings}"/>) where a cancel operation can be confirmed or
    /// canceled.
    /// </summary>
    /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
    [Serializable]
    public class WizardControllerCancelEventArgs<TSettings> : WizardControllerEventArgs<TSettings>
        where TSettings : class
    {
        #region Fields
        /// <summary>
        /// This starts false, so the cancel operation goes ahead unless a handler sets Cancel to
        /// true.
        /// </summary>
        private Boolean cancel;
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="WizardControllerCancelEventArgs{TSettings}"/>.
        /// </summary>
        /// <param name="controller">The controlling object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="controller"/> is null.</exception>
        public WizardControllerCancelEventArgs(IWizardController<TSettings> controller)
        :
        base(controller)
        {}
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the cancel operation should be stopped.
        /// </summary>
        public Boolean Cancel
        {
            get {
                return cancel;
            }
            set {
                // When several handlers share these args, the last write wins. A later handler can
                // clear a true that an earlier one set.
                cancel = value;
            }
        }
        #endregion
    }
}
