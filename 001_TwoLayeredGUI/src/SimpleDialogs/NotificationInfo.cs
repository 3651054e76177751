/*
 * Base for the messages that DialogElement.Notify passes to update managers; it records the
 * non-null element that sent each one.
 */
using System;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class NotificationInfo {
		private readonly DialogElement sender;

		protected NotificationInfo(DialogElement sender) {
			if(sender == null) {
				throw new ArgumentNullException("sender");
			}

			this.sender = sender;
		}

		public DialogElement Sender {
			get {
				return sender;
			}
		}
	}
}
