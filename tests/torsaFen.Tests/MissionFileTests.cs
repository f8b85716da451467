using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using torsaFen.MissionStorage;
using Utilities;
using static MAVLink.MAV_CMD;
using static torsaFen.Tests.TestTerrain;

namespace torsaFen.Tests
{
    [TestClass]
    public class MissionFileTests
    {
        /// <summary>
        /// The same folder every run; each test overwrites its files.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "torsaFen-mission-files");

        /// <summary>A mission with every kind of item the files hold: simple items, survey, corridor, polygon and circle fences.</summary>
        internal static Mission Planned()
        {
            Install();
            var mission = new Mission();
            mission.AddWP(Wp(VTOL_TAKEOFF, -5000, -800, 35));
            mission.AddWP(Wp(LOITER_TIME, -5200, -500, 120, 60, 0, 150));
            mission.AddWP(Wp(DO_CHANGE_SPEED, 0, 0, 0, 0, 20, -1));
            // Command 50000 makes a survey item, as the cast below needs; 50001 makes a corridor.
            mission.AddWP(Wp((MAVLink.MAV_CMD)50000, -5000, 0, 100));
            var survey = (SurveyMissionItem)mission.Waypoints[3];
            survey.Bounds.Add(FromHill(-5050, 150));
            survey.Angle = 30;
            survey.Spacing = 40;
            survey.TrigDist = 25;
            survey.Overshoot = 40;
            survey.LaneSeparation = 1;
            survey.GridStartPoint = 2;
            survey.Camera.focalLength = 35;
            mission.AddWP(Wp((MAVLink.MAV_CMD)50001, -4500, 300, 120));
            var corridor = (CorridorMissionItem)mission.Waypoints[4];
            corridor.Bounds.Add(FromHill(-4300, 500));
            corridor.isGrid = true;
            corridor.Width = 120;
            corridor.Overshoot = 20;
            mission.AddWP(Wp(VTOL_LAND, -4800, -900, 0));
            mission.AddFence(Wp((MAVLink.MAV_CMD)5002, -5600, 0, 35));
            mission.AddFence(Wp((MAVLink.MAV_CMD)5004, -4000, -1200, 35, 80));
            // After this the second fence reads back as 5003, not 5004.
            mission.ModifyFence(1, false);
            return mission;
        }

        static void AssertSamePlainMission(Mission expected, Mission actual)
        {
            // Plain missions are compared, so survey and corridor are checked through the items
            // they generate.
            List<Locationwp> a = expected.GeneratePlainMission(), b = actual.GeneratePlainMission();
            Assert.AreEqual(a.Count, b.Count);
            for (int i = 0; i < a.Count; i++)
            {
                Assert.AreEqual(a[i].id, b[i].id, "item " + i);
                // The lat and lng differences are summed, and the sum must stay within 1e-9
                // degrees.
                Assert.AreEqual(0, Math.Abs(a[i].lat - b[i].lat) + Math.Abs(a[i].lng - b[i].lng), 1e-9, "item " + i);
                CollectionAssert.AreEqual(new[] { a[i].alt, a[i].p1, a[i].p2, a[i].p3, a[i].p4 }, new[] { b[i].alt, b[i].p1, b[i].p2, b[i].p3, b[i].p4 }, "item " + i);
            }
        }

        [TestMethod]
        public void SavedPlanReopensUnchangedAndExportsCsv()
        {
            Directory.CreateDirectory(Dir);
            string first = Path.Combine(Dir, "first.plan"), second = Path.Combine(Dir, "second.plan"), csv = Path.Combine(Dir, "export.csv");
            Mission planned = Planned();
            planned.SaveToFile(first);

            var opened = new Mission();
            opened.LoadFromFile(first);
            // 84, 19, 178 and 85 are VTOL_TAKEOFF, LOITER_TIME, DO_CHANGE_SPEED and VTOL_LAND in
            // MAVLink.
            CollectionAssert.AreEqual(new ushort[] { 84, 19, 178, 50000, 50001, 85 }, opened.Waypoints.Select(w => w.Waypoint.id).ToArray());
            CollectionAssert.AreEqual(new ushort[] { 5002, 5003 }, opened.GeoFences.Select(f => f.Waypoint.id).ToArray());
            AssertSamePlainMission(planned, opened);
            for (int i = 3; i <= 4; i++)   // survey and corridor stay about where they were placed (the middle of their points)
                Assert.AreEqual(0, planned.Waypoints[i].Waypoint.toLatLonAlt().GetDistance(opened.Waypoints[i].Waypoint.toLatLonAlt()), 100);
            opened.SaveToFile(second);
            // Saving a reopened mission writes the same text, so load and save lose nothing the
            // file holds.
            Assert.AreEqual(File.ReadAllText(first), File.ReadAllText(second));

            opened.SaveToFile_CSV(csv);
            string[] rows = File.ReadAllLines(csv);
            List<Locationwp> plain = planned.GeneratePlainMission();
            Assert.AreEqual("Waypoint #;Lattitude;Longitude;AMSL(meter);AMSL(feets);", rows[0]);
            // One header row plus one row per plain item.
            Assert.AreEqual(plain.Count + 1, rows.Length);
            // rows[2] is the second plain item, the loiter; its number counts from 1.
            string[] loiter = rows[2].Split(';');
            Assert.AreEqual("2", loiter[0]);
            Assert.AreEqual(plain[1].lat, double.Parse(loiter[1], System.Globalization.CultureInfo.InvariantCulture), 1e-9);
            // AMSL is home's altitude plus the loiter's relative 120 m.
            Assert.AreEqual(planned.HomePosition.alt + 120, float.Parse(loiter[3], System.Globalization.CultureInfo.InvariantCulture), 0.01);
        }

        [TestMethod]
        public void PlanWithoutFenceOpensItsMission()
        {
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, "nofence.plan");
            Mission planned = Planned();
            planned.GeoFences.Clear();
            planned.SaveToFile(file);
            JObject plan = JObject.Parse(File.ReadAllText(file));
            // Removing the key tests a file with no geoFence entry at all, not just an empty one.
            plan.Remove("geoFence");
            File.WriteAllText(file, plan.ToString());

            var opened = new Mission();
            opened.LoadFromFile(file);
            Assert.AreEqual(0, opened.GeoFences.Count);
            AssertSamePlainMission(planned, opened);
        }
    }
}
