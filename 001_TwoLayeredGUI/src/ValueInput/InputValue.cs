using System;
using System.ComponentModel;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.ValueInput
{
	/// <summary>
	/// Base class for values to be input.
	/// </summary>
    [Serializable]
	public abstract class InputValue : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private AccessString text = new AccessString();
		private bool enabled = true;

		private Font textFont;
		private Font valueFont;

		/// <summary>
		/// The internal constructor means only types in this assembly can derive from InputValue.
		/// </summary>
		internal InputValue()
		{
		}
		
		/// <summary>
		/// Gets the kind of the value.
		/// </summary>
		/// <value>The enum element identifying the kind of the value.</value>
		public abstract ValueKind Kind
		{
			get;
		}
		
		/// <summary>
		/// Gets the value's type.
		/// </summary>
		/// <value>The type that is the value type, or that the value is derived from.</value>
		public abstract Type ValueType
		{
			get;
		}
		
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text. The default value is an empty <see cref="AccessString"/>.</value>
		public AccessString Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if(!this.text.Equals(value))
				{
					// Changing is raised before the field is assigned and Changed after it, so
					// handlers see the old value first, then the new one.
					this.OnPropertyChanging(new PropertyChangingEventArgs("Text"));
					// Null is replaced by an empty AccessString, so text is never null and the
					// Equals call above cannot fail on a null receiver.
					this.text = value ?? new AccessString();
					this.OnPropertyChanged(new PropertyChangedEventArgs("Text"));
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the font to display <see cref="Text"/> in.
		/// </summary>
		/// <value>The font, or null.</value>
		public Font TextFont
		{
			get
			{
				return this.textFont;
			}
			set
			{
				if(this.textFont != value)
				{
					this.OnPropertyChanging(new PropertyChangingEventArgs("TextFont"));
					this.textFont = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("TextFont"));
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the font to display the current value of this <see cref="InputValue"/> in.
		/// </summary>
		/// <value>The font, or null.</value>
		public Font ValueFont
		{
			get
			{
				return this.valueFont;
			}
			set
			{
				if(this.valueFont != value)
				{
					this.OnPropertyChanging(new PropertyChangingEventArgs("ValueFont"));
					this.valueFont = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ValueFont"));
				}
			}
		}
		
		/// <summary>
		/// Gets the container of validators for this value.
		/// </summary>
		/// <value>The validator container.</value>
		public IValueValidatorContainer Validators
		{
			get
			{
				return this.UntypedValidators;
			}
		}
		
		/// <summary>
		/// Validators forwards here. Being internal and abstract, this also keeps derived classes
		/// inside this assembly.
		/// </summary>
		internal abstract IValueValidatorContainer UntypedValidators
		{
			get;
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the value is enabled.
		/// </summary>
		/// <value>True if the value is enabled; otherwise, false. The default value is true.</value>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				// Events are raised only when the value actually changes.
				if(this.enabled != value)
				{
					this.OnPropertyChanging(new PropertyChangingEventArgs("Enabled"));
					this.enabled = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Enabled"));
				}
			}
		}
		
		/// <summary>
		/// Raises the <see cref="PropertyChanging"/> event.
		/// </summary>
		protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
		{
			// Handlers run on the thread that changes the property.
			if(this.propertyChanging != null)
				this.propertyChanging(this, e);
		}
		
		[NonSerialized]
		private PropertyChangingEventHandler propertyChanging;
		
		/// <summary>
		/// Occurs when a property value is being changed.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging
		{
			// Handlers are added and removed under a lock on this instance.
			add {lock(this){this.propertyChanging += value;}}
			remove {lock(this){this.propertyChanging -= value;}}
		}
		
		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if(this.propertyChanged != null)
				this.propertyChanged(this, e);
		}
		
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;
		
		/// <summary>
		/// Occurs when a property value has been changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add {lock(this){this.propertyChanged += value;}}
			remove {lock(this){this.propertyChanged -= value;}}
		}
	}
}
