/*
 * Keeps a selected position over items that the subclass supplies. After changing its items, the
 * subclass calls ItemInserted, ItemRemoved, ItemReplaced or RefreshItems. These notify update
 * managers and then shift the selection so it follows the same item. SelectedIndex ranges from -1,
 * meaning nothing is selected, up to the last item.
 */
using System;
using System.ComponentModel;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class SelectorElementBase : DialogElement {
		private int selectedIndex = -1;

		/// <summary>
		/// Set while update managers are told about a list change, so any selection writes they
		/// make are dropped; the adjustment that follows decides the index.
		/// </summary>
		private bool ignoreSelectionChanges;

		protected abstract IImmutableArray<object> ProvideItems();

		public IImmutableArray<object> Items {
			get {
				return ProvideItems();
			}
		}

		protected void ItemInserted(int index) {
			ignoreSelectionChanges = true;
			try {
				Notify(new ListItemChangeNotificationInfo(this, ListChangeKind.ItemInserted, index));
			} finally {
				ignoreSelectionChanges = false;
			}
			// The subclass must already have inserted the item, because the setter checks against
			// the current count. Example: with selection 3, an insert at 1 moves the selection to
			// 4.
			if(selectedIndex >= index) {
				++SelectedIndex;
			}
		}

		protected void ItemRemoved(int index) {
			ignoreSelectionChanges = true;
			try {
				Notify(new ListItemChangeNotificationInfo(this, ListChangeKind.ItemRemoved, index));
			} finally {
				ignoreSelectionChanges = false;
			}
			// Example: with selection 3, removing index 3 clears the selection, while removing
			// index 1 moves it to 2.
			if(selectedIndex == index) {
				SelectedIndex = -1;
			} else if(selectedIndex > index) {
				--SelectedIndex;
			}
		}

		protected void ItemReplaced(int index) {
			Notify(new ListItemChangeNotificationInfo(this, ListChangeKind.ItemReplaced, index));
		}

		protected void RefreshItems() {
			// Cleared before notifying, so update managers that rebuild the list see no selection.
			SelectedIndex = -1;
			Notify(new RefreshListNotificationInfo(this));
		}

		public int SelectedIndex {
			get {
				return selectedIndex;
			}
			set {
				if(ignoreSelectionChanges) { return; }

				if(value < -1 || value >= Items.Count) {
					throw new ArgumentOutOfRangeException("value");
				}

				if(selectedIndex != value) {
					selectedIndex = value;
					OnPropertyChanged("SelectedIndex", selectedIndex);
					// These derived properties reach only standard subscribers, not update
					// managers.
					OnPropertyChanged(new PropertyChangedEventArgs("IsItemSelected"));
					OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
				}
			}
		}

		public bool IsItemSelected {
			get {
				return selectedIndex >= 0;
			}
		}

		public object SelectedItem {
			get {
				if(IsItemSelected) {
					return Items[selectedIndex];
				} else {
					return null;
				}
			}
		}
	}
}
