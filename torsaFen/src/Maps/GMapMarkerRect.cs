/*
 * Draws a circle outline, wprad pixels across, with a public Pen whose color can be changed and
 * later reset. The first color ever assigned is remembered so ResetColor can restore it. The
 * marker size and offset are recomputed from wprad on every render.
 */
using System;
using System.Drawing;

using GMap.NET;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.WindowsForms;
using torsaFen;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerRect : GMapMarker
    {
        public bool IsSelected = false;

        public Pen Pen = new Pen(Brushes.White, 2);

        public GMapMarker InnerMarker;
        /// <summary>
        /// Holds the first color assigned through Color. ResetColor restores it, or sets white if
        /// no color was ever assigned.
        /// </summary>
        Color? initcolor = null;

        public int wprad = 24;

        public Color Color
        {
            get
            {
                return Pen.Color;
            }
            set
            {

                if (!initcolor.HasValue)
                {
                    initcolor = value;
                }

                Pen.Color = value;
            }
        }

        public void ResetColor()
        {
            if (initcolor.HasValue)
            {
                // Assigning through the property keeps initcolor unchanged, since it already has a
                // value.
                Color = initcolor.Value;
            }
            else
            {
                Color = Color.White;
            }
        }

        public GMapMarkerRect(PointLatLng p) : base(p)
        {
            Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }

        public override void OnRender(Graphics g)
        {
            base.OnRender(g);
            // A zero wprad disables drawing altogether, as does a marker not yet attached to a map
            // control.
            if (wprad == 0 || Overlay.Control == null)
                return;
            // Size and Offset follow wprad on each render; the offset is minus half the size on
            // each axis.
            Size = new Size(wprad, wprad);
            Offset = new System.Drawing.Point(-Size.Width / 2, -Size.Height / 2);

            g.DrawArc(Pen, LocalPosition.X, LocalPosition.Y, wprad, wprad, 0, 360);
        }
    }
}
