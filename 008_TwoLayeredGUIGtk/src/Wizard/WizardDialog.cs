namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;

	using Gdk;

	using TwoLayeredGUI.Graphics;
	using TwoLayeredGUI.Gtk.Graphics;
	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// A GUI object that handles a wizard dialog.
	/// </summary>
	/// <typeparam name="TSettings">The type that holds the final settings. This cannot be an object of type
	/// String.</typeparam>
	public sealed class WizardDialog<TSettings>: IDisposable, IWizardDialog<TSettings, global::Gtk.Widget>,
		IWizardDisplay<TSettings, global::Gtk.Widget>, IWizardDisplayButtons
		where TSettings: class
	{
		/// <summary>
		/// Encapsulates a window with a utility function used to stop the GTK# event loop and set a Boolean result with
		/// the dialog result.
		/// </summary>
		private class WindowWithResult: global::Gtk.Window
		{
			/// <summary>Indicates whether the window called the Gtk.Application.Run static function.</summary>
			private bool ownsLoop;

			/// <summary>Stores the result of the dialog.</summary>
			private bool result;

			/// <summary>Initializes a new instance of the <see cref="WindowWithResult"/> class.</summary>
			/// <param name="title">The window title. This can be <c>null</c> or empty, in which case the window will 
			/// not have a title.</param>
			public WindowWithResult(string title): base(title)
			{
			}

			/// <summary>Initializes a new instance of the <see cref="WindowWithResult"/> class.</summary>
			/// <remarks>This constructor is required to allow this class to work as a custom control.</remarks>
			public WindowWithResult(IntPtr raw): base(raw)
			{
			}

			/// <summary>Invokes the Gtk.Application.Run static function.</summary>
			/// <returns>The result of the dialog, which is the same value as <see cref="Result"/>.</returns>
			public bool Run()
			{
				// Run blocks inside a nested GTK main loop until OnHidden quits it, so Result must
				// be set before the window is hidden.
				Modal = true;
				ShowAll();
				ownsLoop = true;
				global::Gtk.Application.Run();
				return result;
			}

			/// <summary>Called when the widget is hidden.</summary>
			protected override void OnHidden()
			{
				// Quit is called only when this window started the loop, so hiding a window that
				// never ran does not stop a loop it does not own.
				if (ownsLoop)
				{
					global::Gtk.Application.Quit();
					ownsLoop = false;
				}
				base.OnHidden();
			}

			/// <summary>Gets or sets a Boolean value that indicates the result of the dialog, which is displayed to
			/// the user.</summary>
			/// <remarks><c>true</c> to indicate that the dialog completed normally, <c>false</c> to indicate that the
			/// dialog was canceled.</remarks>
			public bool Result
			{
				get
				{
					return result;
				}
				set
				{
					result = value;
				}
			}
		}

		/// <summary>
		/// The dialog itself. This cannot be <c>null</c>.
		/// </summary>
		private WindowWithResult currentDialog;

		/// <summary>
		/// The object displays the GUI. It is stored as a member so that it knows when it's not appropriate to close the
		/// dialog because work is in progress.
		/// </summary>
		private WizardDisplay<TSettings> display;

		/// <summary>
		/// Stores the basic settings value.
		/// </summary>
		private BasicSettings basicSettings;
		
		/// <summary>
		/// Stores the background painter for the sidebar.
		/// </summary>
		private IBackgroundPainter<IWizardPage> sideBarBackground;

		/// <summary>
		/// Stores the background painter for the header.
		/// </summary>
		private IBackgroundPainter<IWizardPage> headerBackground;

		/// <summary>
		/// Stores the value to indicate whether the wizard can clear immediately or must defer to a page.
		/// </summary>
		private bool canClearWizard;

		/// <summary>Custom event for the CanClearWizardChanged event.</summary>
		private event EventHandler canClearWizardChanged;

		/// <summary>
		/// Stores the title of the dialog.
		/// </summary>
		private string title;

		/// <summary>
		/// Stores the description of the back button.
		/// </summary>
		private ButtonDef backButtonDef;

		/// <summary>
		/// Stores the description of the next button.
		/// </summary>
		private ButtonDef nextButtonDef;

		/// <summary>
		/// Stores the description of the cancel button.
		/// </summary>
		private ButtonDef cancelButtonDef;

		/// <summary>
		/// Stores the description of the finish button.
		/// </summary>
		private ButtonDef finishButtonDef;

		/// <summary>
		/// Called to release resources.
		/// </summary>
		public void Dispose()
		{
			if (currentDialog != null)
			{
				currentDialog.Destroy();
				currentDialog = null;
				display = null;
			}
		}

		/// <summary>
		/// Launches the wizard defined by the specified wizard.
		/// </summary>
		/// <param name="wizard">The wizard to launch. If this is <c>null</c>, the method returns <c>false</c>.</param>
		/// <param name="settings">The object that the wizard should be modifying. This cannot be <c>null</c> when
		/// <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <param name="factoryDirectory">The factory directory that allows the method to create GUIs for
		/// pages. This cannot be <c>null</c> when <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="wizard"/> is not <c>null</c> but
		/// <paramref name="settings"/> or <paramref name="factoryDirectory"/> are <c>null</c>.</exception>
		void IWizardDisplay<TSettings, global::Gtk.Widget>.LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings,
			                                                                                  WizardGuiFactoryDirectory<global::Gtk.Widget> factoryDirectory)
		{
			LaunchWizard(wizard, settings, factoryDirectory);
		}

		/// <summary>
		/// Launches the wizard defined by the specified wizard using the default GUI factory directory for this object.
		/// </summary>
		/// <param name="wizard">The wizard to launch. If this is <c>null</c>, the method returns <c>false</c>.</param>
		/// <param name="settings">The object that the wizard should be modifying. This cannot be <c>null</c> when
		/// <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="wizard"/> is not <c>null</c> but
		/// <paramref name="settings"/> is <c>null</c>.</exception>
		public bool LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings)
		{
			// A null wizard passes a null directory, which leads the call to return false without
			// creating a dialog.
			return LaunchWizard(wizard, settings, wizard == null ? null : GtkWizardUtilities.FactoryDirectory);
		}

		/// <summary>
		/// Launches the wizard defined by the specified wizard.
		/// </summary>
		/// <param name="wizard">The wizard to launch. If this is <c>null</c>, the method returns <c>false</c>.</param>
		/// <param name="settings">The object that the wizard should be modifying. This cannot be <c>null</c> when
		/// <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <param name="factoryDirectory">The factory directory that allows the method to create GUIs for
		/// pages. This cannot be <c>null</c> when <paramref name="wizard"/> is not <c>null</c>.</param>
		/// <returns><c>true</c> if the wizard runs and completes normally, <c>false</c> if it is canceled.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="wizard"/> is not <c>null</c> but
		/// <paramref name="settings"/> or <paramref name="factoryDirectory"/> are <c>null</c>.</exception>
		/// <seealso cref="TwoLayeredGUI.Wizard.IWizardDialog{TSettings,TDialogWidget}.LaunchWizard(IRunnableWizard{TSettings},TSettings,WizardGuiFactoryDirectory{TDialogWidget})"/>
		[System.CLSCompliant (false)]
		public bool LaunchWizard(IRunnableWizard<TSettings> wizard, TSettings settings,
			                                     WizardGuiFactoryDirectory<global::Gtk.Widget> factoryDirectory)
		{
			if (wizard != null && settings == null)
				{ throw new ArgumentNullException("settings"); }
			
			// Synchronize by clearing the wizard if required.
			ClearWizard();

			if (wizard != null)
			{
				currentDialog = new WindowWithResult(title)
					{
						WindowPosition = global::Gtk.WindowPosition.Center,
						Resizable = false,
						SkipTaskbarHint = true,
						SkipPagerHint = true,
						TypeHint = WindowTypeHint.Dialog
					};
				try
				{
					CreateDisplay();
					currentDialog.Add(display);

					// This flag is used to resolve a problem with Windows where closing any window with an X button
					// forces the application to terminate. If the dialog is getting hidden normally, setting this flag
					// prevents the code from that handler from being called.
					var leavingDialog = false;
					display.WizardCompleted += delegate {
						if (currentDialog != null)
						{
							currentDialog.Result = true;
							leavingDialog = true;
							currentDialog.HideAll();
						}
					};
					display.WizardCanceled += delegate {
						if (currentDialog != null)
						{
							currentDialog.Result = false;
							leavingDialog = true;
							currentDialog.HideAll();
						}
					};
					// The wizard starts only after the window is shown, so that the first page is
					// created inside a realized window.
					currentDialog.Shown += delegate {
						                       display.LaunchWizard(wizard, settings,
						                                            factoryDirectory);
													};
					display.CanClearWizardChanged += delegate {
														canClearWizard = display.CanClearWizard;
						var ev = canClearWizardChanged;
						if (ev != null)
							{ ev(this, new EventArgs()); }
					};
					currentDialog.DeleteEvent += delegate(object o, global::Gtk.DeleteEventArgs args)
					{
						// Returning true from the delete handler keeps the window open, for
						// example while work that cannot be interrupted is running.
						if (!display.CanClearWizard)
						{
							args.RetVal = true;
							return;
						}

						if (!leavingDialog)
						{
							// When the user closes the window with its X button, the wizard is
							// cleared; the close is blocked if clearing fails.
							args.RetVal = !display.ClearWizard();
							leavingDialog = true;
						}
					};
					// Run returns after HideAll in the completed or cancelled handlers, or after a
					// close accepted by the delete handler.
					return currentDialog.Run();
				}
				finally
				{
					// The window is always destroyed, even when Run or the setup throws, but the
					// display field keeps its reference until the next launch.
					if (currentDialog != null)
						{ currentDialog.Destroy(); }
					currentDialog = null;
				}
			}
			return false;
		}

		/// <summary>
		/// Initializes the display for the wizard. This always called in the <see cref="LaunchWizard"/> method.
		/// </summary>
		private void CreateDisplay()
		{
			display = new WizardDisplay<TSettings>()
			{
				SideBarBackground = sideBarBackground,
				HeaderBackground = headerBackground,
				BackButton = backButtonDef,
				NextButton = nextButtonDef,
				CancelButton = cancelButtonDef,
				FinishButton = finishButtonDef,
			};
			// The size request and basic settings are applied after the display is built, because
			// ApplyBasicSettings does nothing while the display is null.
			ApplyBasicSettings();
		}

		/// <summary>
		/// Gets or sets a value that controls how the dialog renders. The default value is <c>null</c>, which is
		/// the same as a new <see cref="BasicSettings"/> object. However, custom values allow multiple
		/// <c>WizardDialog</c> objects to be displayed using different attributes. The value is stored in a reference
		/// and does not need to be disposed.
		/// </summary>
		public BasicSettings BasicSettings
		{
			get
			{
				return basicSettings;
			}
			set
			{
				if (basicSettings != value)
				{
					basicSettings = value;
					ApplyBasicSettings();
				}
			}
		}

		/// <summary>
		/// Assigns basic settings to the GUI.
		/// </summary>
		private void ApplyBasicSettings()
		{
			// A null value falls back to the default settings for sizing, but null itself is
			// handed to the display.
			var bs = basicSettings ?? GtkUtilities.DefaultBasicSettings;
			if (display != null)
			{
				display.SetSizeRequest(Convert.ToInt32(bs.AdjustedRestrictedMinDialogBoxWidth),
				                       Convert.ToInt32(bs.AdjustedMinDialogBoxHeight));
				display.BasicSettings = basicSettings;
			}
		}

		/// <summary>
		/// Clears the wizard immediately.
		/// </summary>
		/// <returns><c>true</c> if the wizard is closed, <c>false</c> to indicate that the wizard could not be
		/// closed.</returns>
		public bool ClearWizard()
		{
			if (currentDialog != null)
			{
				// The dialog is left open when the display refuses to clear, for example while a
				// page is busy.
				if (!display.ClearWizard())
					{ return false; }
				currentDialog.Hide();
				currentDialog.Destroy();
				currentDialog = null;
				display = null;
			}
			return true;
		}

		/// <summary>
		/// Gets or sets a graphics object that renders the sidebar background, which can be <c>null</c>. The default
		/// value is <c>null</c>.
		/// </summary>
		[System.CLSCompliant (false)]
		public IBackgroundPainter<IWizardPage> SideBarBackground
		{
			get
			{
				return sideBarBackground;
			}
			set
			{
				if (sideBarBackground != value)
				{
					sideBarBackground = value;

					// If the container has already been created, update it now. If not, the value will be assigned to the
					// container when it is created.
					if (display != null)
						{ display.SideBarBackground = sideBarBackground; }
				}
			}
		}

		/// <summary>
		/// Gets or sets a graphics object that renders the header background, which can be <c>null</c>. The default
		/// value is <c>null</c>.
		/// </summary>
		[System.CLSCompliant (false)]
		public IBackgroundPainter<IWizardPage> HeaderBackground
		{
			get
			{
				return headerBackground;
			}
			set
			{
				if (headerBackground != value)
				{
					headerBackground = value;

					// If the container has already been created, update it now. If not, the value will be assigned to the
					// container when it is created.
					if (display != null)
						{ display.HeaderBackground = headerBackground; }
				}
			}
		}

		/// <summary>
		/// Gets a value to indicate whether the wizard can be cleared immediately. This is <c>true</c> when the
		/// wizard can be cleared immediately, <c>false</c> when it is not possible at this time.
		/// </summary>
		public bool CanClearWizard
		{
			get
			{
				return canClearWizard;
			}
		}

		/// <summary>
		/// Event that occurs when the value of the <see cref="CanClearWizard"/> property changes.
		/// </summary>
		public event System.EventHandler CanClearWizardChanged
		{
			add
			{
				canClearWizardChanged += value;
			}
			remove
			{
				canClearWizardChanged -= value;
			}
		}
		
		#region IWizardDialog<TSettings> Members

		/// <summary>
		/// Gets or sets the displayed title of the dialog that hosts the wizard.
		/// </summary>
		/// <value>The title or <c>null</c> to indicate no title. The default is <c>null</c>.</value>
		/// <remarks>Wrappers are responsible for determining whether the value of this property must be initialized
		/// from a default value and, if so, performing the operation.</remarks>
		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				if (title != value)
				{
					title = value;

					// If the dialog has already been created update it now. If not, the value will be assigned to the
					// container when it is created.
					if (currentDialog != null)
						{ currentDialog.Title = title; }
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the display information for the back button.
		/// </summary>
		/// <value>The information or <c>null</c> to indicate that the control should use the default text and no
		/// image. The default value is <c>null</c>.</value>
		/// <remarks>Wrappers are responsible for determining whether the value of this property must be created for
		/// its defaults and, if so, performing the operation.</remarks>
		public ButtonDef BackButton
		{
			get
			{
				return backButtonDef;
			}
			set
			{
				backButtonDef = value;

				// If the display has been created already, do the assignment now. If not, the value will be assigned
				// as part of the display's initialization.
				if (display != null)
					{ display.BackButton = value; }
			}
		}

		/// <summary>
		/// Gets or sets the display information for the next button.
		/// </summary>
		/// <value>The information or <c>null</c> to indicate that the control should use the default text and no
		/// image. The default value is <c>null</c>.</value>
		/// <remarks>Wrappers are responsible for determining whether the value of this property must be created for
		/// its defaults and, if so, performing the operation.</remarks>
		public ButtonDef NextButton
		{
			get
			{
				return nextButtonDef;
			}
			set
			{
				nextButtonDef = value;

				// If the display has been created already, do the assignment now. If not, the value will be assigned
				// as part of the display's initialization.
				if (display != null)
					{ display.NextButton = value; }
			}
		}

		/// <summary>
		/// Gets or sets the display information for the cancel button.
		/// </summary>
		/// <value>The information or <c>null</c> to indicate that the control should use the default text and no
		/// image. The default value is <c>null</c>.</value>
		/// <remarks>Wrappers are responsible for determining whether the value of this property must be created for
		/// its defaults and, if so, performing the operation.</remarks>
		public ButtonDef CancelButton
		{
			get
			{
				return cancelButtonDef;
			}
			set
			{
				cancelButtonDef = value;

				// If the display has been created already, do the assignment now. If not, the value will be assigned
				// as part of the display's initialization.
				if (display != null)
					{ display.CancelButton = value; }
			}
		}

		/// <summary>
		/// Gets or sets the display information for the finish button.
		/// </summary>
		/// <value>The information or <c>null</c> to indicate that the control should use the default text and no
		/// image. The default value is <c>null</c>.</value>
		/// <remarks>Wrappers are responsible for determining whether the value of this property must be created for
		/// its defaults and, if so, performing the operation.</remarks>
		public ButtonDef FinishButton
		{
			get
			{
				return finishButtonDef;
			}
			set
			{
				finishButtonDef = value;

				// If the display has been created already, do the assignment now. If not, the value will be assigned
				// as part of the display's initialization.
				if (display != null)
					{ display.FinishButton = value; }
			}
		}

		#endregion
	}
}
