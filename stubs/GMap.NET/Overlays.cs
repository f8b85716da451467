// Stand-in for the GMap.NET library (GMap.NET.WindowsForms): overlays and what they hold (markers, routes, polygons).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode { OnMouseOver, Never, Always }

    public enum HelperLineOptions { DontShow }

    public enum ScaleModes { Fractional }

    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
    public delegate void MarkerEnter(GMapMarker item);
    public delegate void MarkerLeave(GMapMarker item);

    /// <summary>A list that may be edited from any thread; enumerating it walks a copy.</summary>
    public class ObservableCollectionThreadSafe<T> : IEnumerable<T>
    {
        /// <summary>
        /// Only adding, clearing and reading are offered here, whereas GMap.NET's collection
        /// derives from ObservableCollection&lt;T&gt;, so it can also remove and insert items and
        /// it raises CollectionChanged.
        /// </summary>
        readonly List<T> items = new List<T>();
        readonly Action<T> added;
        readonly Action changed;

        internal ObservableCollectionThreadSafe(Action<T> added, Action changed)
        {
            this.added = added;
            this.changed = changed;
        }

        public int Count { get { lock (items) return items.Count; } }

        public T this[int index] { get { lock (items) return items[index]; } }

        public void Add(T item)
        {
            if (added != null) added(item);
            lock (items) items.Add(item);
            changed();
        }

        public void Clear()
        {
            lock (items) items.Clear();
            changed();
        }

        public bool Contains(T item) { lock (items) return items.Contains(item); }

        internal T[] Snapshot() { lock (items) return items.ToArray(); }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Snapshot()).GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GMapOverlay
    {
        public readonly ObservableCollectionThreadSafe<GMapMarker> Markers;
        public readonly ObservableCollectionThreadSafe<GMapRoute> Routes;
        public readonly ObservableCollectionThreadSafe<GMapPolygon> Polygons;

        public GMapOverlay(string id)
        {
            Id = id;
            Markers = new ObservableCollectionThreadSafe<GMapMarker>(m => m.Overlay = this, Repaint);
            Routes = new ObservableCollectionThreadSafe<GMapRoute>(null, Repaint);
            Polygons = new ObservableCollectionThreadSafe<GMapPolygon>(null, Repaint);
        }

        public string Id { get; set; }

        public GMapControl Control { get; internal set; }

        public void Clear()
        {
            Markers.Clear();
            Routes.Clear();
            Polygons.Clear();
        }

        internal void Repaint()
        {
            if (Control != null) Control.Invalidate();
        }
    }

    /// <summary>
    /// A point of interest drawn by its own OnRender. LocalPosition is the marker's place in control pixels relative to
    /// the view centre (the Graphics given to OnRender is translated by half the control size), plus Offset.
    /// </summary>
    public abstract class GMapMarker
    {
        PointLatLng position;
        Point? toolTipPosition;

        public object Tag;
        public MarkerTooltipMode ToolTipMode = MarkerTooltipMode.OnMouseOver;
        public bool IsHitTestVisible = true;

        protected GMapMarker(PointLatLng pos)
        {
            position = pos;
            IsVisible = true;
        }

        public GMapOverlay Overlay { get; internal set; }

        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                if (Overlay != null) Overlay.Repaint();
            }
        }

        public Point Offset { get; set; }

        public Size Size { get; set; }

        public bool IsVisible { get; set; }

        public string ToolTipText { get; set; }

        public Point LocalPosition
        {
            get
            {
                GMapControl c = Overlay == null ? null : Overlay.Control;
                if (c == null) return Offset;
                GPoint p = c.FromLatLngToLocal(position);
                return new Point((int)p.X - c.Width / 2 + Offset.X, (int)p.Y - c.Height / 2 + Offset.Y);
            }
        }

        /// <summary>Where the tooltip points to: the marker's anchor unless the marker placed it elsewhere.</summary>
        public Point ToolTipPosition
        {
            get
            {
                if (toolTipPosition.HasValue) return toolTipPosition.Value;
                Point p = LocalPosition;
                return new Point(p.X - Offset.X, p.Y - Offset.Y);
            }
            protected set { toolTipPosition = value; }
        }

        public virtual void OnRender(Graphics g)
        {
        }
    }

    public abstract class MapRoute
    {
        public readonly List<PointLatLng> Points;

        protected MapRoute(IEnumerable<PointLatLng> points)
        {
            Points = new List<PointLatLng>(points);
        }
    }

    public class GMapRoute : MapRoute
    {
        public Pen Stroke = new Pen(Color.FromArgb(144, Color.MidnightBlue), 5);
        public bool RenderAsSpline;
        public bool RenderDistances;
        /// <summary>The leg from Points[i] to Points[i + 1] that is not drawn; -1 for none.</summary>
        public int RouteNoDrawIndex = -1;

        /// <summary>
        /// The name is dropped in this stub, while GMap.NET keeps it in the route's Name.
        /// </summary>
        public GMapRoute(string name) : base(new PointLatLng[0])
        {
        }
    }

    public class GMapPolygon : MapRoute
    {
        public Brush Fill = new SolidBrush(Color.FromArgb(155, Color.AliceBlue));
        public Pen Stroke = new Pen(Color.FromArgb(155, Color.MidnightBlue), 5);
        public bool ShowToolTip;
        public Brush ToolTipFill = new SolidBrush(Color.FromArgb(200, Color.Navy));
        public string ToolTipText;

        /// <summary>
        /// The name is dropped in this stub, while GMap.NET keeps it in the polygon's Name.
        /// </summary>
        public GMapPolygon(List<PointLatLng> points, string name) : base(points)
        {
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>A small red cross at the marker's position.</summary>
    public class GMarkerCross : GMapMarker
    {
        public GMarkerCross(PointLatLng p) : base(p)
        {
            IsHitTestVisible = false;
        }

        public override void OnRender(Graphics g)
        {
            Point p = LocalPosition;
            g.DrawLine(Pens.Red, p.X - 5, p.Y, p.X + 5, p.Y);
            g.DrawLine(Pens.Red, p.X, p.Y - 5, p.X, p.Y + 5);
        }
    }
}

namespace GMap.NET.WindowsForms.ToolTips
{
    /// <summary>Draws a marker or polygon tooltip: a filled box with the text, beside the point it belongs to.</summary>
    internal static class ToolTipPainter
    {
        static readonly Font font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
        static readonly Brush defaultFill = new SolidBrush(Color.FromArgb(200, Color.Navy));

        internal static void Draw(Graphics g, string text, Point at, Brush fill)
        {
            SizeF size = g.MeasureString(text, font);
            var box = new RectangleF(at.X + 14, at.Y - size.Height - 10, size.Width + 8, size.Height + 6);
            var solid = (fill ?? defaultFill) as SolidBrush;
            bool light = solid != null && solid.Color.GetBrightness() > 0.6f;
            g.FillRectangle(fill ?? defaultFill, box);
            g.DrawLine(Pens.Gray, at.X, at.Y, box.X, box.Bottom);
            g.DrawString(text, font, light ? Brushes.Black : Brushes.White, box.X + 4, box.Y + 3);
        }
    }
}
