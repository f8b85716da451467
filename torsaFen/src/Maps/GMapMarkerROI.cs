/*
 * Draws a marker as a black circle with a light gray ring, four short diagonal ticks just outside
 * its corners, and the caption text on top. Each distinct caption is drawn once into a 100x40
 * bitmap kept in a static dictionary, and OnRender looks the bitmap up by caption. This dictionary
 * belongs to this class alone.
 */
using System.Collections.Generic;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;

namespace torsaFen.Maps
{
    public class GMapMarkerROI : GMapMarker
    {
        public string Caption

        {
            get { return m_caption; }
        }

        //Private

        private readonly string m_wpno = "";
        private readonly string m_caption = "";
        private readonly int m_wprad = 24;
        private readonly Color m_wpcolor = Color.LightGray;

        /// <summary>
        /// Static and keyed by caption text, so it grows by one entry per new caption and lasts for
        /// the process.
        /// </summary>
        private static Dictionary<string, Bitmap> m_fontBitmaps = new Dictionary<string, Bitmap>();

        public GMapMarkerROI(PointLatLng p, string wpno, string caption)
            : base(p)
        {
            m_wpno = wpno;
            m_caption = caption;

            //Generate Text BItmap
            var fnt = SystemFonts.DefaultFont;

            // generate bitmap used for marker
            if (!m_fontBitmaps.ContainsKey(m_caption))
            {
                var fontbitmap = new Bitmap(100, 40, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                using (Graphics gg = Graphics.FromImage(fontbitmap))
                {
                    gg.DrawString(m_caption, fnt, Brushes.White, new PointF(0, 0));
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

            // m_wprad is the circle's diameter, so rad is 12 px.
            int rad = (int)(m_wprad / 2.0);

            //Circle Marker
            g.FillEllipse(Brushes.Black, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad);
            Pen pen = new Pen(m_wpcolor, 2);
            g.DrawArc(pen, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad, 0, 360);

            ushort lineoS = 7;
            //circle marker inner bounds            
            rad += 3;
            //top left
            g.DrawLine(pen, LocalPosition.X - rad, LocalPosition.Y - rad, LocalPosition.X - rad + lineoS, LocalPosition.Y - rad + lineoS);
            //top right
            g.DrawLine(pen, LocalPosition.X + rad, LocalPosition.Y - rad, LocalPosition.X + rad - lineoS, LocalPosition.Y - rad + lineoS);
            //bottom left
            g.DrawLine(pen, LocalPosition.X - rad, LocalPosition.Y + rad, LocalPosition.X - rad + lineoS, LocalPosition.Y + rad - lineoS);
            //bottom right
            g.DrawLine(pen, LocalPosition.X + rad, LocalPosition.Y + rad, LocalPosition.X + rad - lineoS, LocalPosition.Y + rad - lineoS);
            pen.Dispose();


            //Align, had to nudge it left by 1 px, 
            int alignmentOffsetX = LocalPosition.X - 5;
            //Align, had to nudge it up by one px,
            int alignmentOffsetY = LocalPosition.Y - 6;

            // Captions of two or more characters start 2 px further left to stay roughly centred.
            if (m_caption.Length > 1)
                alignmentOffsetX -= 2;

            //Draw Caption Text
            g.DrawImageUnscaled(m_fontBitmaps[m_caption], alignmentOffsetX, alignmentOffsetY);
        }
    }
}
