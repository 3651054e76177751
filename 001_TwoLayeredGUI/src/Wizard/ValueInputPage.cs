using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Threading;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A page in a wizard that allows the user to specify named values.
    /// </summary>
    /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
    [Serializable]
    public class ValueInputPage<TSettings> : WizardPage<TSettings>
        where TSettings : class
    {
        #region Fields
        /// <summary>
        /// Built with ToArray, which makes a fresh array, so later changes to the caller's
        /// collection do not change the page's values.
        /// </summary>
        private readonly IImmutableArray<ValueInput.InputValue> values;
        /// <summary>
        /// Multicast callbacks behind LoadValuesActions. The field stays null until someone
        /// subscribes, and it is written only through the compare-exchange loops in the event
        /// accessors.
        /// </summary>
        private Action<IWizardController<TSettings>, IArray<object>>          loadValuesActions;
        /// <summary>
        /// Multicast callbacks behind StoreValuesActions. It follows the same rules as
        /// loadValuesActions.
        /// </summary>
        private Action<IWizardController<TSettings>, IImmutableArray<object>> storeValuesActions;
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </summary>
        /// <param name="values"><see cref="Values"/> specifies the requested values.</param>
        /// <exception cref="ArgumentNullException"><paramref name="values"/> is null.</exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="values"/> contains at least one item that is null.
        /// </exception>
        public ValueInputPage(IEnumerable<ValueInput.InputValue> values)
        {
            // The null check has to come before Contains, which cannot enumerate a null source.
            if(values == null)
                throw new ArgumentNullException("values");
            // An empty sequence passes both checks and gives a page with no values.
            if(values.Contains(null))
                throw new ArgumentNullException("values contains a null item.", (Exception)null);
            // Contains enumerated values once already; ToArray enumerates it a second time to take
            // the copy.
            this.values = values.ToArray().ToArrayAccessor();
        }
        /// <summary>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </summary>
        /// <param name="firstValue">
        /// The first item of <see cref="Values"/>.
        /// </param>
        /// <param name="moreValues">
        /// The rest of the requested values.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="firstValue"/> or <paramref name="moreValues"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="moreValues"/> contains at least one item that is null.
        /// </exception>
        public ValueInputPage(ValueInput.InputValue firstValue, params ValueInput.InputValue[] moreValues)
        {
            if(firstValue == null)
                throw new ArgumentNullException("firstValue");
            // This overload leaves the empty case out, because firstValue is required.
            if(moreValues == null)
                throw new ArgumentNullException("moreValues");
            // An empty moreValues is fine, so a page built this way always has at least one value.
            if(moreValues.Contains(null))
                throw new ArgumentNullException("moreValues contains a null item.", (Exception)null);

            // The capacity is exact: three extra values give a capacity of 4, so the list never
            // regrows.
            List<ValueInput.InputValue> list = new List<ValueInput.InputValue>(moreValues.Length + 1);
            // firstValue goes in first, so Values keeps the order of the arguments.
            list.Add(firstValue);
            list.AddRange(moreValues);

            this.values = list.ToArray().ToArrayAccessor();
        }
        /// <overloads>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </overloads>
        /// <param name="loadValuesAction">
        /// The callback that handles the <see cref="LoadValuesActions"/> event.
        /// </param>
        /// <param name="storeValuesAction">
        /// The callback that handles the <see cref="StoreValuesActions"/> event.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification="A satisfying modularity can only be achieved like this."
        )]
        public ValueInputPage(
            Action<IWizardController<TSettings>, IArray<object>> loadValuesAction,
            Action<IWizardController<TSettings>, IImmutableArray<object>> storeValuesAction,
            IEnumerable<ValueInput.InputValue> values
        )
        :
        this(values)
        {
            // This runs after this(values) has checked the values, so bad input throws before any
            // callback is attached. A null callback leaves the list as it was, because
            // Delegate.Combine with null returns the other delegate.
            LoadValuesActions  += loadValuesAction;
            StoreValuesActions += storeValuesAction;
        }
        /// <overloads>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </overloads>
        /// <param name="loadValuesAction">
        /// The callback that handles the <see cref="LoadValuesActions"/> event.
        /// </param>
        /// <param name="storeValuesAction">
        /// The callback that handles the <see cref="StoreValuesActions"/> event.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification="A satisfying modularity can only be achieved like this."
        )]
        public ValueInputPage(
            Action<IWizardController<TSettings>, IArray<object>> loadValuesAction,
            Action<IWizardController<TSettings>, IImmutableArray<object>> storeValuesAction,
            ValueInput.InputValue firstValue,
            params ValueInput.InputValue[] moreValues
        )
        :
        this(firstValue, moreValues)
        {
            // This runs after the chained constructor has checked its arguments, so bad input
            // throws before any callback is attached.
            LoadValuesActions  += loadValuesAction;
            StoreValuesActions += storeValuesAction;
        }
        /// <overloads>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </overloads>
        /// <param name="title">
        /// <see cref="WizardPage{TSettings}.Title"/> specifies the title displayed by the GUI.
        /// </param>
        /// <param name="description">
        /// <see cref="WizardPage{TSettings}.Description"/> specifies the long description
        /// displayed by the GUI.
        /// </param>
        /// <param name="values"><see cref="Values"/> specifies the requested values.</param>
        /// <exception cref="ArgumentNullException"><paramref name="values"/> is null.</exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="values"/> contains at least one item that is null.
        /// </exception>
        public ValueInputPage(string title, string description, IEnumerable<ValueInput.InputValue> values)
        :
        base(title, description)
        {
            // The checks repeat those of the values-only constructor because this overload chains
            // to base(title, description) instead of this(values).
            if(values == null)
                throw new ArgumentNullException("values");
            if(values.Contains(null))
                throw new ArgumentNullException("values contains a null item.", (Exception)null);
            this.values = values.ToArray().ToArrayAccessor();
        }
        /// <summary>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </summary>
        /// <param name="title">
        /// <see cref="WizardPage{TSettings}.Title"/> specifies the title displayed by the GUI.
        /// </param>
        /// <param name="description">
        /// <see cref="WizardPage{TSettings}.Description"/> specifies the long description
        /// displayed by the GUI.
        /// </param>
        /// <param name="firstValue">
        /// The first item of <see cref="Values"/>.
        /// </param>
        /// <param name="moreValues">
        /// The rest of the requested values.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="firstValue"/> or <paramref name="moreValues"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="moreValues"/> contains at least one item that is null.
        /// </exception>
        public ValueInputPage(string title, string description,
            ValueInput.InputValue firstValue, params ValueInput.InputValue[] moreValues
        )
        :
        base(title, description)
        {
            // These are the same checks as the firstValue overload without a title, repeated
            // because this overload chains to base.
            if(firstValue == null)
                throw new ArgumentNullException("firstValue");
            if(moreValues == null)
                throw new ArgumentNullException("moreValues");
            if(moreValues.Contains(null))
                throw new ArgumentNullException("moreValues contains a null item.", (Exception)null);

            // The capacity is exact: moreValues.Length plus one for firstValue.
            List<ValueInput.InputValue> list = new List<ValueInput.InputValue>(moreValues.Length + 1);
            list.Add(firstValue);
            list.AddRange(moreValues);

            this.values = list.ToArray().ToArrayAccessor();
        }
        /// <overloads>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </overloads>
        /// <param name="title">
        /// <see cref="WizardPage{TSettings}.Title"/> specifies the title displayed by the GUI.
        /// </param>
        /// <param name="description">
        /// <see cref="WizardPage{TSettings}.Description"/> specifies the long description
        /// displayed by the GUI.
        /// </param>
        /// <param name="loadValuesAction">
        /// The callback that handles the <see cref="LoadValuesActions"/> event.
        /// </param>
        /// <param name="storeValuesAction">
        /// The callback that handles the <see cref="StoreValuesActions"/> event.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification="A satisfying modularity can only be achieved like this."
        )]
        public ValueInputPage(
            string title, string description,
            Action<IWizardController<TSettings>, IArray<object>> loadValuesAction,
            Action<IWizardController<TSettings>, IImmutableArray<object>> storeValuesAction,
            IEnumerable<ValueInput.InputValue> values
        )
        :
        this(title, description, values)
        {
            // Callbacks are attached only after this(title, description, values) has checked the
            // values.
            LoadValuesActions  += loadValuesAction;
            StoreValuesActions += storeValuesAction;
        }
        /// <overloads>
        /// Instantiates a <see cref="ValueInputPage{TSettings}"/>.
        /// </overloads>
        /// <param name="title">
        /// <see cref="WizardPage{TSettings}.Title"/> specifies the title displayed by the GUI.
        /// </param>
        /// <param name="description">
        /// <see cref="WizardPage{TSettings}.Description"/> specifies the long description
        /// displayed by the GUI.
        /// </param>
        /// <param name="loadValuesAction">
        /// The callback that handles the <see cref="LoadValuesActions"/> event.
        /// </param>
        /// <param name="storeValuesAction">
        /// The callback that handles the <see cref="StoreValuesActions"/> event.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification="A satisfying modularity can only be achieved like this."
        )]
        public ValueInputPage(
            string title, string description,
            Action<IWizardController<TSettings>, IArray<object>> loadValuesAction,
            Action<IWizardController<TSettings>, IImmutableArray<object>> storeValuesAction,
            ValueInput.InputValue firstValue,
            params ValueInput.InputValue[] moreValues
        )
        :
        this(title, description, firstValue, moreValues)
        {
            // Callbacks are attached only after the chained constructor has checked firstValue and
            // moreValues.
            LoadValuesActions  += loadValuesAction;
            StoreValuesActions += storeValuesAction;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the list of requested values.
        /// </summary>
        public IImmutableArray<ValueInput.InputValue> Values
            {get {return values;}}
        #endregion
        #region Events
        /// <summary>
        /// Event invoked when the <see cref="IWizardGui{TSettings}"/> that is showing the page is
        /// loaded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly",
            Justification="This is not a delegate that reports about an event."
        )]
        public event Action<IWizardController<TSettings>, IArray<object>> LoadValuesActions
        {
            // Lock-free add. Combine with a snapshot and publish only if the field still holds
            // that snapshot; if another thread wrote first, retry with its value. Delegates are
            // immutable, so losing the race only costs another pass.
            add
            {
                Action<IWizardController<TSettings>, IArray<object>> oldDelegate = loadValuesActions,
                                                                     comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    Action<IWizardController<TSettings>, IArray<object>> newDelegate =
                    (Action<IWizardController<TSettings>, IArray<object>>)
                    Delegate.Combine(comparedDelegate, value);
                    // CompareExchange returns the value it found. When that equals the snapshot,
                    // the new delegate was stored and the loop ends.
                    oldDelegate = Interlocked.CompareExchange(ref loadValuesActions, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
            // This is the same loop using Delegate.Remove. Removing a handler that was never added
            // leaves the list unchanged, and removing the last handler stores null.
            remove
            {
                Action<IWizardController<TSettings>, IArray<object>> oldDelegate = loadValuesActions,
                                                                     comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    Action<IWizardController<TSettings>, IArray<object>> newDelegate =
                    (Action<IWizardController<TSettings>, IArray<object>>)
                    Delegate.Remove(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref loadValuesActions, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
        }

        /// <summary>
        /// Event invoked when the user accepts the values of a <see cref="IWizardGui{TSettings}"/>
        /// showing the page.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly",
            Justification="This is not a delegate that reports about an event."
        )]
        public event Action<IWizardController<TSettings>, IImmutableArray<object>> StoreValuesActions
        {
            // This uses the same lock-free combine-and-retry loop as LoadValuesActions.
            add
            {
                Action<IWizardController<TSettings>, IImmutableArray<object>> oldDelegate = storeValuesActions,
                                                                              comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    Action<IWizardController<TSettings>, IImmutableArray<object>> newDelegate =
                    (Action<IWizardController<TSettings>, IImmutableArray<object>>)
                    Delegate.Combine(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref storeValuesActions, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
            // This uses the same lock-free remove-and-retry loop. Removing the last handler stores
            // null.
            remove
            {
                Action<IWizardController<TSettings>, IImmutableArray<object>> oldDelegate = storeValuesActions,
                                                                              comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    Action<IWizardController<TSettings>, IImmutableArray<object>> newDelegate =
                    (Action<IWizardController<TSettings>, IImmutableArray<object>>)
                    Delegate.Remove(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref storeValuesActions, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Invoked when the <see cref="IWizardGui{TSettings}"/> that is showing the page is loaded.
        /// <para>
        /// Types that inherit from <see cref="ValueInputPage{TSettings}"/> should overwrite
        /// <see cref="LoadValues(IWizardController{TSettings},IArray{object})"/> instead of
        /// subscribing to this event. This ensures that event handlers that are attached later are
        /// called after the base event handler is called.
        /// </para>
        /// </summary>
        /// <param name="controller">The controlling object.</param>
        /// <param name="values">
        /// The array of values the user may overwrite.
        /// </param>
        public virtual void LoadValues(IWizardController<TSettings> controller, IArray<object> values)
        {
            // With no subscribers this does nothing. Overrides that skip the base call also skip
            // every subscribed handler.
            if(loadValuesActions != null)
                loadValuesActions(controller, values);
        }
        /// <summary>
        /// Invoked when the user accepts the values of a <see cref="IWizardGui{TSettings}"/>
        /// showing the page.
        /// <para>
        /// Types that inherit from <see cref="ValueInputPage{TSettings}"/> should overwrite
        /// <see cref="StoreValues(IWizardController{TSettings},IImmutableArray{object})"/> instead
        /// of subscribing to this event. This ensures that event handlers that are attached later
        /// are called after the base event handler is called.
        /// </para>
        /// </summary>
        /// <param name="controller">The controlling object.</param>
        /// <param name="values">The array of values mapped to their names.</param>
        /// <remarks>
        /// This method is not called if cancel is clicked.
        /// </remarks>
        public virtual void StoreValues(IWizardController<TSettings> controller, IImmutableArray<object> values)
        {
            // This is reached only when the values are accepted, as the remarks say. With no
            // subscribers it does nothing.
            if(storeValuesActions != null)
                storeValuesActions(controller, values);
        }


        /// <summary>
        /// This is never null: it starts as "" and the setter turns null into "", so readers need
        /// no null check.
        /// </summary>
        private string topDesc    = "";
        private string bottomDesc = "";

        /// <summary>
        /// The text shown with the page. Assigning null stores "".
        /// </summary>
        public string TopDesc
        {
            get {
                return topDesc;
            }
            set {
                topDesc = value ?? "";
            }
        }

        /// <summary>
        /// The text shown with the page. Assigning null stores "".
        /// </summary>
        public string BottomDesc
        {
            get {
                return bottomDesc;
            }
            set {
                bottomDesc = value ?? "";
            }
        }

        /// <summary>
        /// Checks the live array against the declared Values before ValueChanged is raised. The
        /// index is checked later, by the event-args constructor.
        /// </summary>
        public void NotifyValueChanged(IWizardController<TSettings> controller, IArray<object> values, int index)
        {
            if(values == null)
                throw new ArgumentNullException("values")
                ;
            // The array must have the declared length. For example, a page with three InputValues
            // accepts only a three-item array.
            if(values.Count != this.values.Count)
                throw new ArgumentException("The actual number of values differs from the declared number.")
                ;

            // The event args are built before any handler runs. A null controller or an index
            // outside 0..Count-1 therefore throws here, and no handler is called.
            OnValueChanged(new WizardInputValueChangedEventArgs<TSettings>(controller, values, index));
        }

        /// <summary>
        /// An override that does not call the base method stops ValueChanged from being raised.
        /// </summary>
        protected virtual void OnValueChanged(WizardInputValueChangedEventArgs<TSettings> e)
        {
            if(e == null)
                throw new ArgumentNullException("e");

            if(valueChanged != null)
                valueChanged(this, e);
        }

        /// <summary>
        /// The backing field for ValueChanged. It is null until someone subscribes.
        /// </summary>
        private EventHandler<WizardInputValueChangedEventArgs<TSettings>> valueChanged;

        /// <summary>
        /// This uses the same lock-free combine/remove-and-retry loops as the other events of this
        /// page.
        /// </summary>
        public event EventHandler<WizardInputValueChangedEventArgs<TSettings>> ValueChanged
        {
            add {
                EventHandler<WizardInputValueChangedEventArgs<TSettings>>
                    oldDelegate = valueChanged,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    EventHandler<WizardInputValueChangedEventArgs<TSettings>> newDelegate =
                    (EventHandler<WizardInputValueChangedEventArgs<TSettings>>)
                    Delegate.Combine(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref valueChanged, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
            remove {
                EventHandler<WizardInputValueChangedEventArgs<TSettings>>
                    oldDelegate = valueChanged,
                    comparedDelegate;
                do {
                    comparedDelegate = oldDelegate;
                    EventHandler<WizardInputValueChangedEventArgs<TSettings>> newDelegate =
                    (EventHandler<WizardInputValueChangedEventArgs<TSettings>>)
                    Delegate.Remove(comparedDelegate, value);
                    oldDelegate = Interlocked.CompareExchange(ref valueChanged, newDelegate,
                    comparedDelegate);
                } while((Object)oldDelegate != (Object)comparedDelegate);
            }
        }
        #endregion
    }
}
