// Stand-in for the GMap.NET library (GMap.NET.WindowsForms.GMapControl): the map control, drawn on a plain background
// (no tiles), with Web-Mercator view maths, wheel zoom, marker events, tooltips, warning messages and a wind arrow.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        static readonly PureProjection projection = PureProjection.WebMercator;
        static readonly Font warningFont = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
        static readonly Font smallFont = new Font(FontFamily.GenericSansSerif, 8f);

        PointLatLng position;
        double zoom;
        readonly List<KeyValuePair<string, Color>> warnings = new List<KeyValuePair<string, Color>>();
        GMapMarker hoveredMarker;
        GMapPolygon hoveredPolygon;
        Point mouse;
        bool mouseIn;

        public readonly ObservableCollectionThreadSafe<GMapOverlay> Overlays;

        // Settings of the tile engine and the designer, only kept (there are no tiles here).
        public bool ForceDoubleBuffer;
        public bool MapScaleInfoEnabled;
        public bool DisableFocusOnMouseEnter;
        /// <summary>
        /// Nothing reads this, so a drag never pans the view in this stub, unlike GMap.NET, where
        /// dragging with the control's drag button moves the map while CanDragMap is set.
        /// </summary>
        public bool CanDragMap { get; set; }
        public Color EmptyTileColor { get; set; }
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemory { get; set; }
        public int RetryLoadTile { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }
        public string CacheLocation { get; set; }
        public GMapProvider MapProvider { get; set; }
        /// <summary>
        /// Ignored in this stub: the wheel always keeps the point under the cursor still and never
        /// recentres on it, whereas GMap.NET uses this value to choose between cursor,
        /// cursor-and-centre and view-centre zooming.
        /// </summary>
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        /// <summary>
        /// Only the wind arrow reads Bearing in this stub; the map, its markers and the pixel
        /// conversions stay north-up, unlike GMap.NET, which rotates the drawn map by it.
        /// </summary>
        public float Bearing { get; set; }

        public bool MarkersEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool MouseWheelZoomEnabled { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }

        /// <summary>Set after a wheel zoom; the caller clears it.</summary>
        public bool IsZoomChanged { get; set; }
        public bool ShowWarningOverlay { get; set; }
        /// <summary>Direction the wind comes from, degrees.</summary>
        public float WindDirection { get; set; }
        public float WindSpeedTelemetry { get; set; }

        public event MarkerClick OnMarkerClick;
        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;
        public event MapZoomChanged OnMapZoomChanged;

        public GMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Overlays = new ObservableCollectionThreadSafe<GMapOverlay>(o => o.Control = this, Invalidate);
            EmptyTileColor = Color.Gray;
            MapProvider = OpenStreetMapProvider.Instance;
            MarkersEnabled = RoutesEnabled = PolygonsEnabled = MouseWheelZoomEnabled = true;
            MaxZoom = 24;
        }

        /// <summary>The lat/lng at the centre of the view.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                Invalidate();
            }
        }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                double z = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                if (z == zoom) return;
                zoom = z;
                ZoomChanged();
            }
        }

        void ZoomChanged()
        {
            Invalidate();
            if (OnMapZoomChanged != null) OnMapZoomChanged();
        }

        /// <summary>Control pixel of a lat/lng (the centre of the view is at half the control size).</summary>
        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            double x, y, cx, cy, z = zoom;
            projection.ToPixel(point, z, out x, out y);
            projection.ToPixel(position, z, out cx, out cy);
            return new GPoint((long)Math.Round(x - cx) + Width / 2, (long)Math.Round(y - cy) + Height / 2);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double cx, cy, z = zoom;
            projection.ToPixel(position, z, out cx, out cy);
            return projection.FromPixel(cx + x - Width / 2, cy + y - Height / 2, z);
        }

        /// <summary>Centres the view on the visible markers of an overlay and zooms so that they all fit.</summary>
        public bool ZoomAndCenterMarkers(string overlayId)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (GMapOverlay o in Overlays)
            {
                if (overlayId != null && o.Id != overlayId) continue;
                foreach (GMapMarker m in o.Markers)
                {
                    if (!m.IsVisible) continue;
                    double x, y;
                    projection.ToPixel(m.Position, 0, out x, out y);
                    minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                    minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                }
            }
            if (minX > maxX) return false;
            double scale = Math.Min(Width / Math.Max(maxX - minX, 1e-12), Height / Math.Max(maxY - minY, 1e-12));
            position = projection.FromPixel((minX + maxX) / 2, (minY + maxY) / 2, 0);
            Invalidate();
            Zoom = Math.Floor(Math.Min(MaxZoom, Math.Log(scale, 2)));
            return true;
        }

        /// <summary>No geocoder offline: the view stays where it is.</summary>
        public GeoCoderStatusCode SetPositionByKeywords(string keys)
        {
            return GeoCoderStatusCode.UNKNOWN_ERROR;
        }

        /// <summary>Repaints; may be called from any thread.</summary>
        public new void Invalidate()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke(new MethodInvoker(base.Invalidate));
            else base.Invalidate();
        }

        public void CleanWarningMessages()
        {
            lock (warnings) warnings.Clear();
        }

        public void PushWarningMessage(string text)
        {
            PushWarningMessage(text, Color.Yellow);
        }

        public void PushWarningMessage(string text, Color color)
        {
            lock (warnings) warnings.Add(new KeyValuePair<string, Color>(text, color));
        }

        public int GetWarningMessagesCount
        {
            get { lock (warnings) return warnings.Count; }
        }

        PointF[] ToCentreRelative(PointLatLng[] points)
        {
            var result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                GPoint p = FromLatLngToLocal(points[i]);
                result[i] = new PointF(p.X - Width / 2, p.Y - Height / 2);
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // the map's extent, where tiles would be
            GPoint tl = FromLatLngToLocal(new PointLatLng(90, -180)), br = FromLatLngToLocal(new PointLatLng(-90, 180));
            using (var b = new SolidBrush(EmptyTileColor))
                g.FillRectangle(b, Rectangle.FromLTRB((int)Math.Max(tl.X, 0), (int)Math.Max(tl.Y, 0), (int)Math.Min(br.X, Width), (int)Math.Min(br.Y, Height)));

            g.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsState state = g.Save();
            g.TranslateTransform(Width / 2, Height / 2);
            GMapOverlay[] overlays = Overlays.Snapshot();
            foreach (GMapOverlay o in overlays)
            {
                if (RoutesEnabled)
                    foreach (GMapRoute r in o.Routes) DrawRoute(g, r);
                if (PolygonsEnabled)
                    foreach (GMapPolygon p in o.Polygons)
                    {
                        PointF[] pts = ToCentreRelative(p.Points.ToArray());
                        if (pts.Length < 2) continue;
                        if (p.Fill != null) g.FillPolygon(p.Fill, pts);
                        if (p.Stroke != null) g.DrawPolygon(p.Stroke, pts);
                    }
                if (MarkersEnabled)
                    foreach (GMapMarker m in o.Markers)
                        if (m.IsVisible) m.OnRender(g);
            }
            if (MarkersEnabled)
                foreach (GMapOverlay o in overlays)
                    foreach (GMapMarker m in o.Markers)
                        if (m.IsVisible && !string.IsNullOrEmpty(m.ToolTipText) &&
                            (m.ToolTipMode == MarkerTooltipMode.Always || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m == hoveredMarker && mouseIn)))
                            ToolTipPainter.Draw(g, m.ToolTipText, m.ToolTipPosition, null);
            g.Restore(state);

            hoveredPolygon = mouseIn ? PolygonAt(mouse) : null;
            if (hoveredPolygon != null && !string.IsNullOrEmpty(hoveredPolygon.ToolTipText))
                ToolTipPainter.Draw(g, hoveredPolygon.ToolTipText, mouse, hoveredPolygon.ToolTipFill);
            if (ShowWarningOverlay) DrawWarnings(g);
            if (WindSpeedTelemetry > 0) DrawWind(g);
            base.OnPaint(e);
        }

        void DrawRoute(Graphics g, GMapRoute r)
        {
            PointLatLng[] ll = r.Points.ToArray();
            PointF[] pts = ToCentreRelative(ll);
            if (pts.Length < 2 || r.Stroke == null) return;
            if (r.RenderAsSpline) g.DrawCurve(r.Stroke, pts);
            for (int i = 0; i + 1 < pts.Length; i++)
            {
                if (i == r.RouteNoDrawIndex) continue;
                if (!r.RenderAsSpline) g.DrawLine(r.Stroke, pts[i], pts[i + 1]);
                if (!r.RenderDistances) continue;
                double km = projection.GetDistance(ll[i], ll[i + 1]);
                string text = km < 1 ? Math.Round(km * 1000) + " m" : km.ToString("0.00") + " km";
                SizeF size = g.MeasureString(text, smallFont);
                float x = (pts[i].X + pts[i + 1].X - size.Width) / 2, y = (pts[i].Y + pts[i + 1].Y - size.Height) / 2;
                g.FillRectangle(Brushes.Black, x, y, size.Width, size.Height);
                g.DrawString(text, smallFont, Brushes.White, x, y);
            }
        }

        void DrawWarnings(Graphics g)
        {
            KeyValuePair<string, Color>[] list;
            lock (warnings) list = warnings.ToArray();
            float y = 10;
            foreach (var w in list)
            {
                SizeF size = g.MeasureString(w.Key, warningFont);
                float x = (Width - size.Width) / 2;
                using (var back = new SolidBrush(Color.FromArgb(160, Color.Black)))
                    g.FillRectangle(back, x - 6, y, size.Width + 12, size.Height);
                using (var fore = new SolidBrush(w.Value))
                    g.DrawString(w.Key, warningFont, fore, x, y);
                y += size.Height + 4;
            }
        }

        /// <summary>An arrow in the top right corner pointing where the wind blows to, with its speed.</summary>
        void DrawWind(Graphics g)
        {
            const int r = 25;
            float cx = Width - r - 15, cy = r + 15;
            double a = (WindDirection + 180 - Bearing) * Math.PI / 180;
            float dx = (float)(Math.Sin(a) * (r - 4)), dy = (float)(-Math.Cos(a) * (r - 4));
            using (var back = new SolidBrush(Color.FromArgb(120, Color.Black)))
                g.FillEllipse(back, cx - r, cy - r, 2 * r, 2 * r);
            g.DrawEllipse(Pens.White, cx - r, cy - r, 2 * r, 2 * r);
            using (var pen = new Pen(Color.White, 3))
                g.DrawLine(pen, cx - dx, cy - dy, cx + dx * 0.5f, cy + dy * 0.5f);
            g.FillPolygon(Brushes.White, new[] { new PointF(cx + dx, cy + dy),
                new PointF(cx + dx * 0.4f - dy * 0.35f, cy + dy * 0.4f + dx * 0.35f), new PointF(cx + dx * 0.4f + dy * 0.35f, cy + dy * 0.4f - dx * 0.35f) });
            string text = WindSpeedTelemetry.ToString("0.0") + " m/s";
            SizeF size = g.MeasureString(text, smallFont);
            g.DrawString(text, smallFont, Brushes.White, cx - size.Width / 2, cy + r + 2);
        }

        GMapMarker MarkerAt(Point p)
        {
            if (!MarkersEnabled) return null;
            GMapOverlay[] overlays = Overlays.Snapshot();
            for (int i = overlays.Length - 1; i >= 0; i--)
            {
                GMapMarker[] markers = overlays[i].Markers.Snapshot();
                for (int j = markers.Length - 1; j >= 0; j--)
                {
                    GMapMarker m = markers[j];
                    if (m.IsVisible && m.IsHitTestVisible && new Rectangle(m.LocalPosition, m.Size).Contains(p.X - Width / 2, p.Y - Height / 2))
                        return m;
                }
            }
            return null;
        }

        GMapPolygon PolygonAt(Point p)
        {
            if (!PolygonsEnabled) return null;
            GMapOverlay[] overlays = Overlays.Snapshot();
            for (int i = overlays.Length - 1; i >= 0; i--)
            {
                GMapPolygon[] polygons = overlays[i].Polygons.Snapshot();
                for (int j = polygons.Length - 1; j >= 0; j--)
                {
                    if (!polygons[j].ShowToolTip) continue;
                    PointF[] pts = ToCentreRelative(polygons[j].Points.ToArray());
                    if (pts.Length < 3) continue;
                    using (var path = new GraphicsPath())
                    {
                        path.AddPolygon(pts);
                        if (path.IsVisible(p.X - Width / 2, p.Y - Height / 2)) return polygons[j];
                    }
                }
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            mouse = e.Location;
            mouseIn = true;
            SetHovered(MarkerAt(e.Location));
            if (hoveredPolygon != null || PolygonAt(e.Location) != null) Invalidate(); // the tooltip follows the mouse
            base.OnMouseMove(e);
        }

        void SetHovered(GMapMarker marker)
        {
            if (marker == hoveredMarker) return;
            GMapMarker old = hoveredMarker;
            hoveredMarker = marker;
            if (old != null && OnMarkerLeave != null) OnMarkerLeave(old);
            if (marker != null && OnMarkerEnter != null) OnMarkerEnter(marker);
            Invalidate();
        }

        // The hovered marker stays picked until the mouse moves over the map again (a context menu opened over it acts on it).
        protected override void OnMouseLeave(EventArgs e)
        {
            mouseIn = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            GMapMarker m = MarkerAt(e.Location);
            if (m != null && OnMarkerClick != null) OnMarkerClick(m, e);
        }

        /// <summary>One zoom level a notch, keeping the lat/lng under the cursor in place (Position stays the centre).</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!MouseWheelZoomEnabled || e.Delta == 0) return;
            double z = Math.Max(MinZoom, Math.Min(MaxZoom, zoom + Math.Sign(e.Delta)));
            if (z == zoom) return;
            PointLatLng under = FromLocalToLatLng(e.X, e.Y);
            double x, y;
            projection.ToPixel(under, z, out x, out y);
            position = projection.FromPixel(x - (e.X - Width / 2), y - (e.Y - Height / 2), z);
            zoom = z;
            IsZoomChanged = true;
            ZoomChanged();
        }
    }
}
