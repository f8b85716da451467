namespace torsaFen.Forms.CustomControls
{
    [System.CodeDom.Compiler.GeneratedCode("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    internal class MissionElementEx : global::System.Windows.Forms.UserControl
    {
        protected virtual void onLayoutSwitched(global::System.EventArgs e)
        {
            global::System.EventHandler handler = this.LayoutSwitched;
            if (handler != null) { handler(this, e); }
        }

        public event global::System.EventHandler LayoutSwitched;
        
        private const int DefaultWidth = 230;
        private const int DefaultHeight = 27;
        
        public ushort WaypointID
        {
            get;
            set;
        }

        public ushort CommandID
        {
            get;
            set;
        }

        public bool isGeoFence
        {
            get;
            set;
        }

        public string ID
        {
            get;
            set;
        }

        public string Command
        {
            get;
            set;
        }

        private global::System.Windows.Forms.Panel HeadContainer;
        public global::System.Windows.Forms.Label LBL_Command;
        private global::System.Windows.Forms.Label LBL_WaypointID;
        public global::System.Windows.Forms.Button BTN_MoveUp;
        public global::System.Windows.Forms.Button BTN_MoveDown;
        public global::System.Windows.Forms.Button BTN_Menu;
        private global::System.Windows.Forms.Panel ContentPanel;
        private global::DarkUI.Controls.DarkContextMenu ChangeCommandMenu;
        private global::System.Windows.Forms.Label WaypointInfoLabel;
        private global::System.Windows.Forms.Panel AltitudeBlock;
        private global::System.Windows.Forms.Label AltitudeLabel;
        public CustomTextBox AltitudeInputBox;
        private global::DarkUI.Controls.DarkContextMenu AltitudeModeChange;
        private global::System.Windows.Forms.ToolStripMenuItem altitudeRelativeToHomeToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem altitudeAboveMeanSeaLevelToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem altitudeAboveTerrainToolStripMenuItem;
        public global::System.Windows.Forms.Panel DynamicControls;
        private global::DarkUI.Controls.DarkContextMenu ActionMenu;
        private global::System.Windows.Forms.ToolStripMenuItem deleteWaypointToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem insertWaypointBeforeToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem insertWaypointAfterToolStripMenuItem;
        private global::System.Windows.Forms.Panel LatLonPanel;
        private global::System.Windows.Forms.TextBox LonInput;
        private global::System.Windows.Forms.TextBox LatInput;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.Label label1;

      public bool isActive;
      private bool latLonHooked;

        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;

        public MissionElementEx()
        {
            InitializeComponent();
            this.Dock = System.Windows.Forms.DockStyle.Top;
            this.Width = DefaultWidth;
            this.Height = DefaultHeight;
            BTN_Menu.Visible = true;
            BTN_MoveDown.Visible = false;
            BTN_MoveUp.Visible = false;
            isGeoFence = false;
            this.BackColor = DarkUI.Config.Colors.GreyBackground;
            ContentPanel.BackColor = DarkUI.Config.Colors.GreyBackground;
            foreach (System.Collections.Generic.KeyValuePair<string, string> commandName in MainView.Mission.cmdParamNames)
            {
                ChangeCommandMenu.Items.Add(commandName.Value);
            }
            for (int index = 0; index < ChangeCommandMenu.Items.Count; index++)
            {
                ChangeCommandMenu.Items[index].Click += (sender, e) =>
                {
                    System.Windows.Forms.ToolStripItem item = (System.Windows.Forms.ToolStripItem)sender;
                    string commandKey = System.Linq.Enumerable.FirstOrDefault(MainView.Mission.cmdParamNames, x => x.Value == item.Text).Key;
                    ushort newCommand = (ushort)System.Enum.Parse(typeof(MAVLink.MAV_CMD), commandKey);
                    if (WaypointID == 0 && !Common.isNavigationCommand(newCommand))
                    {
                        DarkUI.Forms.DarkMessageBox.ShowWarning("Unable to change first waypoint command to action command. \nFirst waypoint must be a navigation command.", "Warning", DarkUI.Forms.DarkDialogButton.Close);
                        return;
                    }
                    CommandID = newCommand;
                    Command = item.Text;
                    try
                    {
                        ushort currentCommand = MainView.Mission.GetWaypoint(WaypointID).Waypoint.id;
                        if (currentCommand == (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL || currentCommand == (ushort)MAVLink.MAV_CMD.DELAY || currentCommand == (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION)
                        {
                            if (WaypointID > 0)
                            {
                                double lat = 0d;
                                double lng = 0d;
                                double alt = 35d;
                                int previous = WaypointID - 1;
                                while (previous >= 0 && (lat == 0d || lat == 1d) && (lng == 0d || lng == 1d))
                                {
                                    if (previous >= 0)
                                    {
                                        lat = MainView.Mission.GetWaypoint(previous).Waypoint.lat;
                                        lng = MainView.Mission.GetWaypoint(previous).Waypoint.lng;
                                        alt = MainView.Mission.GetWaypoint(previous).Waypoint.alt;
                                        previous--;
                                    }
                                }
                                MainView.Mission.ModifyPosition(WaypointID, new Utilities.PointLatLngAlt(lat, lng, alt).gps_offset(10d, 0d), true);
                            }
                            else
                            {
                                MainView.Mission.ModifyPosition(WaypointID, MainView.Mission.HomePosition.toLatLonAlt().gps_offset(10d, 0d), true);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MainView.log.Error("MissionElementEx: LocationFix code crashed", ex);
                    }
                    MainView.Mission.ModifyCommand(WaypointID, CommandID);
                    MainView._dockWaypoints.updateIndexesOnly();
                    switch (CommandID)
                    {
                        case (ushort)MAVLink.MAV_CMD.TAKEOFF:
                        case (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt <= 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 35f);
                            }
                            MainView.Mission.ModifyParams(WaypointID, 0f, 3f, 0f, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.LAND:
                        case (ushort)MAVLink.MAV_CMD.VTOL_LAND:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt > 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 0f);
                            }
                            MainView.Mission.ModifyParams(WaypointID, 0f, 0f, 0f, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_LAND_START:
                            MainView.Mission.ModifyParams(WaypointID, float.NaN, float.NaN, float.NaN, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.p1 != 3f && MainView.Mission.GetWaypoint(WaypointID).Waypoint.p1 != 4f)
                            {
                                MainView.Mission.ModifyParams(WaypointID, 3f, 0f, 0f, 0f);
                            }
                            break;
                        case (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt <= 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 100f);
                            }
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.p2 <= 30f)
                            {
                                MainView.Mission.ModifyParams(WaypointID, 0f, 100f, float.NaN, 1f);
                            }
                            break;
                        case (ushort)MAVLink.MAV_CMD.LOITER_UNLIM:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt <= 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 100f);
                            }
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.p3 == 0f)
                            {
                                MainView.Mission.ModifyParams(WaypointID, 0f, float.NaN, 100f, float.NaN);
                            }
                            MainView.Mission.ModifyParam4(WaypointID, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.LOITER_TIME:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt <= 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 100f);
                            }
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.p3 == 0f)
                            {
                                MainView.Mission.ModifyParams(WaypointID, 0f, float.NaN, 100f, float.NaN);
                            }
                            MainView.Mission.ModifyParam1(WaypointID, 60f);
                            MainView.Mission.ModifyParam4(WaypointID, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.p2 == 0f)
                            {
                                MainView.Mission.ModifyParams(WaypointID, 0f, 18f, 0f, 0f);
                            }
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST:
                            MainView.Mission.ModifyParams(WaypointID, 25f, float.NaN, float.NaN, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL:
                            MainView.Mission.ModifyParams(WaypointID, 0f, 0f, 0f, 0f);
                            MainView.Mission.ModifyPosition(WaypointID, new Utilities.PointLatLngAlt(1d, 0d, 0d), true);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DELAY:
                            MainView.Mission.ModifyParams(WaypointID, 30f, 0f, 0f, 0f);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_JUMP:
                            MainView.Mission.ModifyParams(WaypointID, 1f, 1f, 0f, 0f);
                            break;
                        case (ushort)MAVLink.MAV_CMD.RETURN_TO_LAUNCH:
                            MainView.Mission.ModifyParams(WaypointID, float.NaN, float.NaN, float.NaN, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.WAYPOINT:
                            if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt <= 0f)
                            {
                                MainView.Mission.ModifyAltitude(WaypointID, 100f);
                            }
                            MainView.Mission.ModifyParams(WaypointID, 0f, 0f, 0f, float.NaN);
                            MainView.Mission.ModifyParam4(WaypointID, float.NaN);
                            break;
                        case (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION:
                            break;
                    }
                    SwitchLayout();
                    onLayoutSwitched(System.EventArgs.Empty);
                };
            }
            HookEvents();
            WaypointInfoLabel.Height = 15;
        }

        public void UpdateUI()
        {
            string idText = ID;
            string commandName;
            try
            {
                int index;
                if (int.TryParse(idText, out index))
                {
                    idText = (index + 1).ToString();
                }
            }
            catch (System.Exception ex)
            {
                MainView.log.Error("MissionElementEx: UpdateUI crashed", ex);
            }
            LBL_WaypointID.Text = idText;
            commandName = System.Linq.Enumerable.FirstOrDefault(MainView.Mission.cmdParamNames, x => x.Key == Command).Value;
            LBL_Command.Text = commandName == null ? Command : commandName;
            if (isGeoFence)
            {
                insertWaypointBeforeToolStripMenuItem.Visible = false;
                insertWaypointAfterToolStripMenuItem.Visible = false;
                LBL_Command.Click -= LBL_Command_Click;
                return;
            }
            insertWaypointBeforeToolStripMenuItem.Visible = true;
            insertWaypointAfterToolStripMenuItem.Visible = true;
        }

        public void UpdateLayout()
        {
            if (isActive)
            {
                while (DynamicControls.Controls.Count > 0)
                {
                    DynamicControls.Controls[0].Dispose();
                }
                if (MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.BaseStream.IsOpen)
                {
                    return;
                }
                SwitchLayout();
                BTN_Menu.Visible = true;
                if (!isGeoFence)
                {
                    BTN_MoveDown.Visible = true;
                    BTN_MoveUp.Visible = true;
                }
                this.BackColor = DarkUI.Config.Colors.GreyBackground;
                ContentPanel.BackColor = DarkUI.Config.Colors.GreyBackground;
            }
            else
            {
                while (DynamicControls.Controls.Count > 0)
                {
                    DynamicControls.Controls[0].Dispose();
                }
                this.Height = DefaultHeight;
                BTN_Menu.Visible = true;
                BTN_MoveDown.Visible = false;
                BTN_MoveUp.Visible = false;
                this.BackColor = DarkUI.Config.Colors.GreyBackground;
                ContentPanel.BackColor = DarkUI.Config.Colors.GreyBackground;
            }
            onLayoutSwitched(System.EventArgs.Empty);
        }

        private void LBL_Command_Click(object sender, System.EventArgs e)
        {
            if (isActive)
            {
                if (MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.BaseStream.IsOpen)
                {
                    return;
                }
                System.Windows.Forms.Label label = (System.Windows.Forms.Label)sender;
                System.Drawing.Point location = new System.Drawing.Point(0, label.Height);
                location = label.PointToScreen(location);
                ChangeCommandMenu.Show(location);
            }
        }

        private void HookEvents()
        {
            LBL_Command.Click += LBL_Command_Click;
            AltitudeLabel.Click += (sender, e) =>
            {
                System.Windows.Forms.Label label = (System.Windows.Forms.Label)sender;
                System.Drawing.Point location = new System.Drawing.Point(0, label.Height);
                location = label.PointToScreen(location);
                AltitudeModeChange.Show(location);
            };
            AltitudeInputBox.OnValueChanged += (sender, e) =>
            {
                try
                {
                    float altitude;
                    float.TryParse(AltitudeInputBox.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out altitude);
                    if (MainView.Mission.GetWaypoint(WaypointID).Waypoint.alt != altitude)
                    {
                        MainView.Mission.ModifyAltitude(WaypointID, altitude);
                    }
                }
                catch (System.Exception ex)
                {
                    MainView.log.Error("MissionElementEx: HookEvents crashed", ex);
                }
            };
            BTN_Menu.Click += (sender, e) =>
            {
                if (MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.BaseStream.IsOpen)
                {
                    return;
                }
                ActionMenu.Show(BTN_Menu, new System.Drawing.Point(0, BTN_Menu.Height));
            };
            deleteWaypointToolStripMenuItem.Click += (sender, e) =>
            {
                if (!isGeoFence)
                {
                    MainView.Mission.DeleteWaypoint(WaypointID);
                    this.Parent.Controls.Remove(this);
                    MainView._dockWaypoints.updateMissionItemsList();
                    return;
                }
                try
                {
                    MainView.Mission.DeleteFence(WaypointID);
                    this.Parent.Controls.Remove(this);
                }
                catch (System.Exception ex)
                {
                    DarkUI.Forms.DarkMessageBox.ShowError("Opps. Something went wrong by geofence delete action. Please reload mission.", "Index error.", DarkUI.Forms.DarkDialogButton.Close);
                    MainView.log.Error("MissionElementEx: HookEvents delete wp crashed", ex);
                }
                MainView._dockWaypoints.updateMissionItemsList();
            };
            insertWaypointBeforeToolStripMenuItem.Click += (sender, e) =>
            {
                MainView.Mission.currentWaypoint = WaypointID;
                if (MainView.Mission.currentWaypoint - 1 < 0)
                {
                    return;
                }
                try
                {
                    MainView.Mission.InsertWaypointBefore();
                    MainView._dockWaypoints.updateMissionItemsList();
                }
                catch (System.Exception ex)
                {
                    MainView.log.Error("MissionElementEx: InsertwaypointBeforeAction", ex);
                }
            };
            insertWaypointAfterToolStripMenuItem.Click += (sender, e) =>
            {
                MainView.Mission.currentWaypoint = WaypointID;
                if (MainView.Mission.currentWaypoint + 1 >= MainView.Mission.WPcount)
                {
                    return;
                }
                try
                {
                    MainView.Mission.InsertWaypointAfter();
                    MainView._dockWaypoints.updateMissionItemsList();
                }
                catch (System.Exception ex)
                {
                    MainView.log.Error("MissionElementEx: InsertwaypointAfterAction", ex);
                }
            };
            BTN_MoveUp.Click += (sender, e) =>
            {
                try
                {
                    ushort waypoint = WaypointID;
                    if (waypoint > 0)
                    {
                        MainView.Mission.SwapWaypoints(waypoint, waypoint - 1);
                        MainView._dockWaypoints.updateIndexesOnly();
                        MainView._dockWaypoints.activateMissionElement(WaypointID - 1);
                    }
                }
                catch (System.Exception ex)
                {
                    MainView.log.Error("MissionElementEx: MoveUp", ex);
                }
            };
            BTN_MoveDown.Click += (sender, e) =>
            {
                try
                {
                    ushort waypoint = WaypointID;
                    if (waypoint < MainView.Mission.WPcount - 1)
                    {
                        MainView.Mission.SwapWaypoints(waypoint, waypoint + 1);
                        MainView._dockWaypoints.updateIndexesOnly();
                        MainView._dockWaypoints.activateMissionElement(WaypointID + 1);
                    }
                }
                catch (System.Exception ex)
                {
                    MainView.log.Error("MissionElementEx: MoveDown", ex);
                }
            };
        }

        private void SwitchLayout()
        {
            Utilities.Locationwp wp;
            AltitudeBlock.Visible = false;
            DynamicControls.Height = 0;
            if (!isGeoFence)
            {
                wp = MainView.Mission.GetWaypoint(WaypointID).Waypoint;
            }
            else if (WaypointID >= 0 && WaypointID < MainView.Mission.GeoFences.Count)
            {
                wp = MainView.Mission.GeoFences[WaypointID].Waypoint;
            }
            else
            {
                DarkUI.Forms.DarkMessageBox.ShowError("Oops. Something went wrong. Please reload mission.", "Critical index error.", DarkUI.Forms.DarkDialogButton.Close);
                return;
            }
            LatLonPanel.Visible = true;
            LatLonPanel.Height = 52;
            LatInput.Text = wp.lat.ToString(System.Globalization.CultureInfo.InvariantCulture);
            LonInput.Text = wp.lng.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!latLonHooked) // once: the handlers read WaypointID when they run
            {
            latLonHooked = true;
            LatInput.Click += (sender, e) =>
            {
                LatInput.Focus();
            };
            LonInput.Click += (sender, e) =>
            {
                LonInput.Focus();
            };
            LatInput.KeyPress += (sender, e) =>
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-')
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '.' && LatInput.Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '-' && LatInput.SelectionStart > 0 || LatInput.Text.IndexOf('-') > 0)
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '\r')
                {
                    double latitude;
                    if (!double.TryParse(LatInput.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out latitude)) return;
                    Utilities.PointLatLngAlt position = MainView.Mission.GetWaypoint(WaypointID).Waypoint.toLatLonAlt();
                    MainView.Mission.ModifyPosition(WaypointID, new Utilities.PointLatLngAlt(latitude, position.Lng, position.Alt), true);
                }
            };
            LonInput.KeyPress += (sender, e) =>
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-')
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '.' && LonInput.Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '-' && LonInput.SelectionStart > 0 || LonInput.Text.IndexOf('-') > 0)
                {
                    e.Handled = true;
                }
                if (e.KeyChar == '\r')
                {
                    double longitude;
                    if (!double.TryParse(LonInput.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out longitude)) return;
                    Utilities.PointLatLngAlt position = MainView.Mission.GetWaypoint(WaypointID).Waypoint.toLatLonAlt();
                    MainView.Mission.ModifyPosition(WaypointID, new Utilities.PointLatLngAlt(position.Lat, longitude, position.Alt), true);
                }
            };
            }
            switch (CommandID)
            {
                case (ushort)MAVLink.MAV_CMD.TAKEOFF:
                case (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF:
                    WaypointInfoLabel.Text = CommandID == (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF ? "Takeoff in VTOL mode, transition to forward flight and fly to the specified location." : "Takeoff and fly to the specified location.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Perform flight mode transition.";
                    AltitudeBlock.Visible = false;
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_VtolTransitionMode.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.WAYPOINT:
                    DynamicControls.Controls.Clear();
                    WaypointInfoLabel.Text = "Travel to a position in 3D space.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case (ushort)MAVLink.MAV_CMD.LAND:
                case (ushort)MAVLink.MAV_CMD.VTOL_LAND:
                    WaypointInfoLabel.Text = CommandID == (ushort)MAVLink.MAV_CMD.VTOL_LAND ? "Transition to VTOL and land." : "Land at specified location";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_LandMode.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_LAND_START:
                    WaypointInfoLabel.Text = "Marker to indicate start of landing sequence.";
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    AltitudeBlock.Visible = false;
                    DynamicControls.Controls.Clear();
                    DynamicControls.Height = DefaultHeight;
                    break;
                case (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT:
                    WaypointInfoLabel.Text = "Loiter around specified position until altitude reached.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_LoiterAltitude.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.LOITER_TIME:
                    WaypointInfoLabel.Text = "Loiter around specified position for amount of time.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_LoiterTime.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.LOITER_UNLIM:
                    WaypointInfoLabel.Text = "Loiter around specified position indefinitely.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_LoiterUnlim.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    torsaFen.MissionStorage.SurveyMissionItem surveyItem = MainView.Mission.GetWaypoint(WaypointID) as torsaFen.MissionStorage.SurveyMissionItem;
                    WaypointInfoLabel.Text = "Area scan pattern.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = surveyItem.Altitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_SurveyGrid.GenerateControls(WaypointID, surveyItem));
                    break;
                case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    torsaFen.MissionStorage.CorridorMissionItem corridorItem = MainView.Mission.GetWaypoint(WaypointID) as torsaFen.MissionStorage.CorridorMissionItem;
                    WaypointInfoLabel.Text = "Corridor scan pattern.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = corridorItem.Altitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_CorridorGrid.GenerateControls(WaypointID, corridorItem));
                    break;
                case (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION:
                case (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION:
                case (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION:
                case (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Geo-Fence mission component.";
                    AltitudeBlock.Visible = false;
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_GeofenceMode.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.RETURN_TO_LAUNCH:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Send the vehicle back to the home position.";
                    DynamicControls.Controls.Clear();
                    DynamicControls.Height = DefaultHeight;
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Change airspeed (m/s).";
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_DoChangeSpeed.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Set camera trigger distance.";
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_DoSetCameraTrigger.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Onboard camera control.";
                    DynamicControls.Controls.Clear();
                    System.Windows.Forms.Panel actionPanel = new System.Windows.Forms.Panel() { Dock = System.Windows.Forms.DockStyle.Top, Height = DefaultHeight, Padding = new System.Windows.Forms.Padding(3) };
                    actionPanel.Controls.Add(new System.Windows.Forms.Label() { Text = "Action:", AutoSize = true, Location = new System.Drawing.Point(6, 7) });
                    System.Windows.Forms.ComboBox actionBox = new System.Windows.Forms.ComboBox() { Dock = System.Windows.Forms.DockStyle.Right };
                    bool actionShown = false;
                    actionPanel.Controls.Add(actionBox);
                    actionBox.Items.AddRange(new object[] { "Trigger camera", "Recording control", "IR status Day/Night", "Change camera mode" });
                    actionBox.SelectedValueChanged += (sender, e) =>
                    {
                        int selectedAction = (sender as System.Windows.Forms.ComboBox).SelectedIndex;
                        foreach (System.Windows.Forms.Control customControl in DynamicControls.Controls.Find("CustomControls", true))
                        {
                            DynamicControls.Controls.Remove(customControl);
                        }
                        DynamicControls.Height = DefaultHeight;
                        try
                        {
                            if (selectedAction > 0)
                            {
                                System.Windows.Forms.Panel optionsPanel = new System.Windows.Forms.Panel() { Name = "CustomControls", Dock = System.Windows.Forms.DockStyle.Bottom };
                                switch (selectedAction)
                                {
                                    case 1:
                                        DynamicControls.Height = 67;
                                        optionsPanel.Height = 40;
                                        System.Windows.Forms.RadioButton recordOn = new System.Windows.Forms.RadioButton() { Text = "Record on.", Dock = System.Windows.Forms.DockStyle.Right, Checked = wp.p2 == 1f };
                                        System.Windows.Forms.RadioButton recordOff = new System.Windows.Forms.RadioButton() { Text = "Record off.", Dock = System.Windows.Forms.DockStyle.Right, Checked = wp.p2 == 0f };
                                        optionsPanel.Controls.Add(recordOn);
                                        optionsPanel.Controls.Add(recordOff);
                                        recordOn.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, recordOn.Checked ? 1 : 0);
                                        };
                                        recordOff.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, recordOn.Checked ? 1 : 0);
                                        };
                                        break;
                                    case 2:
                                        DynamicControls.Height = 67;
                                        optionsPanel.Height = 40;
                                        System.Windows.Forms.RadioButton dayMode = new System.Windows.Forms.RadioButton() { Text = "Day mode.", Dock = System.Windows.Forms.DockStyle.Right, Checked = wp.p2 == 0f };
                                        System.Windows.Forms.RadioButton irMode = new System.Windows.Forms.RadioButton() { Text = "IR mode.", Dock = System.Windows.Forms.DockStyle.Right, Checked = wp.p2 == 1f };
                                        optionsPanel.Controls.Add(dayMode);
                                        optionsPanel.Controls.Add(irMode);
                                        dayMode.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, dayMode.Checked ? 0 : 1);
                                        };
                                        irMode.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, dayMode.Checked ? 0 : 1);
                                        };
                                        break;
                                    case 3:
                                        DynamicControls.Height = 67;
                                        optionsPanel.Height = 40;
                                        System.Windows.Forms.RadioButton pilotMode = new System.Windows.Forms.RadioButton() { Text = "Pilot", Dock = System.Windows.Forms.DockStyle.Right, Checked = !(wp.p2 == 0f) };
                                        System.Windows.Forms.RadioButton stowMode = new System.Windows.Forms.RadioButton() { Text = "Stow", Dock = System.Windows.Forms.DockStyle.Right, Checked = wp.p2 == 0f };
                                        optionsPanel.Controls.Add(pilotMode);
                                        optionsPanel.Controls.Add(stowMode);
                                        pilotMode.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, pilotMode.Checked ? -35 : 0);
                                        };
                                        stowMode.CheckedChanged += (_sender, _e) =>
                                        {
                                            MainView.Mission.ModifyParam2(WaypointID, pilotMode.Checked ? -35 : 0);
                                        };
                                        break;
                                }
                                DynamicControls.Controls.Add(optionsPanel);
                            }
                            int totalHeight = 0;
                            foreach (System.Windows.Forms.Control control in ContentPanel.Controls)
                            {
                                totalHeight += control.Height + control.Padding.Top + control.Padding.Bottom;
                            }
                            this.Height = totalHeight + HeadContainer.Height + this.Padding.Top + this.Padding.Bottom;
                            if (!AltitudeBlock.Visible)
                            {
                                this.Height -= AltitudeBlock.Height;
                            }
                            onLayoutSwitched(System.EventArgs.Empty);
                        }
                        catch (System.Exception ex)
                        {
                            MainView.log.Error("MissionElementEx: DoDigicamControl block", ex);
                        }
                        if (!actionShown)
                        {
                            return;
                        }
                        switch (selectedAction)
                        {
                            case 0:
                                MainView.Mission.ModifyParams(WaypointID, 0f, 0f, 0f, 0f);
                                MainView.Mission.ModifyPosition(WaypointID, new Utilities.PointLatLngAlt(1d, 0d, 0d), true);
                                break;
                            case 1:
                                MainView.Mission.ModifyParam1(WaypointID, 2f);
                                break;
                            case 2:
                                MainView.Mission.ModifyParam1(WaypointID, 3f);
                                break;
                            case 3:
                                MainView.Mission.ModifyParam1(WaypointID, 26f);
                                break;
                        }
                    };
                    if (wp.p1 == 0f)
                    {
                        actionBox.SelectedIndex = 0;
                    }
                    else if (wp.p1 == 2f)
                    {
                        actionBox.SelectedIndex = 1;
                    }
                    else if (wp.p1 == 3f)
                    {
                        actionBox.SelectedIndex = 2;
                    }
                    else if (wp.p1 == 26f)
                    {
                        actionBox.SelectedIndex = 3;
                    }
                    else
                    {
                        actionBox.SelectedIndex = 0;
                    }
                    actionShown = true;
                    DynamicControls.Controls.Add(actionPanel);
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION:
                    WaypointInfoLabel.Text = "Point camera at location.";
                    AltitudeBlock.Visible = true;
                    AltitudeInputBox.Value = wp.alt.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case (ushort)MAVLink.MAV_CMD.DELAY:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Delay until the specified time is reached.";
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_DelayTime.GenerateControls(WaypointID, wp));
                    break;
                case (ushort)MAVLink.MAV_CMD.DO_JUMP:
                    LatLonPanel.Visible = false;
                    LatLonPanel.Height = 0;
                    WaypointInfoLabel.Text = "Jump to specified waypoint number.";
                    DynamicControls.Controls.Clear();
                    DynamicControls.Controls.AddRange(torsaFen.Forms.CustomControls.MissionElementUi.UI_DoJump.GenerateControls(WaypointID, wp));
                    break;
                default:
                    WaypointInfoLabel.Text = "Undefined command.";
                    DynamicControls.Controls.Clear();
                    break;
            }
            int dynamicHeight = 0;
            foreach (System.Windows.Forms.Control dynamicControl in DynamicControls.Controls)
            {
                dynamicHeight += dynamicControl.Height;
            }
            DynamicControls.Height = dynamicHeight;
            int contentHeight = 0;
            foreach (System.Windows.Forms.Control contentControl in ContentPanel.Controls)
            {
                contentHeight += contentControl.Height + contentControl.Padding.Top + contentControl.Padding.Bottom;
            }
            this.Height = contentHeight + HeadContainer.Height + this.Padding.Top + this.Padding.Bottom;
            if (!AltitudeBlock.Visible)
            {
                this.Height -= AltitudeBlock.Height;
            }
        }
	    
	    private void InitializeComponent() {
            this.HeadContainer = new System.Windows.Forms.Panel();
            this.LBL_Command = new System.Windows.Forms.Label();
            this.LBL_WaypointID = new System.Windows.Forms.Label();
            this.BTN_MoveUp = new System.Windows.Forms.Button();
            this.BTN_MoveDown = new System.Windows.Forms.Button();
            this.BTN_Menu = new System.Windows.Forms.Button();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.LatLonPanel = new System.Windows.Forms.Panel();
            this.LonInput = new System.Windows.Forms.TextBox();
            this.LatInput = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.DynamicControls = new System.Windows.Forms.Panel();
            this.AltitudeBlock = new System.Windows.Forms.Panel();
            this.AltitudeLabel = new System.Windows.Forms.Label();
            this.WaypointInfoLabel = new System.Windows.Forms.Label();
            this.ChangeCommandMenu = new DarkUI.Controls.DarkContextMenu();
            this.AltitudeModeChange = new DarkUI.Controls.DarkContextMenu();
            this.altitudeRelativeToHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altitudeAboveMeanSeaLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altitudeAboveTerrainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ActionMenu = new DarkUI.Controls.DarkContextMenu();
            this.deleteWaypointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertWaypointBeforeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertWaypointAfterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AltitudeInputBox = new torsaFen.Forms.CustomControls.CustomTextBox();
            this.HeadContainer.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.LatLonPanel.SuspendLayout();
            this.AltitudeBlock.SuspendLayout();
            this.AltitudeModeChange.SuspendLayout();
            this.ActionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeadContainer
            // 
            this.HeadContainer.Controls.Add(this.LBL_Command);
            this.HeadContainer.Controls.Add(this.LBL_WaypointID);
            this.HeadContainer.Controls.Add(this.BTN_MoveUp);
            this.HeadContainer.Controls.Add(this.BTN_MoveDown);
            this.HeadContainer.Controls.Add(this.BTN_Menu);
            this.HeadContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeadContainer.Location = new System.Drawing.Point(0, 0);
            this.HeadContainer.Name = "HeadContainer";
            this.HeadContainer.Size = new System.Drawing.Size(DefaultWidth, 28);
            this.HeadContainer.TabIndex = 5;
            // 
            // LBL_Command
            // 
            this.LBL_Command.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_Command.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Command.Location = new System.Drawing.Point(35, 0);
            this.LBL_Command.Name = "LBL_Command";
            this.LBL_Command.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.LBL_Command.Size = new System.Drawing.Size(129, 28);
            this.LBL_Command.TabIndex = 9;
            this.LBL_Command.Text = "VTOL_TAKEOFF";
            // 
            // LBL_WaypointID
            // 
            this.LBL_WaypointID.Dock = System.Windows.Forms.DockStyle.Left;
            this.LBL_WaypointID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_WaypointID.Location = new System.Drawing.Point(0, 0);
            this.LBL_WaypointID.Name = "LBL_WaypointID";
            this.LBL_WaypointID.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.LBL_WaypointID.Size = new System.Drawing.Size(35, 28);
            this.LBL_WaypointID.TabIndex = 8;
            this.LBL_WaypointID.Text = "999";
            // 
            // BTN_MoveUp
            // 
            this.BTN_MoveUp.BackgroundImage =  MainView.isDayMode ? Properties.Resources.moveUp_b : Properties.Resources.moveUp;
            this.BTN_MoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_MoveUp.Dock = System.Windows.Forms.DockStyle.Right;
            this.BTN_MoveUp.FlatAppearance.BorderSize = 0;
            this.BTN_MoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_MoveUp.Location = new System.Drawing.Point(164, 0);
            this.BTN_MoveUp.Name = "BTN_MoveUp";
            this.BTN_MoveUp.Size = new System.Drawing.Size(22, 28);
            this.BTN_MoveUp.TabIndex = 7;
            this.BTN_MoveUp.UseVisualStyleBackColor = true;
            // 
            // BTN_MoveDown
            // 
            this.BTN_MoveDown.BackgroundImage = MainView.isDayMode ? Properties.Resources.moveDown_b : Properties.Resources.moveDown;
            this.BTN_MoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_MoveDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.BTN_MoveDown.FlatAppearance.BorderSize = 0;
            this.BTN_MoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_MoveDown.Location = new System.Drawing.Point(186, 0);
            this.BTN_MoveDown.Name = "BTN_MoveDown";
            this.BTN_MoveDown.Size = new System.Drawing.Size(22, 28);
            this.BTN_MoveDown.TabIndex = 6;
            this.BTN_MoveDown.UseVisualStyleBackColor = true;
            // 
            // BTN_Menu
            // 
            this.BTN_Menu.BackgroundImage = MainView.isDayMode ? Properties.Resources.more_b : Properties.Resources.more;
            this.BTN_Menu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BTN_Menu.Dock = System.Windows.Forms.DockStyle.Right;
            this.BTN_Menu.FlatAppearance.BorderSize = 0;
            this.BTN_Menu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Menu.Location = new System.Drawing.Point(208, 0);
            this.BTN_Menu.Name = "BTN_Menu";
            this.BTN_Menu.Size = new System.Drawing.Size(22, 28);
            this.BTN_Menu.TabIndex = 5;
            this.BTN_Menu.UseVisualStyleBackColor = true;
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.LatLonPanel);
            this.ContentPanel.Controls.Add(this.DynamicControls);
            this.ContentPanel.Controls.Add(this.AltitudeBlock);
            this.ContentPanel.Controls.Add(this.WaypointInfoLabel);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 28);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Padding = new System.Windows.Forms.Padding(3);
            this.ContentPanel.Size = new System.Drawing.Size(DefaultWidth, 135);
            this.ContentPanel.TabIndex = 6;
            // 
            // LatLonPanel
            // 
            this.LatLonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LatLonPanel.Controls.Add(this.LonInput);
            this.LatLonPanel.Controls.Add(this.LatInput);
            this.LatLonPanel.Controls.Add(this.label2);
            this.LatLonPanel.Controls.Add(this.label1);
            this.LatLonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.LatLonPanel.Location = new System.Drawing.Point(3, 84);
            this.LatLonPanel.Name = "LatLonPanel";
            this.LatLonPanel.Size = new System.Drawing.Size(224, 52);
            this.LatLonPanel.TabIndex = 3;
            // 
            // LonInput
            // 
            this.LonInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LonInput.Location = new System.Drawing.Point(105, 29);
            this.LonInput.Name = "LonInput";
            this.LonInput.Size = new System.Drawing.Size(110, 20);
            this.LonInput.TabIndex = 5;
            // 
            // LatInput
            // 
            this.LatInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LatInput.Location = new System.Drawing.Point(105, 5);
            this.LatInput.Name = "LatInput";
            this.LatInput.Size = new System.Drawing.Size(110, 20);
            this.LatInput.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Longitude:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Latitude:";
            // 
            // DynamicControls
            // 
            this.DynamicControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.DynamicControls.Location = new System.Drawing.Point(3, 57);
            this.DynamicControls.Name = "DynamicControls";
            this.DynamicControls.Size = new System.Drawing.Size(224, DefaultHeight);
            this.DynamicControls.TabIndex = 2;
            // 
            // AltitudeBlock
            // 
            this.AltitudeBlock.Controls.Add(this.AltitudeLabel);
            this.AltitudeBlock.Controls.Add(this.AltitudeInputBox);
            this.AltitudeBlock.Dock = System.Windows.Forms.DockStyle.Top;
            this.AltitudeBlock.Location = new System.Drawing.Point(3, 30);
            this.AltitudeBlock.Name = "AltitudeBlock";
            this.AltitudeBlock.Padding = new System.Windows.Forms.Padding(3);
            this.AltitudeBlock.Size = new System.Drawing.Size(224, DefaultHeight);
            this.AltitudeBlock.TabIndex = 1;
            // 
            // AltitudeLabel
            // 
            this.AltitudeLabel.AutoSize = true;
            this.AltitudeLabel.Location = new System.Drawing.Point(6, 7);
            this.AltitudeLabel.Name = "AltitudeLabel";
            this.AltitudeLabel.Size = new System.Drawing.Size(62, 13);
            this.AltitudeLabel.TabIndex = 1;
            this.AltitudeLabel.Text = "Altitude (m):";
            // 
            // WaypointInfoLabel
            // 
            this.WaypointInfoLabel.AutoEllipsis = true;
            this.WaypointInfoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WaypointInfoLabel.Location = new System.Drawing.Point(3, 3);
            this.WaypointInfoLabel.Name = "WaypointInfoLabel";
            this.WaypointInfoLabel.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.WaypointInfoLabel.Size = new System.Drawing.Size(224, DefaultHeight);
            this.WaypointInfoLabel.TabIndex = 0;
            this.WaypointInfoLabel.Text = "Unknown Command";
            // 
            // ChangeCommandMenu
            // 
            this.ChangeCommandMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.ChangeCommandMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.ChangeCommandMenu.Name = "ChangeCommandMenu";
            this.ChangeCommandMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // AltitudeModeChange
            // 
            this.AltitudeModeChange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.AltitudeModeChange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.AltitudeModeChange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.altitudeRelativeToHomeToolStripMenuItem,
            this.altitudeAboveMeanSeaLevelToolStripMenuItem,
            this.altitudeAboveTerrainToolStripMenuItem});
            this.AltitudeModeChange.Name = "AltitudeModeChange";
            this.AltitudeModeChange.Size = new System.Drawing.Size(238, 70);
            // 
            // altitudeRelativeToHomeToolStripMenuItem
            // 
            this.altitudeRelativeToHomeToolStripMenuItem.Checked = true;
            this.altitudeRelativeToHomeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.altitudeRelativeToHomeToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.altitudeRelativeToHomeToolStripMenuItem.Name = "altitudeRelativeToHomeToolStripMenuItem";
            this.altitudeRelativeToHomeToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.altitudeRelativeToHomeToolStripMenuItem.Text = "Altitude relative to home";
            // 
            // altitudeAboveMeanSeaLevelToolStripMenuItem
            // 
            this.altitudeAboveMeanSeaLevelToolStripMenuItem.Enabled = false;
            this.altitudeAboveMeanSeaLevelToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.altitudeAboveMeanSeaLevelToolStripMenuItem.Name = "altitudeAboveMeanSeaLevelToolStripMenuItem";
            this.altitudeAboveMeanSeaLevelToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.altitudeAboveMeanSeaLevelToolStripMenuItem.Text = "Altitude Above Mean Sea level";
            // 
            // altitudeAboveTerrainToolStripMenuItem
            // 
            this.altitudeAboveTerrainToolStripMenuItem.Enabled = false;
            this.altitudeAboveTerrainToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.altitudeAboveTerrainToolStripMenuItem.Name = "altitudeAboveTerrainToolStripMenuItem";
            this.altitudeAboveTerrainToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.altitudeAboveTerrainToolStripMenuItem.Text = "Altitude above terrain";
            // 
            // ActionMenu
            // 
            this.ActionMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.ActionMenu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.ActionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteWaypointToolStripMenuItem,
            this.insertWaypointBeforeToolStripMenuItem,
            this.insertWaypointAfterToolStripMenuItem});
            this.ActionMenu.Name = "ActionMenu";
            this.ActionMenu.Size = new System.Drawing.Size(195, 70);
            // 
            // deleteWaypointToolStripMenuItem
            // 
            this.deleteWaypointToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.deleteWaypointToolStripMenuItem.Name = "deleteWaypointToolStripMenuItem";
            this.deleteWaypointToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.deleteWaypointToolStripMenuItem.Text = "Delete waypoint";
            // 
            // insertWaypointBeforeToolStripMenuItem
            // 
            this.insertWaypointBeforeToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.insertWaypointBeforeToolStripMenuItem.Name = "insertWaypointBeforeToolStripMenuItem";
            this.insertWaypointBeforeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.insertWaypointBeforeToolStripMenuItem.Text = "Insert waypoint before";
            // 
            // insertWaypointAfterToolStripMenuItem
            // 
            this.insertWaypointAfterToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.insertWaypointAfterToolStripMenuItem.Name = "insertWaypointAfterToolStripMenuItem";
            this.insertWaypointAfterToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.insertWaypointAfterToolStripMenuItem.Text = "Insert waypoint after";
            // 
            // AltitudeInputBox
            // 
            this.AltitudeInputBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.AltitudeInputBox.Increment = 5F;
            this.AltitudeInputBox.Location = new System.Drawing.Point(111, 3);
            this.AltitudeInputBox.MaxValue = 2.1474836E+09F;
            this.AltitudeInputBox.MinValue = -2.1474836E+09F;
            this.AltitudeInputBox.Name = "AltitudeInputBox";
            this.AltitudeInputBox.OnlyPositive = false;
            this.AltitudeInputBox.Size = new System.Drawing.Size(110, 21);
            this.AltitudeInputBox.TabIndex = 0;
            this.AltitudeInputBox.Value = "0";
            // 
            // MissionElementEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.HeadContainer);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "MissionElementEx";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(DefaultWidth, 166);
            this.HeadContainer.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.LatLonPanel.ResumeLayout(false);
            this.LatLonPanel.PerformLayout();
            this.AltitudeBlock.ResumeLayout(false);
            this.AltitudeBlock.PerformLayout();
            this.AltitudeModeChange.ResumeLayout(false);
            this.ActionMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Resource Name Constants

        /// <summary>
        /// Defines resource name constants for back references from strongly-typed
        /// default values back to resource entries.
        /// </summary>
        public class ResourceNames {
            /// <summary>The resource name for the ActionMenu.TrayLocation resource.</summary>
            public const string ActionMenu_TrayLocation = "ActionMenu.TrayLocation";
            /// <summary>The resource name for the AltitudeModeChange.TrayLocation resource.</summary>
            public const string AltitudeModeChange_TrayLocation = "AltitudeModeChange.TrayLocation";
            /// <summary>The resource name for the ChangeCommandMenu.TrayLocation resource.</summary>
            public const string ChangeCommandMenu_TrayLocation = "ChangeCommandMenu.TrayLocation";
        }
        #endregion
        
        #region Resource Objects
        #region Shared Resource Objects

        /// <summary>
        /// Retrieve the shared object used to synchronize access to the resource
        /// cache and resource managers.
        /// </summary>
        public static object InternalSyncObject {
            get {
                if ((_internalSyncObject == null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }
        
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((_resourceManager == null)) {
                    global::System.Threading.Monitor.Enter(InternalSyncObject);
                    try {
                        if ((_resourceManager == null)) {
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("torsaFen.Forms.CustomControls.MissionElementEx", typeof(MissionElementEx).Assembly));
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        #endregion
        
        #region Strongly-typed Resource Looksup
        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Point.
        /// </summary>
        public static global::System.Drawing.Point ActionMenu_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("ActionMenu.TrayLocation", _resourceCulture)));
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Point.
        /// </summary>
        public static global::System.Drawing.Point AltitudeModeChange_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("AltitudeModeChange.TrayLocation", _resourceCulture)));
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Point.
        /// </summary>
        public static global::System.Drawing.Point ChangeCommandMenu_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("ChangeCommandMenu.TrayLocation", _resourceCulture)));
            }
        }
        #endregion
        #endregion
    }
}
