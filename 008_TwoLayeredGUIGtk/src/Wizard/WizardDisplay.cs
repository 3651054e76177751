using System;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Gtk.Graphics;
using Gtk;

namespace TwoLayeredGUI.Gtk.Wizard
{
    /// <summary>
    /// A GTK# model of a TwoLayeredGUI.Wizard.IWizard object.
    /// </summary>
    [System.CLSCompliant(false)]
    public sealed class WizardDisplay<TSettings> : global::Gtk.Bin,
                                                   IWizardDisplay<TSettings, Widget>,
                                                   IWizardDisplayButtons
        where TSettings : class
    {
        #region Fields and initialization

        /// <summary>
        /// Initializes the WizardDisplay object.
        /// </summary>
        public WizardDisplay()
        {
            // The display has no GDK window of its own; children draw into the parent's window,
            // which is why the expose handlers paint at Allocation coordinates.
            WidgetFlags |= WidgetFlags.NoWindow;
            // The runner calls back into RetrievePageContentsPane, so every page shares the one
            // contentsPane and gets a relayout before it is shown.
            runner = new WizardRunner<TSettings, Widget>(RetrievePageContentsPane);
            InitializeWizardDisplay();
        }


        /// <summary>
        /// Initializes the WizardDisplay object.
        /// </summary>
        /// <param name="raw">The raw pointer for the native widget.</param>
        public WizardDisplay(IntPtr raw)
            : base (raw)
        {
            WidgetFlags |= WidgetFlags.NoWindow;
            runner = new WizardRunner<TSettings, Widget>(RetrievePageContentsPane);
            InitializeWizardDisplay();
        }


        /// <summary>
        /// Performs initialization necessary for wizard operations.
        /// </summary>
        private void InitializeWizardDisplay()
        {
            // Create buttons associated with the wizard.
            InitializeButtonBar();

            // Create event delegators.
            runner.WizardCanceled += delegate(object sender, EventArgs e) { if (WizardCanceled != null) WizardCanceled(this, e); };
            // Both delegators resend the runner's events with this display as sender, so
            // subscribers never see the runner itself.
            runner.WizardCompleted += delegate(object sender, EventArgs e) { if (WizardCompleted != null) WizardCompleted(this, e); };
            // PageChanged fills the pane and LeavingPage empties it; contentsPane is expected to
            // hold at most one page widget at a time.
            runner.PageChanged += DisplayPage;
            runner.LeavingPage += HidePage;

            // Initialize wizard display layout.
            InitializeLayout();
        }


        /// <summary>
        /// Initializes the layout for the wizard's display.
        /// </summary>
        /// <remarks>Assumes that the wizard is in its initial state.</remarks>
        private void InitializeLayout()
        {
            // Order matters here: mainLayout must be added first, since OnAdded accepts no other
            // child.
            Add(mainLayout);
            // Cell (1,2)x(1,2) is the page body; column 0 of that row is left for the side bar and
            // row 0 of column 1 for the header.
            mainLayout.Attach(contentsPane, 1, 2, 1, 2, AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill,
                               AttachOptions.Expand | AttachOptions.Fill, 0, 0);
            // The button bar spans both columns in the bottom row, under the side bar as well as
            // the body.
            buttonBarContainer.Add(buttonBar);
            // Draws a separator line along the top edge of the button area on each expose.
            buttonBarContainer.ExposeEvent += delegate(object o, ExposeEventArgs args) {
                               Gdk.Window window = args.Event.Window;
                               Style.PaintHline(buttonBarContainer.Style, window,
                                                     StateType.Normal, buttonBarContainer.Allocation,
                                                     buttonBarContainer, null,
                                                     buttonBarContainer.Allocation.Left,
                                                     buttonBarContainer.Allocation.Right,
                                                     buttonBarContainer.Allocation.Top);
                           };
            // Vertically the button row only shrinks and fills, so extra height goes to the body
            // row rather than to the buttons.
            mainLayout.Attach(buttonBarContainer, 0, 2, 2, 3,
                               AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Shrink | AttachOptions.Fill,
                               0, 0);

            // Apply certain objects' settings to be initially consistent with the
            // assigned basic settings.
            ApplyBasicSettings();

            // Paint side bar options.
            sideBar.SetSizeRequest(GetSideBarWidth(), 0);
            // The side bar is painted only while a page is current; with no page the area is left
            // unpainted.
            sideBar.ExposeEvent += delegate(object o, ExposeEventArgs args) {
                                       IWizardPage page = this.runner.CurrentPage;
                                       if (page != null) {
                                           // A new default painter is built on every expose while
                                           // no SideBarBackground is assigned.
                                           IBackgroundPainter<IWizardPage> painter = (sideBarBackground ?? GetDefaultSideBarPainter());
                                           painter.FillRectangle(args.Event.Window, sideBar.Style.BaseGC(StateType.Normal),
                                                                 sideBar.Allocation, page);
                                       }
                                   };
        }
       
        #endregion Fields and initialization

        #region Internal properties
     
        /// <summary>
        /// Retrieves an integer representation of the width of the sidebar area on the
        /// wizard when displayed under GTK#.
        /// </summary>
        /// <returns>An integer value.</returns>
        private int GetSideBarWidth()
        {
            // Convert.ToInt32 rounds to the nearest whole number, halves to even, so a width of
            // 2.5 gives 2 and 3.5 gives 4.
            return Convert.ToInt32(ActualBasicSettings.AdjustedAdornerSideBarWidth);
        }


        /// <summary>
        /// Retrieves an integer representation of the width of the content area on the
        /// wizard when displayed under GTK#.
        /// </summary>
        /// <returns>An integer value.</returns>
        private int GetContentsWidth()
        {
            // The side bar is subtracted only while it is attached, which happens only for
            // Optional pages.
            if (sideBar.Parent != null) {
                return (Allocation.Width - GetSideBarWidth());
            }

            return Allocation.Width;
        }


        /// <summary>
        /// Applies the currently-assigned basic settings to all of the wizard's components.
        /// </summary>
        private void ApplyBasicSettings()
        {
            // Falls back to the default settings while none are assigned, so the layout is always
            // sized from some settings object.
            BasicSettings settings = ActualBasicSettings;

            // Configure the padding around the window and from the buttonbar offset.
            uint padding = Convert.ToUInt32(settings.AdjustedWindowPadding);
            // The offset pads above and below both the page body and the button bar; the bar's
            // bottom edge uses the window padding instead.
            uint offset = Convert.ToUInt32(settings.AdjustedButtonBarOffset);
            // The body gets twice the window padding on each side; a padding of 6 gives 12 pixels
            // left and right but 6 around the buttons.
            contentsPane.LeftPadding = padding * 2;
            contentsPane.RightPadding = padding * 2;
            contentsPane.TopPadding = offset;
            contentsPane.BottomPadding = offset;
            buttonBarContainer.LeftPadding = padding;
            buttonBarContainer.RightPadding = padding;
            buttonBarContainer.TopPadding = offset;
            buttonBarContainer.BottomPadding = padding;

            // Configure the button bar's button spacing.
            buttonBar.Spacing = Convert.ToInt32(settings.AdjustedControlListSpacing);

            // Configure the page header's height.
            pageHeader.SetSizeRequest(0, Convert.ToInt32(settings.AdjustedHeaderBarHeight));

            // Configure the sidebar's width.
            sideBar.SetSizeRequest(GetSideBarWidth(), 0);
        }
   
        #endregion Internal properties

        #region IWizardDisplay<TSettings,Widget> Members

        /// <summary>
        /// Gets or sets the BasicSettings object to use when performing layout and
        /// display for a wizard.
        /// </summary>
        public BasicSettings BasicSettings
        {
            // Returns the assigned value, possibly null, not the fallback used for layout.
            get { return basicSettings; }
            set {
                // Assigning the same instance again does nothing; changes inside a settings object
                // are not picked up by this setter.
                if (this.basicSettings != value) {
                    this.basicSettings = value;

                    // Forward the settings applications to each of the wizard's components.                  
                    pageHeader.BasicSettings = basicSettings;
                    // Buttons are not rebuilt here, so their look follows the settings that were
                    // in effect when each button was last created.
                    ApplyBasicSettings();
                }
            }
        }


        /// <summary>
        /// Gets the BasicSettings object to use when performing layout and
        /// display for a wizard, resorting to a default implementation if
        /// the stored setting is null.
        /// </summary>
        private BasicSettings ActualBasicSettings
        {
            // Every layout path reads settings through here, so a null assignment silently
            // restores the defaults.
            get { return (basicSettings ?? GtkUtilities.DefaultBasicSettings); }
        }


        /// <summary>
        /// Disposes objects used in the wizard display.
        /// </summary>
        public override void Dispose()
        {
            // The page header is destroyed explicitly before the base disposal runs.
            this.pageHeader.Destroy();
            GC.SuppressFinalize(this);
            base.Dispose();
        }


        /// <summary>
        /// Retrieves the Widget object for a wizard page to be displayed in the
        /// application interface.
        /// </summary>
        /// <param name="page">The wizard page whose contents are to be retrieved.
        /// Must not be null.</param>
        /// <returns>A Gtk.Widget object holding the page's contents, where the
        /// contents have been formatted.</returns>
        private Widget RetrievePageContentsPane(IWizardPage page)
        {
            // Relayout happens before the pane is handed back, so the header or side bar is
            // already swapped for this page's kind.
            RelayoutPage(page);
            return contentsPane;
        }


        /// <summary>
        /// Relayouts the wizard, reorienting or altering contents as appropriate for the
        /// given page.
        /// </summary>
        /// <param name="page">The wizard page being relaid out. Must not be null.</param>
        private void RelayoutPage(IWizardPage page)
        {
            // Page kind decides the layout, so there is no sensible layout without a page.
            if (page == null) {
                throw new ArgumentNullException("page");
            }

            // Display the side bar for pages that need it.
            if (page.Kind == WizardPageKind.TextPage)
            {
                // Remove the header and side bar if necessary.
                if (pageHeader.Parent == mainLayout) {
                    // Both the header and the side bar are detached first so that switching kinds
                    // never leaves both attached or attaches one twice.
                    mainLayout.Remove(pageHeader);
                }
                if (sideBar.Parent == mainLayout) {
                    mainLayout.Remove(sideBar);
                }

                // Relayout for the revised page.
                mainLayout.Attach(sideBar, 0, 1, 1, 2, AttachOptions.Shrink | AttachOptions.Fill,
                                   AttachOptions.Expand | AttachOptions.Fill, 0, 0);

            }
            else
            {
                // Same detach as the Optional branch, so the header is attached exactly once.
                if (pageHeader.Parent == mainLayout) {
                    mainLayout.Remove(pageHeader);
                }
                if (sideBar.Parent == mainLayout) {
                    mainLayout.Remove(sideBar);
                }

                // The header goes in column 1, row 0, above the body only; it does not extend over
                // column 0.
                GtkUtilities.AttachInCell(mainLayout, pageHeader, 1, 0, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Shrink | AttachOptions.Fill);
            }

            // Have the new layout take effect.
            mainLayout.ShowAll();
        }

        /// <summary>
        /// Launches a new wizard.
        /// </summary>
        /// <param name="wizard">The wizard to launch. Must not be null.</param>
        /// <param name="settings">The settings object to use with the wizard.</param>
        /// <param name="factoryDirectory">The factory directory object that is to be
        /// used to handle construction of wizard pages. Must not be null.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if any of the parameters
        /// other than <i>settings</i> are null.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown if the wizard display
        /// is already busy creating another wizard.</exception>
        /// <remarks>If any of the wizard's pages return <i>null</i>, this
        /// method will ignore those pages.</remarks>
        public void LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings,
                                 WizardGuiFactoryDirectory<Widget> factoryDirectory)
        {
            // Argument checks and the busy check are left to the runner.
            runner.LaunchWizard(wizard, settings, factoryDirectory);
        }


        /// <summary>
        /// Clears the currently-running wizard.
        /// </summary>
        /// <returns>Whether or not the wizard was successfully cleared from the display.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown if the wizard
        /// runner has not been set.</exception>
        public bool ClearWizard()
        {
            // With no active wizard this counts as cleared; otherwise the result of the cancel
            // attempt is returned.
            return (!runner.IsWizardActive || runner.CancelWizard());
        }


        /// <summary>
        /// Displays a given wizard page to the screen.
        /// </summary>
        /// <param name="e">Provides the page to display.</param>
        private void DisplayPage(object sender, WizardPageEventArgs e)
        {
            // The header keeps the page for its background painter; title and description are read
            // from the runner's current page.
            pageHeader.Page = e.Page;
            pageHeader.Title = runner.CurrentPage.Title;
            pageHeader.Description = runner.CurrentPage.Description;

            // The runner's current page widget is put into the shared pane; HidePage must have
            // taken the previous one out before this.
            Widget contents = runner.CurrentPageGui;
            contentsPane.Add(contents);
            ShowAll();
        }


        /// <summary>
        /// Hides the given wizard page from the screen.
        /// </summary>
        /// <param name="e">Provides the page to be hidden.</param>
        private void HidePage(object sender, WizardPageEventArgs e)
        {
            // The page widget is removed only if it still has a parent, so leaving a page whose
            // widget is detached does nothing.
            if (runner.CurrentPageGui.Parent != null) {
                contentsPane.Remove(runner.CurrentPageGui);
            }
        }


        /// <summary>
        /// Occurs when whether or not the current wizard can be aborted changes.
        /// </summary>
        public event EventHandler CanClearWizardChanged;


        /// <summary>
        /// Gets a value indicating whether or not the user can manually abort the
        /// current wizard.
        /// </summary>
        public bool CanClearWizard
        {
            // Follows the runner's cancel state; UpdateButtonState raises CanClearWizardChanged
            // whenever that might have changed.
            get { return runner.CancelEnabled; }
        }


        /// <summary>
        /// Occurs when the current wizard is completed without complications.
        /// </summary>
        public event EventHandler WizardCompleted;


        /// <summary>
        /// Occurs when the current wizard is manually canceled by the user.
        /// </summary>
        public event EventHandler WizardCanceled;

        #endregion IWizardDisplay<TSettings,Widget> Members

        #region Properties

        /// <summary>
        /// Receives notification that the widget's size is being negotiated.
        /// </summary>
        protected override void OnSizeRequested(ref Requisition requisition)
        {            
            // Adjust the main layout to what is being requested and forward the request.
            mainLayout.Requisition = requisition;
            // The size request is taken entirely from mainLayout, the single child.
            requisition = mainLayout.SizeRequest();
        }


        /// <summary>
        /// Receives notification that the widget's size has been determined.
        /// </summary>
        /// <param name="allocation">A rectangle stating the dimensions assigned to
        /// the widget.</param>
        protected override void OnSizeAllocated(Gdk.Rectangle allocation)
        {
            // The base call runs first, and the whole allocation then goes to mainLayout, with no
            // border.
            base.OnSizeAllocated(allocation);

            // Allocate all space owned by the widget.
            mainLayout.Allocation = allocation;
        }


        /// <summary>
        /// Processes the addition of a widget to the WizardDisplay. Implemented to mimic
        /// the behavior of a Gtk.Bin element.
        /// </summary>
        /// <param name="widget">The widget to add.</param>
        protected override void OnAdded(Widget widget)
        {
            // Only mainLayout may be added, so the display always has exactly that one child.
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            // You can only have one child widget.
            if (widget != mainLayout) {
                throw new NotSupportedException();
            }

            // Setting Parent is what makes this display the child's container in GTK.
            widget.Parent = this;
        }


        /// <summary>
        /// Processes the removal of a widget to the WizardDisplay. Implemented to mimic
        /// the behavior of a Gtk.Bin element.
        /// </summary>
        /// <param name="widget">The widget to remove.</param>
        protected override void OnRemoved(Widget widget)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            // Unparent releases the child; nothing is checked against mainLayout here.
            widget.Unparent();
        }

      
        /// <summary>
        /// Performs some operation on each of the widget's children.
        /// </summary>
        /// <param name="include_internals">Whether or not to include internal components.</param>
        /// <param name="callback">A method reference to be invoked on each child widget.
        /// Must not be null.</param>
        protected override void ForAll(bool include_internals, global::Gtk.Callback callback)
        {
            // mainLayout is the only child, so internal and external traversal are the same.
            if (callback == null) {
                throw new ArgumentNullException("callback");
            }

            // Because our internals are setid for us, we don't care if they want to see internals or not.
            callback(mainLayout);
        }
                

        /// <summary>
        /// Gets or sets an object used to paint the side bar area alongside the wizard body.
        /// </summary>
        [System.CLSCompliant(false)]
        public IBackgroundPainter<IWizardPage> SideBarBackground
        {
            // Null is kept as assigned; the expose handler then falls back to the default
            // gradient.
            get { return sideBarBackground; }
            set {
                if (sideBarBackground != value) {
                    sideBarBackground = value;
                    // Only a redraw is queued, because the painter does not change the side bar's
                    // size.
                    sideBar.QueueDraw();
                }
            }
        }


        /// <summary>
        /// Retrieves a default object used to paint the side bar area alongside the wizard body.
        /// </summary>
        [System.CLSCompliant(false)]
        private static IBackgroundPainter<IWizardPage> GetDefaultSideBarPainter()
        {
            // Default vertical gradient between two blues, (0,0,128) and (0,0,255).
            return new GradientBackgroundPainter<IWizardPage>(new Gdk.Color(0, 0, 128), new Gdk.Color(0, 0, 255), TwoLayeredGUI.Graphics.Orientation.Vertical);
        }


        /// <summary>
        /// Gets or sets an object used to paint the background for the area containing
        /// the page's title and description.
        /// </summary>
        /// <remarks>Assigning <i>null</i> restores the default header background.</remarks>
        [System.CLSCompliant(false)]
        public IBackgroundPainter<IWizardPage> HeaderBackground
        {
            // The value lives in the header; this property never stores it itself.
            get { return pageHeader.HeaderBackground; }
            // A null assignment is replaced by the default, so the header always has a painter
            // through this setter.
            set { pageHeader.HeaderBackground = value ?? GetDefaultHeaderBackground(); }
        }


        /// <summary>
        /// Retrieves a default object used to paint the background for the area containing
        /// the page's title and description.
        /// </summary>
        [System.CLSCompliant(false)]
        private static IBackgroundPainter<IWizardPage> GetDefaultHeaderBackground()
        {
            // Default header fill is solid white, horizontal.
            return new SolidBackgroundPainter<IWizardPage>(new Gdk.Color(255, 255, 255), TwoLayeredGUI.Graphics.Orientation.Horizontal);
        }


        /// <summary>
        /// Gets or sets the wizard's back button.
        /// </summary>
        public ButtonDef BackButton
        {
            // Returns the assigned definition, possibly null; the button itself is built from
            // ActualBackButtonDef.
            get { return backButtonDef; }
            set {
                backButtonDef = value;
                // Each assignment rebuilds the button, even when the same definition is assigned
                // again.
                UpdateBackButton();
            }
        }
        

        /// <summary>
        /// Gets the wizard's back button, retrieving the default button
        /// if it hasn't been set.
        /// </summary>
        private ButtonDef ActualBackButtonDef
        {
            // Null falls back to the library's default Previous button definition.
            get { return backButtonDef ?? ButtonDef.PreviousButton; }
        }


        /// <summary>
        /// Gets or sets the wizard's next button.
        /// </summary>
        public ButtonDef NextButton
        {
            get { return nextButtonDef; }
            set {
                nextButtonDef = value;
                UpdateNextButton();
            }
        }


        /// <summary>
        /// Gets the wizard's next button, retrieving the default button
        /// if it hasn't been set.
        /// </summary>
        private ButtonDef ActualNextButtonDef
        {
            // Null falls back to the library's default Next button definition.
            get { return nextButtonDef ?? ButtonDef.NextButton; }
        }


        /// <summary>
        /// Gets or sets the wizard's cancel button.
        /// </summary>
        public ButtonDef CancelButton
        {
            get { return cancelButtonDef; }
            set {
                cancelButtonDef = value;
                UpdateCancelButton();
            }
        }


        /// <summary>
        /// Gets the wizard's cancel button, retrieving the default button
        /// if it hasn't been set.
        /// </summary>
        private ButtonDef ActualCancelButtonDef
        {
            // Null falls back to the library's default Cancel button definition.
            get { return cancelButtonDef ?? ButtonDef.CancelButton; }
        }


        /// <summary>
        /// Gets or sets the wizard's finish button.
        /// </summary>
        public ButtonDef FinishButton
        {
            get { return finishButtonDef; }
            set {
                finishButtonDef = value;
                UpdateFinishButton();
            }
        }


        /// <summary>
        /// Gets the wizard's finish button, retrieving the default button
        /// if it hasn't been set.
        /// </summary>
        private ButtonDef ActualFinishButtonDef
        {
            // Null falls back to the library's default Finish button definition.
            get { return finishButtonDef ?? ButtonDef.FinishButton; }
        }


        #endregion Properties

        #region Private methods

        /// <summary>
        /// Updates the structure of the wizard's back button and applies any
        /// changes to the wizard's layout.
        /// </summary>
        private void UpdateBackButton()
        {
            // The new button is placed in the bar before the old one is destroyed, so the bar
            // never holds a destroyed widget.
            Button previousBackButton = bBack;
            bBack = CreateBackButton();
            UpdateButtonBar();
            previousBackButton.Destroy();
        }


        /// <summary>
        /// Creates a back button for the wizard according to the internally
        /// stored definition object.
        /// </summary>
        private Button CreateBackButton()
        {
            // Built with the settings current at this moment; later settings changes do not
            // rebuild it.
            Button button = GtkFactory.CreateControl(ActualBackButtonDef, ActualBasicSettings);
            button.Clicked += RequestPreviousPage;
            return button;
        }


        /// <summary>
        /// Updates the structure of the wizard's next button and applies any
        /// changes to the wizard's layout.
        /// </summary>
        private void UpdateNextButton()
        {
            // Swapped in the same order as the back button: create, refill the bar, then destroy
            // the old one.
            Button previousNextButton = bNext;
            bNext = CreateNextButton();
            UpdateButtonBar();
            previousNextButton.Destroy();
        }


        /// <summary>
        /// Creates a 'next' button for the wizard according to the internally
        /// stored definition object.
        /// </summary>
        private Button CreateNextButton()
        {
            Button button = GtkFactory.CreateControl(ActualNextButtonDef, ActualBasicSettings);
            button.Clicked += RequestNextPage;
            return button;
        }


        /// <summary>
        /// Updates the structure of the wizard's cancel button and applies any
        /// changes to the wizard's layout.
        /// </summary>
        private void UpdateCancelButton()
        {
            // Swapped in the same order as the back button: create, refill the bar, then destroy
            // the old one.
            Button previousCancelButton = bCancel;
            bCancel = CreateCancelButton();
            UpdateButtonBar();
            previousCancelButton.Destroy();
        }


        /// <summary>
        /// Creates a 'cancel' button for the wizard according to the internally
        /// stored definition object.
        /// </summary>
        private Button CreateCancelButton()
        {
            Button button = GtkFactory.CreateControl(ActualCancelButtonDef, ActualBasicSettings);
            button.Clicked += CancelWizard;
            return button;
        }


        /// <summary>
        /// Updates the structure of the wizard's finish button and applies any
        /// changes to the wizard's layout.
        /// </summary>
        private void UpdateFinishButton()
        {
            // Swapped in the same order as the back button: create, refill the bar, then destroy
            // the old one.
            Button previousFinishButton = bFinish;
            bFinish = CreateFinishButton();
            UpdateButtonBar();
            previousFinishButton.Destroy();
        }


        /// <summary>
        /// Creates a 'finish' button for the wizard according to the internally
        /// stored definition object.
        /// </summary>
        private Button CreateFinishButton()
        {
            Button button = GtkFactory.CreateControl(ActualFinishButtonDef, ActualBasicSettings);
            button.Clicked += CompleteWizard;
            return button;
        }


        /// <summary>
        /// Recreates the wizard's button bar based on the available buttons.
        /// </summary>
        private void UpdateButtonBar()
        {
            // Update the buttonbar.
            foreach (Widget widget in buttonBar.Children) {
                // The bar is emptied and refilled so the button order stays back, next, cancel,
                // finish whatever was replaced.
                buttonBar.Remove(widget);
            }

            buttonBar.Add(bBack);
            buttonBar.Add(bNext);
            buttonBar.Add(bCancel);
            buttonBar.Add(bFinish);
            // A rebuilt button starts with default sensitivity, so the runner's state is applied
            // again right away.
            UpdateButtonState();
        }


        /// <summary>
        /// Creates the wizard's button bar based on the available buttons.
        /// </summary>
        private void InitializeButtonBar()
        {
            // Create buttons.
            bBack = CreateBackButton();
            // Buttons are created before the bar is filled, so the Update methods always have an
            // old button to destroy.
            bNext = CreateNextButton();
            bCancel = CreateCancelButton();
            bFinish = CreateFinishButton();
            
            // Create button bar.
            buttonBar.Add(bBack);
            buttonBar.Add(bNext);
            buttonBar.Add(bCancel);
            buttonBar.Add(bFinish);
            // From here on, the runner drives button sensitivity.
            runner.UpdateButtonStates += UpdateButtonState;
        }


        /// <summary>
        /// Requests that the wizard be ended and marked as completed.
        /// </summary>
        /// <param name="sender">The object requesting page advancement.</param>
        /// <param name="e">Unused data packet.</param>
        private void CompleteWizard(object sender, EventArgs e)
        {
            runner.CompleteWizard();
        }


        /// <summary>
        /// Requests that the wizard be ended and marked as canceled.
        /// </summary>
        /// <param name="sender">The object requesting page advancement.</param>
        /// <param name="e">Unused data packet.</param>
        private void CancelWizard(object sender, EventArgs e)
        {
            runner.CancelWizard();
        }


        /// <summary>
        /// Requests that the next page be displayed for the wizard.
        /// </summary>
        /// <param name="sender">The object requesting page advancement.</param>
        /// <param name="e">Unused data packet.</param>
        private void RequestNextPage(object sender, EventArgs e)
        {
            runner.NextPage();
        }


        /// <summary>
        /// Requests that the previous page be displayed for the wizard.
        /// </summary>
        /// <param name="sender">The object requesting page advancement.</param>
        /// <param name="e">Unused data packet.</param>
        private void RequestPreviousPage(object sender, EventArgs e)
        {
            runner.PreviousPage();
        }
        

        /// <summary>
        /// Updates the state of each button in the wizard, typically to accomidate
        /// a page change.
        /// </summary>
        private void UpdateButtonState(object sender, EventArgs e)
        {
            UpdateButtonState();
        }


        /// <summary>
        /// Updates the state of each button in the wizard, typically to accomidate
        /// a page change.
        /// </summary>
        private void UpdateButtonState()
        {
            // Sensitivity copies the runner's flags one for one.
            bBack.Sensitive = runner.BackEnabled;
            bNext.Sensitive = runner.NextEnabled;
            bCancel.Sensitive = runner.CancelEnabled;
            bFinish.Sensitive = runner.FinishEnabled;

            // Raised on every button update, whether or not CanClearWizard actually changed.
            if (CanClearWizardChanged != null) {
                CanClearWizardChanged(this, new EventArgs());
            }
        }


        /// <summary>
        /// The settings assigned to the wizard.
        /// </summary>
        private BasicSettings basicSettings;

        /// <summary>
        /// The runner object handling displays and requests for the wizard.
        /// Must not be null.
        /// </summary>
        private readonly WizardRunner<TSettings,global::Gtk.Widget> runner;

        /// <summary>
        /// Primary layout area for the wizard window. Must not be null.
        /// </summary>
        private readonly global::Gtk.Table mainLayout = new global::Gtk.Table(3, 2, false);
     
        /// <summary>
        /// The panel showing the wizard's current page header. Must not be null.
        /// </summary>
        private readonly WizardPageHeader pageHeader = new WizardPageHeader() { HeaderBackground = GetDefaultHeaderBackground() };

        /// <summary>
        /// The region reserved for the wizard's side bar area.
        /// </summary>
        private readonly DrawingArea sideBar = new DrawingArea();
        
        /// <summary>
        /// The area reserved for the wizard's contents. Must not be null.
        /// </summary>
        private readonly global::Gtk.Alignment contentsPane = new global::Gtk.Alignment(0.0f, 0.0f, 1.0f, 1.0f);

        /// <summary>
        /// A container to hold button layouts. Must not be null.
        /// </summary>
        private readonly global::Gtk.HButtonBox buttonBar = new global::Gtk.HButtonBox() { Layout = ButtonBoxStyle.End };

        /// <summary>
        /// A container for holding the button bar with frame decoration. Must not be null.
        /// </summary>
        private readonly global::Gtk.Alignment buttonBarContainer = new global::Gtk.Alignment(0.5f, 0.5f, 1.0f, 1.0f);

        /// <summary>
        /// The object responsible for painting the sidebar background.
        /// </summary>
        private IBackgroundPainter<IWizardPage> sideBarBackground;

        #region Button settings

        /// <summary>
        /// The wizard's back button.
        /// </summary>
        private ButtonDef backButtonDef;

        /// <summary>
        /// The wizard's next button.
        /// </summary>
        private ButtonDef nextButtonDef;

        /// <summary>
        /// The wizard's cancel button.
        /// </summary>
        private ButtonDef cancelButtonDef;

        /// <summary>
        /// The wizard's finish button.
        /// </summary>
        private ButtonDef finishButtonDef;

        /// <summary>
        /// The wizard's back button's Widget.
        /// </summary>
        private Button bBack;

        /// <summary>
        /// The wizard's next button's Widget.
        /// </summary>
        private Button bNext;

        /// <summary>
        /// The wizard's cancel button's Widget.
        /// </summary>
        private Button bCancel;

        /// <summary>
        /// The wizard's finish button's Widget.
        /// </summary>
        private Button bFinish;

        #endregion Button settings

        #endregion Private methods
    }


    /// <summary>
    /// Represents the header area for a wizard page, holding the title and description
    /// of a wizard page.
    /// </summary>
    internal class WizardPageHeader : global::Gtk.Bin
    {
        /// <summary>
        /// Initializes the widget.
        /// </summary>
        public WizardPageHeader()
        {
            WidgetFlags |= WidgetFlags.NoWindow;
            this.InitializeWidget();
        }


        /// <summary>
        /// Initializes the widget.
        /// </summary>
        /// <param name="raw">The raw pointer for the native widget.</param>
        public WizardPageHeader(IntPtr raw)
            : base(raw)
        {
            WidgetFlags |= WidgetFlags.NoWindow;
            this.InitializeWidget();
        }


        /// <summary>
        /// Performs final setup initialization on the widget.
        /// </summary>
        private void InitializeWidget()
        {
            // Apply special formatting to certain widget components.
            Pango.FontDescription fontDescription = new Pango.FontDescription();
            // The font description is only used to bold the title, and it is disposed even if
            // ModifyFont throws.
            fontDescription.Weight = Pango.Weight.Bold;
            try {
                this.lTitle.ModifyFont(fontDescription);
            }
            finally {
                if (fontDescription != null) {
                    fontDescription.Dispose();
                }
            }

            // Lay the widget out.
            GtkUtilities.AttachInCell(layoutMain, lTitle, 0, 0, AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill, AttachOptions.Shrink | AttachOptions.Fill);
            // Title sits in row 0 and description in row 1, both in the single column.
            GtkUtilities.AttachInCell(layoutMain, lDescription, 0, 1, AttachOptions.Expand | AttachOptions.Shrink | AttachOptions.Fill, AttachOptions.Shrink | AttachOptions.Fill);
            this.Add(layoutMain);
        }


        /// <summary>
        /// Gets or sets the title displayed for the wizard page.
        /// May be null.
        /// </summary>
        public string Title
        {
            get { return lTitle.Text; }
            set { lTitle.Text = value; }
        }


        /// <summary>
        /// Gets or sets the description displayed for the wizard page.
        /// May be null.
        /// </summary>
        public string Description
        {
            get { return lDescription.WrappableText; }
            set { lDescription.WrappableText = value; }
        }


        /// <summary>
        /// Receives notification that the widget requires re-painting.
        /// </summary>
        protected override bool OnExposeEvent(Gdk.EventExpose evnt)
        {
            // Painting goes into the parent's window because the header has no window of its own.
            Gdk.Window window = evnt.Window;

            // Paint the header background if one is assigned and a page is shown.
            if ((headerBackground != null) && (page != null)) {
                // The background is drawn first so the labels and the bottom line are painted over
                // it.
                headerBackground.FillRectangle(window, Style.BaseGC(StateType.Normal), Allocation, page);
            }

            // Paint the rest of the widget.
            base.OnExposeEvent(evnt);
            // The separator is drawn XThickness above the bottom edge so that it stays inside the
            // allocation.
            Style.PaintHline(Style, window, StateType.Normal, Allocation, this, null,
                               Allocation.Left, Allocation.Right, Allocation.Bottom - Style.XThickness);

            // Returning true stops the expose from being handled further.
            return true;
        }
        

        /// <summary>
        /// Gets or sets the page whose contents are being displayed in this widget.
        /// Used primarily for various paintings.
        /// </summary>
        public IWizardPage Page
        {
            get { return page; }
            set { page = value; }
        }


        /// <summary>
        /// Gets or sets an object used to paint the background for the header area.
        /// </summary>
        [System.CLSCompliant(false)]
        public IBackgroundPainter<IWizardPage> HeaderBackground
        {
            get { return headerBackground; }
            set {
                if (headerBackground != value) {
                    headerBackground = value;
                    // A resize is queued, not just a redraw, because the painter's offsets and
                    // orientation change the inner allocation.
                    QueueResize();
                }
            }
        }


        /// <summary>
        /// Receives notification that the widget's size is being negotiated.
        /// </summary>
        /// <remarks>Implemented to mimic the behavior of a Gtk.Bin.</remarks>
        protected override void OnSizeRequested(ref Requisition requisition)
        {
            // Adjust the layout to what is being requested and forward the request.
            layoutMain.Requisition = requisition;
            // The table's request is computed but not returned; the header reports zero so the
            // parent table decides its size.
            layoutMain.SizeRequest();

            // Send empty meaningless data for our requisition.
            requisition.Width = 0;
            // A zero request means the header's height comes from the size request set on it in
            // ApplyBasicSettings.
            requisition.Height = 0;
        }


        /// <summary>
        /// Receives notification that the widget's size has been determined.
        /// </summary>
        /// <param name="allocation">A rectangle stating the dimensions assigned to
        /// the widget.</param>
        protected override void OnSizeAllocated(Gdk.Rectangle allocation)
        {
            // Check if the header is spanning the entire window, then add padding as
            // necessary to produce the proper aesthetic effect.
            BasicSettings settings = basicSettings ?? GtkUtilities.DefaultBasicSettings;
            int padding = Convert.ToInt32(settings.AdjustedWindowPadding);
            if (headerBackground != null) {
                switch (headerBackground.Orientation) {
                    // With a horizontal painter the text is inset by the painter's start and end
                    // offsets plus the padding on each side.
                    case TwoLayeredGUI.Graphics.Orientation.Horizontal:                        
                        // Example: X=0, width 400, StartOffset 10, EndOffset 20, padding 5 gives
                        // x=15 and width 400-10-20-10=360.
                        layoutMain.Allocation = new Gdk.Rectangle(allocation.X + headerBackground.StartOffset + padding,
                                                                     allocation.Y + padding, 
                                                                     allocation.Width - headerBackground.StartOffset - headerBackground.EndOffset - 2 * padding,
                                                                     allocation.Height - padding);
                        break;
                    
                    // With a vertical painter only the top is shifted by StartOffset; EndOffset is
                    // ignored here.
                    case TwoLayeredGUI.Graphics.Orientation.Vertical:
                        layoutMain.Allocation = new Gdk.Rectangle(allocation.X + padding,
                                                                     allocation.Y + headerBackground.StartOffset + padding,
                                                                     allocation.Width - 2 * padding,
                                                                     allocation.Height - padding);
                        break;
                }
            }
            else {
                // Without a painter the text is inset by the padding at the left, right and top,
                // but not at the bottom.
                layoutMain.Allocation = new Gdk.Rectangle(allocation.X + padding,
                                                            allocation.Y + padding,
                                                            allocation.Width - 2 * padding,
                                                            allocation.Height - padding);
            }

            // The base call comes after the child allocation, so this widget's own Allocation is
            // still set to the full rectangle.
            base.OnSizeAllocated(allocation);
        }


        /// <summary>
        /// Processes the addition of a widget to this widget. Implemented to mimic the
        /// behavior of a Gtk.Bin element.
        /// </summary>
        /// <param name="widget">The widget to add.</param>
        protected override void OnAdded(Widget widget)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            // You can only have one child widget.
            if (widget != layoutMain) {
                throw new NotSupportedException();
            }

            widget.Parent = this;
        }


        /// <summary>
        /// Processes the removal of a widget for this widget. Implemented to mimic the
        /// behavior of a Gtk.Bin element.
        /// </summary>
        /// <param name="widget">The widget to remove.</param>
        protected override void OnRemoved(Widget widget)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            widget.Unparent();
        }

      
        /// <summary>
        /// Performs some operation on each of the widget's children.
        /// </summary>
        /// <param name="include_internals">Whether or not to include internal components.</param>
        /// <param name="callback">A method reference to be invoked on each child widget.
        /// Must not be null.</param>
        protected override void ForAll(bool include_internals, global::Gtk.Callback callback)
        {
            if (callback == null) {
                throw new ArgumentNullException("callback");
            }

            // Because our internals are setid for us, we don't care if they want to see internals or not.
            callback(layoutMain);
        }


        /// <summary>
        /// Gets or sets the BasicSettings assigned to this widget.
        /// </summary>
        public BasicSettings BasicSettings
        {
            get { return basicSettings; }
            set {
                if (basicSettings != value) {
                    basicSettings = value;
                    // A resize is queued because the padding read in OnSizeAllocated comes from
                    // these settings.
                    QueueResize();
                }
            }
        }


        #region Constants

        /// <summary>
        /// The table providing main layout for the header components. Must not be null.
        /// </summary>
        private readonly global::Gtk.Table layoutMain = new global::Gtk.Table(2, 1, false);

        /// <summary>
        /// The Gtk.Label holding the title for the header. Must not be null.
        /// </summary>
        private readonly global::Gtk.Label lTitle = new global::Gtk.Label() { Xalign = 0.0f };

        /// <summary>
        /// The Gtk.Label holding the description for the header. Must not be null.
        /// </summary>
        private readonly WrappingLabel lDescription = new WrappingLabel()
                                               { LineWrap = true, LineWrapMode = Pango.WrapMode.Word,
                                                 Xalign = 0.05f };

        #endregion Constants

        #region Variables

        /// <summary>
        /// The header's basic setting object.
        /// </summary>
        private BasicSettings basicSettings;

        /// <summary>
        /// The page whose information this header is displaying.
        /// </summary>
        private IWizardPage page;

        /// <summary>
        /// The IBackgroundPainter object to use to paint the header background.
        /// </summary>
        private IBackgroundPainter<IWizardPage> headerBackground;

        #endregion Variables
    }
}
