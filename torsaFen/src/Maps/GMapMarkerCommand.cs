/*
 * Draws a map marker as a filled circle with a gray ring, shifted right by a multiple of its
 * diameter, with the caption text stamped on top. The constructor draws the caption once into a
 * 100x40 bitmap and stores it in a dictionary shared by every instance, so markers with equal
 * captions reuse one bitmap; OnRender looks it up by the same caption. The fill turns green on any
 * repaint where the vehicle's next waypoint, as text, equals the caption.
 */
using System.Collections.Generic;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;

namespace torsaFen.Maps
{
    class GMapMarkerCommand : GMapMarker
    {
        public string Caption

        {
            get { return m_caption; }
        }

        //Private

        private readonly string m_wpno = "";
        private readonly string m_caption = "";
        private readonly int m_wprad = 24;
        private readonly int m_shift = 1;
        private readonly Color m_wpcolor = Color.Gray;

        /// <summary>
        /// Keyed by caption text and static, so it lasts for the process and grows by one bitmap
        /// per distinct caption; nothing in this class removes entries.
        /// </summary>
        private static Dictionary<string, Bitmap> m_fontBitmaps = new Dictionary<string, Bitmap>();   // used for label bitmaps

        /// <summary>
        /// shift counts marker diameters, not pixels; OnRender multiplies it by m_wprad.
        /// </summary>
        public GMapMarkerCommand(PointLatLng p, string wpno, string caption, int shift)
            : base(p)
        {
            m_wpno = wpno;
            m_caption = caption;
            m_shift = shift;

            var fnt = SystemFonts.DefaultFont;

            // generate bitmap used for marker
            if (!m_fontBitmaps.ContainsKey(caption))
            {
                var fontbitmap = new Bitmap(100, 40, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                using (Graphics gg = Graphics.FromImage(fontbitmap))
                {                    
                    gg.DrawString(caption, fnt, Brushes.White, new PointF(0, 0));
                }

                m_fontBitmaps[caption] = fontbitmap;
            }
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            // Nothing is drawn until the marker sits in an overlay attached to a control.
            if ((m_wprad == 0) || (Overlay.Control == null))
                return;

            // m_wprad is the circle's diameter, so the default 24 gives rad 12, and m_shift 1
            // gives a 24 px shift, putting the circle's left edge at LocalPosition.X + 12.
            int rad = (int)(m_wprad / 2.0);
                       
            int shift = m_shift * m_wprad;


            Brush col = Brushes.Black;

            // The comparison is on text, so the caption must match the waypoint number's ToString
            // form, e.g. caption "3" when NextWaypoint is 3.
            if (MainView.MavInterface.MAV.cs.NextWaypoint.ToString() == m_caption)
            {
                col = Brushes.Green;
            }

            //Circle Marker
            g.FillEllipse(col, LocalPosition.X - rad + shift, LocalPosition.Y - rad, m_wprad, m_wprad);
            using (Pen ringPen = new Pen(m_wpcolor, 2))
                g.DrawArc(ringPen, LocalPosition.X - rad + shift, LocalPosition.Y - rad, m_wprad, m_wprad, 0, 360);


            //Align, had to nudge it left by 1 px, 
            int alignmentOffsetX = LocalPosition.X - 5 + shift;
            //Align, had to nudge it up by one px,
            int alignmentOffsetY = LocalPosition.Y - 6;

            // Captions of two or more characters start 2 px further left to stay roughly centred
            // in the circle.
            if (m_caption.Length > 1)
                alignmentOffsetX -= 2;

            // The tooltip follows the shifted circle rather than the true map position.
            ToolTipPosition = new System.Drawing.Point(LocalPosition.X + shift, LocalPosition.Y);

            //Draw Caption Text            
            g.DrawImageUnscaled(m_fontBitmaps[m_caption], alignmentOffsetX, alignmentOffsetY);            
        }
    }
}
