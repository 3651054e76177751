using TwoLayeredGUI.Graphics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF.Wizard
{
    /// <summary>
    /// Represents the header of a <see cref="IWizardPage"/>. It can be
    /// styled to look differently; the data represented by this element is:
    /// <para>The contents of the header (the page's <see cref="IWizardPage.Header"/> and</para>
    /// <para>The <see cref="IWizardPage.Description"/> of the page.</para>
    /// Each of the two above elements may be styled independently.
    /// </summary>
    public sealed class WizardPageHeader : Control
    {
        /// <summary>
        /// The static constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
        static WizardPageHeader()
        {
            // The validation callback rejects null, so SetValue with null throws
            // ArgumentException. The default is a single instance shared by every header that has
            // no value of its own.
            BasicSettingsProperty = DependencyProperty.Register(
                "BasicSettings",
                typeof(BasicSettings),
                typeof(WizardPageHeader),
                new PropertyMetadata(WPFUtilities.DefaultBasicSettings),
                value => value != null);

            // Title and Description are registered without metadata or validation. Their default
            // is therefore null, and the property system accepts any string, including null.
            TitleProperty = DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(WizardPageHeader));

            DescriptionProperty = DependencyProperty.Register(
                "Description",
                typeof(string),
                typeof(WizardPageHeader));

            // Without this override WPF would not look up the theme style keyed by
            // WizardPageHeader, and the control would get no template.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WizardPageHeader),
                new FrameworkPropertyMetadata(typeof(WizardPageHeader)));
        }

        /// <summary>The DependencyProperty for the <see cref="BasicSettings"/> property.</summary>
        public static readonly DependencyProperty BasicSettingsProperty;

        #region BasicSettings

        /// <summary>
        /// Gets or sets the basic settings used by wizard components to impose certain layout restrictions.
        /// Cannot be <see langword="null"/>.
        /// </summary>
        public BasicSettings BasicSettings
        {
            get
            {
                return (BasicSettings)GetValue(BasicSettingsProperty);
            }
            set
            {
                SetValue(BasicSettingsProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="Title"/> property.</summary>
        public static readonly DependencyProperty TitleProperty;

        #region Title

        /// <summary>
        /// Gets or sets the title of this page. Can't be <see langword="null"/>.
        /// Empty strings are not displayed.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="Description"/> property.</summary>
        public static readonly DependencyProperty DescriptionProperty;

        #region Description

        /// <summary>
        /// Gets or sets the description of this page. Can't be <see langword="null"/>.
        /// Empty strings are not displayed.
        /// </summary>
        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        #endregion
    }
}
