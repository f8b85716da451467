using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GMap.NET;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class AdsbTests
    {
        [TestMethod]
        public void AdsbButtonShowsTheVehiclesTrafficOnTheMap()
        {
            using (var sim = new VehicleSimRunner())
                MainWindow.Run(main =>
                {
                    MainWindow.Connect(main, sim);
                    MainView._dockMap.MainMap.Position = new PointLatLng(51.0527, 10.3271);   // the stand-in's home
                    var radar = MainView._dockMap.GDMap.radaroverlay;
                    ToolStripItem adsb = main.TopMenuToolStrip.Items["BTN_ADSB"];
                    // On, off, on is the order that could leave two tick handlers on the timer;
                    // the check below counts them.
                    adsb.PerformClick();
                    adsb.PerformClick();
                    adsb.PerformClick();   // on, off, on
                    MainWindow.WaitFor(() => radar.Markers.Count == 2, 10, "the two aircraft near home");
                    // Within 0.2° of latitude and 0.3° of longitude of home.
                    Assert.IsTrue(radar.Markers.All(m => Math.Abs(m.Position.Lat - 51.0527) < 0.2 && Math.Abs(m.Position.Lng - 10.3271) < 0.3));

                    var timer = (Timer)typeof(Modules.ModuleADSB).GetField("adsbTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainView.ADSB);
                    // Private fields by reflection: a rename of adsbTimer, or a second
                    // EventHandler field in Timer, makes this throw.
                    var tick = (Delegate)typeof(Timer).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(f => f.FieldType == typeof(EventHandler)).GetValue(timer);
                    Assert.AreEqual(1, tick.GetInvocationList().Length, "one tick handler after toggling");

                    adsb.PerformClick();
                    Assert.AreEqual(0, radar.Markers.Count, "off clears the traffic");
                });
        }
    }
}
