using System;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.Gtk.Wizard
{
    /// <summary>
    /// The base of the Gtk# wizard page factories: freeing a page lets the factory finish it and
    /// then destroys its widgets.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class WizardPageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings, global::Gtk.Widget> where TSettings : class
    {
        public sealed override void FreePage(IWizardController<TSettings> controller, global::Gtk.Widget gui)
        {
            if (controller == null)
                throw new ArgumentNullException("controller");
            if (gui == null)
                throw new ArgumentNullException("gui");

            // The page is finished while its widgets still hold the user's input.
            FinalizePage(controller, gui);
            gui.Destroy();
        }

        protected virtual void FinalizePage(IWizardController<TSettings> controller, global::Gtk.Widget gui)
        {
        }
    }
}
