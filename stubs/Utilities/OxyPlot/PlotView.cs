// Stand-in for OxyPlot.WindowsForms (PlotView): a Control that shows an OxyPlot.Core model, drawn plainly with GDI+
// (OxyPlot lays out axes, series and legend; GdiRenderContext below is the stand-in for its WinForms renderer).
// No mouse interaction: panning, zooming and the tracker are not offered.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace OxyPlot.WindowsForms
{
    public class PlotView : Control, IPlotView
    {
        PlotModel model;

        public PlotView()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public PlotModel Model
        {
            get { return model; }
            set
            {
                if (model == value)
                    return;
                if (model != null)
                    ((IPlotModel)model).AttachPlotView(null);
                model = value;
                if (model != null)
                    ((IPlotModel)model).AttachPlotView(this);
                InvalidatePlot(true);
            }
        }

        // Cursors for the interactions a full plot view offers, only kept (there is no interaction here).
        public Cursor PanCursor { get; set; }
        public Cursor ZoomHorizontalCursor { get; set; }
        public Cursor ZoomRectangleCursor { get; set; }
        public Cursor ZoomVerticalCursor { get; set; }

        public PlotModel ActualModel { get { return model; } }
        OxyPlot.Model IView.ActualModel { get { return model; } }
        /// <summary>
        /// This is always null in this stub, while the OxyPlot PlotView falls back to a default
        /// PlotController when none is set.
        /// </summary>
        public IController ActualController { get { return null; } }
        public OxyRect ClientArea { get { return new OxyRect(0, 0, ClientSize.Width, ClientSize.Height); } }

        /// <summary>Updates the model (its data too when updateData) and repaints; callable from any thread.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
            if (model != null)
                lock (model.SyncRoot)
                    ((IPlotModel)model).Update(updateData);
            if (!InvokeRequired)
                Invalidate();
            else if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(Invalidate));
        }

        /// <summary>
        /// These five methods do nothing here, so no cursor change, tracker or zoom rectangle ever
        /// appears, unlike the OxyPlot PlotView, which displays them.
        /// </summary>
        public void SetCursorType(CursorType cursorType) { }
        public void ShowTracker(TrackerHitResult trackerHitResult) { }
        public void HideTracker() { }
        public void ShowZoomRectangle(OxyRect rectangle) { }
        public void HideZoomRectangle() { }
        public void SetClipboardText(string text) { Clipboard.SetText(text); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (model == null)
                return;
            lock (model.SyncRoot)
            {
                e.Graphics.Clear(model.Background.IsVisible() ? GdiRenderContext.ToColor(model.Background) : BackColor);
                ((IPlotModel)model).Render(new GdiRenderContext(e.Graphics), ClientSize.Width, ClientSize.Height);
            }
        }
    }

    class GdiRenderContext : RenderContextBase
    {
        readonly Graphics g;

        public GdiRenderContext(Graphics g)
        {
            this.g = g;
            RendersToScreen = true;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        }

        internal static Color ToColor(OxyColor c) { return Color.FromArgb(c.A, c.R, c.G, c.B); }

        static PointF[] ToPoints(IList<ScreenPoint> points) { return points.Select(p => new PointF((float)p.X, (float)p.Y)).ToArray(); }

        static Pen MakePen(OxyColor stroke, double thickness, double[] dashArray, OxyPlot.LineJoin lineJoin)
        {
            var pen = new Pen(ToColor(stroke), (float)thickness);
            pen.LineJoin = lineJoin == OxyPlot.LineJoin.Round ? System.Drawing.Drawing2D.LineJoin.Round :
                lineJoin == OxyPlot.LineJoin.Bevel ? System.Drawing.Drawing2D.LineJoin.Bevel : System.Drawing.Drawing2D.LineJoin.Miter;
            if (dashArray != null && dashArray.Length > 1)
                pen.DashPattern = dashArray.Select(d => (float)Math.Max(0.1, d / thickness)).ToArray();
            return pen;
        }

        static Font MakeFont(string family, double size, double weight)
        {
            return new Font(family ?? FontFamily.GenericSansSerif.Name, (float)Math.Max(1, size), weight >= 700 ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The aliased flag is ignored, so lines stay antialiased here, while the OxyPlot WinForms
        /// renderer turns smoothing off for aliased lines.
        /// </summary>
        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, double[] dashArray, OxyPlot.LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2 || !stroke.IsVisible() || thickness <= 0)
                return;
            using (var pen = MakePen(stroke, thickness, dashArray, lineJoin))
                g.DrawLines(pen, ToPoints(points));
        }

        /// <summary>
        /// As in DrawLine, aliased is ignored and polygons are always antialiased.
        /// </summary>
        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray, OxyPlot.LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2)
                return;
            var pts = ToPoints(points);
            if (fill.IsVisible())
                using (var brush = new SolidBrush(ToColor(fill)))
                    g.FillPolygon(brush, pts);
            if (stroke.IsVisible() && thickness > 0)
                using (var pen = MakePen(stroke, thickness, dashArray, lineJoin))
                    g.DrawPolygon(pen, pts);
        }

        /// <summary>
        /// maxSize is ignored in this stub, so text is never limited or clipped to it as the
        /// OxyPlot renderer does.
        /// </summary>
        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotate,
            OxyPlot.HorizontalAlignment halign, OxyPlot.VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text) || !fill.IsVisible())
                return;
            using (var font = MakeFont(fontFamily, fontSize, fontWeight))
            using (var brush = new SolidBrush(ToColor(fill)))
            {
                var size = g.MeasureString(text, font);
                float dx = halign == OxyPlot.HorizontalAlignment.Center ? -size.Width / 2 : halign == OxyPlot.HorizontalAlignment.Right ? -size.Width : 0;
                float dy = valign == OxyPlot.VerticalAlignment.Middle ? -size.Height / 2 : valign == OxyPlot.VerticalAlignment.Bottom ? -size.Height : 0;
                var state = g.Save();
                g.TranslateTransform((float)p.X, (float)p.Y);
                if (rotate != 0)
                    g.RotateTransform((float)rotate);
                g.DrawString(text, font, brush, dx, dy);
                g.Restore(state);
            }
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
                return OxySize.Empty;
            using (var font = MakeFont(fontFamily, fontSize, fontWeight))
            {
                var size = g.MeasureString(text, font);
                return new OxySize(size.Width, size.Height);
            }
        }

        public override bool SetClip(OxyRect rect)
        {
            g.SetClip(new RectangleF((float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height));
            return true;
        }

        public override void ResetClip() { g.ResetClip(); }
    }
}
