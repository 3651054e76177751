using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TwoLayeredGUI.Samples.SampleWPFFrontend.Properties
{
    /// <summary>
    /// The sample's resources.
    /// </summary>
    internal static class Resources
    {
        private static readonly ImageSource wizardLogo = new BitmapImage(new Uri("pack://application:,,,/Resources/TLGWizardLogo.png"));

        /// <summary>
        /// The logo that the wizards' side bar shows.
        /// </summary>
        public static ImageSource WizardLogo
        {
            get { return wizardLogo; }
        }
    }
}
