using System;
using System.Diagnostics.CodeAnalysis;
using Gtk;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.Gtk.SimpleDialogs
{
	/// <summary>
	/// Dynamically generates the Gtk construct that is the representative owner of a particular kind of
	/// <see cref="DialogElement"/> object.
	/// </summary>
	[System.CLSCompliant(false)]
	public abstract class GtkDialogElementGenerator : DialogElementGenerator<Widget>
	{
		/// <summary>
		/// Initializes a new instance based on the specified dialog generator.
		/// </summary>
		/// <param name="dialogGenerator">The owning dialog generator.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="dialogGenerator"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="dialogGenerator"/> contains a null reference in
		/// <see cref="DialogGenerator{TWidget}.LabelGenerators"/>,
		/// or
		/// <paramref name="dialogGenerator"/> contains a null reference in
		/// <see cref="DialogGenerator{TWidget}.DialogElementGenerators"/>,
		/// or
		/// a null reference is found in
		/// <see cref="DialogGenerator{TWidget}.CustomizedEntries"/> of <paramref name="dialogGenerator"/>,
		/// or
		/// <paramref name="dialogGenerator"/> contains characteristics error(s).
		/// </exception>
		protected GtkDialogElementGenerator(GtkDialogGenerator dialogGenerator)
			: base(dialogGenerator)
		{
		}
	}
}
