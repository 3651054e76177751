using System;
using System.Drawing;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.WinForms.Graphics;

namespace TwoLayeredGUI.WinForms.Wizard
{
	/// <summary>
	/// Background painter that paints with a solid colour based on page kind.
	/// </summary>
	public class PageKindSolidBackgroundPainter : BackgroundPainter<IWizardPage>
	{
		private readonly Func<WizardPageKind, Color> colorFunc;

		/// <summary>
		/// Initializes a new instance of the <see cref="PageKindSolidBackgroundPainter"/> class.
		/// </summary>
		/// <param name="colorFunc">
		/// A <see cref="Func{T, TResult}"/> method for mapping a <see cref="WizardPageKind"/>
		/// value to a corresponding <see cref="Color"/> value.
		/// </param>
		/// <param name="orientation">
		/// Tells how to orient the background.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="colorFunc"/> is <c>null</c>.
		/// </exception>
		public PageKindSolidBackgroundPainter(Func<WizardPageKind, Color> colorFunc, Orientation orientation)
			: base(orientation)
		{
			if (colorFunc == null)
				throw new ArgumentNullException("colorFunc");

			this.colorFunc = colorFunc;
		}

		/// <summary>
		/// Paints a rectangle as background.
		/// </summary>
		/// <param name="graphics">
		/// The <see cref="System.Drawing.Graphics"/> instance to paint on.
		/// </param>
		/// <param name="rect">
		/// The <see cref="Rectangle"/> area to paint on.
		/// </param>
		/// <param name="element">
		/// The <see cref="IWizardPage"/> to use for selecting canvas configuration.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="graphics"/> or <paramref name="element"/> is <c>null</c>.
		/// </exception>
		public override void FillRectangle(System.Drawing.Graphics graphics, Rectangle rect, IWizardPage element)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");
			if (element == null)
				throw new ArgumentNullException("element");

			// The colour is looked up for each paint call, and the brush is disposed right after
			// filling.
			using (var brush = new SolidBrush(colorFunc(element.Kind)))
				graphics.FillRectangle(brush, rect);
		}
	}
}
