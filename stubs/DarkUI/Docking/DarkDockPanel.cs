// Stand-in for the DarkUI library (DarkUI.Docking): the docking panel, its four resizable regions and its layout state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Config;

namespace DarkUI.Docking
{
    public class DarkDockPanel : UserControl
    {
        // Order of the regions in Controls (also the WinForms docking order: Right, Left, Bottom, then Document fills).
        private static readonly DarkDockArea[] RegionOrder = { DarkDockArea.Document, DarkDockArea.Bottom, DarkDockArea.Left, DarkDockArea.Right };
        private readonly List<DarkDockContent> _contents = new List<DarkDockContent>();

        public event EventHandler<DockContentEventArgs> ContentAdded;
        public event EventHandler<DockContentEventArgs> ContentRemoved;

        // The regions resize themselves from their own mouse events, so both filters let every message pass.
        public IMessageFilter DockContentDragFilter { get; } = new PassFilter();
        public IMessageFilter DockResizeFilter { get; } = new PassFilter();

        public DarkDockPanel()
        {
            BackColor = Colors.GreyBackground;
            foreach (var area in RegionOrder)
                Controls.Add(new DockRegion(area));
        }

        private DockRegion Region(DarkDockArea area) { return (DockRegion)Controls[Array.IndexOf(RegionOrder, area)]; }

        public void AddContent(DarkDockContent content) { AddContent(content, null); }

        private void AddContent(DarkDockContent content, DarkDockGroup group)
        {
            if (_contents.Contains(content))
                RemoveContent(content);
            if (group == null)
            {
                DarkDockArea area = content.DockArea != DarkDockArea.None ? content.DockArea : content.DefaultDockArea;
                group = Region(area == DarkDockArea.None ? DarkDockArea.Right : area).GetGroup();
            }
            content.DockArea = ((DockRegion)group.Parent).Area;
            _contents.Add(content);
            group.AddContent(content);
            content.DockPanel = this;
            ContentAdded?.Invoke(this, new DockContentEventArgs(content));
        }

        public void RemoveContent(DarkDockContent content)
        {
            if (!_contents.Remove(content))
                return;
            var group = (DarkDockGroup)content.Parent;
            group.RemoveContent(content);
            if (group.Contents.Count == 0)
                ((DockRegion)group.Parent).RemoveGroup(group);
            content.DockPanel = null;
            ContentRemoved?.Invoke(this, new DockContentEventArgs(content));
        }

        public bool ContainsContent(DarkDockContent content) { return content != null && _contents.Contains(content); }

        public DockPanelState GetDockPanelState()
        {
            var state = new DockPanelState();
            foreach (var area in new[] { DarkDockArea.Document, DarkDockArea.Left, DarkDockArea.Right, DarkDockArea.Bottom })
            {
                DockRegion region = Region(area);
                var regionState = new DockRegionState { Area = area, Size = region.Size };
                foreach (var group in region.Groups)
                {
                    var groupState = new DockGroupState { Size = group.Size, VisibleContent = group.VisibleContent?.SerializationKey };
                    groupState.Contents.AddRange(group.Contents.Select(c => c.SerializationKey));
                    regionState.Groups.Add(groupState);
                }
                state.Regions.Add(regionState);
            }
            return state;
        }

        // Docks the contents named in the state (keys the callback returns null for are skipped) and sets the sizes.
        public void RestoreDockPanelState(DockPanelState state, Func<string, DarkDockContent> getContentBySerializationKey)
        {
            foreach (var regionState in state.Regions)
            {
                DockRegion region = Region(regionState.Area);
                if (regionState.Area != DarkDockArea.Document && !regionState.Size.IsEmpty)
                    region.Size = regionState.Size;
                var sizes = new List<KeyValuePair<DarkDockGroup, Size>>();
                foreach (var groupState in regionState.Groups)
                {
                    DarkDockGroup group = null;
                    foreach (var key in groupState.Contents)
                    {
                        DarkDockContent content = getContentBySerializationKey(key);
                        if (content == null)
                            continue;
                        content.DockArea = regionState.Area;
                        AddContent(content, group);
                        group = (DarkDockGroup)content.Parent;
                    }
                    if (group == null)
                        continue;
                    sizes.Add(new KeyValuePair<DarkDockGroup, Size>(group, groupState.Size));
                    group.VisibleContent = group.Contents.Find(c => c.SerializationKey == groupState.VisibleContent) ?? group.VisibleContent;
                }
                // Sized once all groups exist: adding a group halves the one before it.
                foreach (var size in sizes.Where(s => !s.Value.IsEmpty))
                    size.Key.Size = size.Value;
            }
        }

        private class PassFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m) { return false; }
        }
    }

    // One region of the panel. Its groups are stacked (top to bottom, or left to right in the bottom region), the last
    // filling the rest; a side or bottom region is resized by dragging the grip on its inner edge.
    internal class DockRegion : Panel
    {
        private const int Grip = 4;
        private bool _dragging;
        private Point _dragStart;
        private Size _dragSize;

        public readonly DarkDockArea Area;

        public DockRegion(DarkDockArea area)
        {
            Area = area;
            switch (area)
            {
                case DarkDockArea.Document: Dock = DockStyle.Fill; break;
                case DarkDockArea.Bottom: Dock = DockStyle.Bottom; Padding = new Padding(0, Grip, 0, 0); break;
                case DarkDockArea.Left: Dock = DockStyle.Left; Padding = new Padding(0, 0, Grip, 0); break;
                default: Dock = DockStyle.Right; Padding = new Padding(Grip, 0, 0, 0); break;
            }
            Size = new Size(250, 200);
            Visible = area == DarkDockArea.Document;
        }

        // Groups in visual order; Controls holds them in reverse (the filling group at index 0 is docked last).
        public List<DarkDockGroup> Groups
        {
            get
            {
                List<DarkDockGroup> groups = Controls.OfType<DarkDockGroup>().ToList();
                groups.Reverse();
                return groups;
            }
        }

        // A new group at the end; the document region keeps all documents in its one group.
        public DarkDockGroup GetGroup()
        {
            if (Area == DarkDockArea.Document && Controls.Count > 0)
                return (DarkDockGroup)Controls[0];
            var group = new DarkDockGroup();
            if (Controls.Count > 0)
            {
                Control last = Controls[0];
                if (Area == DarkDockArea.Bottom) last.Width /= 2; else last.Height /= 2;
            }
            Controls.Add(group);
            Controls.SetChildIndex(group, 0);
            Arrange();
            return group;
        }

        public void RemoveGroup(DarkDockGroup group)
        {
            Controls.Remove(group);
            group.Dispose();
            Arrange();
        }

        private void Arrange()
        {
            for (int i = 0; i < Controls.Count; i++)
                Controls[i].Dock = i == 0 ? DockStyle.Fill : Area == DarkDockArea.Bottom ? DockStyle.Left : DockStyle.Top;
            Visible = Area == DarkDockArea.Document || Controls.Count > 0;
        }

        private Rectangle GripBounds
        {
            get
            {
                switch (Area)
                {
                    case DarkDockArea.Left: return new Rectangle(Width - Grip, 0, Grip, Height);
                    case DarkDockArea.Right: return new Rectangle(0, 0, Grip, Height);
                    case DarkDockArea.Bottom: return new Rectangle(0, 0, Width, Grip);
                    default: return Rectangle.Empty;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var b = new SolidBrush(Colors.DarkBorder))
                e.Graphics.FillRectangle(b, GripBounds);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !GripBounds.Contains(e.Location))
                return;
            _dragging = true;
            _dragStart = PointToScreen(e.Location);
            _dragSize = Size;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
            {
                Point p = PointToScreen(e.Location);
                int room = (Area == DarkDockArea.Bottom ? Parent.ClientSize.Height : Parent.ClientSize.Width) - 50;
                if (Area == DarkDockArea.Left) Width = Clamp(_dragSize.Width + p.X - _dragStart.X, room);
                else if (Area == DarkDockArea.Right) Width = Clamp(_dragSize.Width - p.X + _dragStart.X, room);
                else Height = Clamp(_dragSize.Height - p.Y + _dragStart.Y, room);
            }
            Cursor = _dragging || GripBounds.Contains(e.Location) ? (Area == DarkDockArea.Bottom ? Cursors.HSplit : Cursors.VSplit) : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!_dragging)
                Cursor = Cursors.Default;
        }

        private static int Clamp(int size, int room) { return Math.Max(2 * Grip, Math.Min(size, room)); }
    }
}
