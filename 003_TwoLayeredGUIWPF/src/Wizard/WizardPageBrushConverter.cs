using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
    /// <summary>
    /// A converter for the common background brushes used in the <see cref="WizardViewer"/>.
    /// </summary>
    public sealed class WizardPageBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="ArgumentNullException">targetType or parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The value of the parameter is not "B" or "F".
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The return type is not a supertype of <see cref="Brush"/> or <see cref="string"/>.
        /// </exception>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both arguments are checked before the target type, so a null targetType or parameter
            // always produces ArgumentNullException.
            if (targetType == null) { throw new ArgumentNullException("targetType"); }
            if (parameter == null) { throw new ArgumentNullException("parameter"); }

            // Accepts any target type a Brush can be assigned to, such as Brush, Freezable or
            // object. String and its base types also pass this check.
            if (targetType.IsAssignableFrom(typeof(Brush)) || targetType.IsAssignableFrom(typeof(String)))
            {
                // A value that is not an IWizardPage, including null, is treated as a non-intro
                // page and gets the control colours.
                var wizardPage = value as IWizardPage;

                // The parameter is matched through ToString against exactly "B" or "F", with case
                // significant.
                switch (parameter.ToString())
                {
                    // "B" selects the background: the window background for intro pages and the
                    // control background for all others.
                    case "B":
                        {
                            if (wizardPage != null && wizardPage.Kind == WizardPageKind.TextPage)
                            {
                                return SystemColors.WindowBrush;
                            }
                            else
                            {
                                return SystemColors.ControlBrush;
                            }
                        }
                    // "F" selects the foreground to pair with the "B" background, so text stays
                    // readable on either kind of page.
                    case "F":
                        {
                            if (wizardPage != null && wizardPage.Kind == WizardPageKind.TextPage)
                            {
                                return SystemColors.WindowTextBrush;
                            }
                            else
                            {
                                return SystemColors.ControlTextBrush;
                            }
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException(
                                String.Format(
                                    CultureInfo.InvariantCulture,
                                    "The converter parameter {0} is unknown.",
                                    parameter));
                        }
                }
            }
            else
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "This converter can only return values of type {0}. That type is not assignable to the expected target type {1}.",
                        typeof(Brush),
                        targetType));
            }
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// Always thrown, because this converter does not support conversion towards the binding source.
        /// </exception>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion only works from source to target; any two-way binding that uses this
            // converter throws here.
            throw new NotSupportedException("This converter does not support conversion towards the binding source.");
        }

        #endregion
    }
}
