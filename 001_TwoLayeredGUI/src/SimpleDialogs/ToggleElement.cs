/*
 * Toggle with at most one child, which is enabled only while the toggle is activated. The
 * constructor withholds children, so a new inactive toggle disables any child it receives.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace TwoLayeredGUI.SimpleDialogs {
	public class ToggleElement : DialogElement {
		private bool isActivated;
		private DialogElement child;

		public ToggleElement() {
			DisableChildren();
		}

		public bool IsActivated {
			get {
				return isActivated;
			}
			set {
				if(isActivated != value) {
					isActivated = value;
					// The child's state is updated before the IsActivated notification, so
					// listeners already see the child's new disabled state.
					UpdateChildState();
					OnPropertyChanged("IsActivated", value);
				}
			}
		}

		public DialogElement Child {
			get {
				return child;
			}
			set {
				if(child != value) {
					if(child != null) {
						ChildRemoved(child);
					}

					child = value;

					if(child != null) {
						ChildAdded(child);
					}

					OnPropertyChanged(new PropertyChangedEventArgs("Child"));
				}
			}
		}

		protected override IEnumerable<DialogElement> ProvideChildElements() {
			if(child != null) {
				yield return child;
			}
		}

		private void UpdateChildState() {
			if(isActivated) {
				EnableChildren();
			} else {
				DisableChildren();
			}
		}
	}
}
