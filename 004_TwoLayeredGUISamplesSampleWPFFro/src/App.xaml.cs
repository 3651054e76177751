using System.Windows;

namespace TwoLayeredGUI.Samples.SampleWPFFrontend
{
		/// <summary>
		/// Interaction logic for App.xaml
		/// </summary>
		public partial class App : Application
		{
		}
}
