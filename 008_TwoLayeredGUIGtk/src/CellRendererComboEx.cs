/*
 * Text cell renderer that edits through a combo box built on each StartEditing call from the
 * stored model, text column, active index and optional cell layout, and reports selection changes
 * through its Changed event.
 */
using System;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
	[CLSCompliant(false)]
	public class CellRendererComboEx: CellRendererText
	{
		readonly CellLayoutStorage layout = new CellLayoutStorage ();
		bool hasEntry;
		TreeModel model;
		int textColumn;
		int active = -1;
		
		public CellRendererComboEx ()
		{
		}
		
		public CellRendererComboEx (IntPtr raw) : base (raw)
		{
		}
		
		public override CellEditable StartEditing (Gdk.Event evnt, Widget widget, string path, Gdk.Rectangle background_area, Gdk.Rectangle cell_area, CellRendererState flags)
		{
			ComboBox editableWidget;
			if (hasEntry)
			{
				// With HasEntry set, the entry starts with the cell's current text and alignment.
				var entry = new ComboBoxEntry ();
				entry.Entry.Text = Text;
				entry.Entry.Xalign = Xalign;
				editableWidget = entry;
			}
			else
			{
				editableWidget = new ComboBox ();
			}
			editableWidget.HasFrame = false;
			
			// Copies cells configured through Layout when any exist; otherwise shows a plain text
			// cell bound to TextColumn.
			if (layout.CellCount > 0)
				layout.ApplySettings (editableWidget);
			else
			{
				var cell = new CellRendererText ();
				editableWidget.PackStart (cell, true);
				editableWidget.AddAttribute (cell, "text", textColumn);
			}
			
			editableWidget.Model = model;
			editableWidget.Active = active;
			// Reports the combo's new active index together with the edited row's path.
			editableWidget.Changed += delegate {
				if (Changed != null)
					Changed (this, new CellRendererChangedEventArgs<int> (editableWidget.Active, path));
			};
			editableWidget.ShowAll ();
			return editableWidget;
		}
		
		[GLib.Property("has-entry")]
		public bool HasEntry { get { return hasEntry; } set { hasEntry = value; } }
		
		[GLib.Property("model")]
		public TreeModel Model { get { return model; } set { model = value; } }
		
		[GLib.Property("text-column")]
		public int TextColumn { get { return textColumn; } set { textColumn = value; } }
		
		public CellLayout Layout { get { return layout; } }
		
		public int Active
		{
			get { return active; }
			// Values below -1 clamp to -1, the no-selection index; for example -5 becomes -1.
			set { active = Math.Max (-1, value); }
		}
		
		public event EventHandler<CellRendererChangedEventArgs<int>> Changed;
	}
}
