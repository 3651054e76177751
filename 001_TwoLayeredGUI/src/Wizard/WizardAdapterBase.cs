using System;
using System.Security.Permissions;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Base class of all wizard adapter classes.
    /// <para>
    /// This class ensures that the <typeparamref name="TSettings"/> is a reference type and allows
    /// for the common manipulations on it.
    /// </para>
    /// </summary>
    /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
    public abstract class WizardAdapterBase<TSettings>
        where TSettings : class
    {
        /// <summary>
        /// Only types in this assembly can implement this, because the member is internal.
        /// </summary>
        internal abstract Type SpecialSettingsType
            {get;}

        /// <summary>
        /// The internal constructor keeps all subclasses inside this assembly.
        /// </summary>
        internal WizardAdapterBase()
        {}
    }
}
