using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.WinForms.FileSystem
{
    /// <summary>
    /// Provides a file dialog for selection (e.g opening a file) or for saving a file.
    /// </summary>
    public static class FileDialog
    {
        //==========================================================================================
        // STATIC METHODS
        //==========================================================================================

        #region CreateDialog

        /// <summary>
        /// Initializes a new <see cref="System.Windows.Forms.FileDialog"/> object with the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog</param>
        /// <param name="multiSelect">Specifies whether multi selection is supported</param>
        /// <returns>
        /// A new <see cref="OpenFileDialog"/> or a <see cref="SaveFileDialog"/> object, depending
        /// on whether the dialog should open or save files.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        private static System.Windows.Forms.FileDialog CreateDialog(FileDialogSettings settings, bool multiSelect)
        {
            // Checked here as well as by callers, because SelectFile reaches this method without
            // checking settings itself.
            if (settings == null)
                throw new ArgumentNullException("settings");

            System.Windows.Forms.FileDialog result;

            if (settings.Mode == FileDialogMode.Open)
            {
                // CheckFileExists is set only for open dialogs, so only a file that already exists
                // can be returned there.
                result = new OpenFileDialog
                {
                    Multiselect = multiSelect,
                    CheckFileExists = true
                };
            }
            else
            {
                // Only open mode can reach here with multiSelect true; SelectFiles handles save
                // mode with its own list dialog before calling this.
                if (multiSelect)
                    throw new NotSupportedException("Windows Forms does not support the selection of multiple files for save dialogs.");

                // The user must confirm before an existing file is chosen, and a file that does
                // not exist yet is accepted.
                result = new SaveFileDialog
                {
                    OverwritePrompt = true,
                    CheckFileExists = false
                };
            }

            // Set after the branch so that both dialog kinds share the check on the folder part of
            // the path.
            result.CheckPathExists = true;
            result.Title = settings.Title;

            // One converter is used for both the description text and the pattern list, so the
            // label and the actual filter always agree.
            FileNamePatternConverter<string> patternConverter = new GlobStyleConverter();
            var filterStringSettings = new FileFilterStringSettings
            {
                PatternConverter = patternConverter
            };
            var sb = new StringBuilder();

            // The Filter string alternates description and pattern list, all joined by "|", for
            // example "Text files (*.txt)|*.txt;*.log|Images|*.png". No filters give an empty
            // string, and then no filter is applied.
            foreach (var filter in settings.Filters)
            {
                // A separator is written only between filters, because a trailing "|" would make
                // the Filter string invalid.
                if (sb.Length > 0)
                    sb.Append("|");

                sb.Append(filter.ToString(filterStringSettings));
                sb.Append("|");

                for (int i = 0; i < filter.Patterns.Count; i++)
                {
                    // Several patterns of one filter are joined by ";" inside a single pattern
                    // field.
                    if (i > 0)
                        sb.Append(";");

                    sb.Append(patternConverter.Convert(filter.Patterns[i]));
                }
            }

            result.Filter = sb.ToString();
            return result;
        } // CreateDialog

        #endregion // CreateDialog

        #region SelectFile

        /// <summary>
        /// Selects a file using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog</param>
        /// <returns>
        /// The full path of the file, or <c>null</c> if the user canceled the dialog.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public static string SelectFile(FileDialogSettings settings)
        {
            // Passing false means save mode never throws NotSupportedException on this path.
            using (System.Windows.Forms.FileDialog dialog = CreateDialog(settings, false))
            {
                // Only the first initial entry is used, because this dialog returns a single file.
                if (settings.InitialSelection.Count > 0)
                    dialog.FileName = settings.InitialSelection[0];

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    return dialog.FileName;

                return null;
            }
        } // SelectFile

        #endregion // SelectFile

        #region SelectFiles

        /// <summary>
        /// Selects one or more files using the specified settings.
        /// </summary>
        /// <param name="settings">The settings for the file dialog</param>
        /// <returns>
        /// The selected file names, or <c>null</c> if the user canceled the dialog.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of <paramref name="settings"/> is <c>null</c>.
        /// </exception>
        public static string[] SelectFiles(FileDialogSettings settings)
        {
            // Checked before Mode is read; CreateDialog checks again on the open path.
            if (settings == null)
                throw new ArgumentNullException("settings");

            // Windows Forms cannot pick several save targets, so save mode builds a list of names
            // that the user collects one by one with single save dialogs.
            if (settings.Mode == FileDialogMode.Save)
            {
                // Each handler is assigned once by the ?? expression, so the variable keeps a
                // reference to the exact delegate that was attached.
                EventHandler addClicked = null;
                EventHandler removeClicked = null;
                EventHandler multiSelectionChanged = null;
                EventHandler sizeChanged = null;

                var buttonSize = WinFormsUtilities.GetMinButtonSize(WinFormsUtilities.DefaultBasicSettings);
                
                using (var panel = new Panel())
                using (var listBox = new ListBox())
                using (var bAdd = new Button { Text = "&+" })
                using (var bRemove = new Button { Text = "&-" })
                {
                    // The panel starts at the minimum dialog size; the list box takes all height
                    // except one row of buttons.
                    panel.Size = new Size(
                        Convert.ToInt32(WinFormsUtilities.DefaultBasicSettings.AdjustedRestrictedMinDialogBoxWidth),
                        Convert.ToInt32(WinFormsUtilities.DefaultBasicSettings.AdjustedRestrictedMinDialogBoxHeight));
                    listBox.Parent = panel;
                    listBox.Left = 0;
                    listBox.Top = 0;
                    listBox.Width = panel.Width;
                    listBox.Height = panel.Height - buttonSize.Height;
                    listBox.Anchor = WinFormsUtilities.AllAnchors;
                    listBox.SelectionMode = SelectionMode.MultiSimple;
                    // The initial selection is copied in, so the user starts from those names and
                    // can add to them or remove them.
                    listBox.Items.AddRange(settings.InitialSelection.ToArray());

                    bAdd.Parent = panel;
                    bAdd.Left = 0;
                    bAdd.Top = listBox.Bottom;
                    bAdd.Width = panel.Width / 2;
                    bAdd.Height = buttonSize.Height;
                    bAdd.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    // Each added name is picked with a single save dialog using the same settings,
                    // so the overwrite prompt still applies. Cancelled picks and names already in
                    // the list are ignored, and a new name is selected.
                    bAdd.Click += addClicked ?? (addClicked = (sender, e) =>
                    {
                        var fileName = FileDialog.SelectFile(settings);

                        if ((fileName != null) && !listBox.Items.Contains(fileName))
                            listBox.SelectedIndex = listBox.Items.Add(fileName);
                    });

                    bRemove.Parent = panel;
                    // Disabled until something is selected, because there is nothing to remove
                    // before that.
                    bRemove.Enabled = false;
                    bRemove.Left = panel.Width / 2;
                    bRemove.Top = listBox.Bottom;
                    // Takes the leftover width, so an odd panel width still leaves no gap; for
                    // example 301 gives 150 and 151.
                    bRemove.Width = panel.Width - bAdd.Width;
                    bRemove.Height = buttonSize.Height;
                    bRemove.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                    bRemove.Click += removeClicked ?? (removeClicked = (sender, e) =>
                    {
                        // The selection is copied first, because removing items while enumerating
                        // SelectedItems would change the collection being enumerated.
                        string[] items = listBox.SelectedItems.OfType<string>().ToArray();
                        foreach (var item in items)
                            listBox.Items.Remove(item);
                    });

                    listBox.SelectedIndexChanged += multiSelectionChanged ?? (multiSelectionChanged = (sender, e) =>
                    {
                        bRemove.Enabled = listBox.SelectedIndices.Count > 0;
                    });

                    // The buttons are laid out again from the panel width whenever the anchored
                    // list box resizes, so the two halves stay split evenly.
                    listBox.SizeChanged += sizeChanged ?? (sizeChanged = (sender, e) =>
                    {
                        bAdd.Width = panel.Width / 2;
                        bRemove.Left = panel.Width / 2;
                        bRemove.Width = panel.Width - bAdd.Width;
                        bRemove.Height = buttonSize.Height;
                    });

                    using (var dialog = DialogBox.Create(settings.Title, panel, new ButtonDef[] { ButtonDef.OkButton, ButtonDef.CancelButton }))
                    {
                        // The list is returned as it stands, and can be empty if the user removed
                        // everything; null means cancel.
                        if (dialog.ShowDialog().Kind == DefaultButtonKind.Ok)
                            return listBox.Items.OfType<string>().ToArray();

                        return null;
                    }
                }
            }

            // Open mode reaches here, and multi-select is enabled on the native dialog.
            using (System.Windows.Forms.FileDialog dialog = CreateDialog(settings, true))
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    return dialog.FileNames;

                return null;
            }
        } // SelectFiles

        #endregion // SelectFiles
    } // class FileDialog
} // TwoLayeredGUI.WinForms.FileSystem
