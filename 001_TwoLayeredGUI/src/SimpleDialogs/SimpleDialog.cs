#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using TwoLayeredGUI.Graphics;

#region SelectorElement

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Represents a selection-of-one-item-at-most element.
	/// </summary>
	public class SelectorElement : SelectorElementBase
	{
		private readonly ItemList items;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SelectorElement"/> class.
		/// </summary>
		public SelectorElement()
		{
			this.items = new ItemList(this);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SelectorElement"/> class.
		/// </summary>
		/// <param name="items">Items to add to <see cref="Items"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="items"/> is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "An alternative constructor is available.")]
		public SelectorElement(IEnumerable<object> items)
			: this()
		{
			if(items == null)
				throw new ArgumentNullException("items");
			// Nulls are rejected before anything is added, so a bad sequence leaves the list empty
			// instead of partly filled. The cast selects the (message, innerException) overload,
			// so the text is the message rather than a parameter name.
			if(items.Contains<object>(null))
				throw new ArgumentNullException("items contained a null element.", (Exception)null);
			
			CommonUtilities.AddRange<object>(this.items, items);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SelectorElement"/> class.
		/// </summary>
		/// <param name="firstItem">The first item to add to <see cref="Items"/>.</param>
		/// <param name="moreItems">Additional items to add to <see cref="Items"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="firstItem"/> and/or <paramref name="moreItems"/> and/or an element of <paramref name="moreItems"/> is null.</exception>
		public SelectorElement(object firstItem, params object[] moreItems)
			: this()
		{
			if(firstItem == null)
				throw new ArgumentNullException("firstItem");
			if(moreItems == null)
				throw new ArgumentNullException("moreItems");
			if(moreItems.Contains<object>(null))
				throw new ArgumentNullException("moreItems contained a null element.", (Exception)null);
			
			// firstItem always comes first, followed by moreItems in order. This constructor
			// therefore never produces an empty list.
			this.items.Add(firstItem);
			CommonUtilities.AddRange<object>(this.items, moreItems);
		}
		
		/// <summary>
		/// Gets the item list collection.
		/// </summary>
		/// <value>The item list collection.</value>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Using a standardized list interface makes sense in this case, as does using a reusable generic element type.")]
		public IList<object> Items
		{
			get {return this.items;}
		}
		
		/// <summary>
		/// Provides access to the collection of selectable items / options and performs generic input data processing.
		/// </summary>
		/// <returns>The item list collection.</returns>
		protected override IImmutableArray<object> ProvideItems()
		{
			return new ImmutableArrayAccessor<object>(this.items);
		}
		
		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		/// <value>The selected item of <see cref="Items"/> or null if no item is selected.</value>
		public object SelectedItem
		{
			get
			{
				// This relies on SelectedIndex being a valid index whenever IsItemSelected is
				// true.
				if(this.IsItemSelected)
					return this.items[this.SelectedIndex];
				else
					return null;
			}
			set
			{
				// IndexOf uses Equals, so with duplicates the first equal item is chosen. Null or
				// an item not in the list gives -1.
				this.SelectedIndex = this.items.IndexOf(value);
			}
		}
		
		
		/// <summary>
		/// Every mutation of Items (Add, Insert, indexer set, Remove, Clear) goes through these
		/// overrides. The owner is notified only after the base list has changed.
		/// </summary>
		private class ItemList : System.Collections.ObjectModel.Collection<object>
		{
			private readonly SelectorElement owner;
			
			public ItemList(SelectorElement owner)
			{
				if(owner == null)
					throw new ArgumentNullException("owner");
				
				this.owner = owner;
			}
			
			protected override void InsertItem(int index, object item)
			{
				if(item == null)
					throw new ArgumentNullException("item");
				
				base.InsertItem(index, item);
				// The notification follows the insertion so the owner already sees the item at
				// index.
				this.owner.ItemInserted(index);
			}
			
			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				this.owner.ItemRemoved(index);
			}
			
			protected override void SetItem(int index, object item)
			{
				if(item == null)
					throw new ArgumentNullException("item");
				
				base.SetItem(index, item);
				this.owner.ItemReplaced(index);
			}
			
			protected override void ClearItems()
			{
				base.ClearItems();
				// Clear reports a single refresh rather than one removal per item.
				this.owner.RefreshItems();
			}
		}
	}
}

#endregion

#region TextElement

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Represents a text element.
	/// </summary>
	public class TextElement : DialogElement
	{
		private string text = "";
		
		/// <summary>
		/// Gets or sets the text value.
		/// </summary>
		/// <value>The text value. The default value is the empty string.</value>
		public string Text
		{
			get {return this.text;}
			set
			{
				// Null is stored as the empty string, so Text is never null. Assigning null while
				// Text is already empty raises nothing.
				var value2 = value ?? "";
				if(this.text != value2)
				{
					this.text = value2;
					// The notification carries the normalized value, never null.
					this.OnPropertyChanged("Text", value2);
				}
			}
		}
	}
}

#endregion

#region TextInputElement

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Represents a text input element.
	/// </summary>
	public class TextInputElement : DialogElement
	{
		private string text = "";
		
		/// <summary>
		/// Gets or sets the text value.
		/// </summary>
		/// <value>The text value. The default value is the empty string.</value>
		public string Text
		{
			get {return this.text;}
			set
			{
				// Null is stored as the empty string. No notification is raised when the
				// normalized value equals the current one.
				var value2 = value ?? "";
				if(this.text != value2)
				{
					this.text = value2;
					this.OnPropertyChanged("Text", value2);
				}
			}
		}
	}
}

#endregion

#region DialogElementGenerator

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Generates user interface representations for dialog elements.
	/// </summary>
	/// <typeparam name="TElement">The type of user interface elements.</typeparam>
	public abstract class DialogElementGenerator<TElement> where TElement : class
	{
		private readonly DialogGenerator<TElement> dialogGenerator;
		
		/// <summary>
		/// Creates a UI element representation for a given dialog element.
		/// </summary>
		/// <param name="basicSettings">The basic settings to use.</param>
		/// <param name="element">The dialog element to use.</param>
		/// <param name="labelElement">The UI element of the label to use.</param>
		/// <param name="childElements">The child elements to use.</param>
		/// <returns>The created UI element representation.</returns>
		protected abstract UpdateableLabeledElement<TElement> CreateElement(BasicSettings basicSettings, DialogElement element, TElement labelElement, LabeledElement<TElement>[] childElements);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DialogElementGenerator{TElement}"/> class.
		/// </summary>
		/// <param name="dialogGenerator">The dialog generator to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dialogGenerator"/> is null.</exception>
		protected DialogElementGenerator(DialogGenerator<TElement> dialogGenerator)
		{
			if(dialogGenerator == null)
				throw new ArgumentNullException("dialogGenerator");
			
			this.dialogGenerator = dialogGenerator;
		}
		
		internal DialogGenerator<TElement> DialogGenerator
		{
			get {return this.dialogGenerator;}
		}
		
		internal LabeledElement<TElement> Generate(DialogElement element, TElement labelElement, IEnumerable<LabeledElement<TElement>> childElements)
		{
			if(element == null)
				throw new ArgumentNullException("element");
			if((object)labelElement == null)
				throw new ArgumentNullException("labelElement");
			// A null childElements counts as no children. ToArray enumerates the sequence once and
			// gives CreateElement a fixed array.
			var childElementsArray = (childElements ?? new LabeledElement<TElement>[0]).ToArray();
			if(childElementsArray.Contains<LabeledElement<TElement>>(null))
				throw new ArgumentNullException("childElements contained a null element.", (Exception)null);
			
			var result = this.CreateElement(this.dialogGenerator.EffectiveBasicSettings, element, labelElement, childElementsArray);
			// A null result from an override is reported with the generator's type, which names
			// the faulty implementation.
			if(result == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The UI element generator of type {0} returned null.", this.GetType()));
			
			// Registering lets the element's notifications reach the manager. The label handling
			// then ties the wrapper and the produced UI element to UpdateLabelObject, so later
			// label changes rebuild the label.
			element.Register(result.UpdateManager);
			result.UpdateManager.SetUpdateLabelHandling(labelElement, result.Element.Element, this.dialogGenerator.UpdateLabelObject);
			
			return result.Element;
		}
	}
}

#endregion

#region DialogElementGeneratorAttribute

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Identifies a <see cref="DialogElementGenerator{TElement}"/> implementation that generates a specific kind of user interface for a given dialog element type.
	/// </summary>
	/// <remarks>
	/// Only direct descendants of <see cref="DialogElement"/> can be used as dialog element types. Descendants of these element types do not match.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
	public sealed class DialogElementGeneratorAttribute : Attribute
	{
		/// <summary>
		/// The constructor's CheckType call restricts this value. With AllowMultiple, one generator
		/// class may carry several of these attributes.
		/// </summary>
		private readonly Type dialogElementType;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DialogElementGeneratorAttribute"/> class.
		/// </summary>
		/// <param name="dialogElementType">The dialog element type identifed.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dialogElementType"/> is null.</exception>
		/// <exception cref="ArgumentException"><paramref name="dialogElementType"/> does not represent a type that is a direct descendant of <see cref="DialogElement"/>.</exception>
		public DialogElementGeneratorAttribute(Type dialogElementType)
		{
			DialogElement.CheckType(dialogElementType);
			
			this.dialogElementType = dialogElementType;
		}
		
		/// <summary>
		/// Gets the dialog element type.
		/// </summary>
		/// <value>The dialog element type.</value>
		public Type DialogElementType
		{
			get {return this.dialogElementType;}
		}
	}
}

#endregion

#region DialogElementIdentityComparer

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Provides identity comparison for <see cref="DialogElement"/> implementations.
	/// </summary>
	public sealed class DialogElementIdentityComparer : IEqualityComparer<DialogElement>
	{
		/// <summary>
		/// Determines whether the specified objects are equal.
		/// </summary>
		/// <param name="x">The first object of type <see cref="DialogElement"/> to compare.</param>
		/// <param name="y">The second object of type <see cref="DialogElement"/> to compare.</param>
		/// <returns>True if the specified objects are equal; otherwise, false.</returns>
		public bool Equals(DialogElement x, DialogElement y)
		{
			if(x == null)
			{
				if(y == null)
					return true;
				else
					return false;
			}
			if(y == null)
				return false;
			
			// Elements compare by Id only, so two distinct instances with the same Id are equal.
			// Two nulls are equal.
			return x.Id == y.Id;
		}
		
		/// <summary>
		/// Returns a hash code for the specified object.
		/// </summary>
		/// <param name="obj">The <see cref="DialogElement"/> for which a hash code is to be returned.</param>
		/// <returns>A hash code for the specified object.</returns>
		/// <exception cref="ArgumentNullException">The type of <paramref name="obj"/> is a reference type and <paramref name="obj"/> is null.</exception>
		public int GetHashCode(DialogElement obj)
		{
			if(obj == null)
				throw new ArgumentNullException("obj");
			
			// The hash comes from Id alone, matching Equals.
			return obj.Id.GetHashCode();
		}
	}
}

#endregion

#region DialogElementUpdateManager

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Serves as an update manager for dialog elements.
	/// </summary>
	public class DialogElementUpdateManager
	{
		private readonly DialogElement dialogElement;
		/// <summary>
		/// These three fields stay null until SetUpdateLabelHandling runs.
		/// </summary>
		private object labelWrapper;
		private object dialogElementRepresentation;
		private Action<object, object, object> updateLabelProc;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DialogElementUpdateManager"/> class.
		/// </summary>
		/// <param name="dialogElement">The dialog element which notifications are to be processed.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dialogElement"/> is null.</exception>
		public DialogElementUpdateManager(DialogElement dialogElement)
		{
			if(dialogElement == null)
				throw new ArgumentNullException("dialogElement");
			
			this.dialogElement = dialogElement;
		}
		
		/// <summary>
		/// Gets the dialog element.
		/// </summary>
		/// <value>The dialog element.</value>
		public DialogElement DialogElement
		{
			get {return this.dialogElement;}
		}
		
		/// <summary>
		/// Disconnects the <see cref="DialogElementUpdateManager"/> from its <see cref="DialogElement"/>.
		/// </summary>
		protected void DisconnectFromDialogElement()
		{
			// After this the manager receives no further notifications from its element.
			this.dialogElement.Unregister(this);
		}
		
		internal void Update(NotificationInfo info)
		{
			if(info == null)
				throw new ArgumentNullException("info");
			
			// Label notifications are handled here and never reach ProcessUpdate. They are dropped
			// until SetUpdateLabelHandling has run, and every other notification goes to
			// ProcessUpdate.
			UpdateLabelNotificationInfo updateLabelInfo = info as UpdateLabelNotificationInfo;
			if(updateLabelInfo != null)
			{
				if(this.updateLabelProc != null)
					this.updateLabelProc(this.labelWrapper, updateLabelInfo.NewLabel, this.dialogElementRepresentation);
			}
			else
				this.ProcessUpdate(info);
		}
		
		/// <summary>
		/// Processes an update notification.
		/// </summary>
		/// <param name="info">Update notification information.</param>
		protected virtual void ProcessUpdate(NotificationInfo info)
		{
		}
		
		/// <summary>
		/// All three values are required, and a later call replaces the earlier binding.
		/// </summary>
		internal void SetUpdateLabelHandling(object labelWrapper, object dialogElementRepresentation, Action<object, object, object> updateLabelProc)
		{
			if(labelWrapper == null)
				throw new ArgumentNullException("labelWrapper");
			if(updateLabelProc == null)
				throw new ArgumentNullException("updateLabelProc");
			if(dialogElementRepresentation == null)
				throw new ArgumentNullException("dialogElementRepresentation");
			
			this.labelWrapper = labelWrapper;
			this.dialogElementRepresentation = dialogElementRepresentation;
			this.updateLabelProc = updateLabelProc;
		}
	}
}

#endregion

#region DialogGenerator

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Generates user interface representations for dialog elements. This class is abstract.
	/// </summary>
	/// <typeparam name="TElement">The type of user interface elements.</typeparam>
	public abstract class DialogGenerator<TElement> where TElement : class
	{
		private readonly Dictionary<Type, DialogElementGenerator<TElement>> elementGenerators = new Dictionary<Type, DialogElementGenerator<TElement>>();
		private readonly Dictionary<Type, LabelGenerator<TElement>> labelGenerators = new Dictionary<Type, LabelGenerator<TElement>>();
		private BasicSettings basicSettings;
		
		/// <summary>
		/// When overridden, creates a user interface element for the label of a dialog element to use as the label wrapper for the dialog element's UI element.
		/// </summary>
		/// <returns>The created label element.</returns>
		protected abstract TElement CreateLabelWrapper();
		
		/// <summary>
		/// When overridden, changes the label of a dialog element's wrapper element.
		/// </summary>
		/// <param name="labelElementWrapper">The dialog element's label wrapper element to update.</param>
		/// <param name="newLabelElement">The new label element to set.</param>
		protected abstract void UpdateLabel(TElement labelElementWrapper, TElement newLabelElement);
		
		/// <summary>
		/// When overridden in a derived class, gets the default basic settings.
		/// </summary>
		/// <value>The default basic settings.</value>
		protected abstract BasicSettings DefaultBasicSettings
		{
			get;
		}
		
		/// <summary>
		/// Creates a user interface representation for a given dialog element.
		/// </summary>
		/// <param name="root">The root element to start with.</param>
		/// <returns>The created user interface.</returns>
		public TElement CreateUserInterface(DialogElement root)
		{
			if(root == null)
				throw new ArgumentNullException("root");
			
			return this.CreateElement(root).Element;
		}
		
		private LabeledElement<TElement> CreateElement(DialogElement element)
		{
			if(element == null)
				throw new ArgumentNullException("element");
			
			var generator = this.FindElementGenerator(element);
			if(generator == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No UI element generator found for element type {0}.", element.GetType()));
			
			// Children are generated depth-first, before this element's label wrapper and UI
			// element exist. A failure in any child aborts the whole subtree before the parent is
			// built.
			var childElements = element.ChildElements.Select(el => this.CreateElement(el)).ToArray();
			
			// The wrapper must exist before Generate, which passes it to the element generator and
			// binds later label updates to it.
			var labelWrapper = this.CreateLabelWrapper();
			if((object)labelWrapper == null)
				throw new InvalidOperationException("CreateLabelWrapper() returned null.");
			var uiElement = generator.Generate(element, labelWrapper, childElements);
			
			// The label is created after Generate because the label generator receives the
			// element's UI representation. With a null label the wrapper is left as
			// CreateLabelWrapper returned it.
			var labelElement = this.CreateLabel(element.Label, uiElement.Element);
			if((object)labelElement != null)
				this.UpdateLabel(labelWrapper, labelElement);
			
			return uiElement;
		}
		
		private TElement CreateLabel(object label, TElement dialogElementRepresentation)
		{
			if((object)dialogElementRepresentation == null)
				throw new ArgumentNullException("dialogElementRepresentation");
			// A null label means no label element and no generator lookup.
			if(label == null)
				return null;
			
			var generator = this.FindLabelGenerator(label);
			if(generator == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No label generator found for element type {0}.", label.GetType()));
			
			return generator.Generate(label, dialogElementRepresentation);
		}
		
		/// <summary>
		/// Registers a dialog element generator for a specific dialog element type.
		/// </summary>
		/// <param name="dialogElementType">The type of dialog element to register the dialog element generator for.</param>
		/// <param name="generator">The generator to register.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dialogElementType"/> and/or <paramref name="generator"/> is null.</exception>
		/// <exception cref="ArgumentException"><paramref name="dialogElementType"/> does not represent a type that is a direct descendant of <see cref="DialogElement"/>.<br/>-or-<br/><paramref name="generator"/> has been instantiated for another dialog generator than this one.</exception>
		public void RegisterDialogElementGenerator(Type dialogElementType, DialogElementGenerator<TElement> generator)
		{
			DialogElement.CheckType(dialogElementType);
			if(generator == null)
				throw new ArgumentNullException("generator");
			// This is a reference comparison. A generator bound to another dialog generator would
			// take settings and label updates from that instance.
			if(generator.DialogGenerator != this)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The dialog element generator of type {0} was not instantiated for this dialog generator instance.", generator.GetType()));
			
			// The indexer overwrites an earlier registration for the same type, so the last
			// registration wins.
			this.elementGenerators[dialogElementType] = generator;
		}
		
		/// <summary>
		/// Scans for all types in a given assembly that derive from <see cref="DialogElementGenerator{TElement}"/>, have a constructor that takes only this dialog generator as its parameter, and are marked with the <see cref="DialogElementGeneratorAttribute"/> attribute. Then, the dialog element generators are registered and can later be looked up just by inspecting the instance of <see cref="DialogElement"/> to convert, instead of the dialog element's exact type.
		/// </summary>
		/// <param name="a">The assembly to scan.</param>
		/// <exception cref="ArgumentNullException"><paramref name="a"/> is null.</exception>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="a", Justification="The assembly is just a single assembly without any special meaning.")]
		public void RegisterAllDialogElementGenerators(System.Reflection.Assembly a)
		{
			if(a == null)
				throw new ArgumentNullException("a");
			
			// GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
			// load, and then nothing further is registered.
			foreach(var type in a.GetTypes())
			{
				// Abstract and open generic types cannot be instantiated. Only generators for this
				// TElement are assignable.
				if(!type.IsAbstract && !type.ContainsGenericParameters && typeof(DialogElementGenerator<TElement>).IsAssignableFrom(type))
				{
					// Only attributes declared directly on the type count, so a derived generator
					// class does not inherit its base class's registrations.
					var attributes = type.GetCustomAttributes(typeof(DialogElementGeneratorAttribute), false).Cast<DialogElementGeneratorAttribute>().ToArray();
					if(attributes.Length > 0)
					{
						// The constructor must take exactly one parameter whose type is the
						// runtime type of this dialog generator, not DialogGenerator<TElement>.
						// Types without such a constructor are skipped without any error.
						var ctor = type.GetConstructor(
							System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly,
							null,
							new Type[]{this.GetType()},
							null
						);
						if(ctor != null)
						{
							// One instance is created per type and shared by every element type
							// its attributes name.
							var result = (DialogElementGenerator<TElement>)ctor.Invoke(new object[]{this});
							foreach(var attribute in attributes)
								this.RegisterDialogElementGenerator(attribute.DialogElementType, result);
						}
					}
				}
			}
		}
		
		private DialogElementGenerator<TElement> FindElementGenerator(DialogElement element)
		{
			if(element == null)
				throw new ArgumentNullException("element");
			
			DialogElementGenerator<TElement> result = null;
			
			// The walk goes from the element's runtime type towards DialogElement, and the first
			// registered type wins. DialogElement itself is never looked up. For C deriving from B
			// deriving from DialogElement, C is tried first, then B; if neither is registered the
			// result stays null.
			for(Type type = element.GetType(); type != typeof(DialogElement); type = type.BaseType)
			{
				if(this.elementGenerators.TryGetValue(type, out result))
					break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Registers a label generator for a specific label type.
		/// </summary>
		/// <param name="labelType">The type of label to register the label generator for.</param>
		/// <param name="generator">The generator to register.</param>
		/// <exception cref="ArgumentNullException"><paramref name="labelType"/> and/or <paramref name="generator"/> is null.</exception>
		/// <exception cref="ArgumentException"><paramref name="generator"/> has not been instantiated for this dialog generator instance.</exception>
		public void RegisterLabelGenerator(Type labelType, LabelGenerator<TElement> generator)
		{
			if(labelType == null)
				throw new ArgumentNullException("labelType");
			if(generator == null)
				throw new ArgumentNullException("generator");
			if(generator.DialogGenerator != this)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The label generator of type {0} was not instantiated for this dialog generator instance.", generator.GetType()));
			
			this.labelGenerators[labelType] = generator;
		}
		
		/// <summary>
		/// Scans for all types in a given assembly that derive from <see cref="LabelGenerator{TElement}"/>, have a constructor that takes only this dialog generator as its parameter, and are marked with the <see cref="LabelGeneratorAttribute"/> attribute. Then, the label generators are registered and can later be looked up just by inspecting the instance of the label to convert, instead of the label's exact type.
		/// </summary>
		/// <param name="a">The assembly to scan.</param>
		/// <exception cref="ArgumentNullException"><paramref name="a"/> is null.</exception>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="a", Justification="The assembly is just a single assembly without any special meaning.")]
		public void RegisterAllLabelGenerators(System.Reflection.Assembly a)
		{
			if(a == null)
				throw new ArgumentNullException("a");
			
			foreach(var type in a.GetTypes())
			{
				if(!type.IsAbstract && !type.ContainsGenericParameters && typeof(LabelGenerator<TElement>).IsAssignableFrom(type))
				{
					var attributes = type.GetCustomAttributes(typeof(LabelGeneratorAttribute), false).Cast<LabelGeneratorAttribute>().ToArray();
					if(attributes.Length > 0)
					{
						var ctor = type.GetConstructor(
							System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly,
							null,
							new Type[]{this.GetType()},
							null
						);
						if(ctor != null)
						{
							var result = (LabelGenerator<TElement>)ctor.Invoke(new object[]{this});
							foreach(var attribute in attributes)
								this.RegisterLabelGenerator(attribute.LabelType, result);
						}
					}
				}
			}
		}
		
		private LabelGenerator<TElement> FindLabelGenerator(object label)
		{
			if(label == null)
				throw new ArgumentNullException("label");
			
			LabelGenerator<TElement> result = null;
			
			// Unlike the element lookup, this walk runs all the way up to object, so a generator
			// registered for object serves every label type that has no closer registration.
			for(Type type = label.GetType(); type != null; type = type.BaseType)
			{
				if(this.labelGenerators.TryGetValue(type, out result))
					break;
			}
			
			return result;
		}
		
		/// <summary>
		/// The arguments are untyped because the update manager stores them as object. They are
		/// cast back here and must be TElement instances.
		/// </summary>
		internal void UpdateLabelObject(object labelElementWrapper, object newLabel, object dialogElement)
		{
			if(labelElementWrapper == null)
				throw new ArgumentNullException("labelElementWrapper");
			if(dialogElement == null)
				throw new ArgumentNullException("dialogElement");
			var labelElementWrapperT = labelElementWrapper as TElement;
			if((object)labelElementWrapperT == null)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The label element wrapper of type {0} is not compatible to expected type {1}.", labelElementWrapper.GetType(), typeof(TElement)));
			var dialogElementT = dialogElement as TElement;
			if((object)dialogElementT == null)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The dialog element of type {0} is not compatible to expected type {1}.", dialogElement.GetType(), typeof(TElement)));
			
			// A null newLabel yields a null label element, and UpdateLabel is still called with
			// it. UpdateLabel implementations must therefore accept null here, although initial
			// creation never passes null.
			var newLabelElement = this.CreateLabel(newLabel, dialogElementT);
			this.UpdateLabel(labelElementWrapperT, newLabelElement);
		}
		
		/// <summary>
		/// Gets or sets the basic settings, or null to use the default ones (<see cref="DefaultBasicSettings"/>).
		/// </summary>
		/// <value>The basic settings to use.</value>
		public BasicSettings BasicSettings
		{
			get {return this.basicSettings;}
			set {this.basicSettings = value;}
		}
		
		/// <summary>
		/// An explicitly set BasicSettings wins. Otherwise DefaultBasicSettings is read on every
		/// access, and null from it is an error.
		/// </summary>
		internal BasicSettings EffectiveBasicSettings
		{
			get
			{
				if(this.basicSettings == null)
				{
					var result = this.DefaultBasicSettings;
					if(result == null)
						throw new InvalidOperationException("DefaultBasicSettings returned null.");
					
					return result;
				}
				else
					return this.basicSettings;
			}
		}
	}
}

#endregion

#region TypedDialogElementUpdateManager

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Serves as an update manager for dialog elements.
	/// </summary>
	/// <typeparam name="T">The type of dialog element to manage.</typeparam>
	public class TypedDialogElementUpdateManager<T> : DialogElementUpdateManager where T : DialogElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TypedDialogElementUpdateManager{T}"/> class.
		/// </summary>
		/// <param name="dialogElement">The dialog element which notifications are to be processed.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dialogElement"/> is null.</exception>
		public TypedDialogElementUpdateManager(T dialogElement)
			: base(dialogElement)
		{
		}
		
		/// <summary>
		/// Gets the dialog element.
		/// </summary>
		/// <value>The dialog element.</value>
		public new T DialogElement
		{
			// The cast always succeeds because the constructor only accepts a T.
			get {return (T)base.DialogElement;}
		}
	}
}

#endregion

#region TypedSelectorElement

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Represents a typed selection-of-one-item-at-most element.
	/// </summary>
	public class TypedSelectorElement<T> : SelectorElementBase
	{
		private readonly ItemList items;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TypedSelectorElement{T}"/> class.
		/// </summary>
		public TypedSelectorElement()
		{
			this.items = new ItemList(this);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TypedSelectorElement{T}"/> class.
		/// </summary>
		/// <param name="items">Items to add to <see cref="Items"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="items"/> is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "An alternative constructor is available.")]
		public TypedSelectorElement(IEnumerable<NamedObject<T>> items)
			: this()
		{
			if(items == null)
				throw new ArgumentNullException("items");
			if(items.Contains<NamedObject<T>>(null))
				throw new ArgumentNullException("items contained a null element.", (Exception)null);
			
			// Nulls were rejected above, so a failure leaves the list empty rather than partly
			// filled.
			CommonUtilities.AddRange<NamedObject<T>>(this.items, items);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TypedSelectorElement{T}"/> class.
		/// </summary>
		/// <param name="firstItem">The first item to add to <see cref="Items"/>.</param>
		/// <param name="moreItems">Additional items to add to <see cref="Items"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="firstItem"/> and/or <paramref name="moreItems"/> and/or an element of <paramref name="moreItems"/> is null.</exception>
		public TypedSelectorElement(NamedObject<T> firstItem, params NamedObject<T>[] moreItems)
			: this()
		{
			if(firstItem == null)
				throw new ArgumentNullException("firstItem");
			if(moreItems == null)
				throw new ArgumentNullException("moreItems");
			if(moreItems.Contains<NamedObject<T>>(null))
				throw new ArgumentNullException("moreItems contained a null element.", (Exception)null);
			
			this.items.Add(firstItem);
			CommonUtilities.AddRange<NamedObject<T>>(this.items, moreItems);
		}
		
		/// <summary>
		/// Gets the item list collection.
		/// </summary>
		/// <value>The item list collection.</value>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Using a standardized list interface makes sense in this case, as does using a reusable generic element type.")]
		public IList<NamedObject<T>> Items
		{
			get {return this.items;}
		}
		
		/// <summary>
		/// Provides access to the collection of selectable items / options and performs generic input data processing.
		/// </summary>
		/// <returns>The item list collection.</returns>
		protected override IImmutableArray<object> ProvideItems()
		{
			// The base class sees the NamedObject<T> items as object.
			return new CastingImmutableArrayAccessor<NamedObject<T>, object>(this.items);
		}
		
		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		/// <value>The selected item of <see cref="Items"/> or null if no item is selected.</value>
		public T SelectedItem
		{
			get
			{
				if(this.IsItemSelected)
					return this.items[this.SelectedIndex].Object;
				else
					return default(T);
			}
			set
			{
				// Items are matched by their wrapped value. The first match is selected, and a
				// value that is absent gives -1.
				this.SelectedIndex = this.items.IndexOfValue(value);
			}
		}
		
		
		private class ItemList : System.Collections.ObjectModel.Collection<NamedObject<T>>
		{
			private readonly TypedSelectorElement<T> owner;
			
			public ItemList(TypedSelectorElement<T> owner)
			{
				if(owner == null)
					throw new ArgumentNullException("owner");
				
				this.owner = owner;
			}
			
			protected override void InsertItem(int index, NamedObject<T> item)
			{
				if(item == null)
					throw new ArgumentNullException("item");
				
				base.InsertItem(index, item);
				this.owner.ItemInserted(index);
			}
			
			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				this.owner.ItemRemoved(index);
			}
			
			protected override void SetItem(int index, NamedObject<T> item)
			{
				if(item == null)
					throw new ArgumentNullException("item");
				
				base.SetItem(index, item);
				this.owner.ItemReplaced(index);
			}
			
			protected override void ClearItems()
			{
				base.ClearItems();
				this.owner.RefreshItems();
			}
			
			/// <summary>
			/// This is a linear scan over all items.
			/// </summary>
			public int IndexOfValue(T value)
			{
				for(int i = 0; i < this.Count; i++)
				{
					// object.Equals accepts null on either side, so a null value matches an item
					// wrapping null.
					if(object.Equals(this[i].Object, value))
						return i;
				}
				return -1;
			}
		}
	}
}

#endregion

#region UpdateableLabeledElement

namespace TwoLayeredGUI.SimpleDialogs
{
	/// <summary>
	/// Represents a <see cref="LabeledElement{TElement}"/> and a <see cref="DialogElementUpdateManager"/>, combining them to be ready to use.
	/// </summary>
	/// <typeparam name="TElement">The type of user interface elements.</typeparam>
	public sealed class UpdateableLabeledElement<TElement> where TElement : class
	{
		private readonly DialogElementUpdateManager updateManager;
		private readonly LabeledElement<TElement> element;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateableLabeledElement{TElement}"/> class.
		/// </summary>
		/// <param name="updateManager">The dialog element to use.</param>
		/// <param name="element">The labeled element to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="updateManager"/> and/or <paramref name="element"/> is null.</exception>
		public UpdateableLabeledElement(DialogElementUpdateManager updateManager, LabeledElement<TElement> element)
		{
			if(updateManager == null)
				throw new ArgumentNullException("updateManager");
			if(element == null)
				throw new ArgumentNullException("element");
			
			this.updateManager = updateManager;
			this.element = element;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateableLabeledElement{TElement}"/> class.
		/// </summary>
		/// <param name="updateManager">The dialog element to use.</param>
		/// <param name="element">The unlabeled element to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="updateManager"/> and/or <paramref name="element"/> is null.</exception>
		public UpdateableLabeledElement(DialogElementUpdateManager updateManager, TElement element)
			: this(updateManager, new LabeledElement<TElement>(element))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateableLabeledElement{TElement}"/> class.
		/// </summary>
		/// <param name="updateManager">The dialog element to use.</param>
		/// <param name="element">The unlabeled element to use.</param>
		/// <param name="labelElement">The label element to use.</param>
		/// <exception cref="ArgumentNullException"><paramref name="updateManager"/> and/or <paramref name="element"/> and/or <paramref name="labelElement"/> is null.</exception>
		public UpdateableLabeledElement(DialogElementUpdateManager updateManager, TElement element, TElement labelElement)
			: this(updateManager, new LabeledElement<TElement>(element, labelElement))
		{
		}
		
		/// <summary>
		/// Gets the dialog element.
		/// </summary>
		/// <value>The dialog element.</value>
		public DialogElementUpdateManager UpdateManager
		{
			get {return this.updateManager;}
		}
		
		/// <summary>
		/// Gets the element.
		/// </summary>
		/// <value>The element.</value>
		public LabeledElement<TElement> Element
		{
			get {return this.element;}
		}
	}
}

#endregion

#region UpdateLabelNotificationInfo

namespace TwoLayeredGUI.SimpleDialogs
{
    /// <summary>
	/// Provides information about an update of the label of an element.
	/// </summary>
	/// <remarks>
	/// This class is used by setters of label properties to notify UI representations about the
	/// update.
	/// </remarks>
    /// <threadsafety static="true" instance="true" />
	internal sealed class UpdateLabelNotificationInfo : NotificationInfo
	{
		private readonly object newLabel;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateLabelNotificationInfo"/> class.
		/// </summary>
		/// <param name="sender">The sender of the notification.</param>
		/// <param name="newLabel">The new label of the <paramref name="sender"/>.</param>
		public UpdateLabelNotificationInfo(DialogElement sender, object newLabel)
			: base(sender)
		{
			// Null is allowed here and reaches UpdateLabelObject as a removed label.
			this.newLabel = newLabel;
		}
		
		/// <summary>
		/// Gets the new label.
		/// </summary>
		/// <value>The new label.</value>
        public object NewLabel
		{
			get {return this.newLabel;}
		}
	}
}

#endregion
