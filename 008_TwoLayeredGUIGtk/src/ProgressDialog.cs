using System;
using Gtk;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// Controls the visibility of a modeless progress dialog box and provides for basic operations associated with
	/// progress reporting.
	/// </summary>
	public static class ProgressDialog
	{
		#region Create Methods

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface based on the specified
		/// settings so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> or <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static IProgressDialogController Create(BasicSettings basicSettings, ProgressDialogSettings settings)
		{
			// Both arguments are checked before the object initializer below reads
			// settings.Minimum, so a null never gets past this point.
			if (basicSettings == null)
			{
				throw new ArgumentNullException("basicSettings");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			// Minimum and Maximum are copied onto the controller from the caller's settings, while
			// the controller keeps its own cloned copy of the settings.
			return new GtkController(basicSettings, settings)
				{
					Minimum = settings.Minimum,
					Maximum = settings.Maximum,
				};
		}

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface based on the specified
		/// settings so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static IProgressDialogController Create(ProgressDialogSettings settings)
		{
			// Every Create overload funnels into Create(BasicSettings, ProgressDialogSettings), so
			// null checks and cloning happen in one place.
			return Create(GtkUtilities.DefaultBasicSettings, settings);
		}

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface with the specified title and
		/// buttons so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static IProgressDialogController Create(
			BasicSettings basicSettings,
			string title,
			params ButtonDef[] buttons)
		{
			return Create(basicSettings, new ProgressDialogSettings(title, buttons));
		}

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface with the specified title and
		/// buttons so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="buttons"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static IProgressDialogController Create(string title, params ButtonDef[] buttons)
		{
			return Create(GtkUtilities.DefaultBasicSettings, title, buttons);
		}

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface with the specified title and
		/// buttons so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static IProgressDialogController Create(
			BasicSettings basicSettings,
			string title,
			bool showDetails,
			params ButtonDef[] buttons)
		{
			return Create(basicSettings, new ProgressDialogSettings(title, showDetails, buttons));
		}

		/// <summary>
		/// Creates an instance of the <see cref="IProgressDialogController"/> interface with the specified title and
		/// buttons so that a progress dialog box can be displayed.
		/// </summary>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <returns>
		/// The <see cref="IProgressDialogController"/> associated with the new dialog. The interface provides for
		/// updating the state of the dialog and to show or hide the dialog's window.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="buttons"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static IProgressDialogController Create(string title, bool showDetails, params ButtonDef[] buttons)
		{
			return Create(GtkUtilities.DefaultBasicSettings, title, showDetails, buttons);
		}

		#endregion

		#region ShowDialog Methods

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> or <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog(
			BasicSettings basicSettings,
			ProgressDialogSettings settings,
			Action<IProgressDialogController, object> doWork,
			object info)
		{
			// The controller is created per call and not returned; doWork receives it and is the
			// only code that can drive the dialog.
			IProgressDialogController pd = Create(basicSettings, settings);
			pd.ShowDialog(doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog(
			ProgressDialogSettings settings,
			Action<IProgressDialogController, object> doWork,
			object info)
		{
			ShowDialog(GtkUtilities.DefaultBasicSettings, settings, doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog(
			BasicSettings basicSettings,
			string title,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			ShowDialog(basicSettings, new ProgressDialogSettings(title, buttons), doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog(
			string title,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			ShowDialog(GtkUtilities.DefaultBasicSettings, title, doWork, info, buttons);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog(
			BasicSettings basicSettings,
			string title,
			bool showDetails,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			ShowDialog(basicSettings, new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog(
			string title,
			bool showDetails,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			ShowDialog(GtkUtilities.DefaultBasicSettings, title, showDetails, doWork, info, buttons);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="min">The minimum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="max">The maximum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null,
		/// or
		/// <paramref name="min"/> is negative,
		/// or
		/// <paramref name="min"/> is numerically greater than or equal to <paramref name="max"/>.
		/// </exception>
		public static void ShowDialog(
			BasicSettings basicSettings,
			string title,
			bool showDetails,
			int min,
			int max,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			// The range is set on the settings before the controller clones them, so the dialog
			// sees these values.
			ProgressDialogSettings settings = new ProgressDialogSettings(title, showDetails, buttons)
				{
					Minimum = min,
					Maximum = max,
				};
			ShowDialog(basicSettings, settings, doWork, info);
		}

		/// <summary>
		/// Outputs a progress dialog box with the specified characteristics and runs the specified process in a worker
		/// thread.
		/// </summary>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="min">The minimum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="max">The maximum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null,
		/// or
		/// <paramref name="min"/> is negative,
		/// or
		/// <paramref name="min"/> is numerically greater than or equal to <paramref name="max"/>.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog(
			string title,
			bool showDetails,
			int min,
			int max,
			Action<IProgressDialogController, object> doWork,
			object info,
			params ButtonDef[] buttons)
		{
			ShowDialog(
				GtkUtilities.DefaultBasicSettings,
				title,
				showDetails,
				min,
				max,
				doWork,
				info,
				buttons);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> or <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog<T>(
			BasicSettings basicSettings,
			ProgressDialogSettings settings,
			Action<IProgressDialogController, T> doWork,
			T info)
		{
			// Same as the object overload, but info keeps its static type T instead of being
			// passed as object.
			IProgressDialogController pd = Create(basicSettings, settings);
			pd.ShowDialog(doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="settings">
		/// The settings used for the dialog. A change to the properties of this object after this method
		/// returns has no effect on the dialog.
		/// </param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="settings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog<T>(
			ProgressDialogSettings settings,
			Action<IProgressDialogController, T> doWork,
			T info)
		{
			ShowDialog<T>(GtkUtilities.DefaultBasicSettings, settings, doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog<T>(
			BasicSettings basicSettings,
			string title,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ShowDialog<T>(basicSettings, new ProgressDialogSettings(title, buttons), doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog<T>(
			string title,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ShowDialog<T>(GtkUtilities.DefaultBasicSettings, title, doWork, info, buttons);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null.
		/// </exception>
		public static void ShowDialog<T>(
			BasicSettings basicSettings,
			string title,
			bool showDetails,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ShowDialog<T>(basicSettings, new ProgressDialogSettings(title, showDetails, buttons), doWork, info);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog<T>(
			string title,
			bool showDetails,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ShowDialog<T>(GtkUtilities.DefaultBasicSettings, title, showDetails, doWork, info, buttons);
		}

		/// <summary>
		/// Outputs a modal progress dialog box based on the specified settings and runs the specified process in a
		/// worker thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="basicSettings">The basic settings used for the dialog.</param>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="min">The minimum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="max">The maximum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="basicSettings"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null,
		/// or
		/// <paramref name="min"/> is negative,
		/// or
		/// <paramref name="min"/> is numerically greater than or equal to <paramref name="max"/>.
		/// </exception>
		public static void ShowDialog<T>(
			BasicSettings basicSettings,
			string title,
			bool showDetails,
			int min,
			int max,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ProgressDialogSettings settings = new ProgressDialogSettings(title, showDetails, buttons)
				{
					Minimum = min,
					Maximum = max,
				};
			ShowDialog<T>(basicSettings, settings, doWork, info);
		}

		/// <summary>
		/// Outputs a progress dialog box with the specified characteristics and runs the specified process in a worker
		/// thread.
		/// </summary>
		/// <typeparam name="T">The type of information item available to <paramref name="doWork"/>.</typeparam>
		/// <param name="title">The window title for the dialog.</param>
		/// <param name="showDetails">Indicates whether a label and text box are to be shown for message text.</param>
		/// <param name="min">The minimum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="max">The maximum value of the range represented by the progress bar in the dialog.</param>
		/// <param name="doWork">The process to be run when the progress dialog is displayed.</param>
		/// <param name="info">
		/// Identifies an additional information item available to <paramref name="doWork"/>. This can be null.
		/// </param>
		/// <param name="buttons">Push buttons to be displayed in the dialog.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="title"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// An item of <paramref name="buttons"/> is null,
		/// or
		/// <paramref name="min"/> is negative,
		/// or
		/// <paramref name="min"/> is numerically greater than or equal to <paramref name="max"/>.
		/// </exception>
		/// <remarks>
		/// <para>
		/// This method uses default settings for the following constructor parameters:
		/// </para>
		/// <para>
		/// <paramref name="basicSettings"/>: <see cref="GtkUtilities.DefaultBasicSettings"/>
		/// </para>
		/// </remarks>
		public static void ShowDialog<T>(
			string title,
			bool showDetails,
			int min,
			int max,
			Action<IProgressDialogController, T> doWork,
			T info,
			params ButtonDef[] buttons)
		{
			ShowDialog<T>(
				GtkUtilities.DefaultBasicSettings,
				title,
				showDetails,
				min,
				max,
				doWork,
				info,
				buttons);
		}

		#endregion

		#region GtkController Class

		/// <summary>
		/// GTK widgets are only updated on the GTK main loop, so each update requested by the
		/// worker is marshalled with Application.Invoke and then applied under LockObject, the same
		/// lock FinalizeWindow takes when it clears the widget fields.
		/// </summary>
		private class GtkController : ProgressDialogControllerBase
		{
			public GtkController(BasicSettings basicSettings, ProgressDialogSettings settings)
			{
				if (basicSettings == null)
				{
					throw new ArgumentNullException("basicSettings");
				}
				if (settings == null)
				{
					throw new ArgumentNullException("settings");
				}

				this.basicSettings = basicSettings;
				// The settings are cloned so that later changes to the caller's object have no
				// effect on the dialog, as the public Create methods document.
				this.settings = CommonUtilities.CloneTyped(settings);
			}

			#region Updating Methods

			protected override void UpdateStatusMessage()
			{
				Application.Invoke(
					(source, e) =>
						{
							// Updates occur within a synchronization region.
							lock (LockObject)
							{
								// lMessage is null before ShowWindow and after FinalizeWindow; an
								// update queued during either time is dropped.
								if (this.lMessage != null)
								{
									// A null status message clears the label instead of failing.
									this.lMessage.Text = StatusMessage ?? "";
								}
							}
						});
			}

			protected override void UpdateProgress()
			{
				Application.Invoke(
					(source, e) =>
						{
							// Updates occur within a synchronization region.
							lock (LockObject)
							{
								// Exit if the Gtk widget is not available.
								if (this.pbProgress == null)
								{
									return;
								}

								// Ensure that the displayed progress value does not exceed the progress bar maximum.
								int range = Maximum - Minimum;
								// Example: Minimum 0, Maximum 200 and Progress 50 give range 200
								// and fraction 0.25, while Progress 200 or more is clamped to 1,
								// since a ProgressBar fraction lies between 0 and 1. With a range
								// of 0, any Progress not below Minimum takes this branch, so the
								// division below is not reached for it.
								if (Progress - Minimum >= range)
								{
									// Make sure that the progress bar shows completion.
									pbProgress.Fraction = 1;
								}
								else
								{
									pbProgress.Fraction = (double)(Progress - Minimum) / range;
								}

								// Use formatting as specified by the dialog settings.
								if (this.settings.ShowProgressLabel && this.settings.ProgressFormattingFunc != null)
								{
									// If ShowProgressLabel is off or no formatting function is
									// set, the bar text is left as it was.
									pbProgress.Text = this.settings.ProgressFormattingFunc(Minimum,
									                                                       Maximum,
									                                                       Progress);
								}
							}
						});
			}

			protected override void UpdateDetails()
			{
				Application.Invoke(
					(source, e) =>
						{
							// Updates occur within a synchronization region.
							lock (LockObject)
							{
								// Each invocation appends at most one queued detail. The separator
								// is prepended, so the buffer begins with an empty line.
								if (HasMoreDetails && this.tvDetails != null)
								{
									this.tvDetails.Buffer.Text += Environment.NewLine + GetNextDetail();
									// Scrolling to the insert mark keeps the newest detail in
									// view.
									this.tvDetails.ScrollToMark(this.tvDetails.Buffer.InsertMark, 0, false, 0, 0);
								}
							}
						});
			}

			#endregion

			#region Window Methods

			protected override void ShowWindow(bool modally)
			{
				// Four rows: message in row 0, progress bar in row 1, row 2 left empty, and the
				// optional details area in row 3.
				Table layoutTable = new Table(4, 1, false);

				Label lMessage = new Label
					{
						UseUnderline = true,
						Text = "",
						Xalign = 0,
					};
				// The field is set as soon as the widget exists, so updates queued from now on can
				// reach it.
				this.lMessage = lMessage;
				Alignment topAlignment = new Alignment(
					0,
					0,
					1,
					1)
					{
						BottomPadding = Convert.ToUInt32(basicSettings.AdjustedVControlSpacing),
					};
				topAlignment.Add(lMessage);
				layoutTable.AttachInCell(topAlignment, 0, 0);

				ProgressBar pbProgress = new ProgressBar();
				this.pbProgress = pbProgress;
				layoutTable.AttachInCell(pbProgress, 0, 1);

				// Details area is optionally included. This area occupies the row normally assigned to the button bar.
				this.tvDetails = null;
				this.swDetails = null;
				if (this.settings.ShowDetails)
				{
					TextView tvDetails = new TextView
						{
							Editable = false,
						};
					this.tvDetails = tvDetails;
					ScrolledWindow swDetails = new ScrolledWindow
						{
							HscrollbarPolicy = PolicyType.Always,
							VscrollbarPolicy = PolicyType.Always,
							ShadowType = ShadowType.In,
						};
					this.swDetails = swDetails;
					swDetails.Add(tvDetails);
					Alignment bottomAlignment = new Alignment(
						0,
						0,
						1,
						1)
						{
							TopPadding = Convert.ToUInt32(basicSettings.AdjustedButtonBarOffset),
						};
					bottomAlignment.Add(swDetails);
					layoutTable.AttachInCell(bottomAlignment, 0, 3);
					// The size request goes on the scrolled window rather than the text view, so
					// long details scroll instead of enlarging the dialog.
					swDetails.SetSizeRequest(
						Convert.ToInt32(basicSettings.AdjustedWideTextBoxWidth),
						Convert.ToInt32(basicSettings.AdjustedWideTextBoxHeight));
				}

				// The button bar is built from the cloned settings, around the layout table.
				ButtonWindow window = DialogBox.Create(settings, layoutTable);
				this.window = window;

				// Constrain dialog box width per guideline settings.
				window.SetSizeRequest(Convert.ToInt32(basicSettings.AdjustedRestrictedMinDialogBoxWidth), -1);

				// Show the window such that it is centered on the screen.
				window.WindowPosition = WindowPosition.Center;

				// Determine if the window can be closed per button settings.
				window.DeleteEvent += delegate(object o, DeleteEventArgs args)
					{
						// Returning true from DeleteEvent stops GTK from closing the window, so
						// the close is vetoed whenever TryCloseWindow refuses; whether a close
						// button is configured is passed to that decision.
						args.RetVal = !TryCloseWindow(settings.ControlButtons.ContainsCloseButton);
					};

				// Do not show the window on the taskbar.
				window.SkipTaskbarHint = true;

				// Start the main activity when the dialog box is first shown.
				window.Shown += delegate
					{
						// Work starts only once the window is shown, so the first progress updates
						// already have live widgets to target.
						StartProcess();
					};

				// Handle the window hidden event.
				window.Hidden += delegate
					{
						// Hiding, whether through CloseWindow or a permitted user close, is what
						// reports the dialog as closed.
						WindowClosed();
					};

				// Run blocks in a nested main loop until the dialog returns, while ShowAll returns
				// at once and leaves the window open.
				if (modally)
				{
					// Modally run the window.
					window.Run();
				}
				else
				{
					// Make the window and all children visible.
					window.ShowAll();
				}
			}

			protected override void CloseWindow()
			{
				// Marshalled to the GTK thread because this may be called from the worker thread.
				Application.Invoke(
					(source, e) =>
						{
							// A possible window close requires synchronization.
							lock (LockObject)
							{
								if (this.window != null)
								{
									this.window.Hide();
								}
							}
						});
			}

			/// <summary>
			/// Unlike the update methods this runs directly and destroys the window; taking the
			/// lock first means queued updates see null fields rather than destroyed widgets.
			/// </summary>
			protected override void FinalizeWindow()
			{
				lock (LockObject) // Invocations, and related expressions, require synchronization.
				{
					this.lMessage = null;
					this.pbProgress = null;
					this.tvDetails = null;
					this.window.Destroy();
					this.window = null;
				}
			}

			#endregion

			#region Fields

			private Label lMessage;
			private ProgressBar pbProgress;
			private TextView tvDetails;
			private ScrolledWindow swDetails;
			private ButtonWindow window;
			private readonly BasicSettings basicSettings;
			private readonly ProgressDialogSettings settings;

			#endregion
		}

		#endregion
	}
}
