using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WinForms.Wizard
{
	/// <summary>
	/// Abstract base class for a <see cref="TwoLayeredGUI.Wizard.WizardPageGuiFactory{TSettings}"/>
	/// producing GUI for a specific <see cref="TwoLayeredGUI.Wizard.WizardPage{TSettings}"/>
	/// sub-class.
	/// </summary>
	/// <typeparam name="TSettings">
	/// The type of the parameter object containing the information to be
	/// handled by the wizard.
	/// </typeparam>
	public abstract class WizardPageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings, Control> where TSettings : class
	{
		/// <summary>
		/// Frees a page's GUI.
		/// </summary>
		/// <param name="controller">
		/// The <see cref="IWizardController{T}"/> controlling the wizard.
		/// </param>
		/// <param name="gui">
		/// The GUI to free.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="controller"/> or <paramref name="gui"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// <paramref name="gui"/> is not of the GUI type of the page associated with
		/// the current factory.
		/// </exception>
		/// <remarks>
		/// Calls <see cref="Control.Dispose"/> on the GUI.
		/// Clients should never invoke this method; the wizard takes care of
		/// calling the method when it's appropriate.
		/// </remarks>
		public sealed override void FreePage(IWizardController<TSettings> controller, Control gui)
		{
			// FinalizePage runs before disposal so that overrides can still read state from the
			// page's controls.
			if (controller == null)
				throw new ArgumentNullException("controller");
			if (gui == null)
				throw new ArgumentNullException("gui");

			FinalizePage(controller, gui);

			// The GUI is detached from its parent before disposal so that the parent's control
			// collection no longer refers to it.
			gui.Parent = null;
			gui.Dispose();
		}

		/// <summary>
		/// Finalizes a page GUI.
		/// </summary>
		/// <param name="controller">
		/// The wizard's <see cref="IWizardController{T}"/>.
		/// </param>
		/// <param name="gui">
		/// The page's GUI.
		/// </param>
		/// <remarks>
		/// This method is called immediately after the page has been
		/// actually left, before its GUI is freed.
		/// </remarks>
		protected virtual void FinalizePage(IWizardController<TSettings> controller, Control gui)
		{
		}
	}


	/// <summary>
	/// Factory for GUIs of <see cref="ChoicePage{TSettings}"/> pages.
	/// </summary>
	/// <typeparam name="TSettings">
	/// The type of the parameter object containing the information to be handled by the wizard.
	/// </typeparam>
	public class ChoicePageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings> where TSettings : class
	{
		/// <summary>
		/// Creates a page GUI.
		/// </summary>
		/// <param name="controller">
		/// The <see cref="TwoLayeredGUI.Wizard.IWizardController{T}"/> controlling the page.
		/// </param>
		/// <param name="parent">
		/// The parent GUI component.
		/// </param>
		/// <returns>
		/// The new page GUI.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="controller"/> or <paramref name="parent"/> is <c>null</c>
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// The page controlled by <paramref name="controller"/> is not of the page
		/// type for which this factory was designed.
		/// </exception>
		public override Control CreatePage(IWizardController<TSettings> controller, Control parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			// GetPage throws InvalidCastException when the controller's page is not a ChoicePage.
			var page = GetPage<ChoicePage<TSettings>>(controller);

			var result = new Panel{Dock = DockStyle.Fill};

			if (page.ShowAsList)
			{
				Label lTopDesc = null;
				if (!string.IsNullOrEmpty(page.TopDesc))
					lTopDesc = new Label
					{
						Parent = result,
						Text = page.TopDesc,
						AutoSize = true,
						UseMnemonic = false,
						Location = new Point(0, 0)
					};

				Label lBottomDesc = null;
				if (!string.IsNullOrEmpty(page.BottomDesc))
					lBottomDesc = new Label
					{
						Parent = result,
						Text = page.BottomDesc,
						AutoSize = true,
						UseMnemonic = false,
						Left = 0
					};

				var choiceList = new ListBox
				{
					Parent = result,
					Left = 0
				};
				// Each item wraps its option together with the option's display text, so the list
				// box shows the text while keeping the option object.
				choiceList.Items.AddRange(page.Options.Select(option => new NamedObject<BooleanValue>(option, option.Text.Text)).Cast<object>().ToArray());
				choiceList.SelectedIndexChanged += (sender, e) => { page.FireChoiceChanged(controller, choiceList.SelectedIndex); };

				// Layout is recalculated on every resize. The labels wrap to the panel width, and
				// the list takes the height left between them.
				result.SizeChanged += (sender, e) =>
					{
						var descHeight = 0;
						var footDescHeight = 0;

						if (lTopDesc != null)
						{
							// A maximum width equal to the panel width with a height of 0 makes
							// the auto-sized label wrap without a height limit. Its Height is then
							// read after wrapping.
							lTopDesc.SetWrappingMaximumSize(new Size(result.Width, 0));
							descHeight = lTopDesc.Height + Convert.ToInt32(WinFormsUtilities.DefaultBasicSettings.AdjustedVControlSpacing);
						}

						if (lBottomDesc != null)
						{
							lBottomDesc.SetWrappingMaximumSize(new Size(result.Width, 0));
							footDescHeight = lBottomDesc.Height + Convert.ToInt32(WinFormsUtilities.DefaultBasicSettings.AdjustedVControlSpacing);
							// The bottom label sits flush with the panel's lower edge, and its
							// spacing is reserved between it and the list.
							lBottomDesc.Top = result.Height - lBottomDesc.Height;
						}

						choiceList.Size = new Size(result.Width, result.Height - descHeight - footDescHeight);
						choiceList.Top = descHeight;
					};

				// Setting SelectedIndex raises SelectedIndexChanged only when the index actually
				// changes. The explicit call below therefore makes sure the page is notified of
				// the initial choice in every case.
				choiceList.SelectedIndex = page.LoadChoice(controller);
				page.FireChoiceChanged(controller, choiceList.SelectedIndex);
			}
			else
			{
				var choicePanel = new ExclusiveOptionPanel(page.Options)
					{
						Parent = result,
						TopDesc = page.TopDesc,
						BottomDesc = page.BottomDesc
					};
				// Only an option becoming set is reported, so the paired deselection of the
				// previous option does not trigger a second notification.
				choicePanel.OptionChanged += (sender, e) => { if (e.State) page.FireChoiceChanged(controller, e.Index); };
				result.SizeChanged += (sender, e) =>
				{
					choicePanel.Width = result.ClientSize.Width;
					// The option panel is centered vertically. For example, a panel height of 300
					// and an option height of 100 give a Top of 100.
					choicePanel.Top = (result.Height - choicePanel.Height) / 2;
				};

				choicePanel.SelectedIndex = page.LoadChoice(controller);
				page.FireChoiceChanged(controller, choicePanel.SelectedIndex);
			}

			return result;
		}

		/// <summary>
		/// Finalizes a page GUI.
		/// </summary>
		/// <param name="controller">
		/// The wizard's <see cref="IWizardController{T}"/>.
		/// </param>
		/// <param name="gui">
		/// The page's GUI.
		/// </param>
		/// <remarks>
		/// This method is called immediately after the page has been
		/// actually left, before its GUI is freed.
		/// </remarks>
		protected override void FinalizePage(IWizardController<TSettings> controller, Control gui)
		{
			var page = GetPage<ChoicePage<TSettings>>(controller);
			// The first child that is an option panel or a list box supplies the stored choice.
			// CreatePage adds exactly one of the two.
			foreach (var child in gui.Controls)
			{
				var panel = child as ExclusiveOptionPanel;
				if (panel != null)
				{
					page.StoreChoice(controller, panel.SelectedIndex);
					break;
				}

				var listBox = child as ListBox;
				if (listBox != null)
				{
					page.StoreChoice(controller, listBox.SelectedIndex);
					break;
				}
			}

			base.FinalizePage(controller, gui);
		}
	}


	[CLSCompliant(false)]
	[SuppressMessage("Microsoft.Design", "CA1014:MarkAssembliesWithClsCompliant", Justification = "CLS-compliant architecture with compliant interface; only non-compliant implementation.")]
	public class ProgressPageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings> where TSettings : class
	{
		/// <summary>
		/// This panel stacks the status message, the progress bar with an optional progress label,
		/// and an optional details box.
		/// </summary>
		private class ProgressPanel : Panel
		{
			private readonly Label lMessage = new Label
			{
				Left = 0,
				Top = 0,
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
				AutoSize = true
			};
			private readonly ProgressBar pbProgress = new ProgressBar
			{
				Left = 0,
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
			};
			private readonly Label lProgress;
			private readonly TextBox tbDetails;

			private readonly ProgressPage<TSettings> page;

			private bool workCompleted, workCanceled;

			private ProgressController progressController;


			public ProgressPanel(ProgressPage<TSettings> page)
			{
				if (page == null)
					throw new ArgumentNullException("page");

				this.page = page;

				this.lMessage.Parent = this;
				this.lMessage.Width = this.Width;
				using (var g = this.lMessage.CreateGraphics())
				{
					// The height is measured with "Gg" so that it covers both the ascender and the
					// descender of the font.
					this.lMessage.Height = Convert.ToInt32(g.MeasureString("Gg", this.lMessage.Font).Height);
				}


				this.pbProgress.Parent = this;
				this.pbProgress.Minimum = page.Minimum;
				this.pbProgress.Maximum = page.Maximum;
				this.pbProgress.Value = this.pbProgress.Minimum;

				if (page.ShowProgressLabel)
				{
					this.lProgress = new Label
					{
						Parent = this,
						AutoSize = true,
						Anchor = AnchorStyles.Top | AnchorStyles.Right
					};
					this.UpdateProgressWidth();
				}
				else
				{
					this.pbProgress.Width = this.Width;
				}

				if (page.ShowDetails)
				{
					this.tbDetails = new TextBox
					{
						Parent = this,
						Anchor = WinFormsUtilities.AllAnchors,
						ReadOnly = true,
						ScrollBars = ScrollBars.Vertical,
						Multiline = true,
						Left = 0,
						Width = this.Width
					};
				}

				this.UpdateVPos();
			}


			private void UpdateVPos()
			{
				if (this.tbDetails == null)
				{
					// Without a details box, the message and bar block is centered vertically,
					// with a gap of 5 between them. For example, a height of 100, a message of 15
					// and a bar of 23 give a Top of (100-15-5-23)/2 = 28.
					this.lMessage.Top = (this.Height - this.lMessage.Height - 5 - (this.lProgress != null ? Math.Max(this.lProgress.Height, this.pbProgress.Height) : this.pbProgress.Height)) / 2;
				}

				var vLine2 = this.lMessage.Bottom + 5;
				if (this.lProgress != null)
				{
					// The shorter of the bar and the label is centered against the taller one on
					// the same line.
					if (this.pbProgress.Height > this.lProgress.Height)
					{
						this.pbProgress.Top = vLine2;
						this.lProgress.Top = vLine2 + (this.pbProgress.Height - this.lProgress.Height) / 2;
					}
					else
					{
						this.lProgress.Top = vLine2;
						this.pbProgress.Top = vLine2 + (this.lProgress.Height - this.pbProgress.Height) / 2;
					}
				}
				else
				{
					this.pbProgress.Top = vLine2;
				}

				if (this.tbDetails != null)
				{
					// The details box fills everything below the bar; its all-side anchor then
					// keeps it sized when the panel resizes.
					this.tbDetails.Top = this.pbProgress.Bottom + 5;
					this.tbDetails.Height = this.Height - this.tbDetails.Top;
				}
			}

			private void UpdateProgressWidth()
			{
				if (this.lProgress != null)
				{
					this.lProgress.Left = this.Width - this.lProgress.Width;
					// The label is right-aligned, and the bar takes the remaining width minus a
					// gap of 4.
					this.pbProgress.Width = this.Width - this.lProgress.Width - 4;
				}
			}


			/// <summary>
			/// Handles the <see cref="Control.SizeChanged"/> event.
			/// </summary>
			/// <param name="e">
			/// An <see cref="EventArgs"/> object containing information about the event occurrence.
			/// </param>
			protected override void OnSizeChanged(EventArgs e)
			{
				// With a details box, the layout stays top-aligned and the anchors handle
				// resizing, so positions are recomputed only in the centered layout.
				if (this.tbDetails == null)
				{
					this.UpdateVPos();
				}

				base.OnSizeChanged(e);
			}

			public void PageDisplayed(object sender, WizardControllerEventArgs<TSettings> e)
			{
				if (e == null)
					throw new ArgumentNullException("e");

				// A new controller is created each time the page is shown, and both flags are
				// reset so that an earlier run does not affect this one.
				this.progressController = new ProgressController(this, e.Controller)
				{
					Minimum = this.page.Minimum,
					Maximum = this.page.Maximum
				};

				workCanceled = false;
				workCompleted = false;
				this.progressController.StartProcess();
			}

			public void LeavingPage(object sender, WizardControllerCancelEventArgs<TSettings> e)
			{
				// The first leave attempt while work is still running cancels the navigation and
				// terminates the work. FinishWork then completes the leave through
				// LeavePageIfRequested.
				if (!workCompleted && !workCanceled)
				{
					workCanceled = true;
					e.Cancel = true;

					this.progressController.TerminateProcess();
				}

				progressController = null;
			}

			#region ProgressController sub-class
			private class ProgressController : ProgressIndicatorControllerBase
			{
				private readonly ProgressPanel owner;
				private readonly IWizardController<TSettings> wizardController;

				public ProgressController(ProgressPanel owner, IWizardController<TSettings> wizardController)
				{
					if (owner == null)
						throw new ArgumentNullException("owner");
					if (wizardController == null)
						throw new ArgumentNullException("wizardController");

					this.owner = owner;
					this.wizardController = wizardController;
				}


				protected override void UpdateStatusMessage()
				{
					owner.lMessage.Text = StatusMessage;
				}

				protected override void UpdateDetails()
				{
					// Updates run under the controller's lock so that detail and progress changes
					// do not interleave.
					lock (LockObject)
					{
						if (this.HasMoreDetails && owner.tbDetails != null)
						{
							owner.tbDetails.Text += Environment.NewLine + this.GetNextDetail();
							owner.tbDetails.SelectionStart = owner.tbDetails.Text.Length;
							owner.tbDetails.ScrollToCaret();
						}
					}
				}

				protected override void UpdateProgress()
				{
					lock (LockObject)
					{
						// The value is clamped into the bar's range, because ProgressBar throws
						// when the value lies outside Minimum and Maximum.
						owner.pbProgress.Value = Math.Min(Maximum, Math.Max(Minimum, Progress));
						if (owner.lProgress != null && owner.page.ProgressFormattingFunc != null)
						{
							owner.lProgress.Text = owner.page.ProgressFormattingFunc(Minimum, Maximum, Progress);
							owner.UpdateProgressWidth();
						}
					}
				}

				protected override void DoWork()
				{
					owner.page.DoWork(this, wizardController.Settings);
				}

				protected override void FinishWork(bool completed)
				{
					// Work counts as completed only when it was not canceled, and CompleteWork is
					// told which of the two cases applies.
					if (!owner.workCanceled)
						owner.workCompleted = true;
					owner.page.CompleteWork(wizardController, owner.workCanceled);
					wizardController.LeavePageIfRequested();
				}
			}
			#endregion
		}

		public override Control CreatePage(IWizardController<TSettings> controller, Control parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			var page = this.GetPage<ProgressPage<TSettings>>(controller);

			var result = new ProgressPanel(page)
				{
					Dock = DockStyle.Fill
				};

			// The panel listens to the controller's events. FinalizePage removes these handlers so
			// the controller stops calling into a disposed panel.
			controller.PageShown += result.PageDisplayed;
			controller.LeavingPage += result.LeavingPage;

			return result;
		}

		protected override void FinalizePage(IWizardController<TSettings> controller, Control gui)
		{
			// The cast throws InvalidCastException when the GUI was not created by this factory.
			var gui2 = (ProgressPanel)gui;

			controller.PageShown -= gui2.PageDisplayed;
			controller.LeavingPage -= gui2.LeavingPage;

			base.FinalizePage(controller, gui);
		}
	}


	/// <summary>
	/// Factory for GUIs of <see cref="SummaryPage{TSettings}"/> pages.
	/// </summary>
	/// <typeparam name="TSettings">
	/// The type of the parameter object containing the information to be handled by the wizard.
	/// </typeparam>
	[CLSCompliant(false)]
	public class SummaryPageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings> where TSettings : class
	{
		/// <summary>
		/// Creates a page GUI.
		/// </summary>
		/// <param name="controller">
		/// The <see cref="TwoLayeredGUI.Wizard.IWizardController{T}"/> controlling the page.
		/// </param>
		/// <param name="parent">
		/// The parent GUI component.
		/// </param>
		/// <returns>
		/// The new page GUI.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="controller"/> or <paramref name="parent"/> is <c>null</c>
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// The page controlled by <paramref name="controller"/> is not of the page
		/// type for which this factory was designed.
		/// </exception>
		public override Control CreatePage(IWizardController<TSettings> controller, Control parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			var page = GetPage<SummaryPage<TSettings>>(controller);

			var pnResult = new Panel { Dock = DockStyle.Fill };
			var summaryBox = new TextBox
			{
				ReadOnly = true,
				Multiline = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Parent = pnResult,
				Dock = DockStyle.Fill
			};

			// WordWrap is off and both scrollbars are on, so the summary keeps its original line
			// layout.
			summaryBox.Text = page.LoadSummary(controller);

			return pnResult;
		}
	}
}
