using System;
using System.Collections;
using System.Collections.Generic;

namespace TwoLayeredGUI
{
	#region IArray
	/// <summary>
	/// Adds index-based writing to the read-only array interface.
	/// </summary>
	public interface IArray<T> : IImmutableArray<T>, IEnumerable<T>, IEnumerable
	{
		T this[Int32 index]
		{
			get;
			set;
		}
	}
	#endregion

	#region ICreatingList<T>
	/// <summary>
	/// Exposes a list allowing to create and delete style changes at specific positions.
	/// </summary>
	public interface ICreatingList<T> : IImmutableArray<T>, IEnumerable<T>, IEnumerable
	{
		/// <summary>
		/// Adds a style change to the end of the list.
		/// </summary>
		T Add();

		/// <summary>
		/// Inserts a style change to the given position in the list.
		/// </summary>
		T Insert(Int32 index);

		/// <summary>
		/// Removes the given style change from the list.
		/// </summary>
		Boolean Remove(T item);

		/// <summary>
		/// Removes the style change at the given position in the list.
		/// </summary>
		T RemoveAt(Int32 index);

		/// <summary>
		/// Removes all existing style changes from the list.
		/// </summary>
		void Clear();

		/// <summary>
		/// Moves a style change from one position in the list to another.
		/// </summary>
		void Move(Int32 oldIndex, Int32 newIndex);

		/// <summary>
		/// Checks if the specified style change exists within the list.
		/// </summary>
		Boolean Contains(T item);

		/// <summary>
		/// Returns the index to the given style change from the beginning.
		/// </summary>
		/// <returns>0 to Count - 1 if the entry exists. -1 if the entry does not exist.</returns>
		Int32 IndexOf(T item);
	}
	#endregion

	#region IDefaultButtonKindList
	public interface IDefaultButtonKindList : IList<DefaultButtonKind>
	{
		/// <summary>
		/// Finds the first position holding any of the given kinds.
		/// </summary>
		Int32 IndexOfAny(params DefaultButtonKind[] kinds);
	}
	#endregion

	#region IDefinedButton

	/// <summary>
	/// The interface exposed by a preconfigured button control.
	/// </summary>
	public interface IDefinedButton
	{
		/// <summary>
		/// Returns the button settings that belong to the current button.
		/// </summary>
		ButtonDef Settings { get; }
	}
	#endregion

	#region IDetailsButton
	public interface IDetailsButton
	{
		void UpdateDetailsState(Boolean detailsShown);
	}
	#endregion

	#region IDialogBoxProvider
	public interface IDialogBoxProvider
	{
		/// <summary>
		/// Shows a dialog built from the root element and returns the definition of the button that
		/// closed it.
		/// </summary>
		ButtonDef Show(DialogBoxSettings settings, SimpleDialogs.DialogElement root);
	}
	#endregion

	#region IDisposalManager
	/// <summary>
	/// This interface is implemented by Root objects and signals the linked child objects
	/// about an upcoming disposal of this root object.
	/// </summary>
	public interface IDisposalManager
	{
		event EventHandler Disposing;
	}
	#endregion

	#region IEnumerableModifier<T>
	public interface IEnumerableModifier<T>
	{
		/// <summary>
		/// Returns a changed sequence built from the given one.
		/// </summary>
		IEnumerable<T> Modify(IEnumerable<T> enumerable);
	}
	#endregion
}
