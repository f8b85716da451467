using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;

namespace torsaFen.MissionStorage
{
    /// <summary>
    /// Flight patterns of the survey and corridor items. Every point carries a Tag:
    /// S = pass start (turnaround run-in before the area), SM = mapping starts, M = camera trigger point (survey)
    /// or inner corridor vertex, ME = mapping ends, E = pass end (turnaround run-out after the area).
    /// </summary>
    public static class Grid
    {
        // Earth radius of PointLatLngAlt (GetDistance, newpos, gps_offset), so offsets made there are exact here.
        private const double EarthRadius = 6371000;

        /// <summary>
        /// Lawn-mower pattern over a polygon: lanes spacing metres apart at angle (deg, 0 = north), centred across the
        /// polygon; trigger points every trigDist along each lane; overshoot1/overshoot2 metres of run-in/run-out;
        /// laneSeparation lanes skipped between passes where possible (wide turns); leadIn extra run-in on the first pass;
        /// startPos 0..3 = first corner, going round the area (0: first lane, lane start; 1: first lane, lane end;
        /// 2: last lane, lane end; 3: last lane, lane start).
        /// </summary>
        public static List<PointLatLngAlt> CreateGrid(List<PointLatLngAlt> bounds, double alt, double spacing, double trigDist, double angle, double overshoot1, double overshoot2, int laneSeparation, float leadIn, int startPos)
        {
            return CreateGridFull(bounds, alt, spacing, trigDist, trigDist, angle, overshoot1, overshoot2, laneSeparation, leadIn, startPos);
        }

        /// <summary>
        /// The grid of CreateGrid with the trigger distance given per image axis: trigDistH is the distance between
        /// trigger points along the lanes; across the lanes the photo rows are the lanes (spacing), so trigDistV moves
        /// no point (the only caller passes the same value twice).
        /// </summary>
        public static List<PointLatLngAlt> CreateGridFull(List<PointLatLngAlt> bounds, double alt, double spacing, double trigDistH, double trigDistV, double angle, double overshoot1, double overshoot2, int laneSeparation, float leadIn, int startPos)
        {
            var grid = new List<PointLatLngAlt>();
            // Fewer than three vertices cannot enclose an area, and a spacing of 0 would divide by
            // zero below.
            if (bounds == null || bounds.Count < 3 || spacing <= 0)
            {
                return grid;
            }

            PointLatLngAlt origin = bounds[0];
            // Angle 0 gives d = (0, 1), lanes running north, and n = (1, 0), east. Angle 90 gives
            // d = (1, 0), east, and n = (0, -1), south.
            double a = angle * Math.PI / 180;
            // d = lane direction, n = across the lanes (east, north components)
            double dx = Math.Sin(a), dy = Math.Cos(a), nx = Math.Cos(a), ny = -Math.Sin(a);
            var u = new List<double>();
            var v = new List<double>();
            foreach (PointLatLngAlt p in bounds)
            {
                double[] xy = ToLocal(origin, p);
                // u is the position along the lanes and v the position across them, both in metres
                // from bounds[0].
                u.Add(xy[0] * dx + xy[1] * dy);
                v.Add(xy[0] * nx + xy[1] * ny);
            }

            double vmin = v.Min(), width = v.Max() - vmin;
            // Example: width 230 with spacing 50 gives 4.6, so 5 lanes. Width 100 gives exactly 2,
            // and the slack stops 2.0000001 becoming 3.
            int count = Math.Max(1, (int)Math.Ceiling(width / spacing - 1e-3)); // a lane per spacing, mm slack
            // Centres the lanes. For width 230, (230 - 200) / 2 = 15, so lanes sit 15 m inside
            // each edge: 15, 65, 115, 165, 215.
            double first = vmin + (width - (count - 1) * spacing) / 2;

            var lanes = new List<double[]>(); // { across, from, to }
            for (int k = 0; k < count; k++)
            {
                double lv = first + k * spacing, lo = double.MaxValue, hi = double.MinValue;
                for (int i = 0; i < u.Count; i++)
                {
                    int j = (i + 1) % u.Count;
                    // An edge crosses the lane only if its ends lie on opposite sides. The <= test
                    // counts a vertex lying exactly on the lane once, not twice.
                    if ((v[i] <= lv) == (v[j] <= lv))
                    {
                        continue; // edge does not cross this lane
                    }
                    // The divisor is never zero, because v[i] and v[j] lie on opposite sides of
                    // lv.
                    double cu = u[i] + (lv - v[i]) / (v[j] - v[i]) * (u[j] - u[i]);
                    // The lane spans from the first to the last crossing. On a concave polygon
                    // this includes stretches outside it.
                    lo = Math.Min(lo, cu);
                    hi = Math.Max(hi, cu);
                }
                // Lanes that miss the polygon or only touch a vertex are dropped, so lanes.Count
                // can be below count, even 0.
                if (hi > lo)
                {
                    lanes.Add(new[] { lv, lo, hi });
                }
            }

            if (startPos == 2 || startPos == 3)
            {
                lanes.Reverse();
            }
            // dir -1 flies the first pass from the lane's high end (hi) to its low end.
            int dir = (startPos == 1 || startPos == 2) ? -1 : 1;

            Func<double, double, string, PointLatLngAlt> point = (along, across, tag) =>
                FromLocal(origin, along * dx + across * nx, along * dy + across * ny, alt, tag);

            foreach (int k in LaneOrder(lanes.Count, Math.Max(0, laneSeparation) + 1))
            {
                // Direction alternates on every pass in flying order, even when LaneOrder skips
                // lanes.
                double lv = lanes[k][0], from = dir > 0 ? lanes[k][1] : lanes[k][2], to = dir > 0 ? lanes[k][2] : lanes[k][1];
                // grid is empty only before the first pass, so leadIn lengthens only the first
                // run-in.
                double runIn = overshoot1 + (grid.Count == 0 ? leadIn : 0);
                grid.Add(point(from - dir * runIn, lv, "S"));
                grid.Add(point(from, lv, "SM"));
                if (trigDistH > 0)
                {
                    double length = Math.Abs(to - from);
                    // Example: length 95 with trigDistH 30 puts M at 0, 30, 60 and 90; the first M
                    // coincides with SM. The 1e-6 keeps a point at the very end when the length is
                    // an exact multiple.
                    for (int m = 0; m * trigDistH <= length + 1e-6; m++)
                    {
                        grid.Add(point(from + dir * m * trigDistH, lv, "M"));
                    }
                }
                grid.Add(point(to, lv, "ME"));
                grid.Add(point(to + dir * overshoot2, lv, "E"));
                dir = -dir;
            }

            return grid;
        }

        /// <summary>
        /// One pass along the centre line of the polyline (the camera covers width): S, SM at the first vertex,
        /// M at the inner vertices, ME at the last vertex, E; overshoot metres of run-in/run-out along the end segments.
        /// startPos 1 and 2 fly it from the last vertex.
        /// </summary>
        public static List<PointLatLngAlt> CreatePath(List<PointLatLngAlt> bounds, double alt, float width, double overshoot, int startPos)
        {
            // Passing width as the spacing gives ceil(1 - 1e-3) = 1, a single pass at offset 0.
            return CreateCorridor(bounds, alt, width, width, overshoot, startPos);
        }

        /// <summary>
        /// Passes parallel to the polyline, spacing metres apart and centred on it, as many as cover width; flown
        /// back and forth, each tagged like CreatePath. startPos 0..3 as in CreateGrid (2, 3 begin with the far side lane).
        /// </summary>
        public static List<PointLatLngAlt> CreateCorridor(List<PointLatLngAlt> bounds, double alt, double spacing, float width, double overshoot, int startPos)
        {
            var grid = new List<PointLatLngAlt>();
            if (bounds == null || bounds.Count < 2)
            {
                return grid;
            }

            PointLatLngAlt origin = bounds[0];
            var line = new List<double[]>();
            foreach (PointLatLngAlt p in bounds)
            {
                double[] xy = ToLocal(origin, p);
                // Vertices within 0.01 m (east plus north) of the previous kept vertex are
                // dropped, so no segment has zero length for Unit and Normal.
                if (line.Count == 0 || Math.Abs(xy[0] - line[line.Count - 1][0]) + Math.Abs(xy[1] - line[line.Count - 1][1]) > 0.01)
                {
                    line.Add(xy);
                }
            }
            if (line.Count < 2)
            {
                return grid;
            }

            // Example: width 100 with spacing 30 gives ceil(3.33) = 4 passes at offsets -45, -15,
            // 15 and 45. A spacing of 0 or less flies only the centre line.
            int count = spacing > 0 ? Math.Max(1, (int)Math.Ceiling(width / spacing - 1e-3)) : 1;
            var offsets = Enumerable.Range(0, count).Select(k => (k - (count - 1) / 2.0) * spacing).ToList();
            if (startPos == 2 || startPos == 3)
            {
                offsets.Reverse();
            }
            bool forward = !(startPos == 1 || startPos == 2);

            foreach (double offset in offsets)
            {
                List<double[]> lane = Offset(line, offset);
                if (!forward)
                {
                    lane.Reverse();
                }
                int last = lane.Count - 1;
                // startDir points back from lane[1] past lane[0], and endDir points onward past
                // the last vertex, so S and E extend the end segments.
                double[] startDir = Unit(lane[0], lane[1]), endDir = Unit(lane[last], lane[last - 1]);

                grid.Add(FromLocal(origin, lane[0][0] + startDir[0] * overshoot, lane[0][1] + startDir[1] * overshoot, alt, "S")); // back along the first segment
                grid.Add(FromLocal(origin, lane[0][0], lane[0][1], alt, "SM"));
                for (int i = 1; i < last; i++)
                {
                    grid.Add(FromLocal(origin, lane[i][0], lane[i][1], alt, "M"));
                }
                grid.Add(FromLocal(origin, lane[last][0], lane[last][1], alt, "ME"));
                grid.Add(FromLocal(origin, lane[last][0] + endDir[0] * overshoot, lane[last][1] + endDir[1] * overshoot, alt, "E"));
                forward = !forward;
            }

            return grid;
        }

        /// <summary>
        /// Order of the lanes: each next lane is the nearest unflown one at least minStep lanes away
        /// (the nearest unflown one when none is); minStep 1 gives the plain back-and-forth order.
        /// </summary>
        private static List<int> LaneOrder(int count, int minStep)
        {
            var order = new List<int>();
            var todo = Enumerable.Range(0, count).ToList();
            int current = 0;
            while (todo.Count > 0)
            {
                // The first pick is always lane 0. Example count 5, minStep 2 gives the order 0,
                // 2, 4, 1, 3.
                var far = todo.Where(k => order.Count == 0 ? k == 0 : Math.Abs(k - current) >= minStep).ToList();
                // Ties in distance go to the lower index.
                current = (far.Count > 0 ? far : todo).OrderBy(k => Math.Abs(k - current)).ThenBy(k => k).First();
                order.Add(current);
                todo.Remove(current);
            }
            return order;
        }

        /// <summary>
        /// Polyline moved sideways by offset metres (positive = right of its direction), mitred at the inner vertices.
        /// </summary>
        private static List<double[]> Offset(List<double[]> line, double offset)
        {
            var result = new List<double[]>();
            for (int i = 0; i < line.Count; i++)
            {
                double[] nPrev = i > 0 ? Normal(line[i - 1], line[i]) : null;
                double[] nNext = i < line.Count - 1 ? Normal(line[i], line[i + 1]) : null;
                // At inner vertices n bisects the two segment normals. A full reversal makes them
                // cancel to zero, and that vertex does not move.
                double[] n = nPrev == null ? nNext : nNext == null ? nPrev : Unit(new[] { nPrev[0] + nNext[0], nPrev[1] + nNext[1] }, new[] { 0.0, 0.0 });
                // 1 / cos of the half turn keeps the offset distance on both segments. Example: a
                // 90° turn gives 1 / 0.707 = 1.41. The 0.25 floor caps the mitre at 4 times the
                // offset.
                double scale = nPrev != null && nNext != null ? 1 / Math.Max(0.25, n[0] * nPrev[0] + n[1] * nPrev[1]) : 1;
                result.Add(new[] { line[i][0] + n[0] * offset * scale, line[i][1] + n[1] * offset * scale });
            }
            return result;
        }

        private static double[] Normal(double[] from, double[] to)
        {
            double[] d = Unit(to, from);
            // Turns the direction clockwise, so positive offsets lie to the right of travel: north
            // (0, 1) gives east (1, 0).
            return new[] { d[1], -d[0] };
        }

        /// <summary>Unit vector from b to a (zero when they coincide).</summary>
        private static double[] Unit(double[] a, double[] b)
        {
            double x = a[0] - b[0], y = a[1] - b[1], l = Math.Sqrt(x * x + y * y);
            return l > 0 ? new[] { x / l, y / l } : new[] { 0.0, 0.0 };
        }

        /// <summary>Metres east and north of origin.</summary>
        private static double[] ToLocal(PointLatLngAlt origin, PointLatLngAlt p)
        {
            // Flat projection about origin, about 111195 m per degree of latitude. Longitude is
            // scaled by cos(latitude), and the error grows with distance from origin.
            double k = Math.PI / 180 * EarthRadius;
            return new[] { (p.Lng - origin.Lng) * k * Math.Cos(origin.Lat * Math.PI / 180), (p.Lat - origin.Lat) * k };
        }

        private static PointLatLngAlt FromLocal(PointLatLngAlt origin, double east, double north, double alt, string tag)
        {
            double k = Math.PI / 180 * EarthRadius;
            return new PointLatLngAlt(origin.Lat + north / k, origin.Lng + east / (k * Math.Cos(origin.Lat * Math.PI / 180)), alt, tag);
        }
    }
}
