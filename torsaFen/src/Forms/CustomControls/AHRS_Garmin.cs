using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls
{
    // Primary flight display: horizon and pitch ladder from Roll/Pitch, roll scale, airspeed and altitude tapes,
    // vertical speed, heading scale and lidar altitude.
    public class AHRS_Garmin : UserControl
    {
        public float Roll { get; set; }
        public float Pitch { get; set; }
        public float Heading { get; set; }
        public float Airspeed { get; set; }
        public float Altitude { get; set; }
        public float VerticalSpeed { get; set; }
        public float LidarAltitude { get; set; } = float.NaN;
        public bool VSync { get; set; }
        public Color SkyStartColor { get; set; } = Color.FromArgb(85, 142, 187);
        public Color SkyEndColor { get; set; } = Color.FromArgb(85, 142, 187);
        public Color GroundStartColor { get; set; } = Color.FromArgb(80, 55, 35);
        public Color GroundEndColor { get; set; } = Color.FromArgb(80, 55, 35);

        private readonly Font font = new Font("Arial", 8F);
        private readonly Font bigFont = new Font("Arial", 10F, FontStyle.Bold);
        private readonly StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        public AHRS_Garmin()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int w = Width, h = Height;
            // Below 20 px in either direction nothing is drawn.
            if (w < 20 || h < 20)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // ppd maps pitch degrees to pixels so that 60° fills the height; for example, h = 300
            // gives 5 px per degree. d is the diagonal, so the sky and ground fills cover the
            // control at any roll angle.
            float cx = w / 2f, cy = h / 2f, ppd = h / 60f, d = (float)Math.Sqrt(w * w + h * h);

            // horizon and pitch ladder
            g.TranslateTransform(cx, cy);
            // Rotating before translating makes the pitch offset move along the rotated vertical,
            // so the horizon shifts at right angles to itself.
            g.RotateTransform(-Roll);
            g.TranslateTransform(0, Pitch * ppd);
            using (LinearGradientBrush sky = new LinearGradientBrush(new RectangleF(-d, -d, 2 * d, d + 1), SkyStartColor, SkyEndColor, 90f))
                g.FillRectangle(sky, -d, -d, 2 * d, d);
            using (LinearGradientBrush ground = new LinearGradientBrush(new RectangleF(-d, 0, 2 * d, d + 1), GroundStartColor, GroundEndColor, 90f))
                g.FillRectangle(ground, -d, 0, 2 * d, d);
            g.DrawLine(Pens.White, -d, 0, d, 0);
            for (int p = -30; p <= 30; p += 5)
            {
                if (p == 0) continue;
                // Lines every 10° are longer and carry the unsigned pitch; lines every 5° are
                // short.
                float half = p % 10 == 0 ? w * 0.12f : w * 0.05f;
                g.DrawLine(Pens.White, -half, -p * ppd, half, -p * ppd);
                if (p % 10 == 0)
                    g.DrawString(Math.Abs(p).ToString(), font, Brushes.White, half + 10, -p * ppd, centered);
            }
            // Back to screen coordinates; nothing drawn after this moves with roll or pitch.
            g.ResetTransform();

            // roll scale and pointer
            float r = Math.Min(w, h) * 0.38f;
            // GDI+ measures angles clockwise from the right, so 210..330 is the arc of ±60° around
            // the top.
            g.DrawArc(Pens.White, cx - r, cy - r, 2 * r, 2 * r, 210, 120);
            foreach (int a in new[] { -60, -45, -30, -20, -10, 0, 10, 20, 30, 45, 60 })
            {
                // Subtracting 90 puts bank 0 straight up.
                double rad = (a - 90) * Math.PI / 180;
                // Long ticks at 0, 30 and 60 each way; 10, 20 and 45 are short.
                float len = a % 30 == 0 ? 10 : 5;
                g.DrawLine(Pens.White, cx + (float)Math.Cos(rad) * r, cy + (float)Math.Sin(rad) * r, cx + (float)Math.Cos(rad) * (r + len), cy + (float)Math.Sin(rad) * (r + len));
            }
            g.TranslateTransform(cx, cy);
            g.RotateTransform(-Roll);
            // The pointer turns with the horizon, so it reads bank against the fixed scale.
            g.FillPolygon(Brushes.Yellow, new[] { new PointF(0, -r + 1), new PointF(-6, -r + 11), new PointF(6, -r + 11) });
            g.ResetTransform();

            // aircraft symbol
            using (Pen aircraft = new Pen(Color.Yellow, 3))
            {
                g.DrawLine(aircraft, cx - w * 0.2f, cy, cx - w * 0.07f, cy);
                g.DrawLine(aircraft, cx + w * 0.07f, cy, cx + w * 0.2f, cy);
                g.DrawLine(aircraft, cx - 3, cy, cx + 3, cy);
            }

            float tapeW = Math.Max(40, w * 0.15f);
            // Airspeed uses h / 50 px per unit, which is 50 units per control height. Altitude
            // uses h / 200, which is 200 m.
            DrawTape(g, 0, tapeW, Airspeed, 5, 10, h / 50f, "{0:0}");
            DrawTape(g, w - tapeW, tapeW, Altitude, 10, 50, h / 200f, "{0:0}");

            // vertical speed, lidar altitude
            g.DrawString(string.Format(CultureInfo.InvariantCulture, "VS {0:0.0} m/s", VerticalSpeed), font, Brushes.White, w - tapeW / 2, cy + 26, centered);
            // NaN or a non-positive reading hides the lidar line.
            if (!float.IsNaN(LidarAltitude) && LidarAltitude > 0)
                g.DrawString(string.Format(CultureInfo.InvariantCulture, "LIDAR {0:0.0} m", LidarAltitude), font, Brushes.White, w - tapeW / 2, h - 46, centered);
            g.DrawString("m/s", font, Brushes.White, tapeW / 2, 10, centered);
            g.DrawString("m", font, Brushes.White, w - tapeW / 2, 10, centered);

            // heading scale
            float hy = h - 26, ppdH = w / 90f;
            using (SolidBrush back = new SolidBrush(Color.FromArgb(140, Color.Black)))
                g.FillRectangle(back, tapeW, hy, w - 2 * tapeW, 26);
            g.SetClip(new RectangleF(tapeW, hy, w - 2 * tapeW, 26));
            for (int hd = (int)Math.Floor(Heading / 10) * 10 - 50; hd <= Heading + 50; hd += 10)
            {
                float x = cx + (hd - Heading) * ppdH;
                // hd can be negative or past 359, and this wraps it. For example, -10 becomes 350
                // and 370 becomes 10.
                int norm = ((hd % 360) + 360) % 360;
                g.DrawLine(Pens.White, x, hy, x, hy + (norm % 30 == 0 ? 8 : 4));
                if (norm % 30 == 0)
                    g.DrawString(norm == 0 ? "N" : norm == 90 ? "E" : norm == 180 ? "S" : norm == 270 ? "W" : (norm / 10).ToString(), font, Brushes.White, x, hy + 16, centered);
            }
            g.ResetClip();
            // The heading is rounded, wrapped into 0..359 and shown with three digits. For
            // example, 359.6 shows "000" and -5 shows "355".
            DrawValueBox(g, cx, hy - 9, 44, string.Format("{0:000}", ((int)Math.Round(Heading) % 360 + 360) % 360));
        }

        // vertical tape: ticks every 'minor', labels every 'major', the current value boxed in the middle
        private void DrawTape(Graphics g, float x, float tapeW, float value, int minor, int major, float ppu, string format)
        {
            float cy = Height / 2f;
            using (SolidBrush back = new SolidBrush(Color.FromArgb(140, Color.Black)))
                g.FillRectangle(back, x, 20, tapeW, Height - 50);
            g.SetClip(new RectangleF(x, 20, tapeW, Height - 50));
            // span is the half-height in value units; for example, Height 300 and ppu 6 give 25.
            float span = (Height / 2f) / ppu;
            // Starting on a multiple of minor keeps ticks on round values. For example, value 123,
            // span 25 and minor 5 start at 95.
            for (int v = (int)Math.Floor((value - span) / minor) * minor; v <= value + span; v += minor)
            {
                // Larger values sit higher up.
                float y = cy - (v - value) * ppu;
                g.DrawLine(Pens.White, x + tapeW - 8, y, x + tapeW, y);
                if (v % major == 0)
                    g.DrawString(v.ToString(), font, Brushes.White, x + tapeW / 2 - 4, y, centered);
            }
            g.ResetClip();
            DrawValueBox(g, x + tapeW / 2, cy, tapeW - 4, string.Format(CultureInfo.InvariantCulture, format, value));
        }

        private void DrawValueBox(Graphics g, float cx, float cy, float boxW, string text)
        {
            RectangleF box = new RectangleF(cx - boxW / 2, cy - 10, boxW, 20);
            g.FillRectangle(Brushes.Black, box);
            g.DrawRectangle(Pens.White, box.X, box.Y, box.Width, box.Height);
            g.DrawString(text, bigFont, Brushes.White, cx, cy, centered);
        }
    }
}
