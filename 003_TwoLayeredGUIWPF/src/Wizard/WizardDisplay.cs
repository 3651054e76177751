using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WPF.Wizard
{
	/// <summary>
	/// A control that can display wizards.
	/// </summary>
	/// <typeparam name="TSettings">The wizard settings type. Must be a reference type.</typeparam>
	public sealed class WizardDisplay<TSettings> : System.Windows.Controls.Control,
		IWizardDisplay<TSettings, UIElement>,
		IWizardDisplayButtons
		where TSettings : class
	{
		/// <summary>
		/// The runner for the wizard.
		/// </summary>
		private readonly WizardRunner<TSettings, UIElement> runner;

		/// <summary>
		/// The static constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "The metadata cannot be overridden in a field initializer.")]
		static WizardDisplay()
		{
			// Static members of a generic type exist once per closed type, so each TSettings gets
			// its own registration; the owner types differ, so reusing the name "SideBar" does not
			// clash. This property is separate from the viewer's own SideBar property, which the
			// constructor links to it.
			SideBarProperty = DependencyProperty.Register("SideBar",
				typeof(UIElement),
				typeof(WizardDisplay<TSettings>));

			// The display itself never takes keyboard focus, so focus goes to elements inside the
			// viewer's template.
			FocusableProperty.OverrideMetadata(
				typeof(WizardDisplay<TSettings>),
				new FrameworkPropertyMetadata(false));
		}

		/// <summary>The DependencyProperty for the <see cref="SideBar"/> property.</summary>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "That would mean there could be no generic dependency object types.")]
		public static readonly DependencyProperty SideBarProperty;

		#region Control Layout Definitions

		/// <summary>
		/// The internal viewer used for displaying the wizard pages to the user.
		/// </summary>
		private readonly WizardViewer viewer = new WizardViewer();

		/// <summary>
		/// The commands used for interacting with the wizard.
		/// </summary>
		private readonly WizardCommand[] wizardCommands;

		#endregion

		/// <summary>
		/// Creates and initializes a new instance of the <see cref="WizardDisplay&lt;TSettings&gt;" /> class.
		/// </summary>
		public WizardDisplay()
		{
			// Field initializers run before this body, so viewer is already constructed here. The
			// callback only succeeds once the viewer's template has been applied, because
			// RetrievePageParent throws otherwise.
			runner = new WizardRunner<TSettings, UIElement>(viewer.RetrievePageParent);
			// The order of this array matters: indices 0 to 3 are handed out below as Previous,
			// Next, Cancel and Finish. Reordering it here means updating those indices too.
			wizardCommands = new WizardCommand[]
				{
					new BackCommand(runner),
					new NextCommand(runner),
					new CancelCommand(runner),
					new FinishCommand(runner),
				};

			viewer.PreviousCommand = wizardCommands[0];
			viewer.NextCommand = wizardCommands[1];
			viewer.CancelCommand = wizardCommands[2];
			viewer.FinishCommand = wizardCommands[3];

			// Links the viewer's SideBar to this control's SideBar, so a sidebar set on the
			// display reaches the viewer's template.
			WPFUtilities.CreateBinding(viewer, WizardViewer.SideBarProperty, this, SideBarProperty);

			// This registers the viewer as the single visual child and goes with
			// VisualChildrenCount and GetVisualChild. Without it the viewer would not be part of
			// the visual tree, so it would neither render nor receive input.
			AddVisualChild(viewer);

			// UpdateButtonState raises CanExecuteChanged on all four commands and then
			// CanClearWizardChanged.
			runner.UpdateButtonStates += UpdateButtonState;
			// The runner's events are re-raised with this control as sender, so subscribers see
			// the display rather than the runner.
			runner.WizardCanceled += delegate(object sender, EventArgs e) { if (WizardCanceled != null) WizardCanceled(this, e); };
			runner.WizardCompleted += delegate(object sender, EventArgs e) { if (WizardCompleted != null) WizardCompleted(this, e); };
			// LeavingPage clears the shown element. PageChanged then sets both the page and its
			// element from the runner's current state, not from the event arguments.
			runner.PageChanged += DisplayPage;
			runner.LeavingPage += HidePage;
		}

		/// <summary>
		/// Gets the number of visual child elements within this element.
		/// </summary>
		protected override int VisualChildrenCount
		{
			// There is always exactly one child, the viewer; this must match GetVisualChild.
			get { return 1; }
		}

		/// <summary>
		/// Overrides <see cref="M:System.Windows.Media.Visual.GetVisualChild(System.Int32)"/>, and returns a child at the specified index from a collection of child elements.
		/// </summary>
		/// <param name="index">The zero-based index of the requested child element in the collection.</param>
		/// <returns>
		/// The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.
		/// </returns>
		protected override Visual GetVisualChild(int index)
		{
			if (index == 0)
			{
				return viewer;
			}

			// Any index other than 0 falls through to the base implementation, which throws for
			// out-of-range indices.
			return base.GetVisualChild(index);
		}

		#region BasicSettings

		/// <summary>
		/// Gets or sets the basic settings used by wizard components to impose certain layout restrictions.
		/// Cannot be <see langword="null"/>.
		/// </summary>
		public BasicSettings BasicSettings
		{
			get
			{
				// The value lives on the viewer. Its validation callback rejects null, so setting
				// null throws ArgumentException.
				return viewer.BasicSettings;
			}
			set
			{
				viewer.BasicSettings = value;
			}
		}

		#endregion

		#region Clearing the Wizard

		/// <summary>
		/// Cancels the wizard (affecting all data), unless it was not running previously.
		/// Calls any event handlers attached to <see cref="WizardCanceled"/> in the process.
		/// This is equal to calling <see cref="IWizardDisplay{TSettings, TUIElement}.ClearWizard"/>,
		/// it is provided for ease of use when designing a UI based around wizards.
		/// </summary>
		/// <returns>
		/// A value indicating whether the wizard was running originally and has now been canceled;
		/// and whether the finished event handlers have been successfully fired.
		/// This always equals the current value of the <see cref="CanClearWizard"/> property before cancelation.
		/// </returns>
		public bool ClearWizard()
		{
			// With no active wizard this returns true without cancelling anything. CancelWizard is
			// only called, and its result only returned, when a wizard is active.
			return !runner.IsWizardActive || runner.CancelWizard();
		}

		#endregion

		#region Launching the Wizard

		/// <summary>
		/// Runs the specified <paramref name="wizard"/> with the specified <paramref name="settings"/>.
		/// This method does not explicitly start a new wizard if an existing wizard is running.
		/// </summary>
		/// <param name="wizard">The wizard to launch. Can't be <see langword="null"/>.</param>
		/// <param name="settings">A object containing any options of the wizard.</param>
		/// <param name="factoryDirectory">The directory used for locating the factories which are used to initialize the pages' GUI elements.</param>
		public void LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<UIElement> factoryDirectory)
		{
			// Whether an already running wizard is replaced is decided by the runner, not here.
			runner.LaunchWizard(wizard, settings, factoryDirectory);
		}

		#endregion

		#region Button Commands

		/// <summary>
		/// Locally handles the <see cref="WizardRunner{TSettings, TUIElement}.UpdateButtonStates" /> event by updating the action buttons.
		/// </summary>
		private void UpdateButtonState()
		{
			// Each command raises CanExecuteChanged so that bound buttons re-query CanExecute,
			// which reads the runner's matching Enabled flag.
			foreach (WizardCommand command in wizardCommands)
			{
				command.UpdateState();
			}

			// CanClearWizard reads runner.CancelEnabled, which may change with any button update.
			// The event is therefore raised on every update, even when the value stayed the same.
			if (CanClearWizardChanged != null) { CanClearWizardChanged(this, new EventArgs()); }
		}

		/// <summary>
		/// Locally handles the <see cref="WizardRunner{TSettings, TUIElement}.UpdateButtonStates" /> event by updating the action buttons.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments (which are empty).</param>
		private void UpdateButtonState(object sender, EventArgs e)
		{
			// Call local method.
			UpdateButtonState();
		}

		#region WizardCommand Class

		/// <summary>
		/// An implementation of the <see cref="ICommand"/> interface for commands
		/// used in the internal logic of the <see cref="WizardDisplay{TSettings}" /> type.
		/// </summary>
		private abstract class WizardCommand : ICommand
		{
			/// <summary>
			/// The wizard runner which forms the basis of this command.
			/// </summary>
			private readonly WizardRunner<TSettings, UIElement> owner;

			/// <summary>
			/// Gets the wizard runner which forms the basis of this command.
			/// </summary>
			public WizardRunner<TSettings, UIElement> Owner
			{
				get { return this.owner; }
			}

			/// <summary>
			/// Executes the behavior of this command.
			/// </summary>
			protected abstract void Execute();
			
			/// <summary>
			/// Determines whether this command can be executed.
			/// </summary>
			/// <returns>
			/// True if the command can be executed.
			/// </returns>
			protected abstract bool CanExecute();

			/// <summary>
			/// Initializes a new instance of the <see cref="WizardCommand"/> class.
			/// </summary>
			/// <param name="owner">The owner of this command. Cannot be <see langword="null"/>.</param>
			/// <exception cref="ArgumentNullException">owner is <see langword="null"/>.</exception>
			protected WizardCommand(WizardRunner<TSettings, UIElement> owner)
			{
				// Every command depends on its runner, so a null owner is rejected at
				// construction.
				if (owner == null) { throw new ArgumentNullException("owner"); }

				this.owner = owner;
			}

			#region ICommand Members

			/// <summary>Occurs when changes occur that affect whether or not the command should execute.</summary>
			public event EventHandler CanExecuteChanged;

			/// <summary>
			/// Defines the method to be called when the command is invoked.
			/// </summary>
			/// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to <see langword="null" />.</param>
			public void Execute(object parameter)
			{
				// The command parameter is ignored; the action depends only on the owning runner.
				this.Execute();
			}

			/// <summary>
			/// Defines the method that determines whether the command can execute in its current state.
			/// </summary>
			/// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to <see langword="null" />.</param>
			/// <returns>
			/// <see langword="true" /> if this command can be executed; otherwise, <see langword="false" />.
			/// </returns>
			public bool CanExecute(object parameter)
			{
				// The parameter is ignored here as well; enabling depends only on the runner's
				// state.
				return this.CanExecute();
			}

			/// <summary>
			/// Updates the state of the command by firing the <see cref="CanExecuteChanged"/> event handlers.
			/// </summary>
			public void UpdateState()
			{
				// Buttons bound to the command subscribe here, and this event makes them
				// re-evaluate CanExecute.
				if (CanExecuteChanged != null)
				{
					CanExecuteChanged(this, EventArgs.Empty);
				}
			}

			#endregion
		}

		/// <summary>
		/// Represents a command for navigating to the previous page.
		/// </summary>
		private sealed class BackCommand : WizardCommand
        {
			/// <summary>
			/// Initializes a new instance of the <see cref="BackCommand"/> class.
			/// </summary>
			/// <param name="owner">The owner of this command. Cannot be <see langword="null"/>.</param>
			public BackCommand(WizardRunner<TSettings, UIElement> owner)
				: base(owner)
			{
			}

            /// <summary>
            /// Executes the behavior of this command.
            /// </summary>
            protected override void Execute()
            {
                Owner.PreviousPage();
            }

            /// <summary>
            /// Determines whether this command can be executed.
            /// </summary>
            /// <returns>
            /// True if the command can be executed.
            /// </returns>
            protected override bool CanExecute()
            {
				return Owner.BackEnabled;
            }
        }

		/// <summary>
		/// Represents a command for navigating to the next page.
		/// </summary>
		private sealed class NextCommand : WizardCommand
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="NextCommand"/> class.
			/// </summary>
			/// <param name="owner">The owner of this command. Cannot be <see langword="null"/>.</param>
			public NextCommand(WizardRunner<TSettings, UIElement> owner)
				: base(owner)
			{
			}

			/// <summary>
			/// Executes the behavior of this command.
			/// </summary>
			protected override void Execute()
			{
				Owner.NextPage();
			}

			/// <summary>
			/// Determines whether this command can be executed.
			/// </summary>
			/// <returns>
			/// True if the command can be executed.
			/// </returns>
			protected override bool CanExecute()
			{
				return Owner.NextEnabled;
			}
		}

		/// <summary>
		/// Represents a command for canceling the wizard.
		/// </summary>
		private sealed class CancelCommand : WizardCommand
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="CancelCommand"/> class.
			/// </summary>
			/// <param name="owner">The owner of this command. Cannot be <see langword="null"/>.</param>
			public CancelCommand(WizardRunner<TSettings, UIElement> owner)
				: base(owner)
			{
			}

			/// <summary>
			/// Executes the behavior of this command.
			/// </summary>
			protected override void Execute()
			{
				// The result of CancelWizard is discarded. Whether the command can run at all
				// comes from CancelEnabled.
				Owner.CancelWizard();
			}

			/// <summary>
			/// Determines whether this command can be executed.
			/// </summary>
			/// <returns>
			/// True if the command can be executed.
			/// </returns>
			protected override bool CanExecute()
			{
				return Owner.CancelEnabled;
			}
		}

		/// <summary>
		/// Represents a command for finishing the wizard.
		/// </summary>
		private sealed class FinishCommand : WizardCommand
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="FinishCommand"/> class.
			/// </summary>
			/// <param name="owner">The owner of this command. Cannot be <see langword="null"/>.</param>
			public FinishCommand(WizardRunner<TSettings, UIElement> owner)
				: base(owner)
			{
			}

			/// <summary>
			/// Executes the behavior of this command.
			/// </summary>
			protected override void Execute()
			{
				Owner.CompleteWizard();
			}

			/// <summary>
			/// Determines whether this command can be executed.
			/// </summary>
			/// <returns>
			/// True if the command can be executed.
			/// </returns>
			protected override bool CanExecute()
			{
				return Owner.FinishEnabled;
			}
		}

		#endregion

		#endregion

		#region Controlling Page Display

		/// <summary>
		/// Changes the page which is displayed on the user interface.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void DisplayPage(object sender, WizardPageEventArgs e)
		{
			// The page and its element are both read from the runner, so they always describe the
			// same current page.
			viewer.CurrentPage = runner.CurrentPage;
			viewer.CurrentPageElement = runner.CurrentPageGui;
		}

		/// <summary>
		/// Updates the page hierarchy to reflect that a page is no longer displayed
		/// (typically after a <see cref="DisplayPage"/> event).
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void HidePage(object sender, WizardPageEventArgs e)
		{
			// Between leaving one page and the PageChanged for the next, the viewer holds no page
			// element.
			viewer.CurrentPageElement = null;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the wizard is completed (and all related events have processed successfully).
		/// </summary>
		public event EventHandler WizardCompleted;

		/// <summary>
		/// Occurs when the wizard is canceled (and all related events have processed successfully).
		/// </summary>
		public event EventHandler WizardCanceled;

		/// <summary>
		/// Occurs when the value of the <see cref="CanClearWizard"/> changes.
		/// </summary>
		public event EventHandler CanClearWizardChanged;

		#endregion

		#region Interface Properties

		/// <summary>
		/// Gets a value indicating whether the wizard has been canceled from its start point and whether the <see cref="ClearWizard"/>
		/// method may be called without any loss of data. If this value is <see langword="false"/>, calls to <see cref="ClearWizard"/>
		/// will have no effect.
		/// </summary>
		public Boolean CanClearWizard
		{
			// This is the same flag that enables the cancel command, so CanClearWizard and the
			// cancel button always agree.
			get { return runner.CancelEnabled; }
		}

		#endregion

		#region Control Layout

		#region SideBar

		/// <summary>
		/// Gets or sets the element contained in the wizard sidebar.
		/// </summary>
		public UIElement SideBar
		{
			// The value stored here reaches the viewer through the binding set up in the
			// constructor.
			get { return (UIElement)GetValue(SideBarProperty); }
			set { SetValue(SideBarProperty, value); }
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Gets or sets a button for returning to the previous page. Null values are treated as
		/// commands to hide the button. The button is hidden when the previous page doesn't exist.
		/// </summary>
		public ButtonDef BackButton
		{
			get
			{
				return viewer.PreviousButton;
			}
			set
			{
				viewer.PreviousButton = value;
			}
		}

		/// <summary>
		/// Gets or sets a button for advancing to the next page. Null values are treated as
		/// commands to hide the button. The button is hidden when the next page doesn't exist.
		/// </summary>
		public ButtonDef NextButton
		{
			get
			{
				return viewer.NextButton;
			}
			set
			{
				viewer.NextButton = value;
			}
		}

		/// <summary>
		/// Gets or sets a button for causing the wizard to fail. Null values are treated as
		/// commands to hide the button. The button is hidden on the last page and when the wizard is
		/// deactivated (without a success or a fail).
		/// </summary>
		public ButtonDef CancelButton
		{
			get
			{
				return viewer.CancelButton;
			}
			set
			{
				viewer.CancelButton = value;
			}
		}

		/// <summary>
		/// Gets or sets a button for causing the wizard to succeed. Null values are treated as
		/// commands to hide the button. The button is hidden on all pages except the last and when
		/// the wizard is deactivated (without a success or a fail).
		/// </summary>
		public ButtonDef FinishButton
		{
			get
			{
				return viewer.FinishButton;
			}
			set
			{
				viewer.FinishButton = value;
			}
		}

		#endregion

		#endregion
	}
}
