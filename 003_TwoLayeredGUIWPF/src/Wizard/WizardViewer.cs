using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
    /// <summary>
    /// Represents a part of an user interface used for displaying wizard pages.
    /// </summary>
    [TemplatePart(Name = "PART_PageHeader", Type = typeof(WizardPageHeader))]
    [TemplatePart(Name = "PART_PageParent", Type = typeof(UIElement))]
    [TemplatePart(Name = "PART_ButtonBar", Type = typeof(WizardButtonBar))]
    public sealed class WizardViewer : Control
    {
        /// <summary>
        /// The static constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
        static WizardViewer()
        {
            // As on the header, null fails validation and SetValue throws ArgumentException. The
            // default instance is shared by every viewer that has no local value.
            BasicSettingsProperty = DependencyProperty.Register(
                "BasicSettings",
                typeof(BasicSettings),
                typeof(WizardViewer),
                new PropertyMetadata(WPFUtilities.DefaultBasicSettings),
                value => value != null);

            // WizardDisplay sets this from the runner on every page change, so bindings can react
            // to the current page.
            CurrentPageProperty = DependencyProperty.Register(
                "CurrentPage",
                typeof(IWizardPage),
                typeof(WizardViewer));

            // This is null while no page is shown, for example between LeavingPage and the next
            // PageChanged.
            CurrentPageElementProperty = DependencyProperty.Register(
                "CurrentPageElement",
                typeof(UIElement),
                typeof(WizardViewer));

            // WizardDisplay feeds this through a binding to its own SideBar property.
            SideBarProperty = DependencyProperty.Register(
                "SideBar",
                typeof(UIElement),
                typeof(WizardViewer));

            // Each button definition defaults to a static ButtonDef shared by all viewers. Null
            // fails validation, so setting null throws ArgumentException instead of being stored.
            PreviousButtonProperty = DependencyProperty.Register(
                "PreviousButton",
                typeof(ButtonDef),
                typeof(WizardViewer),
                new PropertyMetadata(ButtonDef.PreviousButton),
                value => value != null);

            NextButtonProperty = DependencyProperty.Register(
                "NextButton",
                typeof(ButtonDef),
                typeof(WizardViewer),
                new PropertyMetadata(ButtonDef.NextButton),
                value => value != null);

            FinishButtonProperty = DependencyProperty.Register(
                "FinishButton",
                typeof(ButtonDef),
                typeof(WizardViewer),
                new PropertyMetadata(ButtonDef.FinishButton),
                value => value != null);

            CancelButtonProperty = DependencyProperty.Register(
                "CancelButton",
                typeof(ButtonDef),
                typeof(WizardViewer),
                new PropertyMetadata(ButtonDef.CancelButton),
                value => value != null);

            // The commands have no default. WizardDisplay assigns its four commands in its
            // constructor.
            PreviousCommandProperty = DependencyProperty.Register(
                "PreviousCommand",
                typeof(ICommand),
                typeof(WizardViewer));

            NextCommandProperty = DependencyProperty.Register(
                "NextCommand",
                typeof(ICommand),
                typeof(WizardViewer));

            CancelCommandProperty = DependencyProperty.Register(
                "CancelCommand",
                typeof(ICommand),
                typeof(WizardViewer));

            FinishCommandProperty = DependencyProperty.Register(
                "FinishCommand",
                typeof(ICommand),
                typeof(WizardViewer));

            // The theme style found through this key supplies the template that contains
            // PART_PageParent. Without it, Template stays null and RetrievePageParent throws.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WizardViewer),
                new FrameworkPropertyMetadata(typeof(WizardViewer)));

            // Like the display, the viewer never takes keyboard focus itself.
            FocusableProperty.OverrideMetadata(
                typeof(WizardViewer),
                new FrameworkPropertyMetadata(false));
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

        /// <summary>The DependencyProperty for the <see cref="CurrentPage"/> property.</summary>
        public static readonly DependencyProperty CurrentPageProperty;

        #region CurrentPage

        /// <summary>
        /// Gets or sets the currently displayed wizard page for the purposes of data binding.
        /// </summary>
        public IWizardPage CurrentPage
        {
            get
            {
                return (IWizardPage)GetValue(CurrentPageProperty);
            }
            set
            {
                SetValue(CurrentPageProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="CurrentPageElement"/> property.</summary>
        public static readonly DependencyProperty CurrentPageElementProperty;

        #region CurrentPageElement

        /// <summary>
        /// Gets or sets the element representing the current page, or <see langword="null"/>.
        /// </summary>
        public UIElement CurrentPageElement
        {
            get
            {
                return (UIElement)GetValue(CurrentPageElementProperty);
            }
            set
            {
                SetValue(CurrentPageElementProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="SideBar"/> property.</summary>
        public static readonly DependencyProperty SideBarProperty;

        #region SideBar

        /// <summary>
        /// Gets or sets the element contained in the wizard sidebar.
        /// </summary>
        public UIElement SideBar
        {
            get { return (UIElement)GetValue(SideBarProperty); }
            set { SetValue(SideBarProperty, value); }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="PreviousButton"/> property.</summary>
        public static readonly DependencyProperty PreviousButtonProperty;

        #region PreviousButton

        /// <summary>
        /// Gets or sets a button for returning to the previous page. This also
        /// specifies the label associated with the button. As a data binding target
        /// for <see cref="ButtonDef.ContentProperty"/>, null values are treated as commands to hide
        /// the button. As a data binding target for <see cref="ButtonDef.IsEnabledProperty"/>,
        /// null values are treated as false in order to avoid breaking the user experience.
        /// </summary>
        public ButtonDef PreviousButton
        {
            get
            {
                return (ButtonDef)GetValue(PreviousButtonProperty);
            }
            set
            {
                SetValue(PreviousButtonProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="NextButton"/> property.</summary>
        public static readonly DependencyProperty NextButtonProperty;

        #region NextButton

        /// <summary>
        /// Gets or sets a button for advancing to the next page. This also
        /// specifies the label associated with the button. As a data binding target
        /// for <see cref="ButtonDef.ContentProperty"/>, null values are treated as commands to hide
        /// the button. As a data binding target for <see cref="ButtonDef.IsEnabledProperty"/>,
        /// null values are treated as false in order to avoid breaking the user experience.
        /// </summary>
        public ButtonDef NextButton
        {
            get
            {
                return (ButtonDef)GetValue(NextButtonProperty);
            }
            set
            {
                SetValue(NextButtonProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="FinishButton"/> property.</summary>
        public static readonly DependencyProperty FinishButtonProperty;

        #region FinishButton

        /// <summary>
        /// Gets or sets a button for causing the wizard to succeed. This also
        /// specifies the label associated with the button. As a data binding target
        /// for <see cref="ButtonDef.ContentProperty"/>, null values are treated as commands to hide
        /// the button. As a data binding target for <see cref="ButtonDef.IsEnabledProperty"/>,
        /// null values are treated as false in order to avoid breaking the user experience.
        /// </summary>
        public ButtonDef FinishButton
        {
            get
            {
                return (ButtonDef)GetValue(FinishButtonProperty);
            }
            set
            {
                SetValue(FinishButtonProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="CancelButton"/> property.</summary>
        public static readonly DependencyProperty CancelButtonProperty;

        #region CancelButton

        /// <summary>
        /// Gets or sets a button for causing the wizard to fail. This also
        /// specifies the label associated with the button. As a data binding target
        /// for <see cref="ButtonDef.ContentProperty"/>, null values are treated as commands to hide
        /// the button. As a data binding target for <see cref="ButtonDef.IsEnabledProperty"/>,
        /// null values are treated as false in order to avoid breaking the user experience.
        /// </summary>
        public ButtonDef CancelButton
        {
            get
            {
                return (ButtonDef)GetValue(CancelButtonProperty);
            }
            set
            {
                SetValue(CancelButtonProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="PreviousCommand"/> property.</summary>
        public static readonly DependencyProperty PreviousCommandProperty;

        #region PreviousCommand

        /// <summary>
        /// Gets or sets a command performed when the <see cref="PreviousButton" /> is clicked.
        /// </summary>
        public ICommand PreviousCommand
        {
            get
            {
                return (ICommand)GetValue(PreviousCommandProperty);
            }
            set
            {
                SetValue(PreviousCommandProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="NextCommand"/> property.</summary>
        public static readonly DependencyProperty NextCommandProperty;

        #region NextCommand

        /// <summary>
        /// Gets or sets a command performed when the <see cref="NextButton" /> is clicked.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                return (ICommand)GetValue(NextCommandProperty);
            }
            set
            {
                SetValue(NextCommandProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="CancelCommand"/> property.</summary>
        public static readonly DependencyProperty CancelCommandProperty;

        #region CancelCommand

        /// <summary>
        /// Gets or sets a command performed when the <see cref="CancelButton" /> is clicked.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return (ICommand)GetValue(CancelCommandProperty);
            }
            set
            {
                SetValue(CancelCommandProperty, value);
            }
        }

        #endregion

        /// <summary>The DependencyProperty for the <see cref="FinishCommand"/> property.</summary>
        public static readonly DependencyProperty FinishCommandProperty;

        #region FinishCommand

        /// <summary>
        /// Gets or sets a command performed when the <see cref="FinishButton" /> is clicked.
        /// </summary>
        public ICommand FinishCommand
        {
            get
            {
                return (ICommand)GetValue(FinishCommandProperty);
            }
            set
            {
                SetValue(FinishCommandProperty, value);
            }
        }

        #endregion

        #region Interface Methods

        #region PageParent Retrieval

        /// <summary>
        /// Retrieves the page parent, i.e. the visual parent of the <see cref="IWizardPageGui{TUIElement}"/>
        /// created from the specified page.
        /// </summary>
        /// <param name="page">The page that has been created.</param>
        /// <returns>The parent of the page.</returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="page"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The page parent could not be initialized.
        /// </exception>
        public UIElement RetrievePageParent(IWizardPage page)
        {
            // The page is only checked for null; the same host element is returned for every page.
            if (page == null) { throw new ArgumentNullException("page"); }

            UIElement pageHost = null;

            // Template is null until a style provides one, and FindName finds parts only after the
            // template has been applied to this control.
            if (Template != null)
            {
                // A PART_PageParent that is not a UIElement is treated as missing.
                pageHost = Template.FindName("PART_PageParent", this) as UIElement;
            }

            if (pageHost != null)
            {
                return pageHost;
            }

            // This is reached when there is no template, when the template has not been applied
            // yet, or when it has no usable PART_PageParent.
            throw new InvalidOperationException("The page parent element could not be retrieved.");
        }

        #endregion

        #endregion
    }
}
