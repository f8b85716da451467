using System;
using System.Collections.Generic;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using Utilities;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerCoridor : GMapMarker
    {
        /// <summary>
        /// used for point editing withing Survey grid, not used for marker size
        /// </summary>
        readonly int m_wprad = 12;

        public int m_selectedIndex = -1;

        List<GPoint> m_points = new List<GPoint>();

        List<GPoint> m_midPoints = new List<GPoint>();

        List<PointLatLngAlt> m_bounds = new List<PointLatLngAlt>();

        /// <summary>
        /// Selects the bound point near x,y, or deletes it if requested
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="picker_offset">the margin of error for x,y boundaries to a bound point</param>
        /// <param name="doDeletePt">request the deletion of the bounds</param>
        /// <returns>true if a bound point was deleted</returns>
        public bool BoundsPicker(int x, int y, int picker_offset = 15, bool doDeletePt = false)
        {
            // The hit test runs against screen points from the last render, so it finds nothing
            // before the first OnRender.
            m_selectedIndex = -1;
            int index = 0;
            foreach (GPoint t in m_points)
            {
                if (Math.Abs(x - t.X) < picker_offset && Math.Abs(y - t.Y) < picker_offset)
                {
                    // Removes a point only while more than three remain. Otherwise the hit just
                    // selects it.
                    if (doDeletePt && m_bounds.Count > 3)
                    {
                        // The list is the caller's own, so the removal shows there too.
                        m_bounds.RemoveAt(index);
                        m_selectedIndex = -1;
                        return true;
                    }
                    m_selectedIndex = index;
                    return false;
                }
                index++;
            }

            return false;
        }

        /// <summary>
        /// Insert bounds between existing bounds if clicked
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="picker_offset">the margin of error for x,y boundaries to a bound point</param>
        /// <returns>true if a bound was inserted</returns>
        public bool MidpointsPicker(int x, int y, int cusorX, int cursorY, int picker_offset = 15)
        {
            int index = 0;
            foreach (GPoint t in m_midPoints)
            {
                // Midpoint k sits between bounds k and k+1, so the new bound goes in at k+1. The
                // hit uses x,y, but the new point is placed at the cursor coordinates.
                if (Math.Abs(x - t.X) < picker_offset && Math.Abs(y - t.Y) < picker_offset)
                {
                    var newpoint = Overlay.Control.FromLocalToLatLng(cusorX, cursorY);
                    PointLatLngAlt pnt = new PointLatLngAlt(newpoint.Lat, newpoint.Lng, 0);
                    m_bounds.Insert(index + 1, pnt);
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Changes bound location for point selected
        /// </summary>
        public void MoveSelectedBound(PointLatLng pnew)
        {
            // Does nothing when no bound is selected, or after a deletion.
            if (m_selectedIndex < 0)
                return;

            // Changes the shared point in place, so the caller's bounds move too.
            m_bounds[m_selectedIndex].Lat = pnew.Lat;
            m_bounds[m_selectedIndex].Lng = pnew.Lng;
        }
        /// <summary>
        /// GMapMarker for corridor boundaries
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="p"> </param>
        /// <param name="bounds">Bound points of the corridor</param>
        public GMapMarkerCoridor(List<PointLatLngAlt> bounds, PointLatLng p, string tag) :
            base(p)
        {
            // Clear out bounds so lastgrid boundaries are no longer present
            m_bounds.Clear();            
            // Keeps a reference to the caller's list, not a copy.
            m_bounds = bounds;
        }
        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            // Half the handle diameter, used to centre each 12 px circle on its point.
            int sel = (int)(m_wprad * 0.5);
            m_points.Clear();
            m_midPoints.Clear();

            PointF[] renderPoints = new PointF[m_bounds.Count];
            int i = 0;

            foreach (PointLatLngAlt pnt in m_bounds)
            {
                PointLatLng pntLatLng = pnt; // PointLatLngAlt can't be declare in the Foreach
                // Screen position of each bound relative to the marker: its pixel offset from
                // Position, applied to LocalPosition.
                GPoint gnew = new GPoint(LocalPosition.X - (Overlay.Control.FromLatLngToLocal(Position).X - Overlay.Control.FromLatLngToLocal(pntLatLng).X), LocalPosition.Y - (Overlay.Control.FromLatLngToLocal(Position).Y - Overlay.Control.FromLatLngToLocal(pntLatLng).Y));
                renderPoints[i++] = new PointF((float)gnew.X, (float)gnew.Y);
                m_points.Add(gnew);

                // Midpoints only between consecutive bounds. Unlike the fence, the line is left
                // open with no closing midpoint.
                if (i > 1)
                {
                    m_midPoints.Add(m_points[i - 2] + new GPoint((int)((m_points[i - 1].X - m_points[i - 2].X) * 0.5), (int)((m_points[i - 1].Y - m_points[i - 2].Y) * 0.5)));
                }
            }
            // Used for both the corridor line and the midpoint rings, then disposed after both.
            Pen linePen = new Pen(Color.LightGray, 2);
            g.DrawLines(linePen, renderPoints);

            // draw points
            foreach (GPoint t in m_points)
            {
                g.FillEllipse(Brushes.White, t.X - sel, t.Y - sel, m_wprad, m_wprad);
            }

            // Draw midpoints
            foreach (GPoint t in m_midPoints)
            {
                g.DrawEllipse(linePen, t.X - sel, t.Y - sel, m_wprad, m_wprad);
            }
            linePen.Dispose();
        }
    }
}
