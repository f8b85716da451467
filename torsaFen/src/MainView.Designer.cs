namespace torsaFen
{
    using torsaFen.Forms.CustomControls;
    using DarkUI.Controls;
    using DarkUI.Docking;
    using System.Drawing;
    using System.Windows.Forms;

    partial class MainView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public DarkDockPanel DockPanel;
        private ToolStripDropDownButton MainMenuDropDownMenu;
        private ToolStripMenuItem planNewMissionToolStripMenuItem;
        private ToolStripMenuItem loadMissionFromFileToolStripMenuItem;
        private ToolStripMenuItem saveMissionToFileToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripDropDownButton viewToolStripMenuItem;  // Views dropdown
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripButton toolStripButton1;
        private ToolStripButton BTN_Connect;
        private ToolStripComboBox CMB_serialport;
        private ToolStripDropDownButton toolStripDropDownButton4;
        private ToolStripMenuItem BTN_Upload;
        private ToolStripMenuItem BTN_Download;
        private ToolStripButton BTN_ADSB;
        public DarkToolStrip TopMenuToolStrip;
        private ToolStripMenuItem switchMapToolStripMenuItem;
        private ToolStripMenuItem nextVisionConfigToolStripMenuItem;
        private ToolStripButton BTN_JoystickEnable;
        private ToolStripMenuItem safetySettingsToolStripMenuItem;
        public ToolStripButton BTN_FollowUAV;
        private ToolStripButton MissionWarning;
        public ToolStripButton BTN_ShowDistances;
        public ToolStripButton BTN_Fullscreen;
        public ToolStripButton BTN_RadioLink;
        private ToolStripMenuItem exportMissionToolStripMenuItem;
        private ToolStripMenuItem checkMissionToolStripMenuItem;
        private ToolStripButton BTN_NetworkStatus;
        private SignalQuality sQualityIndicator;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem hardwareUpdateToolStripMenuItem1;
        private ToolStripMenuItem downloadLogFilesToolStripMenuItem1;
        private ToolStripMenuItem geoTaggingToolToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem googleSateliteToolStripMenuItem;
        private ToolStripMenuItem hybridTerrainToolStripMenuItem;
        private ToolStripMenuItem openStreetMapToolStripMenuItem;
        private ToolStripMenuItem testCameraTriggerToolStripMenuItem;
        public ProgressBar MainProgressBar;
        private ToolStripMenuItem flightSettingsToolStripMenuItem;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.TopMenuToolStrip = new DarkToolStrip();
            this.MainMenuDropDownMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.planNewMissionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMissionToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadMissionFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMissionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.switchMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleSateliteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hybridTerrainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openStreetMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkMissionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.nextVisionConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flightSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.safetySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testCameraTriggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.hardwareUpdateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadLogFilesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.geoTaggingToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.BTN_Connect = new System.Windows.Forms.ToolStripButton();
            this.CMB_serialport = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.BTN_Upload = new System.Windows.Forms.ToolStripMenuItem();
            this.BTN_Download = new System.Windows.Forms.ToolStripMenuItem();
            this.BTN_ADSB = new System.Windows.Forms.ToolStripButton();
            this.BTN_JoystickEnable = new System.Windows.Forms.ToolStripButton();
            this.BTN_FollowUAV = new System.Windows.Forms.ToolStripButton();
            this.BTN_ShowDistances = new System.Windows.Forms.ToolStripButton();
            this.BTN_RadioLink = new System.Windows.Forms.ToolStripButton();
            this.BTN_Fullscreen = new System.Windows.Forms.ToolStripButton();
            this.BTN_NetworkStatus = new System.Windows.Forms.ToolStripButton();
            this.sQualityIndicator = new SignalQuality();
            this.MissionWarning = new System.Windows.Forms.ToolStripButton();
            this.DockPanel = new DarkDockPanel();
            this.MainProgressBar = new System.Windows.Forms.ProgressBar();
            this.TopMenuToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopMenuToolStrip
            // 
            this.TopMenuToolStrip.AutoSize = false;
            this.TopMenuToolStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.TopMenuToolStrip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TopMenuToolStrip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TopMenuToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainMenuDropDownMenu,
            this.viewToolStripMenuItem,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton1,
            this.toolStripButton1,
            this.BTN_Connect,
            this.CMB_serialport,
            this.toolStripDropDownButton4,
            this.BTN_ADSB,
            this.BTN_JoystickEnable,
            this.BTN_FollowUAV,
            this.BTN_ShowDistances,
            this.BTN_RadioLink,
            this.BTN_Fullscreen,
            this.BTN_NetworkStatus,
            this.sQualityIndicator,
            this.MissionWarning});
            this.TopMenuToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopMenuToolStrip.Location = new System.Drawing.Point(0, 0);
            this.TopMenuToolStrip.Name = "TopMenuToolStrip";
            this.TopMenuToolStrip.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.TopMenuToolStrip.Size = new System.Drawing.Size(1284, 35);
            this.TopMenuToolStrip.TabIndex = 19;
            this.TopMenuToolStrip.Text = "darkToolStrip1";
            // 
            // MainMenuDropDownMenu
            // 
            this.MainMenuDropDownMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MainMenuDropDownMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.planNewMissionToolStripMenuItem,
            this.saveMissionToFileToolStripMenuItem,
            this.loadMissionFromFileToolStripMenuItem,
            this.exportMissionToolStripMenuItem});
            this.MainMenuDropDownMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.MainMenuDropDownMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MainMenuDropDownMenu.Name = "MainMenuDropDownMenu";
            this.MainMenuDropDownMenu.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.MainMenuDropDownMenu.Size = new System.Drawing.Size(41, 32);
            this.MainMenuDropDownMenu.Text = "File";
            // 
            // planNewMissionToolStripMenuItem
            // 
            this.planNewMissionToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.planNewMissionToolStripMenuItem.Name = "planNewMissionToolStripMenuItem";
            this.planNewMissionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.planNewMissionToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.planNewMissionToolStripMenuItem.Text = "Plan new mission";
            this.planNewMissionToolStripMenuItem.Click += new System.EventHandler(this.planNewMissionToolStripMenuItem1_Click);
            // 
            // saveMissionToFileToolStripMenuItem
            // 
            this.saveMissionToFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.saveMissionToFileToolStripMenuItem.Name = "saveMissionToFileToolStripMenuItem";
            this.saveMissionToFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.saveMissionToFileToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.saveMissionToFileToolStripMenuItem.Text = "Save mission to file";
            this.saveMissionToFileToolStripMenuItem.Click += new System.EventHandler(this.saveMissionToFileToolStripMenuItem_Click);
            // 
            // loadMissionFromFileToolStripMenuItem
            // 
            this.loadMissionFromFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.loadMissionFromFileToolStripMenuItem.Name = "loadMissionFromFileToolStripMenuItem";
            this.loadMissionFromFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.loadMissionFromFileToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.loadMissionFromFileToolStripMenuItem.Text = "Open mission from file";
            this.loadMissionFromFileToolStripMenuItem.Click += new System.EventHandler(this.loadMissionFromFileToolStripMenuItem_Click);
            // 
            // exportMissionToolStripMenuItem
            // 
            this.exportMissionToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.exportMissionToolStripMenuItem.Name = "exportMissionToolStripMenuItem";
            this.exportMissionToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.exportMissionToolStripMenuItem.Text = "Export mission csv";
            this.exportMissionToolStripMenuItem.Click += new System.EventHandler(this.exportMissionToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.viewToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.viewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("viewToolStripMenuItem.Image")));
            this.viewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(48, 32);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.switchMapToolStripMenuItem,
            this.checkMissionToolStripMenuItem});
            this.toolStripDropDownButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(71, 32);
            this.toolStripDropDownButton2.Text = "Map tools";
            // 
            // switchMapToolStripMenuItem
            // 
            this.switchMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.googleSateliteToolStripMenuItem,
            this.hybridTerrainToolStripMenuItem,
            this.openStreetMapToolStripMenuItem});
            this.switchMapToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.switchMapToolStripMenuItem.Name = "switchMapToolStripMenuItem";
            this.switchMapToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.switchMapToolStripMenuItem.Text = "Map provider";
            // 
            // googleSateliteToolStripMenuItem
            // 
            this.googleSateliteToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.googleSateliteToolStripMenuItem.Name = "googleSateliteToolStripMenuItem";
            this.googleSateliteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey)
            | System.Windows.Forms.Keys.Space)
            | System.Windows.Forms.Keys.Alt)));
            this.googleSateliteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.googleSateliteToolStripMenuItem.Text = "Google Satelite Map";
            this.googleSateliteToolStripMenuItem.Click += new System.EventHandler(this.googleSateliteToolStripMenuItem_Click);
            // 
            // hybridTerrainToolStripMenuItem
            // 
            this.hybridTerrainToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.hybridTerrainToolStripMenuItem.Name = "hybridTerrainToolStripMenuItem";
            this.hybridTerrainToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey)
            | System.Windows.Forms.Keys.Space)
            | System.Windows.Forms.Keys.Alt)));
            this.hybridTerrainToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.hybridTerrainToolStripMenuItem.Text = "Google Terrain Map";
            this.hybridTerrainToolStripMenuItem.Click += new System.EventHandler(this.hybridTerrainToolStripMenuItem_Click);
            // 
            // openStreetMapToolStripMenuItem
            // 
            this.openStreetMapToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.openStreetMapToolStripMenuItem.Name = "openStreetMapToolStripMenuItem";
            this.openStreetMapToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Alt)));
            this.openStreetMapToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.openStreetMapToolStripMenuItem.Text = "Open Street Map";
            this.openStreetMapToolStripMenuItem.Click += new System.EventHandler(this.openStreetMapToolStripMenuItem_Click);
            // 
            // checkMissionToolStripMenuItem
            // 
            this.checkMissionToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.checkMissionToolStripMenuItem.Name = "checkMissionToolStripMenuItem";
            this.checkMissionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
            this.checkMissionToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.checkMissionToolStripMenuItem.Text = "Check mission";
            this.checkMissionToolStripMenuItem.Click += new System.EventHandler(this.checkMissionToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nextVisionConfigToolStripMenuItem,
            this.flightSettingsToolStripMenuItem,
            this.safetySettingsToolStripMenuItem,
            this.testCameraTriggerToolStripMenuItem});
            this.toolStripDropDownButton3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(63, 32);
            this.toolStripDropDownButton3.Text = "Settings";
            // 
            // nextVisionConfigToolStripMenuItem
            // 
            this.nextVisionConfigToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.nextVisionConfigToolStripMenuItem.Name = "nextVisionConfigToolStripMenuItem";
            this.nextVisionConfigToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.nextVisionConfigToolStripMenuItem.Text = "Gimbal control properties";
            this.nextVisionConfigToolStripMenuItem.Click += new System.EventHandler(this.nextVisionConfigToolStripMenuItem_Click);
            // 
            // flightSettingsToolStripMenuItem
            // 
            this.flightSettingsToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.flightSettingsToolStripMenuItem.Name = "flightSettingsToolStripMenuItem";
            this.flightSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.flightSettingsToolStripMenuItem.Text = "Flight settings";
            this.flightSettingsToolStripMenuItem.Click += new System.EventHandler(this.flightSettingsToolStripMenuItem_Click);
            // 
            // safetySettingsToolStripMenuItem
            // 
            this.safetySettingsToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.safetySettingsToolStripMenuItem.Name = "safetySettingsToolStripMenuItem";
            this.safetySettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.safetySettingsToolStripMenuItem.Text = "Emergency actions";
            this.safetySettingsToolStripMenuItem.Click += new System.EventHandler(this.safetySettingsToolStripMenuItem_Click);
            // 
            // testCameraTriggerToolStripMenuItem
            // 
            this.testCameraTriggerToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.testCameraTriggerToolStripMenuItem.Name = "testCameraTriggerToolStripMenuItem";
            this.testCameraTriggerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.testCameraTriggerToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.testCameraTriggerToolStripMenuItem.Text = "Test camera trigger";
            this.testCameraTriggerToolStripMenuItem.Click += new System.EventHandler(this.testCameraTriggerToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hardwareUpdateToolStripMenuItem1,
            this.downloadLogFilesToolStripMenuItem1,
            this.geoTaggingToolToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem});
            this.toolStripDropDownButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(46, 32);
            this.toolStripDropDownButton1.Text = "Tools";
            // 
            // hardwareUpdateToolStripMenuItem1
            // 
            this.hardwareUpdateToolStripMenuItem1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.hardwareUpdateToolStripMenuItem1.Name = "hardwareUpdateToolStripMenuItem1";
            this.hardwareUpdateToolStripMenuItem1.Size = new System.Drawing.Size(161, 22);
            this.hardwareUpdateToolStripMenuItem1.Text = "Hardware update";
            this.hardwareUpdateToolStripMenuItem1.Click += new System.EventHandler(this.hardwareUpdateToolStripMenuItem1_Click);
            // 
            // downloadLogFilesToolStripMenuItem1
            // 
            this.downloadLogFilesToolStripMenuItem1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.downloadLogFilesToolStripMenuItem1.Name = "downloadLogFilesToolStripMenuItem1";
            this.downloadLogFilesToolStripMenuItem1.Size = new System.Drawing.Size(161, 22);
            this.downloadLogFilesToolStripMenuItem1.Text = "Download log files";
            this.downloadLogFilesToolStripMenuItem1.Click += new System.EventHandler(this.downloadLogFilesToolStripMenuItem1_Click);
            // 
            // geoTaggingToolToolStripMenuItem
            // 
            this.geoTaggingToolToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.geoTaggingToolToolStripMenuItem.Name = "geoTaggingToolToolStripMenuItem";
            this.geoTaggingToolToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.geoTaggingToolToolStripMenuItem.Text = "Geo tagging tool";
            this.geoTaggingToolToolStripMenuItem.Click += new System.EventHandler(this.geoTaggingToolToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripButton1.Size = new System.Drawing.Size(65, 32);
            this.toolStripButton1.Text = "Day/Night";
            this.toolStripButton1.AutoSize = true;
            this.toolStripButton1.Click += new System.EventHandler(this.dayNightToolStripMenuItem_Click);
            // 
            // BTN_Connect
            // 
            this.BTN_Connect.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;            
            this.BTN_Connect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BTN_Connect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.BTN_Connect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_Connect.Image = ((System.Drawing.Image)(resources.GetObject("BTN_Connect.Image")));
            this.BTN_Connect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_Connect.Margin = new System.Windows.Forms.Padding(10, 1, 15, 2);
            this.BTN_Connect.Name = "BTN_Connect";
            this.BTN_Connect.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.BTN_Connect.Size = new System.Drawing.Size(73, 32);
            this.BTN_Connect.Text = "Connect";
            this.BTN_Connect.AutoSize = true;
            this.BTN_Connect.Click += new System.EventHandler(this.BTN_Connect_Click);
            // 
            // CMB_serialport
            // 
            this.CMB_serialport.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.CMB_serialport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CMB_serialport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.CMB_serialport.Margin = new System.Windows.Forms.Padding(10, 0, 1, 0);
            this.CMB_serialport.Name = "CMB_serialport";
            this.CMB_serialport.Size = new System.Drawing.Size(100, 35);
            this.CMB_serialport.Text = "AUTO";
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BTN_Upload,
            this.BTN_Download});
            this.toolStripDropDownButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripDropDownButton4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(50, 35);
            this.toolStripDropDownButton4.Text = "Sync";
            // 
            // BTN_Upload
            // 
            this.BTN_Upload.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_Upload.Name = "BTN_Upload";
            this.BTN_Upload.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.BTN_Upload.Size = new System.Drawing.Size(276, 22);
            this.BTN_Upload.Text = "Upload mission";
            this.BTN_Upload.Click += new System.EventHandler(this.BTN_Upload_Click);
            // 
            // BTN_Download
            // 
            this.BTN_Download.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_Download.Name = "BTN_Download";
            this.BTN_Download.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.BTN_Download.Size = new System.Drawing.Size(276, 22);
            this.BTN_Download.Text = "Download mission";
            this.BTN_Download.Click += new System.EventHandler(this.BTN_Download_Click);
            // 
            // BTN_ADSB
            // 
            this.BTN_ADSB.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_ADSB.AutoSize = true;
            this.BTN_ADSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_ADSB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_ADSB.Image = global::torsaFen.Properties.Resources.adsbDisabled;
            this.BTN_ADSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_ADSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_ADSB.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.BTN_ADSB.Name = "BTN_ADSB";
            this.BTN_ADSB.Size = new System.Drawing.Size(24, 24);
            this.BTN_ADSB.Text = "toolStripButton2";
            this.BTN_ADSB.ToolTipText = "ADS-B On-Off";
            // 
            // BTN_JoystickEnable
            // 
            this.BTN_JoystickEnable.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_JoystickEnable.AutoSize = false;
            this.BTN_JoystickEnable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_JoystickEnable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_JoystickEnable.Image = global::torsaFen.Properties.Resources.inputDevices_joystick_disabled;
            this.BTN_JoystickEnable.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_JoystickEnable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_JoystickEnable.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_JoystickEnable.Name = "BTN_JoystickEnable";
            this.BTN_JoystickEnable.Size = new System.Drawing.Size(35, 35);
            this.BTN_JoystickEnable.Text = "Enable Joystick Control";
            this.BTN_JoystickEnable.ToolTipText = "Enable joystick control";
            // 
            // BTN_FollowUAV
            // 
            this.BTN_FollowUAV.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_FollowUAV.AutoSize = false;
            this.BTN_FollowUAV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_FollowUAV.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_FollowUAV.Image = global::torsaFen.Properties.Resources.folowDisabled;
            this.BTN_FollowUAV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_FollowUAV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_FollowUAV.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_FollowUAV.Name = "BTN_FollowUAV";
            this.BTN_FollowUAV.Size = new System.Drawing.Size(35, 35);
            this.BTN_FollowUAV.Text = "Follow UAV";
            this.BTN_FollowUAV.ToolTipText = "Follow UAV";
            // 
            // BTN_ShowDistances
            // 
            this.BTN_ShowDistances.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_ShowDistances.AutoSize = false;
            this.BTN_ShowDistances.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_ShowDistances.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_ShowDistances.Image = global::torsaFen.Properties.Resources.ruler;
            this.BTN_ShowDistances.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_ShowDistances.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_ShowDistances.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_ShowDistances.Name = "BTN_ShowDistances";
            this.BTN_ShowDistances.Size = new System.Drawing.Size(35, 35);
            this.BTN_ShowDistances.Text = "Show Distances";
            this.BTN_ShowDistances.ToolTipText = "Show/Hide distances between waypoints";
            // 
            // BTN_RadioLink
            // 
            this.BTN_RadioLink.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_RadioLink.AutoSize = false;
            this.BTN_RadioLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_RadioLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_RadioLink.Image = global::torsaFen.Properties.Resources.radioLink;
            this.BTN_RadioLink.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_RadioLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_RadioLink.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_RadioLink.Name = "BTN_RadioLink";
            this.BTN_RadioLink.Size = new System.Drawing.Size(35, 35);
            this.BTN_RadioLink.Text = "Show Radiolink coverage";
            this.BTN_RadioLink.ToolTipText = "Show radio link coverage";
            // 
            // BTN_Fullscreen
            // 
            this.BTN_Fullscreen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_Fullscreen.AutoSize = false;
            this.BTN_Fullscreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_Fullscreen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_Fullscreen.Image = global::torsaFen.Properties.Resources.droneSize;
            this.BTN_Fullscreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_Fullscreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_Fullscreen.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_Fullscreen.Name = "BTN_Fullscreen";
            this.BTN_Fullscreen.Size = new System.Drawing.Size(35, 35);
            this.BTN_Fullscreen.Text = "Toggle Fullscreen";
            this.BTN_Fullscreen.ToolTipText = "Toggle fullscreen";
            // 
            // BTN_NetworkStatus
            // 
            this.BTN_NetworkStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BTN_NetworkStatus.AutoSize = false;
            this.BTN_NetworkStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BTN_NetworkStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BTN_NetworkStatus.Image = global::torsaFen.Properties.Resources.offline;
            this.BTN_NetworkStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BTN_NetworkStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_NetworkStatus.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_NetworkStatus.Name = "BTN_NetworkStatus";
            this.BTN_NetworkStatus.Size = new System.Drawing.Size(35, 35);
            this.BTN_NetworkStatus.Text = "Internet Status";
            this.BTN_NetworkStatus.ToolTipText = "Internet status";
            // 
            // sQualityIndicator
            // 
            this.sQualityIndicator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sQualityIndicator.AutoSize = false;
            this.sQualityIndicator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.sQualityIndicator.Margin = new System.Windows.Forms.Padding(0);
            this.sQualityIndicator.Name = "sQualityIndicator";
            this.sQualityIndicator.RSSI = 0;
            this.sQualityIndicator.Size = new System.Drawing.Size(35, 35);
            this.sQualityIndicator.ToolTipText = "Signal quality indicator";
            this.sQualityIndicator.RssiPercent = 0;
            this.sQualityIndicator.RemoteRssiPercent = 0;
            // 
            // MissionWarning
            //
            this.MissionWarning.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.MissionWarning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MissionWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.MissionWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.MissionWarning.Image = ((System.Drawing.Image)(resources.GetObject("MissionWarning.Image")));
            this.MissionWarning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MissionWarning.Name = "MissionWarning";
            this.MissionWarning.Size = new System.Drawing.Size(24, 24);
            this.MissionWarning.Text = "UPLOAD MISSION";
            this.MissionWarning.Visible = false;
            this.MissionWarning.Click += new System.EventHandler(this.BTN_Upload_Click);
            // 
            // DockPanel
            // 
            this.DockPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DockPanel.Location = new System.Drawing.Point(0, 0);
            this.DockPanel.Name = "DockPanel";
            this.DockPanel.Padding = new System.Windows.Forms.Padding(2, 36, 2, 2);
            this.DockPanel.Size = new System.Drawing.Size(1284, 734);
            this.DockPanel.TabIndex = 16;
            //
            // MainProgressBar
            //
            this.MainProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.MainProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.MainProgressBar.Location = new System.Drawing.Point(0, 35);
            this.MainProgressBar.Margin = new System.Windows.Forms.Padding(2);
            this.MainProgressBar.Name = "MainProgressBar";
            this.MainProgressBar.Size = new System.Drawing.Size(1284, 3);
            this.MainProgressBar.TabIndex = 20;
            this.MainProgressBar.Visible = false;
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1284, 734);
            this.Controls.Add(this.MainProgressBar);
            this.Controls.Add(this.TopMenuToolStrip);
            this.Controls.Add(this.DockPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "MainView";
            this.Text = MainFormTitle;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(MainView_FormClosed);         
            this.TopMenuToolStrip.ResumeLayout(false);
            this.TopMenuToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
