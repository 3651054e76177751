/*
 * Abstract base for dialog elements that holds a label and a disabled flag. It sends changes both
 * to weakly held update managers through Notify and to ordinary PropertyChanged subscribers, and
 * it propagates disabled state down the element tree. An element is effectively disabled when it
 * is disabled itself or its parent disabled it. A parent disables its children when it is
 * effectively disabled or has called DisableChildren. Subclasses report child membership through
 * ChildAdded and ChildRemoved and list their children by overriding ProvideChildElements, which
 * UpdateEnabledState walks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class DialogElement : INotifyPropertyChanged {
		/// <summary>
		/// Generated once per instance and never changed afterwards.
		/// </summary>
		private readonly Guid id = Guid.NewGuid();
		private PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Weak references let update managers be collected without unregistering; dead entries are
		/// pruned during Notify and Unregister.
		/// </summary>
		private readonly List<WeakReference> listeners = new List<WeakReference>();

		private object label;
		private bool isDisabled;
		private bool disablesChildren;
		private bool isDisabledByParent;

		/// <summary>
		/// Prevents external instantiation.
		/// </summary>
		protected DialogElement() {
		}

		internal Guid Id {
			get {
				return id;
			}
		}

		protected void Notify(NotificationInfo info) {
			if(info == null) {
				throw new ArgumentNullException("info");
			}

			// Walks backwards so that removing a dead entry does not shift the entries still to be
			// visited.
			for(int i = listeners.Count - 1; i >= 0; --i) {
				var listener = listeners[i].Target as DialogElementUpdateManager;
				if(listener != null) {
					listener.Update(info);
				} else {
					listeners.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Registers the specified listener. It will be automatically unregistered when it is garbage-collected.
		/// </summary>
		internal void Register(DialogElementUpdateManager listener) {
			if(listener == null) {
				throw new ArgumentNullException("listener");
			}
			// Duplicates are not filtered, so registering the same manager twice makes it receive
			// each notification twice.
			listeners.Add(new WeakReference(listener));
		}

		internal void Unregister(DialogElementUpdateManager listener) {
			if(listener == null) {
				throw new ArgumentNullException("listener");
			}

			for(int i = listeners.Count - 1; i >= 0; --i) {
				var l = listeners[i].Target as DialogElementUpdateManager;
				if(l != null) {
					if(l == listener) {
						listeners.RemoveAt(i);
						// Stops at the first match found from the end, so one call removes one
						// registration.
						break;
					}
				} else {
					listeners.RemoveAt(i);
				}
			}
		}

		protected void OnPropertyChanged(string propertyName, object newValue) {
			if(propertyName == null) {
				throw new ArgumentNullException("propertyName");
			}

			// Update managers receive the new value first; standard subscribers then get only the
			// property name.
			Notify(new PropertyChangedNotificationInfo(this, propertyName, newValue));
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged {
			add {
				PropertyChangedEventHandler eventCopy = propertyChanged;
				for(;;) {
					PropertyChangedEventHandler compareValue = eventCopy;
					// Retries until no other thread has replaced the delegate between reading it
					// and swapping in the combined one.
					PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Combine(compareValue, value);
					eventCopy = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newValue, compareValue);
					if(compareValue == eventCopy) {
						break;
					}
				}
			}
			remove {
				PropertyChangedEventHandler eventCopy = propertyChanged;
				for(;;) {
					PropertyChangedEventHandler compareValue = eventCopy;
					PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Remove(compareValue, value);
					eventCopy = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newValue, compareValue);
					if(compareValue == eventCopy) {
						break;
					}
				}
			}
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			if(propertyChanged != null) {
				propertyChanged(this, e);
			}
		}

		/// <remarks>
		/// This property is intended for managing the dialog's updates and does not necessarily represent the same as <see cref="ContainerElement.ChildElements"/>.
		/// </remarks>
		public IEnumerable<DialogElement> ChildElements {
			get {
				return ProvideChildElements();
			}
		}

		protected virtual IEnumerable<DialogElement> ProvideChildElements() {
			yield break;
		}

		/// <remarks>
		/// This method should be called by subclasses when a child is added to them.
		/// </remarks>
		protected void ChildAdded(DialogElement element) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			// Example: a ToggleElement that is not activated has disablesChildren set, so a child
			// added to it starts disabled by its parent even while the toggle itself is enabled.
			element.IsDisabledByParent = IsEffectivelyDisabled || disablesChildren;
		}

		/// <remarks>
		/// This method should be called by subclasses when a child is removed from them.
		/// </remarks>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The reference to this may be necessary in future versions that should not break the public interface of the class.")]
		protected void ChildRemoved(DialogElement element) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			// A detached child no longer inherits any disabling, though its own IsDisabled still
			// applies.
			element.IsDisabledByParent = false;
		}

		internal static void CheckType(Type dialogElementType) {
			if(dialogElementType == null) {
				throw new ArgumentNullException("dialogElementType");
			}

			// Only strict subclasses pass: typeof(ToggleElement) is accepted, while DialogElement
			// itself or an unrelated type such as string throws.
			if(!typeof(DialogElement).IsAssignableFrom(dialogElementType) || dialogElementType == typeof(DialogElement)) {
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0} is not a subclass of {1}.", dialogElementType, typeof(DialogElement)));
			}
		}


		public object Label {
			get {
				return label;
			}
			set {
				// The static Equals compares by value and handles null on either side.
				if(!Equals(label, value)) {
					label = value;
					// Labels reach update managers as a dedicated update info rather than as a
					// generic property change.
					Notify(new UpdateLabelNotificationInfo(this, value));
					OnPropertyChanged(new PropertyChangedEventArgs("Label"));
				}
			}
		}

		public bool IsDisabled {
			get {
				return isDisabled;
			}
			set {
				if(isDisabled != value) {
					isDisabled = value;
					UpdateEnabledState();
					OnPropertyChanged(new PropertyChangedEventArgs("IsDisabled"));
				}
			}
		}

		protected void DisableChildren() {
			if(!disablesChildren) {
				disablesChildren = true;
				UpdateEnabledState();
			}
		}

		protected void EnableChildren() {
			if(disablesChildren) {
				disablesChildren = false;
				UpdateEnabledState();
			}
		}

		internal bool IsDisabledByParent {
			get {
				return isDisabledByParent;
			}
			set {
				if(isDisabledByParent != value) {
					isDisabledByParent = value;
					UpdateEnabledState();
				}
			}
		}

		public bool IsEffectivelyDisabled {
			get {
				return isDisabled || isDisabledByParent;
			}
		}

		private void UpdateEnabledState() {
			// The effective state is reported on every call, even when it did not change, for
			// example when only disablesChildren was toggled.
			bool isDisabled = IsEffectivelyDisabled;

			OnPropertyChanged("IsEffectivelyDisabled", isDisabled);

			// Children are also disabled when this element merely withholds them through
			// disablesChildren. Each child's setter returns early if its flag is unchanged, so the
			// cascade stops at subtrees that are already in the right state.
			isDisabled = isDisabled || disablesChildren;
			foreach(DialogElement child in ChildElements) {
				child.IsDisabledByParent = isDisabled;
			}
		}
	}
}
