/*
 * Progress reporting contract: status text, detail messages, a settable Progress value alongside
 * read-only Minimum and Maximum bounds, a cancellation flag and a completion event.
 */
using System;

namespace TwoLayeredGUI
{
    public interface IProgressIndicatorController
    {
        string StatusMessage { get; set; }
        void AddDetail(string message);

        int Progress { get; set; }

        int Minimum { get; }
        int Maximum { get; }

        bool IsCanceled { get; }

        event EventHandler<ProgressCompleteEventArgs> WorkCompleted;
    }
}
