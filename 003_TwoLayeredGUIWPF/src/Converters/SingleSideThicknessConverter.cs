using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TwoLayeredGUI.WPF.Converters
{
    /// <summary>
    /// Turns a length into a thickness on the one side that the parameter names ("Left", "Top",
    /// "Right" or "Bottom").
    /// </summary>
    public sealed class SingleSideThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double length = System.Convert.ToDouble(value, culture);
            switch ((string)parameter)
            {
                case "Left":
                    return new Thickness(length, 0, 0, 0);
                case "Top":
                    return new Thickness(0, length, 0, 0);
                case "Right":
                    return new Thickness(0, 0, length, 0);
                case "Bottom":
                    return new Thickness(0, 0, 0, length);
                default:
                    throw new ArgumentException("The parameter must name one side.", "parameter");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This converter does not support conversion towards the binding source.");
        }
    }
}
