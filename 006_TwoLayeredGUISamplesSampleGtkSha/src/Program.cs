using Gtk;
using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.Samples.SampleGtkSharpFrontend
{
    internal sealed class Program
    {
	[STAThread]
	private static void Main (string[] args)
	{
	    Application.Init ();

	    //force the application to crash if any unhandled exceptions are thrown
	    GLib.ExceptionManager.UnhandledException += delegate (GLib.UnhandledExceptionArgs a) {
		a.ExitApplication = true;
	    };

	    //configure GTK+ settings to show icons on buttons
	    Settings set = Settings.GetForScreen (Gdk.Screen.Default);
	    using (GLib.Value val = new GLib.Value (true)) {
		// SetProperty is looked up by reflection, including non-public methods, rather than called
		// directly.
		set.GetType ().GetMethod (
		    "SetProperty", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
		    null, new Type [] { typeof (string), typeof (GLib.Value) }, null).
		Invoke (set, new object [] { "gtk-button-images", val });
	    }
	    
	    //create the window, get expected line height
	    using (MainWindow win = new MainWindow ()) {
		// The layout takes the window's Pango context and style font so the measured height
		// matches what the window will actually draw.
		using (Pango.Layout layout = new Pango.Layout (win.PangoContext)) {
		    layout.FontDescription = win.Style.FontDesc;
		    // "Gg" covers both a capital ascent and a descender, so the pixel height spans a full
		    // text line.
		    layout.SetText ("Gg");
		    int width, height;
		    layout.GetPixelSize (out width, out height);
		    TwoLayeredGUI.Gtk.GtkUtilities.DefaultBasicSettings.LineHeight = height;
		}
		
		win.ShowAll ();
		// Hiding the main window ends the Run loop below, which lets the using block dispose the
		// window.
		win.Hidden += delegate { Application.Quit (); };
		Application.Run ();
	    }
	}
    }
}
