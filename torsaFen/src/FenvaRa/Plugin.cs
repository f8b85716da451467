/*
 * Contract for a plugin: a dockable tool window, menu placement, a license flag, and start, close
 * and run hooks.
 */
using DarkUI.Docking;
using System.Runtime;

namespace FenvaRa
{
    public interface IPlugin
    {
        DarkToolWindow pluginUI { get; set; }
        bool isWidget {get; }
        string Name { get;  }
        string MenuPath { get; }
        string gcsVersion{get; }
        bool isLicenseValidated { get; set; }
        void RunOnStart();
        void RunOnClose();
        void Run();
    }
}
