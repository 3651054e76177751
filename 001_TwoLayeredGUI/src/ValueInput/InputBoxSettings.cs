using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput {
	/// <summary>
	/// Contains configuration settings for domain input boxes.
	/// </summary>
	[Serializable]
	public sealed class InputBoxSettings:DialogBoxSettings {
		/// <summary>
		/// Readonly so Assign refills the same list instance instead of replacing it.
		/// </summary>
		private readonly InputValueList values = new InputValueList();
		/// <summary>
		/// Both descriptions are never null; the setters turn null into an empty string.
		/// </summary>
		private string topDesc = "";
		private string bottomDesc = "";


		/// <summary>
		/// Initializes a new InputBoxSettings instance.
		/// </summary>
		public InputBoxSettings()
			:base() {
			//Set the default buttons
			this.PreselectedControlButton = -1;

			// PreselectedControlButton is set before the buttons exist; -1 leaves no button
			// preselected.
			this.ControlButtons.AddRange(ButtonDef.OkButton, ButtonDef.CancelButton);
		}

		/// <summary>
		/// Initializes a new InputBoxSettings instance by assigning all properties from
		/// an existing instance.
		/// </summary>
		/// <param name="template">The intance to copy all settings from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="template"/> is null.</exception>
		public InputBoxSettings(InputBoxSettings template)
			:base() {
			if(template == null)
				throw new ArgumentNullException("template");
			// Assign is called on a freshly constructed instance, so no default buttons from the
			// other constructor are present.
			Assign(template);
		}


		/// <summary>
		/// Gets the collection that acts as the input value container for the
		/// input box.
		/// </summary>
		public InputValueList Values {
			get { return this.values; }
		}

		/// <summary>
		/// Gets or sets the description that is drawn above the elements in the input box.
		/// </summary>
		public string TopDesc {
			get { return this.topDesc; }

			set {
				// Assigning null when the text is already empty still raises notifications,
				// because null differs from "" in the check.
				if(this.topDesc != value) {
					OnPropertyChanging(new PropertyChangingEventArgs("TopDesc"));
					this.topDesc = value ?? "";
					OnPropertyChanged(new PropertyChangedEventArgs("TopDesc"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the description that is drawn below the elements in the input box.
		/// </summary>
		public string BottomDesc {
			get { return this.bottomDesc; }

			set {
				if(this.bottomDesc != value) {
					OnPropertyChanging(new PropertyChangingEventArgs("BottomDesc"));
					this.bottomDesc = value ?? "";
					OnPropertyChanged(new PropertyChangedEventArgs("BottomDesc"));
				}
			}
		}


		/// <summary>
		/// Assigns settings from another <see cref="DialogBoxSettings"/> instance to
		/// the current instance.
		/// </summary>
		/// <param name="other">The other instance to copy the settings from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
		/// <remarks>This operation will fail if <paramref name="other"/> is not input box settings.</remarks>
		public override void Assign(DialogBoxSettings other) {
			// Base settings are copied even when other is not input box settings; only the
			// input-specific part is skipped.
			base.Assign(other);
			InputBoxSettings settings = other as InputBoxSettings;
			if(settings != null) {
				// A null property name signals that all properties may change.
				OnPropertyChanging(new PropertyChangingEventArgs(null));
				this.values.Clear();
				// Copies references to the same InputValue objects, so both settings instances
				// share and edit the same values.
				this.values.AddRange(settings.values);
				// Fields are written directly to avoid per-property events inside the bulk
				// notification.
				this.topDesc = settings.topDesc;
				this.bottomDesc = settings.bottomDesc;
				OnPropertyChanged(new PropertyChangedEventArgs(null));
			}
		}
	}
}
