using GMap.NET;
using System;
using System.Collections.Generic;
using Utilities;

namespace torsaFen
{
    /// <summary>
    /// Radio line of sight along a planned route: every step metres along the route (coarser past 10000 samples), checks the straight line from
    /// the ground station's antenna to the aircraft against SRTM terrain (with the usual 4/3 earth radius for radio).
    /// Route altitudes are relative to the ground station's ground. Terrain with no SRTM data counts as clear.
    /// </summary>
    public class RadioLinkTracer
    {
        private const double AntennaHeight = 2;          // m above the ground station's ground
        private const double TerrainStep = 30;           // m between terrain samples on a sight line
        private const int MaxTerrainSamples = 100;
        private const int MaxRouteSamples = 10000;       // a longer route is sampled more coarsely than step
        private const double RadioEarthRadius = 6371000 * 4.0 / 3;

        /// <summary>
        /// Route samples: Signal 100 when the aircraft is in sight of the ground station, 0 when terrain is in between.
        /// </summary>
        public List<RadioCoverage> RadioLink = new List<RadioCoverage>();

        public RadioLinkTracer(PointLatLng groundStation, List<PointLatLngAlt> route, int step)
        {
            if (route == null || route.Count == 0 || step <= 0)
            {
                return;
            }

            var station = new PointLatLngAlt(groundStation.Lat, groundStation.Lng, 0);
            // Ground elevation at the station. Route altitudes are relative to it, and the antenna
            // sits AntennaHeight above it.
            double ground = srtm.getAltitude(station.Lat, station.Lng).alt, total = 0;
            for (int i = 1; i < route.Count; i++)
            {
                total += route[i - 1].GetDistance(route[i]);
            }
            // This keeps samples near MaxRouteSamples on long routes. For example, 400 km at step
            // 20 gives 400000/10000 = 40 m between samples.
            double stride = Math.Max(step, total / MaxRouteSamples);

            for (int i = 0; i < route.Count; i++)
            {
                // The last point pairs with itself, so its leg has length 0 and yields exactly one
                // sample.
                PointLatLngAlt from = route[i], to = i + 1 < route.Count ? route[i + 1] : route[i];
                double length = from.GetDistance(to), bearing = from.GetBearing(to);
                // The d == 0 clause gives zero-length legs, such as duplicate points, one sample.
                // It also keeps the altitude formula from dividing by zero.
                for (double d = 0; d < length || d == 0; d += stride)
                {
                    PointLatLngAlt at = d == 0 ? from : from.newpos(bearing, d);
                    double alt = ground + from.Alt + (length > 0 ? (to.Alt - from.Alt) * d / length : 0);
                    RadioLink.Add(new RadioCoverage { Lat = (float)at.Lat, Lng = (float)at.Lng, Signal = (ushort)(InSight(station, ground + AntennaHeight, at, alt) ? 100 : 0) });
                }
            }
        }

        private static bool InSight(PointLatLngAlt station, double stationAlt, PointLatLngAlt target, double targetAlt)
        {
            double distance = station.GetDistance(target), bearing = station.GetBearing(target);
            // The count is capped at 100, so long lines get sparser checks. At 6 km, 200 samples
            // become 100, one every 60 m. Under 60 m the loop never runs and the target counts as
            // in sight.
            int samples = Math.Min(MaxTerrainSamples, (int)(distance / TerrainStep));
            for (int j = 1; j < samples; j++)
            {
                double d = distance * j / samples;
                PointLatLngAlt p = station.newpos(bearing, d);
                srtm.altresponce terrain = srtm.getAltitude(p.Lat, p.Lng);
                if (terrain == srtm.altresponce.Invalid)
                {
                    continue;
                }
                // The straight line is lowered by the earth bulge d(D-d)/2R. At the middle of a 20
                // km line that is 10000*10000/(2*8494667), about 5.9 m.
                double sightAlt = stationAlt + (targetAlt - stationAlt) * d / distance - d * (distance - d) / (2 * RadioEarthRadius);
                if (terrain.alt > sightAlt)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
