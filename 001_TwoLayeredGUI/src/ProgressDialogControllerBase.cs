using System;

namespace TwoLayeredGUI
{
    /// <summary>
    /// The toolkit-free part of a progress dialog box: it shows the window, starts the work once
    /// the window is shown (the front end calls <see cref="ProgressIndicatorControllerBase.StartProcess"/>),
    /// decides whether the window may close and reports the closing.
    /// </summary>
    public abstract class ProgressDialogControllerBase : ProgressIndicatorControllerBase, IProgressDialogController
    {
        private Action work;
        private volatile bool windowOpen;
        private volatile bool workFinished;
        private volatile bool closeRequested;
        private bool modal;

        public event EventHandler<ProgressCompleteEventArgs> ProgressDialogClosed;

        public void ShowDialog<T>(Action<IProgressDialogController, T> doWork, T info)
        {
            SetWork(doWork, info);
            OpenWindow(true);
        }

        public void Show<T>(Action<IProgressDialogController, T> doWork, T info)
        {
            SetWork(doWork, info);
            OpenWindow(false);
        }

        /// <summary>
        /// Shows the window without work of its own; the caller reports progress through this
        /// controller and closes it with <see cref="Close"/>.
        /// </summary>
        public void Show()
        {
            work = null;
            OpenWindow(false);
        }

        public void Close()
        {
            closeRequested = true;
            Dispatch(CloseWindow);
        }

        private void SetWork<T>(Action<IProgressDialogController, T> doWork, T info)
        {
            if (doWork == null)
                throw new ArgumentNullException("doWork");
            work = () => doWork(this, info);
        }

        private void OpenWindow(bool modally)
        {
            if (windowOpen)
                throw new InvalidOperationException("The progress dialog box is already shown.");
            modal = modally;
            workFinished = false;
            closeRequested = false;
            windowOpen = true;
            ShowWindow(modally);
            if (modally)
            {
                WindowClosed();
                FinalizeWindow();
            }
        }

        protected override bool CanUpdate
        {
            get { return windowOpen; }
        }

        protected override void DoWork()
        {
            if (work != null)
                work();
        }

        protected override void FinishWork(bool completed)
        {
            workFinished = true;
        }

        /// <summary>
        /// Tells whether the window may close now: always once the work has finished or
        /// <see cref="Close"/> was called; while the work runs only if the dialog box has a
        /// closing button, and then the work is canceled.
        /// </summary>
        protected bool TryCloseWindow(bool hasCloseButton)
        {
            if (closeRequested || workFinished)
                return true;
            if (hasCloseButton)
            {
                TerminateProcess();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The front end calls this once its window has closed.
        /// </summary>
        protected void WindowClosed()
        {
            if (!windowOpen)
                return;
            windowOpen = false;
            if (!modal)
                FinalizeWindow();
            if (ProgressDialogClosed != null)
                ProgressDialogClosed(this, new ProgressCompleteEventArgs(!IsCanceled));
        }

        protected abstract void ShowWindow(bool modally);

        protected abstract void CloseWindow();

        protected abstract void FinalizeWindow();
    }
}
