using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
    }
}
