using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using DataIndependentUtilities = TwoLayeredGUI.CommonUtilities;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// Provides factory methods to create progress dialogs.
    /// </summary>
    public static class ProgressDialog
    {

        /// <summary>
        /// Creates a progress dialog controller.
        /// </summary>
        /// <param name="settings">The settings for the progress dialog.</param>
        /// <returns>The progress dialog controller.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="settings" /> is <see langword="null" />.</exception>
        public static IProgressDialogController Create(ProgressDialogSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            // The controller works on its own clone of the settings, so later changes to the
            // caller's object do not reach a dialog that has already been created.
            return new WPFController(settings);
        }

        /// <summary>
        /// Creates a progress dialog controller with default settings.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="buttons">The buttons to display.</param>
        /// <returns>The progress dialog controller.</returns>
        public static IProgressDialogController Create(string title, params ButtonDef[] buttons)
        {
            // The overloads below differ only in how the settings are built; all of them end in
            // the settings-based Create, which rejects null.
            return Create(new ProgressDialogSettings(title, buttons));
        }

        /// <summary>
        /// Creates a progress dialog controller with default settings.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="showDetails">Indicates whether the details section of the dialog box is to be shown by default.</param>
        /// <param name="buttons">The buttons to display.</param>
        /// <returns>The progress dialog controller.</returns>
        public static IProgressDialogController Create(string title, bool showDetails, params ButtonDef[] buttons)
        {
            return Create(new ProgressDialogSettings(title, showDetails, buttons));
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with the following settings.
        /// </summary>
        /// <param name="settings">The settings for the progress dialog.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        public static void ShowDialog(ProgressDialogSettings settings, Action<IProgressDialogController, object> doWork, object info)
        {
            var dialog = ProgressDialog.Create(settings);
            dialog.ShowDialog(doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog(string title, Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            ShowDialog(new ProgressDialogSettings(title, buttons), doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="showDetails">Indicates whether the details section of the dialog box is to be shown by default.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog(string title, bool showDetails, Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="showDetails">Indicates whether the details section of the dialog box is to be shown by default.</param>
        /// <param name="min">The minimum value for the progress bar.</param>
        /// <param name="max">The maximum value for the progress bar.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog(string title, bool showDetails, int min, int max, Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            // Minimum and Maximum are set after the constructor runs, so they replace whatever
            // defaults the constructor assigned.
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons) { Minimum = min, Maximum = max }, doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with the following settings.
        /// </summary>
        /// <typeparam name="T">The type of data the job will operate on.</typeparam>
        /// <param name="settings">The settings for the progress dialog.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        public static void ShowDialog<T>(ProgressDialogSettings settings, Action<IProgressDialogController, T> doWork, T info)
        {
            var dialog = ProgressDialog.Create(settings);
            dialog.ShowDialog(doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <typeparam name="T">The type of data the job will operate on.</typeparam>
        /// <param name="title">The window title.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog<T>(string title, Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            ShowDialog<T>(new ProgressDialogSettings(title, buttons), doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <typeparam name="T">The type of data the job will operate on.</typeparam>
        /// <param name="title">The window title.</param>
        /// <param name="showDetails">Indicates whether the details section of the dialog box is to be shown by default.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog<T>(string title, bool showDetails, Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            ShowDialog<T>(new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
        }

        /// <summary>
        /// Displays a progress dialog, which is normally intended to run a background task with default settings.
        /// </summary>
        /// <typeparam name="T">The type of data the job will operate on.</typeparam>
        /// <param name="title">The window title.</param>
        /// <param name="showDetails">Indicates whether the details section of the dialog box is to be shown by default.</param>
        /// <param name="min">The minimum value for the progress bar.</param>
        /// <param name="max">The maximum value for the progress bar.</param>
        /// <param name="doWork">The function which is executed in the background and which actually does the work to be displayed in the dialog.</param>
        /// <param name="info">A parameter holding custom data for the job to be run.</param>
        /// <param name="buttons">The buttons to display.</param>
        public static void ShowDialog<T>(string title, bool showDetails, int min, int max, Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            ShowDialog<T>(new ProgressDialogSettings(title, showDetails, buttons) { Minimum = min, Maximum = max }, doWork, info);
        }

        /// <summary>
        /// Connects the shared controller logic to a WPF window. The update methods may be called
        /// before the window exists or after it has closed, so each one checks dialogContents under
        /// LockObject.
        /// </summary>
        private class WPFController : ProgressDialogControllerBase
        {

            private ProgressDialogUtilities.ProgressDialogContents dialogContents;
            private ButtonWindow window;
            private readonly ProgressDialogSettings settings;

            public WPFController(ProgressDialogSettings settings)
            {
                if (settings == null)
                    throw new ArgumentNullException("settings");

                // Cloning here means that changing Minimum, Maximum or the buttons afterwards does
                // not affect ShowWindow.
                this.settings = DataIndependentUtilities.CloneTyped(settings);
            }

            protected override void UpdateStatusMessage()
            {
                // Null is shown as empty text, so the message area never receives a null string.
                lock (LockObject)
                    if (dialogContents != null)
                        dialogContents.Message = StatusMessage ?? "";
            }

            protected override void UpdateProgress()
            {
                // The value is clamped to the range of the contents. For example, with range
                // 0..100, -5 is shown as 0 and 130 as 100. This assumes Minimum is not greater
                // than Maximum; otherwise Math.Min wins and the result is Maximum.
                lock (LockObject)
                    if (dialogContents != null)
                        dialogContents.Progress = Math.Min(dialogContents.Maximum, Math.Max(dialogContents.Minimum, this.Progress));
            }

            protected override void UpdateDetails()
            {
                // Each call takes at most one pending detail and appends it on a new line. The
                // first detail is assigned directly so the text does not begin with a line break.
                lock (LockObject)
                    if (dialogContents != null && HasMoreDetails)
                        if (string.IsNullOrEmpty(dialogContents.Details))
                            dialogContents.Details = GetNextDetail();
                        else
                            dialogContents.Details += Environment.NewLine + GetNextDetail();
            }

            protected override void ShowWindow(bool modally)
            {

                // The contents are filled in from the cloned settings before the window is built,
                // so the first layout already has the correct range and flags.
                dialogContents = new ProgressDialogUtilities.ProgressDialogContents();
                dialogContents.Minimum = settings.Minimum;
                dialogContents.Maximum = settings.Maximum;
                dialogContents.Progress = settings.Minimum;
                dialogContents.ProgressFormattingFunc = settings.ProgressFormattingFunc;
                dialogContents.ShowProgressText = settings.ShowProgressLabel;
                dialogContents.ShowDetails = settings.ShowDetails;
                // The minimum width is half of the primary screen width. On a 1920-pixel screen,
                // for example, the dialog is at least 960 pixels wide.
                dialogContents.MinWidth = SystemParameters.PrimaryScreenWidth / 2;

                window = DialogBox.Create(settings, dialogContents);
                window.ResizeMode = ResizeMode.NoResize;
                window.SizeToContent = SizeToContent.WidthAndHeight;
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // Whether the window may close is decided by TryCloseWindow. A refused close sets
                // Cancel and keeps the window open.
                window.Closing += (sender, e) => e.Cancel = !TryCloseWindow(settings.ControlButtons.ContainsCloseButton);
                window.ShowInTaskbar = false;
                window.Topmost = false;
                // The background job starts only after the window has first rendered, so the
                // dialog is visible before any work begins.
                window.ContentRendered += (sender, e) => StartProcess();
                window.Closed += (sender, e) => WindowClosed();
                // All handlers must be attached before this point, because ShowDialog blocks until
                // the window closes.
                if (modally)
                    window.ShowDialog();
                else
                    window.Show();

            }

            protected override void CloseWindow()
            {
                // Nothing happens if no window has been shown yet or if FinalizeWindow has already
                // cleared it.
                if (window != null) window.Close();
            }

            protected override void FinalizeWindow()
            {
                // After this, the update methods find null contents and do nothing.
                dialogContents = null;
                window = null;
            }
        }
    }
}
