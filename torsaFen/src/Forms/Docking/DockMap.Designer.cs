namespace torsaFen.Forms.Docking
{
    partial class DockMap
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MapPlanningToolsMenu = new DarkUI.Controls.DarkContextMenu();
            this.reverseMissionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedWaypointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAltitudeOverTerrainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.insertWaypointBeforeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertWaypointAfterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.setAsCurrentWaypointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MapActionsMenu = new DarkUI.Controls.DarkContextMenu();
            this.flyHereAndLoiterToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pointCameraHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointCameraHereOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.goToLocationAndPTCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolsPannel = new System.Windows.Forms.Panel();
            this.BTN_wp_NoFlyTool = new System.Windows.Forms.Button();
            this.BTN_wp_POI = new System.Windows.Forms.Button();
            this.SwitchFenceMode = new DarkUI.Controls.DarkContextMenu();
            this.polygonFenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleFenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BTN_wp_Coridor = new System.Windows.Forms.Button();
            this.BTN_wp_Survey = new System.Windows.Forms.Button();
            this.BTN_wp_Loiter = new System.Windows.Forms.Button();
            this.BTN_wp_Land = new System.Windows.Forms.Button();
            this.BTN_wp_Waypoint = new System.Windows.Forms.Button();
            this.BTN_wp_Takeoff = new System.Windows.Forms.Button();
            this.ITB_ChangeLoiterYaw = new torsaFen.Forms.CustomControls.InteractiveTextBox();
            this.ITB_ChangeLoiterRadius = new torsaFen.Forms.CustomControls.InteractiveTextBox();
            this.ITB_ChangeAirspeed = new torsaFen.Forms.CustomControls.InteractiveTextBox();
            this.ITB_ChangeAltitude = new torsaFen.Forms.CustomControls.InteractiveTextBox();
            this.WeatherPanel = new System.Windows.Forms.Panel();
            this.WeatherIcon = new System.Windows.Forms.PictureBox();
            this.WeatherInfoString1 = new DarkUI.Controls.DarkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.BTN_ZoomOut = new System.Windows.Forms.Button();
            this.BTN_ZoomIn = new System.Windows.Forms.Button();
            this.MapInfoPanel = new System.Windows.Forms.Panel();
            this.LBL_ASL = new DarkUI.Controls.DarkLabel();
            this.darkLabel2 = new DarkUI.Controls.DarkLabel();
            this.LBL_MissionDistance = new DarkUI.Controls.DarkLabel();
            this.darkLabel1 = new DarkUI.Controls.DarkLabel();
            this.MainMap = new GMap.NET.WindowsForms.GMapControl();
            this.BTN_StartAutoMission = new DarkUI.Controls.DarkButton();
            this.BTN_Hold = new DarkUI.Controls.DarkButton();
            this.BTN_Resume = new DarkUI.Controls.DarkButton();
            this.BTN_Land = new DarkUI.Controls.DarkButton();
            this.BTN_Return = new DarkUI.Controls.DarkButton();
            this.insertSpecialActionWaypoint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MapPlanningToolsMenu.SuspendLayout();
            this.MapActionsMenu.SuspendLayout();
            this.ToolsPannel.SuspendLayout();
            this.SwitchFenceMode.SuspendLayout();
            this.WeatherPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WeatherIcon)).BeginInit();
            this.MapInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MapPlanningToolsMenu
            // 
            this.MapPlanningToolsMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.MapPlanningToolsMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.MapPlanningToolsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pointCameraHereOffline,
            this.insertSpecialActionWaypoint,
            this.toolStripSeparator3,
            this.reverseMissionToolStripMenuItem,
            this.deleteSelectedWaypointToolStripMenuItem,
            this.setAltitudeOverTerrainToolStripMenuItem,
            this.toolStripSeparator1,
            this.insertWaypointBeforeToolStripMenuItem,
            this.insertWaypointAfterToolStripMenuItem,
            this.toolStripSeparator2,
            this.setAsCurrentWaypointToolStripMenuItem});
            this.MapPlanningToolsMenu.Name = "MapPlanningToolsMenu";
            this.MapPlanningToolsMenu.Size = new System.Drawing.Size(198, 172);
            // 
            // pointCameraHereOffline
            // 
            this.pointCameraHereOffline.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.pointCameraHereOffline.Name = "pointCameraHereOffline";
            this.pointCameraHereOffline.Size = new System.Drawing.Size(198, 22);
            this.pointCameraHereOffline.Text = "Point Camera Here";
            this.pointCameraHereOffline.Click += new System.EventHandler(pointCamera);
            //
            // reverseMissionToolStripMenuItem
            //
            this.reverseMissionToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.reverseMissionToolStripMenuItem.Name = "reverseMissionToolStripMenuItem";
            this.reverseMissionToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.reverseMissionToolStripMenuItem.Text = "Reverse mission";
            this.reverseMissionToolStripMenuItem.Click += new System.EventHandler(this.reverseMissionToolStripMenuItem_Click);
            // 
            // deleteSelectedWaypointToolStripMenuItem
            // 
            this.deleteSelectedWaypointToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.deleteSelectedWaypointToolStripMenuItem.Name = "deleteSelectedWaypointToolStripMenuItem";
            this.deleteSelectedWaypointToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deleteSelectedWaypointToolStripMenuItem.Text = "Delete waypoint";
            this.deleteSelectedWaypointToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedWaypointToolStripMenuItem_Click);
            // 
            // setAltitudeOverTerrainToolStripMenuItem
            // 
            this.setAltitudeOverTerrainToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.setAltitudeOverTerrainToolStripMenuItem.Name = "setAltitudeOverTerrainToolStripMenuItem";
            this.setAltitudeOverTerrainToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.setAltitudeOverTerrainToolStripMenuItem.Text = "Set altitude over terrain";
            this.setAltitudeOverTerrainToolStripMenuItem.Click += new System.EventHandler(this.setAltitudeOverTerrainToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(194, 6);
            // 
            // insertWaypointBeforeToolStripMenuItem
            // 
            this.insertWaypointBeforeToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.insertWaypointBeforeToolStripMenuItem.Name = "insertWaypointBeforeToolStripMenuItem";
            this.insertWaypointBeforeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertWaypointBeforeToolStripMenuItem.Text = "Insert waypoint before";
            this.insertWaypointBeforeToolStripMenuItem.Click += new System.EventHandler(this.insertWaypointBeforeToolStripMenuItem_Click);
            // 
            // insertWaypointAfterToolStripMenuItem
            // 
            this.insertWaypointAfterToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.insertWaypointAfterToolStripMenuItem.Name = "insertWaypointAfterToolStripMenuItem";
            this.insertWaypointAfterToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertWaypointAfterToolStripMenuItem.Text = "Insert waypoint after";
            this.insertWaypointAfterToolStripMenuItem.Click += new System.EventHandler(this.insertWaypointAfterToolStripMenuItem_Click);
            // 
            // insertSpecialActionWaypoint
            //
            this.insertSpecialActionWaypoint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.insertSpecialActionWaypoint.Name = "insertSpecialActionWaypoint";
            this.insertSpecialActionWaypoint.Size = new System.Drawing.Size(197, 22);
            this.insertSpecialActionWaypoint.Text = "Add action here";
            this.insertSpecialActionWaypoint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_TransitionToPlane", Text = "Transition to Plane" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_TransitionToCopter", Text = "Transition to Copter" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_ChangeSpeed", Text = "Change Airspeed" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_LandStart", Text = "Land Start" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_Trigger", Text = "Trigger Camera" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_JumpToWp", Text = "Jump to Waypoint" },
                new System.Windows.Forms.ToolStripMenuItem() { Name = "do_Delay", Text = "Delay" },
            });
            // Add event handlers for the submenu items
            foreach (System.Windows.Forms.ToolStripMenuItem item in this.insertSpecialActionWaypoint.DropDownItems)
            {
                item.Click += new System.EventHandler(addSpecialCommand_Click);
            }
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(194, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(194, 6);
            // 
            // setAsCurrentWaypointToolStripMenuItem
            // 
            this.setAsCurrentWaypointToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.setAsCurrentWaypointToolStripMenuItem.Name = "setAsCurrentWaypointToolStripMenuItem";
            this.setAsCurrentWaypointToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.setAsCurrentWaypointToolStripMenuItem.Text = "Set as current waypoint";
            this.setAsCurrentWaypointToolStripMenuItem.Click += new System.EventHandler(this.setAsCurrentWaypointToolStripMenuItem_Click);
            // 
            // MapActionsMenu
            // 
            this.MapActionsMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.MapActionsMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.MapActionsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flyHereAndLoiterToolStripMenuItem1,
            this.pointCameraHereToolStripMenuItem,
            this.goToLocationAndPTCToolStripMenuItem});
            this.MapActionsMenu.Name = "darkContextMenu";
            this.MapActionsMenu.Size = new System.Drawing.Size(199, 70);
            this.MapActionsMenu.Text = "Point Camera Here";
            //
            // flyHereAndLoiterToolStripMenuItem1
            // 
            this.flyHereAndLoiterToolStripMenuItem1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.flyHereAndLoiterToolStripMenuItem1.Name = "flyHereAndLoiterToolStripMenuItem1";
            this.flyHereAndLoiterToolStripMenuItem1.Size = new System.Drawing.Size(198, 22);
            this.flyHereAndLoiterToolStripMenuItem1.Text = "Loiter here";
            this.flyHereAndLoiterToolStripMenuItem1.Click += new System.EventHandler(this.goToLocation);
            // 
            // pointCameraHereToolStripMenuItem
            // 
            this.pointCameraHereToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.pointCameraHereToolStripMenuItem.Name = "pointCameraHereToolStripMenuItem";
            this.pointCameraHereToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.pointCameraHereToolStripMenuItem.Text = "Point Camera Here";
            this.pointCameraHereToolStripMenuItem.Click += new System.EventHandler(this.pointCamera);
            // 
            // goToLocationAndPTCToolStripMenuItem
            // 
            this.goToLocationAndPTCToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.goToLocationAndPTCToolStripMenuItem.Name = "goToLocationAndPTCToolStripMenuItem";
            this.goToLocationAndPTCToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.goToLocationAndPTCToolStripMenuItem.Text = "Loiter here and PTC";
            this.goToLocationAndPTCToolStripMenuItem.Click += new System.EventHandler(this.goToLocationPTC);
            // 
            // ToolsPannel
            // 
            this.ToolsPannel.Controls.Add(this.BTN_wp_POI);
            this.ToolsPannel.Controls.Add(this.BTN_wp_NoFlyTool);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Coridor);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Survey);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Loiter);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Land);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Waypoint);
            this.ToolsPannel.Controls.Add(this.BTN_wp_Takeoff);
            this.ToolsPannel.Location = new System.Drawing.Point(6, 6);
            this.ToolsPannel.Name = "ToolsPannel";
            this.ToolsPannel.Padding = new System.Windows.Forms.Padding(3);
            this.ToolsPannel.Size = new System.Drawing.Size(42, 291);
            this.ToolsPannel.TabIndex = 19;
            // 
            // BTN_wp_POI
            // 
            this.BTN_wp_POI.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_POI.BackgroundImage = global::torsaFen.Properties.Resources.poi;
            this.BTN_wp_POI.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_POI.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_POI.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_POI.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_POI.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_POI.Location = new System.Drawing.Point(3, 250);
            this.BTN_wp_POI.Name = "BTN_wp_POI";
            this.BTN_wp_POI.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_POI.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip.SetToolTip(this.BTN_wp_POI, "Point Camera");
            this.BTN_wp_POI.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_NoFlyTool
            // 
            this.BTN_wp_NoFlyTool.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_NoFlyTool.BackgroundImage = global::torsaFen.Properties.Resources.geoPoly;
            this.BTN_wp_NoFlyTool.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_NoFlyTool.ContextMenuStrip = this.SwitchFenceMode;
            this.BTN_wp_NoFlyTool.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_NoFlyTool.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_NoFlyTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_NoFlyTool.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_NoFlyTool.Location = new System.Drawing.Point(3, 291);
            this.BTN_wp_NoFlyTool.Name = "BTN_NoFlyTool";
            this.BTN_wp_NoFlyTool.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_NoFlyTool.TabIndex = 15;
            this.BTN_wp_NoFlyTool.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip.SetToolTip(this.BTN_wp_NoFlyTool, "Add No-Fly Zone");
            this.BTN_wp_NoFlyTool.UseVisualStyleBackColor = true;
            // 
            // SwitchFenceMode
            // 
            this.SwitchFenceMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.SwitchFenceMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.SwitchFenceMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.polygonFenceToolStripMenuItem,
            this.circleFenceToolStripMenuItem});
            this.SwitchFenceMode.Name = "SwitchFenceMode";
            this.SwitchFenceMode.Size = new System.Drawing.Size(153, 48);
            //
            // polygonFenceToolStripMenuItem
            //
            this.polygonFenceToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.polygonFenceToolStripMenuItem.Name = "polygonFenceToolStripMenuItem";
            this.polygonFenceToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.polygonFenceToolStripMenuItem.Text = "Polygon Fence";
            this.polygonFenceToolStripMenuItem.Click += new System.EventHandler(this.polygonFenceToolStripMenuItem_Click);
            // 
            // circleFenceToolStripMenuItem
            //
            this.circleFenceToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.circleFenceToolStripMenuItem.Name = "circleFenceToolStripMenuItem";
            this.circleFenceToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.circleFenceToolStripMenuItem.Text = "Circle Fence";
            this.circleFenceToolStripMenuItem.Click += new System.EventHandler(this.circleFenceToolStripMenuItem_Click);
            // 
            // BTN_wp_Coridor
            // 
            this.BTN_wp_Coridor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Coridor.BackgroundImage = global::torsaFen.Properties.Resources.corridor;
            this.BTN_wp_Coridor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Coridor.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Coridor.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Coridor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Coridor.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Coridor.Location = new System.Drawing.Point(3, 168);
            this.BTN_wp_Coridor.Name = "BTN_wp_Coridor";
            this.BTN_wp_Coridor.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Coridor.TabIndex = 13;
            this.BTN_wp_Coridor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Coridor.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_Survey
            // 
            this.BTN_wp_Survey.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Survey.BackgroundImage = global::torsaFen.Properties.Resources.survey;
            this.BTN_wp_Survey.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Survey.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Survey.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Survey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Survey.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Survey.Location = new System.Drawing.Point(3, 127);
            this.BTN_wp_Survey.Name = "BTN_wp_Survey";
            this.BTN_wp_Survey.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Survey.TabIndex = 11;
            this.BTN_wp_Survey.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Survey.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_Loiter
            // 
            this.BTN_wp_Loiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Loiter.BackgroundImage = global::torsaFen.Properties.Resources.loiter;
            this.BTN_wp_Loiter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Loiter.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Loiter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Loiter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Loiter.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Loiter.Location = new System.Drawing.Point(3, 86);
            this.BTN_wp_Loiter.Name = "BTN_wp_Loiter";
            this.BTN_wp_Loiter.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Loiter.TabIndex = 10;
            this.BTN_wp_Loiter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Loiter.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_Land
            // 
            this.BTN_wp_Land.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Land.BackgroundImage = global::torsaFen.Properties.Resources.land;
            this.BTN_wp_Land.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Land.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Land.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Land.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Land.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Land.Location = new System.Drawing.Point(3, 209);
            this.BTN_wp_Land.Name = "BTN_wp_Land";
            this.BTN_wp_Land.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Land.TabIndex = 9;
            this.BTN_wp_Land.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Land.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_Waypoint
            // 
            this.BTN_wp_Waypoint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Waypoint.BackgroundImage = global::torsaFen.Properties.Resources.waypoint;
            this.BTN_wp_Waypoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Waypoint.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Waypoint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Waypoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Waypoint.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Waypoint.Location = new System.Drawing.Point(3, 45);
            this.BTN_wp_Waypoint.Name = "BTN_wp_Waypoint";
            this.BTN_wp_Waypoint.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Waypoint.TabIndex = 8;
            this.BTN_wp_Waypoint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Waypoint.UseVisualStyleBackColor = true;
            // 
            // BTN_wp_Takeoff
            // 
            this.BTN_wp_Takeoff.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BTN_wp_Takeoff.BackColor = System.Drawing.Color.Transparent;
            this.BTN_wp_Takeoff.BackgroundImage = global::torsaFen.Properties.Resources.takeoff;
            this.BTN_wp_Takeoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_wp_Takeoff.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_wp_Takeoff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(72, 95, 154);
            this.BTN_wp_Takeoff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_wp_Takeoff.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BTN_wp_Takeoff.Location = new System.Drawing.Point(3, 4);
            this.BTN_wp_Takeoff.Name = "BTN_wp_Takeoff";
            this.BTN_wp_Takeoff.Size = new System.Drawing.Size(35, 35);
            this.BTN_wp_Takeoff.TabIndex = 7;
            this.BTN_wp_Takeoff.Tag = "Takeoff";
            this.BTN_wp_Takeoff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BTN_wp_Takeoff.UseVisualStyleBackColor = false;
            // 
            // ITB_ChangeLoiterYaw
            // 
            this.ITB_ChangeLoiterYaw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ITB_ChangeLoiterYaw.Size = new System.Drawing.Size(190, 25);
            this.ITB_ChangeLoiterYaw.Location = new System.Drawing.Point(800, 471);
            this.ITB_ChangeLoiterYaw.Visible = false;
            this.ITB_ChangeLoiterYaw.ActionText = "Set Loiter Yaw(deg)";
            this.ITB_ChangeLoiterYaw.Value = "NaN";
            this.ITB_ChangeLoiterYaw.Increment = 1;
            this.ITB_ChangeLoiterYaw.IsDegreesValue = true;
            //
            // ITB_ChangeAltitude
            //
            this.ITB_ChangeAltitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ITB_ChangeAltitude.Size = new System.Drawing.Size(190, 25);
            this.ITB_ChangeAltitude.Location = new System.Drawing.Point(800, 507);
            this.ITB_ChangeAltitude.Visible = false;
            this.ITB_ChangeAltitude.ActionText = "Set Altitude(m)";
            this.ITB_ChangeAltitude.Value = "NaN";
            this.ITB_ChangeAltitude.Increment = 1;
            //
            // ITB_ChangeAirspeed
            //
            this.ITB_ChangeAirspeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ITB_ChangeAirspeed.Size = new System.Drawing.Size(190, 25);
            this.ITB_ChangeAirspeed.Location = new System.Drawing.Point(800, 579);
            this.ITB_ChangeAirspeed.Visible = false;
            this.ITB_ChangeAirspeed.ActionText = "Set Airspeed(m/s)";
            this.ITB_ChangeAirspeed.Value = "NaN";
            this.ITB_ChangeAirspeed.Increment = 0.5f;
            //
            // ITB_ChangeLoiterRadius
            //
            this.ITB_ChangeLoiterRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ITB_ChangeLoiterRadius.Size = new System.Drawing.Size(190, 25);
            this.ITB_ChangeLoiterRadius.Location = new System.Drawing.Point(800, 543);
            this.ITB_ChangeLoiterRadius.Visible = false;
            this.ITB_ChangeLoiterRadius.ActionText = "Set Loiter Radius(m)";
            this.ITB_ChangeLoiterRadius.Value = "NaN";
            this.ITB_ChangeLoiterRadius.Increment = 1;
            // 
            // WeatherPanel
            // 
            this.WeatherPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WeatherPanel.Controls.Add(this.WeatherIcon);
            this.WeatherPanel.Controls.Add(this.WeatherInfoString1);
            this.WeatherPanel.Location = new System.Drawing.Point(776, 6);
            this.WeatherPanel.Name = "WeatherPanel";
            this.WeatherPanel.Size = new System.Drawing.Size(223, 32);
            this.WeatherPanel.TabIndex = 25;
            this.WeatherPanel.Visible = false;
            // 
            // WeatherIcon
            // 
            this.WeatherIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.WeatherIcon.Location = new System.Drawing.Point(3, 3);
            this.WeatherIcon.Name = "WeatherIcon";
            this.WeatherIcon.Size = new System.Drawing.Size(25, 25);
            this.WeatherIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.WeatherIcon.TabIndex = 2;
            this.WeatherIcon.TabStop = false;
            // 
            // WeatherInfoString1
            // 
            this.WeatherInfoString1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.WeatherInfoString1.Location = new System.Drawing.Point(34, 9);
            this.WeatherInfoString1.Name = "WeatherInfoString1";
            this.WeatherInfoString1.Size = new System.Drawing.Size(222, 17);
            this.WeatherInfoString1.TabIndex = 0;
            this.WeatherInfoString1.Text = "No Weather Info";
            // 
            // BTN_ZoomOut
            // 
            this.BTN_ZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.BTN_ZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_ZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_ZoomOut.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_ZoomOut.BackgroundImage = global::torsaFen.Properties.Resources.minus;
            this.BTN_ZoomOut.Location = new System.Drawing.Point(6, 578);
            this.BTN_ZoomOut.Name = "BTN_ZoomOut";
            this.BTN_ZoomOut.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_ZoomOut.Size = new System.Drawing.Size(31, 31);
            this.BTN_ZoomOut.TabIndex = 27;
            this.BTN_ZoomOut.Click += new System.EventHandler(this.BTN_ZoomOut_Click);
            this.BTN_ZoomOut.UseVisualStyleBackColor = true;
            this.toolTip.SetToolTip(this.BTN_ZoomOut, "Zoom out");
            // 
            // BTN_ZoomIn
            // 
            this.BTN_ZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.BTN_ZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_ZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_ZoomIn.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.BTN_ZoomIn.BackgroundImage = global::torsaFen.Properties.Resources.plus;
            this.BTN_ZoomIn.Location = new System.Drawing.Point(6, 541);
            this.BTN_ZoomIn.Name = "BTN_ZoomIn";
            this.BTN_ZoomIn.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_ZoomIn.Size = new System.Drawing.Size(31, 31);
            this.BTN_ZoomIn.TabIndex = 26;
            this.BTN_ZoomIn.Click += new System.EventHandler(this.BTN_ZoomIn_Click);
            this.BTN_ZoomIn.UseVisualStyleBackColor = true;
            this.toolTip.SetToolTip(this.BTN_ZoomIn, "Zoom in");
            // 
            // MapInfoPanel
            // 
            this.MapInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MapInfoPanel.Controls.Add(this.LBL_ASL);
            this.MapInfoPanel.Controls.Add(this.darkLabel2);
            this.MapInfoPanel.Controls.Add(this.LBL_MissionDistance);
            this.MapInfoPanel.Controls.Add(this.darkLabel1);
            this.MapInfoPanel.Location = new System.Drawing.Point(43, 589);
            this.MapInfoPanel.Name = "MapInfoPanel";
            this.MapInfoPanel.Padding = new System.Windows.Forms.Padding(3);
            this.MapInfoPanel.Size = new System.Drawing.Size(238, 20);
            this.MapInfoPanel.TabIndex = 29;
            // 
            // LBL_ASL
            // 
            this.LBL_ASL.AutoSize = true;
            this.LBL_ASL.Dock = System.Windows.Forms.DockStyle.Left;
            this.LBL_ASL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.LBL_ASL.Location = new System.Drawing.Point(197, 3);
            this.LBL_ASL.Name = "LBL_ASL";
            this.LBL_ASL.Size = new System.Drawing.Size(24, 13);
            this.LBL_ASL.TabIndex = 3;
            this.LBL_ASL.Text = "0 m";
            // 
            // darkLabel2
            // 
            this.darkLabel2.AutoSize = true;
            this.darkLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.darkLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel2.Location = new System.Drawing.Point(117, 3);
            this.darkLabel2.Name = "darkLabel2";
            this.darkLabel2.Size = new System.Drawing.Size(80, 13);
            this.darkLabel2.TabIndex = 2;
            this.darkLabel2.Text = "AMSL Altitude: ";
            // 
            // LBL_MissionDistance
            // 
            this.LBL_MissionDistance.AutoSize = true;
            this.LBL_MissionDistance.Dock = System.Windows.Forms.DockStyle.Left;
            this.LBL_MissionDistance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.LBL_MissionDistance.Location = new System.Drawing.Point(93, 3);
            this.LBL_MissionDistance.Name = "LBL_MissionDistance";
            this.LBL_MissionDistance.Size = new System.Drawing.Size(24, 13);
            this.LBL_MissionDistance.TabIndex = 1;
            this.LBL_MissionDistance.Text = "0 m";
            // 
            // darkLabel1
            // 
            this.darkLabel1.AutoSize = true;
            this.darkLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.darkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel1.Location = new System.Drawing.Point(3, 3);
            this.darkLabel1.Name = "darkLabel1";
            this.darkLabel1.Size = new System.Drawing.Size(90, 13);
            this.darkLabel1.TabIndex = 0;
            this.darkLabel1.Text = "Mission Distance:";
            // 
            // MainMap
            // 
            this.MainMap.BackColor = System.Drawing.Color.Black;
            this.MainMap.Bearing = 0F;
            this.MainMap.CanDragMap = true;
            this.MainMap.ContextMenuStrip = this.MapPlanningToolsMenu;
            this.MainMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainMap.EmptyTileColor = System.Drawing.Color.Gray;
            this.MainMap.GrayScaleMode = false;
            this.MainMap.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.MainMap.LevelsKeepInMemory = 5;
            this.MainMap.Location = new System.Drawing.Point(3, 3);
            this.MainMap.MarkersEnabled = true;
            this.MainMap.MaxZoom = 24;
            this.MainMap.MinZoom = 0;
            this.MainMap.MouseWheelZoomEnabled = true;
            this.MainMap.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionWithoutCenter;
            this.MainMap.Name = "MainMap";
            this.MainMap.NegativeMode = false;
            this.MainMap.PolygonsEnabled = true;
            this.MainMap.RetryLoadTile = 0;
            this.MainMap.RoutesEnabled = true;
            this.MainMap.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Fractional;
            this.MainMap.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.MainMap.ShowTileGridLines = false;
            this.MainMap.Size = new System.Drawing.Size(999, 609);
            this.MainMap.TabIndex = 18;
            this.MainMap.Zoom = 3D;
            this.MainMap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseDoubleClick);
            // 
            // BTN_StartAutoMission
            // 
            this.BTN_StartAutoMission.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BTN_StartAutoMission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_StartAutoMission.Location = new System.Drawing.Point(424, 579);
            this.BTN_StartAutoMission.Name = "BTN_StartAutoMission";
            this.BTN_StartAutoMission.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_StartAutoMission.Size = new System.Drawing.Size(156, 30);
            this.BTN_StartAutoMission.TabIndex = 0;
            this.BTN_StartAutoMission.Text = "Start Mission";
            this.BTN_StartAutoMission.Visible = false;
            // 
            // BTN_Hold
            // 
            this.BTN_Hold.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BTN_Hold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Hold.Location = new System.Drawing.Point(342, 543);
            this.BTN_Hold.Name = "BTN_Hold";
            this.BTN_Hold.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Hold.Size = new System.Drawing.Size(75, 30);
            this.BTN_Hold.TabIndex = 1;
            this.BTN_Hold.Text = "Hold";
            this.BTN_Hold.Visible = false;
            // 
            // BTN_Resume
            // 
            this.BTN_Resume.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BTN_Resume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Resume.Location = new System.Drawing.Point(423, 543);
            this.BTN_Resume.Name = "BTN_Resume";
            this.BTN_Resume.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Resume.Size = new System.Drawing.Size(75, 30);
            this.BTN_Resume.TabIndex = 2;
            this.BTN_Resume.Text = "Resume";
            this.BTN_Resume.Visible = false;
            // 
            // BTN_Land
            // 
            this.BTN_Land.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BTN_Land.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Land.Location = new System.Drawing.Point(504, 543);
            this.BTN_Land.Name = "BTN_Land";
            this.BTN_Land.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Land.Size = new System.Drawing.Size(75, 30);
            this.BTN_Land.TabIndex = 36;
            this.BTN_Land.Text = "Land";
            this.BTN_Land.Visible = false;
            // 
            // BTN_Return
            // 
            this.BTN_Return.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BTN_Return.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Return.Location = new System.Drawing.Point(585, 543);
            this.BTN_Return.Name = "BTN_Return";
            this.BTN_Return.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Return.Size = new System.Drawing.Size(75, 30);
            this.BTN_Return.TabIndex = 37;
            this.BTN_Return.Text = "Return";
            this.BTN_Return.Visible = false;
            // 
            // DockMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BTN_Return);
            this.Controls.Add(this.BTN_Land);
            this.Controls.Add(this.BTN_Resume);
            this.Controls.Add(this.BTN_Hold);
            this.Controls.Add(this.BTN_StartAutoMission);
            this.Controls.Add(this.MapInfoPanel);
            this.Controls.Add(this.BTN_ZoomOut);
            this.Controls.Add(this.BTN_ZoomIn);
            this.Controls.Add(this.WeatherPanel);
            this.Controls.Add(this.ITB_ChangeLoiterYaw);
            this.Controls.Add(this.ITB_ChangeLoiterRadius);
            this.Controls.Add(this.ITB_ChangeAltitude);
            this.Controls.Add(this.ITB_ChangeAirspeed);
            this.Controls.Add(this.ToolsPannel);
            this.Controls.Add(this.MainMap);
            this.DockText = "";
            this.Name = "DockMap";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.SerializationKey = "DockMap";
            this.Size = new System.Drawing.Size(1005, 615);
            this.MapPlanningToolsMenu.ResumeLayout(false);
            this.MapActionsMenu.ResumeLayout(false);
            this.ToolsPannel.ResumeLayout(false);
            this.SwitchFenceMode.ResumeLayout(false);
            this.WeatherPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WeatherIcon)).EndInit();
            this.MapInfoPanel.ResumeLayout(false);
            this.MapInfoPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public GMap.NET.WindowsForms.GMapControl MainMap;
        public System.Windows.Forms.Panel ToolsPannel;
        public System.Windows.Forms.Button BTN_wp_Survey;
        public System.Windows.Forms.Button BTN_wp_Loiter;
        public System.Windows.Forms.Button BTN_wp_Land;
        public System.Windows.Forms.Button BTN_wp_Waypoint;
        public System.Windows.Forms.Button BTN_wp_Takeoff;
        public System.Windows.Forms.Button BTN_wp_Coridor;
        public torsaFen.Forms.CustomControls.InteractiveTextBox ITB_ChangeLoiterYaw;
        public torsaFen.Forms.CustomControls.InteractiveTextBox ITB_ChangeAltitude;
        public torsaFen.Forms.CustomControls.InteractiveTextBox ITB_ChangeAirspeed;
        public torsaFen.Forms.CustomControls.InteractiveTextBox ITB_ChangeLoiterRadius;
        private DarkUI.Controls.DarkContextMenu MapActionsMenu;
        private System.Windows.Forms.ToolStripMenuItem flyHereAndLoiterToolStripMenuItem1;
        private System.Windows.Forms.Panel WeatherPanel;
        private DarkUI.Controls.DarkLabel WeatherInfoString1;
        private System.Windows.Forms.PictureBox WeatherIcon;
        private System.Windows.Forms.ToolStripMenuItem pointCameraHereToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointCameraHereOffline;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem goToLocationAndPTCToolStripMenuItem;
        public System.Windows.Forms.Button BTN_wp_NoFlyTool;
        public System.Windows.Forms.Button BTN_wp_POI;
        private DarkUI.Controls.DarkContextMenu SwitchFenceMode;
        private System.Windows.Forms.ToolStripMenuItem polygonFenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleFenceToolStripMenuItem;
        public System.Windows.Forms.Button BTN_ZoomIn;
        public System.Windows.Forms.Button BTN_ZoomOut;
        private DarkUI.Controls.DarkContextMenu MapPlanningToolsMenu;
        private System.Windows.Forms.ToolStripMenuItem reverseMissionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedWaypointToolStripMenuItem;
        private DarkUI.Controls.DarkLabel darkLabel1;
        public DarkUI.Controls.DarkLabel LBL_MissionDistance;
        public System.Windows.Forms.Panel MapInfoPanel;
        public DarkUI.Controls.DarkLabel LBL_ASL;
        public DarkUI.Controls.DarkLabel darkLabel2;
        private System.Windows.Forms.ToolStripMenuItem setAltitudeOverTerrainToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem insertWaypointBeforeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertWaypointAfterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem setAsCurrentWaypointToolStripMenuItem;
        private DarkUI.Controls.DarkButton BTN_StartAutoMission;
        private DarkUI.Controls.DarkButton BTN_Hold;
        private DarkUI.Controls.DarkButton BTN_Resume;
        private DarkUI.Controls.DarkButton BTN_Land;
        private DarkUI.Controls.DarkButton BTN_Return;
        private System.Windows.Forms.ToolStripMenuItem insertSpecialActionWaypoint;
    }
}
