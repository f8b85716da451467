/*
 * Shows the vehicle's message list, last entry first, in a read-only text box inside a dockable
 * tool window. RunThread starts a background loop that, while the window has a parent, marshals
 * onto the UI thread with Invoke every 50 ms and rebuilds the text only when the list's count
 * changes; without a parent it sleeps a second per pass. SuspendThread and RecoverThread pause and
 * resume these refreshes, except that a newest message containing "TELEMETRY LOST" still gets
 * through, and StopThread ends the loop.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace torsaFen.Forms.Docking
{
    internal partial class DockMessages : DarkUI.Docking.DarkToolWindow
    {
        public bool IsOnDock {
            get {
                if (this.Parent != null)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Count of messages at the last rebuild. After a clear the list count drops to zero, which
        /// differs from this, so the box is rebuilt empty.
        /// </summary>
        int messagecount = 0;

        System.Threading.Thread UI_UpdateThread;
        bool UI_UpdateThreadRun;
        bool UI_UpdateThreadSuspended;
        public void RunThread()
        {
            // Repeated calls while running return early, so only one polling thread is started.
            if (UI_UpdateThreadRun == true)
                return;
            UI_UpdateThread = new System.Threading.Thread(mainloop) { IsBackground = true, Priority = System.Threading.ThreadPriority.Normal, Name = "MessagesTab Thread" };
            UI_UpdateThreadRun = true;
            UI_UpdateThread.Start();
        }
        public void StopThread()
        {
            UI_UpdateThreadRun = false;
        }
        public void SuspendThread()
        {
            if (UI_UpdateThreadSuspended == false)
                UI_UpdateThreadSuspended = true;
        }
        public void RecoverThread()
        {
            if (UI_UpdateThreadSuspended == true)
                UI_UpdateThreadSuspended = false;
        }
        void mainloop()
        {
            // The identity check lets an older thread exit when StopThread and RunThread were
            // called before it noticed, since RunThread replaces UI_UpdateThread.
            while (UI_UpdateThreadRun && UI_UpdateThread == System.Threading.Thread.CurrentThread)
            {
                if (IsOnDock == false)
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }

                // Invoke blocks until the UI thread has run the delegate, so the 50 ms sleep
                // counts from the end of each refresh.
                this.Invoke(new MethodInvoker(delegate
                {
                    if (UI_UpdateThreadSuspended == false && IsOnDock)
                    {
                        int messageslength = MainView.MavInterface.MAV.cs.messages.Count;
                        if (messagecount != messageslength)
                        {
                            try
                            {
                                System.Text.StringBuilder message = new System.Text.StringBuilder();
                                MainView.MavInterface.MAV.cs.messages.ForEach(delegate (string x)
                                {
                                    // Inserting at index 0 reverses the order: the list [a, b, c]
                                    // becomes "c\r\nb\r\na\r\n".
                                    message.Insert(0, x + "\r\n");
                                });
                                MessagesBox.Text = message.ToString();
                                messagecount = messageslength;
                            }
                            catch (Exception ex)
                            {
                                MainView.log.Error("DockMessages: mainloop thread failed.", ex);
                            }
                        }
                    }
                    else if(IsOnDock)
                    {
                        int messageslength = MainView.MavInterface.MAV.cs.messages.Count;
                        if (messageslength > 0)
                        {
                            // While suspended, only a newest message containing "TELEMETRY LOST"
                            // forces a rebuild.
                            if (MainView.MavInterface.MAV.cs.messages[messageslength - 1].Contains("TELEMETRY LOST"))
                            {
                                if (messagecount != messageslength)
                                {
                                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                                    MainView.MavInterface.MAV.cs.messages.ForEach(delegate (string x)
                                    {
                                        message.Insert(0, x + "\r\n");
                                    });
                                    MessagesBox.Text = message.ToString();
                                    messagecount = messageslength;
                                }
                            }
                        }
                    }
                }));
                System.Threading.Thread.Sleep(50);
            }
        }
        public DockMessages()
        {
            InitializeComponent();
        }

        private void clearMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The shared list is cleared first, so the polling loop sees a count of zero
                // rather than refilling the box.
                MainView.MavInterface.MAV.cs.messages.Clear();
                MessagesBox.Clear();
            }
            catch (Exception ex)
            {
                MainView.log.Error("DockMessages: clear messages failed.", ex);
            }
        }
    }
}
