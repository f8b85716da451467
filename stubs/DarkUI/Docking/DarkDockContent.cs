// Stand-in for the DarkUI library (DarkUI.Docking): dockable contents (tool windows, documents) and the groups holding them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Config;

namespace DarkUI.Docking
{
    public enum DarkDockArea
    {
        None,
        Document,
        Left,
        Right,
        Bottom
    }

    public class DockContentEventArgs : EventArgs
    {
        public DarkDockContent Content { get; private set; }

        public DockContentEventArgs(DarkDockContent content) { Content = content; }
    }

    public class DarkDockContent : UserControl
    {
        private string _dockText = "";

        public string DockText
        {
            get { return _dockText; }
            set { _dockText = value ?? ""; Invalidate(); Parent?.Invalidate(); }
        }

        public string SerializationKey { get; set; }
        public DarkDockArea DefaultDockArea { get; set; }
        public DarkDockPanel DockPanel { get; internal set; }

        // Region the content was last docked in (or is to be restored to); None until then.
        internal DarkDockArea DockArea { get; set; }

        public event EventHandler WindowClosed;

        public virtual void Close()
        {
            DockPanel?.RemoveContent(this);
            WindowClosed?.Invoke(this, EventArgs.Empty);
        }

        // Mono's layout skips hidden children, so a control hidden in the designer and anchored right or bottom would
        // appear at its design place once shown; keep hidden anchored children in place as WinForms does. The distance
        // of a child's right/bottom edge (or centre) from that side is taken whenever the child is moved or sized, and
        // for all children when the content is first sized after they were added (as the designer code does).
        private readonly Dictionary<Control, Point> _distances = new Dictionary<Control, Point>();
        private bool _sized;

        private void Record(Control c)
        {
            _distances[c] = new Point(Distance(c.Anchor, AnchorStyles.Left, AnchorStyles.Right, c.Left, c.Right, ClientSize.Width),
                Distance(c.Anchor, AnchorStyles.Top, AnchorStyles.Bottom, c.Top, c.Bottom, ClientSize.Height));
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Control c = e.Control;
            c.LocationChanged += (s, a) => Record(c);
            c.SizeChanged += (s, a) => Record(c);
            Record(c);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (!_sized && Controls.Count > 0)
            {
                foreach (Control c in Controls)
                    Record(c);
                _sized = true;
            }
            base.OnSizeChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            Point d;
            foreach (Control c in Controls)
                if (!c.Visible && c.Dock == DockStyle.None && _distances.TryGetValue(c, out d))
                {
                    int x = c.Left, y = c.Top, width = c.Width, height = c.Height;
                    Place(c.Anchor, AnchorStyles.Left, AnchorStyles.Right, d.X, ClientSize.Width, ref x, ref width);
                    Place(c.Anchor, AnchorStyles.Top, AnchorStyles.Bottom, d.Y, ClientSize.Height, ref y, ref height);
                    c.Bounds = new Rectangle(x, y, width, height);
                }
            base.OnLayout(e);
        }

        private static int Distance(AnchorStyles anchor, AnchorStyles near, AnchorStyles far, int start, int end, int room)
        {
            if ((anchor & far) != 0)
                return room - end;
            return (anchor & near) != 0 ? 0 : (start + end - room) / 2;
        }

        private static void Place(AnchorStyles anchor, AnchorStyles near, AnchorStyles far, int distance, int room, ref int start, ref int length)
        {
            if ((anchor & far) != 0 && (anchor & near) != 0)
                length = Math.Max(0, room - distance - start);
            else if ((anchor & far) != 0)
                start = room - distance - length;
            else if ((anchor & near) == 0)
                start = (room - length) / 2 + distance;
        }
    }

    // Content with a header showing DockText and a close button.
    public class DarkToolWindow : DarkDockContent
    {
        private const int HeaderHeight = 25;

        public DarkToolWindow()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Colors.GreyBackground;
            Padding = new Padding(0, HeaderHeight, 0, 0);
        }

        private Rectangle CloseButton { get { return new Rectangle(Width - 22, 5, 15, 15); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            using (var b = new SolidBrush(Colors.HeaderBackground))
                g.FillRectangle(b, 0, 0, Width, HeaderHeight);
            using (var p = new Pen(Colors.DarkBorder))
                g.DrawLine(p, 0, HeaderHeight - 1, Width, HeaderHeight - 1);
            TextRenderer.DrawText(g, DockText, Font, new Rectangle(6, 0, Width - 34, HeaderHeight), Colors.LightText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            Rectangle x = CloseButton;
            using (var p = new Pen(Colors.LightText, 1.6f))
            {
                g.DrawLine(p, x.Left + 3, x.Top + 3, x.Right - 3, x.Bottom - 3);
                g.DrawLine(p, x.Right - 3, x.Top + 3, x.Left + 3, x.Bottom - 3);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && CloseButton.Contains(e.Location))
                Close();
        }
    }

    public class DarkDocument : DarkDockContent
    {
        public DarkDocument() { DefaultDockArea = DarkDockArea.Document; }
    }

    // Holds one or more contents of a region; one is shown, the others are reached through tabs at the bottom.
    public class DarkDockGroup : Panel
    {
        private const int TabHeight = 22;
        private DarkDockContent _visible;

        internal DarkDockGroup()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Colors.GreyBackground;
        }

        internal List<DarkDockContent> Contents { get { return Controls.OfType<DarkDockContent>().ToList(); } }

        internal DarkDockContent VisibleContent
        {
            get { return _visible; }
            set
            {
                _visible = value;
                List<DarkDockContent> contents = Contents;
                foreach (var content in contents)
                    content.Visible = content == value;
                Padding = new Padding(0, 0, 0, contents.Count > 1 ? TabHeight : 0);
                Invalidate();
            }
        }

        internal void AddContent(DarkDockContent content)
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            VisibleContent = content;
        }

        internal void RemoveContent(DarkDockContent content)
        {
            Controls.Remove(content);
            List<DarkDockContent> rest = Contents;
            VisibleContent = rest.Contains(_visible) ? _visible : rest.FirstOrDefault();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<DarkDockContent> contents = Contents;
            if (contents.Count < 2)
                return;
            int width = Width / contents.Count;
            for (int i = 0; i < contents.Count; i++)
            {
                var tab = new Rectangle(i * width, Height - TabHeight, width, TabHeight);
                using (var b = new SolidBrush(contents[i] == _visible ? Colors.BlueBackground : Colors.DarkBackground))
                    e.Graphics.FillRectangle(b, tab);
                TextRenderer.DrawText(e.Graphics, contents[i].DockText, Font, tab, Colors.LightText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            List<DarkDockContent> contents = Contents;
            if (contents.Count > 1 && e.Y >= Height - TabHeight)
                VisibleContent = contents[Math.Min(e.X * contents.Count / Math.Max(Width, 1), contents.Count - 1)];
        }
    }
}
