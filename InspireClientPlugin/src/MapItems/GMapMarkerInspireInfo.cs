/*
 * Draws a map marker as a filled dark-blue circle with a colored ring, four diagonal corner ticks
 * and a caption. The constructor renders the caption once into a bitmap and keeps it in a static
 * dictionary keyed by caption text. Markers with the same caption therefore share one image, and
 * OnRender only copies it. A color passed to the constructor replaces dark blue for the ring and
 * the ticks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace InspireClientPlugin.MapItems
{
    /// <summary>
    /// Represents a wp marker on the map
    /// </summary>
    public class GMapMarkerInspireInfo : GMapMarker
    {
        public string Caption
        {
            get { return m_caption; }
        }

        private readonly string m_caption = "";

        /// <summary>
        /// wp radius
        /// </summary>
        private readonly int m_wprad = 24;

        /// <summary>
        /// wploading mark color
        /// </summary>
        private readonly Color m_wpcolor = Color.DarkBlue;

        /// <summary>
        /// Shared by all instances and never cleared, so each distinct caption keeps its 100x40
        /// bitmap for the life of the process.
        /// </summary>
        private static Dictionary<string, Bitmap> m_fontBitmaps = new Dictionary<string, Bitmap>();
        
        /// <summary>
        /// toolTipText must be non-null, since its length decides whether the tooltip is always
        /// shown or never shown.
        /// </summary>
        public GMapMarkerInspireInfo(PointLatLng p, string caption, string toolTipText, Color? color)
            : base(p)
        {
            m_caption = caption;
            ToolTipText = toolTipText;
            if (ToolTipText.Length > 0)
                ToolTipMode = MarkerTooltipMode.Always;
            else
                ToolTipMode = MarkerTooltipMode.Never;
            
            if (color.HasValue)
                m_wpcolor = color.Value;
            
            var font = SystemFonts.DefaultFont;
            
            // Only the first marker with a given caption draws the bitmap: white default-font text
            // at the top-left of a transparent 100x40 image, with anything beyond that size cut
            // off.
            if (!m_fontBitmaps.ContainsKey(m_caption))
            {
                Bitmap cacheBitmap = new Bitmap(100,40, PixelFormat.Format32bppArgb);

                using (Graphics g = Graphics.FromImage(cacheBitmap))
                {
                    SizeF MeasureString = g.MeasureString(caption, font);

                    g.DrawString(m_caption, font, Brushes.White, new PointF(0, 0));
                }
                
                m_fontBitmaps[caption] = cacheBitmap;
            }
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);
            
            // Only the base marker is drawn when the radius is zero or the overlay has no control.
            if (m_wprad == 0 || Overlay.Control == null)
                return;
            
            // With the 24-pixel radius field, rad is 12, so the circle fills a 24x24 box centered
            // on LocalPosition.
            var rad = m_wprad / 2;
            
            // Marker
            g.FillEllipse(Brushes.DarkBlue, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad);
            using (var arcPen = new Pen(m_wpcolor, 2))
                g.DrawArc(arcPen, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad, 0, 360);
            
            ushort m = 15;

            // This moves out to 27 pixels, and each tick then runs 15 pixels diagonally inward;
            // the top-left tick goes from (X-27, Y-27) to (X-12, Y-12).
            rad += 15;

            var p = new Pen(m_wpcolor, 2);

            // tl
            g.DrawLine(p, LocalPosition.X - rad, LocalPosition.Y - rad, LocalPosition.X - rad + m, (LocalPosition.Y - rad) + m);
            // tr
            g.DrawLine(p, LocalPosition.X + rad, LocalPosition.Y - rad, (LocalPosition.X + rad) - m, (LocalPosition.Y - rad) + m);
            // bl
            g.DrawLine(p, LocalPosition.X - rad, LocalPosition.Y + rad, LocalPosition.X - rad + m, (LocalPosition.Y + rad) - m);
            // br
            g.DrawLine(p, LocalPosition.X + rad, LocalPosition.Y + rad, (LocalPosition.X + rad) - m, (LocalPosition.Y + rad) - m);
            p.Dispose();

            // Font
            var x = LocalPosition.X - 5;
            // The caption image starts 5 pixels left of and 6 pixels above the center, and moves 2
            // more pixels left when the caption has more than one character.
            var y = LocalPosition.Y - 6;

            // center the text
            if (m_caption.Length > 1)
                x -= 2;
            
            // The bitmap is present here because the constructor cached it under this caption.
            g.DrawImageUnscaled(m_fontBitmaps[m_caption], x, y);
        }
    }
}
