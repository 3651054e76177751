/*
 * Implements IFileDialogProvider by handing each request unchanged to the static GTK FileDialog
 * methods.
 */
using System;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.Gtk.FileSystem;
using gtk = Gtk;

namespace TwoLayeredGUI.Gtk.FileSystem
{
	public class FileDialogProvider : IFileDialogProvider
	{

		#region IFileDialogProvider Members

		public String SelectFile(FileDialogSettings settings)
		{
			return FileDialog.SelectFile(settings);
		}

		public String[] SelectFiles(FileDialogSettings settings)
		{
			return FileDialog.SelectFiles(settings);
		}

		#endregion
	}
}
