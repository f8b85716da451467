using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AirspacesPlugin;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class AirspacesTests
    {
        // Three areas; the last record has no blank line after it, its arc end point no space after the comma.
        const string OpenAir =
            "* test data\nAC R\nAN Test R\nAH 2000ft MSL\nAL GND\n" +
            "DP 50:00:00 N 010:00:00 E\nDP 50:00:00 N 010:10:00 E\nDP 49:55:00 N 010:10:00 E\n\n" +
            "AC CTR\nAN Test CTR\nAH 2500ft MSL\nAL GND\nV X=50:10:30.5 N 010:00:00 E\nDC 2.5\n\n" +
            "AC W\nAN Test W\nAH FL100\nAL GND\nV D=+\nV X=50:20:00 N 010:00:00 E\nDB 50:25:00 N 010:00:00 E,50:20:00 N 010:07:50 E\n\n" +
            "AC W\nAN Test D\nAH FL100\nAL GND\nV D=-\nV X=50:40:00 N 010:00:00 E\nDB 50:45:00 N 010:00:00 E,50:40:00 N 010:07:50 E";

        // "Update collection": download from the address in the settings, then parse into airspaces.db.
        static List<DataEntry> UpdateAndRead(float latMin, float latMax, float lngMin, float lngMax)
        {
            // A unique temp name keeps runs from reading each other's file; finally deletes it
            // even when an assert fails.
            string source = Path.Combine(Path.GetTempPath(), "openair-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(source, OpenAir);
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen"));
            try
            {
                using (new TestSettings().Set("AirspacesURL", new Uri(source).AbsoluteUri))
                    Assert.IsTrue(AirspacesProvider.Instance.RequestUpdate(), "download");
                Assert.IsTrue(AirspacesProvider.Instance.ParseDataSetToDataBase(null), "parse");
                return AirspacesProvider.Instance.ReadRecords(latMin, latMax, lngMin, lngMax);
            }
            finally { File.Delete(source); }
        }

        [TestMethod]
        public void UpdateCollectionFillsDatabaseThatAnswersAreaQueries()
        {
            // This box holds Test R only: the other areas reach no further south than about 50.13.
            var near = UpdateAndRead(49.9f, 50.05f, 9.95f, 10.2f);
            Assert.AreEqual("Test R", near.Single().AreaName);
            Assert.AreEqual("R", near[0].AreaType);
            Assert.AreEqual("2000ft MSL", near[0].AreaHighest);
            Assert.AreEqual(3, near[0].PointCount);
            Assert.AreEqual(50.0, near[0].Points[1].Lat, 1e-4);
            // 010:10:00 E is 10 + 10/60 = 10.1667 degrees.
            Assert.AreEqual(10.1667, near[0].Points[1].Lng, 1e-4);
            Assert.AreEqual(0, AirspacesProvider.Instance.ReadRecords(40, 41, 10, 11).Count);
        }

        [TestMethod]
        public void ParseKeepsRadiiSecondsArcEndsAndTheLastRecordInAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma, so "2.5" and "30.5" check
                // culture-independent parsing; the second pass parses into the same database, and
                // AreEquivalent fails on duplicates.
                foreach (string name in new[] { "en-US", "de-DE" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    var areas = UpdateAndRead(49, 51, 9, 11);
                    CollectionAssert.AreEquivalent(new[] { "Test R", "Test CTR", "Test W", "Test D" }, areas.Select(a => a.AreaName).ToArray(), name);
                    // 50:10:30.5 is 50 + 10/60 + 30.5/3600 = 50.175139; 2.5 NM is 4630 m, about
                    // 0.04159 degrees of latitude.
                    var ctr = areas.Single(a => a.AreaName == "Test CTR").Points;   // 2.5 NM around 50°10'30.5"
                    Assert.AreEqual(50.175139 + 0.04159, ctr.Max(p => p.Lat), 0.001, name + ": circle top");
                    Assert.AreEqual(50.175139 - 0.04159, ctr.Min(p => p.Lat), 0.001, name + ": circle bottom");
                    var arc = areas.Single(a => a.AreaName == "Test W").Points;
                    // Arc end 50:20:00 N 010:07:50 E: 10 + 7/60 + 50/3600 = 10.1306.
                    Assert.AreEqual(50.3333, arc.Last().Lat, 0.001, name + ": arc end");
                    Assert.AreEqual(10.1306, arc.Last().Lng, 0.001, name + ": arc end");
                    var counterClockwise = areas.Single(a => a.AreaName == "Test D").Points;   // north round by west and south to east
                    Assert.AreEqual(50.75, counterClockwise.First().Lat, 0.001, name + ": from the arc's start");
                    // D=- runs counter-clockwise; the radius is 5' of latitude, about 9260 m,
                    // which at 50.67° is 0.131° of longitude: 10 − 0.131 = 9.87.
                    Assert.AreEqual(9.87, counterClockwise.Min(p => p.Lng), 0.01, name + ": by the west");
                    Assert.AreEqual(10.1306, counterClockwise.Last().Lng, 0.001, name + ": to the arc's end");
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        // With a height limit the overlay draws the areas reaching below it; after an update whose data fails to parse it draws again.
        [TestMethod]
        public void OverlayDrawsAreasBelowTheHeightLimitAlsoAfterAFailedUpdate()
        {
            // AL 1000ft is 305 m, below the 500 limit set later; FL150 is 15000 ft, 4572 m, above
            // it.
            const string areas = "AC R\nAN Low R\nAH FL100\nAL 1000ft MSL\nDP 50:00:00 N 010:00:00 E\nDP 50:00:00 N 010:10:00 E\nDP 49:55:00 N 010:10:00 E\n\n" +
                "AC R\nAN High R\nAH FL200\nAL FL150\nDP 50:00:00 N 010:00:00 E\nDP 50:00:00 N 010:10:00 E\nDP 49:55:00 N 010:10:00 E\n\n";
            string source = Path.Combine(Path.GetTempPath(), "openair-" + Guid.NewGuid().ToString("N") + ".txt"), broken = source + ".broken.txt";
            File.WriteAllText(source, areas);
            // "DC x" gives the last area a radius that is not a number, so the parse fails after
            // the earlier areas.
            File.WriteAllText(broken, areas + "AC CTR\nAN Broken\nAH FL100\nAL GND\nV X=50:00:00 N 010:00:00 E\nDC x\n");
            using (var settings = new TestSettings())
                MainWindow.Run(main =>
                {
                    settings.Set("AirspacesURL", new Uri(source).AbsoluteUri);
                    Assert.IsTrue(AirspacesProvider.Instance.RequestUpdate(), "download");
                    Assert.IsTrue(AirspacesProvider.Instance.ParseDataSetToDataBase(null), "parse");
                    var menu = (ToolStripDropDownButton)main.TopMenuToolStrip.Items["Airspaces Overlay"];
                    var show = (ToolStripMenuItem)MainWindow.Item(menu.DropDownItems, "Show Overlay");
                    bool shown = show.Checked;
                    MessageBoxes.Enter(() => MainWindow.Item(menu.DropDownItems, "Set height limit").PerformClick(), "500");
                    var map = MainView._dockMap.MainMap;
                    map.Position = new GMap.NET.PointLatLng(49.98, 10.08);
                    map.Zoom = 11;
                    var overlay = map.Overlays.Single(o => o.Id == "RestrictedAreasOverlay");
                    Func<bool> drawnLowOnly = () =>
                    {
                        // Always ends checked, after at least one toggle; the second tooltip line
                        // of each polygon is joined, so only a single polygon Low R passes.
                        show.PerformClick();
                        if (!show.Checked) show.PerformClick();
                        MainWindow.Pause(0.5);
                        return string.Join(",", overlay.Polygons.Select(p => p.ToolTipText.Split('\n')[1])) == "Low R";
                    };
                    MainWindow.WaitFor(drawnLowOnly, 10, "the area from 305 m, not the one from 4572 m");

                    settings.Set("AirspacesURL", new Uri(broken).AbsoluteUri);
                    MessageBoxes.Answer(() => MainWindow.Item(menu.DropDownItems, "Update collection").PerformClick(), "Yes");
                    MainWindow.Pause(2);   // the parse in the background, failing at the last area
                    MainWindow.WaitFor(drawnLowOnly, 30, "drawn again after the failed update");
                    if (show.Checked != shown) show.PerformClick();
                });
            File.Delete(source);
            File.Delete(broken);
        }
    }
}
