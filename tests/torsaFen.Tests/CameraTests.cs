using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MAVLink;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class CameraTests
    {
        static Form OpenGimbalConfig(MainView main)
        {
            var settings = (ToolStripDropDownButton)MainWindow.Item(main.TopMenuToolStrip.Items, "Settings");
            MainWindow.Item(settings.DropDownItems, "Gimbal control properties").PerformClick();
            Form config = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "NextVisionConfig");
            for (int i = 0; i < 20; i++)   // let Shown hook the controls
                Application.DoEvents();
            return config;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [TestMethod]
        public void GimbalConfigSavesAndReadsJoystickXmlWithoutAJoystick()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "joystick.xml");
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                MainWindow.Run(main =>
                {
                    Form config = OpenGimbalConfig(main);   // no joystick is attached
                    Find<RadioButton>(config, "RB_COMJoystick").PerformClick();
                    Find<RadioButton>(config, "RB_USBJoystick").PerformClick();
                    Find<NumericUpDown>(config, "PilotAngleUpDown").Value = 45;
                    Find<CheckBox>(config, "CHB_JoyReverseX").Checked = false;
                    Find<Button>(config, "BTN_SaveConfig").PerformClick();
                    Assert.IsTrue(config.IsDisposed, "saved and closed");

                    config = OpenGimbalConfig(main);
                    Assert.AreEqual(45, Find<NumericUpDown>(config, "PilotAngleUpDown").Value);
                    Assert.IsFalse(Find<CheckBox>(config, "CHB_JoyReverseX").Checked);
                    Assert.IsTrue(Find<RadioButton>(config, "RB_USBJoystick").Checked);
                    config.Close();
                });
            }
            finally
            {
                if (before == null) File.Delete(file); else File.WriteAllText(file, before);
            }
        }

        [TestMethod]
        public void CameraDockButtonsTriggerAndJoystickButtonOverMavlink()
        {
            using (var sim = new VehicleSimRunner())
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);
                    var view = (ToolStripDropDownButton)main.TopMenuToolStrip.Items["viewToolStripMenuItem"];
                    var cameraDock = (ToolStripMenuItem)MainWindow.Item(view.DropDownItems, "Camera Control");
                    bool shown = cameraDock.Checked;
                    if (!shown) cameraDock.PerformClick();
                    Control dock = MainWindow.Dock("_dockJoystick");
                    var cs = MainView.MavInterface.MAV.cs;

                    var pilot = (Button)dock.Controls.Find("BTN_CamModePilot", true).Single();
                    MainWindow.WaitFor(() => cs.NV_Connected && pilot.CanSelect, 10, "the gimbal's reports, its buttons enabled");
                    pilot.PerformClick();
                    MainWindow.WaitFor(() => cs.NV_Mode == 8 && pilot.BackColor == Color.Green, 10, "Pilot mode reported back");
                    var record = (Button)dock.Controls.Find("BTN_CamModeRec", true).Single();
                    record.PerformClick();
                    MainWindow.WaitFor(() => cs.NV_RecState == 1 && record.BackColor == Color.Red, 10, "recording reported back");

                    Func<float> captures = () => MainView.MavInterface.MAV.getDebugPacket("PH1_CAP")?.ToStructure<mavlink_debug_vect_t>().y ?? -1;
                    MainWindow.WaitFor(() => captures() == 0, 10, "the payload's capture count");
                    var settings = (ToolStripDropDownButton)MainWindow.Item(main.TopMenuToolStrip.Items, "Settings");
                    MainWindow.Item(settings.DropDownItems, "Test camera trigger").PerformClick();
                    MainWindow.WaitFor(() => captures() == 1, 10, "the test trigger took a picture");

                    ToolStripItem joystick = main.TopMenuToolStrip.Items["BTN_JoystickEnable"];
                    joystick.PerformClick();
                    Assert.IsTrue(MainView.Colibri.IsCameraControlEnabled, "joystick control on (no joystick attached)");
                    joystick.PerformClick();
                    Assert.IsFalse(MainView.Colibri.IsCameraControlEnabled);
                    if (!shown) cameraDock.PerformClick();
                });
        }
    }
}
