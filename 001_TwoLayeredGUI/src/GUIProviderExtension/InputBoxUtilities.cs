using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.ValueInput.Validators;


namespace TwoLayeredGUI.GUIProviderExtension
{
    /// <summary>
    /// Provides utility methods to request values from the user.
    /// </summary>
    public static class InputBoxUtilities
    {
        /// <summary>
        /// Shows the specified <see cref="InputBoxProvider"/> and returns whether the user confirmed the operation.
        /// </summary>
        /// <param name="provider">Provider, whose method to call.</param>
        /// <param name="title">The window title who will be displayed to the user.</param>
        /// <param name="values">
        /// A sequence of values, which define the GUI elements the user must interact with.
        /// </param>
        /// <param name="resultingValues">
        /// If this method returns true, resultingValue contains the read values using the static type of the InputValue
        /// that requested them.
        /// </param>
        /// <returns>True if the user confirmed the operation, otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> or <paramref name="values"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">values contained a null element.</exception>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification =
            "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, " +
            "rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the " +
            "condition and the if-block.)"
        )]
        public static bool Show(this IInputBoxProvider provider, string title, IEnumerable<InputValue> values,
            out object[] resultingValues)
        {
            // Both arguments are checked before any settings object is built, so a null argument
            // fails before the provider sees anything.
            if (provider == null) throw new ArgumentNullException("provider");
            if (values == null) throw new ArgumentNullException("values");

            // A fresh settings object is built on every call, so values added here never leak into
            // another dialog.
            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // The sequence is walked once and its order is kept, so the returned array lines up
            // index by index with the values given.
            foreach (InputValue value in values) {
                // A null element stops the call part-way. Values already added are dropped with
                // the settings object, and the provider is never called.
                if (value == null) throw new ArgumentNullException("values contained a null element.", (Exception)null);
                settings.Values.Add(value);
            }
            // The provider's answer is passed straight through. The contents of resultingValues
            // come from the provider alone.
            return provider.Show(settings, out resultingValues);
        }
        #region Simple

        /// <summary>
        /// Asks the user for a string value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;string&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the string value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static string RequestString(this IInputBoxProvider provider, string title,
            params ValueValidator<string>[] validators)
        {
            // The provider is checked here as well as in the overload, so the parameter name
            // reported is the caller's own.
            if (provider == null) throw new ArgumentNullException("provider");
            // An empty string is the default starting text. A caller who wants null must use the
            // overload that takes an initial value.
            return RequestString(provider, title, "", validators);
        }


        /// <summary>
        /// Asks the user for a string value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="initialValue">
        /// Initial value that the user can change. If null, the initial value will also be null.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;string&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the string value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static string RequestString(this IInputBoxProvider provider, string title, string initialValue,
            params ValueValidator<string>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // A single unnamed value is added, which is why the result is always read from index
            // 0.
            settings.Values.Add(new StringValue(null, initialValue, validators));

            object[] results;

            // Cancelling returns null, so a caller cannot tell cancel apart from a confirmed null
            // string.
            if (provider.Show(settings, out results)) {
                // The cast assumes the provider gives back a string (or null) for a StringValue at
                // this position.
                return (string)results[0];
            } else {
                return null;
            }
        }


        /// <summary>
        /// Asks the user for a boolean value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;bool&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the boolean value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static bool? RequestBoolean(this IInputBoxProvider provider, string title,
            params ValueValidator<bool>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // The default starting value is false.
            return RequestBoolean(provider, title, false, validators);
        }


        /// <summary>
        /// Asks the user for a boolean value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="initialValue">
        /// Initial value that the user can change.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;bool&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the boolean value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static bool? RequestBoolean(this IInputBoxProvider provider, string title, bool initialValue,
             params ValueValidator<bool>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // The value is given no name, so the provider gets only the title to label it.
            settings.Values.Add(new BooleanValue(null, initialValue, validators));

            object[] results;

            // On cancel the nullable result is null. A confirmed answer is always true or false.
            if (provider.Show(settings, out results)) {
                // Unboxing throws if the provider puts anything other than a boxed bool at index
                // 0.
                return (bool)results[0];
            } else {
                return null;
            }
        }


        /// <summary>
        /// Asks the user for a 32-bit integer value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;int&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the 32-bit signed integer value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static int? RequestInt32(this IInputBoxProvider provider, string title,
            params ValueValidator<int>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // Zero is the starting value, and no minimum or maximum is applied.
            return RequestInt32(provider, title, 0, validators);
        }


        /// <summary>
        /// Asks the user for a 32-bit integer value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="initialValue">
        /// Initial value that the user can change.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;int&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the 32-bit signed integer value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static int? RequestInt32(this IInputBoxProvider provider, string title, int initialValue,
            params ValueValidator<int>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // Passing null for both limits leaves whatever MinValue and MaxValue the value type
            // sets by default.
            return RequestInt32(provider, title, initialValue, null, null, validators);
        }


        /// <summary>
        /// Asks the user for a 32-bit integer value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="initialValue">
        /// Initial value that the user can change.
        /// </param>
        /// <param name="minimum">
        /// Minimum value the user is allowed to enter, or null if there is no minimum.
        /// </param>
        /// <param name="maximum">
        /// Maximum value the user is allowed to enter, or null if there is no maximum.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;int&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the 32-bit signed integer value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static int? RequestInt32(this IInputBoxProvider provider, string title, int initialValue,
            int? minimum, int? maximum, params ValueValidator<int>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // The limits are set on the value after it is built, and only the limits that are
            // given, so an unset bound keeps its default.
            Int32Value value = new Int32Value(null, initialValue, validators);
            // The range of minimum and maximum is not checked here. A minimum above the maximum
            // reaches the value object unchanged.
            if (minimum != null) value.MinValue = minimum.Value;
            if (maximum != null) value.MaxValue = maximum.Value;
            settings.Values.Add(value);

            object[] results;

            // Cancel gives null. Otherwise the boxed int at index 0 is unboxed, and this throws on
            // any other type.
            if (provider.Show(settings, out results)) {
                return (int)results[0];
            } else {
                return null;
            }
        }


        /// <summary>
        /// Asks the user for a float value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>        
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;float&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the float value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static float? RequestSingle(this IInputBoxProvider provider, string title,
            params ValueValidator<float>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // 0.0f is the starting value, and no limits are applied.
            return RequestSingle(provider, title, 0.0f, validators);
        }


        /// <summary>
        /// Asks the user for a float value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>        
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="initialValue">
        /// Initial value that the user can change.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;float&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the float value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static float? RequestSingle(this IInputBoxProvider provider, string title, float initialValue,
            params ValueValidator<float>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // Null limits keep the defaults that SingleValue itself sets.
            return RequestSingle(provider, title, initialValue, null, null, validators);
        }


        /// <summary>
        /// Asks the user for a float value.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>        
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>        
        /// <param name="initialValue">
        /// Initial value that the user can change.
        /// </param>
        /// <param name="minimum">
        /// Minimum value the user is allowed to enter, or null if there is no minimum.
        /// </param>
        /// <param name="maximum">
        /// Maximum value the user is allowed to enter, or null if there is no maximum.
        /// </param>
        /// <param name="validators">
        /// A sequence of validators of type ValueValidator&lt;float&gt; representing the
        /// validators that have to be applied to the value.
        /// If valid, the validators will set the value if a mutable object, after it has passed to all validators,
        /// was specified as resulting value.
        /// This collection also called the internal validators of the value and it is not possible to add validators
        /// while or after the value has been passed to a dialog.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the float value chosen by the user.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="validators"/> is null.</exception>
        public static float? RequestSingle(this IInputBoxProvider provider, string title, float initialValue,
            float? minimum, float? maximum, params ValueValidator<float>[] validators)
        {
            if (provider == null) throw new ArgumentNullException("provider");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // As with the integer case, each bound is applied only when the caller gives one.
            SingleValue value = new SingleValue(null, initialValue, validators);
            if (minimum != null) value.MinValue = minimum.Value;
            if (maximum != null) value.MaxValue = maximum.Value;
            settings.Values.Add(value);

            object[] results;

            // Unboxing to float throws if the provider returns a double or any other type at index
            // 0.
            if (provider.Show(settings, out results)) {
                return (float)results[0];
            } else {
                return null;
            }
        }
        #endregion


        #region Complex

        /// <summary>
        /// Asks the user to input values.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="values">
        /// A sequence of values, which define the GUI elements the user must interact with.
        /// Will be passed to the ResultingValues property of the different InputValue
        /// implementations and modified by the user input if they represent mutable values
        /// and all internal validators have passed.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the values
        /// that the user specified for the values specified.
        /// In the other case it has the type of the ResultingValues property value used
        /// in the InputValues that specified it.
        /// If that property was set to null, an arbitrary object will be returned.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> or <paramref name="values"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">values contained a null element.</exception>
        public static object[] RequestValues(this IInputBoxProvider provider, string title,
            IEnumerable<InputValue> values)
        {
            // This works like Show, but folds cancel into a null return instead of a separate
            // bool.
            if (provider == null) throw new ArgumentNullException("provider");
            if (values == null) throw new ArgumentNullException("values");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // The order of the values sets the order of the returned array. An empty sequence
            // still opens a dialog with no values.
            foreach (InputValue value in values) {
                if (value == null) throw new ArgumentNullException("values contained a null element.", (Exception)null);
                settings.Values.Add(value);
            }

            object[] results;

            // The array comes back exactly as the provider filled it. Its length and element types
            // depend on the provider.
            if (provider.Show(settings, out results)) {
                return results;
            } else {
                return null;
            }
        }


        /// <summary>
        /// Asks the user to input values.
        /// </summary>
        /// <param name="provider">
        /// Provider whose GUI the user must interact with.
        /// </param>
        /// <param name="title">
        /// The window title who will be displayed to the user.
        /// </param>
        /// <param name="firstValue">
        /// The first value, which defines the first GUI elements the 
        /// user must interact with.
        /// Will be passed to the ResultingValues property of the different InputValue
        /// implementations and modified by the user input if they represent mutable values
        /// and all internal validators have passed.
        /// </param>
        /// <param name="moreValues">
        /// Array of more values, which define the GUI elements the user must interact with.
        /// Will be passed to the ResultingValues property of the different InputValue
        /// implementations and modified by the user input if they represent mutable values
        /// and all internal validators have passed.
        /// </param>
        /// <returns>
        /// Null, if the user cancelled the operation, otherwise the values
        /// that the user specified for the values specified.
        /// In the other case it has the type of the ResultingValues property value used
        /// in the InputValues that specified it.
        /// If that property was set to null, an arbitrary object will be returned.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="provider"/> or <paramref name="firstValue"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="moreValues"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">moreValues contained a null element.</exception>
        public static object[] RequestValues(this IInputBoxProvider provider, string title, InputValue firstValue,
            params InputValue[] moreValues)
        {
            // firstValue is required, so this overload can never build an empty dialog.
            if (provider == null) throw new ArgumentNullException("provider");
            if (firstValue == null) throw new ArgumentNullException("firstValue");
            if (moreValues == null) throw new ArgumentNullException("moreValues");

            InputBoxSettings settings = new InputBoxSettings();
            settings.Title = title;
            // The first value is added before the loop, so it always ends up at result index 0.
            settings.Values.Add(firstValue);
            foreach (InputValue value in moreValues) {
                // The message names "values" even though the array here is moreValues.
                if (value == null) throw new ArgumentNullException("values contained a null element.", (Exception)null);
                settings.Values.Add(value);
            }

            object[] results;

            if (provider.Show(settings, out results)) {
                return results;
            } else {
                return null;
            }
        }
        #endregion
    }
}
