/*
 * Reports a whole-list change with the kind fixed to ListChanged and no item index.
 */
namespace TwoLayeredGUI.SimpleDialogs {
	public class RefreshListNotificationInfo : ListChangeNotificationInfo {
		public RefreshListNotificationInfo(DialogElement sender)
			: base(sender, ListChangeKind.ListChanged) {
		}
	}
}
