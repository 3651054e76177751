/*
 * Records the cell renderers, expand flags, attribute mappings and data functions that callers
 * pack into a CellLayout, without any native Gtk object behind it, so the setup can later be
 * replayed onto a real layout with ApplySettings. Cells live in one ordered list: start-packed
 * cells fill the front up to insertionIndex and end-packed cells sit after it. Attribute and
 * data-function calls act on the first entry holding the given renderer and silently do nothing
 * when it was never packed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
	public class CellLayoutStorage: CellLayout
	{
		readonly List<PackedCellRenderer> cells = new List<PackedCellRenderer> ();
		
		[CLSCompliant(false)]
		public CellRenderer[] Cells
		{
			get { return cells.Select (item => item.Cell).ToArray (); }
		}

		public int CellCount
		{
			get { return cells.Count; }
		}
		
		/// <summary>
		/// Boundary between start- and end-packed cells: PackStart inserts here and advances it,
		/// PackEnd inserts here without advancing. Example: PackStart A, PackEnd X, PackEnd Y,
		/// PackStart B gives A,B,Y,X.
		/// </summary>
		int insertionIndex;

		#region CellLayout implementation
		
		[CLSCompliant(false)]
		public void PackStart (CellRenderer cell, bool expand)
		{
			var packedCell = new PackedCellRenderer (cell, expand);
			cells.Insert (insertionIndex, packedCell);
			insertionIndex++;
		}
		
		[CLSCompliant(false)]
		public void PackEnd (CellRenderer cell, bool expand)
		{
			var packedCell = new PackedCellRenderer (cell, expand);
			cells.Insert (insertionIndex, packedCell);
		}
		
		public IntPtr Handle
		{
			// Reading Handle always throws, since instances wrap no native object.
			get { throw new NotSupportedException (String.Format (CultureInfo.InvariantCulture, "Instances of class {0} are not linked to any native object.", typeof(CellLayoutStorage))); }
		}
		
		[CLSCompliant(false)]
		public void Reorder (CellRenderer cell, int position)
		{
			if (cell == null)
				throw new ArgumentNullException ("cell");
			int index = cells.FindIndex (item => item.Cell == cell);
			if(index < 0)
				throw new ArgumentException ("The given cell renderer has not yet been packed into this cell layout.");
			
			// Position is the cell's index once it has moved. Example: with cells A,B,C, moving A
			// to 1 gives B,A,C.
			int targetIndex = position;
			if (targetIndex == index)
				return; // nop
			
			var storedCell = cells[index];
			cells.RemoveAt (index);
			cells.Insert (targetIndex, storedCell);
		}
		
		public void Clear ()
		{
			cells.Clear ();
			// Resetting the boundary makes later PackStart calls insert at the front of the empty
			// list.
			insertionIndex = 0;
		}
		
		[CLSCompliant(false)]
		public void ClearAttributes (CellRenderer cell)
		{
			var packedCell = cells.FirstOrDefault (item => item.Cell == cell);
			if (packedCell != null)
				packedCell.ClearAttributes ();
		}
		
		[CLSCompliant(false)]
		public void SetCellDataFunc (CellRenderer cell, CellLayoutDataFunc func)
		{
			var packedCell = cells.FirstOrDefault (item => item.Cell == cell);
			if (packedCell != null)
				packedCell.CellLayoutDataFunc = func;
		}
		
		[CLSCompliant(false)]
		public void AddAttribute (CellRenderer cell, string attribute, int column)
		{
			var packedCell = cells.FirstOrDefault (item => item.Cell == cell);
			if (packedCell != null)
				packedCell.AddAttribute (new AttributeMapping (attribute, column));
		}
		
		[CLSCompliant(false)]
		public void SetAttributes (CellRenderer renderer, object[] attrs)
		{
			if (attrs == null)
				throw new ArgumentNullException ("attrs");
			
			var packedCell = cells.FirstOrDefault (item => item.Cell == renderer);
			if (packedCell != null)
			{
				// Existing mappings are dropped first, so a bad pair partway leaves only the pairs
				// before it.
				packedCell.ClearAttributes ();
				// Reads the array as name/column pairs: {"text", 0, "foreground", 2} yields two
				// mappings, and a trailing odd element is ignored.
				for (int i = 1; i < attrs.Length; i += 2)
				{
					try
					{
						packedCell.AddAttribute (new AttributeMapping ((string) attrs [i - 1], (int)attrs[i]));
					}
					catch (NullReferenceException ex)
					{
						// A null in a column slot fails unboxing with NullReferenceException; both
						// that and a wrong type surface as ArgumentException.
						throw new ArgumentException ("The array did not contain exclusively string-int pairs of values.", ex);
					}
					catch (InvalidCastException ex)
					{
						throw new ArgumentException ("The array did not contain exclusively string-int pairs of values.", ex);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Holds one packed renderer with its expand flag, optional data function and attribute
		/// mappings in the order they were added.
		/// </summary>
		class PackedCellRenderer
		{
			readonly CellRenderer cell;
			readonly bool expand;
			CellLayoutDataFunc cellLayoutDataFunc;
			
			readonly List<AttributeMapping> attributes = new List<AttributeMapping> ();

			public PackedCellRenderer (CellRenderer cell, bool expand)
			{
				if (cell == null)
					throw new ArgumentNullException ("cell");
				this.cell = cell;
				this.expand = expand;
			}
			
			public CellRenderer Cell
			{
				get { return cell; }
			}
			
			public bool Expand
			{
				get { return expand; }
			}
			
			public CellLayoutDataFunc CellLayoutDataFunc
			{
				get { return cellLayoutDataFunc; }
				set { cellLayoutDataFunc = value; }
			}
			
			public void AddAttribute (AttributeMapping mapping)
			{
				if (mapping == null)
					throw new ArgumentNullException ("mapping");
				attributes.Add (mapping);
			}
			
			public void ClearAttributes ()
			{
				attributes.Clear ();
			}
			
			public object[] GetAttributeArray ()
			{
				// Flattens mappings back into the alternating name/column array SetAttributes
				// takes, so two mappings give four elements.
				var attrs = new object[attributes.Count * 2];
				for (int i = 0; i < attributes.Count; i++)
				{
					var attr = attributes [i];
					attrs [i * 2] = attr.Attribute;
					attrs [i * 2 + 1] = attr.Column;
				}
				return attrs;
			}
		}
		
		/// <summary>
		/// Binds a renderer property name, which must not be null, to a model column index.
		/// </summary>
		class AttributeMapping
		{
			readonly string attribute;
			readonly int column;
			
			public AttributeMapping (string attribute, int column)
			{
				if (attribute == null)
					throw new ArgumentNullException ("attribute");
				this.attribute = attribute;
				this.column = column;
			}
			
			public string Attribute
			{
				get { return attribute; }
			}
			
			public int Column
			{
				get { return column; }
			}
		}
		
		[CLSCompliant(false)]
		public void ApplySettings (CellLayout layout)
		{
			if (layout == null)
				throw new ArgumentNullException ("layout");
			
			// Clears the target first, then packs every stored cell with PackStart in list order,
			// so end-packed cells keep their stored position but become start-packed on the
			// target.
			layout.Clear ();
			foreach (var packedRenderer in cells)
			{
				layout.PackStart (packedRenderer.Cell, packedRenderer.Expand);
				layout.SetAttributes (packedRenderer.Cell, packedRenderer.GetAttributeArray ());
				if (packedRenderer.CellLayoutDataFunc != null)
					layout.SetCellDataFunc (packedRenderer.Cell, packedRenderer.CellLayoutDataFunc);
			}
		}
	}
}
