using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.WPF.ValueInputUtilities
{
    /// <summary>
    /// This class implements a very simple user control which serves as the container of a generic validatable control.
    /// </summary>
    public sealed class ValidatableControlContainer : ContentControl
    {
        /// <summary>
        /// Identifies the <see cref="ErrorMessage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty;

        /// <summary>
        /// A static constructor is needed because the metadata overrides below cannot be written as
        /// field initializers.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
        static ValidatableControlContainer()
        {
            ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(ValidatableControlContainer));

            // Makes WPF look up the default style keyed by this type, not the one for
            // ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ValidatableControlContainer), new FrameworkPropertyMetadata(typeof(ValidatableControlContainer)));

            // The container itself takes no focus, so focus goes to the nested control.
            FocusableProperty.OverrideMetadata(typeof(ValidatableControlContainer), new FrameworkPropertyMetadata(false));
        }



        /// <summary>
        /// Gets or sets the error message used when there are any validation errors in the nested control.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return (string)this.GetValue(ErrorMessageProperty);
            }
            set
            {
                this.SetValue(ErrorMessageProperty, value);
            }
        }
    }
}
