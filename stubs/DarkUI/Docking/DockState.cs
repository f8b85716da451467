// Stand-in for the DarkUI library (DarkUI.Docking): the saved dock layout (plain classes, written as JSON by the program).
using System.Collections.Generic;
using System.Drawing;

namespace DarkUI.Docking
{
    public class DockPanelState
    {
        public List<DockRegionState> Regions { get; set; } = new List<DockRegionState>();
    }

    public class DockRegionState
    {
        public DarkDockArea Area { get; set; }
        public Size Size { get; set; }
        public List<DockGroupState> Groups { get; set; } = new List<DockGroupState>();
    }

    public class DockGroupState
    {
        public List<string> Contents { get; set; } = new List<string>();
        public string VisibleContent { get; set; }
        // Height (side regions) or width (bottom region) of the group; empty in layouts saved without it.
        public Size Size { get; set; }
    }
}
