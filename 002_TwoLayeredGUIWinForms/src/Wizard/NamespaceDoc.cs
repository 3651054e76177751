using System;

namespace TwoLayeredGUI.WinForms.Wizard
{
	/// <summary>
	/// This namespace contains the Windows Forms implementation of
	/// instantiated TWO-LAyER series's generic wizard framework.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1014:MarkAssembliesWithClsCompliant")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
	[CLSCompliant(false)] // One of the UI factories returns a non-compliant UI type.
	class NamespaceDoc
	{
	}
}
