/*
 * Launches a wizard by creating a new WizardDialog for each call. It applies the caller's dialog
 * settings and this provider's side bar to the dialog, then returns the dialog's result.
 */
using System;
using System.Windows;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
	public class WizardDialogProvider
		: IWizardDialogProvider
	{
		#region Private Fields

		private UIElement sideBar;

		#endregion
		#region IWizardDialogProvider

		public bool LaunchWizard<TSettings>
			(WizardDialogSettings dialogSettings
			, IRunnableWizard<TSettings> wizard
			, TSettings settings)
			where TSettings : class
		{
			if (dialogSettings == null)
				throw new ArgumentNullException("dialogSettings");

			WizardDialog<TSettings> d = new WizardDialog<TSettings>();

			dialogSettings.Apply<TSettings, UIElement>(d);
			// Set after Apply, so this provider's side bar replaces any side bar the dialog
			// settings may have set.
			d.SideBar = sideBar;

			return d.LaunchWizard(wizard, settings);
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
				}
			}
		}

		#endregion
	}
}
