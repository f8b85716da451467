/*
 * Hosts the main ground-control window. It creates the docked tool windows, restores window and
 * dock layout from Settings, loads plugins into a Plugins menu and drives the vehicle link.
 * Connecting picks a serial port, an automatic scan or a saved UDP profile, opens the MAVLink
 * interface, and then starts a background main loop. Each pass of that loop sends heartbeats,
 * reads packets for at most 175 ms, rebuilds the shared current state, and suspends or recovers
 * the dock windows' refresh threads. A second background thread refreshes the port list once a
 * second while disconnected, and a UI timer blinks an upload warning while the mission is dirty.
 * Much state is static (Mission, MavInterface, the dock windows, the mode flags) so other forms
 * can reach it; BTN_Connect's text change raises Connected and Disconnected; and closing the form
 * stops the loops and saves layout, settings and logs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using DarkUI.Docking;
using DarkUI.Forms;
using DarkUI.Win32;
using torsaFen.Forms;
using torsaFen.Forms.Dialogs;
using torsaFen.Forms.Docking;
using torsaFen.SeldaTra;
using torsaFen.MissionStorage;
using torsaFen.Modules;
using MAVLink;
using Utilities;

namespace torsaFen
{
    public partial class MainView : Form
    {
        /// <summary>
        /// Shared logger. When the form closes, its log is cleared only if no errors were recorded
        /// during the session.
        /// </summary>
        public static readonly DLogger.ILogger log = DLogger.LogManager.GetLogger();
        // Wrapper variables for configuration settings
        public static bool isDayMode = false;
        /// <summary>
        /// Flipped by the radio-link toolbar button, which then regenerates the map route so the
        /// new value is drawn.
        /// </summary>
        public static bool isRadioLinkShow = false;
        public static bool isGuidedModeSet = false;
        public static DateTime guidedModeSetTime;
        /// <summary>
        /// Extended altitude controls on the map are shown only when this is true and the mission
        /// is not locked by an armed vehicle.
        /// </summary>
        public static bool drawAltitudeButtons = false;
        /// <summary>
        /// Result of the last ping check. ToggleMapCacheMode reads it to pick the map access mode
        /// and the status icon.
        /// </summary>
        public static bool isNetworkAvailable = false;
        /// <summary>
        /// RequestAPData replaces this with the autopilot's FW_AIRSPD_MIN after connecting; when
        /// that read fails, this default stays and a warning message says so.
        /// </summary>
        public static float MissionMinAirspeed = 16f;   // 16 m/s is minimal acceptable airspeed by default
        /// <summary>
        /// One mission shared by the whole program. HookEvents hooks its events, and its isDirty
        /// flag drives the blinking UPLOAD MISSION button.
        /// </summary>
        public static Mission Mission = new Mission();
        /// <summary>
        /// Module singletons used program-wide. The logger is started for each connection and
        /// stopped on disconnect or close, ADS-B is toggled from the toolbar, and the camera module
        /// is toggled by the joystick button.
        /// </summary>
        public static ModuleLogger Logger = new ModuleLogger();
        public static ModuleADSB ADSB = new ModuleADSB();
        public static ModuleColibri Colibri = new ModuleColibri();
        // Global widgets
        private static MAVLinkInterface _mavInterface = new MAVLinkInterface();
        /// <summary>
        /// Assigned near the end of the constructor, so GetInstance returns null to any code that
        /// runs earlier, including InitUI and HookEvents.
        /// </summary>
        private static MainView m_mainViewInstance;
        /// <summary>
        /// Title stem. The version, and after a load or save the mission file name, are appended to
        /// it.
        /// </summary>
        private const string MainFormTitle = "Dranerel GCS";
        /// <summary>
        /// isFullscreen, together with the size and location captured on entering fullscreen, lets
        /// ToggleFullScreen put the window back on leaving.
        /// </summary>
        private bool isFullscreen = false;
        private Size formPrevSize;
        private Point formPrevLocation;
        /// <summary>
        /// Created only when the plugin loader returns a collection, and added to the toolbar only
        /// when that collection holds at least one plugin.
        /// </summary>
        private ToolStripDropDownButton pluginsRoot;
        // Mission modes (AGL / ASL, Absolute/Terrain/Relative)
        public enum altmode
	{
		/// <summary>
		/// Each member takes the value of the matching MAV_FRAME, so casting an altmode to int
		/// gives that frame's number directly.
		/// </summary>
		Relative = (int)MAV_FRAME.GLOBAL_RELATIVE_ALT,
		Absolute = (int)MAV_FRAME.GLOBAL,
		Terrain = (int)MAV_FRAME.GLOBAL_TERRAIN_ALT,
	}
        public static MainView GetInstance()
        {
            return m_mainViewInstance;
        }
        // Form events
        public static event EventHandler Connected;

        /// <summary>
        /// Raised through the BTN_Connect TextChanged handler when the stream is open after the
        /// button text changes.
        /// </summary>
        protected virtual void onConnected(EventArgs e)
        {
            Connected?.Invoke(this, e);
        }

        public static event EventHandler Disconnected;

        /// <summary>
        /// Raised through the same TextChanged handler when the stream is closed after the text
        /// changes.
        /// </summary>
        protected virtual void onDisconnected(EventArgs e)
        {
            Disconnected?.Invoke(this, e);
        }

        //--------- Docking Windows -----------
        internal static DockTelemetry _dockTelemetry;
        internal static DockAHRS _dockAHRS;
        public static DockMap _dockMap;
        internal static DockMessages _dockMessages;
        internal static DockElevationPlot _dockElevationPlot;
        internal static DockWaypoints _dockWaypoints;
        internal static DockJoystick _dockJoystick;
        internal static DockBatteryPlot _dockBatteryPlot;
        internal static DockSpeedPlot _dockSpeedPlot;
        /// <summary>
        /// The built-in dock windows. Their order sets the View menu order and the order windows
        /// are added to a first-run layout, and layout restore looks windows up here by
        /// serialization key.
        /// </summary>
        private List<DarkDockContent> _toolWindows = new List<DarkDockContent>();

        /// <summary>
        /// Child dialogs currently on screen. Each is added on Shown and removed on FormClosed, so
        /// a theme switch reaches every open one.
        /// </summary>
        public List<DarkForm> childForms = new List<DarkForm>();

        //-------------------------------------
        private string getAppVersion()
        {
            string[] versionParts = Application.ProductVersion.Split('.');
            if (versionParts.Length > 3)
            {
                return " " + versionParts[0] + "." + versionParts[1] + "." + versionParts[2];
            }
            else
            {
                return " " + Application.ProductVersion;
            }
        }

        // Custom event handlers
        public static event EventHandler ColorModeSwitched;

        protected virtual void OnColorModeSwitched(EventArgs e)
        {
            ColorModeSwitched?.Invoke(this, e);
        }
        public static MAVLinkInterface MavInterface
        {
            get { return _mavInterface; }
            set
            {
                // Assigning the instance that is already set does nothing.
                if (_mavInterface == value)
                    return;
                _mavInterface = value;
            }
        }

        /// <summary>
        /// Reads the current interface's stream. doConnect swaps in a new MAVLinkInterface for each
        /// connection, so this follows the newest link.
        /// </summary>
        public bool IsConnected
        {
            get { return MavInterface.BaseStream.IsOpen; }
        }

        /// <summary>
        /// Mirrors the vehicle's armed state. LockUnlockMission_UI sets it on arm and disarm
        /// transitions and disconnect resets it; while it is true the map hides its extended
        /// editing controls.
        /// </summary>
        public static bool MissionLocked { get; set; }

        /// <summary>
        /// Restores window size, position and state, map center and zoom, and the port selection
        /// from Settings, then applies the night theme to the form and every dock window. It uses
        /// _dockMap, so the constructor creates the dock windows before calling it.
        /// </summary>
        public void InitUI(bool mode_dark = true)
        {
            // Initialize startup config
            Text = MainFormTitle + getAppVersion();
            log.Info(String.Format("GCS Application version {0} started at {1}", Text, DateTime.Now));

            // Configure window size
            try
            {
                // A missing size key falls back to 1024 x 768, which matches the form's
                // MinimumSize.
                if(Settings.Instance["MainWidth"] != null)
                {
                    Width = Settings.Instance.GetInt32("MainWidth");
                }
                else
                {
                    Width = 1024;
                }

                if(Settings.Instance["MainHeight"] != null)
                {
                    Height = Settings.Instance.GetInt32("MainHeight");
                }
                else
                {
                    Height = 768;
                }

                // The saved position is applied only if it lies on a connected screen. Otherwise
                // the window keeps its default placement and stays reachable after a monitor has
                // been removed.
                if (Settings.Instance["MainLocX"] != null && Settings.Instance["MainLocY"] != null)
                {
                    int screenBounds = 0;
                    // A maximized window's saved location can sit a few pixels off its screen's
                    // edge, so the point is shifted by 8 pixels before the test. For a saved X of
                    // -8, -8 - (-1 * 8) gives 0, which lies on a screen whose bounds start at 0.
                    if (Settings.Instance["WindowState"].Contains("Maximized"))
                    {
                        screenBounds = 8;
                    }
                    int ScreenX = Settings.Instance.GetInt32("MainLocX");
                    int ScreenY = Settings.Instance.GetInt32("MainLocY");
                    foreach (var screen in Screen.AllScreens)
                    {

                        if (screen.Bounds.Contains(new Point(ScreenX - (Math.Sign(ScreenX) * screenBounds),
                            ScreenY + (Math.Sign(ScreenY) * screenBounds))))
                        {
                            // Without Manual, the form's start position setting would override the
                            // Location assigned here when the window is shown.
                            StartPosition = FormStartPosition.Manual;
                            Location = new Point(ScreenX, ScreenY);
                            break;
                        }
                    }
                }

                // Maximizing is applied after the location, so the window maximizes on the screen
                // chosen above.
                if (Settings.Instance["WindowState"] != null && Settings.Instance["WindowState"].Contains("Maximized"))
                {
                    WindowState = FormWindowState.Maximized;
                }
            }
            catch(Exception e)
            {
                // A settings value that fails to parse leaves the remaining window properties at
                // their defaults, and startup continues.
                log.Error("GCS crashed at InitUI", e);
            }

            // Configure map
            if (Settings.Instance["maplast_lat"] != null && Settings.Instance["maplast_lng"] != null)
            {
                // If the saved coordinates fail to parse, the map keeps whatever position it
                // already had.
                try
                {
                    _dockMap.MainMap.Position = new GMap.NET.PointLatLng(Settings.Instance.GetDouble("maplast_lat"),
                        Settings.Instance.GetDouble("maplast_lng"));
                }
                catch { }
            }
            else
            {
                try
                {
                    _dockMap.MainMap.Position = new GMap.NET.PointLatLng(51.0526914623712, 10.3271484375); // Start @ Germany
                }
                catch { }
            }

            // With no saved zoom the map opens at level 7. FormClosing stores the current zoom
            // under this key.
            if (Settings.Instance["maplast_zoom"] != null)
            {
                _dockMap.MainMap.Zoom = Settings.Instance.GetFloat("maplast_zoom");
            }
            else
            {
                _dockMap.MainMap.Zoom = 7;
            }

            // Set port selector state
            if (!string.IsNullOrEmpty(Settings.Instance["PortName"]))
            {
                // The saved text may name a serial port, a saved UDP profile or AUTO. The device
                // manager thread fills the drop-down items afterwards.
                CMB_serialport.Text = Settings.Instance["PortName"];
            }
            else
            {
                CMB_serialport.Text = "AUTO";
            }

            //-------- Light/Dark Style ------------
            ColorTheme ct = new ColorTheme();
            // The window always starts in the night theme, which matches isDayMode's initial
            // false. ToggleDayNightMode changes both together.
            ct.Theme = ColorTheme.ColorScheme.Night;
            ct.ApplyTheme(Controls);

            // Dock windows that are not docked are not under the form's Controls, so each one is
            // themed on its own.
            foreach (DarkDockContent tool in _toolWindows)
            {
                ct.ApplyTheme(tool.Controls);
            }
            //-------------------------------------
        }
        /// <summary>
        /// Tries the user's saved layout in the personal torsaFen folder first, then the shipped
        /// defaultLayout.xml under the working directory. Only when both are missing or fail does
        /// it build a first-run layout by hand.
        /// </summary>
        private void RestoreDockLayout()
        {
            //-------- Restore Plane size --------
            string FullPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar), "dockpanel.config");
            //----------------------------------------------------------
            string DefaultLayout;
            DefaultLayout = System.Environment.CurrentDirectory + Path.DirectorySeparatorChar + "xml_definitions" + Path.DirectorySeparatorChar + "defaultLayout.xml";
            // Short-circuit evaluation: the default layout is read only when the user layout is
            // missing or fails to restore.
            if (!DeserializeDockPanel(FullPath) && !DeserializeDockPanel(DefaultLayout))
            {
                // Show default docking panes on first run
                _dockAHRS.DefaultDockArea = DarkDockArea.Left;
                _dockTelemetry.DefaultDockArea = DarkDockArea.Left;
                _dockMessages.DefaultDockArea = DarkDockArea.Left;

                _dockWaypoints.DefaultDockArea = DarkDockArea.Right;
                _dockJoystick.DefaultDockArea = DarkDockArea.Right;

                _dockElevationPlot.DefaultDockArea = DarkDockArea.Bottom;
                _dockBatteryPlot.DefaultDockArea = DarkDockArea.Bottom;
                _dockSpeedPlot.DefaultDockArea = DarkDockArea.Bottom;

                // Every tool window is added, including those removed again below, so each dock
                // region exists before the sizes are set.
                foreach (var tool in _toolWindows)
                {
                    DockPanel.AddContent(tool);
                }

                // Tweak default sizes
                DockPanel.Controls[1].Height = 230;
                // Index 0 is left alone. Indexes 1 to 3 get starting sizes of 230 pixels high, 325
                // wide and 245 wide; DeserializeDockPanel clamps oversized regions to the same 325
                // and 230.
                DockPanel.Controls[2].Width = 325;
                DockPanel.Controls[3].Width = 245;

                foreach (var tool in _toolWindows)
                {
                    // A window without a minimum size gets a 300 x 300 container; any other
                    // window's container starts at that window's minimum size.
                    if (tool.MinimumSize.Width == 0)
                        tool.Parent.Size = new Size(300, 300);
                    else
                        tool.Parent.Size = tool.MinimumSize;
                }

                // The joystick and the two plots start closed. They stay in _toolWindows, so the
                // View menu can still open them.
                DockPanel.RemoveContent(_dockJoystick);
                DockPanel.RemoveContent(_dockBatteryPlot);
                DockPanel.RemoveContent(_dockSpeedPlot);

            }
        }
        /// <summary>
        /// Loads plugins, runs each one's start routine, hooks its close routine to form closing,
        /// and builds a Plugins menu grouped by MenuPath. Each plugin item toggles the plugin's
        /// dock window, and windows listed in the saved layout are reopened by simulated clicks.
        /// </summary>
        private void ReadPlugins()
        {
            // A null result means nothing was loaded. An empty collection still creates
            // pluginsRoot but leaves it off the toolbar.
            ICollection<FenvaRa.IPlugin> plugins = FenvaRa.PluginLoader.LoadPlugins("Plugins");

            // if no plugins were loaded, just return
            if (plugins == null)
            {
                return;
            }

            pluginsRoot = new ToolStripDropDownButton()
            {
                Name = "Plugins",
                Alignment = ToolStripItemAlignment.Left,
                Text = "Plugins"
            };

            if (plugins.Count > 0)
            {
                TopMenuToolStrip.Items.Add(pluginsRoot);
            }

            // Every loaded plugin gets RunOnStart and a close hook, even one with an empty
            // MenuPath, which gets no menu item.
            foreach (FenvaRa.IPlugin plugin in plugins)
            {
                // run plugin start routine
                plugin.RunOnStart();

                // hook onclose event
                this.FormClosing += (object sender, FormClosingEventArgs e) =>
                {
                    // These handlers are added after MainView_FormClosing, which
                    // InitializeComponent hooked, so they run after it.
                    plugin.RunOnClose();
                };

                // menupath option
                if (plugin.MenuPath.Length > 0)
                {
                    // Plugins with the same MenuPath share one submenu. Submenus are matched by
                    // Text, and when several match, the last one wins.
                    ToolStripMenuItem parent = null;

                    foreach (ToolStripMenuItem item in pluginsRoot.DropDownItems)
                    {
                        if (item.Text == plugin.MenuPath)
                        {
                            parent = item;
                        }
                    }

                    if (parent == null)
                    {
                        parent = new ToolStripMenuItem()
                        {
                            Name = plugin.MenuPath,
                            Alignment = ToolStripItemAlignment.Left,
                            Text = plugin.MenuPath
                        };

                        pluginsRoot.DropDownItems.Add(parent);
                    }

                    // The item's check mark tracks whether this plugin's window is docked.
                    var newItem = new ToolStripMenuItem(plugin.Name);

                    newItem.Click += (sender, e) =>
                    {
                        // Run is called only when the item is unchecked, so a click that closes
                        // the window does not start the plugin again.
                        if (!newItem.Checked)
                        {
                            plugin.Run();
                        }

                        if (plugin.pluginUI != null)
                        {
                            // The key comes from the plugin name with spaces turned into
                            // underscores: "Flight Log" gives "PG_Flight_Log". The layout check
                            // below builds the same string.
                            plugin.pluginUI.SerializationKey = "PG_" + plugin.Name.Replace(" ", "_");

                            // remove existing
                            for (int i = 0; i < DockPanel.Controls.Count; i++)
                            {
                                // Walks region, then group, then window, looking for a docked
                                // window with this key. Finding one closes it, unchecks the item
                                // and ends the click, which turns the item into a toggle.
                                for (var o = 0; o < DockPanel.Controls[i].Controls.Count; o++)
                                {
                                    var control = DockPanel.Controls[i].Controls[o];
                                    if (control is DarkDockGroup)
                                    {
                                        for (int c = 0; c < control.Controls.Count; c++)
                                        {
                                            object icontrol = control.Controls[c];
                                            if (icontrol is DarkToolWindow && ((DarkToolWindow)icontrol).SerializationKey == plugin.pluginUI.SerializationKey)
                                            {
                                                ((DarkToolWindow)icontrol).Close();
                                                var item = (ToolStripMenuItem)sender;
                                                item.Checked = false;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            // No open window was found, so the plugin window is docked now. The
                            // check mark is read back from the panel instead of being assumed.
                            DockPanel.AddContent(plugin.pluginUI);
                            ((ToolStripMenuItem)sender).Checked = DockPanel.ContainsContent(plugin.pluginUI);

                            // Closing the window with its own close button also clears the check
                            // mark.
                            plugin.pluginUI.WindowClosed += delegate (object UI_sender, EventArgs UI_e)
                            {
                                // toggle menu item for existing
                                newItem.Checked = false;
                            };
                        }
                    };

                    parent.DropDownItems.Add(newItem);

                    // Check is plugin was in the layout
                    if(plugin.isWidget)
                    {
                        // Reopens plugin windows that were in the saved layout.
                        // GetContentBySerializationKey searches only _toolWindows, so a layout
                        // restore cannot supply plugin windows. A missing or unreadable layout
                        // file is ignored.
                        try
                        {
                            string FullPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar), "dockpanel.config");
                            string PluginContentKey = "PG_" + plugin.Name.Replace(" ", "_");
                            DockPanelState savedLayout = SerializerHelper.Deserialize<DockPanelState>(FullPath);
                            foreach (DockRegionState drs in savedLayout.Regions)
                            {
                                foreach (DockGroupState dgs in drs.Groups)
                                {
                                    foreach (string str in dgs.Contents)
                                    {
                                        // Matches by substring. Each matching entry causes one
                                        // click, and each click toggles the window.
                                        if(str.Contains(PluginContentKey))
                                        {
                                            newItem.PerformClick();
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }

                    }
                }
            }
        }
        //-------------------------------------
        private struct ConnectionConfig
        {
            /// <summary>
            /// Strings read from and written to a .uav XML profile. A default instance, such as
            /// List.Find returns when nothing matches, has a null Name, and the code uses that as
            /// "not found".
            /// </summary>
            public string Name;
            public string Address;
            public string Port;
            public string Key;
            public string SystemID;
        }
        /// <summary>
        /// Reloaded by DeviceManager whenever the number of .uav files differs from this list's
        /// count.
        /// </summary>
        List<ConnectionConfig> ConnectionConfigs = new List<ConnectionConfig>();
        /// <summary>
        /// The main loop compares the seconds field of this time with the clock to send one
        /// heartbeat per second.
        /// </summary>
        private DateTime heartbeatSend = DateTime.Now;
        /// <summary>
        /// Start of the current packet-read burst. The main loop ends the burst once 175 ms have
        /// passed since this time.
        /// </summary>
        private DateTime readStreamStart = DateTime.Now;
        Thread MainLoopThread;
        /// <summary>
        /// Works both as the stop signal and as a "running" marker. Connect starts a thread only
        /// while it is false, and the loop clears it when it exits or the link closes.
        /// </summary>
        bool MainLoopThreadRun = false;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler can change MissionWarning
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer safetyTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Startup order matters here: folder, designer controls, settings, dock windows, UI state,
        /// event hooks, menus, timer, layout restore, plugins and map cache mode.
        /// </summary>
        public MainView()
        {
            // Created before settings load. This folder also holds dockpanel.config and the .uav
            // profiles.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen"));
            // Must run before DockPanel's filters are registered below and before anything touches
            // the toolbar.
            InitializeComponent();
            try
            {
                // A failed load is logged, and the settings keep whatever values they hold.
                Settings.Instance.Load();
            }
            catch { log.Info("There was a problem during restore config."); }
            // Lets the form see key presses before the focused control does, so ParseHotkeyAction
            // works wherever the focus is.
            this.KeyPreview = true;
            Application.AddMessageFilter(new ControlScrollFilter());
            // The dock panel's drag and resize filters are registered application-wide, so they
            // receive mouse messages from any control.
            Application.AddMessageFilter(DockPanel.DockContentDragFilter);
            Application.AddMessageFilter(DockPanel.DockResizeFilter);
            //----------- Childs ----------
            _dockAHRS = new DockAHRS();
            _dockTelemetry = new DockTelemetry();
            _dockMessages = new DockMessages();
            _dockBatteryPlot = new DockBatteryPlot();
            _dockSpeedPlot = new DockSpeedPlot();
            _dockWaypoints = new DockWaypoints();
            _dockMap = new DockMap();
            _dockJoystick = new DockJoystick();
            _dockElevationPlot = new DockElevationPlot();
            _dockMap.BTN_wp_NoFlyTool.Visible = true;
            _dockMap.toggleToolsPanel();
            // The order of these adds becomes the View menu order. The map is added last and is
            // left out of that menu.
            _toolWindows.Add(_dockAHRS);
            _toolWindows.Add(_dockTelemetry);
            _toolWindows.Add(_dockMessages);
            _toolWindows.Add(_dockElevationPlot);
            _toolWindows.Add(_dockWaypoints);
            _toolWindows.Add(_dockJoystick);
            _toolWindows.Add(_dockBatteryPlot);
            _toolWindows.Add(_dockSpeedPlot);
            _toolWindows.Add(_dockMap);
            //-------------------------------------
            InitUI(true);
            // HookEvents starts the device-manager thread and runs a blocking ping check, so the
            // constructor can wait up to a second per unreachable host.
            HookEvents();
            HookEventsTopActions();
            // At this point nothing is docked, so every check mark starts cleared. As
            // RestoreDockLayout adds windows, ContentAdded calls BuildWindowMenu and brings the
            // marks up to date.
            InitWindowMenu();

            //------------ Timers -----------
            InitializeSafetyTimer(500);
            StartSafetyTimer();
            // Registered before the layout restore and plugin loading, so plugin start code can
            // reach the form through GetInstance.
            m_mainViewInstance = this;
            RestoreDockLayout();
            try
            {
                // If plugin loading throws, the app runs without a Plugins menu and startup
                // continues.
                ReadPlugins();
            }
            catch { }
            // The window handle does not exist yet, so ToggleMapCacheMode sets the status icon
            // directly instead of through Invoke.
            ToggleMapCacheMode();
        }

        /// <summary>
        /// Called from FormClosing. DeserializeDockPanel restores the file on the next start, and
        /// ReadPlugins scans it for plugin keys.
        /// </summary>
        private void SerializeDockPanel(string filename)
        {
            SerializerHelper.Serialize(DockPanel.GetDockPanelState(), filename);
        }

        /// <summary>
        /// Returns true when the layout was restored. It returns false when the file is missing or
        /// the restore throws, which is logged as a warning, so the caller can fall back.
        /// </summary>
        private bool DeserializeDockPanel(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    var state = SerializerHelper.Deserialize<DockPanelState>(filename);
                    // Each saved content key is resolved through GetContentBySerializationKey.
                    DockPanel.RestoreDockPanelState(state, GetContentBySerializationKey);
                    // Clamps regions that do not fit the panel. A layout saved on a larger monitor
                    // with a 1500-pixel-wide region shrinks that region to 325 pixels on a
                    // 1280-pixel panel; too-tall regions drop to 230.
                    for (int i = 0; i < DockPanel.Controls.Count; i++)
                    {
                        if (DockPanel.Controls[i].Width > DockPanel.Width)
                        {
                            DockPanel.Controls[i].Width = 325;
                        }
                        if (DockPanel.Controls[i].Height > DockPanel.Height)
                        {
                            DockPanel.Controls[i].Height = 230;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    log.Warning("Deserialize dock panel failed.", ex);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when no built-in window has the key. Plugin keys starting with "PG_" always
        /// miss, because plugin windows are not in _toolWindows.
        /// </summary>
        private DarkDockContent GetContentBySerializationKey(string key)
        {
            return _toolWindows.Find(x => x.SerializationKey == key);
        }

        Thread deviceManagerThread;
        bool deviceManagerThreadRun = false;
        /// <summary>
        /// Runs as a lowest-priority background thread, so it gives way to the UI and main loop and
        /// does not keep the process alive on exit.
        /// </summary>
        private void StartDeviceManager()
        {
            deviceManagerThread = new Thread(DeviceManager)
            {
                IsBackground = true,
                Priority = ThreadPriority.Lowest,
                Name = "Device Manager Thread"
            };
            deviceManagerThreadRun = true;
            deviceManagerThread.Start();
        }
        /// <summary>
        /// Parses one .uav file. Every field starts as an empty string, so a missing element reads
        /// as "". Elements are matched by substring of their name, and each value is taken from the
        /// node after the start tag. A parse error keeps the fields read so far.
        /// </summary>
        private ConnectionConfig getConnectionConfig(string full_path)
        {
            ConnectionConfig cc;
            cc.Name = "";
            cc.Address = "";
            cc.Port = "";
            cc.Key = "";
            cc.SystemID = "";
            using (XmlReader reader = XmlReader.Create(full_path))
            {
                try
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            if (reader.Name.Contains("name"))
                            {
                                // Moves from the start tag to its content node, whose Value holds
                                // the element text.
                                reader.Read();
                                cc.Name = reader.Value;
                            }
                            else if (reader.Name.Contains("address"))
                            {
                                reader.Read();
                                cc.Address = reader.Value;
                            }
                            else if (reader.Name.Contains("port"))
                            {
                                reader.Read();
                                cc.Port = reader.Value;
                            }
                            else if (reader.Name.Contains("key"))
                            {
                                reader.Read();
                                cc.Key = reader.Value;
                            }
                            else if (reader.Name.Contains("systemid"))
                            {
                                reader.Read();
                                cc.SystemID = reader.Value;
                            }
                        }
                        if (reader.EOF)
                            break;
                    }
                }
                catch (Exception) { }
            }
            return cc;
        }
        /// <summary>
        /// Writes one uav element into the torsaFen folder, replacing any file with the same name.
        /// The key element is left out when the key is empty, so reading the file back gives "" for
        /// it.
        /// </summary>
        private void saveConnectionConfig(string filename, ConnectionConfig config)
        {
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar), filename)))
            {
                writer.WriteStartElement("uav");

                writer.WriteElementString("name", config.Name);
                writer.WriteElementString("address", config.Address);
                writer.WriteElementString("port", config.Port);
                if (config.Key.Length > 0)
                    writer.WriteElementString("key", config.Key);
                writer.WriteElementString("systemid", config.SystemID);

                writer.WriteEndElement();
                writer.Flush();
            }
        }
        /// <summary>
        /// Rebuilds the profile list from every non-empty .uav file in the folder and drops
        /// profiles that lack a name or a port. The list is replaced in one assignment, so readers
        /// see either the old list or the new one.
        /// </summary>
        private void GetConnectionConfigs()
        {
            var FullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar);
            var UAVfilenames = Directory.GetFiles(FullPath, @"*.uav", SearchOption.TopDirectoryOnly);
            List<ConnectionConfig> configs = new List<ConnectionConfig>();
            foreach (string fn in UAVfilenames)
            {
                // GetFiles already returns full paths, and Path.Combine returns its second
                // argument unchanged when that argument is rooted.
                string filename = Path.Combine(FullPath, fn);
                if (File.Exists(filename))
                {
                    FileInfo fi = new FileInfo(filename);
                    if (fi.Length == 0)
                        continue;
                    ConnectionConfig cc = getConnectionConfig(filename);
                    if (cc.Name.Length > 0 && cc.Port.Length > 0)
                        configs.Add(cc);
                }
            }
            ConnectionConfigs = configs;
        }

        /// <summary>
        /// This loop maintains the devices list
        /// </summary>
        private void DeviceManager()
        {
            // Runs until StopDeviceManager clears the flag. The flag is checked once per pass,
            // after the one-second sleep.
            while (deviceManagerThreadRun)
            {
                if (!MavInterface.BaseStream.IsOpen)
                {
                    // enable serial port selection
                    try
                    {
                        // Invoke needs a window handle. Before the form exists the update is
                        // skipped, and the next pass tries again.
                        if (this.Created)
                        {
                            this.Invoke((MethodInvoker)delegate
                            {
                                CMB_serialport.Enabled = true;
                            });
                        }
                    }
                    catch (Exception e) { log.Warning("Can't invoke CMB_SerialPort", e); }

                    try
                    {
                        var FullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar);
                        var UAVfilenames = Directory.GetFiles(FullPath, @"*.uav", SearchOption.TopDirectoryOnly);
                        // A cheap file count comes first; the full reparse runs only when the
                        // count differs from the list.
                        if (UAVfilenames.Length != ConnectionConfigs.Count)
                        {
                            // we have more uav configs, then combobox items
                            GetConnectionConfigs();
                        }
                        var portnames = Communication.CommSerial.GetPortNames();
                        // The expected item count is the serial ports plus AUTO plus "Add new..."
                        // plus the profiles: 3 ports and 2 profiles give 7. Any difference
                        // rebuilds the whole list on the UI thread, which picks up USB adapters
                        // being plugged in or removed.
                        if (CMB_serialport.Items.Count != portnames.Length + 2 + ConnectionConfigs.Count)
                        {
                            if (this.Created)
                            {
                                this.Invoke((MethodInvoker)delegate
                                {
                                    CMB_serialport.Items.Clear();
                                    // Fixed item order: AUTO first, then serial ports, then
                                    // profile names, then "Add new..." last. BTN_Connect_Click and
                                    // doConnect recognize the first and last entries by their
                                    // text.
                                    CMB_serialport.Items.Add("AUTO");
                                    CMB_serialport.Items
                                        .AddRange(Communication.CommSerial.GetPortNames());
                                    foreach (ConnectionConfig cc in ConnectionConfigs)
                                    {
                                        CMB_serialport.Items.Add(cc.Name);
                                    }
                                    CMB_serialport.Items.Add("Add new...");
                                });
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("Crashed at usb plug-unplug moment", e);
                    }
                }
                else
                {
                    // disable serial port selection
                    try { this.Invoke((MethodInvoker)delegate { CMB_serialport.Enabled = false; }); }
                    catch (Exception e) { log.Warning("Can't invoke CMB_SerialPort in thread", e); }
                }

                System.Threading.Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// The thread stops after its current pass, up to a second later. It is not joined.
        /// </summary>
        private void StopDeviceManager()
        {
            deviceManagerThreadRun = false;
        }

        /// <summary>
        /// Initialize event handlers
        /// </summary>
        private void HookEvents()
        {
            // When Mission raises MissionCleared, c_onMissionCleared empties the waypoints dock.
            Mission.MissionCleared += c_onMissionCleared;
            Mission.WaypointAdded += delegate (object sender, EventArgs e) { _dockWaypoints.updateMissionItemsList(); };
            Mission.FenceAdded += delegate (object sender, EventArgs e) { _dockWaypoints.updateMissionItemsList(); };
            // Keeps the View menu check marks in step with the windows that are docked.
            DockPanel.ContentAdded += (object sender, DockContentEventArgs e) => BuildWindowMenu();
            DockPanel.ContentRemoved += (object sender, DockContentEventArgs e) => BuildWindowMenu();
            // A synchronous first check. Later changes come through NetworkAddressChanged, which
            // runs the same check again.
            isNetworkAvailable = GetIsNetworkAvailable();
            NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAvailabilityChanged;
            StartDeviceManager();
            KeyPreview = true;
            KeyDown += ParseHotkeyAction;
            // The button text is the connection signal. Connect and disconnect change it after
            // opening or closing the stream, so IsOpen tells which event to raise. Setting the
            // text to the value it already has raises nothing.
            BTN_Connect.TextChanged += delegate (object sender, EventArgs e) {
                if (MavInterface.BaseStream.IsOpen)
                    onConnected(EventArgs.Empty);
                else
                    onDisconnected(EventArgs.Empty);
            } ;
            // Marking every key press handled blocks typing, so the text is always a listed item
            // or the restored setting.
            CMB_serialport.KeyPress += delegate (object sender, KeyPressEventArgs e) { e.Handled = true; } ;
        }
        /// <summary>
        /// Pings each host from the InternetCheckHosts setting, or from the built-in list, with a 1
        /// s timeout and a 32-byte payload. The first failure returns false, so every host must
        /// answer: with three hosts and the third unreachable, the result is false after up to
        /// three seconds. Any exception also gives false.
        /// </summary>
        private bool GetIsNetworkAvailable()
        {
            try
            {
                using (Ping p = new Ping())
                {
                    byte[] buffer = new byte[32];
                    PingOptions options = new PingOptions();
                    foreach (string host in (Settings.Instance["InternetCheckHosts"] ?? "google.com,youtube.com,8.8.8.8").Split(','))
                        if (p.Send(host.Trim(), 1000, buffer, options).Status != IPStatus.Success)
                            return false;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// NetworkChange events can arrive off the UI thread, which is why ToggleMapCacheMode uses
        /// Invoke once the handle exists.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, EventArgs e)
        {
            isNetworkAvailable = GetIsNetworkAvailable();
            ToggleMapCacheMode();
        }
        /// <summary>
        /// Online, the map fetches tiles from servers and the cache; offline, it reads tiles only
        /// from the local cache. The toolbar icon and tooltip follow the mode.
        /// </summary>
        protected void ToggleMapCacheMode()
        {
            if (isNetworkAvailable)
            {
                GMap.NET.GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
                try
                {
                    // Invoke is used once the handle exists. During construction there is no
                    // handle yet, so the properties are set directly.
                    if (this.Created)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            BTN_NetworkStatus.Image = Properties.Resources.online;
                            BTN_NetworkStatus.ToolTipText = "Online";
                        });
                    }
                    else
                    {
                        BTN_NetworkStatus.Image = Properties.Resources.online;
                        BTN_NetworkStatus.ToolTipText = "Online";
                    }
                }
                catch { log.Warning("Crashed on networkstatus icons switch"); }
            }
            else
            {
                GMap.NET.GMaps.Instance.Mode = GMap.NET.AccessMode.CacheOnly;
                try
                {
                    if (this.Created)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            BTN_NetworkStatus.Image = Properties.Resources.offline;
                            BTN_NetworkStatus.ToolTipText = "Offline";
                        });
                    }
                    else
                    {
                        BTN_NetworkStatus.Image = Properties.Resources.offline;
                        BTN_NetworkStatus.ToolTipText = "Offline";
                    }
                }
                catch { log.Warning("Crashed on networkstatus icons switch"); }

            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F11 toggles fullscreen, and the key still goes on to the base handling.
            if (keyData == Keys.F11)
            {
                // Toggle fullscreen window mode
                ToggleFullScreen();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void c_onMissionCleared(object sender, EventArgs e)
        {
            _dockWaypoints.clearPlannedMission();
        }

        /// <summary>
        /// Asks for confirmation while a vehicle is connected, then stops the background work,
        /// saves the dock layout, closes the logs and stores window, map and port settings.
        /// </summary>
        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (MavInterface.BaseStream.IsOpen)
            {
                // Answering No cancels the close, and none of the shutdown steps below run.
                e.Cancel = DarkMessageBox.ShowWarning("UAV is still connected. Exit GCS anyway?", "Exit GCS?", DarkDialogButton.YesNo) == DialogResult.No;
                if (e.Cancel) return;
            }
            // Both thread flags are cleared first, and each thread exits at the end of its current
            // pass.
            MainLoopThreadRun = false;
            StopDeviceManager();
            ADSB.StopADSB_Reader();

            // Persist controls parameters
            SerializeDockPanel(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen" + Path.DirectorySeparatorChar), "dockpanel.config"));

            try
            {
                // The telemetry log is closed and cleared so nothing more is written to it.
                if (MavInterface.logfile != null) { MavInterface.logfile.Close(); }
                MavInterface.logfile = null;

                Logger.StopBackgroundLogger();
            }
            catch { log.Warning("Crashed on stopping background logger."); }


            try
            {
                // The log file is kept only when errors were logged during the session.
                if(log.GetErrorCount() == 0)
                {
                    log.ClearLog();
                }
            }
            catch { }

            GMap.NET.GMaps.Instance.CacheOnIdleRead = false;
            GMap.NET.GMaps.Instance.BoostCacheEngine = true;

            // InitUI reads these keys on the next start. WindowState stores the enum name, such as
            // "Maximized", which InitUI matches with Contains.
            Settings.Instance["MainHeight"] = Height.ToString();
            Settings.Instance["MainWidth"] = Width.ToString();
            Settings.Instance["WindowState"] = WindowState.ToString();
            Settings.Instance["MainLocX"] = Location.X.ToString();
            Settings.Instance["MainLocY"] = Location.Y.ToString();
            Settings.Instance["maplast_zoom"] = _dockMap.MainMap.Zoom.ToString();
            Settings.Instance["maplast_lat"] = _dockMap.MainMap.Position.Lat.ToString();
            Settings.Instance["maplast_lng"] = _dockMap.MainMap.Position.Lng.ToString();
            // The stored text may be a serial port, a profile name or AUTO.
            Settings.Instance["PortName"] = CMB_serialport.Text;
            Settings.Instance["ColorTheme"] = isDayMode ? "Light" : "Dark";

            Settings.Instance.Save();
            try
            {
                // A failure here is only logged, so the close goes on.
                Colibri.DisableCameraControl();
            }
            catch
            {
                log.Warning("DisableCameraControl is crashed.");
            }
        }

        /// <summary>
        /// Either connect to MAV or disconnect
        /// </summary>
        private async void BTN_Connect_Click(object sender, EventArgs e)
        {
            // Disconnect branch: stops the loop and the dock threads, resets state, closes the
            // link and switches the map to its not-connected view.
            if (MavInterface.BaseStream.IsOpen)
            {
                // Clearing the flag first makes the main loop stop reading before the stream is
                // closed underneath it.
                MainLoopThreadRun = false;

                MavInterface.MAV.cs.ResetInternals();
                _dockMessages.StopThread();
                _dockTelemetry.StopThread();
                _dockMap.StopThread();
                _dockAHRS.StopThread();
                _dockBatteryPlot.StopThread();
                _dockSpeedPlot.StopThread();
                // MissionLocked is read from the state only after ResetState, so after a
                // disconnect it follows whatever armed value the reset leaves.
                MavInterface.MAV.cs.ResetState();
                MissionLocked = MavInterface.MAV.cs.IsVehicleArmed;

                CMB_serialport.Enabled = true;

                try
                {
                    Logger.StopBackgroundLogger();
                }
                catch { }

                // The DTR line is turned off before the stream closes, then the interface itself
                // is closed.
                MavInterface.BaseStream.DtrEnable = false;
                MavInterface.BaseStream.Close();
                MavInterface.Close();
                // This text change raises Disconnected through the HookEvents handler.
                BTN_Connect.Text = "Connect";
                // The route is redrawn for the new lock state, and the map shows a single "Not
                // connected" warning overlay.
                _dockMap.GenerateFlightRoute();
                _dockMap.HideShowExtendedControls(drawAltitudeButtons && !MissionLocked);
                _dockMap.MainMap.ShowWarningOverlay = true;
                _dockMap.MainMap.CleanWarningMessages();
                _dockMap.MainMap.PushWarningMessage("Not connected");
                _dockMap.MainMap.Invalidate();

                return;
            }
            // AUTO starts a serial scan, then spins on the UI thread until a port is found or no
            // scan is running any more.
            if (CMB_serialport.Text.Equals("AUTO"))
            {
                SerialScan.Scan(false);
                while (!SerialScan.foundport)
                {
                    if (SerialScan.running == 0)
                        break;
                }

                // bail out if no ports were found.
                if (SerialScan.portName == null)
                {
                    // Reached when the scan ended without ever setting a port name.
                    DarkMessageBox.ShowWarning("No serial ports were found", "Communication error", DarkDialogButton.Ok);
                    return;
                }

                if (SerialScan.portName.Length > 0)
                {
                    // The found port replaces AUTO in the drop-down, so closing later saves the
                    // actual port as PortName.
                    CMB_serialport.Text = SerialScan.portName;
                }
                else
                {
                    DarkMessageBox.ShowWarning("No serial ports were found", "Communication error", DarkDialogButton.Ok);
                    return;
                }
            }

            // 57600 is the baud rate for serial links; the UDP profile paths in doConnect do not
            // use it.
            doConnect(CMB_serialport.Text, "57600", false);

            // doConnect may fail to open the link. In that case nothing below runs and the button
            // keeps its Connect text.
            if (MavInterface.BaseStream.IsOpen)
            {
                // thread does not run or is not alive
                if (!MainLoopThreadRun)
                {
                    // A new thread is started only while the flag is false; a loop that is still
                    // running is left to continue.
                    MainLoopThread = new Thread(mainloop)
                    {
                        IsBackground = true,
                        Priority = ThreadPriority.Normal,
                        Name = "Mainloop Thread"
                    };
                    MainLoopThreadRun = true;
                    MainLoopThread.Start();
                }
                _dockMessages.RunThread();
                _dockTelemetry.RunThread();
                _dockAHRS.RunThread();
                _dockMap.RunThread();
                _dockBatteryPlot.RunThread();
                _dockSpeedPlot.RunThread();
                // This text change raises Connected.
                BTN_Connect.Text = "Disconnect";

                try
                {
                    // A failure to start logging does not stop the connection.
                    startLoggingSession();
                }
                catch { }

                try
                {
                    // Clears the previous flight's route and track from the map overlay.
                    _dockMap.GDMap.planeoverlay.Routes.Clear();
                    _dockMap.GDMap.planetrack.Points.Clear();
                }
                catch (Exception ex)
                {
                    log.Error("Routes clear on BTN_Connect failed.", ex);
                }

                try
                {
                    // The parameter requests run on a worker thread so the window keeps
                    // responding. The progress bar is changed through the thread-safe helper
                    // because this lambda runs off the UI thread.
                    await Task.Run(() => {
                        ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", true);
                        RequestAPData();
                        ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", false);
                    });
                }
                catch { MainProgressBar.Visible = false; }

                // An empty local mission is filled by downloading from the vehicle. Otherwise the
                // local mission is kept and marked dirty, and the safety timer blinks UPLOAD
                // MISSION until it is uploaded.
                if (Mission.Waypoints.Count == 0)
                    BTN_Download.PerformClick();
                else
                    Mission.isDirty = true;

                MavInterface.setTrip2ReportFrequency(2, 1, 1);
            }
        }
        /// <summary>
        /// Builds a fresh MAVLinkInterface for the selected entry and opens it. "Add new..." runs a
        /// UDP profile wizard, a saved profile name opens UDP, and any other text is taken as a
        /// serial port name.
        /// </summary>
        private void doConnect(string portname, string baud, bool getParams = false)
        {
            // Null returns silently; an empty name shows a prompt instead.
            if (portname == null)
                return;
            if (portname.Length == 0)
            {
                MessageBox.Show("Please select Port");
                return;
            }
            // Each connection gets a new interface. MavInterface is static, so other forms see the
            // new instance.
            MavInterface = new MAVLinkInterface();
            bool skipconnectcheck = false;
            if (portname.Equals("Add new..."))
            {
                // SystemID starts at "1" and keeps that value if the system ID step is skipped.
                ConnectionConfig cc;
                cc.Key = "";
                cc.Name = "";
                cc.SystemID = "1"; // Default UAV Address
                //------ Address ------
                ValueInputDialog dialog = new ValueInputDialog("Enter destination IP (127.0.0.1): ", "127.0.0.1", float.MinValue, float.MaxValue, false, false, "Confirm", "Cancel");
                // Cancelling the address or the port ends the wizard, and no link is opened.
                if (dialog.Result == DialogResult.OK)
                {
                    cc.Address = dialog.Value;
                }
                else { return; }

                //------ Port ------
                dialog = new ValueInputDialog("Enter destination port(14550): ", "14550", float.MinValue, float.MaxValue, true, false, "Confirm", "Cancel");
                if (dialog.Result == DialogResult.OK)
                {
                    cc.Port = dialog.Value;
                }
                else { return; }
                //------ Encryption Pass ------
                dialog = new ValueInputDialog("Enter encryption key AES-256 (optional): ", "", float.MinValue, float.MaxValue, false, false, "Confirm", "Skip");
                if (dialog.Result == DialogResult.OK)
                {
                    cc.Key = dialog.Value;
                    try
                    {
                        // Confirm requires text that decodes from Base64 to exactly 32 bytes (256
                        // bits). Invalid Base64 and a wrong length both end at the same error.
                        // Skip leaves the key empty.
                        if (Convert.FromBase64String(cc.Key).Length != 32)
                            throw new Exception();
                    }
                    catch
                    {
                        DarkMessageBox.ShowError("Wrong AES key length.", "AES key error", DarkDialogButton.Ok);
                        return;
                    }
                }
                //------ System ID ------
                dialog = new ValueInputDialog("Enter UAV system ID (default is 1): ", "1", float.MinValue, float.MaxValue, true, false, "Confirm", "Skip");
                if (dialog.Result == DialogResult.OK)
                {
                    cc.SystemID = dialog.Value;
                    byte parsedSystemId;
                    // A failed parse leaves 0, so "0", "abc" and "300" are all rejected, while "1"
                    // to "255" pass.
                    byte.TryParse(cc.SystemID, out parsedSystemId);
                    if (parsedSystemId <= 0 || parsedSystemId > 255)
                    {
                        DarkMessageBox.ShowError("Wrong UAV system ID. (must be in range 1-255)", "System ID error", DarkDialogButton.Ok);
                        return;
                    }
                }
                bool saveConfig = false;
                // An empty name with Confirm asks again, and a duplicate name warns and asks
                // again. A unique name is saved, and Skip connects without saving.
                while (true)
                {
                    //------ Config Name ------
                    dialog = new ValueInputDialog("Enter connection name to save (optional): ", cc.Name, float.MinValue, float.MaxValue, false, false, "Confirm", "Skip");
                    if (dialog.Result == DialogResult.OK)
                    {
                        cc.Name = dialog.Value;
                        if (cc.Name.Length > 0)
                        {
                            // Find returns a default struct with a null Name when nothing matches,
                            // so a non-null Name means the name is already taken.
                            if (ConnectionConfigs.Find(o => o.Name.Equals(cc.Name)).Name != null)
                                DarkMessageBox.ShowWarning("Given connection name is already exists. Please enter other name.", "Connection exists.", DarkDialogButton.Ok);
                            else
                            {
                                saveConfig = true;
                                break;
                            }
                        }
                    }
                    else { break; }
                }

                // Save configuration if a name is specified
                if (saveConfig)
                {
                    // The file is named after the profile, so "Field UDP" becomes "Field UDP.uav".
                    // The drop-down text switches to the name, and closing saves it as PortName.
                    saveConnectionConfig(cc.Name + ".uav", cc);
                    CMB_serialport.Text = cc.Name;
                }

                // The UDP link is built from the wizard values. Only an empty system ID keeps the
                // default of 1.
                Communication.CommUdp udp = new Communication.CommUdp(Convert.FromBase64String(cc.Key));
                udp.DestIP = cc.Address;
                udp.DestPort = cc.Port;
                MavInterface.BaseStream = udp;
                int systemid = 1;
                if (cc.SystemID.Length > 0)
                    int.TryParse(cc.SystemID, out systemid);
                MavInterface.sysidcurrent = systemid;
            }
            else
            {
                // Looks the text up as a profile name. No match (a null Name) means the text is a
                // serial port name.
                ConnectionConfig cc = ConnectionConfigs.Find(o => o.Name.Equals(portname));
                if (cc.Name == null)
                {
                    MavInterface.BaseStream = new Communication.CommSerial();
                    MavInterface.sysidcurrent = 1;
                    MavInterface.BaseStream.PortName = portname;
                    // The baud string is parsed here; BTN_Connect_Click always passes "57600".
                    MavInterface.BaseStream.BaudRate = Int32.Parse(baud);
                }
                else
                {
                    Communication.CommUdp udp = new Communication.CommUdp(Convert.FromBase64String(cc.Key));
                    udp.DestIP = cc.Address;
                    udp.DestPort = cc.Port;
                    MavInterface.BaseStream = udp;
                    int systemid = 1;
                    if (cc.SystemID.Length > 0)
                        int.TryParse(cc.SystemID, out systemid);
                    MavInterface.sysidcurrent = systemid;
                }
            }
            // Cached state is reset before opening, so values from a previous link do not carry
            // over.
            MavInterface.MAV.cs.ResetInternals();
            MavInterface.Open(skipconnectcheck);
        }
        /// <summary>
        /// Runs on a worker thread after connecting. Each request has its own try, so a parameter
        /// that cannot be read only adds a warning message and the rest still run. The progress bar
        /// steps through 25, 50, 70, 80, 95 and 100.
        /// </summary>
        private void RequestAPData()
        {
            try
            {
                MavInterface.doCommandFast(MAV_CMD.REQUEST_AUTOPILOT_CAPABILITIES,
                    1, 0, 0, 0, 0, 0, 0);
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tAutopilot version request failed");
            }
            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 25);
            // Get Min Airspeed param
            try
            {
                // The autopilot's minimum airspeed replaces the static default. Both the success
                // and failure paths post a message that shows the value in use.
                MissionMinAirspeed = MavInterface.GetParam("FW_AIRSPD_MIN");
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft minimum allowed airspeed is " + MissionMinAirspeed.ToString() + " m/s");
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get aircraft minimum airspeed. Default: " + MissionMinAirspeed.ToString() + " m/s");
            }
            try
            {
                MavInterface.GetParam("FW_AIRSPD_MAX");
            }
            catch { }
            try
            {
                // Copied into Mission.ReturnAltitude. A failure leaves the previous value.
                Mission.ReturnAltitude = MavInterface.GetParam("RTL_RETURN_ALT");
            }
            catch { }
            try
            {
                float FW_AIRSPD_TRIM = MavInterface.GetParam("FW_AIRSPD_TRIM");
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft cruise airspeed is " + FW_AIRSPD_TRIM.ToString() + " m/s");
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get aircraft cruise airspeed.");
            }
            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 50);
            // Get Battery Info
            try
            {
                MavInterface.GetParam("BAT_CAPACITY");
                // After GetParam, the value is read from the vehicle's parameter table for the
                // current system and component IDs, truncated to int and passed to the battery
                // plot in mAh.
                int bat_capacity = (int)MavInterface.MAVlist[MavInterface.sysidcurrent, MavInterface.compidcurrent].param["BAT_CAPACITY"].GetValue();
                _dockBatteryPlot.SetBatteryCapacity(bat_capacity); // mAh
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft battery capacity: " + bat_capacity.ToString() + " mAh");
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get aircraft battery capacity.");
            }
            try
            {
                MavInterface.GetParam("BAT_N_CELLS");
                int bat_cells = (int)MavInterface.MAVlist[MavInterface.sysidcurrent, MavInterface.compidcurrent].param["BAT_N_CELLS"].GetValue();
                _dockBatteryPlot.SetBatteryCells(bat_cells);
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft battery cells: " + bat_cells.ToString());
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get aircraft battery cells.");
            }
            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 70);

            MavInterface.getAPTotalFlightTime();

            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 80);

            try
            {
                MavInterface.GetParam("LND_FLIGHT_COUNT");
                int lnd_flight_count = (int)MavInterface.MAVlist[MavInterface.sysidcurrent, MavInterface.compidcurrent].param["LND_FLIGHT_COUNT"].GetValue();
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft total flights: " + lnd_flight_count.ToString() + " times.");
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get aircraft total flights count.");
            }

            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 95);

            try
            {
                // All four reads share one try, so the first failure skips the rest and posts a
                // single warning.
                MavInterface.GetParam("NAV_LOITER_RAD");
                MavInterface.GetParam("RTL_TYPE");
                MavInterface.GetParam("BAT_LOW_THR");
                MavInterface.GetParam("BAT_CRIT_THR");
            }
            catch
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tUnable to get battery warning tresholds, default values used.");
            }
            ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Value", 100);
        }

        /// <summary>
        /// Suspends the dock windows' refresh threads when telemetry has been silent for more than
        /// 2 seconds or the link is closed, and recovers them otherwise. It runs every main loop
        /// pass, so the threads follow the link within about one pass.
        /// </summary>
        private void SuspendRecoverThreads_UI()
        {
            if (MavInterface.MAV.cs.telemetryLostSeconds > 2 || !MavInterface.BaseStream.IsOpen)
            {
                _dockAHRS.SuspendThread();
                _dockMap.SuspendThread();
                _dockTelemetry.SuspendThread();
                _dockBatteryPlot.SuspendThread();
                _dockMessages.SuspendThread();
               _dockSpeedPlot.SuspendThread();
            }
            else
            {
                _dockAHRS.RecoverThread();
                _dockMap.RecoverThread();

                _dockTelemetry.RecoverThread();
                _dockBatteryPlot.RecoverThread();

                _dockMessages.RecoverThread();
                _dockSpeedPlot.RecoverThread();
            }
        }

        /// <summary>
        /// Acts only on transitions. It locks when the vehicle arms while the mission is unlocked
        /// and the link is open, and unlocks on disarm even when disconnected. The route is redrawn
        /// once per change instead of on every pass.
        /// </summary>
        private void LockUnlockMission_UI()
        {

            //Lock Unlock mission

            if (MavInterface.MAV.cs.IsVehicleArmed && !MissionLocked && MavInterface.BaseStream.IsOpen)
            {
                MissionLocked = MavInterface.MAV.cs.IsVehicleArmed;
                _dockMap.GenerateFlightRoute();
                _dockMap.HideShowExtendedControls(drawAltitudeButtons && !MissionLocked);
            }
            else if (!MavInterface.MAV.cs.IsVehicleArmed && MissionLocked)
            {
                MissionLocked = MavInterface.MAV.cs.IsVehicleArmed;
                _dockMap.GenerateFlightRoute();
                _dockMap.HideShowExtendedControls(drawAltitudeButtons && !MissionLocked);
            }
        }

        /// <summary>
        /// Maintains state of MAV and updates the UI
        /// </summary>
        private void mainloop()
        {
            // Each pass does the following: a heartbeat and signal update once a second, a
            // telemetry-lost notice, thread suspend or recover, a link-closed check, a bounded
            // packet read, a state update and a lock check.
            while (MainLoopThreadRun)
            {

                // The whole pass sits in a try, so one failure does not end the thread; the next
                // pass follows the 50 ms sleep.
                try
                {
                    // The seconds field of the clock changes once a second, so with 50 ms sleeps
                    // this sends about one heartbeat per second.
                    if (heartbeatSend.Second != DateTime.Now.Second)
                    {
                        MavInterface.sendHeartBeat();
                        heartbeatSend = DateTime.Now;
                        this.Invoke((MethodInvoker)delegate
                        {
                            // The radio RSSI is used when it is non-zero; otherwise the LTE value
                            // is shown. The remote RSSI below follows the same rule.
                            sQualityIndicator.RSSI = MavInterface.MAV.cs.Radio_RSSI == 0 ? MavInterface.MAV.cs.LTE_RSSI : MavInterface.MAV.cs.Radio_RSSI;

                            int rssi = MavInterface.MAV.cs.Radio_RSSI == 0 ? MavInterface.MAV.cs.LTE_RSSI : MavInterface.MAV.cs.Radio_RSSI;
                            int rem_rssi = MavInterface.MAV.cs.Radio_RemRSSI == 0 ? MavInterface.MAV.cs.LTE_RemRSSI : MavInterface.MAV.cs.Radio_RemRSSI;

                            // Raw RSSI from 0 to 255 is scaled to a percentage: 200 gives 200 /
                            // 255 * 100 = 78.43, which rounds to 78, and 255 gives 100.
                            sQualityIndicator.RssiPercent = (int)Math.Round((double)(((float)rssi / 255.0f) * 100.0f));
                            sQualityIndicator.RemoteRssiPercent = (int)Math.Round((double)(((float)rem_rssi / 255.0f) * 100.0f));
                            sQualityIndicator.Invalidate();
                        });
                    }

                    // The notice is added only when the last message is not already a TELEMETRY
                    // LOST line, so repeated passes do not flood the list. It can be added again
                    // after another message arrives.
                    if (MavInterface.MAV.cs.telemetryLostSeconds > 2 && MavInterface.MAV.cs.messages.Count > 0 &&
                        !MavInterface.MAV.cs.messages[MavInterface.MAV.cs.messages.Count - 1].Contains("TELEMETRY LOST"))
                    {
                        MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tTELEMETRY LOST.");
                    }

                    SuspendRecoverThreads_UI();
                    //--------- Read MAVLink Packets ---------
                    if (!MavInterface.BaseStream.IsOpen)
                    {
                        // The link closed under the loop. On the UI thread the button text is
                        // reset, which raises Disconnected, the state is reset, and the flag is
                        // cleared so the loop exits after this pass.
                        this.Invoke((MethodInvoker)delegate
                        {
                            if (BTN_Connect.Text != "Connect")
                                BTN_Connect.Text = "Connect";
                            MainLoopThreadRun = false;
                            _dockAHRS.ResetState();
                            _dockTelemetry.ResetState();
                            MavInterface.MAV.cs.ResetState();
                            MissionLocked = MavInterface.MAV.cs.IsVehicleArmed;
                            _dockMap.GenerateFlightRoute();
                        });
                    }
                    // Reads packets until the buffer is empty or 175 ms have passed, then moves on
                    // to the state update, so heavy traffic cannot hold back UI updates for long.
                    readStreamStart = DateTime.Now;
                    while (MavInterface.BaseStream.IsOpen && MavInterface.BaseStream.BytesToRead > 0 && MainLoopThreadRun)
                    {
                        if (DateTime.Now > readStreamStart.AddMilliseconds(175))
                            break; // we have delayed too much, update state
                        try
                        {
                            // A packet that fails to read is skipped, and reading goes on.
                            MavInterface.ReadPacket();
                        }
                        catch { }
                    }

                    try
                    {
                        // Rebuilds the shared current state from the packets read in this pass.
                        MavInterface.MAV.cs.UpdateCurrentState(true, MavInterface, MavInterface.MAV);
                    }
                    catch { }
                    LockUnlockMission_UI();
                }
                catch { }
                System.Threading.Thread.Sleep(50);
            }
            MainLoopThreadRun = false;
        }
        /// <summary>
        /// The satellite menu entry selects the hybrid provider.
        /// </summary>
        private void googleSateliteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _dockMap.MainMap.MapProvider = GMap.NET.MapProviders.GoogleHybridMapProvider.Instance; 
        }

        private void hybridTerrainToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _dockMap.MainMap.MapProvider = GMap.NET.MapProviders.GoogleTerrainMapProvider.Instance;
        }

        private void openStreetMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _dockMap.MainMap.MapProvider = GMap.NET.MapProviders.OpenStreetMapProvider.Instance;
        }

        /// <summary>
        /// Requires an open link. The download runs on a worker thread and clears isDirty
        /// afterwards. The dock updates go through MainProgressBar.Invoke because this lambda runs
        /// off the UI thread.
        /// </summary>
        private async void BTN_Download_Click(object sender, EventArgs e)
        {
            if (!MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowInformation("Please check your connection", "Communication error", DarkDialogButton.Ok);
                return;
            }

            try
            {
                await Task.Run(() =>
                {
                    ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", true);
                    Mission.DownloadWPS(MainProgressBar);
                    ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", false);
                    Mission.isDirty = false;
                    MainProgressBar.Invoke((MethodInvoker)delegate
                    {
                        _dockWaypoints.updateMissionItemsList();
                        _dockMap.GDMap.MapControl.ZoomAndCenterMarkers("objects");
                    });
                    // An empty mission on the vehicle is reported as a warning, and the local list
                    // is left empty.
                    if (Mission.WPcount == 0)
                    {
                        DarkMessageBox.ShowWarning("There is no planned waypoints on UAV", "Mission is empty", DarkDialogButton.Ok);
                    }

                });
            }
            catch (Exception ex)
            {
                // A failed download leaves the mission marked dirty, so the upload warning keeps
                // blinking.
                ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", false);
                Mission.isDirty = true;
                log.Error("BTN_Download click action fails.", ex);
            }
        }

        /// <summary>
        /// Refuses while disconnected or while the vehicle is armed. The upload runs on a worker
        /// thread and reports progress on the shared bar; the blinking warning button is also wired
        /// to this handler.
        /// </summary>
        private async void BTN_Upload_Click(object sender, EventArgs e)
        {
            if (!MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowInformation("Please check your connection", "Communication error", DarkDialogButton.Ok);
                return;
            }

            if (MavInterface.MAV.cs.IsVehicleArmed && MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowWarning("UAV is Armed! Mission can't be uploaded!", "Warning", DarkDialogButton.Ok);
                return;
            }

            try
            {
                await Task.Run(() =>
                {
                    ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", true);
                    Mission.UploadWPS(MainProgressBar);
                    ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", false);
                });
            }
            catch (Exception ex)
            {
                ControlPropertyHelper.SetControlPropertyThreadSafe(MainProgressBar, "Visible", false);
                // A failed upload marks the mission dirty, so the warning keeps blinking.
                Mission.isDirty = true;
                log.Error("BTN_Upload click action fails.", ex);
            }

        }

        /// <summary>
        /// Refuses while the vehicle is armed and connected. A cancelled dialog leaves FileName
        /// empty, so File.Exists is false and nothing is loaded, yet the list refresh, the zoom and
        /// the dirty flag below still run.
        /// </summary>
        private void loadMissionFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MavInterface.MAV.cs.IsVehicleArmed && MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowWarning("UAV is Armed! Mission can't be loaded now.", "Warning", DarkDialogButton.Ok);
                return;
            }
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "Mission File|*.plan";
                fd.ShowDialog();
                var FullPath = fd.FileName;
                if (File.Exists(FullPath))
                {
                    Mission.LoadFromFile(FullPath);
                    // The title shows the loaded file's name until a new mission is created.
                    Text = MainFormTitle + getAppVersion() + "  [" + Mission.MissionFilename + "]";
                }
            }
            _dockWaypoints.updateMissionItemsList();
            _dockMap.GDMap.MapControl.ZoomAndCenterMarkers("objects");
            // A loaded mission differs from the vehicle's until it is uploaded, so the warning
            // starts blinking while connected.
            Mission.isDirty = true;


        }

        /// <summary>
        /// Writes the mission as CSV only when the dialog returns OK; "export" is the suggested
        /// file name.
        /// </summary>
        private void exportMissionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog fd = new SaveFileDialog())
            {
                fd.Filter = "CSV File|*.csv";
                fd.DefaultExt = ".csv";
                fd.FileName = "export";
                if (fd.ShowDialog() == DialogResult.OK)
                    Mission.SaveToFile_CSV(fd.FileName);
            }
        }

        private void saveMissionToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog fd = new SaveFileDialog())
            {
                fd.Filter = "Mission File|*.plan";
                fd.DefaultExt = ".plan";
                // Suggests the current mission file name, or "untitled" when the mission has none
                // yet.
                fd.FileName = Mission.MissionFilename.Length > 0 ? Mission.MissionFilename : "untitled";
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    Mission.SaveToFile(fd.FileName);
                    Text = MainFormTitle + getAppVersion() + "  [" + Mission.MissionFilename + "]";
                }
            }
        }

        private void checkMissionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Mission.PerformMissionCheck(false);
        }

        /// <summary>
        /// A null DockPanel means the window is not docked, so it is added; otherwise it is
        /// removed.
        /// </summary>
        private void ToggleToolWindow(DarkToolWindow toolWindow)
        {
            if (toolWindow.DockPanel == null)
                DockPanel.AddContent(toolWindow);
            else
                DockPanel.RemoveContent(toolWindow);
        }

        /// <summary>
        /// Builds one View menu item per built-in window, checked while that window is docked.
        /// Clicking an item toggles its window and reads the state back.
        /// </summary>
        private void InitWindowMenu()
        {

            viewToolStripMenuItem.DropDownItems.Clear();
            foreach (var tool in _toolWindows)
            {
                // The map is left out, as are windows with empty text, because BuildWindowMenu
                // matches items to windows by text.
                if (tool is DockMap || tool.DockText.Length == 0) // No point in showing map tool
                    continue;

                ToolStripMenuItem item = new ToolStripMenuItem(tool.DockText);
                item.Checked = DockPanel.ContainsContent(tool);
                item.Click += (sender, e) =>
                {
                    ToggleToolWindow(tool as DarkToolWindow);
                    ((ToolStripMenuItem)sender).Checked = DockPanel.Contains(tool);
                };

                viewToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Runs on every content add or remove. Each item's window is found by DockText, so window
        /// titles must be distinct for the marks to be right.
        /// </summary>
        private void BuildWindowMenu()
        {
            foreach (ToolStripMenuItem item in viewToolStripMenuItem.DropDownItems)
            {
                var tool = _toolWindows.Find(x => x.DockText == item.Text);
                item.Checked = DockPanel.ContainsContent(tool);
            }
        }

        private void planNewMissionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            createNewMission();
        }

        /// <summary>
        /// Refuses while the vehicle is armed and connected, and asks for confirmation only when
        /// the current mission has waypoints; an empty mission is cleared without asking.
        /// </summary>
        private void createNewMission()
        {
            if (MavInterface.MAV.cs.IsVehicleArmed && MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowWarning("UAV is Armed! Mission can't be cleared now.", "Warning", DarkDialogButton.Ok);
                return;
            }
            if (Mission.Waypoints.Count > 0 &&
                DarkMessageBox.ShowWarning("This action will create a new empty mission. \nContinue?", "Create new mission.", DarkDialogButton.YesNo) == DialogResult.No)
                return;

            Mission.ClearMission(false);
            // The title loses the mission file name.
            Text = MainFormTitle + getAppVersion();
        }


        private void MainView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the application's message loop, which closes any child dialogs that are still
            // open.
            Application.Exit();
        }

        /// <summary>
        /// Closes any previous telemetry log, then opens a new .tlog file and a CSV logger in the
        /// log folder. Both names share one timestamp stem, so the two files from one connection
        /// pair up.
        /// </summary>
        private void startLoggingSession()
        {
            //close existing log if it was open before
            try { if (MavInterface.logfile != null) MavInterface.logfile.Close(); } catch { }
            MavInterface.logfile = null;
            try
            {
                //---- Create Log Files -----
                Directory.CreateDirectory(Settings.Instance.LogDir);
                lock (this)
                {
                    //--------- TELEMETRY --------
                    String datetimestring = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
                    // CreateNew throws if the file already exists, for example on a reconnect
                    // within the same second. The outer catch then leaves the session without a
                    // telemetry log.
                    String telemetryfilename = Settings.Instance.LogDir + Path.DirectorySeparatorChar + datetimestring + ".tlog";
                    MavInterface.logfile = new BufferedStream(File.Open(telemetryfilename,
                         FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None));
                    //--------- CSV --------------
                    try
                    {
                        Logger.StartBackgroundLogger(Settings.Instance.LogDir + Path.DirectorySeparatorChar + datetimestring + ".csv", MavInterface.MAV.cs);
                    }
                    catch
                    {
                        // A CSV logger failure is shown to the user, while the telemetry log
                        // opened above stays open.
                        DarkMessageBox.ShowError("Background logger unable to create file.", "Background Logger Error", DarkDialogButton.Close);
                    }
                }
            }
            catch { } // just in case directory has restrictions etc
        }

        /// <summary>
        /// Hooked to the joystick update event while camera control is on, and forwards each update
        /// to the camera module with the current interface.
        /// </summary>
        private void ColibriUpdateCamera(object sender, EventArgs e)
        {
            Colibri.UpdateCamera(MavInterface);
        }


        private void nextVisionConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Camera control is switched off while the gimbal dialog is open and switched back on
            // when it closes, if it was on before.
            bool joystickWasEnabled = Colibri.IsCameraControlEnabled;
            try
            {
                if (joystickWasEnabled)
                    ToggleCameraControl();
            }
            catch { }

            if (!childForms.Exists(x => x.Tag == "NextVisionSettingsTool"))
            {
                var gimbalConfigDialog = new torsaFen.Forms.NextVisionConfig();
                ColorTheme ct = new ColorTheme();
                ct.Theme = isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night;
                ct.ApplyTheme(gimbalConfigDialog.Controls);
                if (!gimbalConfigDialog.IsDisposed)
                {
                    gimbalConfigDialog.FormClosed += (fcSender, fcEvent) =>
                    {
                        if (childForms.Contains(gimbalConfigDialog))
                        {
                            childForms.Remove(gimbalConfigDialog);
                        }
                        if (joystickWasEnabled)
                        {
                            try
                            {
                                ToggleCameraControl();
                            }
                            catch { }
                        }
                    };

                    // The dialog joins childForms only once shown, so theme switches reach it and
                    // closing removes it.
                    gimbalConfigDialog.Shown += (fcSender, fcEvent) =>
                    {
                        childForms.Add(gimbalConfigDialog);
                    };
                    gimbalConfigDialog.Show();
                }
            }
        }

        /// <summary>
        /// Opens a themed tool window unless one with the same tag is already open
        /// </summary>
        private void ShowChildForm(string tag, Func<DarkForm> createForm)
        {
            // Returns without creating a form when an open child form already carries this tag.
            if (childForms.Exists(x => x.Tag == (object)tag))
                return;

            DarkForm childForm = createForm();
            ColorTheme ct = new ColorTheme();
            ct.Theme = isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night;
            ct.ApplyTheme(childForm.Controls);
            // Nothing is shown or tracked if the factory returned a form that is already disposed.
            if (childForm.IsDisposed)
                return;

            childForm.FormClosed += (fcSender, fcEvent) =>
            {
                if (childForms.Contains(childForm))
                {
                    childForms.Remove(childForm);
                }
            };
            // Tracked only after Shown and untracked on close, so ToggleDayNightMode themes only
            // forms that are open.
            childForm.Shown += (fcSender, fcEvent) =>
            {
                childForms.Add(childForm);
            };
            childForm.Show();
        }

        /// <summary>
        /// The safety dialog needs a connected vehicle.
        /// </summary>
        private void safetySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowError("Please connect first.", "Communication error", DarkDialogButton.Ok);
                return;
            }
            ShowChildForm("SafetyConfigTool", () => new torsaFen.Forms.SafetyConfig());
        }

        /// <summary>
        /// The flight settings dialog needs a connected vehicle.
        /// </summary>
        private void flightSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowError("Please connect first.", "Communication error", DarkDialogButton.Ok);
                return;
            }
            ShowChildForm("FlightSettings", () => new torsaFen.Forms.FlightSettings());
        }

        /// <summary>
        /// While disconnected, the notice goes to the message list instead of a dialog box.
        /// </summary>
        private void testCameraTriggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!MavInterface.BaseStream.IsOpen)
            {
                MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
                return;
            }
            // The command is queued on the thread pool so the UI does not wait for it. A failure
            // is posted to the message list.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    MavInterface.doCommand(MAV_CMD.DO_DIGICAM_CONTROL, 0, 0, 0, 0, 1, 0, 1, false);
                }
                catch
                {
                    MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tCamera trigger command failed");
                }
            });
        }

        /// <summary>
        /// Blocked only when the vehicle is both armed and connected.
        /// </summary>
        private void hardwareUpdateToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MavInterface.MAV.cs.IsVehicleArmed && MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowWarning("UAV is Armed! Hardware update is not allowed.", "Warning", DarkDialogButton.Ok);
                return;
            }
            ShowChildForm("HardwareUpdateTool", () => new torsaFen.Forms.HardwareUpdate());
        }

        /// <summary>
        /// Same armed-and-connected guard as the hardware update item.
        /// </summary>
        private void downloadLogFilesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MavInterface.MAV.cs.IsVehicleArmed && MavInterface.BaseStream.IsOpen)
            {
                DarkMessageBox.ShowWarning("UAV is Armed! Log download function is not allowed.", "Warning", DarkDialogButton.Ok);
                return;
            }
            ShowChildForm("LogDownloadTool", () => new torsaFen.Forms.LogDownload());
        }

        private void geoTaggingToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChildForm("GeoTaggingTool", () => new torsaFen.Forms.GeoTagger());
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The UpdateURL setting takes precedence over the built-in address.
            using (UpdateWizard wizard = new UpdateWizard { updateURL = Settings.Instance["UpdateURL"] ?? "https://updates.example/test/" })
            {
                bool updateAvailable = false;
                try
                {
                    // A failed check shows an error. "No update" shows a notice. Otherwise the
                    // user must confirm before the update runs.
                    updateAvailable = wizard.CheckForUpdate();
                }
                catch
                {
                    DarkMessageBox.ShowError("Update service not available. Please retry later.", "Update wizard", DarkDialogButton.Close);
                    return;
                }

                if (!updateAvailable)
                {
                    DarkMessageBox.ShowInformation("No new update were published. Already up to date.", "Update wizard", DarkDialogButton.Close);
                    return;
                }

                if (DarkMessageBox.ShowInformation("New software update is available. Proceed update?", "Update wizard", DarkDialogButton.YesNo) != DialogResult.Yes)
                    return;

                try
                {
                    wizard.doUpdate();
                    // The form closes only after a successful update, and the close goes through
                    // the usual FormClosing path, including the connected-vehicle prompt.
                    if (!wizard.updateFailed)
                        Close();
                }
                catch
                {
                    DarkMessageBox.ShowError("Update service not available. Please retry later.", "Update wizard", DarkDialogButton.Close);
                }
            }
        }

        /// <summary>
        /// Wires the right-hand toolbar buttons. The follow button and the map's own follow-status
        /// event both go through ToggleFollowUAV.
        /// </summary>
        private void HookEventsTopActions()
        {
            //------ Map -------
            _dockMap.FollowUAV_StatusChanged += delegate (object sender, EventArgs e) { ToggleFollowUAV(); };
            BTN_Fullscreen.Click += delegate (object sender, EventArgs e) { ToggleFullScreen(); };
            BTN_RadioLink.Click += delegate (object sender, EventArgs e) { isRadioLinkShow = !isRadioLinkShow; _dockMap.GenerateFlightRoute(); };
            // Flips the map's distance labels, then redraws the route so the change shows.
            BTN_ShowDistances.Click += delegate (object sender, EventArgs e) { _dockMap.DisplayDistances = !_dockMap.DisplayDistances; _dockMap.GenerateFlightRoute(); };
            BTN_FollowUAV.Click += delegate (object sender, EventArgs e) { ToggleFollowUAV(); };
            BTN_JoystickEnable.Click += delegate (object sender, EventArgs e) { ToggleCameraControl(); };
            BTN_ADSB.Click += delegate (object sender, EventArgs e) { ToggleADSB(); };
        }

        private void dayNightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleDayNightMode();
        }
        /// <summary>
        /// Does nothing while disconnected. Enabling adds the joystick handler and disabling
        /// removes it, so there is never more than one subscription, and the button icon shows the
        /// state.
        /// </summary>
        private void ToggleCameraControl()
        {
            if (!MavInterface.BaseStream.IsOpen) // Disable enable not connected
                return;

            if (!Colibri.IsCameraControlEnabled)
            {
                Colibri.EnableCameraControl();
                Colibri.CameraControl.gotJoystickUpdate += ColibriUpdateCamera;
                BTN_JoystickEnable.Image = Properties.Resources.inputDevices_joystick_active;
            }
            else
            {
                Colibri.DisableCameraControl();
                Colibri.CameraControl.gotJoystickUpdate -= ColibriUpdateCamera;
                BTN_JoystickEnable.Image = Properties.Resources.inputDevices_joystick_disabled;
            }
        }
        /// <summary>
        /// Starts or stops the ADS-B reader, then picks the icon from two flags: enabled with
        /// rtlSdrEnabled, enabled without it, or disabled. Disabling also clears the radar overlay
        /// on the map.
        /// </summary>
        private void ToggleADSB()
        {
            if (!ADSB.isEnabled)
            {
                ADSB.StartADSB_Reader();
            }
            else
            {
                ADSB.StopADSB_Reader();
            }
            if (ADSB.isEnabled && ADSB.rtlSdrEnabled)
                BTN_ADSB.Image = Properties.Resources.adsbEnabled;
            else if (ADSB.isEnabled && !ADSB.rtlSdrEnabled)
                BTN_ADSB.Image = Properties.Resources.adsbMavlink;
            else
            {
                BTN_ADSB.Image = Properties.Resources.adsbDisabled;
                _dockMap.GDMap.radaroverlay.Clear();
            }
        }
        /// <summary>
        /// Flips map following and picks the icon variant for the current theme; the "_b" images
        /// are the day-mode ones.
        /// </summary>
        public void ToggleFollowUAV()
        {
            _dockMap.FollowUAV = !_dockMap.FollowUAV;
            if (_dockMap.FollowUAV)
                BTN_FollowUAV.Image = isDayMode ? Properties.Resources.folowEnabled_b : Properties.Resources.folowEnabled;
            else
                BTN_FollowUAV.Image = isDayMode ? Properties.Resources.folowDisabled_b : Properties.Resources.folowDisabled;
        }
        /// <summary>
        /// Flips isDayMode and themes the form, every built-in dock window, every open child form
        /// and the toolbar items. It then swaps the toolbar icons to the matching variants.
        /// </summary>
        private void ToggleDayNightMode()
        {
            ColorTheme ct = new ColorTheme();
            isDayMode = !isDayMode;

            ct.Theme = isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night;
            ct.ApplyTheme(Controls);
            // SwitchIcons is given the newly selected scheme.
            ct.SwitchIcons(isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night);
            foreach (DarkDockContent tool in _toolWindows)
            {
                ct.ApplyTheme(tool.Controls);
            }
            foreach (DarkForm form in childForms)
            {
                ct.ApplyTheme(form.Controls);
            }
            _dockMap.BackColor = ct.BackColor;
            foreach (var item in TopMenuToolStrip.Items)
            {
                if (item is ToolStripButton)
                    (item as ToolStripButton).ForeColor = ct.ForeColor;
                else if (item is ToolStripDropDownButton)
                    (item as ToolStripDropDownButton).ForeColor = ct.ForeColor;
            }
            if (!isDayMode)
            {
                BTN_Fullscreen.Image = Properties.Resources.droneSize;
                BTN_ShowDistances.Image = Properties.Resources.ruler;
                BTN_RadioLink.Image = Properties.Resources.radioLink;
                // The follow icon also depends on whether following is on, so it has two variants
                // per theme.
                BTN_FollowUAV.Image = _dockMap.FollowUAV ? Properties.Resources.folowEnabled : Properties.Resources.folowDisabled;
            }
            else
            {
                BTN_Fullscreen.Image = Properties.Resources.droneSize_b;
                BTN_ShowDistances.Image = Properties.Resources.ruler_b;
                BTN_RadioLink.Image = Properties.Resources.radioLink_b;
                BTN_FollowUAV.Image = _dockMap.FollowUAV ? Properties.Resources.folowEnabled_b : Properties.Resources.folowDisabled_b;
            }
            // Raised last, so listeners see the built-in controls already themed.
            OnColorModeSwitched(EventArgs.Empty);
        }
        /// <summary>
        /// Entering fullscreen removes the border and fills the screen under the window's top-left
        /// corner. Leaving restores the saved size and location with a sizable border.
        /// </summary>
        private void ToggleFullScreen()
        {
            if (isFullscreen == false)
            {
                FormBorderStyle = FormBorderStyle.None;
                // Setting Normal before saving means a maximized window records its normal-state
                // size, so leaving fullscreen returns it un-maximized.
                WindowState = FormWindowState.Normal;
                formPrevSize = this.Size;
                formPrevLocation = this.Location;
                foreach (var screen in Screen.AllScreens)
                {

                    // The first screen containing the window's top-left corner is used.
                    if (screen.Bounds.Contains(new Point(this.Left, this.Top)))
                    {
                        this.Left = screen.Bounds.X;
                        this.Top = screen.Bounds.Y;
                        this.Width = screen.Bounds.Width;
                        this.Height = screen.Bounds.Height;
                        isFullscreen = true;
                        return;
                    }
                }
                // If the corner is on no screen, the window fills the primary screen from 0, 0.
                this.Left = 0;
                this.Top = 0;
                this.Width = Screen.PrimaryScreen.Bounds.Width;
                this.Height = Screen.PrimaryScreen.Bounds.Height;
                isFullscreen = true;
            }
            else
            {
                this.Size = formPrevSize;
                this.Location = formPrevLocation;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.WindowState = FormWindowState.Normal;
                isFullscreen = false;
            }
        }
        #region Read Hotkeys
        /// <summary>
        /// Handles Ctrl shortcuts and unmodified PageUp and PageDown. Several Ctrl cases are
        /// placeholders that do nothing.
        /// </summary>
        private void ParseHotkeyAction(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.C: // Copy action
                        break;
                    case Keys.E: // Export to EDX/MM
                        break;
                    case Keys.V: // Paste action
                        break;
                    case Keys.W: // Map zoom in hotkey
                        break;
                    case Keys.X: // Cut action
                        break;
                    case Keys.Z: // Undo
                        // Undo and redo of mission edits are blocked while the vehicle is armed.
                        if (!_mavInterface.MAV.cs.IsVehicleArmed)
                            Mission.Undo();
                        break;
                    case Keys.Y: // Redo
                        if (!_mavInterface.MAV.cs.IsVehicleArmed)
                            Mission.Redo();
                        break;
                    default:
                        break;
                }
            }
            else if (e.Modifiers != Keys.Shift && e.Modifiers != Keys.Alt && e.Modifiers == Keys.None)
            {
                // This branch runs only when no modifier is held; PageUp zooms the map in one
                // level and PageDown zooms it out one level.
                switch (e.KeyCode)
                {
                    case Keys.Prior: //Page up
                        _dockMap.MainMap.Zoom += 1;
                        break;
                    case Keys.Next: //Page down
                        _dockMap.MainMap.Zoom -= 1;
                        break;
                    default: break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Sets up the disabled warning timer. Each tick shows UPLOAD MISSION while the mission is
        /// dirty and the link is open, and hides it otherwise.
        /// </summary>
        private void InitializeSafetyTimer(int interval = 500)
        {
            safetyTimer.Enabled = false;
            safetyTimer.Interval = interval;
            safetyTimer.Tick += (object sender, EventArgs e) =>
            {
                if (Mission.isDirty && MavInterface.BaseStream.IsOpen)
                {
                    MissionWarning.Visible = true;
                    MissionWarning.AutoSize = true;
                    // The color alternates between orange and the light text color on each tick,
                    // so with a 500 ms interval one blink cycle takes a second.
                    if (MissionWarning.ForeColor != Color.Orange)
                        MissionWarning.ForeColor = Color.Orange;
                    else
                        MissionWarning.ForeColor = DarkUI.Config.Colors.LightText;
                }
                else if (!Mission.isDirty || !MavInterface.BaseStream.IsOpen)
                {
                    // A clean mission or a closed link hides the button.
                    MissionWarning.Visible = false;
                }
            };
        }
        private void StartSafetyTimer()
        {
            safetyTimer.Enabled = true;
        }
        private void StopSafetyTimer()
        {
            safetyTimer.Enabled = false;
        }
    }
}
