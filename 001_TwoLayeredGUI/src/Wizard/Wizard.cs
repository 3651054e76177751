/*
 * Holds an ordered list of pages and a list of follow-up wizards, and exposes both by index so a
 * runner can step through them through IRunnableWizard. RunPage wraps one page in an ActivePage.
 * That ActivePage builds a WizardController tying the page, the settings and the runner's internal
 * controller together, gets a GUI factory for the page, creates the GUI and validates the settings
 * at once. The runner then drives the page through ShowPage and LeavePage, which raise the
 * controller's PageShown and LeavingPage events. Disposing the ActivePage hands the GUI back to
 * the same factory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace TwoLayeredGUI.Wizard {
  [Serializable]
  public class Wizard<TSettings> : IRunnableWizard<TSettings> where TSettings : class {
    /// <summary>
    /// Leaves both lists empty; pages and next wizards can be added later through Pages and
    /// NextWizards.
    /// </summary>
    public Wizard() {
    }

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
    public Wizard(IEnumerable<WizardPage<TSettings>> pages) {
      if (pages == null)
        throw new ArgumentNullException("pages");

      CommonUtilities.AddRange(this.pages, pages);
    }

    /// <summary>
    /// Because of the separate first parameter, this overload cannot be called without at least one
    /// page.
    /// </summary>
    public Wizard(WizardPage<TSettings> firstPage, params WizardPage<TSettings>[] morePages) {
      if (firstPage == null)
        throw new ArgumentNullException("firstPage");
      if (morePages == null)
        throw new ArgumentNullException("morePages");
      CommonUtilities.AddRange(this.pages, firstPage, morePages);
    }

    public Wizard(string title, string text)
      : this(title, text, false) {
    }

    /// <summary>
    /// Builds a one-page wizard around a TextPage, setting AllowFinish on that page through the
    /// object initializer.
    /// </summary>
    public Wizard(string title, string text, bool allowFinish)
      : this(new TextPage<TSettings>(title, text) { AllowFinish = allowFinish }) {
    }

    public WizardPageList<TSettings> Pages { get { return this.pages; } }

    public WizardList<TSettings> NextWizards { get { return this.nextWizards; } }


    #region IRunnableWizard<TSettings> メンバ

    public int PageCount {
      get { return pages.Count; }
    }

    /// <summary>
    /// Each call creates a fresh ActivePage, and with it a new GUI from the factory, so the caller
    /// owns the result and must dispose it to free that GUI. The index goes straight to the page
    /// list without a range check here.
    /// </summary>
    public IActivePage<TGui> RunPage<TGui>(IInternalWizardController controller, int index, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory, TGui parent) {
      return new ActivePage<TGui>(this, this.pages[index], controller, settings, factoryDirectory, parent);
    }

    public IWizardPage GetPage(int index) {
      return this.pages[index];
    }

    public int SubWizardCount {
      get { return this.nextWizards.Count; }
    }

    public IRunnableWizard<TSettings> GetSubWizard(int index) {
      return this.nextWizards[index];
    }

    /// <summary>
    /// This is a pure identity test, and the type parameter only lets it compare across settings
    /// types. A WizardAdapter wrapping this wizard answers true for it through its own IsWizard.
    /// </summary>
    public bool IsWizard<TSpecialSettings>(IRunnableWizard<TSpecialSettings> wizard) where TSpecialSettings : class {
      return ReferenceEquals(wizard, this);
    }

    #endregion


    private readonly WizardPageList<TSettings> pages = new WizardPageList<TSettings>();
    private readonly WizardList<TSettings> nextWizards = new WizardList<TSettings>();


    [Serializable]
    private class WizardController : IWizardController<TSettings> {
      public WizardController(IInternalWizardController controller, Wizard<TSettings> wizard, WizardPage<TSettings> page, TSettings settings) {
        if (controller == null)
          throw new ArgumentNullException("controller");
        if (wizard == null)
          throw new ArgumentNullException("wizard");
        if (page == null)
          throw new ArgumentNullException("page");
        if (settings == null)
          throw new ArgumentNullException("settings");

        this.controller = controller;
        this.wizard = wizard;
        this.page = page;
        this.settings = settings;
      }

      public Wizard<TSettings> Wizard {
        get { return wizard; }
      }

      public WizardPage<TSettings> Page {
        get { return page; }
      }

      public TSettings Settings {
        get { return settings; }
      }

      public bool AllowBack {
        get { return controller.AllowBack; }
        set { controller.AllowBack = value; }
      }

      public bool AllowNext {
        get { return controller.AllowNext; }
        set { controller.AllowNext = value; }
      }

      public bool AllowCancel {
        get { return controller.AllowCancel; }
        set { controller.AllowCancel = value; }
      }

      public bool AllowFinish {
        get { return controller.AllowFinish; }
        set { controller.AllowFinish = value; }
      }

      /// <summary>
      /// The page decides validity from this controller, and the result is written into the
      /// internal controller's PageSettingsValid.
      /// </summary>
      public void ValidatePageSettings() {
        controller.PageSettingsValid = page.ValidateSettings(this);
      }

      public void UpdateButtonStates() {
        controller.UpdateButtonStates();
      }

      public event EventHandler<WizardControllerEventArgs<TSettings>> PageShown;

      /// <summary>
      /// Called only through ActivePage.ShowPage, once the runner displays the page.
      /// </summary>
      internal void ShowPage() {
        if (PageShown != null)
          PageShown(this, new WizardControllerEventArgs<TSettings>(this));
      }

      public event EventHandler<WizardControllerCancelEventArgs<TSettings>> LeavingPage;

      /// <summary>
      /// With no handler, leaving is allowed. All handlers share one args object, so a later
      /// handler sees, and can overwrite, the Cancel set by an earlier one, and the final value
      /// decides.
      /// </summary>
      internal bool LeavePage() {
        if (LeavingPage != null) {
          var args = new WizardControllerCancelEventArgs<TSettings>(this);
          LeavingPage(this, args);
          return !args.Cancel;
        }
        return true;
      }

      public void NextPage() {
        this.controller.NextPage();
      }

      public void PreviousPage() {
        this.controller.PreviousPage();
      }

      public bool CompleteWizard() {
        return this.controller.CompleteWizard();
      }

      public bool CancelWizard() {
        return this.controller.CancelWizard();
      }

      public void LeavePageIfRequested() {
        controller.LeavePageIfRequested();
      }

      private readonly IInternalWizardController controller;
      private readonly Wizard<TSettings> wizard;
      private readonly WizardPage<TSettings> page;
      private readonly TSettings settings;
    }


    [Serializable]
    private class ActivePage<TGui> : IActivePage<TGui>, IDisposable {
      public ActivePage(Wizard<TSettings> wizard, WizardPage<TSettings> page, IInternalWizardController controller, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory, TGui parent) {
        if (wizard == null)
          throw new ArgumentNullException("wizard");
        if (page == null)
          throw new ArgumentNullException("page");
        if (controller == null)
          throw new ArgumentNullException("controller");
        if (settings == null)
          throw new ArgumentNullException("settings");
        if (factoryDirectory == null)
          throw new ArgumentNullException("factoryDirectory");
        if (parent == null)
          throw new ArgumentNullException("parent");

        // The controller must exist before the factory runs, because CreatePage receives it.
        this.controller = new WizardController(controller, wizard, page, settings);
        this.factory = factoryDirectory.GetFactory<TSettings>(page);

        this.gui = factory.CreatePage(this.controller, parent);
        // Validation runs once after the GUI exists, so PageSettingsValid reflects the starting
        // settings before the page is shown.
        this.controller.ValidatePageSettings();
      }

      public IWizardPage Page {
        get { return this.controller.Page; }
      }

      public TGui Gui {
        get { return this.gui; }
      }

      public void ShowPage() {
        this.controller.ShowPage();
      }

      public bool LeavePage() {
        return this.controller.LeavePage();
      }

      /// <summary>
      /// Passes the same controller and GUI that CreatePage received, so the factory can undo its
      /// own setup.
      /// </summary>
      public void Dispose() {
        this.factory.FreePage(this.controller, this.gui);
        GC.SuppressFinalize(this);
      }

      [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This is actually used in the Dispose() method.")]
      private readonly WizardController controller;
      [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This is actually used in the Dispose() method.")]
      private readonly IWizardGuiFactory<TSettings, TGui> factory;
      [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This is actually used in the Dispose() method.")]
      private readonly TGui gui;
    }
  }
}
