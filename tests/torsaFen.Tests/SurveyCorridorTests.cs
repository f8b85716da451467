using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.MissionStorage;
using Utilities;
using static MAVLink.MAV_CMD;
using static torsaFen.Tests.TestTerrain;

namespace torsaFen.Tests
{
    [TestClass]
    public class SurveyCorridorTests
    {
        /// <summary>Metres east and north of origin.</summary>
        static double[] Local(PointLatLngAlt origin, PointLatLngAlt p)
        {
            // Bearing is in degrees clockwise from north, so sin gives east and cos gives north;
            // e.g. 100 m at 90 degrees is (100, 0).
            double d = origin.GetDistance(p), b = origin.GetBearing(p) * Math.PI / 180;
            return new[] { d * Math.Sin(b), d * Math.Cos(b) };
        }

        static string Commands(IEnumerable<Locationwp> wps)
        {
            // One token per item: W for a waypoint, T plus p1 for a camera trigger distance (T0
            // turns it off), other commands by name.
            return string.Join(" ", wps.Select(w => w.id == (ushort)WAYPOINT ? "W" : w.id == (ushort)DO_SET_CAM_TRIGG_DIST ? "T" + w.p1 : ((MAVLink.MAV_CMD)w.id).ToString()));
        }

        [TestMethod]
        public void SurveyAndCorridorFlyLanesWithCameraTriggers()
        {
            Install();
            Mission mission = MainView.Mission = new Mission();   // the program's mission, not the one a main window of an earlier test draws
            PointLatLngAlt centre = FromHill(-5000, 0);   // flat ground far from the hill
            mission.AddWP(Wp(VTOL_TAKEOFF, -5000, -600, 35));
            mission.AddWP(new Locationwp().Set(centre.Lat, centre.Lng, 100, (ushort)CMDLib.MAV_CMD.SURVEY_GRID));
            var survey = (SurveyMissionItem)mission.Waypoints[1];

            // camera preset Sony A6000 20 mm at 100 m: 117.5 m x 78 m on the ground; 50 % overlap and 60 % sidelap
            Tuple<float, float, float> camera = SeldaTra.CameraPreset.getPresetByName("Sony A6000 20mm");
            survey.Camera.focalLength = camera.Item1;
            survey.Camera.sensorWidth = camera.Item2;
            survey.Camera.sensorHeight = camera.Item3;
            survey.UpdateCameraSettings();
            // 58 is 50 % of 117.5 m and 31 is 40 % of 78 m (60 % sidelap), both rounded down.
            Assert.AreEqual(58, survey.TrigDist);
            Assert.AreEqual(31, survey.Spacing);

            // 200 m square: 7 north-south lanes 31 m apart, flown in turn north and south, camera on over the area
            List<Locationwp> plain = mission.GeneratePlainMission();
            // Per lane: two waypoints, trigger on every 58 m, two waypoints, trigger off.
            string lane = " W W T58 W W T0";
            Assert.AreEqual("VTOL_TAKEOFF DO_CHANGE_SPEED" + string.Concat(Enumerable.Repeat(lane, 7)), Commands(plain));
            Assert.AreEqual(18, plain[1].p2);
            double[][] ends = plain.Where(w => w.id == (ushort)WAYPOINT).Select(w => Local(centre, w.toLatLonAlt())).ToArray();
            for (int k = 0; k < 7; k++)
            {
                // Lanes are centred: k = 0 lies 93 m west, k = 6 93 m east; even lanes go north,
                // odd ones south.
                double east = (k - 3) * 31, north = k % 2 == 0 ? 1 : -1;
                // Four waypoints per lane, so lane k starts at index 4k.
                double[] s = ends[4 * k], sm = ends[4 * k + 1], me = ends[4 * k + 2], e = ends[4 * k + 3];
                foreach (double[] p in new[] { s, sm, me, e })
                    Assert.AreEqual(east, p[0], 0.5, "lane " + k);
                Assert.AreEqual(-100 * north, sm[1], 0.5);
                Assert.AreEqual(100 * north, me[1], 0.5);
                Assert.AreEqual((k == 0 ? -200 : -150) * north, s[1], 0.5, "run-in: the turnaround (50 m), on the first lane twice (lead-in)");
                Assert.AreEqual(150 * north, e[1], 0.5);
            }

            // a footprint per photo, 117.5 m across the lane by 78 m along it
            survey.CalculateFootPrints = true;
            survey.Update();
            Assert.AreEqual(survey.Grid.Count(p => p.Tag == "M"), survey.FootPrints.Count);
            // 7 lanes with photos at 0, 58, 116 and 174 m of each 200 m lane.
            Assert.AreEqual(7 * 4, survey.FootPrints.Count);
            var corners = survey.FootPrints[0].Points.Select(p => new PointLatLngAlt(p.Lat, p.Lng)).ToList();
            // Corner 0 to 3 is the 78 m side, corner 0 to 1 the 117.5 m side.
            Assert.AreEqual(78, corners[0].GetDistance(corners[3]), 1);
            Assert.AreEqual(117.5, corners[0].GetDistance(corners[1]), 1);

            // corridor: the default three points 200 m from south to north, as a grid of two passes 25 m either side
            mission.AddWP(new Locationwp().Set(centre.Lat, centre.Lng, 100, (ushort)CMDLib.MAV_CMD.CORIDOR_SCAN));
            var corridor = (CorridorMissionItem)mission.Waypoints[2];
            corridor.isGrid = true;
            corridor.Overshoot = 30;
            // Overshoot 30 puts run-in and run-out 30 m beyond the corridor ends at 100 m, hence
            // 130 below.
            List<Locationwp> passes = corridor.GenerateWaypoints();
            Assert.AreEqual("DO_CHANGE_SPEED W W T30 W W W T0 W W T30 W W W T0", Commands(passes));
            double[][] points = passes.Where(w => w.id == (ushort)WAYPOINT).Select(w => Local(centre, w.toLatLonAlt())).ToArray();
            // The first pass goes north on the west side, the second returns south on the east
            // side; 0 is the middle vertex.
            double[] eastOf = { -25, -25, -25, -25, -25, 25, 25, 25, 25, 25 }, northOf = { -130, -100, 0, 100, 130, 130, 100, 0, -100, -130 };
            for (int i = 0; i < points.Length; i++)
            {
                Assert.AreEqual(eastOf[i], points[i][0], 0.5, "corridor point " + i);
                Assert.AreEqual(northOf[i], points[i][1], 0.5, "corridor point " + i);
            }
        }
    
        [TestMethod]
        public void GridFollowsAngleSpacingStartCornerAndLaneOrder()
        {
            PointLatLngAlt o = FromHill(-5000, 0);
            var square = new List<PointLatLngAlt> { o.gps_offset(-100, -100), o.gps_offset(-100, 100), o.gps_offset(100, 100), o.gps_offset(100, -100) };
            Func<List<PointLatLngAlt>, string, double[][]> tagged = (grid, tag) => grid.Where(p => p.Tag == tag).Select(p => Local(o, p)).ToArray();

            // angle 90: lanes run east-west, 50 m apart, centred, trigger points every 40 m from the lane start
            List<PointLatLngAlt> g = Grid.CreateGrid(square, 100, 50, 40, 90, 20, 20, 0, 0, 0);
            double[][] sm = tagged(g, "SM"), me = tagged(g, "ME");
            // A 200 m square with lanes 50 m apart gives four lanes at 75, 25, -25 and -75 m
            // north, taken north to south.
            CollectionAssert.AreEqual(new double[] { 75, 25, -25, -75 }, sm.Select(p => Math.Round(p[1])).ToArray());
            Assert.IsTrue(sm.Concat(me).All(p => Math.Abs(Math.Abs(p[0]) - 100) < 0.5), "lanes end on the west and east sides");
            // 200 m / 40 m is 5 intervals, so 6 photos per lane, 4 lanes.
            Assert.AreEqual(4 * 6, g.Count(p => p.Tag == "M"), "photos at 0, 40 ... 200 m of each 200 m lane");
            Assert.AreEqual(40, g[2].GetDistance(g[3]), 0.1);

            g = Grid.CreateGrid(square, 100, 50, 0, 30, 0, 0, 0, 0, 0);   // S SM ME E per lane
            // Modulo 180 treats a lane flown either way as the same bearing.
            Assert.AreEqual(30, g[1].GetBearing(g[2]) % 180, 0.5, "angle is the lanes' bearing");

            // a triangle: every lane starts and ends on its sides, lanes as many as cover its width
            var triangle = new List<PointLatLngAlt> { o.gps_offset(-100, -100), o.gps_offset(0, 100), o.gps_offset(100, -100) };
            g = Grid.CreateGrid(triangle, 100, 30, 0, 0, 0, 0, 0, 0, 0);
            // 7 lanes 30 m apart span 180 m of the 200 m base.
            Assert.AreEqual(7, g.Count(p => p.Tag == "SM"));
            foreach (double[] p in tagged(g, "SM").Concat(tagged(g, "ME")))
                Assert.IsTrue(Math.Abs(p[1] + 100) < 0.5 || Math.Abs(p[1] - (100 - 2 * Math.Abs(p[0]))) < 0.5, "on a side: " + p[0] + "," + p[1]);

            // start corners 0..3: south-west, north-west, north-east, south-east
            for (int start = 0; start < 4; start++)
            {
                double[] first = tagged(Grid.CreateGrid(square, 100, 50, 0, 0, 0, 0, 0, 0, start), "SM")[0];
                Assert.AreEqual(start < 2 ? -75 : 75, first[0], 0.5, "start " + start);
                Assert.AreEqual(start == 0 || start == 3 ? -100 : 100, first[1], 0.5, "start " + start);
            }

            // lane separation 1: every other lane where it can, 0 2 4 1 3 west to east; each lane flown once
            var wide = new List<PointLatLngAlt> { o.gps_offset(-125, -100), o.gps_offset(-125, 100), o.gps_offset(125, 100), o.gps_offset(125, -100) };
            // Turns each lane's east offset into an index: -100 m is 0, 100 m is 4.
            double[] order = tagged(Grid.CreateGrid(wide, 100, 50, 0, 0, 0, 0, 1, 0, 0), "SM").Select(p => Math.Round((p[0] + 100) / 50)).ToArray();
            CollectionAssert.AreEqual(new double[] { 0, 2, 4, 1, 3 }, order);

            // nothing to fly without an area or a lane spacing
            Assert.AreEqual(0, Grid.CreateGrid(square.Take(2).ToList(), 100, 50, 40, 0, 0, 0, 0, 0, 0).Count);
            Assert.AreEqual(0, Grid.CreateGrid(square, 100, 0, 40, 0, 0, 0, 0, 0, 0).Count);

            // corridor path: one pass on the centre line, from the last vertex for start 1, 30 m run-in and run-out
            var line = new List<PointLatLngAlt> { o.gps_offset(0, -100), o, o.gps_offset(100, 0) };
            // Start 1 runs from the last vertex (100, 0) back to (0, -100), each end pushed 30 m
            // outward along its segment.
            double[][] path = Grid.CreatePath(line, 100, 80, 30, 1).Select(p => Local(o, p)).ToArray();
            double[][] expected = { new double[] { 130, 0 }, new double[] { 100, 0 }, new double[] { 0, 0 }, new double[] { 0, -100 }, new double[] { 0, -130 } };
            Assert.AreEqual(5, path.Length);
            for (int i = 0; i < 5; i++)
                Assert.IsTrue(Math.Abs(path[i][0] - expected[i][0]) < 0.5 && Math.Abs(path[i][1] - expected[i][1]) < 0.5, "path point " + i);
        }
    }
}
