using System;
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
        internal static void Run(Action<MainView> check)
        {
            // a main window run earlier in this process left its (closed) docks on the theme event
            typeof(MainView).GetField("ColorModeSwitched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Exception failure = null;
            int ticks = 0;
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                MainView main = Application.OpenForms.OfType<MainView>().FirstOrDefault(f => f.Visible);
                if (main == null)
                {
                    if (++ticks > 120) { timer.Stop(); failure = new TimeoutException("no main window"); Application.Exit(); }
                    return;
                }
                timer.Stop();
                try { check(main); }
                catch (Exception ex) { failure = ex; }
                main.Close();
            };
            timer.Start();
            Application.Run(new SplashScreenEx());
            if (failure != null)
                throw failure;
        }

        internal static DarkDockContent Dock(string field)
        {
            return (DarkDockContent)typeof(MainView).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        internal static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            return items.Cast<ToolStripItem>().First(i => i.Text == text);
        }
    }
}
