/*
 * Code-behind for a WPF user control whose constructor only loads the content declared in its
 * XAML.
 */
using System.Windows.Controls;
using TwoLayeredGUI.Samples.SampleWPFFrontend.Properties;

namespace TwoLayeredGUI.Samples.SampleWPFFrontend
{
    /// <summary>
    /// Interaction logic for WizardDemoSideBar.xaml
    /// </summary>
    public partial class WizardDemoSideBar : UserControl
    {
        public WizardDemoSideBar()
        {
            // Loads the XAML-defined children; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
