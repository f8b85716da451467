/*
 * Draws an aircraft icon turned to its heading, with a red line from its centre whose length grows
 * with velocity. OnRender saves the graphics transform, moves to the marker position, cancels the
 * map bearing so the heading stays relative to north, rotates by the heading, draws, then restores
 * the saved transform. The marker is never hit-tested, and its tooltip shows permanently whenever
 * text was given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace torsaFen.Maps
{
    [Serializable]
    public class GMapMarkerADSB : GMapMarker
    {
        readonly float m_heading;
        readonly float m_velocity;
        readonly Bitmap m_icon = Properties.Resources.flightradar;

        public GMapMarkerADSB(PointLatLng p, float heading, float velocity, string toolTipText="")
            : base(p)
        {
            this.m_heading = heading;
            this.m_velocity = velocity;
			this.IsHitTestVisible = false;
			this.ToolTipText = toolTipText;
            if (ToolTipText.Length > 0)
				this.ToolTipMode = MarkerTooltipMode.Always;
            else
				this.ToolTipMode = MarkerTooltipMode.Never;
            Size = m_icon.Size;

        }

        // map function
        float map(float x, float in_min, float in_max, float out_min, float out_max)
        {
            return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }

        // map function
        int map(int x, int in_min, int in_max, int out_min, int out_max)
        {
            return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }

        public override void OnRender(Graphics g)
        {
            Matrix transform = g.Transform;

            g.TranslateTransform(LocalPosition.X, LocalPosition.Y);

            // rotate map relative to the rotation of the ground, so we can remain pointing north
            g.RotateTransform(-Overlay.Control.Bearing);

            try
            {
                g.RotateTransform(m_heading);
            }
            catch { }

            // Velocity is rescaled linearly from 0..500 to 0..100 pixels: 250 gives a 50 px line;
            // values above 500 are not clamped, so 750 gives 150.
            int velocity_scaled = (int)map(m_velocity, 0, 500, 0, 100);

            g.DrawImage(m_icon, -15,  -15, 30, 30);

            g.DrawLine(Pens.Red, 0, 0, 0, -(velocity_scaled));

            g.Transform = transform;
            transform.Dispose();
        }
    }
}
