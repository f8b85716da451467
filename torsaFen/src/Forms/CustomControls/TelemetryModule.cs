using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls
{
    // One tile of the telemetry grid: a caption and a value; the value turns red outside its thresholds
    // (NaN, or both thresholds 0, means no limit) and its font fits the tile.
    public class TelemetryModule : UserControl
    {
        public Label Caption = new Label { Dock = DockStyle.Top, Height = 16, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Microsoft Sans Serif", 7.5F) };
        public Label Value = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        public int Decimals { get; set; } = 2;
        public float TresholdMin { get; set; } = float.NaN;
        public float TresholdMax { get; set; } = float.NaN;

        public TelemetryModule()
        {
            Controls.Add(Value);
            Controls.Add(Caption);
            Resize += (sender, e) => FitFontSize();
        }

        public string Description { get { return Caption.Text; } set { Caption.Text = value; } }

        public string Number
        {
            get { return Value.Text; }
            set
            {
                bool fit = value.Length != Value.Text.Length;
                Value.Text = value;
                float number;
                bool limits = !(TresholdMin == 0 && TresholdMax == 0);
                bool alarm = limits && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) &&
                    (number < TresholdMin || number > TresholdMax);
                Value.ForeColor = alarm ? Color.Red : ForeColor;
                if (fit)
                    FitFontSize();
            }
        }

        // Largest font (up to 26 pt) with which the value fits the tile.
        public void FitFontSize()
        {
            if (Value.Width <= 0 || Value.Height <= 0)
                return;
            string text = Value.Text.Length > 0 ? Value.Text : "0";
            float size = 26;
            using (Graphics g = Value.CreateGraphics())
            {
                while (size > 6)
                {
                    using (Font f = new Font(Value.Font.FontFamily, size, FontStyle.Bold))
                    {
                        SizeF s = g.MeasureString(text, f);
                        if (s.Width <= Value.Width - 4 && s.Height <= Value.Height)
                            break;
                    }
                    size -= 1;
                }
            }
            if (Math.Abs(Value.Font.Size - size) > 0.1 || !Value.Font.Bold)
                Value.Font = new Font(Value.Font.FontFamily, size, FontStyle.Bold);
        }
    }
}
