/*
 * Draws a path of radio coverage samples as 5 px line segments. Each segment is blue when its end
 * sample's Signal is positive and red otherwise. Screen points are recomputed on every render by
 * offsetting LocalPosition by the projected pixel difference between the marker position (the
 * first sample) and each sample.
 */
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Collections.Generic;
using System.Drawing;
using Utilities;

namespace torsaFen.Maps
{
    class GMapMarkerRadioLink : GMapMarker
    {
        private PointF[] m_polygon;

        private List<RadioCoverage> m_RadioLink = new List<RadioCoverage>();

        /// <summary>
        /// The list must be non-empty, since the first sample becomes the marker position; it is
        /// held by reference.
        /// </summary>
        public GMapMarkerRadioLink(List<RadioCoverage> RadioLink)
            : base(new PointLatLngAlt((double)RadioLink[0].Lat, (double)RadioLink[0].Lng))
            {
                m_RadioLink.Clear();
                m_RadioLink = RadioLink;
            }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            int count = 0;
            m_polygon = new PointF[m_RadioLink.Count];
            m_RadioLink.ForEach(l =>
            {
                PointLatLng bp = new PointLatLng((double)l.Lat, (double)l.Lng);

                GPoint localPosp = new GPoint(LocalPosition.X - (Overlay.Control.FromLatLngToLocal(Position).X - Overlay.Control.FromLatLngToLocal(bp).X),
                LocalPosition.Y - (Overlay.Control.FromLatLngToLocal(Position).Y - Overlay.Control.FromLatLngToLocal(bp).Y));

                m_polygon[count] = new PointF((float)localPosp.X, (float)localPosp.Y);

                // The first sample only starts the path; each later sample draws a segment from
                // the previous point.
                if (count > 0)
                {
                    g.DrawLine(new Pen(((l.Signal > 0) ? Color.Blue : Color.Red), 5.0f), m_polygon[count - 1], m_polygon[count]);
                }

                count++;

            }
            );
            }
    }
}
