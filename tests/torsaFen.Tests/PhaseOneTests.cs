using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DarkUI.Docking;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PhaseOnePlugin;
using torsaFen.Forms.CustomControls;

namespace torsaFen.Tests
{
    // The PhaseOne Reporter docked in a dock panel, on a link to the vehicle stand-in (its PH1_* debug vectors).
    [TestClass]
    public class PhaseOneTests
    {
        static string Value(Control dock, int row) { return MainWindow.Find<Control>(dock, "value" + row).Text; }

        static void Click(Control parent, string name) { MainWindow.Find<Button>(parent, name).PerformClick(); }

        // Waits up to 10 s, reading the link as the main window's loop does.
        static void Until(Func<bool> condition, string what)
        {
            MainWindow.WaitFor(() => { MainView.MavInterface.ReadPacket(); return condition(); }, 10, what);
        }

        static bool Said(string text) { return MainView.MavInterface.MAV.cs.messages.ToArray().Any(m => m.EndsWith(text)); }

        /// <summary>
        /// Swaps the program-wide MainView.MavInterface for a link to a simulated vehicle and puts
        /// it back, with the thread's culture, however the test ends.
        /// </summary>
        static void WithReporter(Action<PhaseOne, DarkDockPanel> use)
        {
            MAVLinkInterface link = MainView.MavInterface;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (var sim = new VehicleSimRunner())
            using (var form = new Form { Width = 300, Height = 600 })
            {
                var plugin = new PhaseOne();
                try
                {
                    // The link is replaced before the plugin runs, so the reporter opened below
                    // works on the simulated vehicle.
                    MainView.MavInterface = sim.Connect();
                    var panel = new DarkDockPanel { Dock = DockStyle.Fill };
                    form.Controls.Add(panel);
                    form.Show();
                    plugin.Run();   // the Plugins menu item, as MainView runs it
                    panel.AddContent(plugin.pluginUI);
                    use(plugin, panel);
                }
                finally
                {
                    plugin.pluginUI?.Close();   // stops its polling
                    // A test switches to de-DE; restoring here keeps later tests in the run on the
                    // original culture.
                    Thread.CurrentThread.CurrentCulture = culture;
                    // Only the simulator link is closed; the original link is put back as it was.
                    MainView.MavInterface.Close();
                    MainView.MavInterface = link;
                }
            }
        }

        [TestMethod]
        public void ReporterShowsTheCameraReportAndItsCommandsReachTheVehicle()
        {
            WithReporter((plugin, panel) =>
            {
                Control dock = plugin.pluginUI;
                // Rows are the reporter's value labels by number: 1 remaining captures, 7 camera
                // model, 9 focal length, 15 focus max.
                Until(() => Value(dock, 1) == "5000" && Value(dock, 7) == "7" && Value(dock, 9) == "80" && Value(dock, 15) == "1000.00",
                    "remaining captures, camera model, focal length, focus max");

                Click(dock, "BTN_TriggerCamera");
                // A test shot raises row 2 to 1 and takes one from the 5000 remaining captures.
                Until(() => Value(dock, 2) == "1" && Value(dock, 1) == "4999", "test shot");
                Click(dock, "BTN_FormatSdCard");
                Until(() => Value(dock, 2) == "0", "formatted");
                Click(dock, "BTN_TurnPayloadOff");
                Until(() => Said("Payload power off"), "power off");
                Click(dock, "BTN_TurnPayloadOn");
                Until(() => Said("Payload power on"), "power on");

                // 2.5 m typed, + pressed: 3.5 m, whatever the culture (the box writes invariant numbers)
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var focus = MainWindow.Find<InteractiveTextBox>(dock, "ITB_SetFocus");
                focus.Value = "2.5";
                Click(focus, "BTN_IncreaseValue");
                // Row 13 shows the focus distance with two decimals: 2.5 plus one step is 3.50.
                Until(() => Value(dock, 13) == "3.50", "focus distance 3.5 m");
            });
        }

        [TestMethod]
        public void MenuClickedAgainShowsTheSameReporterWhichReportsAgain()
        {
            WithReporter((plugin, panel) =>
            {
                DarkToolWindow dock = plugin.pluginUI;
                Until(() => Value(dock, 1) == "5000", "reporting");
                // Closing does not discard the dock: Run below must hand back this same object.
                dock.Close();   // the menu item clicked again
                // The shot is taken while the dock is closed, so 4999 only appears if the reopened
                // reporter reads again.
                IX_Protocol.DoTriggerCamera(MainView.MavInterface);
                plugin.Run();   // and once more
                Assert.AreSame(dock, plugin.pluginUI, "one dock");
                panel.AddContent(plugin.pluginUI);
                Until(() => Value(dock, 1) == "4999", "reports again");
            });
        }
    }
}
