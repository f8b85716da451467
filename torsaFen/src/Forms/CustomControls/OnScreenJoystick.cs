/*
 * Paints a polar gimbal display: three range rings and cross hairs, then a ray from the centre
 * whose direction follows roll and whose length shrinks as pitch nears 90, with a translucent
 * wedge for the field of view. The properties are plain setters that do not repaint, so the
 * control redraws only on resize or when invalidated. When the control is disabled, the ray and
 * wedge are drawn in gray.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls
{
    // Gimbal view seen from above, aircraft nose up: the ray points where the camera looks (CamRoll = pan angle,
    // CamPitch = depression, 90 = straight down at the centre) and the wedge shows the field of view (CamFOV).
    public class OnScreenJoystick : UserControl
    {
        public float CamPitch { get; set; }
        public float CamRoll { get; set; }
        public float CamFOV { get; set; }
        public bool camInfoEnabled { get; set; }
        public LineCap RayCap { get; set; } = LineCap.ArrowAnchor;
        public Color RayColor { get; set; } = Color.Lime;
        public float RayWidth { get; set; } = 3F;

        public OnScreenJoystick()
        {
            // Double buffering avoids flicker on repaint, and ResizeRedraw repaints the whole
            // control on every resize so the rings rescale.
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // r is half the shorter side less a 4 px margin. For example, a 100×80 control gives r
            // = 36, centred at (50, 40).
            float cx = Width / 2f, cy = Height / 2f, r = Math.Min(Width, Height) / 2f - 4;
            // Controls too small for a positive radius draw nothing.
            if (r <= 0)
                return;
            Color rayColor = Enabled ? RayColor : Color.Gray;
            using (Pen grid = new Pen(Color.FromArgb(120, ForeColor)))
            {
                for (int i = 1; i <= 3; i++)
                    g.DrawEllipse(grid, cx - r * i / 3, cy - r * i / 3, 2 * r * i / 3, 2 * r * i / 3);
                g.DrawLine(grid, cx - r, cy, cx + r, cy);
                g.DrawLine(grid, cx, cy - r, cx, cy + r);
            }
            // length = r × (90 − |pitch|) / 90, clamped to 0..r. Pitch 0 gives r, 45 gives r/2,
            // and 90 or more in either sign gives 0.
            float length = r * Math.Max(0, Math.Min(90, 90 - Math.Abs(CamPitch))) / 90;
            // GDI+ angles run clockwise from +x in screen coordinates, so subtracting 90 makes
            // roll 0 point up and roll 90 point right.
            float direction = CamRoll - 90;
            // The wedge is centred on the ray and spans CamFOV degrees. It is skipped when the ray
            // is 1 px or shorter.
            using (SolidBrush fov = new SolidBrush(Color.FromArgb(60, rayColor)))
                if (CamFOV > 0 && length > 1)
                    g.FillPie(fov, cx - length, cy - length, 2 * length, 2 * length, direction - CamFOV / 2, CamFOV);
            double rad = direction * Math.PI / 180;
            // Cos and Sin with y pointing down follow the same clockwise angle as the wedge, so
            // the ray runs through its middle.
            using (Pen ray = new Pen(rayColor, RayWidth) { EndCap = RayCap })
                g.DrawLine(ray, cx, cy, cx + (float)Math.Cos(rad) * length, cy + (float)Math.Sin(rad) * length);
            // Invariant culture keeps a dot as the decimal separator whatever the system locale
            // is.
            if (camInfoEnabled)
                using (SolidBrush text = new SolidBrush(ForeColor))
                    g.DrawString(string.Format(CultureInfo.InvariantCulture, "Pitch {0:0.0}°  Roll {1:0.0}°  FOV {2:0.0}°", CamPitch, CamRoll, CamFOV), Font, text, 2, 2);
        }
    }
}
