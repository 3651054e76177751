/*
 * Controls a progress dialog; ShowDialog and Show take a work delegate that receives this
 * controller and caller-supplied info, and Close ends the dialog.
 */
using System;

namespace TwoLayeredGUI
{
    public interface IProgressDialogController : IProgressIndicatorController
    {
        void Close();
        event EventHandler<ProgressCompleteEventArgs> ProgressDialogClosed;

        void ShowDialog<T>(Action<IProgressDialogController, T> doWork, T info);
        void Show<T>(Action<IProgressDialogController, T> doWork, T info);
        void Show();
    }
}
