using System;

using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.Wizard;


namespace TwoLayeredGUI
{
    /// <summary>
    /// Wrapper class for the GUI provider.
    /// <para>
    /// This class is useful if you want to extend a GUI provider. Set it as an inner GUI provider and
    /// implement some logic to override some methods while calling the respective base methods for all others.
    /// </para>
    /// </summary>
    public class GUIProviderWrapper : IGUIProvider
    {
        /// <summary>
        /// Every member reads through this field on each call, so a change in the wrapped provider
        /// shows up straight away.
        /// </summary>
        private readonly IGUIProvider inner;

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIProviderWrapper"/> class.
        /// </summary>
        /// <param name="inner">The inner GUI provider to wrap around.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="inner"/> is null.</exception>
        public GUIProviderWrapper(IGUIProvider inner)
        {
            // Checking null here means no member below ever has to test the wrapped provider.
            if (inner == null) throw new ArgumentNullException("inner");
            this.inner = inner;
        }

        #region IGUIProvider Members

        /// <summary>
        /// Gets object that provides a MessageBox.
        /// </summary>
        public virtual IMessageBoxProvider MessageBox {
            // All members are virtual, so a subclass can override a single dialog kind and forward
            // the rest.
            get { return inner.MessageBox; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a MessageBox.
        /// </summary>
        /// <value><c>true</c> if it supports a MessageBox; otherwise, <c>false</c>.</value>
        public virtual bool SupportsMessageBox {
            // Each Supports flag comes from the wrapped provider. A subclass that overrides a
            // provider property should keep its flag consistent with it.
            get { return inner.SupportsMessageBox; }
        }

        /// <summary>
        /// Gets object that provides an InputBox.
        /// </summary>
        public virtual IInputBoxProvider InputBox {
            get { return inner.InputBox; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports an InputBox.
        /// </summary>
        /// <value><c>true</c> if it supports an InputBox; otherwise, <c>false</c>.</value>
        public virtual bool SupportsInputBox {
            get { return inner.SupportsInputBox; }
        }

        /// <summary>
        /// Gets object that provides a ProgressDialog.
        /// </summary>
        public virtual IProgressDialogProvider ProgressDialog {
            get { return inner.ProgressDialog; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a ProgressDialog.
        /// </summary>
        /// <value><c>true</c> if it supports a ProgressDialog; otherwise, <c>false</c>.</value>
        public virtual bool SupportsProgressDialog {
            get { return inner.SupportsProgressDialog; }
        }

        /// <summary>
        /// Gets object that provides a FileDialog.
        /// </summary>
        public virtual IFileDialogProvider FileDialog {
            get { return inner.FileDialog; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a FileDialog.
        /// </summary>
        /// <value><c>true</c> if it supports a FileDialog; otherwise, <c>false</c>.</value>
        public virtual bool SupportsFileDialog {
            get { return inner.SupportsFileDialog; }
        }

        /// <summary>
        /// Gets object that provides a DirectoryDialog.
        /// </summary>
        public virtual IDirectoryDialogProvider DirectoryDialog {
            get { return inner.DirectoryDialog; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a DirectoryDialog.
        /// </summary>
        /// <value><c>true</c> if it supports a DirectoryDialog; otherwise, <c>false</c>.</value>
        public virtual bool SupportsDirectoryDialog {
            get { return inner.SupportsDirectoryDialog; }
        }

        /// <summary>
        /// Gets object that provides a WizardDialog.
        /// </summary>
        public virtual IWizardDialogProvider WizardDialog {
            get { return inner.WizardDialog; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a WizardDialog.
        /// </summary>
        /// <value><c>true</c> if it supports a WizardDialog; otherwise, <c>false</c>.</value>
        public virtual bool SupportsWizardDialog {
            get { return inner.SupportsWizardDialog; }
        }

        /// <summary>
        /// Gets object that provides a DialogBox.
        /// </summary>
        public virtual IDialogBoxProvider DialogBox {
            get { return inner.DialogBox; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance supports a DialogBox.
        /// </summary>
        /// <value><c>true</c> if it supports a DialogBox; otherwise, <c>false</c>.</value>
        public virtual bool SupportsDialogBox {
            get { return inner.SupportsDialogBox; }
        }
        #endregion
    }
}
