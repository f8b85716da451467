using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.Forms.CustomControls;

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
                MAVLinkInterface upload = sim.Connect();
                VehicleLinkTests.UploadMission(upload);
                upload.Close();
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);
                    MainWindow.WaitFor(() => MainView.Mission.WPcount == 3, 10, "the vehicle's mission downloaded");
                    CollectionAssert.Contains(MainView.MavInterface.MAV.cs.messages.Select(m => m.Substring(m.LastIndexOf('\t') + 1)).ToList(),
                        "Aircraft battery capacity: 16000 mAh");

                    var grid = MainWindow.Find<TableLayoutPanel>(main, "TelemetryGrid");
                    var voltage = (TelemetryModule)grid.Controls["TM1"];
                    MainWindow.WaitFor(() => voltage.Number.StartsWith("33."), 5, "battery voltage on its tile");
                    Assert.AreEqual(grid.ColumnCount, grid.Controls.Cast<Control>().Select(c => c.Left).Distinct().Count(), "tiles in the grid's columns");

                    Control start = MainView._dockMap.Controls["BTN_StartAutoMission"];
                    MainWindow.WaitFor(() => start.Visible, 5, "Start Mission offered");
                    Assert.IsTrue(MainView._dockMap.ClientRectangle.Contains(start.Bounds), "Start Mission on the map: " + start.Bounds);
                });
            }
        }
    }
}
