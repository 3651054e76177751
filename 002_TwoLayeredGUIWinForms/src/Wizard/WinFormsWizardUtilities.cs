using System;
using TwoLayeredGUI.Wizard;
using WU = TwoLayeredGUI.Wizard.WizardUtilities;

namespace TwoLayeredGUI.WinForms.Wizard {
	/// <summary>
	/// Contains library-wide settings for the Windows Forms Wizard Page GUI Factories.
	/// </summary>
	public static class WinFormsWizardUtilities {
		/// <summary>
		/// Created on first access to FactoryDirectory; not guarded against concurrent first use.
		/// </summary>
		private static WizardGuiFactoryDirectory<System.Windows.Forms.Control> factoryDirectory;

		/// <summary>
		/// Gets the factory directory for all of the Windows Forms wizard page and dialog factories.
		/// </summary>
		public static WizardGuiFactoryDirectory<System.Windows.Forms.Control> FactoryDirectory {
			get {
				// Lazily create and initialize the wizard GUI factory directory.
				if(factoryDirectory == null) {
					// Assigned before registration, because RegisterDefaultGuiFactories throws
					// while the field is still null.
					factoryDirectory = new WizardGuiFactoryDirectory<System.Windows.Forms.Control>();

					// Register the default GUI factories.
					RegisterDefaultGuiFactories();
				}
				return factoryDirectory;
			}
		}

		/// <summary>
		/// Maps each open generic page type to its open generic factory type, so one entry serves
		/// every settings type.
		/// </summary>
		private static void RegisterDefaultGuiFactories() {
			// Validate the factory directory.
			if(factoryDirectory == null) { throw new InvalidOperationException("The wizard page GUI factory directory for Windows Forms has not yet been initialized."); }
			
			// Register the standard GUI factories.
			factoryDirectory.Add(typeof(TextPage<>), typeof(TextPageGuiFactory<>));
			factoryDirectory.Add(typeof(ValueInputPage<>), typeof(ValueInputPageGuiFactory<>));
			// ChoicePage, SummaryPage and ProgressPage all use factories that live in this
			// namespace.
			factoryDirectory.Add(typeof(ChoicePage<>), typeof(ChoicePageGuiFactory<>));
			factoryDirectory.Add(typeof(SummaryPage<>), typeof(SummaryPageGuiFactory<>));
			factoryDirectory.Add(typeof(ProgressPage<>), typeof(ProgressPageGuiFactory<>));
		}

		/// <summary>
		/// Launches a specific wizard using a Windows Forms display.
		/// </summary>
		/// <typeparam name="TSettings">The type that contains settings modified by the pages within the wizard.</typeparam>
		/// <param name="display">The surface that presents the wizard's GUI.</param>
		/// <param name="wizard">The wizard to execute.
		/// If this is <c>null</c> then this operation will clear the display's currently viewed wizard and return immediately.</param>
		/// <param name="settings">An instance of the wizard's settings class whose default value is specified for the wizard's pages.</param>
		/// <exception cref="ArgumentNullException"><paramref name="display"/> is <c>null</c>.
		/// -or-
		/// <paramref name="wizard"/> is not <c>null</c>,
		/// but <paramref name="settings"/> is <c>null</c>.</exception>
		public static void LaunchWinFormsWizard<TSettings>(this IWizardDisplay<TSettings, System.Windows.Forms.Control> display, IRunnableWizard<TSettings> wizard, TSettings settings) where TSettings: class {
			// Validate the parameters.
			if(display == null) { throw new ArgumentNullException("display"); }
			
			// Launch the wizard.
			display.LaunchWizard(wizard, settings, (wizard == null ? null : FactoryDirectory));
		}
	}
}
