using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class WindowTests
    {
        [TestMethod]
        public void ViewMenuFullScreenDayNightAndLayout()
        {
            MainWindow.Run(main =>
            {
                var camera = (ToolStripMenuItem)MainWindow.MenuItem(main, "View", "Camera Control");
                var telemetry = (ToolStripMenuItem)MainWindow.MenuItem(main, "View", "Telemetry");
                // These two lines force a known starting layout, whatever an earlier run saved:
                // Camera Control shown and Telemetry hidden.
                if (!camera.Checked) camera.PerformClick();
                if (telemetry.Checked) telemetry.PerformClick();
                Assert.IsTrue(camera.Checked && main.DockPanel.ContainsContent(MainWindow.Dock("_dockJoystick")), "Camera Control shown");
                Assert.IsFalse(telemetry.Checked || main.DockPanel.ContainsContent(MainWindow.Dock("_dockTelemetry")), "Telemetry hidden");
                Control joystick = MainWindow.Dock("_dockJoystick");
                var ground = MainWindow.Find<TableLayoutPanel>(joystick, "GND_Crs_Table");
                // A caption and its value in the same column means they are stacked, with the
                // caption above the value.
                foreach (string axis in new[] { "Lat", "Lon" })
                    Assert.AreEqual(ground.GetColumn(MainWindow.Find<Control>(joystick, "GND_CRS_" + axis + "_Value")),
                        ground.GetColumn(MainWindow.Find<Control>(joystick, "GND_CRS_" + axis + "_Name")), axis + ": its caption above its value");
                // The tooltip field is private, so it is read through reflection. Renaming the
                // field makes GetField return null and the test throw.
                var tips = (ToolTip)joystick.GetType().GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(joystick);
                Assert.IsTrue(tips.InitialDelay <= 1000, "the camera buttons' tips show within a second: " + tips.InitialDelay + " ms");

                Size size = main.Size;
                // ProcessCmdKey is protected, so F11 is delivered through reflection with an empty
                // Message, the way a key press would arrive.
                var key = typeof(MainView).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
                key.Invoke(main, new object[] { new Message(), Keys.F11 });
                Assert.AreEqual(FormBorderStyle.None, main.FormBorderStyle);
                Assert.AreEqual(Screen.FromControl(main).Bounds.Size, main.Size, "F11 fills the screen");
                // The button leaves full screen and must bring back the exact size recorded before
                // F11.
                main.BTN_Fullscreen.PerformClick();
                Assert.AreEqual(FormBorderStyle.Sizable, main.FormBorderStyle);
                Assert.AreEqual(size, main.Size, "the button restores the window");

                ToolStripItem dayNight = MainWindow.Item(main.TopMenuToolStrip.Items, "Day/Night");
                // The theme colours are compared by ARGB value. The second click returns to Night
                // so that the next run starts the same way.
                Assert.IsFalse(MainView.isDayMode, "starts in the Night theme");
                dayNight.PerformClick();
                Assert.IsTrue(MainView.isDayMode);
                Assert.AreEqual(Color.FromArgb(250, 250, 250).ToArgb(), main.TopMenuToolStrip.BackColor.ToArgb(), "one click: Day");
                dayNight.PerformClick();
                Assert.AreEqual(Color.FromArgb(60, 63, 65).ToArgb(), main.TopMenuToolStrip.BackColor.ToArgb(), "second click: Night");

                Form update = MainWindow.Open(main, "Tools", "Hardware update", "HardwareUpdate");
                Assert.IsTrue(update.Visible);
                update.Close();
            });
            // A second Run starts a new main window, which loads the layout saved when the first
            // one closed.
            MainWindow.Run(main =>   // the layout closing saved comes back
            {
                Assert.IsTrue(main.DockPanel.ContainsContent(MainWindow.Dock("_dockJoystick")), "Camera Control restored");
                Assert.IsFalse(main.DockPanel.ContainsContent(MainWindow.Dock("_dockTelemetry")), "Telemetry stays hidden");
                // These clicks show Telemetry and hide Camera Control again, so that later tests
                // see the usual layout.
                MainWindow.MenuItem(main, "View", "Telemetry").PerformClick();   // leave the usual layout
                MainWindow.MenuItem(main, "View", "Camera Control").PerformClick();
            });
        }

        // The telemetry grid's "Change column/row count": a whole positive count of each, else the grid stays.
        [TestMethod]
        public void TelemetryGridTakesWholePositiveColumnAndRowCounts()
        {
            MainWindow.Run(main =>
            {
                Control telemetry = MainWindow.Dock("_dockTelemetry");
                var grid = MainWindow.Find<TableLayoutPanel>(telemetry, "TelemetryGrid");
                var change = (ToolStripItem)telemetry.GetType().GetField("changeColumnRowCountToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(telemetry);
                int columns = grid.ColumnCount, rows = grid.RowCount;
                // A zero column count is refused. The refused entry is what comes back from Enter.
                CollectionAssert.AreEqual(new[] { "0" }, MessageBoxes.Enter(() => change.PerformClick(), "0", "3"), "no zero columns");
                // 2.5 is not a whole number, so the grid keeps its size. This call makes no check
                // on what Enter returns.
                MessageBoxes.Enter(() => change.PerformClick(), "2.5", "3");
                Assert.AreEqual(columns + "x" + rows, grid.ColumnCount + "x" + grid.RowCount, "a fraction leaves the grid");
                MessageBoxes.Enter(() => change.PerformClick(), "2", "4");
                Assert.AreEqual("2x4", grid.ColumnCount + "x" + grid.RowCount);
                // A 2x4 grid has one control per cell, which gives 8.
                Assert.AreEqual(8, grid.Controls.Count);
                // The original counts are restored so that other tests and the saved layout see
                // the usual grid.
                MessageBoxes.Enter(() => change.PerformClick(), columns.ToString(), rows.ToString());   // the usual grid again
            });
        }
    }
}
