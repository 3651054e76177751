using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.WPF.DialogBoxUtilities;
using TwoLayeredGUI.SimpleDialogs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TwoLayeredGUI.WPF {

	/// <summary>
	/// Provides simple access method to create and display dialog boxes as well as modal windows.
	/// </summary>
	/// <remarks>
	/// Dialog boxes are modal WPF <see cref="Window"/> objects which include a buttons panel,.
	/// </remarks>
	public static class DialogBox {
		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="contents">The contents of the modal dialog box.</param>
		/// <param name="details">Optional details to hide initially and show upon confirmation; to show details via a button configured within the button bar, pass the import parameter <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>; pass <c>null</c> to avoid details.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="settings"/>, or <paramref name="contents"/> is <c>null</c>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, UIElement contents, UIElement details) {
			// Every argument is checked before any window or control is built, so a null argument
			// never leaves a half-built window behind.
			if (basicSettings == null)
				throw new ArgumentNullException("basicSettings");
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (contents == null)
				throw new ArgumentNullException("contents");

			// The window is not resizable and has no taskbar entry. A null title becomes an empty
			// string. Width is capped at three quarters of the primary screen width, so a 1920
			// pixel wide screen gives a MaxWidth of 1440.
			ButtonWindow dlg = new ButtonWindow {
				                                    WindowStyle = WindowStyle.ThreeDBorderWindow,
				                                    ResizeMode = ResizeMode.NoResize,
				                                    Title = settings.Title ?? "",
				                                    ShowInTaskbar = false,
				                                    MaxWidth = SystemParameters.PrimaryScreenWidth * .75,
			                                    };
			// Without a dialog font the window keeps the font it inherits from WPF.
			if (settings.DialogFont != null)
				WPFUtilities.ApplyFont(settings.DialogFont, dlg);

			// The button bar is built from both settings objects, so it follows the same basic
			// settings as the contents. The headline is passed on as it is, and null means no
			// headline.
			DialogBoxContents dlgContents = new DialogBoxContents {
				                                                      BasicSettings = basicSettings,
				                                                      ControlButtonLayout = settings.ControlButtonLayout,
				                                                      Content = contents,
				                                                      ButtonBar = WPFFactory.CreateButtonBar(settings, basicSettings),
				                                                      DetailsDisplay = details,
				                                                      Headline = settings.Headline,
			                                                      };

			// This is null when the button bar does not implement IDetailsButton, and both details
			// handlers check for that before using it.
			IDetailsButton detailsButtonController = dlgContents.ButtonBar as IDetailsButton;
			dlg.Content = dlgContents;

			// The handlers are attached only when there are details to show. Without details the
			// window's DetailsVisible flag is left alone.
			if (details != null) {
				// The handler acts only if the window flag really is set, so the contents and the
				// details button always follow DetailsVisible rather than the event alone.
				dlg.DetailsShown += (sender, e) => {
				                    	if (dlg.DetailsVisible) {
				                    		dlgContents.ShowDetails = true;
				                    		if (detailsButtonController != null)
				                    			detailsButtonController.UpdateDetailsState(true);
				                    	}
				                    };
				// This mirrors the shown handler: the contents are collapsed and the button is
				// updated only while DetailsVisible is actually false.
				dlg.DetailsHidden += (sender, e) => {
				                     if (!dlg.DetailsVisible) {
				                     	dlgContents.ShowDetails = false;
				                     	if (detailsButtonController != null)
				                     		detailsButtonController.UpdateDetailsState(false);
				                     }
				                     };
				// This is assigned after both handlers are attached, so any DetailsShown or
				// DetailsHidden raised by the assignment already reaches them.
				dlg.DetailsVisible = !settings.HideDetails;
			}
			// This is set even without details. When DetailsDisplay is null the contents keep
			// DetailsVisibility collapsed anyway, so the value only matters once details exist. It
			// also covers the case where the assignment above raised no event.
			dlgContents.ShowDetails = !settings.HideDetails;
			return dlg;
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="contents">The contents of the modal dialog box.</param>
		/// <param name="details">Optional details to hide initially and show upon confirmation; to show details via a button configured within the button bar, pass the import parameter <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>; pass <c>null</c> to avoid details.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="contents"/> is <c>null</c>.</exception>
		public static ButtonWindow Create(DialogBoxSettings settings, UIElement contents, UIElement details) {
			// Overloads without a BasicSettings argument always use
			// WPFUtilities.DefaultBasicSettings.
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, settings, contents, details);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="contents">The contents of the modal dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="settings"/>, or <paramref name="contents"/> is <c>null</c>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, UIElement contents) {
			// Passing null details means no details handlers are wired up.
			return DialogBox.Create(basicSettings, settings, contents, null);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="contents">The contents of the modal dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="contents"/> is <c>null</c>.</exception>
		public static ButtonWindow Create(DialogBoxSettings settings, UIElement contents) {
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, settings, contents);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="title">The title of the window.</param>
		/// <param name="contents">The contents of the dialog box.</param>
		/// <param name="details">Optional details to hide initially and show upon confirmation; to show details via a button configured within the button bar, pass the <see cref="ShowDetailsButtonKind"/>; pass <c>null</c> to avoid details.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or <paramref name="contents"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">There is at least one invalid entry in <paramref name="buttons"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, string title, UIElement contents, UIElement details, params ButtonDef[] buttons) {
			// The title and buttons go only into a new DialogBoxSettings, so whatever check the
			// buttons get happens there, before any window exists.
			return DialogBox.Create(basicSettings, new DialogBoxSettings(title, buttons), contents, details);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="title">The title of the window.</param>
		/// <param name="contents">The contents of the dialog box.</param>
		/// <param name="details">Optional details to hide initially and show upon confirmation; to show details via a button configured within the button bar, pass the <see cref="ShowDetailsButtonKind"/>; pass <c>null</c> to avoid details.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="contents"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">There is at least one invalid entry in <paramref name="buttons"/>.</exception>
		public static ButtonWindow Create(string title, UIElement contents, UIElement details, params ButtonDef[] buttons) {
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, title, contents, details, buttons);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="title">The title of the window.</param>
		/// <param name="contents">The contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or <paramref name="contents"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">There is at least one invalid entry in <paramref name="buttons"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, string title, UIElement contents, params ButtonDef[] buttons) {
			return DialogBox.Create(basicSettings, new DialogBoxSettings(title, buttons), contents);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="title">The title of the window.</param>
		/// <param name="contents">The contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="contents"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">There is at least one invalid entry in <paramref name="buttons"/>.</exception>
		public static ButtonWindow Create(string title, UIElement contents, params ButtonDef[] buttons) {
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, title, contents, buttons);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="dialogGenerator">The dialog generator that provides the user interface belonging to the <paramref name="root"/> element.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="settings"/>, <paramref name="dialogGenerator"/>, or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="settings"/> does not use the <see cref="DialogBoxDetailsButtonKind.Simple"/> <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, DialogGenerator<UIElement> dialogGenerator, DialogElement root) {
			// The generator is checked here because it is used before delegating. The null checks
			// on basicSettings and settings in the inner Create run only after the user interface
			// has been generated.
			if (dialogGenerator == null)
				throw new ArgumentNullException("dialogGenerator");

			// The generated interface becomes the main contents, and no separate details element
			// is passed.
			ButtonWindow dlg = Create(basicSettings, settings, dialogGenerator.CreateUserInterface(root));

			// These values override what the inner Create set. The window sizes itself to its
			// contents, still capped by the MaxWidth set there. It uses a single border instead of
			// a 3D border and opens centred on the screen.
			dlg.SizeToContent = SizeToContent.WidthAndHeight;
			dlg.WindowStyle = WindowStyle.SingleBorderWindow;
			dlg.ResizeMode = ResizeMode.NoResize;
			dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;

			return dlg;
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="settings"/>, or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="settings"/> does not use the <see cref="DialogBoxDetailsButtonKind.Simple"/> <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, DialogBoxSettings settings, DialogElement root) {
			// A new generator is made for each call and shares the same basic settings, so the
			// generated controls and the window frame follow the same settings.
			SimpleDialogs.WpfDialogGenerator generator = new SimpleDialogs.WpfDialogGenerator { BasicSettings = basicSettings };
			return DialogBox.Create(basicSettings, settings, generator, root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="dialogGenerator">The dialog generator that provides the user interface belonging to the <paramref name="root"/> element.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/>, <paramref name="dialogGenerator"/>, or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="settings"/> does not use the <see cref="DialogBoxDetailsButtonKind.Simple"/> <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>.</exception>
		public static ButtonWindow Create(DialogBoxSettings settings, DialogGenerator<UIElement> dialogGenerator, DialogElement root) {
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, settings, dialogGenerator, root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="settings">The <see cref="DialogBoxSettings"/> to use when creating the dialog box window.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="settings"/> does not use the <see cref="DialogBoxDetailsButtonKind.Simple"/> <see cref="DialogBoxSettings.ShowDetailsButtonKind"/>.</exception>
		public static ButtonWindow Create(DialogBoxSettings settings, DialogElement root) {
			return DialogBox.Create(WPFUtilities.DefaultBasicSettings, settings, root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="title">The title of the window.</param>
		/// <param name="dialogGenerator">The dialog generator that provides the user interface belonging to the <paramref name="root"/> element.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/>, <paramref name="dialogGenerator"/>, or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="buttons"/> does not at least include one button with the <see cref="ButtonRole.Details"/> <see cref="ButtonDef.Role"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, string title, DialogGenerator<UIElement> dialogGenerator, DialogElement root, params ButtonDef[] buttons) {
			return DialogBox.Create(basicSettings, new DialogBoxSettings(title, buttons), dialogGenerator, root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="title">The title of the window.</param>
		/// <param name="dialogGenerator">The dialog generator that provides the user interface belonging to the <paramref name="root"/> element.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="dialogGenerator"/>, or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="buttons"/> does not at least include one button with the <see cref="ButtonRole.Details"/> <see cref="ButtonDef.Role"/>.</exception>
		public static ButtonWindow Create(string title, DialogGenerator<UIElement> dialogGenerator, DialogElement root, params ButtonDef[] buttons) {
			// This goes through the overload that supplies WPFUtilities.DefaultBasicSettings.
			return DialogBox.Create(new DialogBoxSettings(title, buttons), dialogGenerator, root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="basicSettings">The <see cref="BasicSettings"/> object to use.</param>
		/// <param name="title">The title of the window.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or <paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="buttons"/> does not at least include one button with the <see cref="ButtonRole.Details"/> <see cref="ButtonDef.Role"/>.</exception>
		public static ButtonWindow Create(BasicSettings basicSettings, string title, DialogElement root, params ButtonDef[] buttons) {
			return DialogBox.Create(basicSettings, new DialogBoxSettings(title, buttons), root);
		}

		/// <summary>
		/// Creates a dialog box window to display contents in a modal window.
		/// </summary>
		/// <param name="title">The title of the window.</param>
		/// <param name="root">A simple dialog corresponding to the contents of the dialog box.</param>
		/// <param name="buttons">The buttons to use.</param>
		/// <returns>A newly created <see cref="ButtonWindow"/> with final answer buttons.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="root"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="root"/> does contain have a property <see cref="DialogElement.DetailsString"/> that is not <c>null</c>, but <paramref name="buttons"/> does not at least include one button with the <see cref="ButtonRole.Details"/> <see cref="ButtonDef.Role"/>.</exception>
		public static ButtonWindow Create(string title, DialogElement root, params ButtonDef[] buttons) {
			return DialogBox.Create(new DialogBoxSettings(title, buttons), root);
		}
	}
}
