/*
 * Holds a fence zone: a polygon in Bounds, or a circle centred on Waypoint with radius p1.
 * CheckGeofenceViolation picks the test from Waypoint.id and inverts the inside result for
 * inclusion fences versus exclusion fences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;

namespace torsaFen.MissionStorage
{
    public class GeoFence : IDisposable
    {
        public List<PointLatLngAlt> Bounds { get; set; }

        public Locationwp Waypoint { get; set; }

        public GeoFence() : base()
        {
            Bounds = new List<PointLatLngAlt>();
        }

        public GeoFence(Locationwp wp)
        {
            Bounds = new List<PointLatLngAlt>();
            Waypoint = wp;
        }

        public GeoFence(PointLatLngAlt p, int offset = 100)
        {
            Bounds = new List<PointLatLngAlt>();
            // The corners are added in order around a square of side 2*offset centred on p.
            Bounds.Add(p.gps_offset(-offset, -offset));
            Bounds.Add(p.gps_offset(-offset, offset));
            Bounds.Add(p.gps_offset(offset, offset));
            Bounds.Add(p.gps_offset(offset, -offset));
        }

        /// <summary>
        /// Validate if point trespasses the zone or not
        /// </summary>
        /// <param name="point"></param>
        /// <returns>True for violation, False otherwise</returns>
        public bool CheckGeofenceViolation(PointLatLngAlt point) 
        {
            // An inclusion fence violates when the point is outside, and an exclusion fence when
            // it is inside.
            switch (Waypoint.id)
            {
                case (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION:
                    // Allow Inside
                    if (IsPointInPolygon(point))
                        return false;
                    return true;
                case (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION:
                    // Prohibited Inside
                    if (IsPointInPolygon(point))
                        return true;
                    return false;
                case (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION:
                    // Allow inside
                    if (IsPointInCircle(point, Waypoint.p1))
                        return false;
                    return true;
                case (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION:
                    // Prohibited inside
                    if (IsPointInCircle(point, Waypoint.p1))
                        return true;
                    return false;
                default:
                    // An unrecognised command id counts as a violation.
                    return true;
            }
        }

        private bool IsPointInPolygon(PointLatLngAlt testPoint)
        {
            bool result = false;
            // j trails i, starting at the last vertex, so the edge from the last vertex back to
            // the first is tested too. With an empty Bounds, the result is false.
            int j = Bounds.Count() - 1;
            for (int i = 0; i < Bounds.Count(); i++)
            {
                // The edge must straddle the point's Lng, with one end strictly below it and the
                // other at or above it. This keeps the division below from ever dividing by zero.
                if (Bounds[i].Lng < testPoint.Lng && Bounds[j].Lng >= testPoint.Lng || Bounds[j].Lng < testPoint.Lng && Bounds[i].Lng >= testPoint.Lng)
                {
                    // Finds the edge's Lat at the test Lng and toggles the result when that Lat is
                    // below the point. An odd number of crossings means the point is inside.
                    if (Bounds[i].Lat + (testPoint.Lng - Bounds[i].Lng) / (Bounds[j].Lng - Bounds[i].Lng) * (Bounds[j].Lat - Bounds[i].Lat) < testPoint.Lat)
                    {
                        result = !result;
                    }
                }
                j = i;
            }
            return result;
        }

        private bool IsPointInCircle(PointLatLngAlt testPoint, float radius) {
            // A point exactly on the circle counts as inside.
            if (Waypoint.toLatLonAlt().GetDistance(testPoint) <= radius) { return true; }
            return false;
        }

        public void Dispose()
        {
            Bounds.Clear();
            Bounds.TrimExcess();
            GC.Collect();
        }
    }
}
