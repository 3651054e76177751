using System;

namespace TwoLayeredGUI
{
	/// <summary>
	/// A simple disposal manager.
	/// </summary>
	/// <remarks>
	/// <para>The type is never intended to be a base class.</para>
	/// </remarks>
	public sealed class DisposalManager : MarshalByRefObject, IDisposalManager, IDisposable
	{
		/// <summary>
		/// Raised when <see cref="Dispose"/> is called.
		/// </summary>
		/// <remarks>
		/// <para>The event is raised directly from <see cref="Dispose"/> and therefore always on the same thread invoking that method.</para>
		/// </remarks>
		public event EventHandler Disposing;

		/// <summary>
		/// Dispose of the subordinate objects.
		/// </summary>
		/// <remarks>
		/// <para>The method raises an event. It does no further processing.</para>
		/// </remarks>
		public void Dispose()
		{
			// Copying the event to a local first means a handler unsubscribing on another thread
			// between the check and the call cannot turn the invocation into a null dereference.
			var disposing = Disposing;
			if (disposing != null)
				disposing(this, new EventArgs());
		}
	}
}
