/*
 * Shows a wizard in a modal WPF window. LaunchWizard builds a Window and places a new
 * WizardDisplay in it, set up with the configured buttons, side bar and size. The wizard is
 * started only after the window's content has rendered. Local flags captured by the event handlers
 * decide whether the dialog result is true, stop the window from closing while the display cannot
 * be cleared, and skip a second clear or Close once the dialog is already leaving. Title, SideBar,
 * BasicSettings and the button definitions are stored, and are also pushed to the current window
 * or display when one exists.
 */
using System;
using System.Linq;
using System.Windows;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
	public sealed class WizardDialog<TSettings>
		: IWizardDialog<TSettings, UIElement>
		, IWizardDisplay<TSettings, UIElement>
		, IWizardDisplayButtons
		where TSettings : class
	{
		#region Private Fields

		/// <summary>
		/// Set only while LaunchWizard is inside ShowDialog; the finally block resets it to null.
		/// </summary>
		private Window currentDialog;
		private WizardDisplay<TSettings> display;
		/// <summary>
		/// Copy of display.CanClearWizard, updated by the relay handler each time the display
		/// raises CanClearWizardChanged.
		/// </summary>
		private bool canClearWizard;
		private string title;
		private BasicSettings basicSettings;
		private UIElement sideBar;
		private ButtonDef backButtonDef;
		private ButtonDef nextButtonDef;
		private ButtonDef cancelButtonDef;
		private ButtonDef finishButtonDef;

		#endregion
		#region IWizardDisplay

		/// <summary>
		/// The interface version has no result, so the bool from the public overload is discarded.
		/// </summary>
		void IWizardDisplay<TSettings, UIElement>.LaunchWizard
			(IRunnableWizard<TSettings> wizard
			, TSettings settings
			, WizardGuiFactoryDirectory<UIElement> factoryDirectory)
		{
			LaunchWizard(wizard, settings, factoryDirectory);
		}
		public bool LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings)
		{
			// A null wizard passes a null factory directory; the three-argument overload then
			// returns false without showing anything.
			return LaunchWizard(wizard, settings, wizard == null ? null : WPFWizardUtilities.FactoryDirectory);
		}
		public bool LaunchWizard
			(IRunnableWizard<TSettings> wizard
			, TSettings settings
			, WizardGuiFactoryDirectory<UIElement> factoryDirectory)
		{
			// Settings are required only when there is a wizard to run; a null wizard with null
			// settings just returns false.
			if (wizard != null && settings == null)
				throw new ArgumentNullException("settings");

			ClearWizard();

			if (wizard != null)
			{
				currentDialog =
					new Window
					{
						WindowStyle = WindowStyle.ThreeDBorderWindow,
						ResizeMode = ResizeMode.NoResize,
						SizeToContent = SizeToContent.WidthAndHeight,
						WindowStartupLocation = WindowStartupLocation.CenterScreen,
						Title = title ?? ""
					};

				try
				{
					#region Create Display

					CreateDisplay();

					#endregion
					currentDialog.Content = display;
					// Both flags are captured by the handlers below and shared among them for this
					// one dialog.
					bool leavingDialog = false;
					bool dialogResult = false;

					#region Wizard Completed / Canceled

					// Completion is the only path that sets the result to true; because
					// leavingDialog is already true, the Closing handler skips ClearWizard.
					display.WizardCompleted += delegate(object sender, EventArgs e)
					{
						dialogResult = true;
						leavingDialog = true;

						currentDialog.Close();
					};
					// If WizardCanceled is raised while the Closing handler is already clearing,
					// leavingDialog is true and Close is not called again.
					display.WizardCanceled += delegate(object sender, EventArgs e)
					{
						dialogResult = false;

						if (!leavingDialog)
						{
							leavingDialog = true;
							currentDialog.Close();
						}
					};

					#endregion
					#region Content Rendered

					// Starting the wizard here means its first page is shown in a window that is
					// already displayed.
					currentDialog.ContentRendered +=
						delegate(object sender, EventArgs e)
						{
							display.LaunchWizard(wizard, settings, factoryDirectory);
						};

					#endregion
					#region Can Clear Wizard Changed

					display.CanClearWizardChanged +=
						delegate(object sender, EventArgs e)
						{
							canClearWizard = display.CanClearWizard;

							if (CanClearWizardChanged != null)
								CanClearWizardChanged(this, new EventArgs());
						};

					#endregion
					#region Closing

					// Three cases: if the display cannot be cleared, the close is refused. If the
					// close was not started by completion or cancellation, ClearWizard is tried,
					// and when it fails leavingDialog is reset so a later close tries again.
					// Otherwise the close simply proceeds.
					currentDialog.Closing +=
						delegate(object sender, System.ComponentModel.CancelEventArgs e)
						{
							if (!display.CanClearWizard)
								e.Cancel = true;
							else if (!leavingDialog)
							{
								leavingDialog = true;
								e.Cancel = !display.ClearWizard();

								if (e.Cancel)
									leavingDialog = false;
							}
							// DialogResult is assigned only when the close goes ahead, carrying
							// true only after WizardCompleted.
							if (!e.Cancel)
								currentDialog.DialogResult = dialogResult;
						};

					#endregion

					// Blocks until the window closes; a null result is reported as false.
					bool? result = currentDialog.ShowDialog();

					if (result.HasValue)
						return result.Value;

					return false;
				}
				finally
				{
					currentDialog = null;
				}
			}
			else
				return false;
		}
		/// <summary>
		/// Null button definitions fall back to the ButtonDef defaults; BasicSettings is applied
		/// after the display exists so its size can be set.
		/// </summary>
		private void CreateDisplay()
		{
			display =
				new WizardDisplay<TSettings>
				{
					BackButton = backButtonDef ?? ButtonDef.PreviousButton,
					NextButton = nextButtonDef ?? ButtonDef.NextButton,
					CancelButton = cancelButtonDef ?? ButtonDef.CancelButton,
					FinishButton = finishButtonDef ?? ButtonDef.FinishButton,
					SideBar = sideBar
				};
			ApplyBasicSettings();
		}
		/// <summary>
		/// Returns true when no dialog is showing. If the display refuses to clear, it returns
		/// false and leaves the window open.
		/// </summary>
		public bool ClearWizard()
		{
			if (currentDialog != null)
			{
				if (!display.ClearWizard())
					return false;

				currentDialog.Close();
				currentDialog = null;
				display = null;
			}
			return true;
		}
		public bool CanClearWizard
		{
			get { return canClearWizard; }
		}
		public event EventHandler CanClearWizardChanged;
		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				if (title != value)
				{
					title = value;

					if (currentDialog != null)
						currentDialog.Title = title ?? "";
				}
			}
		}
		public BasicSettings BasicSettings
		{
			get
			{
				return basicSettings;
			}
			set
			{
				if (basicSettings != value)
				{
					basicSettings = value;

					ApplyBasicSettings();
				}
			}
		}
		/// <summary>
		/// Each dimension is the larger of the settings' minimum and a third of the primary screen.
		/// Example: a 1920-pixel-wide screen gives 640, so a minimum of 500 yields a width of 640.
		/// Null settings fall back to WPFUtilities.DefaultBasicSettings.
		/// </summary>
		private void ApplyBasicSettings()
		{
			BasicSettings bs = basicSettings ?? WPFUtilities.DefaultBasicSettings;
			if (display != null)
			{
				display.Width = Math.Max(bs.AdjustedRestrictedMinDialogBoxWidth, SystemParameters.PrimaryScreenWidth / 3);
				display.Height = Math.Max(bs.AdjustedRestrictedMinDialogBoxHeight, SystemParameters.PrimaryScreenHeight / 3);
				display.BasicSettings = bs;
			}
		}
		public UIElement SideBar
		{
			get
			{
				return sideBar;
			}
			set
			{
				if (sideBar != value)
				{
					sideBar = value;

					if (display != null)
						display.SideBar = sideBar;
				}
			}
		}
		public ButtonDef BackButton
		{
			get
			{
				return backButtonDef;
			}
			set
			{
				backButtonDef = value;

				if (display != null)
					display.BackButton = value;
			}
		}
		public ButtonDef NextButton
		{
			get
			{
				return nextButtonDef;
			}
			set
			{
				nextButtonDef = value;

				if (display != null)
					display.NextButton = value;
			}
		}
		public ButtonDef CancelButton
		{
			get
			{
				return cancelButtonDef;
			}
			set
			{
				cancelButtonDef = value;

				if (display != null)
					display.CancelButton = value;
			}
		}
		public ButtonDef FinishButton
		{
			get
			{
				return finishButtonDef;
			}
			set
			{
				finishButtonDef = value;

				if (display != null)
					display.FinishButton = value;
			}
		}

		#endregion
	}
}
