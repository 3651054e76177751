namespace TwoLayeredGUI.Gtk.Wizard
{
	using System;

	using Pango;

	using TwoLayeredGUI.Wizard;

	/// <summary>
	/// GUI factory for text pages.
	/// </summary>
	/// <typeparam name="TSettings">The settings class. This should be a class that holds the results of the sequence of
	/// wizard pages.</typeparam>
	[System.CLSCompliant (false)]
	public class TextPageGuiFactory<TSettings>: WizardPageGuiFactory<TSettings> where TSettings: class
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TextPageGuiFactory{TSettings}"/> class.
		/// </summary>
		public TextPageGuiFactory() :base()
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

			// This is the container for the page contents. The second argument is a magic number to make the user
			// interface look OK.
			var result = new global::Gtk.VBox(false,
			                                  Convert.ToInt32(2 * GtkUtilities.DefaultBasicSettings.AdjustedVControlSpacing));

			// The title is placed in a label that is bold.
			var lTitle = new global::Gtk.Label() {UseUnderline = false, Wrap = true, Text = controller.Page.Title};
			// The font description is disposed as soon as it has been applied to the label.
			using (var pnb = new FontDescription() {Weight = Weight.Bold})
			{
				lTitle.ModifyFont(pnb);
			}
			result.PackStart(lTitle, false, false, 0);
			lTitle.Xalign = 0.0F;
			lTitle.Yalign = 0.5F;

			// A page of a different type is not an error here: only the title is shown, unlike the
			// other factories, which throw.
			var page = controller.Page as TextPage<TSettings>;
			if (page != null)
			{
				// WrappingLabel is used so that long page text wraps at word boundaries and does
				// not widen the dialog.
				var lMessage = new WrappingLabel()
				{
					UseUnderline = false,
					Wrap = true,
					WrappableText = page.Text,
					LineWrap = true,
					LineWrapMode = WrapMode.Word
				};
				result.PackStart(lMessage, false, false, 0);
				lMessage.Xalign = 0.0F;
				lMessage.Yalign = 0.0F;
			}

			return result;
		}
	}
}
