using System;
using System.Drawing;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using WWU = TwoLayeredGUI.WinForms.Wizard.WinFormsWizardUtilities;
using TwoLayeredGUI.WinForms.Graphics;

namespace TwoLayeredGUI.WinForms.Wizard {
	/// <summary>
	/// A class that contains a Windows Forms form in which a wizard is displayed as the dialog's primary contents.
	/// 
	/// This is the primary Windows Forms display for wizards---it is responsible for connecting an
	/// <see cref="IRunnableWizard{TSettings}"/> and its settings object (of type <c><typeparamref name="TSettings"/></c>)
	/// to the underlying Windows Forms elements It allows wizards of any types to be easily launched and executed.
	/// </summary>
	/// <typeparam name="TSettings">The type that contains settings modified by the controlled wizards.</typeparam>
	/// <seealso cref="WinFormsWizardUtilities.LaunchWinFormsWizard{TSettings}"/>
	/// <seealso cref="IWizardController{TSettings}"/>
	/// <seealso cref="IWizardDialog{TSettings, TGuiContainer}"/>
	/// <seealso cref="IRunnableWizard{TSettings}"/>
	public sealed class WizardDialog<TSettings>: IDisposable, IWizardDialog<TSettings, Control>, IWizardDisplayButtons where TSettings: class {
		/// <summary>
		/// The dialog in which the wizard is currently being executed.
		/// </summary>
		private Form currentDialog;
		/// <summary>
		/// The wizard's windows that is currently being displayed.
		/// </summary>
		private WizardDisplay<TSettings> display;

		/// <summary>
		/// The background color for the wizard's text area.
		/// </summary>
		private Color textBackColor = SystemColors.Window;
		/// <summary>
		/// The background color for the wizard's settings area.
		/// </summary>
		private Color settingsBackColor = SystemColors.Control;
		/// <summary>
		/// The configurable object that contains general purpose settings pertinent to Windows Forms graphics.
		/// </summary>
		private BasicSettings basicSettings;

		/// <summary>
		/// Overrides the default side bar background painter for the wizard pages.
		/// </summary>
		private IBackgroundPainter<IWizardPage> sideBarBackground;
		/// <summary>
		/// Overrides the default header background painter for the wizard pages.
		/// </summary>
		private IBackgroundPainter<IWizardPage> headerBackground;
		
		/// <inheritdoc />
		/// <remarks>Closes and disposes of the contained <see cref="Form"/>, if that exists.</remarks>
		public void Dispose() {
			// Safe to call more than once; later calls find no dialog and do nothing.
			if(currentDialog != null) {
				currentDialog.Dispose();
				currentDialog = null;
				display = null;
			}
		}
		/// <inheritdoc />
		void IWizardDisplay<TSettings, Control>.LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<Control> factoryDirectory) {
			LaunchWizard(wizard, settings, factoryDirectory);
		}
		/// <inheritdoc cref="IWizardDisplay{TSettings,TGuiContainer}.LaunchWizard" />
		/// <remarks>This method uses <see cref="WinFormsWizardUtilities.FactoryDirectory"/> as the factory directory.</remarks>
		public bool LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings) {
			// A null wizard passes a null directory, which still clears the display and returns
			// false.
			return LaunchWizard(wizard, settings, (wizard == null ? null : WinFormsWizardUtilities.FactoryDirectory));
		}
		/// <inheritdoc cref="IWizardDisplay{TSettings,TGuiContainer}.LaunchWizard" />
		/// <seealso cref="WinFormsWizardUtilities.LaunchWinFormsWizard{TSettings}"/>
		public bool LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings, WizardGuiFactoryDirectory<Control> factoryDirectory) {
			// Ensure that the settings are provided if there's a wizard.
			if(wizard != null && settings == null) { throw new ArgumentNullException("settings"); }

			// Clear the current wizard contents.
			ClearWizard();
			if(wizard != null) {
				// Construct the new dialog to display.
				currentDialog = new Form();
				// A fixed-size dialog without minimize or maximize keeps the display at the size
				// set from the basic settings.
				currentDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				currentDialog.MaximizeBox = false;
				currentDialog.MinimizeBox = false;
				currentDialog.StartPosition = FormStartPosition.CenterScreen;
				currentDialog.Text = this.title;

				// The finally block disposes the form even if building the display or ShowDialog
				// throws.
				try {
					// Create the wizard display to launch the wizard.
					CreateDisplay();
					// The display is sized in CreateDisplay, so the client size below matches it.
					display.Parent = currentDialog;
					// Quick mechanism to ensure that this.ClearWizard() is only called once during cancelation.
					bool leavingDialog = false;

					// Connect events for display closing.
					display.WizardCompleted += delegate {
						// Setting DialogResult on a modal form closes it, and leavingDialog keeps
						// the Closing handler from clearing the wizard a second time. It is set
						// first, because Mono raises Closing from within the DialogResult setter.
						leavingDialog = true;
						currentDialog.DialogResult = DialogResult.OK;
					};
					display.WizardCanceled += delegate {
						leavingDialog = true;
						currentDialog.DialogResult = DialogResult.Cancel;
					};

					// Size the dialog.
					currentDialog.ClientSize = new Size(display.Width, display.Height);

					// Launch the wizard when the dialog is fully shown.
					currentDialog.Shown += delegate {
						// Launching only after Shown means the wizard starts once the window is
						// visible and laid out.
						display.LaunchWizard(wizard, settings, factoryDirectory);
					};

					// Assign the completion checker.
					display.CanClearWizardChanged += delegate {
						// Caches the display's value so CanClearWizard stays readable after the
						// display is released.
						this.canClearWizard = display.CanClearWizard;
						if(CanClearWizardChanged != null) {
							CanClearWizardChanged(this, new EventArgs());
						}
					};

					// Assign the dialog closing event to ensure that we can actually exit.
					currentDialog.Closing += delegate(Object sender, System.ComponentModel.CancelEventArgs e) {
						// Closing is blocked while the display reports that it cannot be cleared,
						// for example during a step that must finish.
						if(!display.CanClearWizard) {
							e.Cancel = true;
						}
						else if(!leavingDialog) {
							// Close the wizard when this is requested.  The clean operation will finish quickly
							// because CanClearWizard was true at form entry.
							// This is only done once to ensure that dialog closing is quick.
							e.Cancel = !display.ClearWizard();
							leavingDialog = true;
						}
					};

					// Execute the dialog.
					return (currentDialog.ShowDialog() == DialogResult.OK);
				}
				finally {
					// Close and dispose the dialog that's been created.
					if(currentDialog != null) {
						currentDialog.Dispose();
					}
					// currentDialog is nulled here, but display keeps pointing at the finished
					// display until the next launch.
					currentDialog = null;
				}
			}
			else {
				// No wizard is available to be launched.
				return false;
			}
		}
		/// <summary>
		/// Copies every stored appearance setting onto a fresh display, so settings made before
		/// launch take effect.
		/// </summary>
		private void CreateDisplay() {
			// Create the new wizard display.
			display = new WizardDisplay<TSettings>();

			// Apply the display's color settings.
			display.TextBackColor = textBackColor;
			display.SettingsBackColor = settingsBackColor;

			// Apply the dialog's background painters to the display.
			display.SideBarBackground = sideBarBackground;
			display.HeaderBackground = headerBackground;

			// Apply the dialog's button definitions to the display.
			display.BackButton = backButtonDef;
			display.NextButton = nextButtonDef;
			display.CancelButton = cancelButtonDef;
			display.FinishButton = finishButtonDef;

			// Apply the dialog's basic settings to the display.
			ApplyBasicSettings();
		}
		
		/// <inheritdoc />
		public BasicSettings BasicSettings {
			get {
				return basicSettings;
			}
			set {
				// Reference comparison; setting the same instance again does not reapply.
				if(this.basicSettings != value) {
					this.basicSettings = value;
					ApplyBasicSettings();
				}
			}
		}
		private void ApplyBasicSettings() {
			// Get the correct BasicSettings instance.
			BasicSettings settings = basicSettings ?? WinFormsUtilities.DefaultBasicSettings;
			if(display != null) {
				// Update the wizard display to meet the new minimum width and height values.
				display.Width = Convert.ToInt32(settings.AdjustedRestrictedMinDialogBoxWidth);
				display.Height = Convert.ToInt32(settings.AdjustedRestrictedMinDialogBoxHeight);

				// Apply the settings to the display.
				display.BasicSettings = basicSettings;
			}
		}
		/// <inheritdoc cref="IWizardDisplay{TSettings,TGuiContainer}.ClearWizard" />
		/// <remarks>This prompts the user to close the window unless an exit is guaranteed.</remarks>
		public bool ClearWizard() {
			// With no open dialog there is nothing to close, so clearing always succeeds.
			if(currentDialog != null) {
				// Offer to have the display exit gracefully.
				if(!display.ClearWizard()) { return false; }

				// Forcefully close the dialog.
				currentDialog.Close();
				currentDialog.Dispose();
				currentDialog = null;
				display = null;
			}
			// A graceful exit is guaranteed.
			return true;
		}
		
		/// <inheritdoc />
		public Color TextBackColor {
			get {
				return textBackColor;
			}
			set {
				// Assigning an equal colour does nothing and does not touch the display.
				if(this.textBackColor != value) {
					this.textBackColor = value;

					// Ensure that the apply the colors to the display.
					if(display != null) {
						display.TextBackColor = textBackColor;
					}
				}
			}
		}
		/// <inheritdoc />
		public Color SettingsBackColor {
			get {
				return settingsBackColor;
			}
			set {
				if(this.settingsBackColor != value) {
					this.settingsBackColor = value;

					// Ensure that the apply the colors to the display.
					if(display != null) {
						display.SettingsBackColor = settingsBackColor;
					}
				}
			}
		}
		/// <inheritdoc />
		public IBackgroundPainter<IWizardPage> SideBarBackground {
			get {
				return sideBarBackground;
			}
			set {
				if(this.sideBarBackground != value) {
					this.sideBarBackground = value;

					// Ensure that the apply the painter to the display.
					if(display != null) {
						display.SideBarBackground = sideBarBackground;
					}
				}
			}
		}
		/// <inheritdoc />
		public IBackgroundPainter<IWizardPage> HeaderBackground {
			get {
				return headerBackground;
			}
			set {
				if(this.headerBackground != value) {
					this.headerBackground = value;

					// Ensure that the apply the painter to the display.
					if(display != null) {
						display.HeaderBackground = headerBackground;
					}
				}
			}
		}

		/// <summary>
		/// The most recent value of <see cref="WizardDisplay{TSettings}.CanClearWizard"/> reported by the
		/// visible wizard display, which is <c>false</c> by default.
		/// </summary>
		private bool canClearWizard;
		/// <inheritdoc />
		public bool CanClearWizard {
			get {
				return canClearWizard;
			}
		}
		/// <inheritdoc />
		public event EventHandler CanClearWizardChanged;

		/// <summary>
		/// The dialog's title.
		/// </summary>
		private string title;
		/// <inheritdoc />
		public string Title {
			get {
				return title;
			}
			set {
				if(title != value) {
					title = value;
					// Update the contained dialog's title.
					if(currentDialog != null) {
						currentDialog.Text = title;
					}
				}
			}
		}

		/// <summary>
		/// Button setters always forward to the display, even when the value is unchanged.
		/// </summary>
		private ButtonDef backButtonDef;
		/// <inheritdoc />
		public ButtonDef BackButton {
			get {
				return backButtonDef;
			}
			set {
				backButtonDef = value;
				// Assign the new value to the current display.
				if(display != null) {
					display.BackButton = value;
				}
			}
		}

		private ButtonDef nextButtonDef;
		/// <inheritdoc />
		public ButtonDef NextButton {
			get {
				return nextButtonDef;
			}
			set {
				nextButtonDef = value;
				// Assign the new value to the current display.
				if(display != null) {
					display.NextButton = value;
				}
			}
		}
		private ButtonDef cancelButtonDef;
		/// <inheritdoc />
		public ButtonDef CancelButton {
			get {
				return cancelButtonDef;
			}
			set {
				cancelButtonDef = value;
				// Assign the new value to the current display.
				if(display != null) {
					display.CancelButton = value;
				}
			}
		}

		private ButtonDef finishButtonDef;
		/// <inheritdoc />
		public ButtonDef FinishButton {
			get {
				return finishButtonDef;
			}
			set {
				finishButtonDef = value;
				// Assign the new value to the current display.
				if(display != null) {
					display.FinishButton = value;
				}
			}
		}
	}
}
