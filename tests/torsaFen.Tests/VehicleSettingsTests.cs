using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class VehicleSettingsTests
    {
        [TestMethod]
        public void FlightSettingsAndEmergencyActionsWriteTheVehiclesParameters()
        {
            // The simulator is disposed only after Run returns, so the vehicle process stays up
            // for every form the test opens and closes.
            using (var sim = new VehicleSimRunner())
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);

                    Form flight = MainWindow.Open(main, "Settings", "Flight settings", "FlightSettings");
                    Assert.AreEqual("20.00", MainWindow.Find<TextBox>(flight, "TB_CruiseAirspeed").Text, "read from the vehicle");
                    MainWindow.Find<TextBox>(flight, "TB_CruiseAirspeed").Text = "23";
                    MainWindow.Find<Button>(flight, "BTN_Apply").PerformClick();
                    Assert.IsTrue(flight.IsDisposed);
                    // Apply is checked on the vehicle's parameter through the interface, not on
                    // the form, which has already closed.
                    Assert.AreEqual(23f, MainView.MavInterface.GetParam("FW_AIRSPD_TRIM"));

                    Form safety = MainWindow.Open(main, "Settings", "Emergency actions", "SafetyConfig");
                    Assert.AreEqual("120", MainWindow.Find<TextBox>(safety, "TB_RTL_Altitude").Text, "read from the vehicle");
                    MainWindow.Find<TextBox>(safety, "TB_BatteryWarn").Text = "150";   // not a percentage: refused, the form stays
                    MainWindow.Find<TextBox>(safety, "TB_RTL_Altitude").Text = "150";
                    MainWindow.Find<RadioButton>(safety, "TelemetryLossOption_3").Checked = true;
                    // Both fields are submitted together. Because the battery value is refused,
                    // the form stays open and marks that field orange.
                    MainWindow.Find<Button>(safety, "darkButton1").PerformClick();
                    Assert.IsFalse(safety.IsDisposed, "a wrong value keeps the form open");
                    Assert.AreEqual(System.Drawing.Color.Orange, MainWindow.Find<TextBox>(safety, "TB_BatteryWarn").BackColor);
                    MainWindow.Find<TextBox>(safety, "TB_BatteryWarn").Text = "20";
                    // Once the battery value is a percentage, the same click closes the form.
                    MainWindow.Find<Button>(safety, "darkButton1").PerformClick();   // its "replug battery" box answered by Run
                    Assert.IsTrue(safety.IsDisposed);

                    // Reopening reads the values from the vehicle again, so these asserts check
                    // what was written rather than what the closed form held.
                    safety = MainWindow.Open(main, "Settings", "Emergency actions", "SafetyConfig");   // read back from the vehicle
                    Assert.AreEqual("150", MainWindow.Find<TextBox>(safety, "TB_RTL_Altitude").Text);
                    Assert.AreEqual("20", MainWindow.Find<TextBox>(safety, "TB_BatteryWarn").Text);
                    Assert.IsTrue(MainWindow.Find<RadioButton>(safety, "TelemetryLossOption_3").Checked);
                    // The mission's return altitude follows the RTL altitude written above.
                    Assert.AreEqual(150f, MainView.Mission.ReturnAltitude);
                    safety.Close();
                });
        }
    }
}
