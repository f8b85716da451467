namespace torsaFen.Forms.Dialogs
{
    using DarkUI.Controls;
    using DarkUI.Forms;
    using System;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Windows.Forms;
    using Utilities;

    // Modal progress window: runs the DoWork handlers on a worker thread, shows their status text,
    // and returns from RunBackgroundOperation when they finish (rethrowing what they threw).
    public class ProgressReporterDialog : DarkForm, IProgressReporterDialog
    {
        private readonly DarkLabel statusLabel = new DarkLabel { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 16, Style = ProgressBarStyle.Marquee };
        private Exception workError;

        public event DoWorkEventHandler DoWork;

        public ProgressReporterDialog()
        {
            ClientSize = new System.Drawing.Size(360, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            Padding = new Padding(10);
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            Shown += (sender, e) => new Thread(() =>
            {
                try { DoWork?.Invoke(this); }
                catch (Exception ex) { workError = ex; }
                BeginInvoke((MethodInvoker)Close);
            }) { IsBackground = true, Name = "Progress Reporter Thread" }.Start();
        }

        public void UpdateStatus(string status)
        {
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)(() => statusLabel.Text = status));
            else
                statusLabel.Text = status;
        }

        public void RunBackgroundOperation()
        {
            ShowDialog();
            if (workError != null)
                ExceptionDispatchInfo.Capture(workError).Throw();
        }
    }
}
