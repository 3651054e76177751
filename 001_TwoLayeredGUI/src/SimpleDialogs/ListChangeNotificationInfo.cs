/*
 * Describes how a selector's item list changed. The abstract base accepts only the four defined
 * change kinds, and the item subclass narrows these to the three that refer to a single position
 * and records that index.
 */
using System.ComponentModel;
using System.Globalization;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class ListChangeNotificationInfo : NotificationInfo {
		private readonly ListChangeKind change;

		internal ListChangeNotificationInfo(DialogElement sender, ListChangeKind change)
			: base(sender) {
			switch(change) {
			case ListChangeKind.ItemInserted:
			case ListChangeKind.ItemRemoved:
			case ListChangeKind.ItemReplaced:
			case ListChangeKind.ListChanged:
				break;
			default:
				// Catches integers cast to ListChangeKind that match no defined kind.
				throw new InvalidEnumArgumentException("change", (int)change, typeof(ListChangeKind));
			}

			this.change = change;
		}

		public ListChangeKind Change {
			get {
				return change;
			}
		}
	}

	public class ListItemChangeNotificationInfo : ListChangeNotificationInfo {
		private readonly int index;

		public ListItemChangeNotificationInfo(DialogElement sender, ListChangeKind change, int index)
			: base(sender, change) {
			switch(change) {
			case ListChangeKind.ItemInserted:
			case ListChangeKind.ItemRemoved:
			case ListChangeKind.ItemReplaced:
				break;
			default:
				// ListChanged passes the base check but fails here, because it has no single
				// index. The index itself is not range-checked.
				throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture, "The change operation {0} is not related to a single list item.", change));
			}

			this.index = index;
		}

		public int Index {
			get {
				return index;
			}
		}
	}
}
