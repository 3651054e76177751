using System;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.WPF;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF.ProgressDialogUtilities
{
    /// <summary>
    /// Provides the contents for the progress dialogs defined in this assembly.
    /// </summary>
    public sealed class ProgressDialogContents : Control
    {

        /// <summary>
        /// Identifies the <see cref="BasicSettings" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BasicSettingsProperty =
            DependencyProperty.Register("BasicSettings", typeof(BasicSettings), typeof(ProgressDialogContents),
            new PropertyMetadata(WPFUtilities.DefaultBasicSettings), value => value != null);

        /// <summary>
        /// Identifies the <see cref="Message" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(ProgressDialogContents));

        /// <summary>
        /// Identifies the <see cref="Minimum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(int), typeof(ProgressDialogContents), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the <see cref="Maximum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(int), typeof(ProgressDialogContents), new PropertyMetadata(100));

        /// <summary>
        /// Identifies the <see cref="Progress" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Progress", typeof(int), typeof(ProgressDialogContents), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the <see cref="ShowProgressText" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowProgressTextProperty =
            DependencyProperty.Register("ShowProgressText", typeof(bool), typeof(ProgressDialogContents));

        /// <summary>
        /// Identifies the <see cref="ProgressFormattingFunc" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressFormattingFuncProperty =
            DependencyProperty.Register("ProgressFormattingFunc", typeof(Func<int, int, int, string>), typeof(ProgressDialogContents));

        /// <summary>
        /// Identifies the <see cref="Details" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DetailsProperty =
            DependencyProperty.Register("Details", typeof(string), typeof(ProgressDialogContents));

        /// <summary>
        /// Identifies the <see cref="ShowDetails" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDetailsProperty =
            DependencyProperty.Register("ShowDetails", typeof(bool), typeof(ProgressDialogContents));

        /// <summary>
        /// Creates the static type constructor of this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "The metadata cannot be overridden in a field initializer.")]
        static ProgressDialogContents()
        {
            // Points the default style lookup at this type, so the control's appearance comes from
            // a theme style keyed by ProgressDialogContents.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressDialogContents),
                new FrameworkPropertyMetadata(typeof(ProgressDialogContents)));
            // The contents cannot take keyboard focus, so focus goes to the dialog's buttons
            // instead.
            Control.FocusableProperty.OverrideMetadata(typeof(ProgressDialogContents), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// Gets or sets basic default settings for user interface elements.
        /// </summary>
        /// <seealso cref="BasicSettingsProperty" />
        /// <exception cref="System.ArgumentException">An attempt was made to set <see cref="BasicSettings" /> to <see langword="null" />.</exception>
        public BasicSettings BasicSettings
        {
            get { return (BasicSettings)GetValue(BasicSettingsProperty); }
            set { SetValue(BasicSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the status message to be displayed.
        /// </summary>
        /// <seealso cref="MessageProperty" />
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum value for the progress bar.
        /// </summary>
        /// <seealso cref="MinimumProperty" />
        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum value for the progress bar.
        /// </summary>
        /// <seealso cref="MaximumProperty" />
        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current value for the progress bar.
        /// </summary>
        /// <seealso cref="ValueProperty" />
        public int Progress
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the textual representation of the progress bar value is to be shown.
        /// </summary>
        /// <seealso cref="ShowProgressTextProperty" />
        public bool ShowProgressText
        {
            get { return (bool)GetValue(ShowProgressTextProperty); }
            set { SetValue(ShowProgressTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets theA function that formats the progress value for the progress bar.
        /// </summary>
        /// <remarks>
        /// The first parameter is the minimum value, the second is the maximum value and the third the actual value.
        /// </remarks>
        /// <seealso cref="ProgressFormattingFuncProperty" />
        public Func<int, int, int, string> ProgressFormattingFunc
        {
            get { return (Func<int, int, int, string>)GetValue(ProgressFormattingFuncProperty); }
            set { SetValue(ProgressFormattingFuncProperty, value); }
        }


        /// <summary>
        /// Gets or sets the textual detail representation of the current state of the operation on that progress is shown.
        /// </summary>
        /// <seealso cref="DetailsProperty" />
        public string Details
        {
            get { return (string)GetValue(DetailsProperty); }
            set { SetValue(DetailsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="Details" /> area is initially shown.
        /// </summary>
        /// <seealso cref="ShowDetailsProperty" />
        public bool ShowDetails
        {
            get { return (bool)GetValue(ShowDetailsProperty); }
            set { SetValue(ShowDetailsProperty, value); }
        }
    }
}
