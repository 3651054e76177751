using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Permissions;
using System.Threading;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A copyable item that stores all settings of a <see cref="IWizardDialog{TSettings, TGui}"/>
    /// that should be configurable by an application author.
    /// </summary>
    /// <remarks>
    /// Settings that are only exposed through the <see cref="IWizardDialog{TSettings, TGui}"/>
    /// interface (or more general, a <see cref="Object"/>) should be exposed through a
    /// adapter class like <see cref="WizardFormsAdapter{TSettings}"/> as they can but do not have
    /// to be the same for a number of <see cref="IWizardDialog{TSettings, TGui}"/> instances.
    /// </remarks>
    [Serializable]
    public sealed class WizardDialogSettings : INotifyPropertyChanging, INotifyPropertyChanged, ICloneable
    {
        #region Fields
        /// <summary>
        /// Title is never null. This field starts as "", the constructor rejects null, the setter
        /// maps null to "", and Assign copies from another instance that keeps the same rule.
        /// </summary>
        private String title = "";
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="WizardDialogSettings"/>.
        /// </summary>
        public WizardDialogSettings()
        {}
        /// <summary>
        /// Instantiates a <see cref="WizardDialogSettings"/>.
        /// </summary>
        /// <param name="title">The value to which to initialize <see cref="Title"/>.</param>
        public WizardDialogSettings(String title)
        {
            // Unlike the Title setter, this constructor throws on null instead of mapping it to
            // "".
            if(title == null)
                throw new ArgumentNullException("title");
            this.title = title;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the title of the dialog that shows the wizard.
        /// </summary>
        public String Title
        {
            get {
                return title;
            }
            set {
                // The events fire only when the value differs, so assigning the current title
                // raises nothing.
                if(title != value)
                {
                    // PropertyChanging is raised before the write and PropertyChanged after it.
                    // Handlers therefore read the old title in the first event and the new title
                    // in the second.
                    OnPropertyChanging(new PropertyChangingEventArgs("Title"));
                    title = value ?? "";
                    OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                }
            }
        }
        private void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            // With no subscribers this does nothing.
            if(propertyChanging != null)
                propertyChanging(this, e);
        }

        [NonSerialized]
        private PropertyChangingEventHandler propertyChanging;

        public event PropertyChangingEventHandler PropertyChanging
        {
            // Lock-free add. Combine with a snapshot and retry until CompareExchange confirms that
            // no other thread changed the field in between.
            add {
                PropertyChangingEventHandler
                    oldDelegate = propertyChanging,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    PropertyChangingEventHandler newDelegate = (PropertyChangingEventHandler)
                    Delegate.Combine(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref propertyChanging, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
            // This is the same retry loop using Delegate.Remove. Removing the last handler stores
            // null.
            remove {
                PropertyChangingEventHandler
                    oldDelegate = propertyChanging,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    PropertyChangingEventHandler newDelegate = (PropertyChangingEventHandler)
                    Delegate.Remove(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref propertyChanging, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if(propertyChanged != null)
                propertyChanged(this, e);
        }

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // This uses the same lock-free combine-and-retry loop as PropertyChanging.
            add {
                PropertyChangedEventHandler
                    oldDelegate = propertyChanged,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    PropertyChangedEventHandler newDelegate = (PropertyChangedEventHandler)
                    Delegate.Combine(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref propertyChanged, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
            // This uses the same lock-free remove-and-retry loop. Removing the last handler stores
            // null.
            remove {
                PropertyChangedEventHandler
                    oldDelegate = propertyChanged,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    PropertyChangedEventHandler newDelegate = (PropertyChangedEventHandler)
                    Delegate.Remove(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref propertyChanged, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Overwites this <see cref="WizardDialogSettings"/> with <paramref name="other"/>.
        /// </summary>
        /// <param name="other">
        /// The <see cref="WizardDialogSettings"/> instance from which to copy.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="other"/> is null.
        /// </exception>
        public void Assign(WizardDialogSettings other)
        {
            if(other == null)
                throw new ArgumentNullException("other");

            // A null property name tells listeners that every property may have changed. These
            // events fire even when both titles are already equal.
            OnPropertyChanging(new PropertyChangingEventArgs(null));

            // This writes the field directly, bypassing the setter and its per-property "Title"
            // events, so only the all-properties events above are raised.
            title = other.title;

            OnPropertyChanged(new PropertyChangedEventArgs(null));
        }
        /// <summary>
        /// Returns a new <see cref="WizardDialogSettings"/> which is equal to this instance.
        /// </summary>
        /// <returns>The new <see cref="WizardDialogSettings"/>.</returns>
        public Object Clone()
        {
            // The new instance has no subscribers, so the events raised by Assign reach nobody.
            // Handlers of this instance are not carried over.
            WizardDialogSettings clone = new WizardDialogSettings();
            clone.Assign(this);
            return clone;
        }

        /// <summary>
        /// Sets the properties of <paramref name="wizardDialog"/> to this instance.
        /// </summary>
        /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
        /// <typeparam name="TGui">The type of the GUI pages that are shown by the dialog.</typeparam>
        /// <param name="wizardDialog">The <see cref="IWizardDialog{TSettings, TGui}"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="wizardDialog"/> is null.
        /// </exception>
        public void Apply<TSettings, TGui>(IWizardDialog<TSettings, TGui> wizardDialog)
            where TSettings : class
        {
            if(wizardDialog == null)
                throw new ArgumentNullException("wizardDialog");

            // Only the title is pushed to the dialog. The dialog's other state is left alone.
            wizardDialog.Title = title;
        }
        #endregion
    }
}
