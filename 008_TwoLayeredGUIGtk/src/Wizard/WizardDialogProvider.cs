namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;

	using TwoLayeredGUI.Gtk.Graphics;
	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// Standard implementation of <see cref="IWizardDialogProvider"/>.
	/// </summary>
	public class WizardDialogProvider: IWizardDialogProvider
	{
		/// <summary>
		/// Stores the background painter for the sidebar.
		/// </summary>
		private IBackgroundPainter<IWizardPage> sideBarBackground;

		/// <summary>
		/// Stores the background painter for the header.
		/// </summary>
		private IBackgroundPainter<IWizardPage> headerBackground;
		
		/// <summary>
		/// Launches the wizard defined by the specified wizard using the specified dialog settings.
		/// </summary>
		/// <param name="dialogSettings">The dialog settings.</param>
		/// <param name="wizard">The wizard to launch. If this is <c>null</c>, the method returns <c>false</c>.</param>
		/// <param name="settings">The object that the wizard should be modifying. This cannot be <c>null</c> when
		/// <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <returns><c>true</c> if the wizard runs and completes normally, <c>false</c> if it is canceled.</returns>
		/// <remarks>Wrappers are responsible for creating the default values of all dialog settings if
		/// <paramref name="wizard"/> is not <c>null</c>.</remarks>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="wizard"/> is not
		/// <c>null</c> but <paramref name="dialogSettings"/> or <paramref name="settings"/> are <c>null</c>.</exception>
		public bool LaunchWizard<TSettings>(WizardDialogSettings dialogSettings, IRunnableWizard<TSettings> wizard, TSettings settings)
			where TSettings: class
		{
			if (dialogSettings == null)
				{ throw new ArgumentNullException("dialogSettings"); }

			using (WizardDialog<TSettings> dialog = new WizardDialog<TSettings>())
			{
				// The dialog settings are applied first, and the backgrounds held by the provider
				// then overwrite any backgrounds the settings may have set.
				dialogSettings.Apply(dialog);
				dialog.HeaderBackground = headerBackground;
				dialog.SideBarBackground = sideBarBackground;
				// Disposal destroys any dialog that is still open when LaunchWizard returns or
				// throws.
				return dialog.LaunchWizard(wizard, settings);
			}
		}
		
		/// <summary>
		/// Gets or sets a graphics object that renders the sidebar background, which can be <c>null</c>.
		/// </summary>
		/// <value>The background painter that renders the sidebar, or <c>null</c>. The default value is <c>null</c>.</value>
		[System.CLSCompliant (false)]
		public IBackgroundPainter<IWizardPage> SideBarBackground
		{
			get
			{
				return sideBarBackground;
			}
			set
			{
				if (sideBarBackground != value)
				{
					sideBarBackground = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a graphics object that renders the header background, which can be <c>null</c>.
		/// </summary>
		/// <value>The background painter that renders the header, or <c>null</c>. The default value is <c>null</c>.</value>
		[System.CLSCompliant (false)]
		public IBackgroundPainter<IWizardPage> HeaderBackground
		{
			get
			{
				return headerBackground;
			}
			set
			{
				if (headerBackground != value)
				{
					headerBackground = value;
				}
			}
		}
	}
}
