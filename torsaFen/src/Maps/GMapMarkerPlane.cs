/*
 * Draws the aircraft icon at its position, rotated by the map bearing and the given heading. When
 * a positive takeoff minimum distance is given, it also draws a shaded half-disc of that radius in
 * meters. The marker cannot be hit-tested and never shows a tooltip, so it is display-only.
 */
using System;
using System.Drawing;

using GMap.NET;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.WindowsForms;
using torsaFen;
using torsaFen.Properties;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerPlane : GMapMarker
    {
        readonly Bitmap m_icon = Resources.planetracker;

        /// <summary>
        /// Heading in degrees, used both for the icon rotation and for the half-disc start angle.
        /// </summary>
        readonly float m_heading;
        readonly float m_takeoffMinDistance;
        readonly bool m_drawSafetyRadius = true;

        public GMapMarkerPlane(PointLatLng p, float heading, float takeoff_min_distance = 0) : base(p)
        {
            m_heading = heading;

            IsHitTestVisible = false;

            ToolTipMode = MarkerTooltipMode.Never;

            m_takeoffMinDistance = takeoff_min_distance;

            // The safety half-disc is drawn only when the distance is positive.
            m_drawSafetyRadius = takeoff_min_distance > 0 ? true : false;

            Size = m_icon.Size;
        }


        public override void OnRender(Graphics g)
        {
            if(m_drawSafetyRadius)
            {
                // Convert takeoff min distance (meters) to pixels
                double distanceMeters = Overlay.Control.MapProvider.Projection.GetDistance(Overlay.Control.FromLocalToLatLng(0, 0), Overlay.Control.FromLocalToLatLng(Overlay.Control.Width, 0)) * 1000;//Get ground distance in meters
                double pixelDensity = Overlay.Control.Width / distanceMeters;//Pixel/meter
                // Same meters-to-pixels conversion as the loiter ring: the meters spanned by the
                // control width give pixels per meter, and twice the distance gives the diameter
                // in pixels.
                GPoint radPointTmp = new GPoint((int)(LocalPosition.X - (pixelDensity * (m_takeoffMinDistance * 2.0f))), LocalPosition.Y);
                int diameterPx = (int)Math.Abs((double)(radPointTmp.X - LocalPosition.X));
                int radiusPx = diameterPx / 2;

                // MinTakeoffDistance
                using (SolidBrush safetyBrush = new SolidBrush(Color.FromArgb(50, Color.Black)))
                    g.FillPie(safetyBrush ,LocalPosition.X - radiusPx, LocalPosition.Y - radiusPx, diameterPx, diameterPx, 180 + m_heading, 180f);
                // The outline uses the same angles as the fill: GDI+ angles run clockwise from the
                // positive x axis, so the 180-degree sweep starts at 180 plus heading.
                g.DrawArc(Pens.Black, LocalPosition.X - radiusPx, LocalPosition.Y - radiusPx, diameterPx, diameterPx, 180 + m_heading, 180f);
            }

            // The current transform is saved so it can be restored after the rotations, leaving
            // the Graphics unrotated for whatever is drawn next.
            var transform = g.Transform;
            g.TranslateTransform(LocalPosition.X, LocalPosition.Y);
            // First undoes the map bearing, then applies the heading, both rotating about the
            // marker position set by the translate.
            g.RotateTransform(-Overlay.Control.Bearing);
            
            //We don't really know if we we have geographical heading (if we use yaw we DO have geographical heading)
            try
            {
                g.RotateTransform(m_heading);
            } 
            catch
            {

            }

            // Centres the icon on the position, with an extra 12 px shift to the left.
            g.DrawImageUnscaled(m_icon, (m_icon.Width / -2) - 12, m_icon.Height / -2);
            g.Transform = transform;
            transform.Dispose();
        }

    }
}
