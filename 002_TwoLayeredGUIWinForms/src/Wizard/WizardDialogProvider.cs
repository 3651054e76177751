/*
 * Holds text and settings colors and side bar and header painters, and its LaunchWizard builds a
 * new WizardDialog for each call. It applies the dialog settings and then these four stored
 * values, runs the wizard through the dialog's overload that uses the shared Windows Forms factory
 * directory, and disposes the dialog when that call returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using WWU = TwoLayeredGUI.WinForms.Wizard.WinFormsWizardUtilities;
using TwoLayeredGUI.WinForms.Graphics;

namespace TwoLayeredGUI.WinForms.Wizard
{
	/// <summary>
	/// A default instance of a <see cref="IWizardDialogProvider"/> for the Windows Forms platform.
	/// </summary>
	public class WizardDialogProvider : IWizardDialogProvider {
		/// <inheritdoc />
		/// <remarks>This launches the wizard in a new <see cref="WizardDialog{TSettings}"/> that is disposed afterwards.</remarks>
		/// <seealso cref="WizardDialog{TSettings}"/>
		public bool LaunchWizard<TSettings>(WizardDialogSettings dialogSettings, IRunnableWizard<TSettings> wizard, TSettings settings) where TSettings : class {
			// A null wizard is passed on, and the dialog then returns false without showing a
			// form; a wizard with null settings makes the dialog throw.
			if (dialogSettings == null) { throw new ArgumentNullException("dialogSettings"); }
			using (WizardDialog<TSettings> display = new WizardDialog<TSettings>()) {
				dialogSettings.Apply(display);
				// These assignments run after Apply, so they replace any colors or painters that
				// Apply set on the same dialog.
				display.SettingsBackColor = this.settingsBackColor;
				display.TextBackColor = this.textBackColor;
				display.SideBarBackground = this.sideBarBackground;
				display.HeaderBackground = this.headerBackground;
				// The result is true only when the modal form closed with DialogResult.OK.
				return display.LaunchWizard(wizard, settings);
			}
		}

		/// <summary>
		/// Same default as WizardDialog, so an untouched provider passes that dialog's own starting
		/// colors.
		/// </summary>
		private Color textBackColor = SystemColors.Window;
        /// <inheritdoc />
        public Color TextBackColor {
			get {
				return textBackColor;
			}
			set {
				if(this.textBackColor != value) {
					this.textBackColor = value;
				}
			}
		}
		private Color settingsBackColor = SystemColors.Control;
        /// <inheritdoc />
        public Color SettingsBackColor {
			get {
				return settingsBackColor;
			}
			set {
				if(this.settingsBackColor != value) {
					this.settingsBackColor = value;
				}
			}
		}
		private IBackgroundPainter<IWizardPage> sideBarBackground;
        /// <inheritdoc />
        public IBackgroundPainter<IWizardPage> SideBarBackground {
			get {
				return sideBarBackground;
			}
			set {
				if(this.sideBarBackground != value) {
					this.sideBarBackground = value;
				}
			}
		}
		private IBackgroundPainter<IWizardPage> headerBackground;
        /// <inheritdoc />
        public IBackgroundPainter<IWizardPage> HeaderBackground
		{
			get
			{
				return headerBackground;
			}
			set
			{
				if (this.headerBackground != value)
				{
					this.headerBackground = value;
				}
			}
		}
    }
}
