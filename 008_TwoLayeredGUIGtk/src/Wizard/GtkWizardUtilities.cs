/*
 * Supplies one shared directory that maps each generic wizard page type to the open generic Gtk#
 * factory type that builds its widgets.
 */
using System;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.Gtk.Wizard
{
    /// <summary>
    /// Holds the factory directory with the Gtk# factories of the library's page types.
    /// </summary>
    public static class GtkWizardUtilities
    {
        private static WizardGuiFactoryDirectory<global::Gtk.Widget> factoryDirectory;

        [CLSCompliant(false)]
        public static WizardGuiFactoryDirectory<global::Gtk.Widget> FactoryDirectory
        {
            get
            {
                // The directory is built on the first access and kept for later calls. The five
                // page types are registered as open generic types, without a settings type.
                if (factoryDirectory == null)
                {
                    factoryDirectory = new WizardGuiFactoryDirectory<global::Gtk.Widget>();
                    factoryDirectory.Add(typeof(TextPage<>), typeof(TextPageGuiFactory<>));
                    factoryDirectory.Add(typeof(ValueInputPage<>), typeof(ValueInputPageGuiFactory<>));
                    factoryDirectory.Add(typeof(ChoicePage<>), typeof(ChoicePageGuiFactory<>));
                    factoryDirectory.Add(typeof(SummaryPage<>), typeof(SummaryPageGuiFactory<>));
                    factoryDirectory.Add(typeof(ProgressPage<>), typeof(ProgressPageGuiFactory<>));
                }
                return factoryDirectory;
            }
        }
    }
}
