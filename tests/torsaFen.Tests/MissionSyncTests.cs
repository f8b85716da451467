using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Communication;
using MAVLink;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.MissionStorage;
using Utilities;
using static MAVLink.MAV_CMD;
using static torsaFen.Tests.TestTerrain;

namespace torsaFen.Tests
{
    [TestClass]
    public class MissionSyncTests
    {
        [TestMethod]
        public void UploadedMissionAndFencesDownloadAgain()
        {
            PointLatLngAlt home = FromHill(-5000, -900);
            // The program's link is kept and restored in finally, so later tests find it again.
            MAVLinkInterface link = MainView.MavInterface;
            using (var sim = new VehicleSimRunner("--home", home.Lat + "," + home.Lng + ",100"))
            {
                try
                {
                    MainView.MavInterface = sim.Connect();
                    Mission planned = MainView.Mission = MissionFileTests.Planned();
                    var progress = new ProgressBar();
                    MessageBoxes.Answer(() => planned.UploadWPS(progress), "Yes");   // upload anyway, whatever the checker finds
                    // isDirty clears only when the upload succeeds. The refused upload below
                    // leaves it set.
                    Assert.IsFalse(planned.isDirty, "uploaded");

                    Mission downloaded = MainView.Mission = new Mission();
                    List<string> shown = MessageBoxes.Answer(() => downloaded.DownloadWPS(progress));
                    // No message box is shown during the download.
                    Assert.AreEqual(0, shown.Count, string.Join("\n", shown));
                    List<Locationwp> sent = planned.GeneratePlainMission();
                    // The survey and corridor come back as their plain items, so the counts match
                    // the plain mission.
                    Assert.AreEqual(sent.Count, downloaded.WPcount);
                    for (int i = 0; i < sent.Count; i++)
                    {
                        Locationwp got = downloaded.Waypoints[i].Waypoint;
                        Assert.AreEqual(sent[i].id, got.id, "item " + i);
                        // MISSION_ITEM_INT holds coordinates in 1e-7 degrees, about 1 cm, hence
                        // the 2 cm tolerance.
                        Assert.AreEqual(0, sent[i].toLatLonAlt().GetDistance(got.toLatLonAlt()), 0.02, "item " + i);
                        CollectionAssert.AreEqual(new[] { sent[i].alt, sent[i].p1, sent[i].p2, sent[i].p3, sent[i].p4 }, new[] { got.alt, got.p1, got.p2, got.p3, got.p4 }, "item " + i);
                    }
                    Assert.AreEqual(2, downloaded.GeoFences.Count);
                    GeoFence polygon = downloaded.GeoFences[0], circle = downloaded.GeoFences[1];
                    Assert.AreEqual(5002, polygon.Waypoint.id);
                    Assert.AreEqual(4, polygon.Bounds.Count);
                    for (int i = 0; i < 4; i++)
                        Assert.AreEqual(0, planned.GeoFences[0].Bounds[i].GetDistance(polygon.Bounds[i]), 0.02);
                    Assert.AreEqual(5003, circle.Waypoint.id);
                    // The circle keeps its 80 in p1.
                    Assert.AreEqual(80, circle.Waypoint.p1);
                    Assert.AreEqual(0, planned.GeoFences[1].Waypoint.toLatLonAlt().GetDistance(circle.Waypoint.toLatLonAlt()), 0.02);
                }
                finally
                {
                    MainView.MavInterface.Close();
                    MainView.MavInterface = link;
                }
            }
        }

        // A vehicle that takes the mission items and refuses a circle fence, as the link's other end.
        static void RefuseCircleFences(UdpClient vehicle)
        {
            var parser = new MAVLinkParser();
            var packer = new MAVLinkPacker();
            // Indexed by mission_type: 0 for the mission, 1 for fences.
            var counts = new int[2];
            // Receive fills in the sender, so replies go to the last peer heard.
            IPEndPoint gcs = null;
            Action<MAVLINK_MSG_ID, object> send = (id, payload) => { byte[] frame = packer.Pack((uint)id, payload, 1, 1); vehicle.Send(frame, frame.Length, gcs); };
            // The arguments are (mission type, result), in the opposite order to the struct's
            // fields.
            Action<byte, byte> ack = (type, result) => send(MAVLINK_MSG_ID.MISSION_ACK, new mavlink_mission_ack_t { type = result, mission_type = type });
            try
            {
                while (true)
                {
                    byte[] data = vehicle.Receive(ref gcs);
                    foreach (MAVLinkMessage m in parser.Parse(data, 0, data.Length))
                        if (m.msgid == (uint)MAVLINK_MSG_ID.MISSION_COUNT)
                        {
                            var count = m.ToStructure<mavlink_mission_count_t>();
                            counts[count.mission_type] = count.count;
                            // A count of 0 has nothing to request, so it is acknowledged at once.
                            if (count.count > 0)
                                send(MAVLINK_MSG_ID.MISSION_REQUEST_INT, new mavlink_mission_request_int_t { seq = 0, mission_type = count.mission_type });
                            else
                                ack(count.mission_type, 0);
                        }
                        else if (m.msgid == (uint)MAVLINK_MSG_ID.MISSION_ITEM_INT)
                        {
                            var item = m.ToStructure<mavlink_mission_item_int_t>();
                            // Refusing ends this type's upload with MAV_MISSION_INVALID, whose
                            // name the test expects to see in the message box.
                            if (item.command == (ushort)FENCE_CIRCLE_INCLUSION || item.command == (ushort)FENCE_CIRCLE_EXCLUSION)
                                ack(item.mission_type, (byte)MAV_MISSION_RESULT.MAV_MISSION_INVALID);
                            else if (item.seq + 1 < counts[item.mission_type])
                                send(MAVLINK_MSG_ID.MISSION_REQUEST_INT, new mavlink_mission_request_int_t { seq = (ushort)(item.seq + 1), mission_type = item.mission_type });
                            else
                                ack(item.mission_type, 0);
                        }
                        else if (m.msgid == (uint)MAVLINK_MSG_ID.MISSION_SET_CURRENT)
                            send(MAVLINK_MSG_ID.MISSION_CURRENT, new mavlink_mission_current_t { seq = m.ToStructure<mavlink_mission_set_current_t>().seq });
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        [TestMethod]
        public void UploadFailsWhenTheVehicleRefusesTheCircleFence()
        {
            MAVLinkInterface link = MainView.MavInterface;
            // Port 0 lets the system pick a free port, read back below.
            using (var vehicle = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // A background thread, so it cannot keep the process alive.
                new Thread(() => RefuseCircleFences(vehicle)) { IsBackground = true }.Start();
                try
                {
                    MainView.MavInterface = new MAVLinkInterface { BaseStream = new CommUdp(new byte[0]) { DestPort = ((IPEndPoint)vehicle.Client.LocalEndPoint).Port.ToString() } };
                    MainView.MavInterface.Open(true);
                    Mission planned = MainView.Mission = new Mission();
                    foreach (Locationwp wp in new[] { Wp(VTOL_TAKEOFF, -5000, -800, 35), Wp(WAYPOINT, -5200, -500, 120), Wp(VTOL_LAND, -4800, -900, 0) })
                        planned.AddWP(wp);
                    planned.AddFence(Wp(FENCE_CIRCLE_EXCLUSION, -4000, -1200, 35, 80));
                    List<string> shown = MessageBoxes.Answer(() => planned.UploadWPS(new ProgressBar()), "Yes");
                    CollectionAssert.Contains(shown, "Upload geofence failed: MAV_MISSION_INVALID");
                    // The refused fence keeps the mission marked unsent.
                    Assert.IsTrue(planned.isDirty, "not uploaded");
                }
                finally
                {
                    MainView.MavInterface.Close();
                    MainView.MavInterface = link;
                }
            }
        }
    }
}
