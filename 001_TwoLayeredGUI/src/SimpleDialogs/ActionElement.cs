/*
 * Raises ActionInvoked with empty event arguments each time ExecuteAction is called, so a front
 * end can report that the element was triggered.
 */
using System;

namespace TwoLayeredGUI.SimpleDialogs {
	public class ActionElement : DialogElement {
		public void ExecuteAction() {
			OnActionInvoked(EventArgs.Empty);
		}

		protected virtual void OnActionInvoked(EventArgs e) {
			if(e == null) {
				throw new ArgumentNullException("e");
			}

			// Copying the handler to a local keeps a handler removed between the check and the
			// call from leaving a null delegate to invoke.
			EventHandler eventCopy = ActionInvoked;
			if(eventCopy != null) {
				eventCopy(this, e);
			}
		}

		// ReSharper disable EventNeverSubscribedTo.Global
		public event EventHandler ActionInvoked;
		// ReSharper restore EventNeverSubscribedTo.Global
	}
}
