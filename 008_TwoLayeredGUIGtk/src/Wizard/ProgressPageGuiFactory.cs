namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;

	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// GUI factory for progress pages.
	/// </summary>
	/// <typeparam name="TSettings">The settings class. This should be a class that holds the results of the sequence of
	/// wizard pages.</typeparam>
	[System.CLSCompliant (false)]
	public class ProgressPageGuiFactory<TSettings>: WizardPageGuiFactory<TSettings> where TSettings: class
	{
		/// <summary>
		/// Class that presents a progress page to the user.
		/// </summary>
		private class ProgressPanel: global::Gtk.Table
		{
			/// <summary>
			/// The wizard page whose results are being displayed. This may be <c>null</c>.
			/// </summary>
			private readonly ProgressPage<TSettings> page;

			/// <summary>
			/// Label for the progress message.
			/// </summary>
			private readonly global::Gtk.Label lMessage;

			/// <summary>
			/// The progress bar.
			/// </summary>
			private readonly global::Gtk.ProgressBar pbProgress;

			/// <summary>
			/// The widget that holds the detail message. Used only when the page defines details.
			/// </summary>
			private global::Gtk.TextView tvDetails;

			/// <summary>
			/// The scrolled window that holds the detail message widget. Used only when the page defines details.
			/// </summary>
			private global::Gtk.ScrolledWindow swDetails;

			/// <summary>
			/// Indicates whether the work finished before the user had the opportunity to cancel the page.
			/// </summary>
			private bool workCompleted;

			/// <summary>
			/// Indicates whether the user canceled the process before it was completed.
			/// </summary>
			private bool workCanceled;

			/// <summary>
			/// Interface between the GUI and the object that performs the work.
			/// </summary>
			private ProgressController progressController;

			/// <summary>
			/// Initializes a new instance of the <see cref="ProgressPageGuiFactory{TSettings}.ProgressPanel"/> class.
			/// </summary>
			/// <param name = "page">The page that the instance will display.</param>
			public ProgressPanel(ProgressPage<TSettings> page): base(3, 1, false)
			{
				lMessage = new global::Gtk.Label()
					{
						UseUnderline = true,
						Text = "",
						Xalign = 0.0F
					};

				pbProgress = new global::Gtk.ProgressBar();

				// The panel draws into its parent's window instead of creating its own GDK window.
				WidgetFlags |= global::Gtk.WidgetFlags.NoWindow;
				// The page field stays null when the raw-pointer constructor is used, so no detail
				// log is created in that case.
				this.page = page;
				InitializeWidget();
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ProgressPageGuiFactory{TSettings}.ProgressPanel"/> class.
			/// </summary>
			/// <remarks>This constructor is required to allow this object to be a custom control.</remarks>
			public ProgressPanel(IntPtr raw): base(raw)
			{
				lMessage = new global::Gtk.Label()
					{
						UseUnderline = true,
						Text = "",
						Xalign = 0.0F
					};

				pbProgress = new global::Gtk.ProgressBar();

				WidgetFlags |= global::Gtk.WidgetFlags.NoWindow;
				InitializeWidget();
			}

			/// <summary>
			/// Initializes the widget.
			/// </summary>
			private void InitializeWidget()
			{
				// The message sits in row 0 and the progress bar in row 1, with vertical spacing
				// taken from the default basic settings under the message.
				var alMessage = new global::Gtk.Alignment(0.0F, 0, 1, 1)
					{
						BottomPadding = Convert.ToUInt32(GtkUtilities.DefaultBasicSettings.AdjustedVControlSpacing)
					};
				alMessage.Child = lMessage;
				GtkUtilities.AttachInCell(this, alMessage, 0, 0, GtkUtilities.AllAttachOptions,
				                          global::Gtk.AttachOptions.Fill | global::Gtk.AttachOptions.Shrink);
				GtkUtilities.AttachInCell(this, pbProgress, 0, 1, GtkUtilities.AllAttachOptions,
				                          global::Gtk.AttachOptions.Fill | global::Gtk.AttachOptions.Shrink);
				// Both fields are reset here so that a page without details leaves them null,
				// which the update callbacks test before writing text.
				tvDetails = null;
				swDetails = null;

				// The detail log goes in row 2 only when a page is present and asks for details;
				// otherwise the third row of the table stays empty.
				if (page != null && page.ShowDetails)
				{
					tvDetails = new global::Gtk.TextView() {Editable = false};
					swDetails = new global::Gtk.ScrolledWindow()
					{
						HscrollbarPolicy = global::Gtk.PolicyType.Always,
						VscrollbarPolicy = global::Gtk.PolicyType.Always,
						ShadowType = global::Gtk.ShadowType.In
					};
					swDetails.Add(tvDetails);
					var alScroller = new global::Gtk.Alignment(0.0F, 0, 1, 1)
					{
						TopPadding = Convert.ToUInt32(GtkUtilities.DefaultBasicSettings.AdjustedButtonBarOffset)
					};
					alScroller.Add(swDetails);
					Attach(alScroller, 0, 1, 2, 3, GtkUtilities.AllAttachOptions, GtkUtilities.AllAttachOptions, 0, 0);
				}
			}

			/// <summary>
			/// Called when the page is displayed.
			/// </summary>
			/// <param name="sender">The object that fired the event.</param>
			/// <param name="e">Arguments for the event.</param>
			public void PageDisplayed(object sender, WizardControllerEventArgs<TSettings> e)
			{
				if (e == null)
					{ throw new ArgumentNullException("e"); }

				// A new controller is built each time the page is shown, so one run's state never
				// carries into the next display of the page.
				progressController = new ProgressController(this, e.Controller)
				{
					Minimum = page.Minimum,
					Maximum = page.Maximum
				};

				// Both flags are cleared before the work starts, because FinishWork may run on the
				// UI thread as soon as the process begins.
				workCanceled = false;
				workCompleted = false;
				progressController.StartProcess();
			}

			/// <summary>
			/// Called when the page is about to be stopped being displayed.
			/// </summary>
			/// <param name="sender">The object that fired the event.</param>
			/// <param name="e">Arguments for the event.</param>
			public void LeavingPage(object sender, WizardControllerCancelEventArgs<TSettings> e)
			{
				// While work is still running, the first attempt to leave is refused and the work
				// is asked to stop; FinishWork later calls LeavePageIfRequested to complete the
				// move.
				if (!workCompleted && !workCanceled)
				{
					workCanceled = true;
					e.Cancel = true;
					progressController.TerminateProcess();
				}
				// The controller is dropped even when leaving was refused, so a second LeavingPage
				// call before FinishWork runs would dereference null.
				progressController = null;
			}

			/// <summary>
			/// Class that manages progress indicators during an asynchronous process.
			/// </summary>
			private class ProgressController : ProgressIndicatorControllerBase
			{
				/// <summary>
				/// The panel that owns the instance.
				/// </summary>
				private readonly ProgressPanel owner;

				/// <summary>
				/// The wizard page whose progress is being managed.
				/// </summary>
				private readonly IWizardController<TSettings> wizardController;

				/// <summary>
				/// Initializes a new instance of the <see cref="ProgressPageGuiFactory{TSettings}.ProgressPanel.ProgressController"/> class.
				/// </summary>
				/// <param name="owner">The object that will own the instance. The instance will call UI operations on this
				/// value.</param>
				/// <param name="wizardController">The wizard controlling object.</param>
				public ProgressController(ProgressPanel owner, IWizardController<TSettings> wizardController)
				{
					if (owner == null)
						{ throw new ArgumentNullException("owner"); }
					if (wizardController == null)
						{ throw new ArgumentNullException("wizardController"); }
					this.owner = owner;
					this.wizardController = wizardController;
				}

				/// <summary>
				/// Updates the status message.
				/// </summary>
				protected override void UpdateStatusMessage()
				{
					// Background work calls this method, so the label update is queued onto the
					// GTK main loop, which is the only thread that may touch widgets.
					global::Gtk.Application.Invoke (delegate(object source, EventArgs e) {
						lock (LockObject)
						{
							if (owner.lMessage != null)
								{ owner.lMessage.Text = StatusMessage ?? ""; }
						}
					});
				}

				/// <summary>
				/// Updates the details list.
				/// </summary>
				protected override void UpdateDetails()
				{
					global::Gtk.Application.Invoke (delegate(object sender, EventArgs e) {
						lock (LockObject)
						{
							// Each queued call appends at most one detail, so one call is needed
							// for each detail the worker adds.
							if (HasMoreDetails && owner.tvDetails != null)
							{
								global::Gtk.TextBuffer tb = owner.tvDetails.Buffer;
								tb.Text += Environment.NewLine + GetNextDetail();
								// Scrolling to the insert mark keeps the newest line in view.
								owner.tvDetails.ScrollToMark(owner.tvDetails.Buffer.InsertMark, 0, false, 0, 0);
							}
						}
					});
				}

				/// <summary>
				/// Updates the progress information indicators.
				/// </summary>
				protected override void UpdateProgress()
				{
					global::Gtk.Application.Invoke (delegate(object sender, EventArgs e) {
						lock (LockObject)
						{
							if (owner.pbProgress == null)
								{ return; }

							// Progress is compared with the width of the range. For example, with
							// Minimum 10, Maximum 110 and Progress 25 the fraction is 0.25, and
							// values at or above 100 are clamped to 1.0. A range of zero always
							// gives 1.0, because any Progress of 0 or more is at least the range.
							int range = Maximum - Minimum;
							if (Progress >= range)
								{ owner.pbProgress.Fraction = 1.0; }
							else
							{
								owner.pbProgress.Fraction = (double)Progress / (double)range;
							}

							// Display the progress percentage if required and possible.
							if (owner.page.ShowProgressLabel && owner.page.ProgressFormattingFunc != null)
								{ owner.pbProgress.Text = owner.page.ProgressFormattingFunc(Minimum, Maximum, Progress); }
						}
					});
				}

				/// <summary>
				/// Performs the work of the task.
				/// </summary>
				protected override void DoWork()
				{
					// This runs on the worker and hands the page both the controller, for
					// reporting progress, and the settings that the wizard is filling in.
					owner.page.DoWork(this, wizardController.Settings);
				}

				/// <summary>
				/// Called when the work completes normally or is aborted.
				/// </summary>
				/// <param name="completed"><c>true</c> if the work is completed normally, <c>false</c> if it was
				/// canceled.</param>
				protected override void FinishWork(bool completed)
				{
					// The callback is queued onto the GTK thread so that it reads workCanceled
					// after any LeavingPage call that was already handled there.
					global::Gtk.Application.Invoke (delegate(object source, EventArgs e) {
						if (!owner.workCanceled)
							{ owner.workCompleted = true; }
						// The page is told whether the user cancelled, whatever value the
						// completed argument carries.
						owner.page.CompleteWork(wizardController, owner.workCanceled);
						wizardController.LeavePageIfRequested();
					});
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressPageGuiFactory{TSettings}"/> class.
		/// </summary>
		public ProgressPageGuiFactory() :base()
		{
		}

		/// <summary>
		/// Creates the GUI object that corresponds to the page.
		/// </summary>
		/// <param name="controller">The wizard controller that abstracts the process across all of the pages.</param>
		/// <param name="parent">The parent widget object.</param>
		/// <returns>The GUI object, cast as an object. This cannot be <c>null</c>.</returns>
		/// <exception cref="ArgumentNullException">Thrown when one of the required arguments is <c>null</c>.</exception>
		/// <exception cref="InvalidCastException">Thrown when the <see cref="IWizardController{TSettings}.Page"/>
		/// property of <paramref name="controller"/> does not correspond to a page of the expected type.</exception>
		public override global::Gtk.Widget CreatePage(IWizardController<TSettings> controller, global::Gtk.Widget parent)
		{
			if (parent == null)
				{ throw new ArgumentNullException("parent"); }

			// GetPage throws InvalidCastException when the controller's current page is not a
			// progress page.
			ProgressPage<TSettings> page = GetPage<ProgressPage<TSettings>>(controller);

			ProgressPanel panel = new ProgressPanel(page);
			// These handlers must be removed in FinalizePage; otherwise the controller keeps the
			// panel alive and drives a stale panel.
			controller.PageShown += panel.PageDisplayed;
			controller.LeavingPage += panel.LeavingPage;
			return panel;
		}

		/// <summary>
		/// Detaches events that have previously attached to <paramref name="gui"/>.
		/// </summary>
		/// <param name="controller">The wizard controller that abstracts the process across all of the pages.</param>
		/// <param name="gui">The GUI widget. This cannot be <c>null</c>.</param>
		protected override void FinalizePage(IWizardController<TSettings> controller, global::Gtk.Widget gui)
		{
			// Handlers are removed before the base cleanup, so no page event can reach the panel
			// while it is being torn down.
			ProgressPanel panel = (ProgressPanel)gui;
			controller.PageShown -= panel.PageDisplayed;
			controller.LeavingPage -= panel.LeavingPage;
			base.FinalizePage(controller, gui);
		}
	}
}
