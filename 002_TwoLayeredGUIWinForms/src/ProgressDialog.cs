using System;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// A class for showing a progress dialog box that provides a main message, a progress bar, and optionally a label
    /// showing the progress as a string, and a read-only area for more detailed information.
    /// </summary>
    public static class ProgressDialog
    {
        #region Create overloads

        #region Create from settings

        /// <summary>
        /// Creates a progress dialog with the specified settings. The dialog box can then be shown, for instance,
        /// by means of <see cref="IProgressDialogController.ShowDialog" /> or
        /// <see cref="IProgressDialogController.ShowDialog{T}" />.
        /// </summary>
        /// <param name="settings">The settings of the progress dialog.</param>
        /// <returns>The newly created <see cref="IProgressDialogController" /> object.</returns>
        public static IProgressDialogController Create(ProgressDialogSettings settings)
        {
            // Fails fast here so that a null settings object is reported under this parameter
            // name, before any controller or clone is created.
            if (settings == null)
                throw new ArgumentNullException("settings");

            // Minimum and Maximum are copied onto the controller explicitly, so the controller's
            // range starts equal to the settings' range even though the controller keeps its own
            // clone of the settings.
            return new WinFormsController(settings) { Minimum = settings.Minimum, Maximum = settings.Maximum };
        }

        #endregion

        #region Create from title and buttons

        /// <summary>
        /// Creates a progress dialog with the specified title and button definitions. The dialog box will
        /// use the defaults given in <see cref="DefaultSettings" /> for all other settings.
        /// The dialog box can then be shown, for instance, by means of <see cref="IProgressDialogController.ShowDialog" />
        /// or <see cref="IProgressDialogController.ShowDialog{T}" />.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        /// <returns>The newly created <see cref="IProgressDialogController" /> object.</returns>
        public static IProgressDialogController Create(string title, params ButtonDef[] buttons)
        {
            // Only the title and buttons are given; every other setting keeps the default of a
            // freshly constructed ProgressDialogSettings.
            return Create(new ProgressDialogSettings(title, buttons: buttons));
        }

        /// <summary>
        /// Creates a progress dialog with the specified title and <see cref="ProgressDialogSettings.ShowDetails"/>
        /// and button definitions. The dialog box will use the defaults given in <see cref="DefaultSettings" />
        /// for all other settings.
        /// The dialog box can then be shown, for instance, by means of <see cref="IProgressDialogController.ShowDialog" />
        /// or <see cref="IProgressDialogController.ShowDialog{T}" />.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="showDetails">If <see langword="true" />, the progress dialog will show a read-only
        /// area for additional details provided by the thread updating the dialog.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        /// <returns>The newly created <see cref="IProgressDialogController" /> object.</returns>
        public static IProgressDialogController Create(string title, bool showDetails, params ButtonDef[] buttons)
        {
            // The showDetails flag is forwarded positionally, so the settings constructor decides
            // whether the details text box is created later in ShowWindow.
            return Create(new ProgressDialogSettings(title, showDetails, buttons));
        }

        #endregion

        #region ShowDialog from settings and doWork

        /// <summary>
        /// Immediately shows a progress dialog with the specified settings. When the dialog box is shown,
        /// only the <paramref name="doWork" /> delegate will be invoked while all other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <param name="settings">The settings of the progress dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        public static void ShowDialog(ProgressDialogSettings settings, Action<IProgressDialogController, object> doWork,
            object info)
        {
            // Create performs the null check on settings, so a null settings object fails here,
            // before any window exists.
            var controller = Create(settings);
            // The call blocks until the dialog closes; doWork runs only after the form has been
            // shown.
            controller.ShowDialog(doWork, info);
        }

        #endregion

        #region ShowDialog from title, button definitions, and doWork

        /// <summary>
        /// Immediately shows a progress dialog with the specified title and button definitions. All other settings are
        /// as in <see cref="DefaultSettings" />. When the dialog box is shown,
        /// only the <paramref name="doWork" /> delegate will be invoked while all other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog(string title, Action<IProgressDialogController, object> doWork, object info,
            params ButtonDef[] buttons)
        {
            // All title-based overloads funnel into the settings-based overload, so validation and
            // window creation live in one place.
            ShowDialog(new ProgressDialogSettings(title, buttons: buttons), doWork, info);
        }

        /// <summary>
        /// Immediately shows a progress dialog with the specified title, <see cref="ProgressDialogSettings.ShowDetails"/>,
        /// and button definitions. All other settings are
        /// as in <see cref="DefaultSettings" />. When the dialog box is shown,
        /// only the <paramref name="doWork" /> delegate will be invoked while all other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="showDetails">If <see langword="true" />, the progress dialog will show a read-only
        /// area for additional details provided by the thread updating the dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog(string title, bool showDetails, Action<IProgressDialogController, object> doWork,
            object info, params ButtonDef[] buttons)
        {
            // Same funnelling as above, with the details flag added.
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
        }

        /// <summary>
        /// Immediately shows a progress dialog with the specified title, <see cref="ProgressDialogSettings.ShowDetails"/>,
        /// numeric range of the progress bar, and button definitions. All other settings are
        /// as in <see cref="DefaultSettings" />. When the dialog box is shown,
        /// only the <paramref name="doWork" /> delegate will be invoked while all other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="showDetails">If <see langword="true" />, the progress dialog will show a read-only
        /// area for additional details provided by the thread updating the dialog.</param>
        /// <param name="min">The minimum value of the progress bar.</param>
        /// <param name="max">The maximum value of the progress bar.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog(string title, bool showDetails, int min, int max,
            Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            // The range is set on the settings object before it is cloned by the controller, so
            // the clone carries min and max into the progress bar.
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons) { Minimum = min, Maximum = max }, doWork, info);
        }

        #endregion

        #region ShowDialog<T> from settings and doWork

        /// <summary>
        /// Immediately shows a progress dialog with the specified settings. When the dialog box is shown,
        /// only the <paramref name="doWork" /> delegate will be invoked while all other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <typeparam name="T">Any type assignable from which <paramref name="info" /> is.</typeparam>
        /// <param name="settings">The settings of the progress dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        public static void ShowDialog<T>(ProgressDialogSettings settings, Action<IProgressDialogController, T> doWork,
            T info)
        {
            // The generic path shares Create with the untyped path; only the delegate type
            // differs.
            var controller = Create(settings);
            // info is passed through typed, so doWork receives it without a cast.
            controller.ShowDialog(doWork, info);
        }

        #endregion

        #region ShowDialog<T> from title, button definitions, and doWork

        /// <summary>
        /// Immediately shows a progress dialog with the specified title and button definitions.
        /// All other settings are as in <see cref="DefaultSettings" />. When the dialog box
        /// is shown, only the <paramref name="doWork" /> delegate will be invoked while all
        /// other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <typeparam name="T">Any type assignable from which <paramref name="info" /> is.</typeparam>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog<T>(string title, Action<IProgressDialogController, T> doWork, T info,
            params ButtonDef[] buttons)
        {
            // Delegates to the generic settings overload; T is inferred from doWork and info.
            ShowDialog(new ProgressDialogSettings(title, buttons: buttons), doWork, info);
        }

        /// <summary>
        /// Immediately shows a progress dialog with the specified title, <see cref="ProgressDialogSettings.ShowDetails"/>,
        /// and button definitions.
        /// All other settings are as in <see cref="DefaultSettings" />. When the dialog box
        /// is shown, only the <paramref name="doWork" /> delegate will be invoked while all
        /// other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <typeparam name="T">Any type assignable from which <paramref name="info" /> is.</typeparam>
        /// <param name="title">The title of the progress dialog.</param>
        /// <param name="showDetails">If <see langword="true" />, the progress dialog will show a read-only
        /// area for additional details provided by the thread updating the dialog.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog<T>(string title, bool showDetails, Action<IProgressDialogController, T> doWork,
            T info, params ButtonDef[] buttons)
        {
            // Same as above, with the details flag added.
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
        }

        /// <summary>
        /// Immediately shows a progress dialog with the specified title, <see cref="ProgressDialogSettings.ShowDetails"/>,
        /// numeric range of the progress bar, and button definitions.
        /// All other settings are as in <see cref="DefaultSettings" />. When the dialog box
        /// is shown, only the <paramref name="doWork" /> delegate will be invoked while all
        /// other code is blocked.
        /// When <paramref name="doWork" /> returns, the dialog box is automatically closed. Because of the
        /// latter, <paramref name="doWork" /> should not dispose of any user interface objects, because
        /// this would result in a double disposal and possibly crash the application.
        /// </summary>
        /// <param name="title">The title of the progress dialog.</param>
        /// <typeparam name="T">Any type assignable from which <paramref name="info" /> is.</typeparam>
        /// <param name="showDetails">If <see langword="true" />, the progress dialog will show a read-only
        /// area for additional details provided by the thread updating the dialog.</param>
        /// <param name="min">The minimum value of the progress bar.</param>
        /// <param name="max">The maximum value of the progress bar.</param>
        /// <param name="doWork">The code to be run, which should update the progress dialog box when necessary.</param>
        /// <param name="info">The object passed to <paramref name="doWork" />, can be used by <paramref name="doWork" />.</param>
        /// <param name="buttons">The definitions of the control buttons to show.
        /// Not more than one button must have
        /// <see cref="ButtonDef.ToolTip" /> set to <see cref="DialogBoxControlButtonToolTips.Close" />.</param>
        public static void ShowDialog<T>(string title, bool showDetails, int min, int max,
            Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            // As with the untyped overload, the range travels through the settings object rather
            // than through the controller.
            ShowDialog(new ProgressDialogSettings(title, showDetails, buttons) { Minimum = min, Maximum = max }, doWork, info);
        }

        #endregion

        #endregion

        /// <summary>
        /// A Windows Forms implementation of <see cref="ProgressDialogControllerBase" />.
        /// </summary>
        private class WinFormsController : ProgressDialogControllerBase
        {
            #region Privates and constructor

            /// <summary>
            /// The form displaying the progress dialog box.
            /// </summary>
            private ButtonForm form;

            /// <summary>
            /// A label showing the main message, or <see langword="null" /> if the form is not shown right now.
            /// </summary>
            private Label lMessage;

            /// <summary>
            /// A progress indicator, or <see langword="null" /> if the form is not shown right now.
            /// </summary>
            private ProgressBar pbProgress;

            /// <summary>
            /// A label showing the progress as a string, or <see langword="null" /> if the form is not shown right now or if
            /// no label shall be shown (see <see cref="ProgressDialogSettings.ShowProgressLabel" />.
            /// </summary>
            private Label lProgress;

            /// <summary>
            /// A text box showing additional details, or <see langword="null" /> if the form is not shown right now or if
            /// <see cref="ProgressDialogSettings.ShowDetails" /> is <see langword="false" />.
            /// </summary>
            private TextBox tbDetails;

            /// <summary>
            /// The settings used by this object. This may be a deep clone of an
            /// <see cref="ProgressDialogSettings" /> passed in from the outside.
            /// </summary>
            private readonly ProgressDialogSettings settings;

            /// <summary>
            /// Initializes a new instance of this type.
            /// </summary>
            /// <param name="settings">The settings of this controller.</param>
            public WinFormsController(ProgressDialogSettings settings)
            {
                // Checked again here because the controller can be built without going through
                // ProgressDialog.Create.
                if (settings == null)
                    throw new ArgumentNullException("settings");

                // A private clone is kept, so later changes to the caller's settings object do not
                // alter a dialog that already exists.
                this.settings = CommonUtilities.CloneTyped(settings);
            }

            #endregion

            #region Overridden behaviors

            /// <summary>
            /// Updates the main message.
            /// </summary>
            protected override void UpdateStatusMessage()
            {
                // A null status message is shown as an empty label instead of being passed to the
                // control.
                lMessage.Text = StatusMessage ?? "";
            }

            /// <summary>
            /// Updates the progress bar and, if present, the progress label.
            /// </summary>
            protected override void UpdateProgress()
            {
                // Progress is read twice below, so the lock keeps the bar and the label consistent
                // with one value.
                lock (LockObject)
                {
                    // Clamps the value into the bar's range, because ProgressBar.Value throws for
                    // values outside Minimum..Maximum. For example, with a range of 0..100, a
                    // progress of 130 is shown as 100 and a progress of -5 as 0.
                    pbProgress.Value = Math.Min(pbProgress.Maximum,
                        Math.Max(pbProgress.Minimum, Progress));
                    // The label receives the unclamped Progress, so it can show a value the bar
                    // cannot. Nothing is written when there is no label or no formatting function.
                    if (lProgress != null && settings.ProgressFormattingFunc != null)
                        lProgress.Text = settings.ProgressFormattingFunc(pbProgress.Minimum,
                            pbProgress.Maximum,
                            Progress);
                }
            }

            /// <summary>
            /// Updates the details area if it is available.
            /// </summary>
            protected override void UpdateDetails()
            {
                // Taken under the same lock as the progress update, so that reading and consuming
                // details stays serialized.
                lock (LockObject)
                {
                    // Details remain queued when the details box is absent, because GetNextDetail
                    // is called only when the text box exists.
                    if (HasMoreDetails && tbDetails != null)
                    {
                        // Appends exactly one queued detail per call, and always starts it with a
                        // newline, so the first detail follows an empty first line.
                        tbDetails.Text = tbDetails.Text + Environment.NewLine + GetNextDetail();
                        // Moving the caret to the end and scrolling keeps the newest detail
                        // visible.
                        tbDetails.SelectionStart = tbDetails.Text.Length;
                        tbDetails.ScrollToCaret();
                    }
                }
            }

            /// <summary>
            /// Shows a dialog box with the progress dialog inside.
            /// </summary>
            protected override void ShowWindow(bool modally)
            {
                // adjust table 'tl' by row/columns and col/row styles
                TableLayoutPanel tl = new TableLayoutPanel
                {
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    AutoSize = true,
                    MinimumSize = new Size(Screen.PrimaryScreen.Bounds.Width/2, 0),
                };
                // Builds two columns and three rows: the message, then the bar with its optional
                // label, then the optional details box.
                tl.SetTableSize(2, 3);
                // The first column takes the remaining width; the second column only sizes itself
                // to fit the progress label.
                tl.ColumnStyles[0].SetColumnStyle(SizeType.Percent, 1);
                tl.ColumnStyles[1].SetColumnStyle(SizeType.AutoSize);

                // UseMnemonic is false so that an ampersand in a status message is shown literally
                // and not as an access key.
                lMessage = new Label
                               {
                                   UseMnemonic = false,
                                   AutoSize = true,
                                   Dock = DockStyle.Fill,
                                   Text = ""
                               };
                // The message spans both columns, so it can use the full width even when a
                // progress label is present.
                tl.Controls.Add(lMessage, 0, 0);
                tl.SetColumnSpan(lMessage, 2);

                // add a progress bar to the table
                pbProgress = new ProgressBar
                                 {
                                     Minimum = settings.Minimum,
                                     Maximum = settings.Maximum,
                                     AutoSize = true,
                                     Dock = DockStyle.Fill,
                                     Value = settings.Minimum
                                 };
                // The bar is created with Value equal to Minimum, so it starts within range
                // whatever the configured range is.
                tl.Controls.Add(pbProgress, 0, 1);

                // if required, add a label showing current progress to the table
                lProgress = null;
                // Without a progress label, the bar spans both columns so that no empty cell is
                // left beside it.
                if (settings.ShowProgressLabel)
                {
                    lProgress = new Label
                                    {
                                        UseMnemonic = false,
                                        AutoSize = true,
                                        TextAlign = ContentAlignment.MiddleCenter,
                                        Dock = DockStyle.Fill,
                                        Text = ""
                                    };
                    tl.Controls.Add(lProgress, 1, 1);
                }
                else
                    tl.SetColumnSpan(pbProgress, 2);

                // if required, add a text box to the table
                tbDetails = null;
                // The details box is at least a quarter of the primary screen's height tall; for
                // example, 270 pixels on a 1080-pixel screen.
                if (settings.ShowDetails)
                {
                    tbDetails = new TextBox
                                    {
                                        ReadOnly = true,
                                        ScrollBars = ScrollBars.Vertical,
                                        Dock = DockStyle.Fill,
                                        Multiline = true,
                                        MinimumSize = new Size(0, Screen.PrimaryScreen.Bounds.Height/4),
                                    };
                    tl.Controls.Add(tbDetails, 0, 2);
                    tl.SetColumnSpan(tbDetails, 2);
                }

                // The form is built from the cloned settings, so its buttons and title come from
                // the clone.
                form = DialogBox.Create(settings, tl);
                // With the control box hidden, the only ways to close the dialog are the defined
                // buttons and the process itself.
                form.ControlBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                // Every close attempt goes through TryCloseWindow, which is told whether a close
                // button exists; if it refuses, the form stays open.
                form.Closing += delegate(object sender, System.ComponentModel.CancelEventArgs e) {
                    e.Cancel = !TryCloseWindow(settings.ControlButtons.ContainsCloseButton);
                };
                form.ShowInTaskbar = false;
                form.TopMost = false;

                // The work starts only once the form is actually shown, so updates never target
                // controls that have not been displayed yet.
                form.Shown += delegate {
                    StartProcess();
                };

                // WindowClosed lets the base class finish after the form closes, whether the close
                // came from a button or from the process ending.
                form.Closed += delegate {
                    WindowClosed();
                };

                // ShowDialog blocks until the form closes; Show returns immediately.
                if (modally)
                    form.ShowDialog();
                else
                    form.Show();
            }

            /// <summary>
            /// Closes a dialog box previously shown by means of <see cref="ShowWindow" />.
            /// </summary>
            protected override void CloseWindow()
            {
                // Goes through the Closing handler, so TryCloseWindow can still veto this close.
                // Under Mono, Close does nothing while a modal dialog keeps the form disabled, so
                // the form is then closed once it is enabled again.
                if (form.Enabled)
                    form.Close();
                else
                    form.EnabledChanged += delegate { if (form != null && form.Enabled) form.Close(); };
            }

            /// <summary>
            /// Clears any existing references to form controls.
            /// </summary>
            protected override void FinalizeWindow()
            {
                // The control fields are cleared before disposal, so later update calls see null
                // and cannot reach disposed controls.
                lMessage = null;
                pbProgress = null;
                lProgress = null;
                tbDetails = null;
                // The form is disposed here exactly once, and that disposes the child controls
                // with it.
                form.Dispose();
                form = null;
            }

            #endregion
        }
    }
}
