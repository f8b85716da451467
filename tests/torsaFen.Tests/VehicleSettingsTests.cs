using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class VehicleSettingsTests
    {
        static Form Open(MainView main, string item, string form)
        {
            var settings = (ToolStripDropDownButton)MainWindow.Item(main.TopMenuToolStrip.Items, "Settings");
            MainWindow.Item(settings.DropDownItems, item).PerformClick();
            return Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == form);
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [TestMethod]
        public void FlightSettingsAndEmergencyActionsWriteTheVehiclesParameters()
        {
            using (var sim = new VehicleSimRunner())
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);

                    Form flight = Open(main, "Flight settings", "FlightSettings");
                    Assert.AreEqual("20.00", Find<TextBox>(flight, "TB_CruiseAirspeed").Text, "read from the vehicle");
                    Find<TextBox>(flight, "TB_CruiseAirspeed").Text = "23";
                    Find<Button>(flight, "BTN_Apply").PerformClick();
                    Assert.IsTrue(flight.IsDisposed);
                    Assert.AreEqual(23f, MainView.MavInterface.GetParam("FW_AIRSPD_TRIM"));

                    Form safety = Open(main, "Emergency actions", "SafetyConfig");
                    Assert.AreEqual("120", Find<TextBox>(safety, "TB_RTL_Altitude").Text, "read from the vehicle");
                    Find<TextBox>(safety, "TB_BatteryWarn").Text = "150";   // not a percentage: refused, the form stays
                    Find<TextBox>(safety, "TB_RTL_Altitude").Text = "150";
                    Find<RadioButton>(safety, "TelemetryLossOption_3").Checked = true;
                    Find<Button>(safety, "darkButton1").PerformClick();
                    Assert.IsFalse(safety.IsDisposed, "a wrong value keeps the form open");
                    Assert.AreEqual(System.Drawing.Color.Orange, Find<TextBox>(safety, "TB_BatteryWarn").BackColor);
                    Find<TextBox>(safety, "TB_BatteryWarn").Text = "20";
                    Find<Button>(safety, "darkButton1").PerformClick();   // its "replug battery" box answered by Run
                    Assert.IsTrue(safety.IsDisposed);

                    safety = Open(main, "Emergency actions", "SafetyConfig");   // read back from the vehicle
                    Assert.AreEqual("150", Find<TextBox>(safety, "TB_RTL_Altitude").Text);
                    Assert.AreEqual("20", Find<TextBox>(safety, "TB_BatteryWarn").Text);
                    Assert.IsTrue(Find<RadioButton>(safety, "TelemetryLossOption_3").Checked);
                    Assert.AreEqual(150f, MainView.Mission.ReturnAltitude);
                    safety.Close();
                });
        }
    }
}
