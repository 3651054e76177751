using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TwoLayeredGUI.WPF.Converters
{
    /// <summary>
    /// Turns a length such as a spacing of the basic settings into a grid length in pixels.
    /// </summary>
    public sealed class DoubleToPixelGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new GridLength(System.Convert.ToDouble(value, culture), GridUnitType.Pixel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This converter does not support conversion towards the binding source.");
        }
    }
}
