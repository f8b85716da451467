using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.MissionStorage;
using Utilities;
using static MAVLink.MAV_CMD;
using static torsaFen.MissionStorage.MissionChecker.MissionCheckerStatus;
using static torsaFen.Tests.TestTerrain;

namespace torsaFen.Tests
{
    [TestClass]
    public class MissionCheckerTests
    {
        // Home 3 km west of the hill, on its foot; mission altitudes are relative to it.
        static readonly Locationwp Home = Wp(WAYPOINT, -3000, 0, 0);

        /// <summary>
        /// For checks where the vehicle's position is not known.
        /// </summary>
        static string Check(float returnAlt, bool rtlLands, params Locationwp[] wps)
        {
            return Check(returnAlt, rtlLands, false, wps);
        }

        /// <summary>Findings "STATUS@id ..." of MissionChecker for wps; vehicleAtHome: the vehicle's position is known (at Home).</summary>
        static string Check(float returnAlt, bool rtlLands, bool vehicleAtHome, params Locationwp[] wps)
        {
            Install();
            Locationwp home = Home;
            // Home's altitude is the ground's, read from srtm after the terrain is installed.
            home.alt = (float)srtm.getAltitude(home.lat, home.lng).alt;
            // Findings other than MISSION_OK are joined, e.g. "MISSION_FAIL_STALL@3 ". Trim drops
            // the last space, and no findings give "".
            return MissionChecker.GetInstance(home, rtlLands, returnAlt).CheckMission(wps.ToList(), vehicleAtHome)
                .Where(r => r.status != MISSION_OK).Aggregate("", (all, r) => all + r.status + "@" + r.WaypointID + " ").Trim();
        }

        [TestMethod]
        public void CheckMissionReportsTerrainFindings()
        {
            Install();
            Mission mission = MainView.Mission = new Mission();   // the program's mission, not the one a main window of an earlier test draws
            foreach (Locationwp wp in new[] { Wp(VTOL_TAKEOFF, -3000, 0, 35), Wp(WAYPOINT, -2500, 0, 100), Wp(WAYPOINT, -2500, 1500, 150), Wp(VTOL_LAND, -3000, 800, 0) })
                mission.AddWP(wp);
            bool ok = true;
            // ok starts true and is overwritten by the check's result.
            List<string> shown = MessageBoxes.Answer(() => ok = mission.PerformMissionCheck());
            Assert.IsTrue(ok);
            CollectionAssert.AreEqual(new[] { "Mission checked successfully." }, shown);

            // Index 2 is the third item.
            mission.ModifyPosition(2, FromHill(-800, 0, 150));   // onto the hill's flank, 150 m over home
            mission.ModifyCommand(1, (ushort)LOITER_TIME);
            mission.ModifyParams(1, 60, 0, 1000);                 // a ring reaching up the hill
            shown = MessageBoxes.Answer(() => ok = mission.PerformMissionCheck(true));
            Assert.IsFalse(ok);
            // Both findings come in one box, numbered in order.
            Assert.AreEqual("Found 2 critical errors. Please fix them before upload.\n1. Possible ground collision at loiter waypoint id: 2.\n" +
                "2. Planned path low over terrain between waypoints: 2 and 3.", shown.Single());
        }

        [TestMethod]
        public void CheckerFlagsMissingStructure()
        {
            // Two items are too few. Structure findings are reported at id 0.
            Assert.AreEqual("MISSION_FAIL_NOT_ENOUGH_WAYPOINTS@0",
                Check(0, false, Wp(VTOL_TAKEOFF, -3000, 0, 35), Wp(VTOL_LAND, -3000, 400, 0)));
            // With rtlLands true, a mission of plain waypoints lacks takeoff, land start and land
            // alike.
            Assert.AreEqual("MISSION_FAIL_NO_TAKEOFF@0 MISSION_FAIL_NO_DO_LAND@0 MISSION_FAIL_NO_LAND@0",
                Check(0, true, Wp(WAYPOINT, -3000, 0, 50), Wp(WAYPOINT, -3200, 0, 50), Wp(WAYPOINT, -3400, 0, 50)));
            // TAKEOFF and LAND count as well as their VTOL forms once DO_LAND_START is there.
            Assert.AreEqual("",
                Check(0, true, Wp(TAKEOFF, -3000, 0, 50), Wp(WAYPOINT, -3200, 0, 50), Wp(DO_LAND_START, 0, 0, 0), Wp(LAND, -3200, 400, 0)));
        }

        [TestMethod]
        public void CheckerFlagsDistances()
        {
            // A 2100 m leg is flagged while 2000 m legs are not (see below). The landing 2000 m
            // from home is flagged on its own.
            Assert.AreEqual("MISSION_FAIL_WP_DISTANCE@1 MISSION_FAIL_LAND_DISTANCE@2",
                Check(0, false, Wp(VTOL_TAKEOFF, -3000, 0, 60), Wp(WAYPOINT, -3000, -2100, 100), Wp(VTOL_LAND, -3000, -2000, 0)));

            var far = new List<Locationwp> { Wp(VTOL_TAKEOFF, -3000, 0, 60) };
            // There are 31 legs of 2000 m, none flagged alone, and with the 2400 m to the landing
            // they total about 64 km, which is.
            for (int i = 1; i <= 31; i++)
                far.Add(Wp(WAYPOINT, -3000, i % 2 == 1 ? -2000 : 0, 100));
            far.Add(Wp(VTOL_LAND, -3000, 400, 0));
            Assert.AreEqual("MISSION_FAIL_TOTAL_DISTANCE@0", Check(0, false, far.ToArray()));

            // With the vehicle at home, a takeoff 40 m from it is flagged.
            Assert.AreEqual("MISSION_FAIL_TAKEOFF_DISTANCE@0",
                Check(0, false, true, Wp(VTOL_TAKEOFF, -3000, 40, 35), Wp(WAYPOINT, -2500, 0, 100), Wp(VTOL_LAND, -3000, 400, 0)));
        }

        [TestMethod]
        public void CheckerFlagsTerrainAndSlope()
        {
            // a leg into the hill, also when an action item stands between the two waypoints
            Assert.AreEqual("MISSION_FAIL_GROUND_CROSSING@3",
                Check(0, false, Wp(VTOL_TAKEOFF, -3000, 0, 35), Wp(WAYPOINT, -2500, 0, 100), Wp(DO_CHANGE_SPEED, 0, 0, 0, 0, 18), Wp(WAYPOINT, -1000, 0, 100), Wp(VTOL_LAND, -2500, 600, 0)));
            // a loiter ring round the hill's top, far below it
            Assert.AreEqual("MISSION_FAIL_LOITER_GROUND_CROSSING@2",
                Check(0, false, Wp(VTOL_TAKEOFF, -3000, 0, 70), Wp(WAYPOINT, -1600, 0, 250), Wp(LOITER_TIME, 0, 0, 200, 60, 0, 100), Wp(VTOL_LAND, -2500, 600, 0)));
            // a climb steeper than 16 degrees
            Assert.AreEqual("MISSION_FAIL_STALL@3",
                Check(0, false, Wp(VTOL_TAKEOFF, -3000, 0, 35), Wp(WAYPOINT, -2500, 0, 100), Wp(WAYPOINT, -2000, 0, 200), Wp(WAYPOINT, -2000, 1000, 500), Wp(VTOL_LAND, -2500, 1000, 0)));
            // returning home at RTL_RETURN_ALT (350 m over home) from the last waypoint hits the hill's side
            Assert.AreEqual("MISSION_FAIL_WP_LOW_RTH@5",
                Check(350, false, Wp(VTOL_TAKEOFF, -3000, 0, 35), Wp(WAYPOINT, -2200, 0, 150), Wp(WAYPOINT, -1000, 1300, 450), Wp(WAYPOINT, 800, 1800, 450),
                    Wp(WAYPOINT, 2000, 800, 200), Wp(WAYPOINT, 2500, -800, 200), Wp(VTOL_LAND, 2500, -1500, 0)));
        }
    }
}
