using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.MissionStorage;
using Utilities;
using static MAVLink.MAV_CMD;
using static torsaFen.Tests.TestTerrain;

namespace torsaFen.Tests
{
    [TestClass]
    public class MissionPlanningTests
    {
        static string Commands(Mission mission)
        {
            // Ids with no MAV_CMD name print as numbers.
            return string.Join(" ", mission.Waypoints.Select(w => ((MAVLink.MAV_CMD)w.Waypoint.id).ToString()));
        }

        [TestMethod]
        public void PlanningEditsTheMissionAsTheMapAndListDo()
        {
            Install();
            var mission = new Mission();
            // the map tools: takeoff, a waypoint (at the last navigation altitude), an airspeed action, land
            mission.AddWP(Wp(VTOL_TAKEOFF, -5000, 0, 35), false, true);
            mission.AddWP(Wp(WAYPOINT, -5000, 1000, 100), false, true);
            mission.AddWP(Wp(DO_CHANGE_SPEED, 0, 0, 0, 0, 18), false, false);
            mission.AddWP(Wp(VTOL_LAND, -5000, 1500, 0), false, true);
            // The waypoint was asked for at 100 m, yet it takes the takeoff's 35 m.
            Assert.AreEqual(35, mission.Waypoints[1].Waypoint.alt);
            Assert.AreEqual(Ground, mission.HomePosition.alt, 1);

            // "Add action here > Land start" on the landing: the land start goes right before it, the airspeed action stays
            mission.currentWaypoint = 3;
            // The returned index is where the new item stands.
            int at = mission.InsertWaypointBefore();
            mission.ModifyCommand(at, (ushort)DO_LAND_START);
            Assert.AreEqual("VTOL_TAKEOFF WAYPOINT DO_CHANGE_SPEED DO_LAND_START VTOL_LAND", Commands(mission));

            // "Insert waypoint after" the takeoff: half way to the next navigation point, at the mean altitude
            mission.currentWaypoint = 0;
            Assert.AreEqual(1, mission.InsertWaypointAfter());
            Locationwp mid = mission.Waypoints[1].Waypoint;
            // 500 m is half the 1000 m from the takeoff to the next waypoint.
            Assert.AreEqual(500, mid.toLatLonAlt().GetDistance(FromHill(-5000, 0)), 1);
            // The mean of the takeoff's 35 m and the next waypoint's 35 m.
            Assert.AreEqual(35, mid.alt);

            // dragging the waypoint, then Ctrl+Z and Ctrl+Y
            PointLatLngAlt before = mission.Waypoints[2].Waypoint.toLatLonAlt(), dropped = FromHill(-4800, 900, -1);
            mission.currentWaypoint = 2;
            mission.ModifyPosition(dropped);
            mission.Undo();
            Assert.AreEqual(0, before.GetDistance(mission.Waypoints[2].Waypoint.toLatLonAlt()), 0.01);
            mission.Redo();
            Assert.AreEqual(0, dropped.GetDistance(mission.Waypoints[2].Waypoint.toLatLonAlt()), 0.01);
            // Moving the waypoint keeps its altitude.
            Assert.AreEqual(35, mission.Waypoints[2].Waypoint.alt);

            // the list's move down and delete, then reverse: landing and takeoff swap roles
            mission.SwapWaypoints(2, 3);
            mission.DeleteWaypoint(1);
            // Moving the waypoint down past the airspeed action, then deleting the inserted one,
            // gives this order.
            Assert.AreEqual("VTOL_TAKEOFF DO_CHANGE_SPEED WAYPOINT DO_LAND_START VTOL_LAND", Commands(mission));
            mission.ReverseMission();
            // Reversing flips the items between the ends, while the first and last stay takeoff
            // and landing.
            Assert.AreEqual("VTOL_TAKEOFF DO_LAND_START WAYPOINT DO_CHANGE_SPEED VTOL_LAND", Commands(mission));
            Assert.AreEqual(35, mission.Waypoints[0].Waypoint.alt);
            Assert.AreEqual(0, mission.Waypoints[4].Waypoint.alt);
        }

        // The waypoint card's latitude and longitude boxes: Enter moves the waypoint to the typed coordinate, and to none when empty.
        [TestMethod]
        public void WaypointCardMovesItsWaypointToTheTypedCoordinate()
        {
            Install();
            Mission mission = MainView.Mission = new Mission();
            mission.AddWP(Wp(VTOL_TAKEOFF, -5000, 0, 35), false, true);
            mission.AddWP(Wp(WAYPOINT, -5000, 1000, 100), false, true);
            Type cardType = typeof(MainView).Assembly.GetType("torsaFen.Forms.CustomControls.MissionElementEx");   // as the waypoint list makes it
            using (var card = (Control)Activator.CreateInstance(cardType))
            {
                cardType.GetProperty("WaypointID").SetValue(card, (ushort)1);
                cardType.GetProperty("CommandID").SetValue(card, (ushort)WAYPOINT);
                cardType.GetMethod("UpdateUI").Invoke(card, null);
                // Set before UpdateLayout, so the layout is that of a picked card.
                cardType.GetField("isActive").SetValue(card, true);   // picked in the list
                cardType.GetMethod("UpdateLayout").Invoke(card, null);
                // OnKeyPress is protected; calling it delivers Enter without a real key.
                MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (string box in new[] { "LatInput", "LonInput" })
                {
                    var input = MainWindow.Find<TextBox>(card, box);
                    foreach (string typed in new[] { "10.25", "" })
                    {
                        input.Text = typed;
                        keyPress.Invoke(input, new object[] { new KeyPressEventArgs('\r') });
                        Locationwp wp = mission.Waypoints[1].Waypoint;
                        // The empty entry must leave the 10.25 typed before.
                        Assert.AreEqual(10.25, box == "LatInput" ? wp.lat : wp.lng, box + " \"" + typed + "\"");
                    }
                }
            }
        }
    }
}
