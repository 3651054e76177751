using System;
using System.Collections;
using System.Collections.Generic;

namespace TwoLayeredGUI.Wizard
{
	/// <summary>
	/// A container for wizard pages.
	/// </summary>
	/// <typeparam name="TSettings">Class type containing settings object
	/// shared by all pages.</typeparam>
	[ Serializable ]
	public sealed class WizardPageList<TSettings> :
		IList<WizardPage<TSettings>>, INotifyListChanged
		where TSettings: class
	{
		/// <summary>
		/// Adds a new page to the end of the collection.
		/// </summary>
		/// <param name="item">Page to add.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if argument is null.
		/// </exception>
		public void Add( WizardPage<TSettings> item )
		{
			// Null pages are refused here and in Insert and the indexer, so every stored entry is
			// non-null and listeners never receive one.
			if ( item == null )
			{
				throw new ArgumentNullException( "item" );
			}

			items.Add( item );

			// After Add the new page is always last, so the reported position is Count - 1. Adding
			// to an empty list reports 0.
			OnItemInserted( new ListChangedEventArgs( items.Count - 1 ) );
		}

		/// <summary>
		/// Inserts a new page into the wizard page collection.
		/// </summary>
		/// <param name="index">Position at which to insert the page.</param>
		/// <param name="item">Page to insert.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if argument is null.
		/// </exception>
		public void Insert( int index, WizardPage<TSettings> item )
		{
			if ( item == null )
			{
				throw new ArgumentNullException( "item" );
			}

			// The item is stored before listeners are told, so handlers see the new page at the
			// reported index. An index outside 0..Count throws from the inner list, and no event
			// is raised.
			items.Insert( index, item );
			OnItemInserted( new ListChangedEventArgs( index ) );
		}

		/// <summary>
		/// Gets or sets the item a particular position in the collection.
		/// </summary>
		/// <param name="index">Index/position of item.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown on an attempt to set item to null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Thrown if index is negative or index is equal to or larger than
		/// the size of the internal container.
		/// </exception>
		public WizardPage<TSettings> this[ int index ]
		{
			get
			{
				return items[ index ];
			}
			set
			{
				if ( value == null )
				{
					// This two-argument constructor treats the text as the message, not the
					// parameter name, so ParamName stays unset on this exception, unlike in Add
					// and Insert.
					throw new ArgumentNullException(
						"The assigned value was null.",
						innerException: null
						);
				}

				// Reference inequality is checked first, so assigning the same page to the slot it
				// already holds raises no ItemReplaced event. An out-of-range index throws
				// ArgumentOutOfRangeException here, before anything is written.
				if ( items[ index ] != value )
				{
					items[ index ] = value;
					OnItemReplaced(
						new ListChangedEventArgs( index )
						);
				}
			}
		}

		/// <summary>
		/// Removes a page from the collection.
		/// </summary>
		/// <param name="index">Index/position of page to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// index is less than 0 or larger or
		/// equal to the <code>Count</code> of the collection.
		/// </exception>
		public void RemoveAt( int index )
		{
			items.RemoveAt( index );
			// The event follows the removal, so during the handler the reported index already
			// holds the next page, or equals Count if the last page was removed.
			OnItemRemoved( new ListChangedEventArgs( index ) );
		}

		/// <summary>
		/// Tells the caller if the collection is a read-only structure.
		/// </summary>
		bool ICollection<WizardPage<TSettings>>.IsReadOnly
		{
			get
			{
				// The list is always writable, so callers using the ICollection interface may add
				// and remove pages freely.
				return false;
			}
		}

		/// <summary>
		/// Removes all objects from the collection.
		/// </summary>
		public void Clear()
		{
			// Clear snapshots the count, empties the list, and only then raises ItemRemoved once
			// per former position, from the last index down to 0. With 3 pages the handlers see 2,
			// 1, 0, and the list is already empty during every call, so a handler cannot look up
			// the removed page by index.
			int Index = items.Count;
			items.Clear();

			while ( Index > 0 )
			{
				Index--;

				OnItemRemoved( new ListChangedEventArgs( Index ) );
			}
		}

		/// <summary>
		/// Tells caller wether the collection contains an item.
		/// </summary>
		/// <param name="item">
		/// Item to check for existance in the collection.
		/// </param>
		/// <returns>True of the item is found, else false.</returns>
		public bool Contains( WizardPage<TSettings> item )
		{
			return items.Contains( item );
		}

		/// <summary>
		/// Copies the elements of this instance into an array.
		/// </summary>
		/// <param name="array">Array to copy wizard pages to.</param>
		/// <param name="arrayIndex">position to start copying to</param>
		/// <exception cref="System.ArgumentNullException">
		/// array is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// arrayIndex is less than 0.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The length of array since index to the end of array is too small
		/// to fit <code>Count</code> number of wizard pages.
		/// </exception>
		public void CopyTo(
			WizardPage<TSettings>[] array,
			int arrayIndex )
		{
			// Null, negative-offset and too-small-array cases are handled by the inner list and
			// throw its exceptions, as documented above.
			items.CopyTo( array, arrayIndex );
		}

		/// <summary>
		/// Removes a page from the collection. This method is
		/// slow because it has to find the page first.
		/// </summary>
		/// <param name="item">Page to remove.</param>
		/// <returns>True on success, or false if item was not found.</returns>
		public bool Remove( WizardPage<TSettings> item )
		{
			// Lookup uses the page's default equality and removes only the first match. A null
			// argument is never stored, so it is simply not found and false is returned without
			// any event.
			int Index = items.IndexOf( item );

			if ( Index >= 0 )
			{
				items.RemoveAt( Index );
				OnItemRemoved( new ListChangedEventArgs( Index ) );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the number of pages in this list.
		/// </summary>
		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the items.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.Generic.IEnumerator`1"/>
		/// that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<WizardPage<TSettings>> GetEnumerator()
		{
			// This returns the inner list's enumerator, so changing the wizard page list while
			// enumerating it causes the next MoveNext to throw InvalidOperationException.
			return items.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the items.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.IEnumerator" />
		/// that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Find the position of a page.
		/// </summary>
		/// <param name="item">Page to find.</param>
		/// <returns>
		/// Index of item on success or -1 if item is not in the collection.
		/// </returns>
		public int IndexOf( WizardPage<TSettings> item )
		{
			return items.IndexOf( item );
		}

		/// <summary>
		/// Occurs on list item inserted.
		/// </summary>
		public event EventHandler<ListChangedEventArgs> ItemInserted;

		/// <summary>
		/// Invokes on item inserted event handlers.
		/// </summary>
		/// <param name="e">List change event argument</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if argument e is null.
		/// </exception>
		private void OnItemInserted( ListChangedEventArgs e )
		{
			if ( e == null )
			{
				throw new ArgumentNullException( "e" );
			}

			// Handlers run synchronously on the calling thread after the change is complete. An
			// exception thrown by a handler reaches the caller, but the list change has already
			// taken effect.
			if ( ItemInserted != null )
			{
				ItemInserted( this, e );
			}
		}

		/// <summary>
		/// Occurs when items are removed from the collection.
		/// </summary>
		public event EventHandler<ListChangedEventArgs> ItemRemoved;

		/// <summary>
		/// Invokes ItemRemoved event handlers.
		/// </summary>
		/// <param name="e">List changed event arguments.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if argument e is null.
		/// </exception>
		private void OnItemRemoved( ListChangedEventArgs e )
		{
			if ( e == null )
			{
				throw new ArgumentNullException( "e" );
			}

			if ( ItemRemoved != null )
			{
				ItemRemoved( this, e );
			}
		}

		/// <summary>
		/// Occurs when item is replaced within the collection.
		/// </summary>
		public event EventHandler<ListChangedEventArgs> ItemReplaced;

		/// <summary>
		/// Invokes on item replaced event handlers.
		/// </summary>
		/// <param name="e">List changed event arguments.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if argument e is null.
		/// </exception>
		private void OnItemReplaced( ListChangedEventArgs e )
		{
			if ( e == null )
			{
				throw new ArgumentNullException( "e" );
			}

			if ( ItemReplaced != null )
			{
				ItemReplaced( this, e );
			}
		}

		/// <summary>
		/// Internal wrapped list.
		/// </summary>
		private readonly List<WizardPage<TSettings> > items =
			new List< WizardPage<TSettings> >();
	}
}
