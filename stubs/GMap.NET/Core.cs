// Stand-in for the GMap.NET library (GMap.NET core): points, the Web-Mercator projection and the global settings.
using System;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public static readonly PointLatLng Empty = new PointLatLng();

        public PointLatLng(double lat, double lng) : this()
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }

        public static bool operator ==(PointLatLng a, PointLatLng b) { return a.Lat == b.Lat && a.Lng == b.Lng; }
        public static bool operator !=(PointLatLng a, PointLatLng b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is PointLatLng && this == (PointLatLng)obj; }
        public override int GetHashCode() { return Lat.GetHashCode() ^ (Lng.GetHashCode() * 31); }
    }

    public struct GPoint
    {
        public GPoint(long x, long y) : this()
        {
            X = x;
            Y = y;
        }

        public long X { get; private set; }
        public long Y { get; private set; }

        public static GPoint operator +(GPoint a, GPoint b) { return new GPoint(a.X + b.X, a.Y + b.Y); }
    }

    public enum AccessMode { ServerAndCache, CacheOnly }

    public enum MouseWheelZoomType { MousePositionWithoutCenter }

    public enum GeoCoderStatusCode { OK, UNKNOWN_ERROR }

    public delegate void MapZoomChanged();

    public class Singleton<T> where T : new()
    {
        static readonly T instance = new T();

        public static T Instance { get { return instance; } }
    }

    /// <summary>Tile access settings; there are no tiles here, so they are only kept.</summary>
    public class GMaps : Singleton<GMaps>
    {
        public AccessMode Mode = AccessMode.ServerAndCache;
        public bool CacheOnIdleRead = true;
        public bool BoostCacheEngine;
    }

    /// <summary>Web-Mercator with 256 px tiles: the map is 256 * 2^zoom pixels wide at a (fractional) zoom.</summary>
    public class PureProjection
    {
        const double MaxLat = 85.05112878;
        const double EarthRadiusKm = 6378.137;

        internal static readonly PureProjection WebMercator = new PureProjection();

        internal static double MapSize(double zoom) { return 256 * Math.Pow(2, zoom); }

        internal void ToPixel(PointLatLng p, double zoom, out double x, out double y)
        {
            double size = MapSize(zoom);
            double s = Math.Sin(Math.Max(-MaxLat, Math.Min(MaxLat, p.Lat)) * Math.PI / 180);
            x = (p.Lng + 180) / 360 * size;
            y = (0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI)) * size;
        }

        internal PointLatLng FromPixel(double x, double y, double zoom)
        {
            double size = MapSize(zoom);
            double lat = 90 - 360 * Math.Atan(Math.Exp((y / size - 0.5) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, x / size * 360 - 180);
        }

        /// <summary>Great-circle distance in km.</summary>
        public double GetDistance(PointLatLng p1, PointLatLng p2)
        {
            double rad = Math.PI / 180;
            double dLat = (p2.Lat - p1.Lat) * rad, dLng = (p2.Lng - p1.Lng) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(p1.Lat * rad) * Math.Cos(p2.Lat * rad) * Math.Pow(Math.Sin(dLng / 2), 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
