// Stand-in for Mission Planner's Utilities.PointLatLngAlt: a point in degrees with altitude in metres and great-circle maths.
using System;
using GMap.NET;

namespace Utilities
{
    public class PointLatLngAlt
    {
        const double EarthRadius = 6371000; // metres
        const double Deg = Math.PI / 180;

        public static readonly PointLatLngAlt Zero = new PointLatLngAlt();

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double Alt { get; set; }
        public string Tag { get; set; } = "";

        public PointLatLngAlt() { }
        public PointLatLngAlt(double lat, double lng, double alt = 0, string tag = "")
        {
            Lat = lat; Lng = lng; Alt = alt; Tag = tag;
        }
        public PointLatLngAlt(PointLatLng p) : this(p.Lat, p.Lng) { }
        public PointLatLngAlt(Locationwp wp) : this(wp.lat, wp.lng, wp.alt) { }
        public PointLatLngAlt(PointLatLngAlt p) : this(p.Lat, p.Lng, p.Alt, p.Tag) { }

        public static implicit operator PointLatLng(PointLatLngAlt p) { return new PointLatLng(p.Lat, p.Lng); }
        public static implicit operator PointLatLngAlt(PointLatLng p) { return new PointLatLngAlt(p); }

        public static bool operator ==(PointLatLngAlt a, PointLatLngAlt b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b)); }
        public static bool operator !=(PointLatLngAlt a, PointLatLngAlt b) { return !(a == b); }

        public override bool Equals(object obj)
        {
            var p = obj as PointLatLngAlt;
            return !ReferenceEquals(p, null) && p.Lat == Lat && p.Lng == Lng && p.Alt == Alt && p.Tag == Tag;
        }

        public override int GetHashCode() { return Lat.GetHashCode() ^ (Lng.GetHashCode() * 397) ^ Alt.GetHashCode(); }

        /// <summary>Great-circle (haversine) distance in metres; altitude is ignored.</summary>
        public double GetDistance(PointLatLngAlt p)
        {
            double dLat = (p.Lat - Lat) * Deg, dLng = (p.Lng - Lng) * Deg;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(Lat * Deg) * Math.Cos(p.Lat * Deg) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>Initial bearing to p in degrees 0..360, north = 0, east = 90.</summary>
        public double GetBearing(PointLatLngAlt p)
        {
            double lat1 = Lat * Deg, lat2 = p.Lat * Deg, dLng = (p.Lng - Lng) * Deg;
            double y = Math.Sin(dLng) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLng);
            return (Math.Atan2(y, x) / Deg + 360) % 360;
        }

        /// <summary>The point reached going distance metres along bearing degrees; keeps Alt and Tag.</summary>
        public PointLatLngAlt newpos(double bearing, double distance)
        {
            double lat1 = Lat * Deg, lng1 = Lng * Deg, brg = bearing * Deg, d = distance / EarthRadius;
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
            double lng2 = lng1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
            return new PointLatLngAlt(lat2 / Deg, (lng2 / Deg + 540) % 360 - 180, Alt, Tag);
        }

        /// <summary>The point offset by east and north metres.</summary>
        public PointLatLngAlt gps_offset(double east, double north)
        {
            return newpos(Math.Atan2(east, north) / Deg, Math.Sqrt(east * east + north * north));
        }
    }
}
