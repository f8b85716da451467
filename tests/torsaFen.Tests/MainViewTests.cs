using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class MainViewTests
    {
        [TestMethod]
        public void StartShowsMainWindowWithDocksAndPlugins()
        {
            MainWindow.Run(main =>
            {
                // The view menu's order is not checked (AreEquivalent). The plugins' order is
                // (AreEqual).
                Assert.IsTrue(main.DockPanel.ContainsContent(MainView._dockMap), "the map is docked");
                ToolStripDropDownButton view = (ToolStripDropDownButton)main.TopMenuToolStrip.Items["viewToolStripMenuItem"];
                CollectionAssert.AreEquivalent(new[] { "Artificial Horizon", "Telemetry", "Messages", "Elevation Profile", "Mission Waypoints",
                    "Camera Control", "Battery Plot", "Air- Ground speed Plot" }, view.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                // menu is null when Plugins is not a drop-down; the assertion then fails against
                // null.
                ToolStripDropDownButton menu = main.TopMenuToolStrip.Items["Plugins"] as ToolStripDropDownButton;
                CollectionAssert.AreEqual(new[] { "Airspaces/Airspaces Overlay", "Inspire/Inspire Client", "PhaseOne/PhaseOne Reporter" },
                    menu?.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text + "/" + i.DropDownItems[0].Text).ToArray());

                // the vehicle's loiter marker at the opening zoom, where its 80 m ring is under a pixel
                var map = MainView._dockMap.MainMap;
                // The marker goes at the map's own centre. The test passes when drawing the map
                // with it throws nothing.
                MainView._dockMap.GDMap.addGotoHereMarker(-1, map.Position.Lng, map.Position.Lat, 80);
                using (var shot = new System.Drawing.Bitmap(map.Width, map.Height))
                    map.DrawToBitmap(shot, map.ClientRectangle);
            });
        }
    }
}
