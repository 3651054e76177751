/*
 * Generic change message that names a property and carries its new value. The name is required,
 * while the value may be null, as when PixelWidth is cleared.
 */
namespace TwoLayeredGUI.SimpleDialogs {
	public class PropertyChangedNotificationInfo : NotificationInfo {
		private readonly string propertyName;
		private readonly object newValue;

		public PropertyChangedNotificationInfo(DialogElement sender, string propertyName, object newValue)
			: base(sender) {
			if(propertyName == null) {
				throw new System.ArgumentNullException("propertyName");
			}

			this.propertyName = propertyName;
			this.newValue = newValue;
		}

		public string PropertyName {
			get {
				return propertyName;
			}
		}

		public object NewValue {
			get {
				return newValue;
			}
		}
	}
}
