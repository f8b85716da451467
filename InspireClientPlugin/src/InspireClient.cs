/*
 * Implements IPlugin as a widget whose Run creates one InspireClientDock tool window on first use
 * and exposes it through pluginUI; the start and close hooks do nothing.
 */
using FenvaRa;
using DarkUI.Docking;

namespace InspireClientPlugin
{
    public class InspireClient : IPlugin
    {
        public DarkToolWindow pluginUI { get; set; }
        public string Name { get { return "Inspire Client"; } }

        public string MenuPath { get { return "Inspire"; } }

        public string gcsVersion { get { return "1.4.0.x"; } }

        public bool isWidget { get { return true; } }

        public bool isLicenseValidated { get; set; } = false;

        public void Run()
        {
            // The null check means only the first Run builds the window and sets its key; later
            // calls reuse that same instance.
            if (pluginUI == null)
            {
                pluginUI = new InspireClientDock();
                pluginUI.SerializationKey = "InspirePlugin";
            }
        }

        public void RunOnClose()
        {

        }

        public void RunOnStart()
        {

        }
    }
}
