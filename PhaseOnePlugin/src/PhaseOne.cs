/*
 * Registers the camera status dock as a widget plugin with fixed name, menu path and version
 * strings. Run creates the dock only on its first call, so later calls reuse the same window, and
 * then sets the dock's serialization key.
 */
using System.Drawing.Imaging;
using DarkUI.Docking;
using MAVLink;
using System.Windows.Forms;
using System.Timers;
using torsaFen;
using torsaFen.Forms.CustomControls;

namespace PhaseOnePlugin
{
    public class PhaseOne : FenvaRa.IPlugin
    {
        public DarkToolWindow pluginUI { get; set; }
        public string Name
        { get { return "PhaseOne Reporter"; } }
        public string MenuPath
        { get { return "PhaseOne"; } }
        public string gcsVersion
        { get { return "1.3.9.x"; } }
        public bool isWidget
        { get { return true; } }

        public bool isLicenseValidated { get; set; }

        /// <summary>
        /// Enable and load plugin
        /// </summary>
        public void Run()
        {
            if (this.pluginUI == null)
                this.pluginUI = new PhaseOneDock();
            // Replaces the key "PhaseOneDock" that the dock's own layout code sets.
            this.pluginUI.SerializationKey = "PhaseOnePlugin";
        }

        /// <summary>
        /// Deinitialize
        /// </summary>
        public void RunOnClose()
        {
        }

        public void RunOnStart()
        {
        }
    }
}
