/*
 * An editable polygon marker. It holds a list of lat/lng bounds, and because the constructor
 * stores the caller's list itself, edits change that list directly. Each OnRender reprojects the
 * bounds into screen points, edge midpoints and a fill polygon. The pickers test clicks against
 * those last-rendered positions. BoundsPicker selects or deletes a vertex, MidpointsPicker inserts
 * a vertex at the cursor on the clicked edge, and MoveSelectedBound moves the selected vertex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.WindowsForms;
using torsaFen;
using Utilities;
using torsaFen.Properties;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerSurvey : GMapMarker
    {
        readonly int m_wprad = 12;
        /// <summary>
        /// Index into m_bounds of the vertex being dragged; -1 means none.
        /// </summary>
        public int m_selectedIndex = -1;
        /// <summary>
        /// Screen positions from the last ReGenerateBoundPoints. Indices match m_bounds as it was
        /// at that render.
        /// </summary>
        List<GPoint> m_points = new List<GPoint>();
        /// <summary>
        /// Entry i is the midpoint of the edge from vertex i to vertex i+1; the last entry is on
        /// the closing edge from the last vertex back to the first.
        /// </summary>
        List<GPoint> m_midPoints = new List<GPoint>();
        PointF[] m_polygon;
        List<PointLatLngAlt> m_bounds = new List<PointLatLngAlt>();

        /// <summary>
        /// Returns true only when a vertex was deleted; a plain selection returns false. A delete
        /// request with 3 or fewer bounds falls through and selects the vertex instead. The
        /// selection is cleared first, so a click that misses every vertex deselects.
        /// </summary>
        public bool BoundsPicker(int x, int y, int picker_offset = 15, bool doDeletePt = false)
        {
            m_selectedIndex = -1;
            int i = 0;
            foreach (var p in m_points)
            {
                if (Math.Abs(x - p.X) < picker_offset && Math.Abs(y - p.Y) < picker_offset)
                {
                    if(doDeletePt)
                    {
                        // We can never have less than 3 points
                        if(m_bounds.Count > 3)
                        {
                            m_bounds.RemoveAt(i);
                            m_selectedIndex = -1;
                            return true;
                        }
                    }

                    m_selectedIndex = i;
                    return false; // We don't want to drag polygon
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Inserts the cursor position, not the midpoint itself, at i+1, so it lands between the
        /// two ends of edge i. For the closing edge this appends after the last vertex, which is
        /// still on that edge. The screen lists are not refreshed until the next render.
        /// </summary>
        public bool MidpointsPicker(int x, int y, int cusorX, int cursorY, int picker_offset = 15)
        { 
            int i = 0;
            foreach (var p in m_midPoints)
            {
                if (Math.Abs(x - p.X) < picker_offset && Math.Abs(y - p.Y) < picker_offset)
                {
                    PointLatLng cursor = Overlay.Control.FromLocalToLatLng(cusorX, cursorY);
                    var new_point_latlng = new PointLatLngAlt(cursor.Lat, cursor.Lng, 0);
                    m_bounds.Insert(i + 1, new_point_latlng);
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Changes the Lat and Lng of the existing PointLatLngAlt in place, so the caller's list
        /// sees the move.
        /// </summary>
        public void MoveSelectedBound(PointLatLng pnew)
        {
            if(m_selectedIndex < 0)
            {
                return;
            }

            m_bounds[m_selectedIndex].Lat = pnew.Lat;
            m_bounds[m_selectedIndex].Lng = pnew.Lng;
        }

        public GMapMarkerSurvey(List<PointLatLngAlt> bounds, PointLatLng p, string tag) : base(p)
        {
            // The caller's list replaces the empty one, so the two share one list object.
            m_bounds.Clear();
            m_bounds = bounds;
        }

        private void ReGenerateBoundPoints()
        {
            m_points.Clear();
            m_midPoints.Clear();
            m_polygon = new PointF[m_bounds.Count];
            int i = 0;

            foreach (var p in m_bounds)
            {
                var point = (PointLatLng)p;
                // Each bound is placed by its screen offset from the marker's own position, added
                // to LocalPosition. For example, Position at (300,200), a bound at (350,180) and
                // LocalPosition (10,10) give (60,-10).
                var np = new GPoint(LocalPosition.X - (Overlay.Control.FromLatLngToLocal(Position).X - Overlay.Control.FromLatLngToLocal(point).X), LocalPosition.Y - (Overlay.Control.FromLatLngToLocal(Position).Y - Overlay.Control.FromLatLngToLocal(point).Y));
                m_polygon[i++] = new PointF((float)np.X, (float)np.Y);
                m_points.Add(np);
                // Once two points exist, adds the midpoint of the edge just completed; halves are
                // truncated to whole pixels.
                if (i > 1)
                {
                    m_midPoints.Add(m_points[i - 2] + new GPoint((int)((m_points[i - 1].X - m_points[i - 2].X) * 0.5), (int)((m_points[i - 1].Y - m_points[i - 2].Y) * 0.5)));
                }
            }

            // Final missing segment close the gap
            if(m_points.Count > 0)
            {
                // Closes the ring. For points (0,0), (10,0) and (10,10), the midpoints are (5,0),
                // (10,5) and (5,5).
                m_midPoints.Add(m_points[0] + new GPoint((int)((m_points[m_points.Count-1].X - m_points[0].X) * 0.5), (int)((m_points[m_points.Count-1].Y - m_points[0].Y) * 0.5)));
            }
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);
            // A half-size of 6 centres each 12 px handle on its point.
            int rad = (int)(m_wprad * 0.5);
            // Recomputed every frame so hit tests follow zoom and pan.
            ReGenerateBoundPoints();

            using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(50, Color.LightBlue)))
                g.FillPolygon(fillBrush, m_polygon);
            Pen linePen = new Pen(Color.LightGray, 2);
            g.DrawPolygon(linePen, m_polygon);

            foreach(var p in m_points)
            {
                g.FillEllipse(Brushes.White, p.X - rad, p.Y - rad, m_wprad, m_wprad);
            }

            foreach(var p in m_midPoints)
            {
                g.DrawEllipse(linePen, p.X - rad, p.Y - rad, m_wprad, m_wprad);
            }
            linePen.Dispose();
        }
    }
}
