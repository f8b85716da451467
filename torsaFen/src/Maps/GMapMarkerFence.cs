/*
 * Draws an editable polygon fence and supports click and drag editing through hit tests. The
 * marker keeps the caller's list of corner points itself, so inserts, removals and moves change
 * that list. Each OnRender converts the corners to screen points and rebuilds the corner handles,
 * the midpoint handles and the polygon. The pickers test clicks against the screen points from the
 * last render. BoundsPicker sets the selected index that MoveSelectedBound uses while dragging,
 * and MidpointsPicker adds a corner that splits the clicked edge.
 */
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerFence : GMapMarker
    {
        private readonly int m_fenceType;

        private readonly int m_wprad = 12;
        /// <summary>
        /// -1 means no corner is selected; BoundsPicker sets it and MoveSelectedBound reads it.
        /// </summary>
        public int m_selectedIndex = -1;
        /// <summary>
        /// Screen positions of the corners in the same order as m_bounds, so an index here is also
        /// an index into m_bounds.
        /// </summary>
        private List<GPoint> m_points = new List<GPoint>();
        /// <summary>
        /// Midpoint k lies between corner k and corner k+1; the last one sits on the closing edge
        /// from the last corner back to the first.
        /// </summary>
        private List<GPoint> m_midPoints = new List<GPoint>();
        private PointF[] m_polygon;
        private List<PointLatLngAlt> m_bounds = new List<PointLatLngAlt>();

        /// <summary>
        /// The first corner becomes the marker position, so bounds must not be empty. The list is
        /// held by reference, so edits made here are seen by the caller.
        /// </summary>
        public GMapMarkerFence(List<PointLatLngAlt> bounds, string tag, int gf_type)
            : base(bounds[0])
        {
            m_bounds.Clear();
            m_bounds = bounds;

            m_fenceType = gf_type;
        }

        /// <summary>
        /// Returns true only when a corner is deleted. A hit within picker_offset pixels on both
        /// axes (a square, not a circle) selects the first matching corner and returns false. With
        /// doDeletePt and more than three corners, the hit removes that corner instead and clears
        /// the selection. With exactly three corners, a delete click only selects.
        /// </summary>
        public bool BoundsPicker(int x, int y, int picker_offset = 15, bool doDeletePt = false)
        {
            //Search Bounds Selector Points for user click

            m_selectedIndex = -1;
            int count = 0;
            foreach (GPoint p in m_points)
            {
                if (Math.Abs(x - p.X) < picker_offset)
                {
                    if (Math.Abs(y - p.Y) < picker_offset)
                    {
                        if (doDeletePt && m_bounds.Count > 3) //Cannot Allow no bounds to exist (min of 3 bound points)
                        {
                            m_bounds.RemoveAt(count);
                            m_selectedIndex = -1;
                            return true;
                        }
                        else
                        {
                            m_selectedIndex = count;

                            return false;
                        }
                    }
                }
                count++;
            }
            return false;
        }

        /// <summary>
        /// x and y are tested against the midpoints from the last render, while cusorX and cursorY
        /// give the new corner's position, at altitude 0. A hit on midpoint k inserts at index k+1,
        /// splitting the edge from corner k. For the closing midpoint the insert lands at the end
        /// of the list, which is still on the closing edge.
        /// </summary>
        public bool MidpointsPicker(int x, int y, int cusorX, int cursorY, int picker_offset = 15)
        {
            //Search Bounds Selector Points for user click

            int count = 0;
            foreach (GPoint p in m_midPoints)
            {
                if (Math.Abs(x - p.X) < picker_offset)
                {
                    if (Math.Abs(y - p.Y) < picker_offset)
                    {
                        PointLatLng newLocation = Overlay.Control.FromLocalToLatLng(cusorX, cursorY);
                        PointLatLngAlt pnew = new PointLatLngAlt(newLocation.Lat, newLocation.Lng, 0);
                        m_bounds.Insert(count + 1, pnew);

                        return true;
                    }
                }
                count++;
            }
            return false;
        }

        /// <summary>
        /// Writes into the selected corner object, so the caller's list sees the move; altitude is
        /// kept. Does nothing when no corner is selected.
        /// </summary>
        public void MoveSelectedBound(PointLatLng pnew)
        {
            if (m_selectedIndex < 0)
                return;

            m_bounds[m_selectedIndex].Lat = pnew.Lat;
            m_bounds[m_selectedIndex].Lng = pnew.Lng;
        }

        /// <summary>
        /// Each corner's screen point is LocalPosition offset by the pixel difference between the
        /// projected marker position and the projected corner. At least one corner is required, as
        /// the closing midpoint reads m_points[0].
        /// </summary>
        private void ReGenerateBoundPoints()
        {
            m_points.Clear();
            m_midPoints.Clear();
            m_polygon = new PointF[m_bounds.Count];
            int i = 0;
            foreach (var b in m_bounds)
            {
                PointLatLng bp = b;

                //Above generates the lat lng bounds, but we need LocalPositions (2D points)

                GPoint localPosp = new GPoint(LocalPosition.X - (Overlay.Control.FromLatLngToLocal(Position).X - Overlay.Control.FromLatLngToLocal(bp).X),
                    LocalPosition.Y - (Overlay.Control.FromLatLngToLocal(Position).Y - Overlay.Control.FromLatLngToLocal(bp).Y));

                m_polygon[i++] = new System.Drawing.PointF((float)localPosp.X, (float)localPosp.Y);
                m_points.Add(localPosp);

                // From the second corner on, the midpoint of the edge from the previous corner is
                // added, with each half step truncated to int; e.g. corners (0,0) and (10,5) give
                // (5,2).
                if (i > 1)
                {
                    m_midPoints.Add(m_points[i - 2] + new GPoint((int)((m_points[i - 1].X - m_points[i - 2].X) * 0.5), (int)((m_points[i - 1].Y - m_points[i - 2].Y) * 0.5)));
                }
            }

            //Final One, needed to connect to the first in list
            m_midPoints.Add(m_points[0] + new GPoint((int)((m_points[m_points.Count - 1].X - m_points[0].X) * 0.5), (int)((m_points[m_points.Count - 1].Y - m_points[0].Y) * 0.5)));
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            int rad = (int)(m_wprad * 0.5);

            // Rebuilt on every render so the handles follow pans, zooms and edits to the corners.
            ReGenerateBoundPoints();

            //Fill The Polygon if exclusion zone
            if (m_fenceType == (int)MISSION_ITEM.FENCE_EXCLUSION) //Exclusion type
            {
                //Draw fill
                SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Red));
                g.FillPolygon(brush, m_polygon);
                brush.Dispose();
            }

            //Draw Polygon
            using (Pen polygonPen = new Pen(Color.Red, 2))
                g.DrawPolygon(polygonPen, m_polygon);

            //Draw corner 
            foreach (GPoint p in m_points)
            {
                g.FillEllipse(Brushes.White, (float)p.X - rad, (float)p.Y - rad, m_wprad, m_wprad);
            }

            // Corners are drawn as filled white dots and midpoints as hollow gray rings, both 12
            // px across and centred by subtracting rad (6).
            Pen midPointPen = new Pen(Color.LightGray, 2);
            foreach (GPoint p in m_midPoints)
            {
                g.DrawEllipse(midPointPen, (float)p.X - rad, (float)p.Y - rad, m_wprad, m_wprad);
            }
            midPointPen.Dispose();
        }
    }
}
