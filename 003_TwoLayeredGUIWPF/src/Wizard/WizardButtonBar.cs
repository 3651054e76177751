/*
 * A WPF control that fills four ContentControl template parts with buttons for previous, next,
 * finish and cancel. Each button is built by WPFFactory.CreateControl from a ButtonDef and the
 * current BasicSettings, and its Command is then bound to the matching command property on this
 * bar. Buttons are rebuilt when the template is applied and whenever one of the four ButtonDef
 * properties changes. Each change rebuilds only its own button. If there is no template yet, or
 * the named part is absent, the update does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF.Wizard
{
	/// <summary>
	/// These names are what the update methods look up with Template.FindName; a template that
	/// lacks one of them simply shows no button for it.
	/// </summary>
	[TemplatePart(Name = "PART_Finish", Type = typeof(ContentControl))]
	[TemplatePart(Name = "PART_Cancel", Type = typeof(ContentControl))]
	[TemplatePart(Name = "PART_Previous", Type = typeof(ContentControl))]
	[TemplatePart(Name = "PART_Next", Type = typeof(ContentControl))]
	public sealed class WizardButtonBar : Control
	{
		#region Public Static Readonly Fields

		public static readonly DependencyProperty BasicSettingsProperty;
		public static readonly DependencyProperty PreviousButtonProperty;
		public static readonly DependencyProperty NextButtonProperty;
		public static readonly DependencyProperty FinishButtonProperty;
		public static readonly DependencyProperty CancelButtonProperty;
		public static readonly DependencyProperty PreviousCommandProperty;
		public static readonly DependencyProperty NextCommandProperty;
		public static readonly DependencyProperty CancelCommandProperty;
		public static readonly DependencyProperty FinishCommandProperty;

		#endregion
		#region Static Constructor

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
		static WizardButtonBar()
		{
			#region BasicSettingsProperty -> BasicSettings

			// The validation callback rejects null, so assigning null throws instead of storing
			// it; until set, the value is WPFUtilities.DefaultBasicSettings. There is no change
			// callback, so a new value is only used by buttons created afterwards.
			BasicSettingsProperty =
				DependencyProperty.Register("BasicSettings", typeof(BasicSettings), typeof(WizardButtonBar)
				, new PropertyMetadata(WPFUtilities.DefaultBasicSettings)
				, delegate(object value)
				{
					return value != null;
				});

			#endregion
			#region PreviousButtonProperty -> PreviousButton

			// The change callback rebuilds only the previous button; null is rejected by
			// validation, so CreateControl is never handed a null ButtonDef through this property.
			PreviousButtonProperty =
				DependencyProperty.Register("PreviousButton", typeof(ButtonDef), typeof(WizardButtonBar)
				, new PropertyMetadata(ButtonDef.PreviousButton,
					delegate(DependencyObject s, DependencyPropertyChangedEventArgs e)
					{
						((WizardButtonBar)s).PreviousButtonChanged();
					})
				, delegate(object value)
				{
					return value != null;
				});

			#endregion
			#region NextButtonProperty -> NextButton

			// Same pattern as PreviousButton; a change rebuilds only the next button.
			NextButtonProperty =
				DependencyProperty.Register("NextButton", typeof(ButtonDef), typeof(WizardButtonBar)
				, new PropertyMetadata(ButtonDef.NextButton,
					delegate(DependencyObject s, DependencyPropertyChangedEventArgs e)
					{
						((WizardButtonBar)s).NextButtonChanged();
					})
				, delegate(object value)
				{
					return value != null;
				});

			#endregion
			#region FinishButtonProperty -> FinishButton

			// Same pattern as PreviousButton; a change rebuilds only the finish button.
			FinishButtonProperty =
				DependencyProperty.Register("FinishButton", typeof(ButtonDef), typeof(WizardButtonBar)
				, new PropertyMetadata(ButtonDef.FinishButton,
					delegate(DependencyObject s, DependencyPropertyChangedEventArgs e)
					{
						((WizardButtonBar)s).FinishButtonChanged();
					})
				, delegate(object value)
				{
					return value != null;
				});

			#endregion
			#region CancelButtonProperty -> CancelButton

			// Same pattern as PreviousButton; a change rebuilds only the cancel button.
			CancelButtonProperty =
				DependencyProperty.Register("CancelButton", typeof(ButtonDef), typeof(WizardButtonBar)
				, new PropertyMetadata(ButtonDef.CancelButton,
					delegate(DependencyObject s, DependencyPropertyChangedEventArgs e)
					{
						((WizardButtonBar)s).CancelButtonChanged();
					})
				, delegate(object value)
				{
					return value != null;
				});

			#endregion
			#region PreviousCommandProperty -> PreviousCommand

			// The four command properties have no callbacks; buttons receive them through the
			// bindings made in the update methods, so no rebuild is needed when a command changes.
			PreviousCommandProperty =
				DependencyProperty.Register("PreviousCommand", typeof(ICommand), typeof(WizardButtonBar));

			#endregion
			#region NextCommandProperty -> NextCommand

			NextCommandProperty =
				DependencyProperty.Register("NextCommand", typeof(ICommand), typeof(WizardButtonBar));

			#endregion
			#region CancelCommandProperty -> CancelCommand

			CancelCommandProperty =
				DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(WizardButtonBar));

			#endregion
			#region FinishCommandProperty -> FinishCommand

			FinishCommandProperty =
				DependencyProperty.Register("FinishCommand", typeof(ICommand), typeof(WizardButtonBar));

			#endregion
			// Makes style lookup use this type as the key, so the default style supplies the
			// template that holds the PART_ elements.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardButtonBar), new FrameworkPropertyMetadata(typeof(WizardButtonBar)));
			// The bar itself takes no focus, so keyboard focus lands on the buttons placed inside
			// it.
			FocusableProperty.OverrideMetadata(typeof(WizardButtonBar), new FrameworkPropertyMetadata(false));
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Fills all four parts once the template exists. ButtonDef changes made before this point
		/// did nothing, because the update methods exit while Template is null, so this call
		/// catches them up.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			UpdatePreviousButton();
			UpdateNextButton();
			UpdateFinishButton();
			UpdateCancelButton();
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Builds a new button on every call and replaces the part's content. For example, setting
		/// PreviousButton twice after the template is applied creates two buttons, and only the
		/// second stays visible.
		/// </summary>
		private void UpdatePreviousButton()
		{
			// Template can still be null when a property change callback fires before a style is
			// applied.
			if (Template != null)
			{
				// FindName is given this control as the templated parent, so it searches the
				// applied template instance; the as-cast yields null if the part is not a
				// ContentControl.
				var part = Template.FindName("PART_Previous", this) as ContentControl;

				if (part != null)
				{
					var button = WPFFactory.CreateControl(PreviousButton, BasicSettings);

					// Binds the new button's Command to this bar's PreviousCommand, so later
					// command changes flow through without rebuilding the button.
					WPFUtilities.CreateBinding(button, ButtonBase.CommandProperty, this, PreviousCommandProperty);
					part.Content = button;
				}
			}
		}

		/// <summary>
		/// Same steps as UpdatePreviousButton, using PART_Next, NextButton and NextCommand.
		/// </summary>
		private void UpdateNextButton()
		{
			if (Template != null)
			{
				var part = Template.FindName("PART_Next", this) as ContentControl;

				if (part != null)
				{
					var button = WPFFactory.CreateControl(NextButton, BasicSettings);

					WPFUtilities.CreateBinding(button, ButtonBase.CommandProperty, this, NextCommandProperty);
					part.Content = button;
				}
			}
		}

		/// <summary>
		/// Same steps as UpdatePreviousButton, using PART_Finish, FinishButton and FinishCommand.
		/// </summary>
		private void UpdateFinishButton()
		{
			if (Template != null)
			{
				var part = Template.FindName("PART_Finish", this) as ContentControl;

				if (part != null)
				{
					var button = WPFFactory.CreateControl(FinishButton, BasicSettings);

					WPFUtilities.CreateBinding(button, ButtonBase.CommandProperty, this, FinishCommandProperty);
					part.Content = button;
				}
			}
		}

		/// <summary>
		/// Same steps as UpdatePreviousButton, using PART_Cancel, CancelButton and CancelCommand.
		/// </summary>
		private void UpdateCancelButton()
		{
			if (Template != null)
			{
				var part = Template.FindName("PART_Cancel", this) as ContentControl;

				if (part != null)
				{
					var button = WPFFactory.CreateControl(CancelButton, BasicSettings);

					WPFUtilities.CreateBinding(button, ButtonBase.CommandProperty, this, CancelCommandProperty);
					part.Content = button;
				}
			}
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Read each time a button is created, so it must be set before the ButtonDef properties or
		/// the template for it to affect those buttons.
		/// </summary>
		public BasicSettings BasicSettings
		{
			get { return (BasicSettings)GetValue(BasicSettingsProperty); }
			set { SetValue(BasicSettingsProperty, value); }
		}
		private void PreviousButtonChanged()
		{
			UpdatePreviousButton();
		}
		public ButtonDef PreviousButton
		{
			get { return (ButtonDef)GetValue(PreviousButtonProperty); }
			set { SetValue(PreviousButtonProperty, value); }
		}
		private void NextButtonChanged()
		{
			UpdateNextButton();
		}
		public ButtonDef NextButton
		{
			get { return (ButtonDef)GetValue(NextButtonProperty); }
			set { SetValue(NextButtonProperty, value); }
		}
		private void FinishButtonChanged()
		{
			UpdateFinishButton();
		}
		public ButtonDef FinishButton
		{
			get { return (ButtonDef)GetValue(FinishButtonProperty); }
			set { SetValue(FinishButtonProperty, value); }
		}
		private void CancelButtonChanged()
		{
			UpdateCancelButton();
		}
		public ButtonDef CancelButton
		{
			get { return (ButtonDef)GetValue(CancelButtonProperty); }
			set { SetValue(CancelButtonProperty, value); }
		}
		public ICommand PreviousCommand
		{
			get { return (ICommand)GetValue(PreviousCommandProperty); }
			set { SetValue(PreviousCommandProperty, value); }
		}
		public ICommand NextCommand
		{
			get { return (ICommand)GetValue(NextCommandProperty); }
			set { SetValue(NextCommandProperty, value); }
		}
		public ICommand CancelCommand
		{
			get { return (ICommand)GetValue(CancelCommandProperty); }
			set { SetValue(CancelCommandProperty, value); }
		}
		public ICommand FinishCommand
		{
			get { return (ICommand)GetValue(FinishCommandProperty); }
			set { SetValue(FinishCommandProperty, value); }
		}

		#endregion
	}
}
