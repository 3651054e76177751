using System;
using System.Drawing;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using Font = System.Drawing.Font;

namespace TwoLayeredGUI.WinForms.Wizard {
	/// <summary>
	/// A <see cref="WizardPageGuiFactory{TSettings}"/> for <see cref="TextPage{TSettings}"/> objects.
	/// </summary>
	/// <seealso cref="WinFormsWizardUtilities.FactoryDirectory"/>
	public class TextPageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings> where TSettings: class {
		/// <summary>
		/// Panel that owns the bold title font, so the font lives exactly as long as the page GUI
		/// and is released with it.
		/// </summary>
		private class TextPagePanel : Panel {
			private Font titleFont;

			protected override void Dispose(bool disposing) {
				// Dispose of the title font.
				if(titleFont != null) {
					// The title label still references this font, but it is being disposed
					// together with the panel, so nothing draws with it afterwards.
					titleFont.Dispose();
					titleFont = null;
				}
				base.Dispose(disposing);
			}

			/// <summary>
			/// If this is not <c>null</c>, provides a custom font for the title.
			/// Otherwise, the default font for the parent is used.
			/// If this object is disposed, then the font is disposed as well.
			/// </summary>
			/// <seealso cref="Control.Font"/>
			public Font TitleFont { get { return titleFont; } set { titleFont = value; } }
		}
		/// <summary>
		/// Creates the GUI elements for a text page, and adds them to the parent control.
		/// </summary>
		/// <seealso cref="WizardPageGuiFactory{TSettings}.CreatePage"/>
		public override Control CreatePage(IWizardController<TSettings> controller, Control parent) {
			// Validate the parameters.
			if(parent == null) { throw new ArgumentNullException("parent"); }

			// Create the parent panel.
			TextPagePanel result = new TextPagePanel();
			// Docking to fill means the panel's SizeChanged fires whenever the parent resizes,
			// which drives the text wrapping below.
			result.Dock = DockStyle.Fill;
			result.Parent = parent;

			// Create the title GUI.
			Label title = new Label();
			title.Text = controller.Page.Title;
			title.Parent = result;
			title.AutoSize = true;
			// Update the title font to be bold.
			try {
				// The bold font is derived from the label's inherited font, so it keeps the
				// parent's family, size and unit and only adds bold.
				result.TitleFont = new Font(
					title.Font.FontFamily,
					title.Font.Size,
					title.Font.Style | FontStyle.Bold,
					title.Font.Unit);
				// Assigned only after construction succeeds; if the family does not support bold,
				// the ArgumentException leaves the title in the inherited font.
				title.Font = result.TitleFont;
			}
			catch(ArgumentException) {
				// Ignore.  The result is unchanged.
			}

			// Create the main text GUI.
			BasicSettings bS = WinFormsUtilities.DefaultBasicSettings;
			// Only a TextPage has body text; any other page type gets a title-only panel.
			TextPage<TSettings> page = controller.Page as TextPage<TSettings>;
			if(page != null) {
				Label text = new Label();
				text.Text = page.Text;
				text.Parent = result;
				text.AutoSize = true;
				// Spacing is rounded to whole pixels; for example a spacing of 6.5 becomes 6 under
				// Convert's banker's rounding.
				text.Top = title.Bottom + Convert.ToInt32(bS.AdjustedVControlSpacing);

				// Maximize the size of the text.
				text.SetWrappingMaximumSize(GetTextMaximumSize(result, text));
				// Without recomputing on resize, an auto-sized label would keep the old limit and
				// stop wrapping or overflow the new area.
				result.SizeChanged += delegate {
					text.SetWrappingMaximumSize(GetTextMaximumSize(result, text));
				};
			}

			return result;
		}

        /// <summary>
        /// Limits the label to the parent's width and the height left below the label's top, so an
        /// auto-sized label wraps instead of growing past the page. For example, a 400x300 parent
        /// with the label at top 40 gives 400x260.
        /// </summary>
        private static Size GetTextMaximumSize(Control parent, Label textLabel) {
            // Validate the parameters.
            if(parent == null) { throw new ArgumentNullException("parent"); }
            if(textLabel == null) { throw new ArgumentNullException("textLabel"); }
            return new Size(parent.Width, parent.Height - textLabel.Top);
        }
    }
}
