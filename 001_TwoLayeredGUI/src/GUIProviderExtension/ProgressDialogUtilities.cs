using System;
using System.Diagnostics.CodeAnalysis;


namespace TwoLayeredGUI.GUIProviderExtension
{
    /// <summary>
    /// Provides utility methods for progress dialog boxes
    /// </summary>
    public static class ProgressDialogUtilities
    {
        /// <summary>
        /// Creates and initializes a progress dialog box controller.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>It is recommended to enhance the process using ShowDialog.</para>
        /// </remarks>
        public static IProgressDialogController Create(this IProgressDialogProvider provider,
            string title, params ButtonDef[] buttons)
        {
            // A null buttons array is passed on, and the documentation says this gives a dialog
            // with no buttons.
            if (provider == null) throw new ArgumentNullException("provider");
            return provider.Create(new ProgressDialogSettings(title, buttons));
        }

        /// <summary>
        /// Creates and initializes a progress dialog box controller.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="showDetails">
        /// Whether to directly show a text box for detailed information.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>It is recommended to enhance the process using ShowDialog.</para>
        /// </remarks>
        public static IProgressDialogController Create(this IProgressDialogProvider provider,
            string title, bool showDetails, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");

            // showDetails only decides whether the details box starts out visible.
            return provider.Create(new ProgressDialogSettings(title, showDetails, buttons));
        }
        

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="settings">
        /// Contains settings to affect the appearence of the progress dialog box provider controller.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the dialog box is shown.
        /// The passed in IProgressDialogController can be used to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>This overload only supports doWork methods with one object parameter.</para>
        /// </remarks>
        public static void ShowDialog(this IProgressDialogProvider provider, ProgressDialogSettings settings,
            Action<IProgressDialogController, object> doWork, object info)
        {
            // settings and doWork are not checked here. Whatever Create and ShowDialog do with
            // null applies.
            if (provider == null) throw new ArgumentNullException("provider");

            // Every call creates a new controller, and it is handed straight to ShowDialog without
            // being kept.
            IProgressDialogController dialogController = provider.Create(settings);
            dialogController.ShowDialog(doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>        
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the dialog box is shown.
        /// The passed in IProgressDialogController can be used to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>This overload only supports doWork methods with one object parameter.</para>
        /// </remarks>
        public static void ShowDialog(this IProgressDialogProvider provider, string title,
            Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // This forwards to the object-typed overload. The check above repeats so the exception
            // names this method's caller's argument.
            ShowDialog(provider,
                new ProgressDialogSettings(title, buttons),
                doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="showDetails">
        /// Whether to directly show a text box for detailed information.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the dialog box is shown.
        /// The passed in IProgressDialogController can be used to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>This overload only supports doWork methods with one object parameter.</para>
        /// </remarks>
        public static void ShowDialog(this IProgressDialogProvider provider, string title, bool showDetails,
            Action<IProgressDialogController, object> doWork, object info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            ShowDialog(provider,
                new ProgressDialogSettings(title, showDetails, buttons),
                doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="showDetails">
        /// Whether to directly show a text box for detailed information.
        /// </param>
        /// <param name="min">
        /// Minimum integer value of the time-controlling value of the action.
        /// </param>
        /// <param name="max">
        /// Maximum integer value of the time-controlling value of the action.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the dialog box is shown.
        /// The passed in IProgressDialogController can be used to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        /// <remarks>
        /// <para>This overload only supports doWork methods with one object parameter.</para>
        /// </remarks>
        public static void ShowDialog(this IProgressDialogProvider provider, string title, bool showDetails,
            int min, int max, Action<IProgressDialogController, object> doWork,
            object info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // The bounds are set with an initializer after construction. Nothing checks that min
            // is at most max.
            ShowDialog(provider,
                new ProgressDialogSettings(title, showDetails, buttons) {
                    Minimum = min, Maximum = max
                },
                doWork, info);
        }


        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="settings">
        /// Contains settings to affect the appearence of the progress dialog box provider controller.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the
        /// dialog box is shown. The passed in IProgressDialogController can be used
        /// to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowDialog<T>(this IProgressDialogProvider provider,
            ProgressDialogSettings settings, Action<IProgressDialogController, T> doWork, T info)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // The generic form keeps info strongly typed all the way to the worker, so no cast is
            // needed inside doWork.
            IProgressDialogController dialogController = provider.Create(settings);
            dialogController.ShowDialog(doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>        
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the
        /// dialog box is shown. The passed in IProgressDialogController can be used
        /// to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowDialog<T>(this IProgressDialogProvider provider, string title,
            Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // The explicit type argument makes sure the generic overload is chosen and not the
            // object one.
            ShowDialog<T>(provider,
                new ProgressDialogSettings(title, buttons),
                doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="showDetails">
        /// Whether to directly show a text box for detailed information.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the
        /// dialog box is shown. The passed in IProgressDialogController can be used
        /// to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowDialog<T>(this IProgressDialogProvider provider, string title, bool showDetails,
            Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            ShowDialog<T>(provider,
                new ProgressDialogSettings(title, showDetails, buttons),
                doWork, info);
        }

        /// <summary>
        /// <para>
        /// Shows the specified progress dialog box provider. This is an extension of the Create method
        /// by the functionality of executing some work in parallel to the dialog box.
        /// </para>
        /// <para>
        /// The doWork dialog box passed in will be executed in a different thread as seen by the GUI and
        /// will be executed using SynchronousInvoke, so be careful with working with progressController
        /// properties can only be used to Invoke methods, while direction access is not admitted.
        /// </para>
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="title">
        /// The title of the dialog box window.
        /// </param>
        /// <param name="showDetails">
        /// Whether to directly show a text box for detailed information.
        /// </param>
        /// <param name="min">
        /// Minimum integer value of the time-controlling value of the action.
        /// </param>
        /// <param name="max">
        /// Maximum integer value of the time-controlling value of the action.
        /// </param>
        /// <param name="doWork">
        /// Method to be executed in a different thread, that will be run when the
        /// dialog box is shown. The passed in IProgressDialogController can be used
        /// to Invoke methods.
        /// </param>        
        /// <param name="info">
        /// Additional arguments that can be passed to the do work method.
        /// </param>
        /// <param name="buttons">
        /// Sequence of buttons that are shown initially. If null,
        /// no buttons will be shown, but the close button in the
        /// caption is still active.
        /// </param>
        /// <exception cref="System.ArgumentNullException">provider is null.</exception>
        public static void ShowDialog<T>(this IProgressDialogProvider provider, string title, bool showDetails,
            int min, int max, Action<IProgressDialogController, T> doWork, T info, params ButtonDef[] buttons)
        {
            if (provider == null) throw new ArgumentNullException("provider");
            // Minimum and Maximum set the range of the progress value that the worker reports
            // against.
            ShowDialog<T>(provider,
                new ProgressDialogSettings(title, showDetails, buttons) {
                    Minimum = min, Maximum = max
                },
                doWork, info);
        }
    }
}
