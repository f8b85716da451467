using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Docking;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.Forms.Dialogs;

namespace torsaFen.Tests
{
    [TestClass]
    public class MainViewTests
    {
        [TestMethod]
        public void StartShowsMainWindowWithDocksAndPlugins()
        {
            DateTime start = DateTime.Now.AddSeconds(-1);
            string[] docks = null, plugins = null;
            bool mapDocked = false;
            int ticks = 0;
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                MainView main = Application.OpenForms.OfType<MainView>().FirstOrDefault(f => f.Visible);
                if (main == null)
                {
                    if (++ticks > 120) { timer.Stop(); Application.Exit(); }   // no main window within a minute
                    return;
                }
                timer.Stop();
                mapDocked = main.DockPanel.ContainsContent(MainView._dockMap);
                ToolStripDropDownButton view = (ToolStripDropDownButton)main.TopMenuToolStrip.Items["viewToolStripMenuItem"];
                docks = view.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                ToolStripDropDownButton menu = main.TopMenuToolStrip.Items["Plugins"] as ToolStripDropDownButton;
                plugins = menu?.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text + "/" + i.DropDownItems[0].Text).ToArray();
                main.Close();
            };
            timer.Start();
            Application.Run(new SplashScreenEx());   // as Program.Main does

            Assert.IsTrue(mapDocked, "the map is docked");
            CollectionAssert.AreEquivalent(new[] { "Artificial Horizon", "Telemetry", "Messages", "Elevation Profile", "Mission Waypoints",
                "Camera Control", "Battery Plot", "Air- Ground speed Plot" }, docks);
            CollectionAssert.AreEqual(new[] { "Airspaces/Airspaces Overlay", "Inspire/Inspire Client", "PhaseOne/PhaseOne Reporter" }, plugins);
            string layout = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "dockpanel.config");
            Assert.IsTrue(File.GetLastWriteTime(layout) >= start, "closing saves the layout");
        }
    }
}
