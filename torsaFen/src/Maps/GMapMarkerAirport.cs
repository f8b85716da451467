/*
 * Draws a red, translucent circle around an airport whose ground radius in metres depends on where
 * the airport lies, rescaled to the current map resolution on each render.
 */
using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerAirport : GMapMarker
    {
        public GMapMarker InnerMarker;

        readonly int m_wprad;

        public GMapMarkerAirport(PointLatLng p) :
            base(p)
        {
            m_wprad = 9000;
            if (p.Lng < -25.0)
                m_wprad = 9000;
            // Positions south of 10 degrees south and between 109 and 180 degrees east get 5559
            // instead of 9000; the western-longitude check assigns the same 9000 as the default.
            if (p.Lat < -10.0 && p.Lng > 109.0 && p.Lng < 180.0)
                m_wprad = 5559;

            Size = new System.Drawing.Size(50, 50);
            Offset = new Point(-Size.Width / 2, -Size.Height / 2);
            IsHitTestVisible = false;
            ToolTipMode = MarkerTooltipMode.OnMouseOver;
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            if (m_wprad == 0 || Overlay.Control == null)
                return;

            double width = Overlay.Control.MapProvider.Projection.GetDistance(Overlay.Control.FromLocalToLatLng(0, 0),
                Overlay.Control.FromLocalToLatLng(Overlay.Control.Width, 0)) * 1000.0;

            // Pixels per metre across the visible width: 1000 px spanning 10 km gives 0.1, so a
            // 9000 m radius becomes an 1800 px diameter. Subtracting Offset moves the box back by
            // the 25 px half-size.
            double pxRes = Overlay.Control.Width / width;

            GPoint radiusPoint = new GPoint((int)(LocalPosition.X - (pxRes * m_wprad) * 2), LocalPosition.Y);

            int boundingellipseMinX = LocalPosition.X - Offset.X - (int)(Math.Abs(radiusPoint.X - LocalPosition.X) / 2);

            int boundingellipseMinY = LocalPosition.Y - Offset.Y - (int)Math.Abs(radiusPoint.X - LocalPosition.X) / 2;

            int width2 = (int)Math.Abs(radiusPoint.X - LocalPosition.X);
            int height2 = (int)Math.Abs(radiusPoint.X - LocalPosition.X);

            // Drawing is skipped at zoom 3 or below.
            if (width2 > 0 && width2 < 200000000 && Overlay.Control.Zoom > 3)
            {
                g.DrawEllipse(Pens.Red, boundingellipseMinX, boundingellipseMinY, width2, height2);
                using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(25, Color.Red)))
                    g.FillPie(fillBrush, boundingellipseMinX, boundingellipseMinY,
                        width2, height2, 0, 360);
            }
        }
    }
}
