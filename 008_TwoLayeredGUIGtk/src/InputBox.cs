using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.Gtk
{
    using Gtk = global::Gtk;

    /// <summary>
    /// Provides various methods for showing an input box.
    /// </summary>
    /// <remarks>
    /// To reduce code size and because it is bad design, none of the Show methods accepts a parent window.
    /// In order to change the dialog position, supply the new position in the settings object BEFORE calling Show.
    /// </remarks>
    public static class InputBox
    {
        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="settings">Settings on how to display the input box.</param>
        /// <param name="customWidgetFactory">Optionally a factory for creating custom widgets. May be set to null.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed). May be set to null.</param>
        /// <param name="resultingValues">Returns the values from the input fields.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para><para><paramref name="settings"/> is null.</para></exception>
        [CLSCompliant(false)]
        public static bool Show(
            BasicSettings basicSettings,
            InputBoxSettings settings,
            InputControlFactoryFunc<Gtk.Widget> customWidgetFactory,
            Action<Gtk.Window> adjustWindow,
            out object[] resultingValues)
        {
            // Both settings objects are checked up front, before any widget is built.
            if (basicSettings == null)
                throw new ArgumentNullException(nameof(basicSettings));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));


            // The panel builds one input widget per value definition; widgets from the custom
            // factory take part, and a null factory leaves the defaults.
            var content = new InputPanel(settings.Values, customWidgetFactory);

            content.BasicSettings = basicSettings;
            content.TopDesc = settings.TopDesc;
            content.BottomDesc = settings.BottomDesc;

            // This is captured before the window exists and read again after Run, so it reflects
            // what the user edited.
            var values = content.Values;

            EventHandler<ListValidatedEventArgs> handleValidationResultChanged = null;

            using (var window = DialogBox.Create(basicSettings, settings, content))
            {
                // Width comes from the basic settings, converted to whole pixels; the height of -1
                // leaves it to GTK, so the panel grows with however many input fields it holds.
                content.SetSizeRequest(Convert.ToInt32(basicSettings.AdjustedRestrictedMinDialogBoxWidth), -1);

                // This is set before adjustWindow runs, so the callback can still override the
                // position.
                window.WindowPosition = Gtk.WindowPosition.Center;

                if (adjustWindow != null)
                    adjustWindow(window);

                // The handler is stored in a local so it stays reachable; it forwards every
                // validity change of the panel to the dialog, which is what enables or disables
                // its buttons.
                content.ValidationResultChanged += handleValidationResultChanged = (sender, e) => { window.UpdateValidationResult(e.IsValid); };

                // Validation runs once before the window is shown, so invalid initial values
                // already show up as invalid when the dialog first appears; without it the state
                // would stay unknown until the first edit.
                content.RevalidateAll();

                // Run blocks until the dialog is closed, whatever button or close action ended it.
                window.Run();

                // The values are read after Run whether or not the user confirmed, so a caller
                // that got false still receives the last edited values, in the same order as
                // settings.Values.
                resultingValues = values.ToArray();

                // A null closing button means the window was closed by other means than a button,
                // which counts as not confirmed.
                if (window.ClosingButton != null)
                    return window.ClosingButton.Kind == DefaultButtonKind.Ok;
                else
                    return false;
            }
        }

        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="settings">Settings on how to display the input box.</param>
        /// <param name="customWidgetFactory">Optionally a factory for creating custom widgets. May be set to null.</param>
        /// <param name="adjustWindow">Optionally a function that adjusts the window after its creation (before it is displayed). May be set to null.</param>
        /// <param name="resultingValues">Returns the values from the input fields.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="settings"/> is null.</para></exception>
        [CLSCompliant(false)]
        public static bool Show(
            InputBoxSettings settings,
            InputControlFactoryFunc<Gtk.Widget> customWidgetFactory,
            Action<Gtk.Window> adjustWindow,
            out object[] resultingValues)
        {
            // Uses the shared default basic settings, so only the input box settings have to be
            // supplied.
            return Show(GtkUtilities.DefaultBasicSettings, settings, customWidgetFactory, adjustWindow, out resultingValues);
        }

        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="basicSettings">The basic settings to use for this dialog.</param>
        /// <param name="settings">Settings on how to display the input box.</param>
        /// <param name="resultingValues">Returns the values from the input fields.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="basicSettings"/> is null.</para><para><paramref name="settings"/> is null.</para></exception>
        public static bool Show(BasicSettings basicSettings, InputBoxSettings settings, out object[] resultingValues)
        {
            // No custom widgets and no window adjustment.
            return Show(basicSettings, settings, null, null, out resultingValues);
        }

        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="settings">Settings on how to display the input box.</param>
        /// <param name="resultingValues">Returns the values from the input fields.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="settings"/> is null.</para></exception>
        public static bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            return Show(GtkUtilities.DefaultBasicSettings, settings, out resultingValues);
        }

        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="values">Definitions of the input fields. To get the results, read each object's Value property.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="values"/> is null.</para><para>-or-</para><para><paramref name="values"/> contained a null element.</para></exception>
        public static bool Show(string title, IEnumerable<InputValue> values, out object[] resultingValues)
        {
            // A null sequence is rejected before any settings object is built.
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            var settings = new InputBoxSettings();

            settings.Title = title;

            foreach (var item in values)
            {
                // A null entry stops the whole call, even when earlier entries were already added;
                // nothing is shown in that case.
                if (item == null)
                    throw new ArgumentNullException("values contained a null element.", innerException: null);

                settings.Values.Add(item);
            }
            // Nothing is returned as null here: the values array is filled even when false is
            // returned.
            return Show(settings, out resultingValues);
        }






        #region RequestString

        /// <summary>
        /// Asks the user to supply a text.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The text the user supplied, or null if the user cancelled this input box.</returns>
        public static string RequestString(string title, params ValueValidator<string>[] validators)
        {
            // Starts with an empty text rather than null, since the overload below takes
            // initialValue as non-null.
            return RequestString(title, "", validators);
        }

        /// <summary>
        /// Asks the user to supply a text.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">A initial text to use when initializing the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The text the user supplied, or null if the user cancelled this input box.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="initialValue"/> is null.</exception>
        public static string RequestString(string title, string initialValue, params ValueValidator<string>[] validators)
        {
            object[] rvalues;

            // The single field has no label, so only the title identifies what is being asked; the
            // result is index 0 of the returned values.
            if (Show(new InputBoxSettings { Title = title, Values = { new StringValue(null, initialValue, validators) } }, out rvalues))
                return (string)rvalues[0];
            else
                return null;
        }

        #endregion RequestString


        #region RequestBoolean

        /// <summary>
        /// Asks the user to make a boolean choice.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The choice the user made as a value of true or false, or null if the user cancelled this input box.</returns>
        public static bool? RequestBoolean(string title, params ValueValidator<bool>[] validators)
        {
            // With no initial value given, false is the preselected option.
            return RequestBoolean(title, false, validators);
        }

        /// <summary>
        /// Asks the user to make a boolean choice.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">The option that is selected as default.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The choice the user made as a value of true or false, or null if the user cancelled this input box.</returns>
        public static bool? RequestBoolean(string title, bool initialValue, params ValueValidator<bool>[] validators)
        {
            object[] rvalues;

            // The boxed bool is unboxed first, then lifted to bool?, so null is only ever returned
            // for a cancelled box.
            if (Show(new InputBoxSettings { Title = title, Values = { new BooleanValue(null, initialValue, validators) } }, out rvalues))
                return (bool?)(bool)rvalues[0];
            else
                return null;
        }

        #endregion RequestBoolean


        #region RequestInt32

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Int32"/> (or <see cref="System.Int32"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static int? RequestInt32(string title, params ValueValidator<Int32>[] validators)
        {
            // Zero is the initial value; no minimum or maximum is set.
            return RequestInt32(title, 0, validators);
        }

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Int32"/> (or <see cref="System.Int32"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">A initial value to use when initializing the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static int? RequestInt32(string title, Int32 initialValue, params ValueValidator<Int32>[] validators)
        {
            // Null bounds leave the limits of the value definition as they are.
            return RequestInt32(title, initialValue, null, null, validators);
        }

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Int32"/> (or <see cref="System.Int32"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">A initial value to use when initializing the input box.</param>
        /// <param name="minimum">The minimum value to allow.</param>
        /// <param name="maximum">The maximum value to allow.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static int? RequestInt32(string title, Int32 initialValue, Int32? minimum, Int32? maximum, params ValueValidator<Int32>[] validators)
        {
            var settings = new InputBoxSettings();
            settings.Title = title;
            // Bounds are only assigned when given, so a null minimum or maximum keeps the
            // definition's own default limits.
            var valueDef = new Int32Value(null, initialValue, validators);
            if (minimum != null)
                valueDef.MinValue = minimum.Value;
            if (maximum != null)
                valueDef.MaxValue = maximum.Value;
            settings.Values.Add(valueDef);

            object[] rvalues;

            // The result is unboxed as Int32 before becoming int?, so a cancelled box is the only
            // case that yields null.
            if (Show(settings, out rvalues))
                return (int?)(Int32)rvalues[0];
            else
                return null;
        }

        #endregion RequestInt32


        #region RequestSingle

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Single"/> (or <see cref="System.Single"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static Single? RequestSingle(string title, params ValueValidator<Single>[] validators)
        {
            // Zero is the initial value; no minimum or maximum is set.
            return RequestSingle(title, 0f, validators);
        }

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Single"/> (or <see cref="System.Single"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">A initial value to use when initializing the input box.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static Single? RequestSingle(string title, Single initialValue, params ValueValidator<Single>[] validators)
        {
            // Null bounds leave the limits of the value definition as they are.
            return RequestSingle(title, initialValue, null, null, validators);
        }

        /// <summary>
        /// Asks the user to supply a number of type <see cref="System.Single"/> (or <see cref="System.Single"/>).
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="initialValue">A initial value to use when initializing the input box.</param>
        /// <param name="minimum">The minimum value to allow.</param>
        /// <param name="maximum">The maximum value to allow.</param>
        /// <param name="validators">Validates user input by checking its text. You do not have to ensure null checking as it is done automatically.</param>
        /// <returns>The supplied value, or null if the user cancelled this input box.</returns>
        public static Single? RequestSingle(string title, Single initialValue, Single? minimum, Single? maximum, params ValueValidator<Single>[] validators)
        {
            var settings = new InputBoxSettings();
            settings.Title = title;
            // Bounds are only assigned when given, so a null minimum or maximum keeps the
            // definition's own default limits.
            var valueDef = new SingleValue(null, initialValue, validators);
            if (minimum != null)
                valueDef.MinValue = minimum.Value;
            if (maximum != null)
                valueDef.MaxValue = maximum.Value;
            settings.Values.Add(valueDef);

            object[] rvalues;

            // The result is unboxed as Single before becoming Single?, so a cancelled box is the
            // only case that yields null.
            if (Show(settings, out rvalues))
                return (Single?)(Single)rvalues[0];
            else
                return null;
        }

        #endregion RequestSingle


        #region RequestValues

        /// <summary>
        /// Asks the user to supply multiple different values.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="values">The input values to use, along with an optional default value assigned to it.</param>
        /// <returns>The objects supplied by the user in the same order as the supplied input values, or null if the user cancelled this input box.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="values"/> was null.</para><para>-or-</para><para><paramref name="values"/> contained a null element.</para></exception>
        public static object[] RequestValues(string title, IEnumerable<InputValue> values)
        {
            // A null sequence is rejected before any settings object is built.
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            var settings = new InputBoxSettings();

            settings.Title = title;

            foreach (var item in values)
            {
                // A null entry stops the whole call before the box is shown.
                if (item == null)
                    throw new ArgumentNullException("values contained a null element.", innerException: null);

                settings.Values.Add(item);
            }
            object[] rvalues;
            // The values edited in a cancelled box are dropped here; callers only see null.
            if (Show(settings, out rvalues))
                return rvalues;
            else
                return null;
        }

        /// <summary>
        /// Asks the user to supply multiple different values.
        /// </summary>
        /// <param name="title">A title to use for the input box.</param>
        /// <param name="firstValue">First input value to use, along with an optional default value.</param>
        /// <param name="moreValues">More input values to use, along with an optional default values assigned to the respective elements.</param>
        /// <returns>The objects supplied by the user in the same order as the supplied input values, or null if the user cancelled this input box.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="firstValue"/> was null.</para><para>-or-</para><para><paramref name="moreValues"/> was null.</para><para>-or-</para><para><paramref name="moreValues"/> contained a null element.</para></exception>
        public static object[] RequestValues(string title, InputValue firstValue, params InputValue[] moreValues)
        {
            // The first value is required, so at least one field is always shown.
            if (firstValue == null)
                throw new ArgumentNullException(nameof(firstValue));
            if (moreValues == null)
                throw new ArgumentNullException(nameof(moreValues));

            var settings = new InputBoxSettings();

            settings.Title = title;

            settings.Values.Add(firstValue);
            foreach (var item in moreValues)
            {
                // A null entry among the extra values stops the whole call before the box is
                // shown.
                if (item == null)
                    throw new ArgumentNullException("values contained a null element.", innerException: null);

                settings.Values.Add(item);
            }
            object[] rvalues;
            // The values edited in a cancelled box are dropped here; callers only see null.
            if (Show(settings, out rvalues))
                return rvalues;
            else
                return null;
        }

        #endregion RequestValues
    }

    /// <summary>
    /// Provides an input box that can show one or multiple input fields of specialized types.
    /// </summary>
    public class InputBoxProvider : WindowProvider, IInputBoxProvider
    {
        /// <summary>
        /// Shows an input box.
        /// </summary>
        /// <param name="settings">Settings on how to display the input box.</param>
        /// <param name="resultingValues">Returns the values from the input fields.</param>
        /// <returns><para>Whether the OK button was pressed to close the window.</para><para>True if the Apply button was used.</para><para>False if a different button was used or forcefully closed.</para></returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="settings"/> is null.</para></exception>
        public bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            // Routes the provider's own window adjustment into the dialog, with no custom widget
            // factory.
            return InputBox.Show(settings, null, this.InvokeAdjustWindow, out resultingValues);
        }
    }
}
