/*
 * A Gtk window for button dialogs: Run shows it modally and blocks in a nested main loop until the
 * window is hidden, then returns the ButtonDef that closed it. Setting ClosingButton triggers the
 * close, either directly or through Escape and CancelButton. Return clicks the button matched to
 * DefaultButton. Descendant widgets implementing IDetailsButton or IDefinedButton are walked to
 * sync the details state and validity-driven sensitivity, and disposables registered here are
 * disposed with the window.
 */
using System;
using System.Collections.Generic;
using Gtk;

namespace TwoLayeredGUI.Gtk
{
	[CLSCompliant (false)]
	public class ButtonWindow : Window
	{
		ButtonDef closingButton;
		/// <summary>
		/// True only while Run's main loop is active, so OnHidden quits that loop once and a window
		/// shown without Run never calls Quit.
		/// </summary>
		bool ownsLoop = false;
		bool detailsVisible;

		public ButtonWindow () : base ("")
		{
		}
		
		public ButtonWindow (IntPtr raw) : base (raw)
		{
		}

		public ButtonDef ClosingButton
		{
			get
			{
				return closingButton;
			}
			set
			{
				// Only a change to a non-null button closes the window; reassigning the same value
				// or clearing it does nothing more.
				if (closingButton != value)
				{
					closingButton = value;
					if (value != null)
						GtkUtilities.Close (this);
				}
			}
		}
		
		public ButtonDef Run ()
		{
			Modal = true;
			ShowAll ();
			
			ownsLoop = true;
			Application.Run ();
			
			// Falls back to ButtonDef.CloseButton when the window was hidden without a closing
			// button being set.
			return closingButton ?? ButtonDef.CloseButton;
		}
		
		protected override void OnHidden ()
		{
			if (ownsLoop)
			{
				Application.Quit ();
				// Reset so a later hide does not call Quit again after the loop has ended.
				ownsLoop = false;
			}
			base.OnHidden ();
		}
		
		public bool DetailsVisible
		{
			get
			{
				return detailsVisible;
			}
			set
			{
				// Events fire only on real changes, and before the buttons are updated.
				if (detailsVisible != value)
				{
					detailsVisible = value;
					
					if (detailsVisible)
						ShowDetails ();
					else
						HideDetails ();
				}
			}
		}
		
		void ShowDetails ()
		{
			if (DetailsShown != null)
				DetailsShown (this, new EventArgs ());
			UpdateDetailsState (true);
		}
		
		void HideDetails ()
		{
			if (DetailsHidden != null)
				DetailsHidden (this, new EventArgs ());
			UpdateDetailsState (false);
		}
		
		void UpdateDetailsState (bool detailsShown)
		{
			foreach (Widget w in GtkUtilities.AllTypedChildren (this, true))
			{
				var button = w as IDetailsButton;
				if (button != null)
					button.UpdateDetailsState (detailsShown);
			}
			
			// Asks Gtk to recompute the size so the window can grow or shrink with the details.
			QueueResize ();
		}
		
		public void UpdateValidationResult (bool isValid)
		{
			foreach (Widget w in GtkUtilities.AllTypedChildren (this, true))
			{
				var dButt = w as IDefinedButton;
				// Buttons whose settings do not require valid input keep their current
				// sensitivity.
				if (dButt != null && dButt.Settings.RequiresValidInput)
					w.Sensitive = isValid;
			}
		}

		public event EventHandler DetailsShown;
		public event EventHandler DetailsHidden;
		
		readonly List<IDisposable> unmanagedObjects = new List<IDisposable> ();
		
		public void RegisterUnmanaged (IEnumerable<IDisposable> objects)
		{
			if (objects == null)
				throw new ArgumentNullException ("objects");
			foreach (var obj in objects)
			{
				// A null element throws after earlier elements were added, so those stay
				// registered.
				if (obj == null)
					throw new ArgumentNullException ("objects contained null.", innerException: null);
				unmanagedObjects.Add (obj);
			}
		}
		
		public void RegisterUnmanaged (IDisposable firstObject, params IDisposable[] objects)
		{
			if (firstObject == null)
				throw new ArgumentNullException ("firstObject");
			if (objects == null)
				throw new ArgumentNullException ("objects");
			unmanagedObjects.Add (firstObject);
			foreach (var obj in objects)
			{
				if (obj == null)
					throw new ArgumentNullException ("objects contained null.", innerException: null);
				unmanagedObjects.Add (obj);
			}
		}
		
		public override void Dispose ()
		{
			foreach (var obj in unmanagedObjects)
				obj.Dispose ();
			base.Dispose ();
			GC.SuppressFinalize (this);
		}
		
		protected override bool OnKeyReleaseEvent (Gdk.EventKey evnt)
		{
			bool result = base.OnKeyReleaseEvent (evnt);
			// If the base handler reports the key as handled, Return and Escape are not acted on.
			if (result)
				return result;
			
			switch (evnt.Key)
			{
			case Gdk.Key.Return:
				ExecuteDefaultAction ();
				return true;
			case Gdk.Key.Escape:
				ExecuteCancelAction ();
				return true;
			default:
				return false;
			}
		}
		
		ButtonDef defaultButton;
		ButtonDef cancelButton;
		
		public ButtonDef DefaultButton
		{
			get { return defaultButton; }
			set { defaultButton = value; }
		}
		
		public ButtonDef CancelButton
		{
			get { return cancelButton; }
			set { cancelButton = value; }
		}
		
		void ExecuteDefaultAction ()
		{
			// Return does just what clicking the default button would do, so an insensitive
			// default button ignores it.
			foreach (Widget w in GtkUtilities.AllTypedChildren (this, true))
			{
				var dButt = w as IDefinedButton;
				if (dButt != null && dButt.Settings == defaultButton)
				{
					if (w.Sensitive)
						((Button)w).Click ();
					// Stops at the first button matching DefaultButton; with no match nothing
					// happens.
					return;
				}
			}
		}
		
		void ExecuteCancelAction ()
		{
			// Escape closes the window through the ClosingButton setter only when a cancel button
			// is set.
			if (cancelButton != null)
				ClosingButton = cancelButton;
		}
	}
}
