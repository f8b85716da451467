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
