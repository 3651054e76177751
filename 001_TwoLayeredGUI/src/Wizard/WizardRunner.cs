/*
 * Drives a wizard built as a tree, where each wizard holds its own pages followed by its own
 * sub-wizards, and shows one page at a time in depth-first order. A stack of WizardState records
 * the path from the root wizard down to the wizard whose page is shown. FindPage walks that stack
 * forward or backward, pushing sub-wizards as it enters them and popping and disposing them as
 * they run out. A page may refuse to be left; the requested move is then kept in leavingPageReason
 * until the page calls LeavePageIfRequested through the controller. Changes that can affect the
 * Back, Next, Cancel or Finish buttons go through DoUpdateButtonStates, which raises
 * UpdateButtonStates only when one of those four flags actually changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TwoLayeredGUI.Wizard
{
	#region
	/// <summary>
	/// Pages reach the runner only through the nested WizardController, which is handed to each
	/// page when it is run.
	/// </summary>
	[Serializable]
	public class WizardRunner<TSettings, TGui> where TSettings : class
	{
		private readonly WizardController controller;

		private readonly Func<IWizardPage, TGui> pageParentFactory;

		/// <summary>
		/// The top entry belongs to the wizard whose page is shown and is then in page mode, since
		/// FindPage returns true only there. Lower entries are ancestors in sub-wizard mode, and
		/// their CurrentIndex names the sub-wizard that is running. An empty stack means no wizard
		/// is active.
		/// </summary>
		private readonly Stack<WizardState> wizardState = new Stack<WizardState>();

		/// <summary>
		/// None when nothing is waiting; a navigation reason when the page refused to be left and
		/// the move is still owed; Pending while LeavePageIfRequested retries that move.
		/// </summary>
		private LeavingPageReason leavingPageReason = LeavingPageReason.None;

		private IActivePage<TGui> currentPage;

		private TSettings currentSettings;

		private WizardGuiFactoryDirectory<TGui> factoryDirectory;

		public event EventHandler<WizardPageEventArgs> EnteringPage;

		public event EventHandler<WizardPageEventArgs> PageChanged;

		public event EventHandler<WizardPageEventArgs> LeavingPage;

		public event EventHandler<WizardPageEventArgs> PageLeft;

		public event EventHandler WizardLaunched;

		public event EventHandler WizardFinished;

		public event EventHandler WizardCanceled;

		public event EventHandler WizardCompleted;

		public event EventHandler UpdateButtonStates;


		/// <summary>
		/// These per-page permissions are copied from the page in EnterPage and can be changed
		/// afterwards through the controller; the Enabled properties combine them with the
		/// navigation state.
		/// </summary>
		private bool allowBack = true;

		private bool allowNext = true;

		/// <summary>
		/// These hold the values last seen by DoUpdateButtonStates. They are null until its first
		/// call, so that call always raises UpdateButtonStates.
		/// </summary>
		private bool? previousBackEnabled;

		private bool? previousNextEnabled;

		private bool? previousCancelEnabled;

		private bool? previousFinishEnabled;

		private bool allowCancel;

		private bool allowFinish;

		private bool pageSettingsValid;

		public WizardRunner(Func<IWizardPage, TGui> pageParentFactory)
		{
			if (pageParentFactory == null)
				throw new ArgumentNullException("pageParentFactory");

			this.pageParentFactory = pageParentFactory;

			controller = new WizardController(this);
		}

		/// <summary>
		/// Passing a null wizard only closes a running wizard and refreshes the buttons. Settings
		/// and factoryDirectory are checked only when a wizard is given.
		/// </summary>
		public void LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<TGui> factoryDirectory)
		{
			// A running wizard is canceled first; if its page refuses to be left, the launch
			// throws instead of starting a second wizard.
			if (IsWizardActive)
			{
				if (!CancelWizard())
				{
					throw new InvalidOperationException("An active wizard is still being displayed.");
				}
			}

			if (wizard != null)
			{
				if (settings == null)
					throw new ArgumentNullException("settings");

				if (factoryDirectory == null)
					throw new ArgumentNullException("factoryDirectory");

				currentSettings = settings;
				this.factoryDirectory = factoryDirectory;

				// The root starts in page mode at index 0; if it has no pages, FindPage moves on
				// into its sub-wizards.
				wizardState.Push(new WizardState(wizard, true));

				if (WizardLaunched != null)
					WizardLaunched(this, new EventArgs());

				// If no wizard in the tree has a page, FindPage has already popped and disposed
				// the root, and the launch is reported as canceled.
				if (FindPage(true))
					EnterPage();

				else
					EndCanceledWizard();
			}

			DoUpdateButtonStates();
		}

		/// <summary>
		/// Permissions are read from the page before EnteringPage fires. The page GUI is then built
		/// under the parent returned by pageParentFactory, and the buttons are refreshed. The page
		/// is shown only after PageChanged.
		/// </summary>
		private void EnterPage()
		{
			WizardState state = wizardState.Peek();

			IWizardPage page = state.Wizard.GetPage(state.CurrentIndex);

			allowBack = page.AllowBack;
			allowNext = page.AllowNext;
			allowCancel = page.AllowCancel;
			allowFinish = page.AllowFinish;

			if (EnteringPage != null)
				EnteringPage(this, new WizardPageEventArgs(page));

			currentPage = state.Wizard.RunPage(controller, state.CurrentIndex, currentSettings, factoryDirectory, pageParentFactory(page));

			DoUpdateButtonStates();

			// Signal that the page has been successfully entered.

			if (PageChanged != null)
				PageChanged(this, new WizardPageEventArgs(currentPage.Page));

			currentPage.ShowPage();
		}

		/// <summary>
		/// Pending does not count as leaving, so while LeavePageIfRequested retries a move the
		/// buttons are not blocked by that move.
		/// </summary>
		private Boolean IsLeavingPage
		{
			get { return leavingPageReason != LeavingPageReason.None && leavingPageReason != LeavingPageReason.Pending; }
		}

		/// <summary>
		/// Retries a move that the current page refused earlier. The reason is set to Pending for
		/// the call, then cleared if the move succeeded, or restored so that a later call can retry
		/// it.
		/// </summary>
		private void LeavePageIfRequested()
		{
			switch (leavingPageReason)
			{
				case LeavingPageReason.None:
				case LeavingPageReason.Pending:
					// We're not expected to do anything. Just return.
					return;

				case LeavingPageReason.SwitchedForward:
					leavingPageReason = LeavingPageReason.Pending;
					if (NextPage())
						leavingPageReason = LeavingPageReason.None;
					else
						leavingPageReason = LeavingPageReason.SwitchedForward;

					return;

				case LeavingPageReason.SwitchedBack:
					leavingPageReason = LeavingPageReason.Pending;
					if (PreviousPage())
						leavingPageReason = LeavingPageReason.None;
					else
						leavingPageReason = LeavingPageReason.SwitchedBack;

					return;

				case LeavingPageReason.Completed:
					leavingPageReason = LeavingPageReason.Pending;
					if (CompleteWizard())
						leavingPageReason = LeavingPageReason.None;
					else
						leavingPageReason = LeavingPageReason.Completed;

					return;

				case LeavingPageReason.Canceled:
					leavingPageReason = LeavingPageReason.Pending;
					if (CancelWizard())
						leavingPageReason = LeavingPageReason.None;
					else
						leavingPageReason = LeavingPageReason.Canceled;

					return;
			}
		}

		/// <summary>
		/// Asks the current page whether it may be left. On refusal the reason is stored, the
		/// buttons are refreshed and false is returned, with the page still open. Otherwise
		/// LeavingPage fires while the page is still current, the page is disposed, and PageLeft
		/// fires afterwards. With no current page the call succeeds at once.
		/// </summary>
		private bool LeavePage(LeavingPageReason reason)
		{
			if (currentPage != null)
			{
				IWizardPage page = currentPage.Page;

				if (!currentPage.LeavePage())
				{
					switch (reason)
					{
						case LeavingPageReason.None:
						case LeavingPageReason.SwitchedForward:
						case LeavingPageReason.SwitchedBack:
						case LeavingPageReason.Canceled:
						case LeavingPageReason.Completed:
							leavingPageReason = reason;
							break;

						// Pending and any undefined value end up here; only a concrete move can be
						// stored as owed.
						default:
							throw new InvalidEnumArgumentException("reason", (int) reason, typeof(LeavingPageReason));
					}

					DoUpdateButtonStates();
					return false;
				}

				if (LeavingPage != null)
					LeavingPage(this, new WizardPageEventArgs(page));

				currentPage.Dispose();

				currentPage = null;

				if (PageLeft != null)
					PageLeft(this, new WizardPageEventArgs(page));

			}

			return true;
		}


		/// <summary>
		/// Both ways of ending raise WizardFinished first. Completion then raises WizardCompleted,
		/// while cancellation raises WizardCanceled. Returns false, with the wizard still running,
		/// when the page refuses to be left.
		/// </summary>
		public Boolean CompleteWizard()
		{
			if (wizardState.IsEmpty())
				throw new InvalidOperationException("There is no current wizard.");

			if (!LeavePage(LeavingPageReason.Completed))
				return false;

			if (WizardFinished != null)
				WizardFinished(this, new EventArgs());

			if (WizardCompleted != null)
				WizardCompleted(this, new EventArgs());

			FinalizeState();

			this.currentSettings = null;
			this.factoryDirectory = null;

			DoUpdateButtonStates();

			return true;

		}

		/// <summary>
		/// Works like CompleteWizard but ends through EndCanceledWizard. Throws when no wizard is
		/// active.
		/// </summary>
		public Boolean CancelWizard()
		{
			if (wizardState.IsEmpty())
				throw new InvalidOperationException("There is no current wizard.");

			if (!LeavePage(LeavingPageReason.Canceled))
				return false;

			EndCanceledWizard();

			return true;
		}

		/// <summary>
		/// Reports the wizard as canceled and releases its state. A launch that finds no page
		/// comes here directly, since there is no page to leave.
		/// </summary>
		private void EndCanceledWizard()
		{
			if (WizardFinished != null)
				WizardFinished(this, new EventArgs());

			if (WizardCanceled != null)
				WizardCanceled(this, new EventArgs());

			FinalizeState();

			this.currentSettings = null;
			this.factoryDirectory = null;

			DoUpdateButtonStates();
		}

		/// <summary>
		/// Disposes every remaining state, innermost first, and clears any owed move so that
		/// nothing carries over into the next launch.
		/// </summary>
		private void FinalizeState()
		{
			leavingPageReason = LeavingPageReason.None;

			while (!wizardState.IsEmpty())
				wizardState.Pop().Dispose();
		}

		/// <summary>
		/// Moves from the top state's CurrentIndex until the top state points at a page, then
		/// returns true; returns false once the stack is empty. Going forward it visits pages, then
		/// sub-wizards in order, each pushed at its start. Going backward it visits sub-wizards
		/// from last to first, each pushed at its end, then pages from last to first. An exhausted
		/// wizard is popped and its parent stepped on or back. Example: from the root's last page
		/// P1 (index 1 of 2), IncIndex gives 2, the root switches to sub-wizard 0, pushes it, and
		/// finds that sub-wizard's page 0.
		/// </summary>
		private bool FindPage(bool forward)
		{
			WizardState state = wizardState.Peek();

			if (forward)
			{
				for (; ; )
				{
					if (state.SubWizard)
					{
						if (state.CurrentIndex < state.Wizard.SubWizardCount)
						{
							state = new WizardState(state.Wizard.GetSubWizard(state.CurrentIndex), true);
							wizardState.Push(state);

							// Continue checking for available pages in them.
						}

						else
						{
							wizardState.Pop().Dispose();

							if (wizardState.IsEmpty())
							{
								// All pages have been exhausted.
								return false;
							}

							state = wizardState.Peek();
							// Proceed one page behind the page invoking this wizard.
							state.IncIndex();
						}
					}

					else
					{
						if (state.CurrentIndex < state.Wizard.PageCount)
						{
							// We found a page to continue. Stop looking.
							return true;
						}

						// When the index is past the last page, the state switches to the
						// sub-wizard list at index 0.
						state.ProceedToSubWizards();
					}
				}
			}

			else
			{
				for (; ; )
				{
					if (state.SubWizard)
					{
						if (state.CurrentIndex >= 0)
						{
							state = new WizardState(state.Wizard.GetSubWizard(state.CurrentIndex), false);
							wizardState.Push(state);

							// Continue checking for available pages in them.
						}

						else
						{
							// Before the first sub-wizard, the state continues at the last page,
							// index PageCount - 1. That is -1 when there are no pages, so the next
							// pass pops this wizard.
							state.ReturnToPages();
						}
					}

					else
					{
						if (state.CurrentIndex >= 0)
						{
							// We found a page to continue. Stop looking.
							return true;
						}

						wizardState.Pop().Dispose();

						if (wizardState.IsEmpty())
						{
							// All pages have been exhausted.
							return false;
						}

						state = wizardState.Peek();
						// Proceed one page behind the page invoking this wizard.
						state.DecIndex();
					}
				}
			}
		}

		/// <summary>
		/// Follows the forward order of FindPage without changing the stack. A next page exists if
		/// the top wizard has another page, if any sub-wizard of the top wizard has pages (all of
		/// them follow its pages), or if any ancestor has a later sub-wizard with pages.
		/// </summary>
		private bool HasNextPage()
		{
			WizardState state = wizardState.Peek();

			if (state.CurrentIndex + 1 < state.Wizard.PageCount)
				return true;

			for (int i = state.Wizard.SubWizardCount - 1; i >= 0; i--)
			{
				if (state.Wizard.GetSubWizard(i).HasPages())
					return true;
			}

			// Stack.ToArray lists the top first, so index 0 is the current wizard and the loop
			// from 1 visits only ancestors.
			WizardState[] allStates = wizardState.ToArray();

			for (int i = 1; i < allStates.Length; i++)
			{
				WizardState higher = allStates[i];
				for (int j = higher.CurrentIndex + 1; j < higher.Wizard.SubWizardCount; j++)
				{
					if (higher.Wizard.GetSubWizard(j).HasPages())
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// In the top wizard, only its own pages come before the current page, so it has a previous
		/// page only at index &gt; 0. An ancestor's pages all precede its running sub-wizard; if it
		/// has none, its earlier sub-wizards are checked.
		/// </summary>
		private bool HasPreviousPage()
		{
			WizardState state = wizardState.Peek();

			if (state.CurrentIndex > 0)
				return true;

			WizardState[] allStates = wizardState.ToArray();

			for (int i = 1; i < allStates.Length; i++)
			{
				WizardState higher = allStates[i];

				if (higher.Wizard.PageCount > 0)
					return true;

				for (int j = higher.CurrentIndex - 1; j >= 0; j--)
				{
					if (higher.Wizard.GetSubWizard(j).HasPages())
						return true;
				}
			}

			return false;
		}

		public Boolean IsWizardActive
		{
			get { return !wizardState.IsEmpty(); }
		}

		public TGui CurrentPageGui
		{
			get { return currentPage != null ? currentPage.Gui : default(TGui); }
		}

		public IWizardPage CurrentPage
		{
			get { return currentPage != null ? currentPage.Page : null; }
		}

		/// <summary>
		/// IsWizardActive is checked first so that HasPreviousPage, and HasNextPage below, never
		/// peek at an empty stack.
		/// </summary>
		public Boolean BackEnabled
		{
			get
			{
				return IsWizardActive && allowBack && HasPreviousPage() && !IsLeavingPage;
			}
		}

		public Boolean NextEnabled
		{
			get
			{
				return IsWizardActive && allowNext && pageSettingsValid && HasNextPage() && !IsLeavingPage;
			}
		}

		/// <summary>
		/// Cancel and Finish depend only on the flags and on an owed move, not on the wizard's
		/// position.
		/// </summary>
		public Boolean CancelEnabled
		{
			get
			{
				return allowCancel && !IsLeavingPage;
			}
		}

		public Boolean FinishEnabled
		{
			get
			{
				return allowFinish && pageSettingsValid && !IsLeavingPage;
			}
		}

		public Boolean AllowBack
		{
			get { return allowBack; }

			set
			{
				// Each setter refreshes the buttons only when the value actually changes.
				if (allowBack != value)
				{
					allowBack = value;
					DoUpdateButtonStates();
				}
			}
		}

		public Boolean AllowNext
		{
			get { return allowNext; }

			set
			{
				if (allowNext != value)
				{
					allowNext = value;
					DoUpdateButtonStates();
				}
			}
		}

		public Boolean AllowCancel
		{
			get { return allowCancel; }

			set
			{
				if (allowCancel != value)
				{
					allowCancel = value;
					DoUpdateButtonStates();
				}
			}
		}

		public Boolean AllowFinish
		{
			get { return allowFinish; }

			set
			{
				if (allowFinish != value)
				{
					allowFinish = value;
					DoUpdateButtonStates();
				}
			}
		}

		public Boolean PageSettingsValid
		{
			get { return pageSettingsValid; }

			set
			{
				if (pageSettingsValid != value)
				{
					pageSettingsValid = value;
					DoUpdateButtonStates();
				}
			}
		}

		/// <summary>
		/// All four flags are compared and cached even after a change is found, so the next call
		/// compares against current values.
		/// </summary>
		private void DoUpdateButtonStates()
		{
			bool changeDetected = false;

			bool back = BackEnabled;
			bool next = NextEnabled;
			bool cancel = CancelEnabled;
			bool finish = FinishEnabled;

			if (previousBackEnabled.HasValue)
			{
				if (previousBackEnabled.Value != back)
					changeDetected = true;
			}
			else
				changeDetected = true;

			previousBackEnabled = back;

			if (previousNextEnabled.HasValue)
			{
				if (previousNextEnabled.Value != next)
					changeDetected = true;
			}
			else
				changeDetected = true;

			previousNextEnabled = next;

			if (previousCancelEnabled.HasValue)
			{
				if (previousCancelEnabled.Value != cancel)
					changeDetected = true;
			}
			else
				changeDetected = true;

			previousCancelEnabled = cancel;

			if (previousFinishEnabled.HasValue)
			{
				if (previousFinishEnabled.Value != finish)
					changeDetected = true;
			}
			else
				changeDetected = true;

			previousFinishEnabled = finish;

			if (changeDetected && UpdateButtonStates != null)
				UpdateButtonStates(this, new EventArgs());

		}

		/// <summary>
		/// On refusal nothing moves and the request is kept for LeavePageIfRequested. Otherwise the
		/// index steps forward and FindPage locates the page. Throws when no page follows;
		/// NextEnabled reports that case through HasNextPage.
		/// </summary>
		public Boolean NextPage()
		{
			WizardState state = wizardState.Peek();

			if (!LeavePage(LeavingPageReason.SwitchedForward))
				return false;

			state.IncIndex();

			if (FindPage(true))
				EnterPage();

			else
				throw new InvalidOperationException("There is no next page.");

			return true;
		}

		/// <summary>
		/// Mirrors NextPage: the index steps back and FindPage searches backward. Throws when no
		/// earlier page exists.
		/// </summary>
		public Boolean PreviousPage()
		{
			WizardState state = wizardState.Peek();

			if (!LeavePage(LeavingPageReason.SwitchedBack))
				return false;

			state.DecIndex();

			if (FindPage(false))
				EnterPage();

			else
				throw new InvalidOperationException("There is no previous page.");

			return true;
		}


		/// <summary>
		/// Holds a position in one wizard: a page index or, once SubWizard is set, a sub-wizard
		/// index. The index may run one step past either end, which FindPage treats as leaving that
		/// list.
		/// </summary>
		[Serializable]
		private sealed class WizardState : IDisposable
		{
			private readonly IRunnableWizard<TSettings> wizard;

			private Int32 currentIndex;

			private Boolean subWizard;

			/// <summary>
			/// With startAtBeginning true the state starts at index 0 in page mode. With false it
			/// starts for backward entry at the last sub-wizard, or at the last page when there are
			/// no sub-wizards.
			/// </summary>
			public WizardState(IRunnableWizard<TSettings> wizard, Boolean startAtBeginning)
			{
				if (wizard == null)
					throw new ArgumentNullException("wizard");

				this.wizard = wizard;

				if (!startAtBeginning)
				{
					if (wizard.SubWizardCount > 0)
					{
						subWizard = true;
						currentIndex = wizard.SubWizardCount - 1;
					}

					else
					{
						currentIndex = wizard.PageCount - 1;
					}
				}
			}

			/// <summary>
			/// FinalizeState and every pop in FindPage call this, releasing the wizard through
			/// DisposeIfRequired.
			/// </summary>
			public void Dispose()
			{
				wizard.DisposeIfRequired();
			}

			public IRunnableWizard<TSettings> Wizard
			{
				get { return wizard; }
			}

			public Int32 CurrentIndex
			{
				get { return currentIndex; }
			}

			public void IncIndex()
			{
				currentIndex++;
			}

			public void DecIndex()
			{
				currentIndex--;
			}

			public Boolean SubWizard
			{
				get { return subWizard; }
			}

			public void ProceedToSubWizards()
			{
				if (subWizard)
					throw new InvalidOperationException("Wizard has already reached sub-wizards.");

				subWizard = true;
				currentIndex = 0;
			}

			public void ReturnToPages()
			{
				if (!subWizard)
					throw new InvalidOperationException("Wizard is still executing pages.");

				subWizard = false;
				currentIndex = wizard.PageCount - 1;
			}
		}


		/// <summary>
		/// Forwards every member to the owning runner, so changes made by a page go through the
		/// same button refresh and leave handling.
		/// </summary>
		[Serializable]
		private class WizardController : IInternalWizardController
		{
			private readonly WizardRunner<TSettings, TGui> owner;

			public WizardController(WizardRunner<TSettings, TGui> owner)
			{
				if (owner == null)
				{
					throw new ArgumentNullException("owner");
				}

				this.owner = owner;
			}

			public Boolean AllowBack
			{
				get { return owner.AllowBack; }

				set { owner.AllowBack = value; }
			}

			public Boolean AllowNext
			{
				get { return owner.AllowNext; }

				set { owner.AllowNext = value; }
			}

			public Boolean AllowCancel
			{
				get { return owner.AllowCancel; }

				set { owner.AllowCancel = value; }
			}

			public Boolean AllowFinish
			{
				get { return owner.AllowFinish; }

				set { owner.AllowFinish = value; }
			}

			public Boolean PageSettingsValid
			{
				get { return owner.PageSettingsValid; }

				set { owner.PageSettingsValid = value; }
			}

			public void UpdateButtonStates()
			{
				owner.DoUpdateButtonStates();
			}

			/// <summary>
			/// The runner's success result is dropped here.
			/// </summary>
			public void NextPage()
			{
				owner.NextPage();
			}

			public void PreviousPage()
			{
				owner.PreviousPage();
			}

			public Boolean CompleteWizard()
			{
				return owner.CompleteWizard();
			}

			public Boolean CancelWizard()
			{
				return owner.CancelWizard();
			}

			public void LeavePageIfRequested()
			{
				owner.LeavePageIfRequested();
			}
		}
	}
	#endregion
}
