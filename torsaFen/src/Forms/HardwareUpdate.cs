using DarkUI.Forms;

namespace torsaFen.Forms
{
    // Tools > Hardware update: the window MainView opens (Tag keeps a second copy from opening).
    public class HardwareUpdate : DarkForm
    {
        public HardwareUpdate()
        {
            Text = "Hardware update";
            // Keep distinct from other tool windows' Tag values, such as "GeoTaggingTool".
            Tag = "HardwareUpdateTool";
        }
    }
}
