using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DarkUI.Docking;
using torsaFen.Forms.Dialogs;

namespace torsaFen.Tests
{
    static class MainWindow
    {
        // Runs the program as Program.Main does and hands its main window to check once it is up; then closes it.
        // Message boxes are answered with Ok (else their first button).
        internal static void Run(Action<MainView> check)
        {
            // a main window run earlier in this process left its (closed) docks on the theme event
            typeof(MainView).GetField("ColorModeSwitched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Exception failure = null;
            int ticks = 0;
            // The timer's ticks run on the message loop Application.Run starts below. At 500 ms a
            // tick, 120 ticks give the window about 60 s to appear.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                MainView main = Application.OpenForms.OfType<MainView>().FirstOrDefault(f => f.Visible);
                if (main == null)
                {
                    if (++ticks > 120) { timer.Stop(); failure = new TimeoutException("no main window"); Application.Exit(); }
                    return;
                }
                // The timer is stopped before check runs, since check pumps messages (WaitFor
                // calls DoEvents) and a further tick would start a second check.
                timer.Stop();
                // check runs inside Answer, so any message box it shows is answered Ok instead of
                // blocking.
                MessageBoxes.Answer(() =>
                {
                    // A failure is kept, not thrown, so the window still disconnects and closes
                    // and the loop can end; it is rethrown at the end.
                    try { check(main); }
                    catch (Exception ex) { failure = ex; }
                    if (MainView.MavInterface.BaseStream.IsOpen)   // the docks' threads stop before the window goes
                    {
                        // While connected the button reads Disconnect, so this click disconnects.
                        main.TopMenuToolStrip.Items["BTN_Connect"].PerformClick();
                        Pause(2);
                    }
                });
                main.Close();
            };
            timer.Start();
            // This call blocks until its loop ends. All of check runs inside it, on this thread.
            Application.Run(new SplashScreenEx());
            // Rethrown outside the loop, so the test fails with check's own exception.
            if (failure != null)
                throw failure;
        }

        /// <summary>Lets the window work (timers, invokes) until done is true; fails after the given seconds.</summary>
        internal static void WaitFor(Func<bool> done, int seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // When done is true at once, the call returns without pumping messages.
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException(what);
                // DoEvents runs pending timers and Invoke calls; the 20 ms sleep keeps the loop
                // from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Lets the window work for the given seconds.</summary>
        internal static void Pause(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The limit is set 5 s past the pause, so it never runs out first. (int) truncates, so
            // a 1.5 s pause gets a 6 s limit.
            WaitFor(() => DateTime.Now > end, (int)seconds + 5, "");
        }

        /// <summary>Connects the main window to the stand-in as a user does, through a saved UDP connection.</summary>
        internal static void Connect(MainView main, VehicleSimRunner sim)
        {
            string uav = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "test-sim.uav");
            // The combo box below is expected to offer this saved connection by its name element.
            File.WriteAllText(uav, "<uav><name>test-sim</name><address>127.0.0.1</address><port>" + sim.Port + "</port><systemid>1</systemid></uav>");
            try
            {
                var ports = (ToolStripComboBox)main.TopMenuToolStrip.Items["CMB_serialport"];
                WaitFor(() => ports.Items.Contains("test-sim"), 10, "the saved connection offered");
                ports.Text = "test-sim";
                main.TopMenuToolStrip.Items["BTN_Connect"].PerformClick();
                // "Connected" here means three things: the button reads Disconnect, the progress
                // bar is gone, and a parameter has been read.
                WaitFor(() => main.TopMenuToolStrip.Items["BTN_Connect"].Text == "Disconnect" && !main.MainProgressBar.Visible
                    && MainView.MavInterface.MAV.param["LND_FLIGHT_COUNT"] != null, 30, "connected and the parameters read");
                Pause(2);   // the mission download that follows
            }
            finally { File.Delete(uav); }
        }

        internal static DarkDockContent Dock(string field)
        {
            // The dock is a static field, hence the null target.
            return (DarkDockContent)typeof(MainView).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        internal static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            // First throws when no item has the text.
            return items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        internal static ToolStripItem MenuItem(MainView main, string menu, string item)
        {
            return Item(((ToolStripDropDownButton)Item(main.TopMenuToolStrip.Items, menu)).DropDownItems, item);
        }

        /// <summary>Clicks item in the top menu's menu and returns the form it opened (by its class name).</summary>
        internal static Form Open(MainView main, string menu, string item, string form)
        {
            MenuItem(main, menu, item).PerformClick();
            // Single throws when no form, or more than one, of that class is open.
            return Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == form);
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants; Single requires exactly one match.
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
