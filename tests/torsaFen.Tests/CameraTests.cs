using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MAVLink;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class CameraTests
    {
        /// <summary>
        /// Opens the dialog through the menus, then pumps messages 20 times so its Shown handlers
        /// hook the controls before the test touches them.
        /// </summary>
        static Form OpenGimbalConfig(MainView main)
        {
            Form config = MainWindow.Open(main, "Settings", "Gimbal control properties", "NextVisionConfig");
            for (int i = 0; i < 20; i++)   // let Shown hook the controls
                Application.DoEvents();
            return config;
        }

        [TestMethod]
        public void GimbalConfigSavesAndReadsJoystickXmlWithoutAJoystick()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "joystick.xml");
            // Keeps the user's joystick.xml so the finally block can restore it; null means there
            // was none, so the test's file is deleted instead.
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                MainWindow.Run(main =>
                {
                    Form config = OpenGimbalConfig(main);   // no joystick is attached
                    // Clicking COM first makes the USB click a real change of selection, whatever
                    // choice was saved before.
                    MainWindow.Find<RadioButton>(config, "RB_COMJoystick").PerformClick();
                    MainWindow.Find<RadioButton>(config, "RB_USBJoystick").PerformClick();
                    MainWindow.Find<NumericUpDown>(config, "PilotAngleUpDown").Value = 45;
                    MainWindow.Find<CheckBox>(config, "CHB_JoyReverseX").Checked = false;
                    MainWindow.Find<Button>(config, "BTN_SaveConfig").PerformClick();
                    // Saving closes the form, so the second open builds a fresh form that has to
                    // read the settings back from the file.
                    Assert.IsTrue(config.IsDisposed, "saved and closed");

                    config = OpenGimbalConfig(main);
                    Assert.AreEqual(45, MainWindow.Find<NumericUpDown>(config, "PilotAngleUpDown").Value);
                    Assert.IsFalse(MainWindow.Find<CheckBox>(config, "CHB_JoyReverseX").Checked);
                    Assert.IsTrue(MainWindow.Find<RadioButton>(config, "RB_USBJoystick").Checked);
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
                    var cameraDock = (ToolStripMenuItem)MainWindow.MenuItem(main, "View", "Camera Control");
                    // Remembers whether the dock was already shown so the last line hides it only
                    // if this test opened it.
                    bool shown = cameraDock.Checked;
                    if (!shown) cameraDock.PerformClick();
                    Control dock = MainWindow.Dock("_dockJoystick");
                    var cs = MainView.MavInterface.MAV.cs;

                    var pilot = MainWindow.Find<Button>(dock, "BTN_CamModePilot");
                    // The buttons do nothing until they can be selected, so wait for both the
                    // gimbal's reports and the enabled button.
                    MainWindow.WaitFor(() => cs.NV_Connected && pilot.CanSelect, 10, "the gimbal's reports, its buttons enabled");
                    pilot.PerformClick();
                    // Waits on the mode the vehicle reports and on the button colour, so the round
                    // trip is checked, not only the send.
                    MainWindow.WaitFor(() => cs.NV_Mode == 8 && pilot.BackColor == Color.Green, 10, "Pilot mode reported back");
                    var record = MainWindow.Find<Button>(dock, "BTN_CamModeRec");
                    record.PerformClick();
                    MainWindow.WaitFor(() => cs.NV_RecState == 1 && record.BackColor == Color.Red, 10, "recording reported back");

                    // The payload's capture count is the y field of the PH1_CAP debug vector; -1
                    // stands for no packet yet, so neither wait can pass before one arrives.
                    Func<float> captures = () => MainView.MavInterface.MAV.getDebugPacket("PH1_CAP")?.ToStructure<mavlink_debug_vect_t>().y ?? -1;
                    MainWindow.WaitFor(() => captures() == 0, 10, "the payload's capture count");
                    MainWindow.MenuItem(main, "Settings", "Test camera trigger").PerformClick();
                    MainWindow.WaitFor(() => captures() == 1, 10, "the test trigger took a picture");

                    ToolStripItem joystick = main.TopMenuToolStrip.Items["BTN_JoystickEnable"];
                    // With no joystick attached, enabling still has to switch camera control on; a
                    // second click switches it off again.
                    joystick.PerformClick();
                    Assert.IsTrue(MainView.Colibri.IsCameraControlEnabled, "joystick control on (no joystick attached)");
                    joystick.PerformClick();
                    Assert.IsFalse(MainView.Colibri.IsCameraControlEnabled);
                    if (!shown) cameraDock.PerformClick();
                });
        }
    }
}
