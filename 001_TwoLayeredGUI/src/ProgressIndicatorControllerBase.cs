using System;
using System.Collections.Generic;
using System.Threading;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Runs a piece of work on a background thread and passes its progress, status message and
    /// details on to a display. The display methods are called on the thread that started the
    /// work when that thread has a synchronization context (Windows Forms), and on the worker
    /// thread otherwise; the front ends then marshal the calls themselves (Gtk#).
    /// </summary>
    public abstract class ProgressIndicatorControllerBase : IProgressIndicatorController
    {
        private readonly object lockObject = new object();
        private readonly Queue<string> details = new Queue<string>();
        private string statusMessage;
        private int progress;
        private int minimum;
        private int maximum = 100;
        private volatile bool isCanceled;
        private SynchronizationContext context;

        protected object LockObject
        {
            get { return lockObject; }
        }

        public string StatusMessage
        {
            get { return statusMessage; }
            set
            {
                statusMessage = value;
                Dispatch(UpdateStatusMessage);
            }
        }

        public int Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                Dispatch(UpdateProgress);
            }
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

        public bool IsCanceled
        {
            get { return isCanceled; }
        }

        public event EventHandler<ProgressCompleteEventArgs> WorkCompleted;

        public void AddDetail(string message)
        {
            lock (lockObject)
            {
                details.Enqueue(message);
            }
            Dispatch(UpdateDetails);
        }

        /// <summary>
        /// Whether details are queued that the display has not taken yet.
        /// </summary>
        protected bool HasMoreDetails
        {
            get
            {
                lock (lockObject)
                {
                    return details.Count > 0;
                }
            }
        }

        protected string GetNextDetail()
        {
            lock (lockObject)
            {
                return details.Dequeue();
            }
        }

        /// <summary>
        /// Whether the display can take updates now; updates while it cannot are dropped.
        /// </summary>
        protected virtual bool CanUpdate
        {
            get { return true; }
        }

        /// <summary>
        /// Calls a display method on the thread that started the work, where there is one to go to.
        /// </summary>
        protected void Dispatch(Action update)
        {
            Run(() => { if (CanUpdate) update(); });
        }

        private void Run(Action action)
        {
            SynchronizationContext target = context;
            if (target == null)
                action();
            else
                target.Post(state => action(), null);
        }

        /// <summary>
        /// Starts <see cref="DoWork"/> on a background thread. When it returns,
        /// <see cref="FinishWork"/> is called and <see cref="WorkCompleted"/> is raised, telling
        /// whether the work was canceled.
        /// </summary>
        public void StartProcess()
        {
            isCanceled = false;
            context = SynchronizationContext.Current;
            var worker = new Thread(() =>
            {
                try
                {
                    DoWork();
                }
                finally
                {
                    bool completed = !isCanceled;
                    Run(() =>
                    {
                        FinishWork(completed);
                        if (WorkCompleted != null)
                            WorkCompleted(this, new ProgressCompleteEventArgs(completed));
                    });
                }
            })
            {
                IsBackground = true,
                Name = "Progress work"
            };
            worker.Start();
        }

        /// <summary>
        /// Asks the work to stop; the work sees <see cref="IsCanceled"/> and returns.
        /// </summary>
        public void TerminateProcess()
        {
            isCanceled = true;
        }

        protected abstract void DoWork();

        protected virtual void FinishWork(bool completed)
        { }

        protected abstract void UpdateStatusMessage();

        protected abstract void UpdateProgress();

        protected abstract void UpdateDetails();
    }
}
