/*
 * Shows GTK file choosers built from FileDialogSettings and returns the chosen path or paths, or
 * null when the user cancels. CreateDialog turns the settings into a FileChooserDialog, mapping
 * the mode to an open or save action and each filter to a named GTK filter of glob patterns.
 * SelectFile and the open-mode branch of SelectFiles run that chooser modally and destroy it
 * afterwards. In save mode SelectFiles builds its own dialog instead: an editable list of names
 * seeded from InitialSelection, where + calls SelectFile once per added name and - drops the
 * selected rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.Gtk.FileSystem;
using gtk = Gtk;

namespace TwoLayeredGUI.Gtk.FileSystem
{
	public static class FileDialog
	{
		/// <summary>
		/// Builds the chooser but does not run it, so the caller must run and destroy it; a null
		/// settings throws here before any widget exists.
		/// </summary>
		static gtk::FileChooserDialog CreateDialog(FileDialogSettings settings,
			bool multiSelect)
		{
			if (settings == null) throw new ArgumentNullException("settings");

			var dialog = new gtk::FileChooserDialog(
				settings.Title,
				null,
				settings.Mode == FileDialogMode.Open ?
					gtk::FileChooserAction.Open :
					gtk::FileChooserAction.Save,
				GtkUtilities.GetAccessString(ButtonDef.OkButton.Text),
				gtk::ResponseType.Ok,
				GtkUtilities.GetAccessString(ButtonDef.CancelButton.Text),
				gtk::ResponseType.Cancel
			);

			dialog.SelectMultiple = multiSelect;
			dialog.DoOverwriteConfirmation = settings.Mode == FileDialogMode.Save;

			// One converter feeds both the filter's display name, through filterStringSettings,
			// and the patterns added to it, so the label and the matching rules stay in the same
			// glob form.
			var patternConverter = new GlobStyleConverter();

			var filterStringSettings = new FileFilterStringSettings();

			filterStringSettings.PatternConverter = patternConverter;

			foreach (var filter in settings.Filters)
			{
				var gtkFilter = new gtk::FileFilter();

				gtkFilter.Name = filter.ToString(filterStringSettings);

				foreach (var pattern in filter.Patterns)
					gtkFilter.AddPattern(patternConverter.Convert(pattern));

				dialog.AddFilter(gtkFilter);
			}

			return dialog;
		}

		public static String SelectFile(FileDialogSettings settings)
		{
			using (var dialog = CreateDialog(settings, false))
			{
				// A single-file chooser can preselect only one name, so entries after the first
				// are ignored.
				if (settings.InitialSelection.Count > 0)
					dialog.SetFilename(settings.InitialSelection[0]);

				try
				{
					// Any response other than Ok, including closing the window, falls through to
					// the null return.
					if (dialog.Run() == (Int32)gtk::ResponseType.Ok)
						return dialog.Filename;
				}
				finally
				{
					// Destroy sits in finally so the window is removed even when Run throws.
					dialog.Destroy();
				}
			}

			return null;


		}

		public static String[] SelectFiles(FileDialogSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings");

			if (settings.Mode == FileDialogMode.Save)
			{
				var dialogTable = new gtk::Table(2, 3, false)
								{
									WidthRequest = Convert.ToInt32(GtkUtilities.DefaultBasicSettings.AdjustedRestrictedMinDialogBoxWidth),
									HeightRequest = Convert.ToInt32(GtkUtilities.DefaultBasicSettings.AdjustedRestrictedMinDialogBoxHeight)
								};
				using (var fileNames = new TypedListStore<String>())
				{
					fileNames.AddValues(settings.InitialSelection);

					var fileList = new gtk::TreeView(fileNames);

					fileList.HeadersVisible = false;

					fileList.AppendColumn("", new gtk::CellRendererText(), "text", 1);

					fileList.Selection.Mode = gtk::SelectionMode.Multiple;

					var scroller = new gtk::ScrolledWindow()
					{
						HscrollbarPolicy = gtk::PolicyType.Automatic,
						VscrollbarPolicy = gtk::PolicyType.Always,
						ShadowType = gtk::ShadowType.In
					};

					scroller.Add(fileList);

					dialogTable.Attach(
						scroller.WithPadding(0, Convert.ToUInt32(GtkUtilities.DefaultBasicSettings.AdjustedVControlSpacing), 0, 0),
						0, 3, 0, 1,
						gtk::AttachOptions.Expand | gtk::AttachOptions.Fill,
						gtk::AttachOptions.Expand | gtk::AttachOptions.Fill,
						0, 0);


					var bAdd = gtk::Button.NewWithMnemonic("_+");

					// Names already in the list are skipped, and an added name becomes the only
					// selected row.
					bAdd.Clicked += (sender, e) =>
					{
						var selection = SelectFile(settings);

						if (selection != null && (!fileNames.Contains(selection)))
						{
							fileNames.AddValue(selection);
							fileList.Selection.UnselectAll();
							gtk::TreeIter treeIter;
							// The new name was just appended, so its index is Count - 1.
							fileNames.IterNthChild(out treeIter, fileNames.Count - 1);
							fileList.Selection.SelectIter(treeIter);
						}
					};

					GtkUtilities.AttachInCell(dialogTable, bAdd, 0, 1, gtk::AttachOptions.Expand | gtk::AttachOptions.Fill, gtk::AttachOptions.Shrink | gtk::AttachOptions.Fill);

					GtkUtilities.AttachInCell(dialogTable, new gtk::Alignment(0, 0, 1, 1)
					{
						WidthRequest = Convert.ToInt32(GtkUtilities.DefaultBasicSettings.AdjustedHControlSpacing)
					}, 1, 1, gtk::AttachOptions.Shrink | gtk::AttachOptions.Fill, gtk::AttachOptions.Shrink | gtk::AttachOptions.Fill);

					var bRemove = gtk::Button.NewWithMnemonic("_-");

					bRemove.Clicked += (sender, e) =>
					{
						// Iterators are collected before any removal because paths shift as rows
						// go: after row 0 is removed, path 1 points at what was row 2.
						var selection = new List<gtk::TreeIter>(fileList.Selection.CountSelectedRows());

						gtk::TreeIter i;

						foreach (var path in fileList.Selection.GetSelectedRows())
						{
							if (fileNames.GetIter(out i, path))
								selection.Add(i);
						}

						foreach (var item in selection)
						{
							// A foreach variable cannot be passed by ref, so each iterator is
							// copied first.
							var tmp = item;
							fileNames.Remove(ref tmp);
						}
					};

					GtkUtilities.AttachInCell(dialogTable, bRemove, 2, 1, gtk::AttachOptions.Expand | gtk::AttachOptions.Fill, gtk::AttachOptions.Shrink | gtk::AttachOptions.Fill);
											
					fileList.Selection.Changed += (sender, e) =>
					{
						bRemove.Sensitive = fileList.Selection.CountSelectedRows() > 0;
					};

					using (var window = DialogBox.Create(settings.Title, dialogTable, ButtonDef.OkButton, ButtonDef.CancelButton))
					{						
						window.SetPosition(gtk::WindowPosition.Center);

						var result = window.Run();						
						
						// On Ok an emptied list gives an empty array; any other result falls
						// through to the null at the end.
						if (result.Kind == DefaultButtonKind.Ok)
						{
							return fileNames.Select((item) => item.Object).ToArray();
						}
					}
				}
			}
			else
			{
				using (var dialog = CreateDialog(settings, true))
				{
					try
					{
						// Every initial name is preselected, unlike SelectFile, which uses only
						// the first.
						foreach (var s in settings.InitialSelection)
							dialog.SelectFilename(s);

						if (dialog.Run() == (Int32)gtk::ResponseType.Ok)
							return dialog.Filenames;
					}
					finally
					{
						dialog.Destroy();
					}
				}
			}

			return null;
		}
	}
}
