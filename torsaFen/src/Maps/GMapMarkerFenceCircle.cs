/*
 * Draws a circular fence around the marker position with a draggable white handle on its right
 * edge. OnRender converts the radius from meters to pixels using the current map width and stores
 * the handle's screen position. RadiusPicker tests clicks against that stored position, and
 * DragRadius sets the radius to the distance from the center to the drag point.
 */
using System;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerFenceCircle : GMapMarker
    {
        /// <summary>
        /// Whole meters; the constructor and DragRadius drop any fraction.
        /// </summary>
        public int m_fenceRadius;
        private int m_fenceType;
        private GMap.NET.GPoint m_radiusScroller;

        public GMapMarkerFenceCircle(PointLatLng p, double radius, int gf_type)
            : base(p)
        {
            m_fenceRadius = (int)radius;
            m_fenceType = gf_type;
        }

        /// <summary>
        /// Square hit test of picker_offset pixels around the handle position saved by the last
        /// render.
        /// </summary>
        public bool RadiusPicker(int x, int y, int picker_offset = 15)
        {
            //Search Bounds Selector Points for user click
            if (Math.Abs(x - m_radiusScroller.X) < picker_offset)
            {
                if (Math.Abs(y - m_radiusScroller.Y) < picker_offset)
                {
                    return true;
                }
            }
            return false;
        }

        public void DragRadius(PointLatLng pnew)
        {
            //Compute Distance From Original Point
            PointLatLngAlt pold = new PointLatLngAlt(Position.Lat, Position.Lng, 0);
            PointLatLngAlt pn = new PointLatLngAlt(pnew.Lat, pnew.Lng, 0);

            // The floored center-to-drag-point distance becomes the new radius; e.g. 87.9 becomes
            // 87.
            double dist = pold.GetDistance(pn);

            m_fenceRadius = (int)Math.Floor(dist);
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            if (Overlay.Control == null)
                return;

            // The map width in meters is the projection's distance across the control's top edge,
            // times 1000 to convert from kilometers; pixelRatio is then pixels per meter.
            double widthMeters = Overlay.Control.MapProvider.Projection.GetDistance(Overlay.Control.FromLocalToLatLng(0, 0), Overlay.Control.FromLocalToLatLng(Overlay.Control.Width, 0)) * 1000.0;
            double pixelRatio = Overlay.Control.Width / widthMeters;

            // gp lies a full diameter (2 × radius) to the left in pixels, so radpx is the diameter
            // and rad the pixel radius; e.g. 0.5 px/m and a 100 m radius give radpx 100 and rad
            // 50.
            GPoint gp = new GPoint((int)((LocalPosition.X) - (pixelRatio * m_fenceRadius * 2.0)), LocalPosition.Y);
            int radpx = (int)Math.Abs(gp.X - LocalPosition.X);

            int rad = (int)(radpx * 0.5);

            //fill for fence type exclusion
            if (m_fenceType == (int)MISSION_ITEM.FENCE_EXCLUSION) //Exclusion type
            {                
                SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Red));
                g.FillEllipse(brush, LocalPosition.X - rad, LocalPosition.Y - rad, radpx, radpx);
                brush.Dispose();
            }
            
            //circle graph handle
            using (Pen circlePen = new Pen(Color.Red, 2))
                g.DrawArc(circlePen, LocalPosition.X - rad, LocalPosition.Y - rad, radpx, radpx, 0, 360);

            // The handle sits on the circle's right edge, level with the center, and is drawn 12
            // px across; RadiusPicker reads this stored point.
            m_radiusScroller = new GMap.NET.GPoint(LocalPosition.X + rad, LocalPosition.Y);
            g.FillEllipse(Brushes.White, (int)m_radiusScroller.X - 6, (int)m_radiusScroller.Y - 6, 12, 12);
        }
    }
}
