using System;
using System.Security.Permissions;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Provides data for events that are connected to a <see cref="IWizardPage"/>.
    /// </summary>
    [Serializable]
    public class WizardPageEventArgs : EventArgs
    {
        #region Fields
        private readonly IWizardPage page;
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="WizardPageEventArgs"/>.
        /// </summary>
        /// <param name="page">The wizard page.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="page"/> is null.
        /// </exception>
        public WizardPageEventArgs(IWizardPage page)
        {
            // Null is rejected here, so handlers always get a non-null Page.
            if(page == null)
                throw new ArgumentNullException("page")
                ;
            // This is set once and is readonly, so Page cannot change after construction.
            this.page = page;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the wizard page.
        /// </summary>
        public IWizardPage Page
            {get {return page;}}
        #endregion
    }
}
