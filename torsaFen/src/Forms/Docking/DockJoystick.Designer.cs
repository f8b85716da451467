using System;
using torsaFen.Forms.CustomControls;

namespace torsaFen.Forms.Docking
{
    partial class DockJoystick
    {
        public bool isControlEnabled
        {
            get { return _isControlEnabled; }
            set
            {
                if (value != _isControlEnabled)
                {
                    _isControlEnabled = value;
                    ToggleUI();
                }
            }
        }

        private void ToggleUI()
        {
            if (_isControlEnabled)
            {
                CameraActions.Enabled = true;
                onScreenJoystickControl.Enabled = true;
            }
            else
            {
                CameraActions.Enabled = false;
                onScreenJoystickControl.Enabled = false;
            }
        }

        private bool IsOnDock
        {
            get
            {
                if (Parent != null)
                    return true;

                return false;
            }
        }

        private void updateActionsGrid() {
            float buttonWidth = 100 / CameraActions.ColumnCount;

            // adjust the width of the columns of the table
            for (int i = 0; i < CameraActions.ColumnCount; i++) {
                if (CameraActions.ColumnStyles.Count <= i) {
                    CameraActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                }
                CameraActions.ColumnStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                CameraActions.ColumnStyles[i].Width = buttonWidth;
            }

            int buttonHeight = 30;

            // adjust the height of the rows of the table
            for (int i = 0; i < CameraActions.RowCount; i++) {
                if (CameraActions.RowStyles.Count <= i) {
                    CameraActions.RowStyles.Add(new System.Windows.Forms.RowStyle());
                }
                CameraActions.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                CameraActions.RowStyles[i].Height = buttonHeight;
            }


            // GroundCourse 
            for (int i = 0; i < GND_Crs_Table.ColumnCount; i++) {
                if (GND_Crs_Table.ColumnStyles.Count <= i) {
                    GND_Crs_Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                }
                GND_Crs_Table.ColumnStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                GND_Crs_Table.ColumnStyles[i].Width = 100.0f / GND_Crs_Table.ColumnCount;
            }
            for (int i = 0; i < GND_Crs_Table.RowCount; i++) {
                if (GND_Crs_Table.RowStyles.Count <= i) {
                    GND_Crs_Table.RowStyles.Add(new System.Windows.Forms.RowStyle());
                }
                GND_Crs_Table.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                GND_Crs_Table.RowStyles[i].Height = 1 * 100.0f / GND_Crs_Table.RowCount; 
            }
            
            GND_Crs_Table.Height = 48; 

            OSJ_Panel.Height = OSJ_Panel.Width;
            onScreenJoystickControl.Invalidate();
        }
        
        private void InitializeToolTips()
        {
            toolTip.AutomaticDelay = Int16.MaxValue;
            toolTip.AutoPopDelay = Int16.MaxValue; // The time that the tooltip is shown when the pointer is stationary.
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 100;

            toolTip.SetToolTip(BTN_CamModeStow, "Point the camera forward with 0 tilt angle. No stabilization and no joystick control.");
            toolTip.SetToolTip(BTN_CamModeObserve, "Stabilization compensates for angular movement only. View direction can be changed by joystick.");
            toolTip.SetToolTip(BTN_CamModePilot, "Point the camera forward at an adjustable tilt angle. Stabilization is active but no joystick control.");
            toolTip.SetToolTip(BTN_CamModeDayIR, "Switch camera to IR/Day mode.");
            toolTip.SetToolTip(BTN_CamModeRec, "Start recording and save to Trip2 module.");
            toolTip.SetToolTip(BTN_CamModeCalIR, "Calibrate camera IR mode.");
            toolTip.SetToolTip(BTN_Derotation, "");
            toolTip.SetToolTip(BTN_Snapshot, "Make a snapshot and save to Trip2 module.");
            toolTip.SetToolTip(BTN_AutoTracking, "Sets camera in tracking mode automatically if joystick not moved.");
            toolTip.SetToolTip(BTN_PayloadOn, "Turn payload power on");
            toolTip.SetToolTip(BTN_PayloadOff, "Turn payload power off");
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            BTN_CamModePilot = new DarkUI.Controls.DarkButton();
            CameraActions = new System.Windows.Forms.TableLayoutPanel();
            BTN_CamModeCalIR = new DarkUI.Controls.DarkButton();
            BTN_CamModeRec = new DarkUI.Controls.DarkButton();
            BTN_CamModeDayIR = new DarkUI.Controls.DarkButton();
            BTN_CamModeStow = new DarkUI.Controls.DarkButton();
            BTN_CamModeObserve = new DarkUI.Controls.DarkButton();
            BTN_Derotation = new DarkUI.Controls.DarkButton();
            BTN_Snapshot = new DarkUI.Controls.DarkButton();
            BTN_AutoTracking = new DarkUI.Controls.DarkButton();
            GND_Crs_Table = new System.Windows.Forms.TableLayoutPanel();
            GND_CRS_Alt_Value = new DarkUI.Controls.DarkLabel();
            GND_CRS_Lon_Value = new DarkUI.Controls.DarkLabel();
            GND_CRS_Lat_Value = new DarkUI.Controls.DarkLabel();
            GND_CRS_Alt_Name = new DarkUI.Controls.DarkLabel();
            GND_CRS_Lat_Name = new DarkUI.Controls.DarkLabel();
            GND_CRS_Lon_Name = new DarkUI.Controls.DarkLabel();
            OSJ_Panel = new System.Windows.Forms.Panel();
            onScreenJoystickControl = new OnScreenJoystick();
            PayLoadControlPanel = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            BTN_PayloadOn = new DarkUI.Controls.DarkButton();
            BTN_PayloadOff = new DarkUI.Controls.DarkButton();
            toolTip = new System.Windows.Forms.ToolTip(components);
            CameraActions.SuspendLayout();
            GND_Crs_Table.SuspendLayout();
            OSJ_Panel.SuspendLayout();
            PayLoadControlPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // BTN_CamModePilot
            // 
            BTN_CamModePilot.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModePilot.HighlightOnMouseOver = false;
            BTN_CamModePilot.Location = new System.Drawing.Point(161, 3);
            BTN_CamModePilot.Name = "BTN_CamModePilot";
            BTN_CamModePilot.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModePilot.Size = new System.Drawing.Size(74, 22);
            BTN_CamModePilot.TabIndex = 10;
            BTN_CamModePilot.Text = "PILOT";
            BTN_CamModePilot.Click += new System.EventHandler(BTN_CamModePilot_Click);
            // 
            // CameraActions
            // 
            CameraActions.ColumnCount = 3;
            CameraActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.95531F));
            CameraActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.04469F));
            CameraActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            CameraActions.Controls.Add(BTN_CamModeCalIR, 2, 1);
            CameraActions.Controls.Add(BTN_CamModeRec, 1, 1);
            CameraActions.Controls.Add(BTN_CamModeDayIR, 0, 1);
            CameraActions.Controls.Add(BTN_CamModeStow, 0, 0);
            CameraActions.Controls.Add(BTN_CamModeObserve, 1, 0);
            CameraActions.Controls.Add(BTN_CamModePilot, 2, 0);
            CameraActions.Controls.Add(BTN_Derotation, 0, 2);
            CameraActions.Controls.Add(BTN_Snapshot, 1, 2);
            CameraActions.Controls.Add(BTN_AutoTracking, 2, 2);
            CameraActions.Dock = System.Windows.Forms.DockStyle.Top;
            CameraActions.Location = new System.Drawing.Point(0, 25);
            CameraActions.Name = "CameraActions";
            CameraActions.RowCount = 3;
            CameraActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            CameraActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            CameraActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            CameraActions.Size = new System.Drawing.Size(238, 86);
            CameraActions.TabIndex = 15;
            // 
            // BTN_CamModeCalIR
            // 
            BTN_CamModeCalIR.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModeCalIR.HighlightOnMouseOver = false;
            BTN_CamModeCalIR.Location = new System.Drawing.Point(161, 31);
            BTN_CamModeCalIR.Name = "BTN_CamModeCalIR";
            BTN_CamModeCalIR.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModeCalIR.Size = new System.Drawing.Size(74, 22);
            BTN_CamModeCalIR.TabIndex = 16;
            BTN_CamModeCalIR.Text = "Cal. IR";
            BTN_CamModeCalIR.Click += new System.EventHandler(BTN_CamModeCalIR_Click);
            // 
            // BTN_CamModeRec
            // 
            BTN_CamModeRec.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModeRec.HighlightOnMouseOver = false;
            BTN_CamModeRec.Location = new System.Drawing.Point(85, 31);
            BTN_CamModeRec.Name = "BTN_CamModeRec";
            BTN_CamModeRec.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModeRec.Size = new System.Drawing.Size(70, 22);
            BTN_CamModeRec.TabIndex = 16;
            BTN_CamModeRec.Text = "Rec on/off";
            BTN_CamModeRec.Click += new System.EventHandler(BTN_CamModeRec_Click);
            // 
            // BTN_CamModeDayIR
            // 
            BTN_CamModeDayIR.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModeDayIR.HighlightOnMouseOver = false;
            BTN_CamModeDayIR.Location = new System.Drawing.Point(3, 31);
            BTN_CamModeDayIR.Name = "BTN_CamModeDayIR";
            BTN_CamModeDayIR.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModeDayIR.Size = new System.Drawing.Size(76, 22);
            BTN_CamModeDayIR.TabIndex = 16;
            BTN_CamModeDayIR.Text = "Day IR";
            BTN_CamModeDayIR.Click += new System.EventHandler(BTN_CamModeDayIR_Click);
            // 
            // BTN_CamModeStow
            // 
            BTN_CamModeStow.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
            BTN_CamModeStow.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModeStow.HighlightOnMouseOver = false;
            BTN_CamModeStow.Location = new System.Drawing.Point(3, 3);
            BTN_CamModeStow.Name = "BTN_CamModeStow";
            BTN_CamModeStow.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModeStow.Size = new System.Drawing.Size(76, 22);
            BTN_CamModeStow.TabIndex = 9;
            BTN_CamModeStow.Text = "STOW";
            BTN_CamModeStow.Click += new System.EventHandler(BTN_CamModeStow_Click);
            // 
            // BTN_CamModeObserve
            // 
            BTN_CamModeObserve.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_CamModeObserve.HighlightOnMouseOver = false;
            BTN_CamModeObserve.Location = new System.Drawing.Point(85, 3);
            BTN_CamModeObserve.Name = "BTN_CamModeObserve";
            BTN_CamModeObserve.Padding = new System.Windows.Forms.Padding(5);
            BTN_CamModeObserve.Size = new System.Drawing.Size(70, 22);
            BTN_CamModeObserve.TabIndex = 10;
            BTN_CamModeObserve.Text = "OBSERVE";
            BTN_CamModeObserve.Click += new System.EventHandler(BTN_CamModeObserve_Click);
            // 
            // BTN_Derotation
            // 
            BTN_Derotation.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_Derotation.Location = new System.Drawing.Point(3, 59);
            BTN_Derotation.Name = "BTN_Derotation";
            BTN_Derotation.Padding = new System.Windows.Forms.Padding(5);
            BTN_Derotation.Size = new System.Drawing.Size(76, 24);
            BTN_Derotation.TabIndex = 17;
            BTN_Derotation.Text = "Derotation";
            BTN_Derotation.Click += new System.EventHandler(BTN_Derotation_Click);
            // 
            // BTN_Snapshot
            // 
            BTN_Snapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_Snapshot.Location = new System.Drawing.Point(85, 59);
            BTN_Snapshot.Name = "BTN_Snapshot";
            BTN_Snapshot.Padding = new System.Windows.Forms.Padding(5);
            BTN_Snapshot.Size = new System.Drawing.Size(70, 24);
            BTN_Snapshot.TabIndex = 18;
            BTN_Snapshot.Text = "Snapshot";
            BTN_Snapshot.Click += new System.EventHandler(BTN_Snapshot_Click);
            // 
            // BTN_AutoTracking
            // 
            BTN_AutoTracking.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_AutoTracking.Location = new System.Drawing.Point(161, 59);
            BTN_AutoTracking.Name = "BTN_AutoTracking";
            BTN_AutoTracking.Padding = new System.Windows.Forms.Padding(5);
            BTN_AutoTracking.Size = new System.Drawing.Size(74, 24);
            BTN_AutoTracking.TabIndex = 19;
            BTN_AutoTracking.Text = "Auto-Tracking";
            BTN_AutoTracking.Click += new System.EventHandler(BTN_AutoTracking_Click);
            // 
            // GND_Crs_Table
            // 
            GND_Crs_Table.ColumnCount = 3;
            GND_Crs_Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            GND_Crs_Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            GND_Crs_Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            GND_Crs_Table.Controls.Add(GND_CRS_Alt_Value, 2, 1);
            GND_Crs_Table.Controls.Add(GND_CRS_Lon_Value, 1, 1);
            GND_Crs_Table.Controls.Add(GND_CRS_Lat_Value, 0, 1);
            GND_Crs_Table.Controls.Add(GND_CRS_Alt_Name, 2, 0);
            GND_Crs_Table.Controls.Add(GND_CRS_Lat_Name, 0, 0);
            GND_Crs_Table.Controls.Add(GND_CRS_Lon_Name, 1, 0);
            GND_Crs_Table.Dock = System.Windows.Forms.DockStyle.Top;
            GND_Crs_Table.Location = new System.Drawing.Point(0, 111);
            GND_Crs_Table.Name = "GND_Crs_Table";
            GND_Crs_Table.RowCount = 2;
            GND_Crs_Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            GND_Crs_Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            GND_Crs_Table.Size = new System.Drawing.Size(238, 54);
            GND_Crs_Table.TabIndex = 18;
            // 
            // GND_CRS_Alt_Value
            // 
            GND_CRS_Alt_Value.AutoSize = true;
            GND_CRS_Alt_Value.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Alt_Value.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Alt_Value.Location = new System.Drawing.Point(161, 27);
            GND_CRS_Alt_Value.Name = "GND_CRS_Alt_Value";
            GND_CRS_Alt_Value.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Alt_Value.Size = new System.Drawing.Size(74, 27);
            GND_CRS_Alt_Value.TabIndex = 5;
            GND_CRS_Alt_Value.Text = "0.00000";
            GND_CRS_Alt_Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GND_CRS_Lon_Value
            // 
            GND_CRS_Lon_Value.AutoSize = true;
            GND_CRS_Lon_Value.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Lon_Value.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Lon_Value.Location = new System.Drawing.Point(82, 27);
            GND_CRS_Lon_Value.Name = "GND_CRS_Lon_Value";
            GND_CRS_Lon_Value.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Lon_Value.Size = new System.Drawing.Size(73, 27);
            GND_CRS_Lon_Value.TabIndex = 4;
            GND_CRS_Lon_Value.Text = "0.00000";
            GND_CRS_Lon_Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GND_CRS_Lat_Value
            // 
            GND_CRS_Lat_Value.AutoSize = true;
            GND_CRS_Lat_Value.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Lat_Value.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Lat_Value.Location = new System.Drawing.Point(3, 27);
            GND_CRS_Lat_Value.Name = "GND_CRS_Lat_Value";
            GND_CRS_Lat_Value.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Lat_Value.Size = new System.Drawing.Size(73, 27);
            GND_CRS_Lat_Value.TabIndex = 3;
            GND_CRS_Lat_Value.Text = "0.00000";
            GND_CRS_Lat_Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GND_CRS_Alt_Name
            // 
            GND_CRS_Alt_Name.AutoSize = true;
            GND_CRS_Alt_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Alt_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            GND_CRS_Alt_Name.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Alt_Name.Location = new System.Drawing.Point(161, 0);
            GND_CRS_Alt_Name.Name = "GND_CRS_Alt_Name";
            GND_CRS_Alt_Name.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Alt_Name.Size = new System.Drawing.Size(74, 27);
            GND_CRS_Alt_Name.TabIndex = 2;
            GND_CRS_Alt_Name.Text = "Altitude:";
            GND_CRS_Alt_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GND_CRS_Lat_Name
            // 
            GND_CRS_Lat_Name.AutoSize = true;
            GND_CRS_Lat_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Lat_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            GND_CRS_Lat_Name.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Lat_Name.Location = new System.Drawing.Point(82, 0);
            GND_CRS_Lat_Name.Name = "GND_CRS_Lat_Name";
            GND_CRS_Lat_Name.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Lat_Name.Size = new System.Drawing.Size(73, 27);
            GND_CRS_Lat_Name.TabIndex = 1;
            GND_CRS_Lat_Name.Text = "Latitude:";
            GND_CRS_Lat_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GND_CRS_Lon_Name
            // 
            GND_CRS_Lon_Name.AutoSize = true;
            GND_CRS_Lon_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            GND_CRS_Lon_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            GND_CRS_Lon_Name.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            GND_CRS_Lon_Name.Location = new System.Drawing.Point(3, 0);
            GND_CRS_Lon_Name.Name = "GND_CRS_Lon_Name";
            GND_CRS_Lon_Name.Padding = new System.Windows.Forms.Padding(5);
            GND_CRS_Lon_Name.Size = new System.Drawing.Size(73, 27);
            GND_CRS_Lon_Name.TabIndex = 0;
            GND_CRS_Lon_Name.Text = "Longitude:";
            GND_CRS_Lon_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OSJ_Panel
            // 
            OSJ_Panel.Controls.Add(onScreenJoystickControl);
            OSJ_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            OSJ_Panel.Location = new System.Drawing.Point(0, 165);
            OSJ_Panel.Name = "OSJ_Panel";
            OSJ_Panel.Size = new System.Drawing.Size(238, 235);
            OSJ_Panel.TabIndex = 16;
            // 
            // onScreenJoystickControl
            // 
            onScreenJoystickControl.BackColor = System.Drawing.Color.DimGray;
            onScreenJoystickControl.CamFOV = 35F;
            onScreenJoystickControl.camInfoEnabled = true;
            onScreenJoystickControl.CamPitch = 45F;
            onScreenJoystickControl.CamRoll = 0F;
            onScreenJoystickControl.Dock = System.Windows.Forms.DockStyle.Fill;
            onScreenJoystickControl.Enabled = false;
            onScreenJoystickControl.ForeColor = System.Drawing.SystemColors.ControlText;
            onScreenJoystickControl.Location = new System.Drawing.Point(0, 0);
            onScreenJoystickControl.Name = "onScreenJoystickControl";
            onScreenJoystickControl.RayCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            onScreenJoystickControl.RayColor = System.Drawing.Color.Lime;
            onScreenJoystickControl.RayWidth = 5F;
            onScreenJoystickControl.Size = new System.Drawing.Size(235, 235);
            onScreenJoystickControl.TabIndex = 14;
            // 
            // PayLoadControlPanel
            // 
            PayLoadControlPanel.Controls.Add(tableLayoutPanel1);
            PayLoadControlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            PayLoadControlPanel.Location = new System.Drawing.Point(0, 400);
            PayLoadControlPanel.Name = "PayLoadControlPanel";
            PayLoadControlPanel.Size = new System.Drawing.Size(238, 35);
            PayLoadControlPanel.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(BTN_PayloadOn, 0, 0);
            tableLayoutPanel1.Controls.Add(BTN_PayloadOff, 1, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new System.Drawing.Size(238, 35);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // BTN_PayloadOn
            // 
            BTN_PayloadOn.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_PayloadOn.Location = new System.Drawing.Point(3, 3);
            BTN_PayloadOn.Name = "BTN_PayloadOn";
            BTN_PayloadOn.Padding = new System.Windows.Forms.Padding(5);
            BTN_PayloadOn.Size = new System.Drawing.Size(113, 29);
            BTN_PayloadOn.TabIndex = 0;
            BTN_PayloadOn.Text = "Turn power on";
            BTN_PayloadOn.Click += new System.EventHandler(BTN_PayloadOn_Click);
            // 
            // BTN_PayloadOff
            // 
            BTN_PayloadOff.Dock = System.Windows.Forms.DockStyle.Fill;
            BTN_PayloadOff.Location = new System.Drawing.Point(122, 3);
            BTN_PayloadOff.Name = "BTN_PayloadOff";
            BTN_PayloadOff.Padding = new System.Windows.Forms.Padding(5);
            BTN_PayloadOff.Size = new System.Drawing.Size(113, 29);
            BTN_PayloadOff.TabIndex = 1;
            BTN_PayloadOff.Text = "Turn power off";
            BTN_PayloadOff.Click += new System.EventHandler(BTN_PayloadOff_Click);
            // 
            // DockJoystick
            // 
            Controls.Add(PayLoadControlPanel);
            Controls.Add(OSJ_Panel);
            Controls.Add(GND_Crs_Table);
            Controls.Add(CameraActions);
            DefaultDockArea = DarkUI.Docking.DarkDockArea.Right;
            DockText = "Camera Control";
            Name = "DockJoystick";
            SerializationKey = "DockJoystick";
            Size = new System.Drawing.Size(238, 457);
            Resize += new System.EventHandler(DockJoystick_Resize);
            CameraActions.ResumeLayout(false);
            GND_Crs_Table.ResumeLayout(false);
            GND_Crs_Table.PerformLayout();
            OSJ_Panel.ResumeLayout(false);
            PayLoadControlPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private DarkUI.Controls.DarkButton BTN_CamModePilot;
        internal OnScreenJoystick onScreenJoystickControl;
        private System.Windows.Forms.TableLayoutPanel CameraActions;
        private DarkUI.Controls.DarkButton BTN_CamModeStow;
        private DarkUI.Controls.DarkButton BTN_CamModeObserve;
        private DarkUI.Controls.DarkButton BTN_CamModeRec;
        private DarkUI.Controls.DarkButton BTN_CamModeDayIR;
        private DarkUI.Controls.DarkButton BTN_CamModeCalIR;
        private System.Windows.Forms.Panel OSJ_Panel;
        private System.Windows.Forms.Panel PayLoadControlPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DarkUI.Controls.DarkButton BTN_PayloadOn;
        private DarkUI.Controls.DarkButton BTN_PayloadOff;
        private DarkUI.Controls.DarkButton BTN_Derotation;
        private DarkUI.Controls.DarkButton BTN_Snapshot;
        private DarkUI.Controls.DarkButton BTN_AutoTracking;
        private System.Windows.Forms.Timer nvFeedBack;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel GND_Crs_Table;
        private DarkUI.Controls.DarkLabel GND_CRS_Alt_Value;
        private DarkUI.Controls.DarkLabel GND_CRS_Lon_Value;
        private DarkUI.Controls.DarkLabel GND_CRS_Lat_Value;
        private DarkUI.Controls.DarkLabel GND_CRS_Alt_Name;
        private DarkUI.Controls.DarkLabel GND_CRS_Lat_Name;
        private DarkUI.Controls.DarkLabel GND_CRS_Lon_Name;
    }
}
