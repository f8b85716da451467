/*
 * Draws a non-interactive crosshair at the marker position: two 40 px lines, 2 px wide, in the
 * chosen color. The constructor turns off hit testing and tooltips, so the marker does not catch
 * clicks or show a tooltip.
 */
using System;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;
using System.Windows.Forms;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerPTC : GMapMarker
    {
        private readonly Color m_wpcolor = Color.Lime;

        public GMapMarkerPTC(PointLatLng p, Color color)
            : base(p)
        {
            m_wpcolor = color;
            IsHitTestVisible = false;
            ToolTipMode = MarkerTooltipMode.Never;
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);

            using (Pen crossPen = new Pen(m_wpcolor, 2))
            {
                g.DrawLine(crossPen, LocalPosition.X - 20, LocalPosition.Y, LocalPosition.X + 20, LocalPosition.Y);
                g.DrawLine(crossPen, LocalPosition.X, LocalPosition.Y - 20, LocalPosition.X, LocalPosition.Y + 20);
            }
        }
    }
}
