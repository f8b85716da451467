/*
 * Redraws nearby aircraft on the map's radar overlay once per second from two sources: the ADS-B
 * receiver started in StartADSB_Reader and the MAVLink ADSB_Collection. StartADSB_Reader arms the
 * timer even when the receiver fails to start. In that case rtlSdrEnabled stays false and only
 * MAVLink targets are drawn. StopADSB_Reader halts both the ticks and the receiver.
 */
using ADSBReader;
using torsaFen.Maps;
using MAVLink;
using System;
using System.Linq;

namespace torsaFen.Modules
{
    public class ModuleADSB
    {
        private ADSBReader.ADSBReceiver m_ADSBReceiver;
        private System.Windows.Forms.Timer adsbTimer;
        /// <summary>
        /// Cut-off distance from the map centre, as returned by GetDistance. Targets farther away
        /// get no marker.
        /// </summary>
        private double ADSB_Range;
        public bool rtlSdrEnabled;
        public bool isEnabled
        {
            get { return adsbTimer.Enabled; }
        }
        public ModuleADSB()
        {
            m_ADSBReceiver = new ADSBReader.ADSBReceiver();
            adsbTimer = new System.Windows.Forms.Timer();
            adsbTimer.Enabled = false;
            adsbTimer.Tick += AdsbTimer_Tick;
            ADSB_Range = 50000;
        }

        public void StartADSB_Reader()
        {
            adsbTimer.Enabled = false;
            adsbTimer.Interval = 1000;

            try
            {
                m_ADSBReceiver.Start();
                rtlSdrEnabled = true;
            }
            catch (Exception)
            {
                rtlSdrEnabled = false;
            }
           
            // Enabled whatever the start outcome, so MAVLink targets are still drawn without the
            // receiver.
            adsbTimer.Enabled = true;
        }

        public void StopADSB_Reader()
        {
            adsbTimer.Enabled = false;
            rtlSdrEnabled = false;
            try
            {
                if (m_ADSBReceiver != null)
                {
                    // Exceptions from stopping are swallowed, so the reader always ends up marked
                    // off.
                    m_ADSBReceiver.Stop();
                }
            }
            catch { }
        }

        private void AdsbTimer_Tick(object sender, EventArgs e)
        {
            // Every tick rebuilds all markers from scratch, so aircraft that go stale or out of
            // range disappear on the next tick.
            MainView._dockMap.GDMap.radaroverlay.Clear();
            if (rtlSdrEnabled)
            {
                // Keeps aircraft seen within the last 30 seconds: one last seen 31 s ago is
                // dropped. Sorting by hex address adds markers in a stable order.
                foreach (Aircraft ar in m_ADSBReceiver.Aircraft
                     .Where(a => (DateTime.Now - a.Value.LastSeen).TotalSeconds <= 30)
                     .OrderBy(a => a.Value.HexAddress)
                     .Select(a => a.Value))
                {
                    // Aircraft without a decoded position can't be placed and are skipped.
                    if (ar.Position == null)
                        continue;
                    if (new Utilities.PointLatLngAlt(MainView._dockMap.MainMap.Position.Lat,MainView._dockMap.MainMap.Position.Lng).GetDistance(new Utilities.PointLatLngAlt(ar.Position.Latitude, ar.Position.Longitude)) > ADSB_Range)
                        continue; // skip far away aircraft

                    MainView._dockMap.GDMap.radaroverlay.Markers.Add(new Maps.GMapMarkerADSB(new GMap.NET.PointLatLng(ar.Position.Latitude, ar.Position.Longitude), ar.Heading, ar.HorizontalVelocity,
                        $"{ar.AltitudeMeters}m {ar.Altitude}ft\n" +
                        $"{ar.HorizontalVelocityMs}m/s {ar.HorizontalVelocity}kt\n" +
                        $"{ar.VerticalVelocityMs}m/s {ar.VerticalVelocity}ft/s\n" +
                        $"{ar.Callsign}:{ar.ICAOAddress}"));

                }
            }
            if (MainView.MavInterface.MAV.cs.ADSB_Collection.Count > 0)
            {
                // The lock guards the enumeration against other code that locks the same
                // collection while changing it.
                lock (MainView.MavInterface.MAV.cs.ADSB_Collection)
                foreach(var adsbTarget in MainView.MavInterface.MAV.cs.ADSB_Collection)
                {
                    if (new Utilities.PointLatLngAlt(MainView._dockMap.MainMap.Position.Lat, MainView._dockMap.MainMap.Position.Lng).GetDistance(new Utilities.PointLatLngAlt(adsbTarget.lat / 1e7, adsbTarget.lon / 1e7)) > ADSB_Range)
                        continue; // skip far away aircraft

                    // Example: lat 473977418 gives 47.3977418°, heading 9000 gives 90°, and 1000
                    // cm/s gives about 19.4 kt. These markers get an empty label.
                    MainView._dockMap.GDMap.radaroverlay.Markers.Add(new Maps.GMapMarkerADSB(new GMap.NET.PointLatLng(adsbTarget.lat / 1e7, adsbTarget.lon / 1e7), adsbTarget.heading / 100f, adsbTarget.hor_velocity * 0.0194384f,"")); // degE7, cdeg, cm/s to kt
                }
            }
           
        }

    }
}
