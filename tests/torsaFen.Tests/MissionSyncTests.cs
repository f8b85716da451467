using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.MissionStorage;
using Utilities;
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
            MAVLinkInterface link = MainView.MavInterface;
            using (var sim = new VehicleSimRunner("--home", home.Lat + "," + home.Lng + ",100"))
            {
                try
                {
                    MainView.MavInterface = sim.Connect();
                    Mission planned = MainView.Mission = MissionFileTests.Planned();
                    var progress = new ProgressBar();
                    MessageBoxes.Answer(() => planned.UploadWPS(progress), "Yes");   // upload anyway, whatever the checker finds
                    Assert.IsFalse(planned.isDirty, "uploaded");

                    Mission downloaded = MainView.Mission = new Mission();
                    List<string> shown = MessageBoxes.Answer(() => downloaded.DownloadWPS(progress));
                    Assert.AreEqual(0, shown.Count, string.Join("\n", shown));
                    List<Locationwp> sent = planned.GeneratePlainMission();
                    Assert.AreEqual(sent.Count, downloaded.WPcount);
                    for (int i = 0; i < sent.Count; i++)
                    {
                        Locationwp got = downloaded.Waypoints[i].Waypoint;
                        Assert.AreEqual(sent[i].id, got.id, "item " + i);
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
    }
}
