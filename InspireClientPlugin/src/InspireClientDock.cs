/*
 * Connects the ground-station main view to the hub in both directions, as a dockable tool window.
 * A background worker copies vehicle telemetry into the shared InspireHubState singleton once a
 * second, and arming and mission-upload events add the start time, launch point and planned path.
 * A websocket client delivers commands back, which become log lines, markers on a dedicated map
 * overlay and, for FLY_TO_POI, an accept/decline task the operator must confirm before the vehicle
 * moves. Much of this runs off the UI thread, so control and overlay updates are marshalled
 * through Invoke.
 */
using System;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using DarkUI.Docking;
using DarkUI.Config;
using DarkUI.Controls;
using DarkUI.Forms;
using InspireClientPlugin.InspireAPI;
using InspireClientPlugin.InspireAPI.Config;
using InspireClientPlugin.InspireAPI.Model;
using MAVLink;
using System.Text;
using System.Configuration;
using InspireClientPlugin.MapItems;

namespace InspireClientPlugin
{
    public partial class InspireClientDock : DarkToolWindow
    {
        /// <summary>
        /// Runs InspireClientWorkerDoWork in the background; its WorkerRunning flag is what
        /// ToggleUI reads to set the button text and status label.
        /// </summary>
        InspireWorker inspireClientWorker;
        /// <summary>
        /// Delivers hub commands through OnMessage into Update; it is opened and closed by the
        /// start button and closed again when the window closes.
        /// </summary>
        InspireHubWssClient inspireHubWssClient;
        /// <summary>
        /// Replaced wholesale by each refresh; only its keys are shown as menu entries.
        /// </summary>
        Dictionary<string, string> uavList;
        /// <summary>
        /// Backing fields for the marker properties below; PointLatLng.Empty means no marker, and
        /// UpdateMapMarkers skips it.
        /// </summary>
        GMap.NET.PointLatLng cameraMarker;
        GMap.NET.PointLatLng commandMarker;
        GMap.NET.PointLatLng alarmMarker;
        /// <summary>
        /// Read by UpdateMapMarkers, so each must be set before the matching marker property is
        /// assigned.
        /// </summary>
        string commandMarkerTooltip;
        string alarmMarkerTooltip;

        /// <summary>
        /// Copies optional appSettings keys into InspireHubConfig; a key that is absent leaves the
        /// config's current value untouched rather than clearing it.
        /// </summary>
        private void ReadConfiguration()
        {
            if (ConfigurationManager.AppSettings.AllKeys.Contains("UAV_ID"))
                InspireHubConfig.SetUavId(ConfigurationManager.AppSettings["UAV_ID"]);

            if (ConfigurationManager.AppSettings.AllKeys.Contains("BASE_ENDPOINT"))
                InspireHubConfig.SetEndpoint(ConfigurationManager.AppSettings["BASE_ENDPOINT"]);

            if (ConfigurationManager.AppSettings.AllKeys.Contains("BEARER_TOKEN"))
                InspireHubConfig.SetToken(ConfigurationManager.AppSettings["BEARER_TOKEN"]);

            if (ConfigurationManager.AppSettings.AllKeys.Contains("WSS_URI"))
                InspireHubConfig.SetWssUri(ConfigurationManager.AppSettings["WSS_URI"]);

        }

        /// <summary>
        /// Log buffer behind TB_Messages; UpdateMessageState inserts at index 0, so the newest line
        /// appears first.
        /// </summary>
        StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Added to the map control lazily by the first UpdateMapMarkers call, not here.
        /// </summary>
        public GMap.NET.WindowsForms.GMapOverlay InspireOverlay = new GMap.NET.WindowsForms.GMapOverlay("Inspire");

        public InspireClientDock()
        {

            InitializeComponent();

            // Must run before the token textbox is filled below, so a configured BEARER_TOKEN is
            // what the user sees.
            ReadConfiguration();

            inspireClientWorker = new InspireWorker(InspireClientWorkerDoWork);

            uavList = new Dictionary<string, string>();

            // Placed after the worker is created because HookEvents subscribes to the worker's
            // events.
            HookEvents();
            // Connected has already fired for a link opened before this window existed, so without
            // this call OnArmingStateChanged would stay unhooked until the next reconnect.
            if (torsaFen.MainView.MavInterface.BaseStream.IsOpen)
                MainView_Connected(this, EventArgs.Empty);   // opened on a link that is already up

            TB_BearerToken.Text = InspireHubConfig.GetToken();

            // Created but not connected; the start button opens the connection.
            inspireHubWssClient = new InspireHubWssClient();
            inspireHubWssClient.OnMessage += InspireHubWssClient_OnMessage;

        }

        /// <summary>
        /// Clears the context menu, awaits the name list, then adds one item per key. Clicking an
        /// item shows the name in the textbox and resolves it to an id with a second REST call. The
        /// id is stored only when the lookup returns a non-empty string; otherwise the previously
        /// configured UAV id stays in place.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> RefreshListOfUavIds()
        {
            // Cleared before the await, so entries from the last refresh disappear while the
            // request is pending, together with their click handlers.
            CM_UavId.Items.Clear();

            uavList = await InspireHubRestClient.GetUavList();

            foreach (var kv in uavList)
            {
                CM_UavId.Items.Add(kv.Key);
                // The item just added is the last in the collection, so the handler attaches to
                // the entry for this key.
                CM_UavId.Items[CM_UavId.Items.Count - 1].Click += async (sender, e) =>
                {
                    var item = (ToolStripItem)sender;
                    TB_UavId.Text = item.Text;

                    var uavId = await InspireHubRestClient.GetUavIdByName(item.Text);

                    if (!string.IsNullOrEmpty(uavId))
                        InspireHubConfig.SetUavId(uavId);
                };
            }

            // The result is always true; the caller only awaits it.
            return true;
        }

        private void HookEvents()
        {
            inspireClientWorker.WorkerStarted += InspireClientWorker_WorkerStarted;
            inspireClientWorker.WorkerStoped += InspireClientWorker_WorkerStoped;

            BTN_StartInspireClient.Click += BTN_StartInspireWorkers_Click;

            torsaFen.MainView.Connected += MainView_Connected;
            torsaFen.MainView.Disconnected += MainView_Disconnected;


            // Each mission upload replaces the planned path held in the hub state.
            torsaFen.MainView.Mission.MissionUploaded += (object sender, EventArgs e) =>
            {
                UpdateMissionPath();
            };

            // TB_UavId is read-only, so clicking it opens the UAV menu directly under the box, and
            // picking from that menu is the way to change it.
            TB_UavId.Click += (object sender, EventArgs e) =>
            {
                CM_UavId.Show(TB_UavId, new Point(0, TB_UavId.Height));
            };

            TB_RefreshUavIds.Click += async (object sender, EventArgs e) =>
            {
                await RefreshListOfUavIds();
            };

            // Closing the window stops the telemetry loop and drops the websocket if it is open.
            WindowClosed += (object sender, EventArgs e) =>
            {
                inspireClientWorker.StopWorker();
                if (inspireHubWssClient.IsConnected)
                    inspireHubWssClient.CloseConnection();
            };

        }

        /// <summary>
        /// Paired with MainView_Disconnected, which removes the same handler when the link goes
        /// down.
        /// </summary>
        private void MainView_Connected(object sender, EventArgs e)
        {
            torsaFen.MainView.MavInterface.MAV.cs.OnArmingStateChanged += OnArmingStateChanged;
        }

        private void MainView_Disconnected(object sender, EventArgs e)
        {
            torsaFen.MainView.MavInterface.MAV.cs.OnArmingStateChanged -= OnArmingStateChanged;
        }


        /// <summary>
        /// On each arming state change with the link open, records the current time as the start
        /// time and the mission home position as the launch point.
        /// </summary>
        private void OnArmingStateChanged(object sender, EventArgs e)
        {
            if (!torsaFen.MainView.MavInterface.BaseStream.IsOpen)
                return;

            UpdateStartTime();
            UpdateLaunchPoint();
        }



        /// <summary>
        /// The worker and the websocket are each toggled from their own current state, not from one
        /// shared flag.
        /// </summary>
        private void BTN_StartInspireWorkers_Click(object sender, EventArgs e)
        {
            if (inspireClientWorker.WorkerRunning)
                inspireClientWorker.StopWorker();
            else
                inspireClientWorker.StartWorker();

            if (inspireHubWssClient.IsConnected)
                inspireHubWssClient.CloseConnection();
            else
                inspireHubWssClient.OpenConnection(InspireHubConfig.GetWebSocketUri());
        }

        /// <summary>
        /// Worker events can arrive off the UI thread; ToggleUI marshals the change.
        /// </summary>
        private void InspireClientWorker_WorkerStarted(object sender, EventArgs e)
        {
            ToggleUI();
        }

        private void InspireClientWorker_WorkerStoped(object sender, EventArgs e)
        {
            ToggleUI();
        }

        private void InspirePollingWorker_WorkerStarted(object sender, EventArgs e)
        {
            ToggleUI();
        }

        private void InspirePollingWorker_WorkerStoped(object sender, EventArgs e)
        {
            ToggleUI();
        }

        /// <summary>
        /// Reads WorkerRunning instead of taking the event kind, so start and stop handlers can
        /// share it.
        /// </summary>
        private void ToggleUI()
        {
            Invoke(new MethodInvoker(delegate
            {
                if (inspireClientWorker.WorkerRunning)
                {
                    BTN_StartInspireClient.Text = "Stop client";
                    LBL_StatusText.Text = "Active";
                }
                else
                {
                    BTN_StartInspireClient.Text = "Start client";
                    LBL_StatusText.Text = "Inactive";
                }
            }));
        }

        /// <summary>
        /// Loops on the worker thread until cancellation is requested, pushing a state vector while
        /// the link is open. Cancellation is checked once per pass, so a stop request can take up
        /// to about a second to end the loop.
        /// </summary>
        private void InspireClientWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            while (!worker.CancellationPending)
            {
                if (torsaFen.MainView.MavInterface.BaseStream.IsOpen)
                {
                    UpdateStateVector();
                }

                Thread.Sleep(1000);

            }
        }

        /// <summary>
        /// The buffer is modified on the calling thread; only the textbox assignment is marshalled
        /// to the UI thread.
        /// </summary>
        private void UpdateMessageState(string message)
        {
            sb.Insert(0, message + "\r\n");

            this.Invoke(new MethodInvoker(delegate
            {
                TB_Messages.Text = sb.ToString();
            }));

        }

        /// <summary>
        /// Builds one 30-pixel task row with a text label and Accept and Decline buttons. Each
        /// button just invokes its callback; removing the row from the tray is left to the
        /// callbacks.
        /// </summary>
        private Control CreateTask(string taskText, Action accept, Action decline)
        {
            Panel panel = new Panel
            {
                Dock = DockStyle.Top,
                Height = 30,
                Margin = new Padding(0, 3, 0, 3),
                BorderStyle = BorderStyle.FixedSingle
            };

            Label label = new Label
            {
                Dock = DockStyle.Fill,
                Text = taskText,
                TextAlign = ContentAlignment.MiddleLeft
            };

            DarkButton acceptButton = new DarkButton
            {
                Text = "Accept",
                Dock = DockStyle.Right,
                Width = 70,
                BackColor = Color.Green
            };

            DarkButton declineButton = new DarkButton
            {
                Text = "Decline",
                Dock = DockStyle.Right,
                Width = 70,
                BackColor = Color.Red
            };

            acceptButton.Click += (object s, EventArgs e) => { accept.Invoke(); };
            declineButton.Click += (object s, EventArgs e) => { decline.Invoke(); };

            panel.Controls.AddRange(new Control[] { declineButton, acceptButton, label });

            return panel;
        }

        private enum TASK_TYPE
        {
            REPOSITION,
            CHANGE_ALTITUDE
        }

        /// <summary>
        /// Shows at most one pending task: the tray is cleared first, so a new command replaces any
        /// unanswered one. Accept acts only when the coordinate differs from PointLatLngAlt.Zero
        /// and the vehicle is armed, yet removes the row either way. Decline removes the row and
        /// clears the command marker, which accept leaves on the map.
        /// </summary>
        private void InsertTask(string taskText, TASK_TYPE type, Utilities.PointLatLngAlt coordinate)
        {
            Invoke(new MethodInvoker(delegate
            {
                if (TaskTray.Controls.Count > 0)
                    TaskTray.Controls.Clear();

                // Captured by both callbacks; it is assigned below before the row is shown, so it
                // is set by the time either button can be clicked.
                Control singleTask = null;

                Action accept = new Action(() =>
                {
                    switch (type)
                    {
                        case TASK_TYPE.REPOSITION:
                            if (coordinate != Utilities.PointLatLngAlt.Zero &&
                                torsaFen.MainView.MavInterface.MAV.cs.IsVehicleArmed)
                                torsaFen.MainView._dockMap.goToLocationAction(coordinate, false, false);
                            break;
                        case TASK_TYPE.CHANGE_ALTITUDE:
                            // Only the altitude of the coordinate is used here; latitude and
                            // longitude are ignored.
                            if (coordinate != Utilities.PointLatLngAlt.Zero && torsaFen.MainView.MavInterface.MAV.cs.IsVehicleArmed)
                                torsaFen.MainView._dockMap.ChangeAltitude((float)coordinate.Alt, true);

                            break;
                    }

                    if (singleTask != null)
                        TaskTray.Controls.Remove(singleTask);

                });

                Action decline = new Action(() =>
                {
                    if (singleTask != null)
                    {
                        TaskTray.Controls.Remove(singleTask);
                        CommandMarker = GMap.NET.PointLatLng.Empty;
                    }

                });

                singleTask = CreateTask(taskText, accept, decline);

                // The row is 30 pixels high, so the tray becomes 40, leaving room for its 5-pixel
                // padding on each side.
                TaskTray.Height = singleTask.Height + 10;
                TaskTray.Controls.Add(singleTask);
            }));
        }

        private void InspireHubWssClient_OnMessage(object sender, InspireHubWssClient.HubNotificationEventArgs e)
        {
            // Any downstream map or textbox update goes through Invoke.
            Update(e.Command);
        }

        /// <summary>
        /// Dispatches by runtime type: a Command goes to the UAV handler, a CameraCommand to the
        /// camera handler, and null or any other type is ignored.
        /// </summary>
        public void Update(object notificationObject)
        {
            if (notificationObject != null)
            {
                if (notificationObject is Command)
                {
                    Command uavCommand = notificationObject as Command;
                    ExecuteUAVCommand(uavCommand);
                }
                else if (notificationObject is CameraCommand)
                {
                    CameraCommand cameraCommand = notificationObject as CameraCommand;
                    ExecuteCameraCommand(cameraCommand);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the link is open. POI needs a position with at least one coordinate;
        /// it points the camera, logs and moves the camera marker. The trailing DO_DIGICAM_CONTROL
        /// is sent for every camera command, including unrecognised names, with second parameter 1
        /// when the image mode is INFRARED and 0 otherwise.
        /// </summary>
        private void ExecuteCameraCommand(CameraCommand cameraCommand)
        {
            if (torsaFen.MainView.MavInterface.BaseStream.IsOpen)
            {
                switch (cameraCommand.value.cameraCommandName)
                {
                    case "POI":
                        if (cameraCommand.value.cameraPosition != null && cameraCommand.value.cameraPosition.coordinates.Length != 0)
                        {
                            var point = cameraCommand.value.cameraPosition.GetTargetPoint();
                            torsaFen.MainView._dockMap.pointCameraAction(point, true);
                            // Produces a line such as CAM(INFRARED):45.1234 15.9876; the
                            // coordinates use four decimals in the current culture's number
                            // format.
                            UpdateMessageState("CAM(" + cameraCommand.value.cameraImageMode + "):" + point.Lat.ToString("0.0000") + " " + point.Lng.ToString("0.0000"));
                            CameraMarker = new GMap.NET.PointLatLng(point.Lat, point.Lng);
                        }
                        break;
                    case "LOOK_TO_GROUND":
                        torsaFen.MainView.MavInterface.doCommandFast(
                            MAV_CMD.DO_DIGICAM_CONTROL,
                            26, -90, 0, 0, 0, 0, 0, false);

                        torsaFen.MainView.MavInterface.doCommandFast(
                            MAV_CMD.DO_SET_ROI_NONE,
                            0, 0, 0, 0, 0, 0, 0, false);

                        break;
                    default:
                        break;
                }

                float zoomLevel = cameraCommand.value.cameraImageMode.Equals("INFRARED") ? 1f : 0f;

                torsaFen.MainView.MavInterface.doCommandFast(
                    MAV_CMD.DO_DIGICAM_CONTROL,
                    3, zoomLevel, 0, 0, 0, 0, 0, false);
            }
        }

        /// <summary>
        /// Every branch requires a position with at least one coordinate and a target point other
        /// than PointLatLngAlt.Zero, else nothing happens. FLY_TO_POI marks, logs and queues a
        /// REPOSITION task, so the vehicle moves only after Accept. ALARM sets the alarm marker and
        /// logs without a task. Any other name marks and logs under its own name.
        /// </summary>
        private void ExecuteUAVCommand(Command uavCommand)
        {
            switch (uavCommand.value.commandName)
            {
                case "FLY_TO_POI":
                    {
                        if (uavCommand.value.uavPosition != null && uavCommand.value.uavPosition.coordinates.Length != 0)
                        {
                            var point = uavCommand.value.uavPosition.GetTargetPoint();

                            if (point != Utilities.PointLatLngAlt.Zero)
                            {
                                // Set before CommandMarker because that setter triggers the redraw
                                // that reads the tooltip; if the point equals the current marker,
                                // the setter skips the redraw, and the new tooltip appears only at
                                // the next marker change.
                                commandMarkerTooltip = uavCommand.value.commandName;
                                CommandMarker = new GMap.NET.PointLatLng(point.Lat, point.Lng);
                                UpdateMessageState("LOITER:" + point.Lat.ToString("0.0000") + " " + point.Lng.ToString("0.0000"));
                                InsertTask("LOITER: " + DateTime.Now.ToLongTimeString(), TASK_TYPE.REPOSITION, point);
                            }
                        }
                        return;
                    }
                case "ALARM":
                    {
                        if (uavCommand.value.uavPosition != null && uavCommand.value.uavPosition.coordinates.Length != 0)
                        {
                            var point = uavCommand.value.uavPosition.GetTargetPoint();

                            if (point != Utilities.PointLatLngAlt.Zero)
                            {
                                alarmMarkerTooltip = uavCommand.value.commandName;
                                AlarmMarker = new GMap.NET.PointLatLng(point.Lat, point.Lng);
                                UpdateMessageState("ALARM! Start mission!");
                            }
                        }

                        return;
                    }
                default:
                    {
                        if (uavCommand.value.uavPosition != null && uavCommand.value.uavPosition.coordinates.Length != 0)
                        {
                            var point = uavCommand.value.uavPosition.GetTargetPoint();

                            if (point != Utilities.PointLatLngAlt.Zero)
                            {
                                commandMarkerTooltip = uavCommand.value.commandName;
                                CommandMarker = new GMap.NET.PointLatLng(point.Lat, point.Lng);
                                UpdateMessageState(uavCommand.value.commandName + ":" + point.Lat.ToString("0.0000") + " " + point.Lng.ToString("0.0000"));
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC; the cast to ulong drops the fraction, so 1.9
        /// seconds past a boundary counts as 1.
        /// </summary>
        private void UpdateStartTime()
        {

            var epochTimeStamp = (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

            var startTimeAttribute = InspireHubState.Instance.StartTimeAttribute;
            startTimeAttribute.value = epochTimeStamp;
            // Writing the attribute back through the property makes the change reach the state
            // even if the getter hands out a copy.
            InspireHubState.Instance.StartTimeAttribute = startTimeAttribute;


        }
        /// <summary>
        /// Called once per worker pass, so SequenceCounter rises by one per sample. Altitudes and
        /// speeds are rounded to two decimals, so 123.456 becomes 123.46, and latitude and
        /// longitude are narrowed to float. RadiusRemaining is always sent as 0.
        /// </summary>
        private void UpdateStateVector()
        {
            var stateVectorAttribute = InspireHubState.Instance.StateVectorAttribute;
            stateVectorAttribute.SequenceCounter += 1;
            stateVectorAttribute.Latitude = (float)torsaFen.MainView.MavInterface.MAV.cs.VehicleLatitude;
            stateVectorAttribute.Longitude = (float)torsaFen.MainView.MavInterface.MAV.cs.VehicleLongitude;
            stateVectorAttribute.BarometricAltitude = (float)Math.Round(torsaFen.MainView.MavInterface.MAV.cs.VehicleAltitudeAbs, 2);
            stateVectorAttribute.GeometricAltitude = (float)Math.Round(torsaFen.MainView.MavInterface.MAV.cs.VehicleAltitude, 2);
            stateVectorAttribute.GroundSpeed = (float)Math.Round(torsaFen.MainView.MavInterface.MAV.cs.VehicleGroundSpeed, 2);
            stateVectorAttribute.Bearing = torsaFen.MainView.MavInterface.MAV.cs.VehicleYaw;
            stateVectorAttribute.VerticalSpeed = (float)Math.Round(torsaFen.MainView.MavInterface.MAV.cs.VerticalSpeed, 2);
            stateVectorAttribute.BatteryRemaining = torsaFen.MainView.MavInterface.MAV.cs.VehicleBatteryRemaining;
            stateVectorAttribute.RadiusRemaining = 0;

            InspireHubState.Instance.StateVectorAttribute = stateVectorAttribute;


        }

        /// <summary>
        /// Takes the mission's home position, not the vehicle's current location.
        /// </summary>
        private void UpdateLaunchPoint()
        {
            var launchPointAttribute = InspireHubState.Instance.LaunchPointAttribute;
            launchPointAttribute.latitude = (float)torsaFen.MainView.Mission.HomePosition.lat;
            launchPointAttribute.longitude = (float)torsaFen.MainView.Mission.HomePosition.lng;

            InspireHubState.Instance.LaunchPointAttribute = launchPointAttribute;

        }

        /// <summary>
        /// Each waypoint becomes a [lat, lng, alt] float triple, in mission order; the new array
        /// replaces the stored path entirely, and an empty mission yields an empty array.
        /// </summary>
        private void UpdateMissionPath()
        {


            var missionPathAttribute = InspireHubState.Instance.MissionPathAttribute;

            List<float[]> m_points = new List<float[]>();

            foreach (torsaFen.MissionStorage.GenericMissionItem item in torsaFen.MainView.Mission.Waypoints)
            {
                m_points.Add(new float[] { (float)item.Waypoint.lat, (float)item.Waypoint.lng, item.Waypoint.alt });
            }

            missionPathAttribute.plannedPath = m_points.ToArray();
            InspireHubState.Instance.MissionPathAttribute = missionPathAttribute;
        }

        /// <summary>
        /// The marker setters redraw only when the value actually changes, so assigning the same
        /// point twice costs nothing.
        /// </summary>
        GMap.NET.PointLatLng CameraMarker
        {
            get { return cameraMarker; }
            set
            {
                if (cameraMarker != value)
                {
                    cameraMarker = value;
                    UpdateMapMarkers();
                }
            }
        }

        GMap.NET.PointLatLng CommandMarker
        {
            get { return commandMarker; }
            set
            {
                if (commandMarker != value)
                {
                    commandMarker = value;
                    UpdateMapMarkers();
                }
            }
        }

        GMap.NET.PointLatLng AlarmMarker
        {
            get { return alarmMarker; }
            set
            {
                if (alarmMarker != value)
                {
                    alarmMarker = value;
                    UpdateMapMarkers();
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole overlay on the UI thread from the three fields; clearing first keeps
        /// markers from piling up across redraws. Each field that is not Empty adds one marker: L
        /// in blue for commands, A in red for alarms, C in white for the camera target.
        /// </summary>
        private void UpdateMapMarkers()
        {
            Invoke(new MethodInvoker(delegate
            {
                InspireOverlay.Clear();

                // Adds the overlay to the map control only if it is not already present, so later
                // redraws do not add it twice.
                if (!torsaFen.MainView._dockMap.GDMap.MapControl.Overlays.Contains(InspireOverlay))
                    torsaFen.MainView._dockMap.GDMap.MapControl.Overlays.Add(InspireOverlay);

                if (commandMarker != GMap.NET.PointLatLng.Empty)
                    InspireOverlay.Markers.Add(new GMapMarkerInspireInfo(commandMarker, "L", commandMarkerTooltip, Color.Blue));

                if (alarmMarker != GMap.NET.PointLatLng.Empty)
                    InspireOverlay.Markers.Add(new GMapMarkerInspireInfo(alarmMarker, "A", alarmMarkerTooltip, Color.Red));

                if (cameraMarker != GMap.NET.PointLatLng.Empty)
                    InspireOverlay.Markers.Add(new GMapMarkerInspireInfo(cameraMarker, "C", string.Empty, Color.White));
            }));

        }
    }
}
