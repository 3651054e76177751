using Gtk;
using TwoLayeredGUI;
using TwoLayeredGUI.Gtk;

namespace TwoLayeredGUI.Gtk
{
	/// <summary>
	/// A complete implementation of IGUIProvider for Gtk#.
	/// </summary>
	public class GUIProvider : IGUIProvider
	{
		/// <summary>
		/// Each provider is made once and is shared by the public property and the explicit
		/// interface property, so both return the same instance.
		/// </summary>
		private readonly MessageBoxProvider messageBox = new MessageBoxProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public MessageBoxProvider MessageBox {
			get {
				return messageBox;
			}
		}
		IMessageBoxProvider IGUIProvider.MessageBox {
			get {return messageBox;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsMessageBox {
			get {return true;}
		}
		private readonly InputBoxProvider inputBox = new InputBoxProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public InputBoxProvider InputBox {
			get {
				return inputBox;
			}
		}
		TwoLayeredGUI.ValueInput.IInputBoxProvider IGUIProvider.InputBox {
			get {return inputBox;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsInputBox {
			get {return true;}
		}
		private readonly ProgressDialogProvider progressDialog = new ProgressDialogProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public ProgressDialogProvider ProgressDialog {
			get {
				return progressDialog;
			}
		}
		IProgressDialogProvider IGUIProvider.ProgressDialog {
			get {return progressDialog;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsProgressDialog {
			get {return true;}
		}
		private readonly TwoLayeredGUI.Gtk.FileSystem.FileDialogProvider fileDialog = new TwoLayeredGUI.Gtk.FileSystem.FileDialogProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public TwoLayeredGUI.Gtk.FileSystem.FileDialogProvider FileDialog {
			get {
				return fileDialog;
			}
		}
		TwoLayeredGUI.FileSystem.IFileDialogProvider IGUIProvider.FileDialog {
			get {return fileDialog;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsFileDialog {
			get {return true;}
		}
		private readonly TwoLayeredGUI.Gtk.FileSystem.DirectoryDialogProvider directoryDialog = new TwoLayeredGUI.Gtk.FileSystem.DirectoryDialogProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public TwoLayeredGUI.Gtk.FileSystem.DirectoryDialogProvider DirectoryDialog {
			get {
				return directoryDialog;
			}
		}
		TwoLayeredGUI.FileSystem.IDirectoryDialogProvider IGUIProvider.DirectoryDialog {
			get {return directoryDialog;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsDirectoryDialog {
			get {return true;}
		}
		private readonly TwoLayeredGUI.Gtk.Wizard.WizardDialogProvider wizardDialog = new TwoLayeredGUI.Gtk.Wizard.WizardDialogProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public TwoLayeredGUI.Gtk.Wizard.WizardDialogProvider WizardDialog {
			get {
				return wizardDialog;
			}
		}
		TwoLayeredGUI.Wizard.IWizardDialogProvider IGUIProvider.WizardDialog {
			get {return wizardDialog;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsWizardDialog {
			get {return true;}
		}
		private readonly DialogBoxProvider dialogBox = new DialogBoxProvider();
		/// <summary>
		/// Always a valid instance.
		/// </summary>
		public DialogBoxProvider DialogBox {
			get {
				return dialogBox;
			}
		}
		IDialogBoxProvider IGUIProvider.DialogBox {
			get {return dialogBox;}
		}
		/// <summary>
		/// Always true.
		/// </summary>
		public bool SupportsDialogBox {
			get {return true;}
		}
	}
}
