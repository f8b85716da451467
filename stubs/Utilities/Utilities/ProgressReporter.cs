// Stand-in for Mission Planner's Utilities.IProgressReporterDialogue: what a progress dialog offers to the work it runs.
using System;

namespace Utilities
{
    public delegate void DoWorkEventHandler(IProgressReporterDialog sender);

    public interface IProgressReporterDialog : IDisposable
    {
        /// <summary>The work, run on a worker thread with the dialog as sender.</summary>
        event DoWorkEventHandler DoWork;
        /// <summary>Shows a status line; callable from the worker thread.</summary>
        void UpdateStatus(string status);
        /// <summary>Shows the dialog, runs DoWork and returns when it has finished.</summary>
        void RunBackgroundOperation();
    }
}
