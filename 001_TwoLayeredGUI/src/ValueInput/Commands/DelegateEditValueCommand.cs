using System;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.ValueInput.Commands {
	/// <summary>
	/// Represents a command that edits the value of an input value by the use of a <see cref="EditValueFunc{T}">custom editor delegate</see>.
	/// </summary>
	/// <typeparam name="T">The type of the value to edit.</typeparam>
	[Serializable]
	public class DelegateEditValueCommand<T>:EditValueCommand<T> {
		/// <summary>
		/// May be null; then InvokeEditor reports no change.
		/// </summary>
		private EditValueFunc<T> invokeEditorFunc;

		/// <summary>
		/// Initializes a new DelegateEditValueCommand instance without a bound method for invoking the editor.
		/// </summary>
		public DelegateEditValueCommand() {
		}

		/// <summary>
		/// Initializes a new DelegateEditValueCommand instance.
		/// </summary>
		/// <param name="invokeEditor">A reference to a method that invokes the editor. Can be null.</param>
		public DelegateEditValueCommand(EditValueFunc<T> invokeEditor)
			: this(invokeEditor, null, null, null) {
		}

		/// <summary>
		/// Initializes a new DelegateEditValueCommand instance.
		/// </summary>
		/// <param name="invokeEditor">A reference to a method that invokes the editor. Can be null.</param>
		/// <param name="displayName">The display name for this command.</param>
		/// <param name="infoText">Contextual information text for this command.</param>
		/// <param name="icon">The icon for this command.</param>
		public DelegateEditValueCommand(EditValueFunc<T> invokeEditor, AccessString displayName, string infoText = null, IBitmapProvider icon = null)
			:base(displayName, infoText, icon) {
			this.invokeEditorFunc = invokeEditor;
		}


		/// <summary>
		/// Invokes the command with the given value. The command can modify the
		/// <paramref name="value">object the reference parameter</paramref> points to.
		/// </summary>
		/// <param name="value">The value to edit.</param>
		/// <returns><c>True</c> if the value was modified and appliance of the modified
		///   result is requested; otherwise, <c>false</c>.</returns>
		public sealed override bool InvokeEditor(ref T value) {
			// Short-circuits, so a null delegate returns false and leaves value untouched.
			return this.invokeEditorFunc != null && this.invokeEditorFunc(ref value);
		}

		/// <summary>
		/// The method invoked when <see cref="InvokeEditor"/> is called.
		/// </summary>
		public EditValueFunc<T> InvokeEditorFunc {
			get { return this.invokeEditorFunc; }
			set { this.invokeEditorFunc = value; }
		}
	}
}
