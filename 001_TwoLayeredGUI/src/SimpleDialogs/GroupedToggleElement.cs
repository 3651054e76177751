/*
 * Lets a toggle join one ElementGroup at a time: changing Group leaves the old group before
 * joining the new one, then raises a plain Group change that update managers do not receive.
 */
using System.ComponentModel;

namespace TwoLayeredGUI.SimpleDialogs {
	public class GroupedToggleElement : ToggleElement {
		private ElementGroup elGroup;

		public ElementGroup Group {
			get {
				return elGroup;
			}
			set {
				if(elGroup != value) {
					if(elGroup != null) {
						elGroup.Remove(this);
					}

					elGroup = value;

					if(elGroup != null) {
						elGroup.Add(this);
					}

					OnPropertyChanged(new PropertyChangedEventArgs("Group"));
				}
			}
		}
	}
}
