/*
 * Hosts a WizardRunner inside a user control and turns its callbacks and events into WinForms
 * layout. The runner asks RetrievePageContentsPane for a page's container, which also switches
 * between side bar and header and sets the page colour. PageChanged then docks the page's control
 * into that pane, and LeavingPage removes it. Button clicks call runner methods, and the runner's
 * UpdateButtonStates copies its enabled flags onto the four buttons. Setting BasicSettings or any
 * button definition rebuilds all four buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.WinForms.Graphics;
using Font = System.Drawing.Font;

namespace TwoLayeredGUI.WinForms.Wizard
{
    /// <summary>
    /// Runs a wizard inside a control: text pages show a side bar, the other pages a header with
    /// their title and description; below the page area are the Back, Next, Cancel and Finish
    /// buttons.
    /// </summary>
    public sealed class WizardDisplay<TSettings> : UserControl, IWizardDisplay<TSettings, Control>
        where TSettings : class
    {
        /// <summary>
        /// The runner holds the wizard state; this control only displays it.
        /// </summary>
        private readonly WizardRunner<TSettings, Control> runner;
        private readonly Panel sideBar = new Panel { Dock = DockStyle.Left };
        private readonly Panel pageHeader = new Panel { Dock = DockStyle.Top };
        private readonly Label headerTitle = new Label { AutoSize = true, UseMnemonic = false, Location = new Point(10, 8), BackColor = Color.Transparent };
        private readonly Label headerDescription = new Label { AutoSize = true, UseMnemonic = false, BackColor = Color.Transparent };
        private readonly Panel contentsPane = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        /// <summary>
        /// A bold copy of the control's font at construction, owned here and disposed in Dispose.
        /// </summary>
        private readonly Font headerTitleFont;
        /// <summary>
        /// Null means the defaults, which are reached through ActualBasicSettings; the public
        /// getter still returns null in that case.
        /// </summary>
        private BasicSettings basicSettings;
        /// <summary>
        /// A null painter means the matching static default, which is chosen at paint time.
        /// </summary>
        private IBackgroundPainter<IWizardPage> sideBarBackground;
        private IBackgroundPainter<IWizardPage> headerBackground;
        private Color textBackColor = SystemColors.Window;
        private Color settingsBackColor = SystemColors.Control;
        /// <summary>
        /// A null definition means the stock button in CreateButtons.
        /// </summary>
        private ButtonDef backButtonDef, nextButtonDef, cancelButtonDef, finishButtonDef;
        /// <summary>
        /// Replaced on every CreateButtons call; UpdateButtonState dereferences them, so they must
        /// exist before the runner raises UpdateButtonStates.
        /// </summary>
        private Button bBack, bNext, bCancel, bFinish;

        public WizardDisplay()
        {
            // The runner calls RetrievePageContentsPane to get the container for each page it
            // shows.
            runner = new WizardRunner<TSettings, Control>(RetrievePageContentsPane);
            // Re-raised with this control as sender, so subscribers never see the runner.
            runner.WizardCanceled += (sender, e) => { if (WizardCanceled != null) WizardCanceled(this, e); };
            runner.WizardCompleted += (sender, e) => { if (WizardCompleted != null) WizardCompleted(this, e); };
            runner.PageChanged += DisplayPage;
            runner.LeavingPage += HidePage;
            runner.UpdateButtonStates += (sender, e) => UpdateButtonState();

            // Built from the control's Font at this moment; a later Font change does not reach the
            // title.
            headerTitleFont = new Font(Font, FontStyle.Bold);
            headerTitle.Font = headerTitleFont;
            pageHeader.Controls.Add(headerTitle);
            pageHeader.Controls.Add(headerDescription);
            // Rewraps the description whenever the header's width changes.
            pageHeader.SizeChanged += (sender, e) => WrapHeaderDescription();
            // The painter is resolved at each paint, so a painter setter only has to invalidate.
            pageHeader.Paint += (sender, e) => PaintBackground(e.Graphics, pageHeader, headerBackground ?? DefaultHeaderBackground);
            sideBar.Paint += (sender, e) => PaintBackground(e.Graphics, sideBar, sideBarBackground ?? DefaultSideBarBackground);
            // A line separates the buttons from the page.
            buttonBar.Paint += (sender, e) => e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, buttonBar.Width, 0);

            // Docked controls are laid out from the last added to the first.
            Controls.Add(contentsPane);
            Controls.Add(pageHeader);
            Controls.Add(sideBar);
            // Added last, so it is docked first: the bar spans the full width at the bottom, the
            // side bar takes the remaining height on the left, the header sits to its right at the
            // top, and the contents pane fills the rest.
            Controls.Add(buttonBar);
            // The buttons exist before any runner event can reach UpdateButtonState.
            CreateButtons();
            ApplyBasicSettings();
        }

        private static readonly IBackgroundPainter<IWizardPage> DefaultSideBarBackground =
            new GradientBackgroundPainter<IWizardPage>(Color.Navy, Color.Blue, TwoLayeredGUI.Graphics.Orientation.Vertical);

        private static readonly IBackgroundPainter<IWizardPage> DefaultHeaderBackground =
            new SolidBackgroundPainter<IWizardPage>(Color.White, TwoLayeredGUI.Graphics.Orientation.Horizontal);

        private void PaintBackground(System.Drawing.Graphics graphics, Control area, IBackgroundPainter<IWizardPage> painter)
        {
            IWizardPage page = runner.CurrentPage;
            // Nothing is painted while no page is current, for example before a wizard is
            // launched.
            if (page != null)
                painter.FillRectangle(graphics, area.ClientRectangle, page);
        }

        private BasicSettings ActualBasicSettings
        {
            get { return basicSettings ?? WinFormsUtilities.DefaultBasicSettings; }
        }

        private void ApplyBasicSettings()
        {
            BasicSettings settings = ActualBasicSettings;
            // For example, with padding 8 and offset 5, the contents pane gets 16 on each side and
            // 5 above and below, and the button bar gets 8 on each side, 5 on top and 8 on the
            // bottom.
            int padding = Convert.ToInt32(settings.AdjustedWindowPadding);
            int offset = Convert.ToInt32(settings.AdjustedButtonBarOffset);
            sideBar.Width = Convert.ToInt32(settings.AdjustedAdornerSideBarWidth);
            pageHeader.Height = Convert.ToInt32(settings.AdjustedHeaderBarHeight);
            // Depends on the title's current Bottom, which is fixed at 8 plus its height.
            headerDescription.Location = new Point(20, headerTitle.Bottom + 4);
            contentsPane.Padding = new Padding(padding * 2, offset, padding * 2, offset);
            buttonBar.Padding = new Padding(padding, offset, padding, padding);
        }

        public BasicSettings BasicSettings
        {
            get { return basicSettings; }
            set
            {
                // A reference check: assigning the same object again skips the rebuild, and
                // assigning null reverts to the defaults.
                if (basicSettings != value)
                {
                    basicSettings = value;
                    ApplyBasicSettings();
                    CreateButtons();
                }
            }
        }

        public Color TextBackColor
        {
            get { return textBackColor; }
            set
            {
                textBackColor = value;
                // Only recolours while a page is current; otherwise RetrievePageContentsPane
                // applies the colour when the next page appears.
                UpdatePageColor();
            }
        }

        public Color SettingsBackColor
        {
            get { return settingsBackColor; }
            set
            {
                settingsBackColor = value;
                UpdatePageColor();
            }
        }

        public IBackgroundPainter<IWizardPage> SideBarBackground
        {
            get { return sideBarBackground; }
            set
            {
                sideBarBackground = value;
                // Repaints with the new painter; assigning null brings back the default.
                sideBar.Invalidate();
            }
        }

        public IBackgroundPainter<IWizardPage> HeaderBackground
        {
            get { return headerBackground; }
            set
            {
                headerBackground = value;
                pageHeader.Invalidate();
            }
        }

        public ButtonDef BackButton
        {
            get { return backButtonDef; }
            set
            {
                backButtonDef = value;
                // Each definition setter rebuilds all four buttons, not only the one that changed.
                CreateButtons();
            }
        }

        public ButtonDef NextButton
        {
            get { return nextButtonDef; }
            set
            {
                nextButtonDef = value;
                CreateButtons();
            }
        }

        public ButtonDef CancelButton
        {
            get { return cancelButtonDef; }
            set
            {
                cancelButtonDef = value;
                CreateButtons();
            }
        }

        public ButtonDef FinishButton
        {
            get { return finishButtonDef; }
            set
            {
                finishButtonDef = value;
                CreateButtons();
            }
        }

        private Button CreateButton(ButtonDef definition, Action action)
        {
            // The definition builds the control from the effective settings; only the click
            // handler is added here.
            Button button = definition.CreateControl(ActualBasicSettings);
            button.Click += (sender, e) => action();
            return button;
        }

        /// <summary>
        /// Builds the four buttons anew from their definitions; a definition left null takes the
        /// stock button.
        /// </summary>
        private void CreateButtons()
        {
            foreach (Control button in buttonBar.Controls)
                button.Dispose();
            buttonBar.Controls.Clear();
            bBack = CreateButton(backButtonDef ?? ButtonDef.PreviousButton, () => runner.PreviousPage());
            bNext = CreateButton(nextButtonDef ?? ButtonDef.NextButton, () => runner.NextPage());
            bCancel = CreateButton(cancelButtonDef ?? ButtonDef.CancelButton, () => runner.CancelWizard());
            bFinish = CreateButton(finishButtonDef ?? ButtonDef.FinishButton, () => runner.CompleteWizard());
            // The bar flows from the right, so the buttons read Back, Next, Cancel, Finish.
            buttonBar.Controls.AddRange(new Control[] { bFinish, bCancel, bNext, bBack });
            // Rebuilt buttons take the runner's current enabled state, so a rebuild in the middle
            // of a wizard keeps the right buttons enabled.
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            bBack.Enabled = runner.BackEnabled;
            bNext.Enabled = runner.NextEnabled;
            bCancel.Enabled = runner.CancelEnabled;
            bFinish.Enabled = runner.FinishEnabled;
            // Raised on every update, since CanClearWizard reads the same CancelEnabled flag as
            // the Cancel button.
            if (CanClearWizardChanged != null)
                CanClearWizardChanged(this, new EventArgs());
        }

        private Control RetrievePageContentsPane(IWizardPage page)
        {
            // Every page gets the one shared contents pane; only the chrome around it changes.
            if (page == null)
                throw new ArgumentNullException("page");
            // Text pages show the side bar, the other pages the header with title and description.
            bool textPage = page.Kind == WizardPageKind.TextPage;
            sideBar.Visible = textPage;
            pageHeader.Visible = !textPage;
            headerTitle.Text = page.Title;
            headerDescription.Text = page.Description;
            WrapHeaderDescription();
            // The pane colour follows the page kind, with the same choice as UpdatePageColor.
            contentsPane.BackColor = textPage ? textBackColor : settingsBackColor;
            sideBar.Invalidate();
            pageHeader.Invalidate();
            return contentsPane;
        }

        private void WrapHeaderDescription()
        {
            // The description may be as wide as the header minus its left margin on both sides;
            // for example, a header 500 wide with the description at Left 20 wraps at 460.
            headerDescription.SetWrappingMaximumSize(new Size(pageHeader.Width - 2 * headerDescription.Left, 0));
        }

        private void UpdatePageColor()
        {
            IWizardPage page = runner.CurrentPage;
            if (page != null)
                contentsPane.BackColor = page.Kind == WizardPageKind.TextPage ? textBackColor : settingsBackColor;
        }

        private void DisplayPage(object sender, WizardPageEventArgs e)
        {
            Control contents = runner.CurrentPageGui;
            // A control that already sits in the pane is not reparented; it is only docked to
            // fill.
            if (contents.Parent != contentsPane)
                contents.Parent = contentsPane;
            contents.Dock = DockStyle.Fill;
        }

        private void HidePage(object sender, WizardPageEventArgs e)
        {
            Control contents = runner.CurrentPageGui;
            // Tolerates a page that has no GUI, or whose GUI has been moved elsewhere.
            if (contents != null && contents.Parent == contentsPane)
                contentsPane.Controls.Remove(contents);
        }

        public void LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<Control> factoryDirectory)
        {
            runner.LaunchWizard(wizard, settings, factoryDirectory);
        }

        public bool ClearWizard()
        {
            // Short-circuits: with no active wizard it returns true without cancelling; otherwise
            // the runner's cancel result decides, so a refused cancel returns false.
            return !runner.IsWizardActive || runner.CancelWizard();
        }

        public bool CanClearWizard
        {
            // Changes to this value are announced through CanClearWizardChanged from
            // UpdateButtonState.
            get { return runner.CancelEnabled; }
        }

        public event EventHandler CanClearWizardChanged;

        public event EventHandler WizardCompleted;

        public event EventHandler WizardCanceled;

        protected override void Dispose(bool disposing)
        {
            // The font is released only on an explicit dispose; base.Dispose handles the child
            // controls.
            if (disposing)
                headerTitleFont.Dispose();
            base.Dispose(disposing);
        }
    }
}
