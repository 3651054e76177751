using System;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
	/// <summary>
	/// Contains extension methods for performing common actions with the wizards in WPF.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "WPF is the usual way to spell WPF.")]
	public static class WPFWizardUtilities
	{
		/// <summary>The factory directory for the wizard GUI elements.</summary>
		private static WizardGuiFactoryDirectory<UIElement> factoryDirectory;

        /// <summary>
        /// Gets a directory to retrieve the factories used for creating the UI elements represented by the pages
        /// that are displayed by the wizard design UI design structure present in Two-Layered GUI.
        /// </summary>
        public static WizardGuiFactoryDirectory<UIElement> FactoryDirectory
        {
            // The directory is created on first access. The field must be assigned before
            // RegisterDefaultGuiFactories runs, because that method reads the field and throws
            // while it is still null.
            get
            {
                if (factoryDirectory == null)
                {
                    factoryDirectory = new WizardGuiFactoryDirectory<UIElement>();
                    RegisterDefaultGuiFactories();
                }

                return factoryDirectory;
            }
        }

        /// <summary>
        /// Registers the GUI factories available by default.
        /// </summary>
        private static void RegisterDefaultGuiFactories()
        {
            // This guard only fires if the method is called before the getter has assigned the
            // field.
            if (factoryDirectory == null)
            {
                throw new InvalidOperationException("The wizard page GUI factory directory for WPF has not yet been initialized.");
            }

            // Open generic page type definitions are mapped to open generic factory definitions,
            // so a single entry serves every settings type.
            factoryDirectory.Add(typeof(TextPage<>), typeof(TextPageGuiFactory<>));
            factoryDirectory.Add(typeof(ValueInputPage<>), typeof(ValueInputPageGuiFactory<>));
            factoryDirectory.Add(typeof(ChoicePage<>), typeof(ChoicePageGuiFactory<>));
            factoryDirectory.Add(typeof(SummaryPage<>), typeof(SummaryPageGuiFactory<>));
            factoryDirectory.Add(typeof(ProgressPage<>), typeof(ProgressPageGuiFactory<>));
        }

		/// <summary>
		/// Runs the specified <paramref name="wizard"/> with the specified <paramref name="settings"/>, using
        /// the default factories specified in the WPF wizard display.
		/// This method does not explicitly start a new wizard if an existing wizard is running.
		/// </summary>
		/// <typeparam name="TSettings">The wizard settings type. Must be a reference type.</typeparam>
		/// <param name="display">The wizard display which displays the wizard. Cannot be <see langword="null"/>.</param>
		/// <param name="wizard">The wizard to launch. Can't be <see langword="null"/>.</param>
		/// <param name="settings">A object containing any options of the wizard.</param>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "WPF is the usual way to spell WPF.")]
		public static void LaunchWPFWizard<TSettings>(
			this IWizardDisplay<TSettings, UIElement> display,
			IRunnableWizard<TSettings> wizard,
			TSettings settings)
			where TSettings : class
		{
            // A null wizard is passed on unchanged, together with a null directory, so the
            // display's LaunchWizard decides how to handle it. In that case FactoryDirectory is
            // never read, and no directory is created.
            if (display == null) { throw new ArgumentNullException("display"); }
            display.LaunchWizard(wizard, settings, wizard == null ? null : FactoryDirectory);
		}
    }
}
