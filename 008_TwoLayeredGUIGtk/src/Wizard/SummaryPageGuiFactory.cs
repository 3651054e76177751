namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;

	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// GUI factory for summary pages.
	/// </summary>
	/// <typeparam name="TSettings">The settings class. This should be a class that holds the results of the sequence of
	/// wizard pages.</typeparam>
	[System.CLSCompliant (false)]
	public class SummaryPageGuiFactory<TSettings>: WizardPageGuiFactory<TSettings> where TSettings: class
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SummaryPageGuiFactory{TSettings}"/> class.
		/// </summary>
		public SummaryPageGuiFactory() :base()
		{
		}

		/// <summary>
		/// Creates the GUI object that corresponds to the page.
		/// </summary>
		/// <param name="controller">The wizard controller that abstracts the process across all of the pages.</param>
		/// <param name="parent">The parent widget object.</param>
		/// <returns>The GUI object, cast as an object. This cannot be <c>null</c>.</returns>
		/// <exception cref="ArgumentNullException">Thrown when one of the required arguments is <c>null</c>.</exception>
		/// <exception cref="InvalidCastException">Thrown when the <see cref="IWizardController{TSettings}.Page"/>
		/// property of <paramref name="controller"/> does not correspond to a page of the expected type.</exception>
		public override global::Gtk.Widget CreatePage(IWizardController<TSettings> controller, global::Gtk.Widget parent)
		{
			if (parent == null)
				{ throw new ArgumentNullException("parent"); }
			SummaryPage<TSettings> page = GetPage<SummaryPage<TSettings>>(controller);

			// This control uses a scrolled window and a text view control to produce the wizard summary.
			var swDetails = new global::Gtk.ScrolledWindow()
			{
				HscrollbarPolicy = global::Gtk.PolicyType.Always,
				VscrollbarPolicy = global::Gtk.PolicyType.Always,
				ShadowType = global::Gtk.ShadowType.In
			};

			// The text in the control is retrieved from the page.
			var tvDetails = new global::Gtk.TextView() {Editable = false};
			// The summary is loaded once, when the page is created, and is not refreshed while the
			// page is displayed.
			tvDetails.Buffer.Text = page.LoadSummary(controller);

			swDetails.Add(tvDetails);
			// The scrolled window itself is the page widget, and no handlers are attached, so the
			// base class's FinalizePage is enough to clean it up.
			return swDetails;
		}
	}
}
