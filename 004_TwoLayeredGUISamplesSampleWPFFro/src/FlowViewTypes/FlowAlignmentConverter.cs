/*
 * Maps FlowView.FlowAlignment values to the position numbers 0, 1 and 2 and back for WPF data
 * binding. Convert and ConvertBack are inverses of each other on the three named alignments.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace TwoLayeredGUI.Samples.SampleWPFFrontend.FlowViewTypes
{
    /// <summary>
    /// Position numbers must match between Convert and ConvertBack: Start 0, Center 1, End 2.
    /// </summary>
    public class FlowAlignmentConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so a null value or a boxed value of an unrelated type
            // throws instead of reaching default.
            switch((FlowView.FlowAlignment)value)
            { case FlowView.FlowAlignment.Start: return 0;
              case FlowView.FlowAlignment.Center: return 1;
              case FlowView.FlowAlignment.End: return 2;
              // An enum value outside the three named ones yields -1, which ConvertBack does not
              // map back to an alignment.
              default: return -1;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((int)value)
            {
                case 0: return FlowView.FlowAlignment.Start;
                case 1: return FlowView.FlowAlignment.Center;
                case 2: return FlowView.FlowAlignment.End;
                // UnsetValue tells the binding there is no value, so for -1 or any other number
                // the source property is left unchanged.
                default: return DependencyProperty.UnsetValue;
            }
        }
    }
}
