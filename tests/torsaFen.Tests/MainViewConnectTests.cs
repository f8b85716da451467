using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OxyPlot;
using OxyPlot.Series;
using torsaFen.Forms.CustomControls;
using torsaFen.Forms.Docking;

namespace torsaFen.Tests
{
    [TestClass]
    public class MainViewConnectTests
    {
        // Connect reads the parameters and the vehicle's mission; the docks show the vehicle and the map offers Start Mission.
        [TestMethod]
        public void ConnectReadsParametersAndMissionAndTheDocksShowTheVehicle()
        {
            using (var sim = new VehicleSimRunner())
            {
                // The mission goes onto the vehicle over a link of its own, closed before the main
                // window connects, so the window's connect finds it already there.
                MAVLinkInterface upload = sim.Connect();
                VehicleLinkTests.UploadMission(upload);
                upload.Close();
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);
                    // Three items is the count of the mission uploaded above.
                    MainWindow.WaitFor(() => MainView.Mission.WPcount == 3, 10, "the vehicle's mission downloaded");
                    // Each message is compared from after its last tab. A message with no tab
                    // gives LastIndexOf -1, so +1 keeps the whole text.
                    CollectionAssert.Contains(MainView.MavInterface.MAV.cs.messages.Select(m => m.Substring(m.LastIndexOf('\t') + 1)).ToList(),
                        "Aircraft battery capacity: 16000 mAh");

                    var grid = MainWindow.Find<TableLayoutPanel>(main, "TelemetryGrid");
                    var voltage = (TelemetryModule)grid.Controls["TM1"];
                    MainWindow.WaitFor(() => voltage.Number.StartsWith("33."), 5, "battery voltage on its tile");
                    // Tiles in one column share a left edge. So the count of distinct edges equals
                    // ColumnCount only when every column holds at least one tile.
                    Assert.AreEqual(grid.ColumnCount, grid.Controls.Cast<Control>().Select(c => c.Left).Distinct().Count(), "tiles in the grid's columns");

                    Control start = MainView._dockMap.Controls["BTN_StartAutoMission"];
                    MainWindow.WaitFor(() => start.Visible, 5, "Start Mission offered");
                    Assert.IsTrue(MainView._dockMap.ClientRectangle.Contains(start.Bounds), "Start Mission on the map: " + start.Bounds);

                    // a right-click off the mission's points picks no menu, and none takes its place while the map updates
                    DockMap map = MainView._dockMap;
                    // The handler is private, so it is called by reflection. The pause lets the
                    // map's updates run before the menu is checked.
                    typeof(DockMap).GetMethod("toggleContextMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, null);
                    MainWindow.Pause(1);
                    Assert.IsNull(map.MainMap.ContextMenuStrip, "the right-click's menu: " + map.MainMap.ContextMenuStrip?.Name);

                    // the battery plot, shown, adds one point a second (the battery parameters read on connect restart its thread)
                    var plotMenu = (ToolStripMenuItem)MainWindow.MenuItem(main, "View", "Battery Plot");
                    plotMenu.PerformClick();
                    var plot = MainWindow.Dock("_dockBatteryPlot");
                    FieldInfo counter = plot.GetType().GetField("second_counter", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The first 1.5 s lets the plot's thread start before the counter is read.
                    MainWindow.Pause(1.5);
                    int before = (int)counter.GetValue(plot);
                    MainWindow.Pause(5);
                    // One thread gives about 5 points in 5 s. The tolerance of 2 keeps a second
                    // thread's 10 a failure.
                    Assert.AreEqual(5, (int)counter.GetValue(plot) - before, 2, "points in 5 s (two threads: 10)");
                    plotMenu.PerformClick();

                    // closing while connected, answered No: the window stays, and so do its loop and the session log
                    CollectionAssert.AreEqual(new[] { "UAV is still connected. Exit GCS anyway?" }, MessageBoxes.Answer(main.Close, "No"));
                    Assert.IsTrue(main.Visible);
                    Assert.IsTrue((bool)typeof(MainView).GetField("MainLoopThreadRun", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main), "main loop");
                    Assert.IsNotNull(MainView.MavInterface.logfile, "the session's .tlog");
                });
            }
        }

        // The battery plot's check: the voltage more than 2 V under the expected one for over 10 s marks the battery wrong.
        [TestMethod]
        public void BatteryCheckFlagsAVoltageLowForMoreThanTenSeconds()
        {
            // The plot's type is found by its name and built with its nonpublic constructor.
            Type type = typeof(MainView).Assembly.GetType("torsaFen.Forms.Docking.DockBatteryPlot");
            using (var plot = (Control)Activator.CreateInstance(type, true))
            {
                Func<string, FieldInfo> field = name => type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                ((AreaSeries)field("ExpVoltage").GetValue(plot)).Points.Add(new DataPoint(0, 33));
                ((AreaSeries)field("Voltage").GetValue(plot)).Points.Add(new DataPoint(0, 30));
                foreach (int seconds in new[] { 5, 11 })
                {
                    // Setting the failure's start into the past avoids waiting. 5 s stays under
                    // the 10 s limit and 11 s passes it, with 30 V being 3 V under the expected 33
                    // V.
                    field("battFaillTimeStart").SetValue(plot, DateTime.Now.AddSeconds(-seconds));
                    type.GetMethod("CheckBattery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plot, null);
                    Assert.AreEqual(seconds > 10, field("IsBatteryWrong").GetValue(plot), "low for " + seconds + " s");
                }
            }
        }
    }
}
