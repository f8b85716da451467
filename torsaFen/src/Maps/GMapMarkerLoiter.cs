/*
 * Draws a waypoint marker on a GMap.NET map with a loiter ring around it. The ring is either a
 * circle with an arrowhead, whose direction comes from the sign of the radius, or a figure-eight
 * pattern rotated by the loiter yaw whenever the yaw is not NaN. The constructor renders the
 * caption once into a static bitmap cache keyed by caption text, and OnRender draws from that
 * cache. OnRender also records where the radius handle is on screen, so RadiusPicker only gives a
 * meaningful result after at least one render. DragRadius then rewrites the radius from a dragged
 * map position.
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
    public class GMapMarkerLoiter : GMapMarker
    {
        /// <summary>
        /// Shared by every loiter marker: each distinct caption text is rendered once into a 100x40
        /// ARGB bitmap and reused by all later markers with the same caption.
        /// </summary>
        static private Dictionary<string, Bitmap> m_fontBitmaps = new Dictionary<string, Bitmap>();
        private readonly string m_caption = "";
        private readonly int m_waypointId;
        /// <summary>
        /// Loiter radius in whole meters, where the sign carries the direction: negative draws the
        /// arrow counter-clockwise. Zero skips the ring and the handle entirely.
        /// </summary>
        public int m_loiterRadius;
        /// <summary>
        /// Loiter yaw in degrees; NaN selects the plain circle-with-arrow pattern instead of the
        /// figure eight.
        /// </summary>
        public float m_loiterYaw;

        private bool m_isEditable;
        /// <summary>
        /// Screen position of the radius handle, written only by OnRender when the marker is
        /// editable and the radius is nonzero. Until then it keeps its previous value, or (0,0).
        /// </summary>
        private GPoint m_radiusScroller;

        public GMapMarkerLoiter(PointLatLng p, double loiterRadius, int waypointId, string caption, float loiterYaw, bool isEditable = true)
            : base(p)
        {
            // The cast truncates toward zero, so 45.9 becomes 45 and -45.9 becomes -45.
            m_loiterRadius = (int)loiterRadius;
            m_waypointId = waypointId;
            m_caption = caption;
            m_loiterYaw = loiterYaw;
            m_isEditable = isEditable;

            Font captionFont = SystemFonts.DefaultFont;
            // Only the first marker created with a given caption draws the bitmap; later markers
            // with the same text reuse the cached one.
            if(!m_fontBitmaps.ContainsKey(caption))
            {
                Bitmap captionBitmap = new Bitmap(100, 40, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(captionBitmap))
                {
                    SizeF size = graphics.MeasureString(caption, captionFont);
                    graphics.DrawString(caption, captionFont, Brushes.White, new PointF(0,0));
                }
                m_fontBitmaps[caption] = captionBitmap;
            }
        }

        /// <summary>
        /// Hit test is a square rather than a circle around the handle. With the default offset 15,
        /// a click 14 px right and 14 px up still hits, while a click 15 px away on either axis
        /// misses.
        /// </summary>
        public bool RadiusPicker(int x, int y, int picker_offset = 15)
        {
            if (Math.Abs(x - m_radiusScroller.X) < picker_offset && Math.Abs(y - m_radiusScroller.Y) < picker_offset)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the radius magnitude to the ground distance between the marker and the dragged
        /// point while keeping the old sign. For example, a point 87.6 m away with radius -50 gives
        /// floor(87.6)=87 times -1 = -87. A radius of 0 stays 0, because Math.Sign(0) is 0.
        /// </summary>
        public void DragRadius(PointLatLng pnew)
        {
            var wp = new PointLatLngAlt(Position.Lat, Position.Lng, 0);
            var handle = new PointLatLngAlt(pnew.Lat, pnew.Lng, 0);
            
            var loiter_radius = wp.GetDistance(handle);
            m_loiterRadius = (int)Math.Floor(loiter_radius) * Math.Sign(m_loiterRadius);
        }

        /// <summary>
        /// Standard 2D rotation of pt about anchor. Because screen y grows downward, a positive
        /// angle turns points clockwise on screen. Results are truncated to whole pixels.
        /// </summary>
        private Point rotatePoint(Point pt, Point anchor, float angle /* in radians */ )
        {
            float x = (float)( anchor.X + (pt.X - anchor.X) * Math.Cos(angle) - (pt.Y - anchor.Y) * Math.Sin(angle) );
            float y = (float)( anchor.Y + (pt.X - anchor.X) * Math.Sin(angle) + (pt.Y - anchor.Y) * Math.Cos(angle) );
            return new Point((int)x, (int)y);
        }

        /// <summary>
        /// Each lobe is one cubic Bezier that starts and ends at the centre, with two diagonal
        /// control points at 1.35 times the radius. The result is a figure eight across the
        /// horizontal axis. Two small triangles sit at plus and minus the radius on that axis.
        /// Every point is rotated about the centre by the loiter yaw.
        /// </summary>
        private void Draw8ShapePattern(Graphics g, int t_radius)
        {
            Pen circlePen = new Pen(Color.FromArgb(150, 200, 200, 200), 8);
            SolidBrush arrowBrush = new SolidBrush(Color.FromArgb(150, 200, 200, 200));

            // Coordinates of infinity shape
            int vertex_length = (int)(t_radius * 1.35f);
            Point[] shape8_L = new Point[]
            {
                new Point(LocalPosition.X, LocalPosition.Y),
                new Point(LocalPosition.X - vertex_length, LocalPosition.Y + vertex_length),
                new Point(LocalPosition.X - vertex_length, LocalPosition.Y - vertex_length),
                new Point(LocalPosition.X, LocalPosition.Y),
            };
            Point[] shape8_R = new Point[]
            {
                new Point(LocalPosition.X, LocalPosition.Y),
                new Point(LocalPosition.X + vertex_length, LocalPosition.Y + vertex_length),
                new Point(LocalPosition.X + vertex_length, LocalPosition.Y - vertex_length),
                new Point(LocalPosition.X, LocalPosition.Y),
            };

            // The yaw is in degrees and is converted to radians inside each rotatePoint call.
            float angle = m_loiterYaw;
            for(int i = 0; i < 4; i++)
            {
                shape8_L[i] = rotatePoint(shape8_L[i], new Point(LocalPosition.X, LocalPosition.Y), angle*(3.1415926f/180) );
                shape8_R[i] = rotatePoint(shape8_R[i], new Point(LocalPosition.X, LocalPosition.Y), angle*(3.1415926f/180) );
            }
            g.DrawBeziers(circlePen, shape8_L);
            g.DrawBeziers(circlePen, shape8_R);
            circlePen.Dispose();

            // Coordinates of orientation arrows
            int r = 10;
            Point[] arrowTriangleLeft = new Point[]
            {
                new Point(LocalPosition.X - t_radius, LocalPosition.Y - 5),
                new Point(LocalPosition.X - t_radius - r, LocalPosition.Y + r),
                new Point(LocalPosition.X - t_radius + r, LocalPosition.Y + r),
            };

            Point[] arrowTriangleRight = new Point[]
            {
                new Point(LocalPosition.X + t_radius, LocalPosition.Y - 5),
                new Point(LocalPosition.X + t_radius - r, LocalPosition.Y + r),
                new Point(LocalPosition.X + t_radius + r, LocalPosition.Y + r),
            };

            for(int i = 0; i < 3; i++)
            {
                arrowTriangleLeft[i]  = rotatePoint(arrowTriangleLeft[i],  new Point(LocalPosition.X, LocalPosition.Y), angle*(3.1415926f/180));
                arrowTriangleRight[i] = rotatePoint(arrowTriangleRight[i], new Point(LocalPosition.X, LocalPosition.Y), angle*(3.1415926f/180));
            }

            g.FillPolygon(arrowBrush, arrowTriangleLeft);
            g.FillPolygon(arrowBrush, arrowTriangleRight);
            arrowBrush.Dispose();
        }

        /// <summary>
        /// Drawing order is the ring pattern and handle (only when the radius is nonzero), then the
        /// filled waypoint disc with its orange ring, then the cached caption on top.
        /// </summary>
        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

			if (Overlay.Control == null)
			{
				return;
			}
			
            // The waypoint is highlighted when its id equals NextWaypoint minus one.
            int currWp = MainView.MavInterface.MAV.cs.NextWaypoint - 1; //Used to highlight the wp you're moving towards
            Brush brush = (m_waypointId == currWp)?Brushes.LimeGreen:Brushes.Black;

            if (m_loiterRadius != 0)
            {
                // Convert loiter radius (meters) to pixels
                double distanceMeters = Overlay.Control.MapProvider.Projection.GetDistance(Overlay.Control.FromLocalToLatLng(0, 0), Overlay.Control.FromLocalToLatLng(Overlay.Control.Width, 0)) * 1000;//Get ground distance in meters
                double pixelDensity = Overlay.Control.Width / distanceMeters;//Pixel/meter
                GPoint radPointTmp = new GPoint((int)(LocalPosition.X - (pixelDensity * (m_loiterRadius * 2.0f))), LocalPosition.Y);
                int diameterPx = (int)Math.Abs((double)(radPointTmp.X - LocalPosition.X));
                int radiusPx = diameterPx / 2;

                // Loit yaw available, draw eights shape pattern
                if (!Single.IsNaN(m_loiterYaw)){
                    Draw8ShapePattern(g, radiusPx);
                    // Keep drawing a circle around for easier respecting of the loiter radius
                    if (diameterPx > 0)
                    using (Pen radiusPen = new Pen(Color.FromArgb(150, 200, 200, 200), 1f))
                        g.DrawArc(radiusPen, LocalPosition.X - radiusPx, LocalPosition.Y - radiusPx, diameterPx, diameterPx, 0, 359);
                }else{
                    // Default, normal loiter arrow pattern
                    Pen loiterPen = new Pen(Color.FromArgb(150, 200, 200, 200), 8f);
                    // The arc sweeps only 350 degrees, leaving a gap so the arrowhead shows.
                    // Putting the cap at the start instead of the end reverses the apparent
                    // direction.
                    if(m_loiterRadius < 0) //counter-clockwise
                    {
                        loiterPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    }
                    else
                    {
                        loiterPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    }
                    if (diameterPx > 0)
                    g.DrawArc(loiterPen, LocalPosition.X - radiusPx, LocalPosition.Y - radiusPx, diameterPx, diameterPx, 0, 350);
                    loiterPen.Dispose();
                }

                // Draw radius controller
                if (m_isEditable)
                {
                    // The handle sits on the right edge of the ring; RadiusPicker tests clicks
                    // against this point.
                    m_radiusScroller = new GPoint(LocalPosition.X + radiusPx, LocalPosition.Y);
                    g.FillEllipse(Brushes.White, m_radiusScroller.X-6, m_radiusScroller.Y-6, 12, 12);
                }
            }
            
            const int r = 12;
            g.FillEllipse(brush, LocalPosition.X - r, LocalPosition.Y - r, 2 * r, 2 * r);
            using (Pen ringPen = new Pen(Color.Orange, 2f))
                g.DrawArc(ringPen, LocalPosition.X - r, LocalPosition.Y - r, 2 * r, 2 * r, 0, 360);

            // Draw bitmaps for number, prerendered in constructor
            int caption_pos_x = LocalPosition.X - 5;
            int caption_pos_y = LocalPosition.Y - 6;
            // Captions longer than one character are shifted 2 px further left to stay roughly
            // centred.
            if(m_caption.Length > 1)
                caption_pos_x -= 2;

            // Relies on the constructor having cached a bitmap for this exact caption.
            g.DrawImageUnscaled(m_fontBitmaps[m_caption], caption_pos_x, caption_pos_y);
        }
    }
}
