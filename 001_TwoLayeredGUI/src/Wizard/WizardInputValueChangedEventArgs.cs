using System;
using System.Security.Permissions;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// Provides data for events that are connected to wizard GUIs that updated the values of a
    /// <see cref="ValueInputPage{TSettings}"/>.
    /// </summary>
    /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
    public class WizardInputValueChangedEventArgs<TSettings> : IndexedEventArgs
        where TSettings : class
    {
        private readonly IWizardController<TSettings> controller;
        private readonly IArray<Object> values;

        /// <summary>
        /// Every argument is checked here, so handlers can rely on a non-null controller, non-null
        /// values, and an index in range.
        /// </summary>
        public WizardInputValueChangedEventArgs(
            IWizardController<TSettings> controller,
            IArray<Object> values, Int32 index
        )
        :
        base(index)
        {
            if(controller == null)
                throw new ArgumentNullException("controller");
            if(values == null)
                throw new ArgumentNullException("values");
            // With 3 values, the valid indexes are 0, 1 and 2.
            if(index < 0 || index >= values.Count)
                throw new ArgumentOutOfRangeException("index");

            this.controller = controller;
            // The reference is stored without copying, so handlers see whatever is currently in
            // the caller's array.
            this.values = values;
        }

        public IWizardController<TSettings> Controller
            {get {return controller;}}
        public IArray<Object> Values
            {get {return values;}}
    }
}
