using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.Forms.Dialogs;

namespace torsaFen.Tests
{
    [TestClass]
    public class MainViewConnectTests
    {
        // A saved connection as "Add new..." writes it, chosen in the port list: Connect reads the parameters and the mission,
        // the docks show the vehicle, the map offers Start Mission; Disconnect.
        [TestMethod]
        public void SavedConnectionConnectsAndTheDocksShowTheVehicle()
        {
            using (var sim = new VehicleSimRunner())
            {
                MAVLinkInterface upload = sim.Connect();
                VehicleLinkTests.UploadMission(upload);
                upload.Close();
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen");
                string uav = Path.Combine(Directory.CreateDirectory(folder).FullName, "simtest.uav");
                File.WriteAllText(uav, "<uav><name>simtest</name><address>127.0.0.1</address><port>" + sim.Port + "</port><systemid>1</systemid></uav>");
                string[] messages = null;
                int missionItems = 0, tileColumns = 0, gridColumns = -1;
                bool startOnMap = false, disconnected = false;
                int step = 0, ticks = 0;
                var timer = new Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    MainView main = Application.OpenForms.OfType<MainView>().FirstOrDefault(f => f.Visible);
                    bool timeUp = ++ticks > 180;
                    if (main == null)
                    {
                        if (timeUp) { timer.Stop(); Application.Exit(); }
                        return;
                    }
                    var ports = (ToolStripComboBox)main.TopMenuToolStrip.Items["CMB_serialport"];
                    ToolStripItem connect = main.TopMenuToolStrip.Items["BTN_Connect"];
                    CurrentState cs = MainView.MavInterface.MAV.cs;
                    if (step == 0 && ports.Items.Contains("simtest"))
                    {
                        ports.Text = "simtest";
                        connect.PerformClick();
                        step = 1;
                    }
                    else if (step == 1 && (timeUp || MainView.Mission.WPcount == 3 && cs.VehicleGPS_Count > 0))
                    {
                        try
                        {
                            messages = cs.messages.ToArray();
                            missionItems = MainView.Mission.WPcount;
                            Control start = MainView._dockMap.Controls["BTN_StartAutoMission"];
                            startOnMap = start.Visible && MainView._dockMap.ClientRectangle.Contains(start.Bounds);
                            var grid = (TableLayoutPanel)main.Controls.Find("TelemetryGrid", true).Single();
                            gridColumns = grid.ColumnCount;
                            tileColumns = grid.Controls.Cast<Control>().Where(c => c.Right <= grid.Width).Select(c => c.Left).Distinct().Count();
                        }
                        finally
                        {
                            connect.PerformClick();
                            step = 2;
                        }
                    }
                    else if (step == 2 || timeUp)
                    {
                        disconnected = !MainView.MavInterface.BaseStream.IsOpen && connect.Text == "Connect";
                        timer.Stop();
                        main.Close();
                    }
                };
                timer.Start();
                try { Application.Run(new SplashScreenEx()); }
                finally { File.Delete(uav); }

                Assert.IsNotNull(messages, "connected");
                CollectionAssert.Contains(messages.Select(m => m.Substring(m.LastIndexOf('\t') + 1)).ToList(), "Aircraft battery capacity: 16000 mAh");
                Assert.AreEqual(3, missionItems, string.Join("\n", messages));
                Assert.AreEqual(gridColumns, tileColumns, "telemetry tiles in the grid's columns");
                Assert.IsTrue(startOnMap, "Start Mission on the map");
                Assert.IsTrue(disconnected);
            }
        }
    }
}
