namespace TwoLayeredGUI
{
	#region ControlButtonLayout
	/// <summary>
	/// Describes the layout to use for the control buttons.
	/// </summary>
	public enum ControlButtonLayout
	{
		/// <summary>
		/// The controls are placed side by side and right aligned on the bottom side.
		/// </summary>
		BottomRight,

		/// <summary>
		/// The controls are placed side by side and center aligned on the bottom side.
		/// </summary>
		BottomCenter,

		/// <summary>
		/// The controls are placed on the right side top down.
		/// </summary>
		RightSide,
	}
	#endregion

	#region DefaultButtonKind
	/// <summary>
	/// Names the role of a standard dialog button. Unknown is the default value.
	/// </summary>
	public enum DefaultButtonKind
	{
		Unknown,

		Ok,

		Cancel,

		Close,

		Apply,

		Help,

		Abort,

		Retry,

		Ignore,

		Yes,

		YesToAll,

		No,

		NoToAll,

		Save,

		Discard,

		Reset,

		Next,

		Previous,

		Finish,

		ShowDetails,

		HideDetails,
	}
	#endregion
}
