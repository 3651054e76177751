using System;
using System.Windows.Forms;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.WinForms.Wizard {
	/// <summary>
	/// A <see cref="WizardPageGuiFactory{TSettings}"/> for <see cref="ValueInputPage{TSettings}"/> objects.
	/// </summary>
	/// <seealso cref="WinFormsWizardUtilities.FactoryDirectory"/>
	public class ValueInputPageGuiFactory<TSettings>: WizardPageGuiFactory<TSettings> where TSettings: class {
		/// <summary>
		/// Bridges the input panel's own validation to the wizard page's Validating event by
		/// caching the latest result.
		/// </summary>
		private class ParentPanel: Panel {
			private IWizardController<TSettings> controller;
			private InputPanel contents;
			/// <summary>
			/// Starts false, so the page counts as invalid until the input panel reports a result.
			/// </summary>
			private bool lastValidationResult;
			public ParentPanel(IWizardController<TSettings> controller, InputPanel contents) {
				// Validate the parameters.
				if(controller == null) { throw new ArgumentNullException("controller"); }
				if(contents == null) { throw new ArgumentNullException("contents"); }

				// Save the parameters.
				this.controller = controller;
				this.contents = contents;

				// Register event handlers.
				contents.Parent = this;
				contents.ValidationResultChanged += this.UpdateValidationResult;
				// Revalidating after the handler is attached makes the first result reach
				// lastValidationResult and the controller right away.
				contents.RevalidateAll();
			}
			private void UpdateValidationResult(object sender, ValueInput.ListValidatedEventArgs e) {
				// Validate the parameters.
				if(e == null) { throw new ArgumentNullException("e"); }
				if(controller == null) { throw new InvalidOperationException("A wizard controller has not been assigned."); }

				// Update lastValidationResult and ask the control to re-check validation.
				lastValidationResult = e.IsValid;
				// The cached value must be set before this call, because revalidation raises
				// Validating, which reads lastValidationResult through PublishValidationResult.
				controller.ValidatePageSettings();
			}
			/// <summary>
			/// Raises the <see cref="WizardPage{TSettings}.Validating"/> event with the result from
			/// <see cref="InputPanel.ValidationResultChanged"/>.
			/// </summary>
			public void PublishValidationResult(object sender, WizardValidationEventArgs<TSettings> e) {
				// Validate the parameters.
				if(e == null) { throw new ArgumentNullException("e"); }

				// Set validation result.
				if(lastValidationResult) {
					e.SetValid();
				}
				else {
					e.SetInvalid();
				}
			}
			/// <summary>
			/// Gets the input panel that contains the GUI controls.
			/// </summary>
			public InputPanel ContentsPanel { get { return contents; } }
		}
		/// <inheritdoc />
		public override Control CreatePage(IWizardController<TSettings> controller, Control parent) {
			// Validate the parameters.
			if(parent == null) { throw new ArgumentNullException("parent"); }

			// Retrieve the page as the appropriate type.
			ValueInputPage<TSettings> page = GetPage<ValueInputPage<TSettings>>(controller);

			// Construct a suitable panel to display the ValueInputPage.
			InputPanel inputPanel = new InputPanel(page.Values);
			inputPanel.TopDesc = page.TopDesc;
			inputPanel.BottomDesc = page.BottomDesc;
			// Constructing the parent panel triggers the first validation pass, so the
			// descriptions are set before it.
			ParentPanel result = new ParentPanel(controller, inputPanel);
			result.Dock = DockStyle.Fill;

			// Keep the input panel as wide as the container and vertically centered.
			result.SizeChanged += delegate {
				// Centering uses the panel's full Height while the width uses ClientSize; for
				// example a height of 400 and an input panel of 100 gives a top of 150.
				inputPanel.Width = result.ClientSize.Width;
				inputPanel.Top = (result.Height - inputPanel.Height) / 2;
			};

			// Load the current settings into the input values.
			page.LoadValues(controller, inputPanel.Values);

			// Register the event handler for validation.
			page.Validating += result.PublishValidationResult;

			// Notify the page whenever a value has been changed.
			inputPanel.ValueChanged += delegate(object sender, IndexedEventArgs e) {
				// Only the changed value's index is passed, so the page can react to that single
				// field.
				page.NotifyValueChanged(controller, inputPanel.Values, e.Index);
			};

			// Initialize the page for the current values.
			for(int i = 0; i < inputPanel.Values.Count; ++i) {
				// Replays a change notification for every value once the handler is attached, so
				// dependent state matches the loaded settings before the user edits anything.
				page.NotifyValueChanged(controller, inputPanel.Values, i);
			}
			
			return result;
		}
		/// <inheritdoc />
		protected override void FinalizePage(IWizardController<TSettings> controller, Control gui) {
			// Retrieve the page and ensure it has the correct type.
			ValueInputPage<TSettings> page = GetPage<ValueInputPage<TSettings>>(controller);
			// The cast throws if the control was not created by this factory's CreatePage.
			ParentPanel parent = (ParentPanel)gui;
			
			// Remove event handler.
			page.Validating -= parent.PublishValidationResult;
			
			// Retrieve the input panel values and store them into the settings.
			InputPanel inputPanel = parent.ContentsPanel;
			// Values are written back to the settings only when the page is finalized, not on
			// every edit.
			page.StoreValues(controller, inputPanel.Values);

			// Continue with the base cleanup.
			base.FinalizePage(controller, gui);
		}
	}
}
