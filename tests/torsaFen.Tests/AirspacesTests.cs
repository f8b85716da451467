using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
            "AC W\nAN Test W\nAH FL100\nAL GND\nV D=+\nV X=50:20:00 N 010:00:00 E\nDB 50:25:00 N 010:00:00 E,50:20:00 N 010:07:50 E";

        // "Update collection": download from the address in the settings, then parse into airspaces.db.
        static List<DataEntry> UpdateAndRead(float latMin, float latMax, float lngMin, float lngMax)
        {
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
            var near = UpdateAndRead(49.9f, 50.05f, 9.95f, 10.2f);
            Assert.AreEqual("Test R", near.Single().AreaName);
            Assert.AreEqual("R", near[0].AreaType);
            Assert.AreEqual("2000ft MSL", near[0].AreaHighest);
            Assert.AreEqual(3, near[0].PolygonsCount);
            Assert.AreEqual(50.0, near[0].Polygons[1].Lat, 1e-4);
            Assert.AreEqual(10.1667, near[0].Polygons[1].Lng, 1e-4);
            Assert.AreEqual(0, AirspacesProvider.Instance.ReadRecords(40, 41, 10, 11).Count);
        }

        [TestMethod]
        public void ParseKeepsRadiiSecondsArcEndsAndTheLastRecordInAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                foreach (string name in new[] { "en-US", "de-DE" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    var areas = UpdateAndRead(49, 51, 9, 11);
                    CollectionAssert.AreEquivalent(new[] { "Test R", "Test CTR", "Test W" }, areas.Select(a => a.AreaName).ToArray(), name);
                    var ctr = areas.Single(a => a.AreaName == "Test CTR").Polygons;   // 2.5 NM around 50°10'30.5"
                    Assert.AreEqual(50.175139 + 0.04159, ctr.Max(p => p.Lat), 0.001, name + ": circle top");
                    Assert.AreEqual(50.175139 - 0.04159, ctr.Min(p => p.Lat), 0.001, name + ": circle bottom");
                    var arc = areas.Single(a => a.AreaName == "Test W").Polygons;
                    Assert.AreEqual(50.3333, arc.Last().Lat, 0.001, name + ": arc end");
                    Assert.AreEqual(10.1306, arc.Last().Lng, 0.001, name + ": arc end");
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
