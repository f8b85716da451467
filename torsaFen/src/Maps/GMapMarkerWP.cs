/*
 * Draws a waypoint as a filled disc, dark green when it is the next target and black otherwise,
 * with a colored ring and a cached caption bitmap. Caption bitmaps live in a static cache shared
 * by all waypoint markers. When drawButtons is set, plus and minus buttons appear beside the disc.
 * DrawButtons records their positions during OnRender, and ButtonPicker later tests clicks against
 * those positions and stores the result in buttonPressed.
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
    class GMapMarkerWP : GMapMarker
    {
        readonly int m_wprad = 24;
        readonly Color m_wpcolor = Color.LimeGreen;
        readonly int m_waypointId;
        readonly string m_caption = "";
        /// <summary>
        /// Caption bitmaps are rendered once per distinct caption and shared by every waypoint
        /// marker; this cache is separate from the loiter marker's.
        /// </summary>
        static Dictionary<string, Bitmap> m_fontBitmaps = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Top-left corners of the two 14 px buttons, updated only when the buttons are drawn.
        /// </summary>
        private GPoint increaseBtn, decreaseBtn;
        /// <summary>
        /// 0 means increase, 1 means decrease and -1 means no button was hit by the last
        /// ButtonPicker call.
        /// </summary>
        public int buttonPressed = -1;
        public bool drawButtons = false;
        public string Caption { get { return m_caption; } }

        public GMapMarkerWP(PointLatLng p, int waypointId, string caption, Color? color) : base(p)
        {

            m_waypointId = waypointId;
            m_caption = caption;
            // A null color falls back to lime green.
            m_wpcolor = color.HasValue ? color.Value : Color.LimeGreen;
            Font captionFont = SystemFonts.DefaultFont;
            if (!m_fontBitmaps.ContainsKey(caption))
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
        /// Abs(offset - (x - btn.X)) &lt; offset holds when 0 &lt; x - btn.X &lt; 2*offset. With
        /// the default 7, that means 1 to 13 px right of and below the stored top-left corner, the
        /// inside of the 14 px button. Increase is tested first. A miss resets buttonPressed to -1.
        /// </summary>
        public bool ButtonPicker(int x, int y, int picker_offset = 7)
        {
            if (Math.Abs(picker_offset - (x - increaseBtn.X)) < picker_offset &&
                Math.Abs(picker_offset - (y - increaseBtn.Y)) < picker_offset)
            {
                buttonPressed = 0; // Increase
                return true;
            }

            if (Math.Abs(picker_offset - (x - decreaseBtn.X)) < picker_offset &&
                Math.Abs(picker_offset - (y - decreaseBtn.Y)) < picker_offset)
            {
                buttonPressed = 1; // Decrease
                return true;
            }

            buttonPressed = -1;
            return false;
        }

        private void DrawButtons(Graphics g)
        {
            // Both buttons sit 17 px right of the centre. Increase spans y-20 to y-6 and decrease
            // spans y+10 to y+24.
            increaseBtn = new GPoint(LocalPosition.X + 17, LocalPosition.Y - 20);
            decreaseBtn = new GPoint(LocalPosition.X + 17, LocalPosition.Y + 10);

            Brush probeBrush = Brushes.Black;
            Pen probePen = new Pen(Color.White, 2);

            g.FillEllipse(probeBrush, increaseBtn.X, increaseBtn.Y, 14, 14);
            g.DrawEllipse(probePen, increaseBtn.X, increaseBtn.Y, 14, 14);

            g.FillEllipse(probeBrush, decreaseBtn.X, decreaseBtn.Y, 14, 14);
            g.DrawEllipse(probePen, decreaseBtn.X, decreaseBtn.Y, 14, 14);

            // A horizontal and a vertical bar form the plus; the decrease button gets only the
            // horizontal bar.
            g.DrawLine(probePen, increaseBtn.X + 2, increaseBtn.Y + 7, increaseBtn.X + 12, increaseBtn.Y + 7);
            g.DrawLine(probePen, increaseBtn.X + 7, increaseBtn.Y + 2, increaseBtn.X + 7, increaseBtn.Y + 12);

            g.DrawLine(probePen, decreaseBtn.X + 2, decreaseBtn.Y + 7, decreaseBtn.X + 12, decreaseBtn.Y + 7);
            probePen.Dispose();
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);
            if (m_wprad == 0 || Overlay.Control == null)
                return;

            // A half-size of 12 centres the 24 px disc on the position.
            int rad = (int)(m_wprad * 0.5);

            int currWp = MainView.MavInterface.MAV.cs.NextWaypoint - 1; //Used to highlight the wp you're moving towards
            // The waypoint counts as current when its id equals NextWaypoint minus one.
            Brush brush = m_waypointId == currWp ? Brushes.DarkGreen : Brushes.Black;

            g.FillEllipse(brush, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad);
            using (Pen ringPen = new Pen(m_wpcolor, 2f))
                g.DrawArc(ringPen, LocalPosition.X - rad, LocalPosition.Y - rad, m_wprad, m_wprad, 0, 360);

            if(drawButtons)
            {
                DrawButtons(g);
            }

            int caption_pos_x = LocalPosition.X - 5;
            int caption_pos_y = LocalPosition.Y - 6;
            // Captions longer than one character are shifted 2 px further left.
            if(m_caption.Length > 1)
                caption_pos_x -= 2;
            g.DrawImageUnscaled(m_fontBitmaps[m_caption], caption_pos_x, caption_pos_y);
        }
    }
}
