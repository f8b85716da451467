using System;
using System.ComponentModel;

namespace InspireClientPlugin
{
    /// <summary>
    /// Runs the DoWork handler given to the constructor on a BackgroundWorker. WorkerRunning is set
    /// by the start and stop notifications, not read back from the worker.
    /// </summary>
    class InspireWorker
    {
        private BackgroundWorker _inspireBackgroundWorker;

        /// <summary>
        /// Notify on background worker start.
        /// </summary>
        public event EventHandler WorkerStarted;

        /// <summary>
        /// Notify on background worker stop.
        /// </summary>
        public event EventHandler WorkerStoped;

        /// <summary>
        /// Notify on background worker started.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void onWorkerStarted(EventArgs e)
        {
            WorkerRunning = true;
            if (WorkerStarted != null)
            {
                WorkerStarted(this, e);
            }
        }

        /// <summary>
        /// Notify on background worker stoped.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void onWorkerStoped(EventArgs e)
        {
            WorkerRunning = false;
            if (WorkerStoped != null)
            {
                WorkerStoped(this, e);
            }
        }

        public bool WorkerRunning { get; set; }

        public InspireWorker(DoWorkEventHandler doWork)
        {
            _inspireBackgroundWorker = new BackgroundWorker();
            _inspireBackgroundWorker.WorkerReportsProgress = false;
            _inspireBackgroundWorker.WorkerSupportsCancellation = true;

            // Add event handling thats been passed as an argument!
            _inspireBackgroundWorker.DoWork += doWork;
            // RunWorkerCompleted fires after doWork returns, is cancelled or throws, so
            // WorkerStoped is raised and WorkerRunning cleared in every case.
            _inspireBackgroundWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) => { onWorkerStoped(EventArgs.Empty); };
        }

        /// <summary>
        /// Start background worker if it hasn't started.
        /// </summary>
        public void StartWorker()
        {
            // RunWorkerAsync throws InvalidOperationException while busy, so a second start during
            // a run is ignored.
            if (!_inspireBackgroundWorker.IsBusy)
            {
                _inspireBackgroundWorker.RunWorkerAsync();
                // doWork may already be running on a pool thread by the time WorkerRunning becomes
                // true.
                onWorkerStarted(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stop background worker if it's ever need cancellation.
        /// </summary>
        public void StopWorker()
        {
            // CancelAsync only sets CancellationPending. doWork must check it and return before
            // WorkerStoped fires.
            if (_inspireBackgroundWorker.WorkerSupportsCancellation)
            {
                _inspireBackgroundWorker.CancelAsync();
            }
        }
    }
}
