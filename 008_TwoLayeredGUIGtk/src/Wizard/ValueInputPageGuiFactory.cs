namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;
	using System.Linq;

	using TwoLayeredGUI.ValueInput;
	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// GUI factory for value input pages.
	/// </summary>
	/// <typeparam name="TSettings">The settings class. This should be a class that holds the results of the sequence of
	/// wizard pages.</typeparam>
	[System.CLSCompliant (false)]
	public class ValueInputPageGuiFactory<TSettings>: WizardPageGuiFactory<TSettings> where TSettings: class
	{
		/// <summary>Class that decouples the value input panel from the internal details of the page.</summary>
		private class ValueInputPanelHost: global::Gtk.Table
		{
			/// <summary>
			/// The controller for the wizard.
			/// </summary>
			private IWizardController<TSettings> controller;

			/// <summary>
			/// The panel that has the contents of the page.
			/// </summary>
			private InputPanel contents;

			/// <summary>The last result of validating the input values.</summary>
			private bool lastValidationResult;

			/// <summary>Initializes a new instance of the <see cref="ValueInputPanelHost" /> class.</summary>
			public ValueInputPanelHost(): base(1, 1, false)
			{
				// The host has no GDK window of its own and draws inside its parent's.
				WidgetFlags |= global::Gtk.WidgetFlags.NoWindow;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ValueInputPanelHost"/> class.
			/// </summary>
			/// <remarks>This constructor is required to allow this object to be a custom control.</remarks>
			public ValueInputPanelHost(IntPtr raw): base(raw)
			{
				WidgetFlags |= global::Gtk.WidgetFlags.NoWindow;
			}

			/// <summary>Assigns the controller and content panel for the page.</summary>
			/// <remarks>This information is not available until after the controller and renderer are created
			/// because they need a reference to this object.</remarks>
			/// <param name="controller">The controller for the wizard.</param>
			/// <param name="contents">The panel that displays the contents of the page.</param>
			public void SetControllerAndContents(IWizardController<TSettings> controller, InputPanel contents)
			{
				if (controller == null)
					{ throw new ArgumentNullException("controller"); }
				if (contents == null)
					{ throw new ArgumentNullException("contents"); }

				this.controller = controller;
				this.contents = contents;

				// Need to add the panel as a child so it knows where to draw and so that it can call ShowAll when
				// it revalidates the page.
				GtkUtilities.AttachInCell(this, contents, 0, 0, global::Gtk.AttachOptions.Fill | global::Gtk.AttachOptions.Expand,
				                          global::Gtk.AttachOptions.Expand);

				// The handler is attached before RevalidateAll, so the first validation result
				// already reaches the controller.
				contents.ValidationResultChanged += UpdateValidationResult;
				contents.RevalidateAll();
			}

			/// <summary>Gets the input panel with the input values.</summary>
			public InputPanel ContentsPanel
				{ get { return contents; } }

			/// <summary>Validates the page contents.</summary>
			/// <param name="sender">The input panel.</param>
			/// <param name="e">Arguments for the event.</param>
			private void UpdateValidationResult(object sender, ListValidatedEventArgs e)
			{
				if (e == null)
					{ throw new ArgumentNullException("e"); }
				if (controller == null)
					{ throw new InvalidOperationException("A wizard controller has not been assigned."); }

				lastValidationResult = e.IsValid;
				// Only the cached result is stored here; the controller reads it back through
				// PublishValidationResult, which is raised from the page's Validating event.
				controller.ValidatePageSettings();
			}

			/// <summary>Publishes the validation result to the controller.</summary>
			/// <param name="sender">The page.</param>
			/// <param name="e">Arguments for the event.</param>
			public void PublishValidationResult(object sender, WizardValidationEventArgs<TSettings> e)
			{
				if (e == null)
					{ throw new ArgumentNullException("e"); }

				if (lastValidationResult)
					{ e.SetValid(); }
				else
					{ e.SetInvalid(); }
			}
		}

		/// <summary>Initializes a new instance of the <see cref="ValueInputPageGuiFactory{TSettings}"/> class.
		/// </summary>
		public ValueInputPageGuiFactory() :base()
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

			var page = GetPage<ValueInputPage<TSettings>>(controller);

			var inputPanel = new InputPanel(page.Values)
			{ TopDesc = page.TopDesc, BottomDesc = page.BottomDesc };
			// Values are loaded into the panel before the host is wired up, so the initial
			// validation checks the loaded values and not the defaults.
			page.LoadValues(controller, inputPanel.Values);

			// This decouples the value input panel from the hosting object so that the valdation logic is not entirely
			// in the panel.
			var panelHost = new ValueInputPanelHost();
			panelHost.SetControllerAndContents(controller, inputPanel);

			// This subscription is removed in FinalizePage; the ValueChanged delegate below is
			// not, and it lives as long as the input panel.
			page.Validating += panelHost.PublishValidationResult;

			inputPanel.ValueChanged += delegate(object sender, IndexedEventArgs e) {
				page.NotifyValueChanged(controller, inputPanel.Values, e.Index);
			};

			// This call to a custom event counts as an explicit load of the values into the controls.
			for (int i = 0, count = inputPanel.Values.Count; i < count; i++)
			{
				page.NotifyValueChanged(controller, inputPanel.Values, i);
			}
			return panelHost;
		}

		/// <summary>
		/// Detaches events that have previously attached to <paramref name="gui"/>.
		/// </summary>
		/// <param name="controller">The wizard controller that abstracts the process across all of the pages.</param>
		/// <param name="gui">The GUI widget. This cannot be <c>null</c>.</param>
		protected override void FinalizePage(IWizardController<TSettings> controller, global::Gtk.Widget gui)
		{
			var page = GetPage<ValueInputPage<TSettings>>(controller);

			var panelHost = (ValueInputPanelHost)gui;
			// The values are stored after the handler is removed and before the base cleanup,
			// while the panel's controls still hold the user's input.
			page.Validating -= panelHost.PublishValidationResult;

			InputPanel panel = panelHost.ContentsPanel;
			page.StoreValues(controller, panel.Values);
			base.FinalizePage(controller, gui);
		}
	}
}
