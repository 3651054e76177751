using System;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A wizard page that runs a piece of work when it is shown and displays its progress. Leaving
    /// the page while the work runs cancels the work first.
    /// </summary>
    [Serializable]
    public class ProgressPage<TSettings> : WizardPage<TSettings>
        where TSettings : class
    {
        private readonly Action<IProgressIndicatorController, TSettings> doWorkAction;
        private int minimum;
        private int maximum = 100;
        private bool showProgressLabel = true;
        private bool showDetails;
        private Func<int, int, int, string> progressFormattingFunc = ProgressDialogSettings.FormatPercentage;

        public ProgressPage(string title, string description, Action<IProgressIndicatorController, TSettings> doWorkAction)
            : base(title, description)
        {
            if (doWorkAction == null)
                throw new ArgumentNullException("doWorkAction");
            this.doWorkAction = doWorkAction;
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        public bool ShowProgressLabel
        {
            get { return showProgressLabel; }
            set { showProgressLabel = value; }
        }

        public bool ShowDetails
        {
            get { return showDetails; }
            set { showDetails = value; }
        }

        /// <summary>
        /// Turns minimum, maximum and progress into the text of the progress label.
        /// </summary>
        public Func<int, int, int, string> ProgressFormattingFunc
        {
            get { return progressFormattingFunc; }
            set { progressFormattingFunc = value; }
        }

        /// <summary>
        /// Runs the work; this is called on a background thread.
        /// </summary>
        public virtual void DoWork(IProgressIndicatorController controller, TSettings settings)
        {
            doWorkAction(controller, settings);
        }

        /// <summary>
        /// Called on the GUI thread once the work has returned, telling whether it was canceled.
        /// </summary>
        public virtual void CompleteWork(IWizardController<TSettings> controller, bool canceled)
        { }
    }
}
