using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TwoLayeredGUI.FileSystem;

namespace TwoLayeredGUI.WPF.FileSystem
{
    /// <summary>
    /// Lets the user choose files for opening or saving, through the system's file dialogs.
    /// </summary>
    public static class FileDialog
    {
        private static Microsoft.Win32.FileDialog CreateDialog(FileDialogSettings settings, bool multiSelect)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            Microsoft.Win32.FileDialog result;
            if (settings.Mode == FileDialogMode.Open)
                result = new Microsoft.Win32.OpenFileDialog { Multiselect = multiSelect, CheckFileExists = true };
            else
                result = new Microsoft.Win32.SaveFileDialog { OverwritePrompt = true, CheckFileExists = false };
            result.CheckPathExists = true;
            result.Title = settings.Title;

            // The filter alternates description and patterns, for example
            // "Text files (*.txt)|*.txt;*.log|Images|*.png".
            var patternConverter = new GlobStyleConverter();
            var filterStringSettings = new FileFilterStringSettings { PatternConverter = patternConverter };
            var filter = new StringBuilder();
            foreach (var fileFilter in settings.Filters)
            {
                if (filter.Length > 0)
                    filter.Append("|");
                filter.Append(fileFilter.ToString(filterStringSettings));
                filter.Append("|");
                filter.Append(string.Join(";", fileFilter.Patterns.Select(pattern => patternConverter.Convert(pattern))));
            }
            result.Filter = filter.ToString();
            return result;
        }

        /// <summary>
        /// Returns the chosen file, or null when the dialog was canceled.
        /// </summary>
        public static string SelectFile(FileDialogSettings settings)
        {
            var dialog = CreateDialog(settings, false);
            if (settings.InitialSelection.Count > 0)
                dialog.FileName = settings.InitialSelection[0];
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        /// <summary>
        /// Returns the chosen files, or null when the dialog was canceled. The save dialog chooses
        /// one file at a time, so in save mode the names are collected in a list.
        /// </summary>
        public static string[] SelectFiles(FileDialogSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            if (settings.Mode == FileDialogMode.Open)
            {
                var dialog = CreateDialog(settings, true);
                return dialog.ShowDialog() == true ? dialog.FileNames : null;
            }

            var fileNames = new ListBox { SelectionMode = SelectionMode.Extended, Height = 200 };
            foreach (var name in settings.InitialSelection)
                fileNames.Items.Add(name);
            var bAdd = new Button { Content = "_+" };
            bAdd.Click += (sender, e) =>
            {
                var fileName = SelectFile(settings);
                if (fileName != null && !fileNames.Items.Contains(fileName))
                    fileNames.SelectedIndex = fileNames.Items.Add(fileName);
            };
            var bRemove = new Button { Content = "_-" };
            bRemove.Click += (sender, e) =>
            {
                foreach (var item in fileNames.SelectedItems.Cast<object>().ToArray())
                    fileNames.Items.Remove(item);
            };
            var buttons = new UniformGrid { Rows = 1 };
            buttons.Children.Add(bAdd);
            buttons.Children.Add(bRemove);
            var panel = new DockPanel { MinWidth = WPFUtilities.DefaultBasicSettings.AdjustedRestrictedMinDialogBoxWidth };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(fileNames);

            var window = DialogBox.Create(settings.Title, panel, ButtonDef.OkButton, ButtonDef.CancelButton);
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return window.ShowDialog().Kind == DefaultButtonKind.Ok ? fileNames.Items.Cast<string>().ToArray() : null;
        }
    }
}
