/*
 * Shows a modal WPF input box that collects one or more typed values and reports whether the user
 * confirmed it. Every overload ends in the full Show method, which builds an InputPanel from the
 * settings' values, wraps it in a dialog window and blocks until the window closes. The panel's
 * validation state drives the window while the dialog is open, and the panel's values are read
 * back only after it closes. The Request helpers build settings for a single typed value or a list
 * of values, then turn a cancelled dialog into a null result instead of a false flag.
 */
namespace TwoLayeredGUI.WPF
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.ValueInput;
    using TwoLayeredGUI.ValueInput.Validators;

    public static class InputBox
    {
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        public static bool Show(BasicSettings basicSettings, InputBoxSettings settings, InputControlFactoryFunc<UIElement> customControlFactory, Action<Window> adjustWindow, out object[] resultingValues)
        {
            if (basicSettings == null) { throw new ArgumentNullException("basicSettings"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }
            
            // The custom control factory is passed on unchanged and may be null; the shorter
            // overloads always pass null.
            var mainPanel = new InputPanel(settings.Values, customControlFactory)
                {
                    TopDesc = settings.TopDesc,
                    BottomDesc = settings.BottomDesc
                };

            // Taken before the dialog opens, but turned into an array only after ShowDialog
            // returns, so the result holds whatever the panel contains at that point.
            var valuesList = mainPanel.Values;

            var window = DialogBox.Create(settings, mainPanel);
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            // Width and height follow the content, and the minimum width from basicSettings keeps
            // a narrow panel from shrinking the window below it.
            window.MinWidth = basicSettings.AdjustedRestrictedMinDialogBoxWidth;

            // Runs after the defaults above are set, so the caller's callback can override
            // centring, sizing or the minimum width.
            if (adjustWindow != null) { adjustWindow(window); }

            // Forwards every change of the panel's overall validity to the window, so it can react
            // to whether the current input is valid.
            mainPanel.ValidationResultChanged += (sender, e) =>
                {
                    window.UpdateValidationResult(e.IsValid);
                };

            // Revalidates once the panel is loaded, so the window reflects the validity of the
            // initial values before the user edits anything.
            mainPanel.Loaded += (sender, e) =>
                {
                    mainPanel.RevalidateAll();
                };

            // Blocks until the window is closed; the handlers above are attached first so they are
            // in place for the whole lifetime of the dialog.
            window.ShowDialog();

            resultingValues = valuesList.ToArray();

            // A window closed without a closing button, leaving ClosingButton null, counts as not
            // confirmed, just like any button whose kind is not Ok.
            return (window.ClosingButton != null) && (window.ClosingButton.Kind == DefaultButtonKind.Ok);
        }
        #region Shortcut methods (BasicSettings)

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        public static bool Show(BasicSettings basicSettings, InputBoxSettings settings, out object[] resultingValues)
        {
            // No custom controls and no window adjustment.
            return Show(basicSettings, settings, null, null, out resultingValues);
        }
        #endregion

        #region Shortcut methods (default BasicSettings)
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        public static bool Show(InputBoxSettings settings, InputControlFactoryFunc<UIElement> customControlFactory, Action<Window> adjustWindow, out object[] resultingValues)
        {
            // Same as the full overload, but uses the shared default BasicSettings from
            // WPFUtilities.
            return Show(WPFUtilities.DefaultBasicSettings, settings, customControlFactory, adjustWindow, out resultingValues);
        }


        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        public static bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            return Show(WPFUtilities.DefaultBasicSettings, settings, out resultingValues);
        }


        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Calling code is more readble if it can be put into an if condition in whose body the out-object is analyzed, rather than accessing (seemingly) arbitrary properties of an object that appears nowhere else both in the condition and the if-block.)")]
        public static bool Show(string title, IEnumerable<InputValue> values, out object[] resultingValues)
        {
            // Elements are copied into new settings in enumeration order, and that order is the
            // order of resultingValues.
            if (values == null) { throw new ArgumentNullException("values"); }
            
            InputBoxSettings settings = new InputBoxSettings { Title = title };

            foreach (var v in values)
            {
                // The cast to Exception picks the constructor that takes a message and an inner
                // exception, so the text becomes the exception message and not a parameter name.
                if (v == null) { throw new ArgumentNullException("values contained a null element.", (Exception)null); }
                settings.Values.Add(v);
            }

            return Show(settings, out resultingValues);
        }
        #endregion
        public static string RequestString(string title, params ValueValidator<string>[] validators)
        {
            // Starts from an empty string instead of null.
            return RequestString(title, "", validators);
        }

        public static string RequestString(string title, string initialValue, params ValueValidator<string>[] validators)
        {
            var settings = new InputBoxSettings
                {
                    Title = title,
                    Values =
                        {
                            new StringValue(null, initialValue, validators)
                        }
                };

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                return (string)resultingValues[0];
            }
            else
            {
                // Null means the dialog was cancelled, which is distinct from a confirmed empty
                // string.
                return null;
            }
        }

        public static bool? RequestBoolean(string title, params ValueValidator<bool>[] validators)
        {
            return RequestBoolean(title, false, validators);
        }

        /// <summary>
        /// Returns a nullable bool so that a cancelled dialog (null) is distinct from a confirmed
        /// false.
        /// </summary>
        public static bool? RequestBoolean(string title, bool initialValue, params ValueValidator<bool>[] validators)
        {
            var settings = new InputBoxSettings
            {
                Title = title,
                Values =
                        {
                            new BooleanValue(null, initialValue, validators)
                        }
            };

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                return (bool)resultingValues[0];
            }
            else
            {
                return null;
            }
        }

        public static int? RequestInt32(string title, params ValueValidator<int>[] validators)
        {
            return RequestInt32(title, 0, validators);
        }

        public static int? RequestInt32(string title, int initialValue, params ValueValidator<int>[] validators)
        {
            return RequestInt32(title, initialValue, null, null, validators);
        }

        public static int? RequestInt32(string title, int initialValue, int? minimum, int? maximum, params ValueValidator<int>[] validators)
        {
            var settings = new InputBoxSettings { Title = title };

            var range = new Int32Value(null, initialValue, validators);

            // Bounds are set only when given, so a null minimum or maximum leaves the Int32Value's
            // own limit as it is.
            if (minimum.HasValue) { range.MinValue = minimum.Value; }
            if (maximum.HasValue) { range.MaxValue = maximum.Value; }

            settings.Values.Add(range);

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                // The cast holds because the single value in the dialog is the Int32Value added
                // above.
                return (int)resultingValues[0];
            }
            else
            {
                return null;
            }
        }


        public static float? RequestSingle(string title, params ValueValidator<float>[] validators)
        {
            return RequestSingle(title, 0, validators);
        }

        public static float? RequestSingle(string title, float initialValue, params ValueValidator<float>[] validators)
        {
            return RequestSingle(title, initialValue, null, null, validators);
        }

        /// <summary>
        /// Works like the Int32 version, with an optional float range applied to a SingleValue.
        /// </summary>
        public static float? RequestSingle(string title, float initialValue, float? minimum, float? maximum, params ValueValidator<float>[] validators)
        {
            var settings = new InputBoxSettings { Title = title };

            var range = new SingleValue(null, initialValue, validators);

            if (minimum.HasValue) { range.MinValue = minimum.Value; }
            if (maximum.HasValue) { range.MaxValue = maximum.Value; }

            settings.Values.Add(range);

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                return (float)resultingValues[0];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the whole array in input order when the user confirms, or null when cancelled.
        /// </summary>
        public static object[] RequestValues(string title, IEnumerable<InputValue> values)
        {
            if (values == null) { throw new ArgumentNullException("values"); }

            var settings = new InputBoxSettings { Title = title };

            foreach (var v in values)
            {
                if (v == null) { throw new ArgumentNullException("values contained a null element.", (Exception)null); }
                settings.Values.Add(v);
            }

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                return resultingValues;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Taking firstValue separately means callers must pass at least one value; both it and
        /// every element of moreValues are rejected when null.
        /// </summary>
        public static object[] RequestValues(string title, InputValue firstValue, params InputValue[] moreValues)
        {
            if (firstValue == null) { throw new ArgumentNullException("firstValue"); }
            if (moreValues == null) { throw new ArgumentNullException("moreValues"); }

            var settings = new InputBoxSettings { Title = title };

            settings.Values.Add(firstValue);

            foreach (var v in moreValues)
            {
                if (v == null) { throw new ArgumentNullException("values contained a null element.", (Exception)null); }
                settings.Values.Add(v);
            }

            object[] resultingValues;

            if (Show(settings, out resultingValues))
            {
                return resultingValues;
            }
            else
            {
                return null;
            }
        }
    }
}
