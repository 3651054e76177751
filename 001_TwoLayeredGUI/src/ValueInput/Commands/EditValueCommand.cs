using System;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.ValueInput.Commands
{
	/// <summary>
	/// The generic base class of an element value editing command.
	/// </summary>
	/// <typeparam name="T">The value type this edit command shall edit.</typeparam>
	[Serializable]
	public abstract class EditValueCommand<T>
	{
		private IBitmapProvider icon;
		private AccessString displayName;
		private String infoText;

		#region define to be implemented operation

		/// <summary>
		/// This method shall display a GUI and a GUI to allow the user to edit the supplied value into a new one.
		/// </summary>
		/// <param name="value">The current value. After execution, the variable shall be set to the new value (this value type shall not
		/// have any not-settable properties, but internal state objects probably need to be edited).</param>
		/// <returns><para>Indicates whether the editing process was successful.</para>
		/// <para>In that case, the new value has been set to the variable (even if it may be the unaltered previous value).</para>
		/// <para>In the case the editing process was canceled or failed and the caller should not consider the supplied variable's value as valid anymore.</para>
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "A ref parameter is the most useful design as the return value is already used for the success message.")]
		public abstract Boolean InvokeEditor(ref T value);

		#endregion

		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected EditValueCommand()
		{
		}

		/// <summary>
		/// Constructor allowing all data to be defined immediately.
		/// </summary>
		/// <param name="displayName">The value for <see cref="DisplayName"/>.</param>
		/// <param name="infoText">The value for <see cref="InfoText"/>.</param>
		/// <param name="icon">The value for <see cref="Icon"/>.</param>
		protected EditValueCommand(AccessString displayName, String infoText, IBitmapProvider icon)
		{
			this.displayName = displayName;
			this.infoText = infoText;
			this.icon = icon;
		}

		#endregion

		#region Invocation

		/// <summary>
		/// This method shall display a GUI and a GUI to allow the user to edit the value from the supplied link instance.
		/// </summary>
		/// <param name="link">The link to the edited value.</param>
		/// <returns><para>Indicates whether the editing process was successful.</para>
		/// <para>In that case, the new value has been set to the variable (even if it may be the unaltered previous value).</para>
		/// <para>In the case the editing process was canceled or failed and the caller should not consider the supplied variable's value as valid anymore.</para>
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="link"/> is <see langword="null"/>.</exception>
		/// <exception cref="InvalidCastException">The value returned by <see cref="IInputControlLink.Value"/> could not be converted to <typeparamref name="T"/>.</exception>
		public Boolean InvokeEditor(IInputControlLink link)
		{
			if (link == null)
				throw new ArgumentNullException("link");
			// The cast throws InvalidCastException on a type mismatch; for a value type T, a null
			// link value throws as well.
			var value = (T)link.Value;
			// The link is written only on success, so a cancelled or failed edit leaves the
			// control's value untouched.
			if (this.InvokeEditor(ref value))
			{
				// The value is written back even if the editor left it unchanged, so the link's
				// setter runs on every successful edit.
				link.Value = value;
				return true;
			}
			return false;
		}

		#endregion

		#region Definition fields

		/// <summary>
		/// Indicates whether <see cref="Icon"/> is not <see langword="null"/>.
		/// </summary>
		public Boolean HasIcon
		{
			get { return icon != null; }
		}

		/// <summary>
		/// The value editing command's icon.
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is valid.</para>
		/// </remarks>
		public IBitmapProvider Icon
		{
			get { return icon; }
			set { icon = value; }
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="DisplayName"/> is not <see langword="null"/>.
		/// </summary>
		public Boolean HasDisplayName
		{
			get { return displayName != null; }
		}

		/// <summary>
		/// The value editing command's displayed name.
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is valid.</para>
		/// </remarks>
		public AccessString DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="InfoText"/> is not <see langword="null"/>.
		/// </summary>
		public Boolean HasInfoText
		{
			get { return infoText != null; }
		}

		/// <summary>
		/// The value editing command's informational text.
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is valid.</para>
		/// </remarks>
		public String InfoText
		{
			get { return infoText; }
			set { infoText = value; }
		}

		#endregion
	}
}
