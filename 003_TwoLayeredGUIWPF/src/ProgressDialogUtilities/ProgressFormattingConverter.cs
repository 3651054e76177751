/*
 * Formats a progress bar caption from a multi-binding of minimum, maximum, current value and an
 * optional formatting function. Convert checks the target type, then the count of values, then
 * that the first three are ints, and throws ArgumentException at the first check that fails. When
 * the fourth value is a Func<int, int, int, string>, that function supplies the text; otherwise a
 * default text relative to the minimum is built. Conversion back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace TwoLayeredGUI.WPF.ProgressDialogUtilities
{
    public sealed class ProgressFormattingConverter : IMultiValueConverter
    {
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This converter does not support conversion towards the binding source.");
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null) throw new ArgumentNullException("values");
            if (targetType == null) throw new ArgumentNullException("targetType");
            if (culture == null) throw new ArgumentNullException("culture");

            if (targetType.IsAssignableFrom(typeof(string)))
                if (values.Length >= 4)
                    if (values[0] is int && values[1] is int && values[2] is int)
                    {

                        var min = (int)values[0];
                        var max = (int)values[1];
                        var value = (int)values[2];
                        var f = (values[3] as Func<int, int, int, string>);

                        // A fourth value that is null or of another type falls back to the default
                        // text: min 10, max 60 and value 35 give "25 / 50".
                        if (f != null)
                            return f(min, max, value);
                        else
                            return string.Format(culture, "{0} / {1}", value - min, max - min);

                    }
                    else
                        throw new ArgumentException("The first three input values for this converter must be integer values.");
                else
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "This converter requires four input values, but has only found {0}.", values.Length));
            else
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "This converter can only return values of type {0}. That type is not assignable to the expected target type {1}.", typeof(string), targetType));

        }
    }

}
