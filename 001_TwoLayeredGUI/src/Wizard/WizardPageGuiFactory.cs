/*
 * Serves as the base for factories that build and free the GUI of a page. GetPage casts the
 * controller's page to the concrete page type a factory expects, and throws ArgumentException
 * naming both types when the page is of another type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;


namespace TwoLayeredGUI.Wizard {
  public abstract class WizardPageGuiFactory<TSettings, TGui> : IWizardGuiFactory<TSettings, TGui> where TSettings : class {
    public abstract TGui CreatePage(IWizardController<TSettings> controller, TGui parent);

    public abstract void FreePage(IWizardController<TSettings> controller, TGui gui);

    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "There is no meaningful typed parameter that would imply the generic argument for this method.")]
    protected TPage GetPage<TPage>(IWizardController<TSettings> controller) where TPage : WizardPage<TSettings> {
      if (controller == null)
        throw new ArgumentNullException("controller");

      // A failed cast gives null, which the next line turns into an ArgumentException. A page of
      // TextPage type asked for as an unrelated page type reports both full type names.
      var page = controller.Page as TPage;
      if (page == null)
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The wizard page of type {0} cannot be converted to type {1}.", controller.Page.GetType().FullName, typeof(TPage).FullName));

      return page;
    }
  }
}
