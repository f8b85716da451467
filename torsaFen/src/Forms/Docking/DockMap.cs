/*
 * Hosts the main mission map as a dockable document. It binds a GMap.NET control through the GDMap
 * helper, turns mouse input into edits of MainView.Mission, and redraws every marker and the
 * flight route whenever the mission raises a change event. A background loop started by RunThread
 * marshals onto the UI thread every 50 ms to refresh warnings, quick-action buttons, the vehicle
 * marker, the loiter target and the camera overlay. Guided commands are checked on the UI thread,
 * often behind confirmation dialogs, then sent from thread-pool work items. The pressed point,
 * dragged marker and selected index live in GDMap and pass between the down, move, up and click
 * handlers, which rely on running in that order.
 */
using DarkUI.Controls;
using DarkUI.Docking;
using DarkUI.Forms;
using torsaFen.Forms.CustomControls;
using torsaFen.Forms.Dialogs;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using torsaFen.MissionStorage;
using torsaFen.Properties;
using torsaFen.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms.Docking
{
	public partial class DockMap : DarkDocument
	{
		/// <summary>
		/// Map helper that holds the overlays, the marker being dragged, the selected mission index
		/// and the mouse-press state that the mouse handlers below hand to one another.
		/// </summary>
		public GMapClass GDMap = new GMapClass();

		// Waether Forecast
		private WeatherForecast WF = new WeatherForecast();

		// Planning Tools
		private gdPlannerTools _selectedTool;
		/// <summary>
		/// Planning tool picked on the tool panel; AddWPToMap switches on it to choose the command
		/// and default parameters for a double-clicked point. WAYPOINT is 0, so the backing field
		/// starts as WAYPOINT before the constructor assigns anything.
		/// </summary>
		private enum gdPlannerTools
		{
			WAYPOINT = 0,
			TAKEOFF,
			LOITER,
			SURVEY,
			LAND,
			CORIDOR,
			POI,
			GEOFENCE,
			GEOFENCE_CIRCLE
		}

		/// <summary>
		/// Setting a different tool greys every control in ToolsPannel and highlights only the
		/// matching button; both fence kinds share the no-fly button. Assigning the current value
		/// does nothing. The constructor's TAKEOFF assignment still repaints because the field
		/// starts at WAYPOINT.
		/// </summary>
		private gdPlannerTools SelectedTool
		{
			get => _selectedTool;
			set
			{
				if (_selectedTool != value)
				{
					_selectedTool = value;
					// All children are reset first so that exactly one button is left highlighted
					// after the switch below.
					foreach (Control c in ToolsPannel.Controls)
					{
						c.BackColor = DarkUI.Config.Colors.GreyBackground;
					}

					Color selected = Color.FromArgb(72, 95, 154);
					switch (_selectedTool)
					{
						case gdPlannerTools.TAKEOFF:
							BTN_wp_Takeoff.BackColor = selected;
							break;
						case gdPlannerTools.WAYPOINT:
							BTN_wp_Waypoint.BackColor = selected;
							break;
						case gdPlannerTools.LOITER:
							BTN_wp_Loiter.BackColor = selected;
							break;
						case gdPlannerTools.SURVEY:
							BTN_wp_Survey.BackColor = selected;
							break;
						case gdPlannerTools.CORIDOR:
							BTN_wp_Coridor.BackColor = selected;
							break;
						case gdPlannerTools.LAND:
							BTN_wp_Land.BackColor = selected;
							break;
						case gdPlannerTools.POI:
							BTN_wp_POI.BackColor = selected;
							break;
						case gdPlannerTools.GEOFENCE:
						case gdPlannerTools.GEOFENCE_CIRCLE:
							BTN_wp_NoFlyTool.BackColor = selected;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the panel height from the visible children: 6 px plus each visible child's
		/// height and a 6 px gap. With all eight 35 px buttons visible that is 6 + 8 × 41 = 334 px;
		/// hiding one gives 293 px.
		/// </summary>
		public void toggleToolsPanel()
		{
			ToolsPannel.Height = 6;
			foreach (Control c in ToolsPannel.Controls)
			{
				if (c.Visible)
				{
					ToolsPannel.Height += c.Height + 6;
				}
			}
		}

		/// <summary>
		/// Raised from onMouseMove on each pan move the user makes by dragging while FollowUAV is
		/// set.
		/// </summary>
		public event EventHandler FollowUAV_StatusChanged;

		protected virtual void onFollowUAV_StatusChanged(EventArgs e)
		{
			FollowUAV_StatusChanged?.Invoke(this, e);
		}

		/// <summary>
		/// FollowUAV makes updatePlaneMarker recentre the map once the vehicle nears an edge;
		/// DisplayDistances is passed to RegeneratePolygon each time the route is rebuilt.
		/// </summary>
		public bool FollowUAV = false;
		public bool DisplayDistances = false;
		/// <summary>
		/// Counts plane-marker updates. The track line is only extended when this passes
		/// MAX_TRACK_POINTS, which also caps how many track points are kept.
		/// </summary>
		int updatesCount = 0;
		private int MAX_TRACK_POINTS = 50;

		/// <summary>
		/// Reading either forecast property first calls UpdateWeather, which refreshes the weather
		/// panel for the map centre. The value returned is whatever WF holds afterwards, including
		/// an older value when the fetch is skipped or fails.
		/// </summary>
		public float getWindForecast
		{
			get
			{
				UpdateWeather();
				return WF.WindSpeed;
			}
		}

		public float getTempForecast
		{
			get
			{
				UpdateWeather();
				return WF.Temperature;
			}
		}

		const int DEFAULT_LOITER_RADIUS = 80;

		/// <summary>
		/// True once the control has a parent; mainloop idles while it is false.
		/// </summary>
		private bool IsOnDock => Parent != null;

		/// <summary>
		/// Creates the designer controls and binds the map to GDMap with a hybrid provider that
		/// uses both server and cache. It hooks the mouse and marker handlers and selects the
		/// takeoff tool. It attaches the quick-action buttons and the mission events. It starts
		/// with no context menu and a "Not connected" overlay, then seeds the four quick-control
		/// boxes with their values, steps and allowed ranges.
		/// </summary>
		public DockMap()
		{
			InitializeComponent();

			GDMap.InitializeMap(MainMap);
			MainMap.ForceDoubleBuffer = false;
			MainMap.MapProvider = GoogleHybridMapProvider.Instance;
			// The access mode is set on the process-wide GMaps singleton, so it applies to every
			// map control and not only to MainMap.
			GMap.NET.Singleton<GMaps>.Instance.Mode = AccessMode.ServerAndCache;
			MainMap.CacheLocation = Utilities.Settings.GetMapCacheDirectory();
			MainMap.MapScaleInfoEnabled = true;
			MainMap.DisableFocusOnMouseEnter = true;

			MainMap.MouseDown += onMouseDown;
			MainMap.MouseUp += onMouseUp;
			MainMap.MouseMove += onMouseMove;
			MainMap.OnMarkerEnter += onMarkerEnter;
			MainMap.OnMarkerLeave += onMarkerLeave;
			MainMap.OnMarkerClick += onMarkerClick;

			//Initialize main mission planning tools
			BTN_wp_Takeoff.Click += (sender, e) => { SelectedTool = gdPlannerTools.TAKEOFF; };
			BTN_wp_Waypoint.Click += (sender, e) => { SelectedTool = gdPlannerTools.WAYPOINT; };
			BTN_wp_Loiter.Click += (sender, e) => { SelectedTool = gdPlannerTools.LOITER; };
			BTN_wp_Survey.Click += (sender, e) => { SelectedTool = gdPlannerTools.SURVEY; };
			BTN_wp_Coridor.Click += (sender, e) => { SelectedTool = gdPlannerTools.CORIDOR; };
			BTN_wp_Land.Click += (sender, e) => { SelectedTool = gdPlannerTools.LAND; };
			BTN_wp_POI.Click += (sender, e) => { SelectedTool = gdPlannerTools.POI; };
			// The no-fly button reuses the last fence shape picked from its right-click menu;
			// fenceTypePoly starts true, so the first click picks the polygon tool.
			BTN_wp_NoFlyTool.Click += (sender, e) => {
				if (fenceTypePoly) { SelectedTool = gdPlannerTools.GEOFENCE; }
				else { SelectedTool = gdPlannerTools.GEOFENCE_CIRCLE; }
			};
			// Either value label changing its text resizes the bottom info panel to fit its
			// labels.
			LBL_MissionDistance.TextChanged += (sender, e) => { resizeBottomInfoPanel(); };
			LBL_ASL.TextChanged += (sender, e) => { resizeBottomInfoPanel(); };

			SelectedTool = gdPlannerTools.TAKEOFF;

			toolTip.SetToolTip(BTN_wp_Takeoff, "Takeoff waypoint tool");
			toolTip.SetToolTip(BTN_wp_Waypoint, "Navigation Waypoint Tool");
			toolTip.SetToolTip(BTN_wp_Loiter, "Loiter waypoint Tool");
			toolTip.SetToolTip(BTN_wp_Survey, "Grid survey Tool");
			toolTip.SetToolTip(BTN_wp_Coridor, "Coridor survey Tool");
			toolTip.SetToolTip(BTN_wp_Land, "Land waypoint Tool");
			toolTip.SetToolTip(BTN_wp_NoFlyTool, "Define no-fly zone polygon");

			//Quick controls
			toolTip.SetToolTip(ITB_ChangeAirspeed, "Change mission airspeed");
			toolTip.SetToolTip(ITB_ChangeAltitude, "Change loiter altitude");
			toolTip.SetToolTip(ITB_ChangeLoiterRadius, "Change loiter radius parameter");
			toolTip.SetToolTip(ITB_ChangeLoiterYaw, "Change loiter yaw parameter");
			toolTip.SetToolTip(BTN_StartAutoMission, "Start mission flight immediately");
			toolTip.SetToolTip(BTN_Hold, "Start loitering at current position");
			toolTip.SetToolTip(BTN_Resume, "Resume mission flight mode");
			toolTip.SetToolTip(BTN_Return, "Go to take-off position and wait");
			toolTip.SetToolTip(BTN_Land, "Emergency land at current position immediately");

			DockText = "Main Map";
			MainMap.ShowWarningOverlay = false;

			BTN_StartAutoMission.Click += StartAutoMissionQuick;
            BTN_Hold.Click += HoldQuick;
			BTN_Resume.Click += ResumeMissionQuick;
			BTN_Return.Click += ReturnQuick;
			BTN_Land.Click += LandQuick;

			HookEvents();

			// No menu is attached until toggleContextMenu picks one on a right press or mainloop
			// swaps menus by armed state.
			disableContextMenu();
			MainMap.ShowWarningOverlay = true;
			MainMap.CleanWarningMessages();
			MainMap.PushWarningMessage("Not connected");
			MainMap.Invalidate();

            // Menu item handlers read GDMap.selectedPoint after the click, so the index is kept
            // when an item was clicked. It is cleared for any other close reason, so the next menu
            // does not act on a stale selection.
            MapPlanningToolsMenu.Closing += (sender, e) =>
            {
                if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
                {
                    GDMap.selectedPoint = -1;
                }
            };

            // Yaw runs from 0 to 359. The radius range has two bands, -1000 to -80 and 80 to 1000.
            // A sign is allowed, but the magnitude must be at least 80, which matches the 80 m
            // checks in ChangeLoiterRadius and goToLocationAction.
            SetInitialValuesToITB(ITB_ChangeLoiterYaw, 0, 10, new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = 0, maxValue = 359 } });
			SetInitialValuesToITB(ITB_ChangeLoiterRadius, 80, 10, new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = -1000, maxValue = -80 }, new InteractiveTextBox.Range { minValue = 80, maxValue = 1000 } });
			// Altitude starts at 100 with a 10 m step and a 35 m floor; the altitude box's main
			// button later changes the floor by VTOL state. Airspeed starts at 18 m/s in 0.5 steps
			// within 17–35 until ChangeAirspeed reloads the range from vehicle parameters.
			SetInitialValuesToITB(ITB_ChangeAltitude, 100, 10, new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = 35, maxValue = float.MaxValue } });
			SetInitialValuesToITB(ITB_ChangeAirspeed, 18, 0.5f, new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = 17, maxValue = 35 }});
			HookEventsToITB();
		}

		/// <summary>
		/// The range is assigned before the value. The value is written as text because the box's
		/// Value property is a string.
		/// </summary>
		private void SetInitialValuesToITB(InteractiveTextBox control, float value, float increment, List<InteractiveTextBox.Range> allowedRange)
		{
			control.AllowedRange = allowedRange;
			control.Value = value.ToString();
			control.Increment = increment;
		}

		/// <summary>
		/// Wires each quick-control box. The main button loads the vehicle's current value into the
		/// box, a value change sends it, and the step buttons call the matching handlers.
		/// </summary>
		private void HookEventsToITB()
		{
			// The lowest allowed altitude follows the VTOL state: 35 m in fixed-wing flight and 3
			// m in multicopter flight. Any other state keeps the previous range. The box then
			// shows the guided target's relative altitude, truncated to whole metres.
			ITB_ChangeAltitude.OnMainButtonClicked += (sender, e) =>
			{
				if (MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
				{
					ITB_ChangeAltitude.AllowedRange = new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = 35, maxValue = float.MaxValue } };
				}
				else if (MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC)
				{
					ITB_ChangeAltitude.AllowedRange = new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = 3, maxValue = float.MaxValue } };
				}
				ITB_ChangeAltitude.Value = ((int)MainView.MavInterface.MAV.cs.GuidedPositionRelativeAlt).ToString();
			};
			ITB_ChangeAltitude.OnValueChanged += (sender, e) => { BTN_ChangeAltitude_Click(sender, e); };
			ITB_ChangeAltitude.OnIncreaseClicked += (sender, e) => { BTN_IncreaseAltitude_Click(sender, e); };
			ITB_ChangeAltitude.OnDecreaseClicked += (sender, e) => { BTN_DecreaseAltitude_Click(sender, e); };

			// Shows the current airspeed with one decimal and a dot separator. For example, 18.26
			// becomes "18.3", and in a comma-decimal culture "18,3" is turned into "18.3".
			ITB_ChangeAirspeed.OnMainButtonClicked += (sender, e) => { ITB_ChangeAirspeed.Value = String.Format("{0:F}", MainView.MavInterface.MAV.cs.VehicleAirSpeed.ToString("00.0").Replace(',', '.')); };
			ITB_ChangeAirspeed.OnValueChanged += (sender, e) => { BTN_ChangeAirspeed_Click(sender, e); };
			ITB_ChangeAirspeed.OnIncreaseClicked += (sender, e) => { BTN_IncreaseAirspeed_Click(sender, e); };
			ITB_ChangeAirspeed.OnDecreaseClicked += (sender, e) => { BTN_DecreaseAirspeed_Click(sender, e); };

			// For radius and yaw, value changes and both step buttons call the same send handler.
			// A step therefore just moves the box value and sends it again.
			ITB_ChangeLoiterRadius.OnMainButtonClicked += (sender, e) => { ITB_ChangeLoiterRadius.Value = ((int)MainView.MavInterface.MAV.cs.GuidedPositionRadius).ToString(); };
			ITB_ChangeLoiterRadius.OnValueChanged += (sender, e) => { BTN_ChangeLoiterRadius_Click(sender, e); };
			ITB_ChangeLoiterRadius.OnIncreaseClicked += (sender, e) => { BTN_ChangeLoiterRadius_Click(sender, e); };
			ITB_ChangeLoiterRadius.OnDecreaseClicked += (sender, e) => { BTN_ChangeLoiterRadius_Click(sender, e); };

			// A NaN guided yaw is shown as the text "NaN". float.Parse with the invariant culture
			// reads that back as NaN, and ChangeLoiterYaw then reports the yaw as disabled.
			ITB_ChangeLoiterYaw.OnMainButtonClicked += (sender, e) => { ITB_ChangeLoiterYaw.Value = Double.IsNaN(MainView.MavInterface.MAV.cs.GuidedPositionYaw) ? "NaN" : ((int)Math.Round(MainView.MavInterface.MAV.cs.GuidedPositionYaw)).ToString(); };
			ITB_ChangeLoiterYaw.OnValueChanged += (sender, e) => { BTN_ChangeLoiterYaw_Click(sender, e); };
			ITB_ChangeLoiterYaw.OnIncreaseClicked += (sender, e) => { BTN_ChangeLoiterYaw_Click(sender, e); };
			ITB_ChangeLoiterYaw.OnDecreaseClicked += (sender, e) => { BTN_ChangeLoiterYaw_Click(sender, e); };

			// Resetting the yaw box returns it to NaN.
			ITB_ChangeLoiterYaw.DefaultValue = float.NaN;
			ITB_ChangeLoiterYaw.UseResetFunction = true;
		}

		/// <summary>
		/// Every mission change event rebuilds all markers and the route; clearing the mission also
		/// runs the map helper's cleanup.
		/// </summary>
		private void HookEvents()
		{
			MainView.Mission.WaypointInserted += (sender, e) => { DrawMarkers(); };
			MainView.Mission.WaypointAdded += (sender, e) => { DrawMarkers(); };
			MainView.Mission.FenceAdded += (sender, e) => { DrawMarkers(); };
			MainView.Mission.MissionCleared += (sender, e) => { DrawMarkers(); GDMap.MapCleanup(); };
			MainView.Mission.WaypointModified += (sender, e) => { DrawMarkers(); };
			MainView.Mission.WaypointLoadedFromFile += (sender, e) => { DrawMarkers(); };
			MainView.Mission.MissionDownloaded += (sender, e) => { DrawMarkers(); };
		}

		/// <summary>
		/// Fetches a forecast for the map centre and, when it carries a cloud type, shows the
		/// weather panel with an icon, the temperature and the wind. With no network, or when
		/// GetForecast returns false, it returns early and the panel keeps its previous state.
		/// </summary>
		private void UpdateWeather()
		{
			if (!MainView.isNetworkAvailable)
				return;

			if (!WF.GetForecast(MainMap.Position.Lat, MainMap.Position.Lng))
			{ return; }

			if (WF.CloudsType.Length > 0)
			{
				WeatherPanel.Visible = true;

				// Cloud descriptions map to icons; any text not listed falls back to the clear-sky
				// icon.
				switch (WF.CloudsType)
				{
					case "clear sky":
						WeatherIcon.Image = Resources.clear_sky;
						break;
					case "few clouds":
						WeatherIcon.Image = Resources.few_clouds;
						break;
					case "scattered clouds":
						WeatherIcon.Image = Resources.scattered_clouds;
						break;
					case "broken clouds":
						WeatherIcon.Image = Resources.broken_clouds;
						break;
					case "shower rain":
						WeatherIcon.Image = Resources.shower_rain;
						break;
					case "rain":
						WeatherIcon.Image = Resources.rain;
						break;
					case "thunderstorm":
						WeatherIcon.Image = Resources.thunderstorm;
						break;
					case "snow":
						WeatherIcon.Image = Resources.snow;
						break;
					case "mist":
						WeatherIcon.Image = Resources.mist;
						break;
					default:
						WeatherIcon.Image = Resources.clear_sky;
						break;
				}

				WeatherInfoString1.Text = "";

				// Wind direction is sorted into 45° sectors centred on the eight compass points.
				// For example, 100° lands in 67.5–112.5 and reads E. A value that matches none of
				// the ranges keeps the initial N.
				string wind_dir = "N";
				if (WF.WindDirection >= 337.50 && WF.WindDirection < 22.50)
				{
					wind_dir = "N";
				}
				else if (WF.WindDirection >= 22.50 && WF.WindDirection < 67.50)
				{
					wind_dir = "NE";
				}
				else if (WF.WindDirection >= 67.50 && WF.WindDirection < 112.50)
				{
					wind_dir = "E";
				}
				else if (WF.WindDirection >= 112.50 && WF.WindDirection < 157.50)
				{
					wind_dir = "SE";
				}
				else if (WF.WindDirection >= 157.50 && WF.WindDirection < 202.50)
				{
					wind_dir = "S";
				}
				else if (WF.WindDirection >= 202.50 && WF.WindDirection < 247.50)
				{
					wind_dir = "SW";
				}
				else if (WF.WindDirection >= 247.50 && WF.WindDirection < 292.50)
				{
					wind_dir = "W";
				}
				else if (WF.WindDirection >= 292.50 && WF.WindDirection < 337.50)
				{
					wind_dir = "NW";
				}

				// Temperature is truncated to whole degrees, so 21.8 shows as 21; wind speed is
				// printed as it is.
				WeatherInfoString1.Text += " Temp: " + (int) WF.Temperature + " C   ";
				WeatherInfoString1.Text += "Wind: " + wind_dir + " " + WF.WindSpeed + " m/s ";
			}
		}

		/// <summary>
		/// Sums the current widths of the panel's children and adds 10 px. GenerateFlightRoute
		/// computes the same width with the panel padding in place of the fixed 10.
		/// </summary>
		private void resizeBottomInfoPanel()
		{
			int width = 0;
			foreach (Control c in MapInfoPanel.Controls) { width += c.Width; }
			MapInfoPanel.Width = width + 10;
		}

		/// <summary>
		/// Critical battery percentage. BAT_CRIT_THR is scaled by 100 and rounded, so 0.07 becomes
		/// 7. A missing parameter or any exception leaves the default of 10.
		/// </summary>
		private ushort batCriticalTreshold
		{
			get
			{
				ushort result = 10;
				try
				{
					if (MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"] != null)
					{ result = (ushort)Math.Round(MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"].GetValue() * 100); }
				}
				catch { }
				return result;
			}
		}

		/// <summary>
		/// Rebuilds the warning overlay on each call. The message list is cleared, each active
		/// condition pushes a message, and the overlay is hidden again only when nothing was
		/// pushed. While telemetry has been lost for more than 2 s on an open link, only that
		/// message is shown and the other checks are skipped.
		/// </summary>
		void updateWarning()
		{
			MainMap.CleanWarningMessages();
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainMap.ShowWarningOverlay = true;
				MainMap.PushWarningMessage("Not connected");
				MainMap.Invalidate();
			}
			if (MainView.MavInterface.BaseStream.IsOpen && MainView.MavInterface.MAV.cs.telemetryLostSeconds > 2)
			{
				MainMap.ShowWarningOverlay = true;
				MainMap.PushWarningMessage("Telemetry lost: " + MainView.MavInterface.MAV.cs.telemetryLostSeconds);
				MainMap.Invalidate();
			}
			else
			{
				if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
				{
					// When armed, any flight mode other than MISSION, LOITER, LAND or RETURN is
					// reported as manual.
					if (MainView.MavInterface.MAV.cs.VehicleFlightMode != "MISSION" && MainView.MavInterface.MAV.cs.VehicleFlightMode != "LOITER" && MainView.MavInterface.MAV.cs.VehicleFlightMode != "LAND" && MainView.MavInterface.MAV.cs.VehicleFlightMode != "RETURN")
					{
						MainMap.ShowWarningOverlay = true;
						MainMap.PushWarningMessage("WARNING: MANUAL MODE!", Color.Red);
						MainMap.Invalidate();
					}
				}

				if (MainView.MavInterface.BaseStream.IsOpen && MainView.MavInterface.MAV.cs.VehicleThrottle >= 98)
				{
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage("Throttle overload!");
					MainMap.Invalidate();
				}

				if (MainView.MavInterface.BaseStream.IsOpen && MainView.MavInterface.MAV.cs.VehicleGPS_Count <= 0)
				{
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage("No GPS lock!");
					MainMap.Invalidate();
				}

				// A reported 0% raises no warning. With the default threshold of 10, readings from
				// 1 to 9 warn.
				if (MainView.MavInterface.MAV.cs.VehicleBatteryRemaining > 0 && MainView.MavInterface.MAV.cs.VehicleBatteryRemaining < batCriticalTreshold)
				{
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage("Battery power is critical low!", Color.Red);
					MainMap.Invalidate();
				}

				// Expected height above terrain under 30 m only warns in fixed-wing flight.
				if (MainView.MavInterface.MAV.cs.VehicleAltitudeAGLExpected < 30 && MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
				{
					double value = MainView.MavInterface.MAV.cs.VehicleAltitudeAGLExpected;
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage("WARNING: Low over terrain: " + (int)value + " m");
					MainMap.Invalidate();
				}

				if (MainView._dockBatteryPlot.IsBatteryWrong)
				{
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage("WRONG BATTERY or BATTERY IS DAMAGED", Color.Red);
					MainMap.Invalidate();
				}

				// A critical message stays on the overlay for 5 s after criticalMessageTime.
				if (DateTime.Now < MainView.MavInterface.MAV.cs.criticalMessageTime.AddSeconds(5))
				{
					MainMap.ShowWarningOverlay = true;
					MainMap.PushWarningMessage(MainView.MavInterface.MAV.cs.criticalMessage);
					MainMap.Invalidate();
				}
			}

			// Hides the overlay only when no condition above pushed a message.
			if (MainMap.GetWarningMessagesCount == 0 && MainMap.ShowWarningOverlay)
			{
				MainMap.ShowWarningOverlay = false;
				MainMap.Invalidate();
			}
		}

		/// <summary>
		/// Recentres the map on the vehicle only when it comes within 50 px of any edge, so small
		/// moves do not scroll the map. A position with zero latitude or longitude is ignored.
		/// </summary>
		void followUAV(GMap.NET.PointLatLng current)
		{
			if ((current.Lng != 0 && current.Lat != 0))
			{
				GPoint pos = MainMap.FromLatLngToLocal(current);
				if ((pos.X < 50) || (pos.X > (MainMap.Width - 50)) || (pos.Y < 50) || (pos.Y > (MainMap.Height - 50)))
				{
					MainMap.Position = current;
				}
			}
		}

		//Camera tracking Features
		PointLatLngAlt cameraTargetPoint = new PointLatLngAlt();

		/// <summary>
		/// cameraTargetPoint is written by pointCameraAction on a worker thread and read here on
		/// the UI thread. In TRACKING mode a red marker shows that last commanded target; otherwise
		/// a lime marker shows the reported ground crossing point.
		/// </summary>
		void updateCameraOverlay()
		{
			GDMap.cameraoverlay.Markers.Clear();
			if (MainView.MavInterface.MAV.cs.NV_Mode == (int)NextVisionControl.ColibriCamera.NvSystemModes.TRACKING)
			{
				GDMap.cameraoverlay.Markers.Clear();
				GDMap.addCameraPTCMarker(cameraTargetPoint.Lng, cameraTargetPoint.Lat, Color.Red);
			}
			else
			{
				PointLatLngAlt gndPoint = new PointLatLngAlt();
				gndPoint.Lat = MainView.MavInterface.MAV.cs.gndCrsLat;
				gndPoint.Lng = MainView.MavInterface.MAV.cs.gndCrsLon;
				gndPoint.Alt = MainView.MavInterface.MAV.cs.gndCrsAlt;

				// && binds tighter than ||, so the marker is drawn when the latitude is neither 0
				// nor 400, or when the longitude is neither 0 nor 400.
				if (gndPoint.Lat != 0 && gndPoint.Lat != 400 || gndPoint.Lng != 0 && gndPoint.Lng != 400)
				{
					GDMap.cameraoverlay.Markers.Clear();
					GDMap.addCameraPTCMarker(gndPoint.Lng, gndPoint.Lat, Color.Lime);
				}
			}

			//Camera overlay
			if (MainView.MavInterface.MAV.cs.gimbal_los_points.Count == 4)
			{
				// The footprint is replaced only when exactly four line-of-sight points are
				// present; otherwise the previous polygon stays on the overlay.
				GDMap.cameraoverlay.Polygons.Clear();
				GMapPolygon LosFiledZone = new GMapPolygon(MainView.MavInterface.MAV.cs.gimbal_los_points, "Los");
				LosFiledZone.Fill = new SolidBrush(Color.FromArgb(100, Color.Green));
				LosFiledZone.Stroke = new Pen(Color.Black, 1);
				GDMap.cameraoverlay.Polygons.Add(LosFiledZone);
			}
		}

		/// <summary>
		/// Empties the camera overlay; called when the update loop is stopped or suspended.
		/// </summary>
		void cleanCameraOverlay()
		{
			if (GDMap.cameraoverlay.Polygons.Count > 0)
			{
				GDMap.cameraoverlay.Polygons.Clear();
			}
			if (GDMap.cameraoverlay.Markers.Count > 0)
			{
				GDMap.cameraoverlay.Markers.Clear();
			}
		}

		/// <summary>
		/// Redraws the vehicle overlay on each tick: the home marker while armed, the plane marker
		/// at the reported position and yaw, and periodically the track line.
		/// </summary>
		void updatePlaneMarker()
		{
			GDMap.planeoverlay.Markers.Clear();

			// Home is drawn only while armed. A failure is logged and the vehicle marker is still
			// drawn.
			if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
			{
				try
				{
					//Home marker.
					GDMap.planeoverlay.Markers.Add(new GMapMarkerWP(MainView.MavInterface.MAV.cs.VehicleHomeLatLon, -1, "H", null));
				}
				catch (Exception ex)
				{
					MainView.log.Error("DockMap: Update plane marker failed.", ex);
				}
			}

			// Vehicle marker
			GMap.NET.PointLatLng current = new GMap.NET.PointLatLng(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude);
			// Trace: the counter starts at 0 and rises by one per call, so this branch first runs
			// on the 52nd call and then every 50th call. The track is trimmed to 50 points before
			// the new position is added, so at most 51 are drawn. A zero latitude or longitude is
			// not added.
			if (updatesCount > MAX_TRACK_POINTS)
			{
				GDMap.planeoverlay.Routes.Clear();

				if (GDMap.planetrack.Points.Count > MAX_TRACK_POINTS)
				{
					GDMap.planetrack.Points.RemoveRange(0, GDMap.planetrack.Points.Count - MAX_TRACK_POINTS);
				}

				if (MainView.MavInterface.MAV.cs.VehicleLatitude != 0 && MainView.MavInterface.MAV.cs.VehicleLongitude != 0)
				{
					GDMap.planetrack.Points.Add(current);
				}
				
				GDMap.planeoverlay.Routes.Add(GDMap.planetrack);
				updatesCount = 0;
			}
			updatesCount++;

			GMapMarkerPlane markerPlane = new GMapMarkerPlane(current, MainView.MavInterface.MAV.cs.VehicleYaw, 0);
			GDMap.planeoverlay.Markers.Add(markerPlane);

			if (FollowUAV) { followUAV(current); }

			try
			{
				// Telemetry wind feeds the map's own wind display; a failure is only logged.
				MainMap.WindDirection = MainView.MavInterface.MAV.cs.WindDirection;
				MainMap.WindSpeedTelemetry = (float)MainView.MavInterface.MAV.cs.WindSpeed;
			}
			catch (Exception ex)
			{
				MainView.log.Error("DockMap: Wind direction update failed", ex);
			}
		}

		/// <summary>
		/// In LOITER, the guided target marker is rebuilt only when TargetGlobalIntUpdated is set,
		/// so an unchanged target is not redrawn every tick. Leaving LOITER clears the marker.
		/// </summary>
		void updateLoiterMarker()
		{
			if (MainView.MavInterface.MAV.cs.VehicleFlightMode == "LOITER")
			{
				if (MainView.MavInterface.MAV.cs.TargetGlobalIntUpdated)
				{
					GDMap.guidedoverlay.Markers.Clear();
					// Height above terrain at the loiter point is the guided altitude minus the
					// terrain height, floored. For example, 512.6 − 430.0 gives 82.
					int currentLoiterAGL = (int)Math.Floor(MainView.MavInterface.MAV.cs.GuidedPositionAlt - srtm.getAltitude(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon).alt);
					GDMap.addGotoHereMarker(-1, MainView.MavInterface.MAV.cs.GuidedPositionLon, MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionRadius, MainView.MavInterface.MAV.cs.GuidedPositionYaw, String.Format("Altitude(m): {0} \nAGL(m): {1} \nRadius(m): {2}", (int)MainView.MavInterface.MAV.cs.GuidedPositionRelativeAlt, currentLoiterAGL, MainView.MavInterface.MAV.cs.GuidedPositionRadius));
				}
			}
			else
			{
				if (GDMap.guidedoverlay.Markers.Count > 0)
				{
					GDMap.guidedoverlay.Markers.Clear();
				}
			}
		}

		/// <summary>
		/// Turns a hovered or clicked marker into a mission index and stores it in
		/// GDMap.selectedPoint; for rectangle markers it also stores GDMap.CurrentRectMarker. It
		/// returns -1 during a drag and for temporary grid markers. For fence markers while armed
		/// it also returns -1, although the rectangle is still recorded.
		/// </summary>
		int pickMarker(GMapMarker item)
		{
			if (GDMap.isMouseDraging) { return -1; }

			int index = -1;
			if (item is GMapMarkerRect)
			{
				if (item.Tag != null && item.Tag.ToString().Contains("temp_grid"))
				{
					return -1;
				}

				GMapMarkerRect m = item as GMapMarkerRect;
				bool isArmedFence = MainView.MavInterface.MAV.cs.IsVehicleArmed && (m.InnerMarker is GMapMarkerFenceCircle || m.InnerMarker is GMapMarkerFence);

				if (!isArmedFence)
				{
					// A rectangle that wraps a non-circle marker takes its index from the inner
					// marker's tag and also becomes the mission's current waypoint. Otherwise the
					// rectangle's own tag is parsed. A tag that is not a number gives 0, because
					// TryParse writes 0 on failure.
					if (item.Tag != null && m.InnerMarker != null && !(m.InnerMarker is GMapMarkerFenceCircle) && int.TryParse(m.InnerMarker.Tag.ToString(), out index))
					{
						try
						{
							MainView.Mission.currentWaypoint = (ushort)index;
						}
						catch (Exception ex)
						{
							MainView.log.Error("DockMap: PickMarker failed", ex);
						}
					}
					else
					{
						try
						{
							int.TryParse(item.Tag.ToString(), out index);
						}
						catch (Exception ex)
						{
							MainView.log.Error("DockMap: item tag parse failed", ex);
						}
					}
				}
				GDMap.selectedPoint = index;
				GDMap.CurrentRectMarker = m;

				return index;
			}
			else if (item is GMapMarkerCommand)
			{
				// Command markers carry their mission index as the tag; a tag that is not a number
				// gives 0.
				int resultIndex = -1;
				try
				{
					int.TryParse(item.Tag.ToString(), out resultIndex);

				}
				catch (Exception ex)
				{
					MainView.log.Error("DockMap: item tag parse failed on command marker", ex);
				}
				GDMap.selectedPoint = resultIndex;
				return resultIndex;
			}

			return -1;
		}

		/// <summary>
		/// Hovering selects a marker only while no button is held, so a drag keeps its selection as
		/// the cursor passes over other markers.
		/// </summary>
		private void onMarkerEnter(GMapMarker item)
		{
			if (!GDMap.isMouseDown)
			{
				pickMarker(item);
			}
		}

		/// <summary>
		/// Leaving a marker clears the selection unless a button is held, so a drag that leaves the
		/// marker's bounds keeps it.
		/// </summary>
		private void onMarkerLeave(GMapMarker item)
		{
			if (!GDMap.isMouseDown)
			{
				if (item is GMapMarkerRect)
				{
					GDMap.CurrentRectMarker = null;
				}
				GDMap.selectedPoint = -1;
			}
		}

		/// <summary>
		/// Clicking a marker selects it and opens its card in the waypoint dock. While armed,
		/// clicking a plain waypoint offers to switch to MISSION and jump to it, or, when already
		/// in MISSION, to make it the next waypoint. The commands run on the thread pool, and
		/// failures are added to the message list.
		/// </summary>
		private void onMarkerClick(GMapMarker item, MouseEventArgs e)
		{
			try
			{
				if (item.Tag == null) { return; }

				pickMarker(item);
				if (GDMap.selectedPoint >= 0 && GDMap.CurrentRectMarker?.InnerMarker is GMapMarkerFenceCircle)
				{
					// A circle fence's card index is WPcount plus its fence index, so fence 2 in a
					// 5-item mission opens card 7.
					MainView._dockWaypoints.activateMissionElement(MainView.Mission.WPcount + GDMap.selectedPoint); // fence cards follow the waypoint cards
				}
				else if (GDMap.selectedPoint >= 0)
				{
					MainView.Mission.currentWaypoint = (ushort)GDMap.selectedPoint;
					MainView._dockWaypoints.activateMissionElement(MainView.Mission.currentWaypoint);
					// Jumping is refused when the mission holds any survey or corridor item; only
					// a warning message is added.
					bool isSurvey = MainView.Mission.Waypoints.OfType<SurveyMissionItem>().Any() || MainView.Mission.Waypoints.OfType<CorridorMissionItem>().Any();
					if (MainView.MavInterface.MAV.cs.IsVehicleArmed && !isSurvey)
					{
						if (MainView.MavInterface.MAV.cs.VehicleFlightMode != "MISSION")
						{
							ConfirmationDialog confirmationResult = new ConfirmationDialog("CONTINUE MISSION", "Switch flight mode to mission?", "", "");
							if (confirmationResult.Result == DialogResult.Yes)
							{
								//flight mode mission
								ThreadPool.QueueUserWorkItem(delegate
								{
									try
									{
										MainView.MavInterface.setFlightModeAndValidate("MISSION");
									}
									catch (Exception ex)
									{
										MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSwitch flight mode command failed");
										MainView.log.Warning("DockMap: Switch flightmode failed", ex);
									}
								});
								// The waypoint change is queued separately from the mode switch
								// above, so the order in which the two reach the vehicle is not
								// guaranteed.
								ThreadPool.QueueUserWorkItem(delegate
								{
									try
									{
										MainView.MavInterface.setWPCurrent((ushort)GDMap.selectedPoint);// new pointno
									}
									catch (Exception ex)
									{
										MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSwitch waypoint command failed");
										MainView.log.Warning("DockMap:Switch waypoint command failed", ex);
									}
								});
							}
						}
						else
						{
							// The dialog shows currentWaypoint + 1, so selected index 4 is offered
							// as #5, while setWPCurrent receives the unshifted index.
							ConfirmationDialog confirmationResult = new ConfirmationDialog("NEXT WAYPOINT", "Set next mission waypoint to #" + (MainView.Mission.currentWaypoint + 1).ToString(), "", "");
							if (confirmationResult.Result == DialogResult.Yes)
							{
								ThreadPool.QueueUserWorkItem(delegate
								{
									try
									{
										MainView.MavInterface.setWPCurrent((ushort)GDMap.selectedPoint);// new pointno
									}
									catch (Exception ex)
									{
										MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSwitch waypoint command failed");
										MainView.log.Warning("DockMap:Switch waypoint command failed", ex);
									}
								});
							}
						}
					}
					else if (MainView.MavInterface.MAV.cs.IsVehicleArmed & isSurvey)
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tPlease download mission from the vehicle first.");
					}
				}
			}
			catch (Exception ex)
			{
				MainView.log.Warning("DockMap:Onmapclick method failed", ex);
			}
		}

		/// <summary>
		/// Handles three jobs. It shows the terrain altitude under the cursor, and it drags
		/// whatever the last mouse-down captured. On the first move with no button held, it commits
		/// finished radius, fence, survey and corridor drags to the mission.
		/// </summary>
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			// Display altitude
			GMap.NET.PointLatLng cursorLocation = GDMap.MapControl.FromLocalToLatLng(e.X, e.Y);

			// The terrain lookup runs twice for a valid point; an invalid response shows N/A.
			if (srtm.getAltitude(cursorLocation.Lat, cursorLocation.Lng) != srtm.altresponce.Invalid)
			{
				LBL_ASL.Text = ((int)Math.Floor(srtm.getAltitude(cursorLocation.Lat, cursorLocation.Lng).alt)).ToString() + " m";
			}
			else
			{
				LBL_ASL.Text = "N/A";
			}

			// A cursor still exactly on the pressed point leaves markers and view unchanged.
			if (GDMap.MouseDownStart == cursorLocation) { return; }
			GDMap.currentMarker.Position = cursorLocation;

			// Drag targets are tried in a fixed order: loiter radius, circle fence radius, fence
			// vertex, survey vertex, corridor vertex, then a selected rectangle marker. Only when
			// none is captured does the map pan. A locked mission drops the captured reference,
			// which ends that drag.
			if (e.Button == MouseButtons.Left && GDMap.isMouseDown)
			{
				if (GDMap.CurrentLoiterMarker != null)
				{
					if (MainView.MissionLocked) { GDMap.CurrentLoiterMarker = null; return; }
					var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);
					GDMap.CurrentLoiterMarker.DragRadius(latlng);
					MainMap.Invalidate();
				}
				else if (GDMap.CurrentFenceMarkerCircle != null)
				{
					if (MainView.MissionLocked) { GDMap.CurrentFenceMarkerCircle = null; return; }
					var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);
					GDMap.CurrentFenceMarkerCircle.DragRadius(latlng);
					MainMap.Invalidate();
				}
				else if (GDMap.CurrentFenceMarker != null)
				{
					if (MainView.MissionLocked) { GDMap.CurrentFenceMarker = null; return; }
					var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);
					GDMap.CurrentFenceMarker.MoveSelectedBound(latlng);
					MainMap.Invalidate();
				}
				else if (GDMap.CurrentSurveyMarker != null)
				{
					if (MainView.MissionLocked) { GDMap.CurrentSurveyMarker = null; return; }
					var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);
					GDMap.CurrentSurveyMarker.MoveSelectedBound(latlng);
					MainMap.Invalidate();
				}
				else if (GDMap.CurrentCoridorMarker != null)
                {
                    if (MainView.MissionLocked) { GDMap.CurrentCoridorMarker = null; return; }
                    var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);
                    GDMap.CurrentCoridorMarker.MoveSelectedBound(latlng);
                    MainMap.Invalidate();
                }
				else if (GDMap.CurrentRectMarker != null && GDMap.selectedPoint >= 0)
				{
					if (MainView.MissionLocked) { GDMap.CurrentRectMarker = null; return; }

					// Flags a marker drag, so onMouseUp writes the new position to the mission and
					// pickMarker ignores hovers until then.
					GDMap.isMouseDraging = true;
					var latlng = MainMap.FromLocalToLatLng(e.X, e.Y);

					// A circle fence moves its inner circle and its rectangle; any other rectangle
					// moves itself and its inner marker if it has one.
					if (GDMap.CurrentRectMarker.InnerMarker is GMapMarkerFenceCircle)
					{
						GDMap.CurrentRectMarker.InnerMarker.Position = latlng;
						GDMap.CurrentRectMarker.Position = latlng;
					}
					else
					{
						GDMap.CurrentRectMarker.Position = latlng;
						if (GDMap.CurrentRectMarker.InnerMarker != null)
						{
							GDMap.CurrentRectMarker.InnerMarker.Position = latlng;
						}
					}

				}
				else
				{
					// FollowUAV_StatusChanged is raised on every pan move while FollowUAV is set.
					if (FollowUAV) { onFollowUAV_StatusChanged(EventArgs.Empty); }

					// Pans by the offset between the pressed point and the point now under the
					// cursor, which keeps the pressed point under the cursor. For example,
					// pressing at latitude 10.0 and now hovering over 10.2 moves the centre by
					// −0.2.
					double latdif = GDMap.MouseDownStart.Lat - cursorLocation.Lat;
					double lngdif = GDMap.MouseDownStart.Lng - cursorLocation.Lng;

					// After a zoom change, Position is first reset to the lat/lng of the centre
					// pixel, so the pan offset is applied to the centre actually shown.
					if (GDMap.MapControl.IsZoomChanged)
					{
						PointF p = new PointF(GDMap.MapControl.Width / 2, GDMap.MapControl.Height / 2);
						GDMap.MapControl.Position = GDMap.MapControl.FromLocalToLatLng((int)p.X, (int)p.Y);
						GDMap.MapControl.IsZoomChanged = false;
					}
					GDMap.MapControl.Position = new GMap.NET.PointLatLng(GDMap.MapControl.Position.Lat + latdif, GDMap.MapControl.Position.Lng + lngdif);
				}
			}
			else if (e.Button == MouseButtons.None)
			{
				// The first move with no button held writes any finished drag back to the mission
				// and releases the captured marker. A tag that is not a number makes the edit
				// apply to index 0.
				if (GDMap.CurrentLoiterMarker != null)
				{
					int index = 0;
					try
					{
						int.TryParse(GDMap.CurrentLoiterMarker.Tag.ToString(), out index);
					}
					catch (Exception ex)
					{
						MainView.log.Error("DockMap:OnMouseMove CurrentLoiterMarker failed", ex);
					}
					// The new radius is stored and the current waypoint's card is refreshed.
					MainView.Mission.ModifyLoiterRadius(index, GDMap.CurrentLoiterMarker.m_loiterRadius);
					MainView._dockWaypoints.activateMissionElement(MainView.Mission.currentWaypoint);

					GDMap.CurrentLoiterMarker = null;
				}

				if (GDMap.CurrentFenceMarker != null)
				{
					GDMap.CurrentFenceMarker = null;
				}

				if (GDMap.CurrentFenceMarkerCircle != null)
				{
					int index = 0;
					try
					{
						int.TryParse(GDMap.CurrentFenceMarkerCircle.Tag.ToString(), out index);
					}
					catch (Exception ex)
					{
						MainView.log.Error("DockMap:OnMouseMove CurrentFenceMarker failed", ex);
					}
					MainView.Mission.ModifyFenceRadius(index, GDMap.CurrentFenceMarkerCircle.m_fenceRadius);
					GDMap.CurrentFenceMarkerCircle = null;
				}

				if (GDMap.CurrentSurveyMarker != null)
				{
					int index = 0;
					try
					{
						int.TryParse(GDMap.CurrentSurveyMarker.Tag.ToString(), out index);
					}
					catch (Exception ex)
					{
						MainView.log.Error("DockMap:OnMouseMove CurrentSurveyMarker failed", ex);

					}

					// The survey item is recomputed from its edited bounds before the route is
					// rebuilt; the corridor branch below does the same.
					MainView.Mission.GetWaypoint(index).Update();
					GenerateFlightRoute();
					GDMap.CurrentSurveyMarker = null;

				}

				if (GDMap.CurrentCoridorMarker != null)
				{
					int index = 0;
					try
					{
						int.TryParse(GDMap.CurrentCoridorMarker.Tag.ToString(), out index);
					}
					catch (Exception ex)
					{
						MainView.log.Error("DockMap:OnMouseMove CurrentCorridorMarker failed", ex);

					}

					MainView.Mission.GetWaypoint(index).Update();
					GenerateFlightRoute();
					GDMap.CurrentCoridorMarker = null;

				}

				GDMap.isMouseDown = false;
			}
		}

		/// <summary>
		/// Picks the right-click menu just before it opens. While armed it is the flight actions
		/// menu. When disarmed it is the planning menu for a selected navigation item and a
		/// one-item delete menu for a selected non-navigation item. An empty mission, no selection
		/// or a selected circle fence gives no menu.
		/// </summary>
		void toggleContextMenu()
		{
			if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
			{
				MainMap.ContextMenuStrip = MapActionsMenu;
			}
			else
			{
				if (MainView.Mission.WPcount > 0)
				{
					int index = GDMap.selectedPoint;
					if (index >= 0 && !(GDMap.CurrentRectMarker?.InnerMarker is GMapMarkerFenceCircle))
					{
						GenericMissionItem wpItem = MainView.Mission.GetWaypoint(index);
						if (!(Common.isNavigationCommand(wpItem.Waypoint)))
						{
							// A new one-item menu is built on each right press over a command
							// item.
							DarkUI.Controls.DarkContextMenu cMenu = new DarkUI.Controls.DarkContextMenu();
							ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem();
							deleteMenuItem.Text = "Delete waypoint";
							deleteMenuItem.Click += new EventHandler(deleteSelectedWaypointToolStripMenuItem_Click);
							cMenu.Items.AddRange(new ToolStripItem[] { deleteMenuItem });
							MainMap.ContextMenuStrip = cMenu;
						}
						else
						{
							MainMap.ContextMenuStrip = MapPlanningToolsMenu;
						}
					}
					else
					{
						MainMap.ContextMenuStrip = null;
					}
				}
				else
				{
					MainMap.ContextMenuStrip = null;
				}
			}
		}

		void disableContextMenu()
		{
			MainMap.ContextMenuStrip = null;
		}

		/// <summary>
		/// Records where the press happened, picks the context menu on a right press, and lets
		/// every marker on the objects overlay test whether the press hit one of its handles.
		/// Several markers can capture the same press, and all their effects apply. Which one is
		/// then dragged follows the priority order in onMouseMove.
		/// </summary>
		private void onMouseDown(object sender, MouseEventArgs e)
		{
			// When GDMap.isMouseClickOffMenu is set the press is ignored completely, so
			// MouseDownStart keeps the point that menu actions read.
			if (GDMap.isMouseClickOffMenu)
				return;

			GDMap.MouseDownStart = GDMap.MapControl.FromLocalToLatLng(e.X, e.Y);
			// Cleared on every press and set below when an altitude button is hit, so
			// MainMap_MouseDoubleClick does not add a waypoint for that press.
			markerCaptured = false;
			if (e.Button == MouseButtons.Right)
			{
				toggleContextMenu();
			}

			try
			{
				foreach (var m in GDMap.objectsoverlay.Markers)
				{
					if (m is GMapMarkerWP)
					{
						GMapMarkerWP wp = m as GMapMarkerWP;
						if (!wp.drawButtons) { continue; }

						// Marker pickers take the press as an offset from the map centre; for
						// example, x = 600 on a 1000 px wide map becomes +100. The value passed is
						// 7 for altitude buttons and 15 for the handles below.
						if (wp.ButtonPicker((int)(e.X - MainMap.Width * 0.5f), (int)(e.Y - MainMap.Height * 0.5f), 7))
						{
							markerCaptured = true;
							int index = 0;
							try
							{
								int.TryParse(wp.Tag.ToString(), out index);
							}
							catch {}

							// Button 0 raises the waypoint by 10 m and button 1 lowers it by 10 m.
							if (wp.buttonPressed == 0) { MainView.Mission.IncreaseAltitude(index, 10f); }
							else if (wp.buttonPressed == 1) { MainView.Mission.DecreaseAltitude(index, 10f); }

							// The tooltip is taken from the marker at index*2+1, so waypoint 3
							// uses marker 7. This relies on two markers per waypoint in overlay
							// order, and the bounds check skips the update when the overlay is
							// shorter. AGL is home altitude plus waypoint altitude minus terrain,
							// floored.
							if (index * 2 + 1 < GDMap.objectsoverlay.Markers.Count)
							{
								int currentWpAGL = (int)Math.Floor(MainView.Mission.HomePosition.alt + MainView.Mission.GetWaypoint(index).Waypoint.alt - srtm.getAltitude(MainView.Mission.GetWaypoint(index).Waypoint.lat, MainView.Mission.GetWaypoint(index).Waypoint.lng).alt);
								GMapMarker changedTooltip = GDMap.objectsoverlay.Markers[index * 2 + 1];
								changedTooltip.ToolTipText = "Altitude(m): " + MainView.Mission.GetWaypoint(index).Waypoint.alt.ToString() + "\nAGL(m): " + currentWpAGL.ToString();
							}

							GenerateFlightRoute();
							MainView._dockWaypoints.activateMissionElement(index);
						}
					}
					if (m is GMapMarkerFence)
					{
						GMapMarkerFence fence = m as GMapMarkerFence;
						// The last argument is true only for a right press on an unlocked mission.
						// Midpoint picking also runs only on unlocked missions, and a selected
						// vertex makes this fence the drag target.
						fence.BoundsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), 15, (e.Button == MouseButtons.Right && !MainView.MissionLocked));

						if (!MainView.MissionLocked)
						{
							fence.MidpointsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), e.X, e.Y, 15);
							if (fence.m_selectedIndex >= 0)
							{
								GDMap.CurrentFenceMarker = fence;
							}
						}
					}
					if (m is GMapMarkerFenceCircle)
					{
						GMapMarkerFenceCircle circleFence = m as GMapMarkerFenceCircle;

						if (!MainView.MissionLocked)
						{
							if (circleFence.RadiusPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), 15))
							{
								GDMap.CurrentFenceMarkerCircle = circleFence;
							}
						}
					}
					if (m is GMapMarkerLoiter)
					{
						GMapMarkerLoiter loiter = m as GMapMarkerLoiter;

						if (!MainView.MissionLocked)
						{
							if (loiter.RadiusPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), 15))
							{
								GDMap.CurrentLoiterMarker = loiter;
							}
						}
					}
					if (m is GMapMarkerSurvey)
					{
						GMapMarkerSurvey survey = m as GMapMarkerSurvey;
						// A right press that changed the bounds removes the context menu so it
						// does not open over the edit. Any bound change recomputes the survey and
						// the route at once; the corridor branch below does the same.
						bool isBoundUpdated = survey.BoundsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), 15, (e.Button == MouseButtons.Right && !MainView.MissionLocked));
						if(isBoundUpdated && e.Button == MouseButtons.Right)
						{
							disableContextMenu();
						}
						if (!MainView.MissionLocked)
						{
							survey.MidpointsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), e.X, e.Y, 15);
							if (survey.m_selectedIndex >= 0)
							{
								GDMap.CurrentSurveyMarker = survey;
							}
						}
						int surveyIndex = 0;
						try
						{
							int.TryParse(survey.Tag.ToString(), out surveyIndex);
						}
						catch { }
						if(isBoundUpdated)
						{
							MainView.Mission.GetWaypoint(surveyIndex).Update();
							GenerateFlightRoute();
						}

					}

					if (m is GMapMarkerCoridor)
                    {
                        GMapMarkerCoridor coridor = m as GMapMarkerCoridor;
                        bool isBoundUpdated = coridor.BoundsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), 15, (e.Button == MouseButtons.Right && !MainView.MissionLocked));
                        if (isBoundUpdated && e.Button == MouseButtons.Right)
                        {
                            disableContextMenu();
                        }
                        if (!MainView.MissionLocked)
                        {
                            coridor.MidpointsPicker((int)(e.X - (MainMap.Width * 0.5f)), (int)(e.Y - (MainMap.Height * 0.5f)), e.X, e.Y, 15);
                        }
                        if (coridor.m_selectedIndex >= 0)
                        {
                            GDMap.CurrentCoridorMarker = coridor;
                        }
                        int coridorIndex = 0;
                        try
                        {
                            int.TryParse(coridor.Tag.ToString(), out coridorIndex);
                        }
                        catch { }
                        if (isBoundUpdated)
                        {
                            MainView.Mission.GetWaypoint(coridorIndex).Update();
                            GenerateFlightRoute();
                        }

                    }
                }
			}
			catch (Exception ex)
			{
				MainView.log.Error("DockMap: OnMouseDown method failed.", ex);
			}

			// A left press with group markers present, or with Ctrl held, only sets the press
			// flags. Otherwise, without Alt or Ctrl, the cursor marker also moves to the pressed
			// point, where a following double-click adds the new item.
			if (e.Button == MouseButtons.Left && (GDMap.groupmarkers.Count > 0 || System.Windows.Forms.Control.ModifierKeys == Keys.Control))
			{
				GDMap.isMouseDown = true;
				GDMap.isMouseDraging = false;
				return;
			}
			else if (e.Button == MouseButtons.Left && System.Windows.Forms.Control.ModifierKeys != Keys.Alt && System.Windows.Forms.Control.ModifierKeys != Keys.Control)
			{
				GDMap.isMouseDown = true;
				GDMap.isMouseDraging = false;

				if (GDMap.currentMarker == null)
					return;

				if (GDMap.currentMarker.IsVisible)
					GDMap.currentMarker.Position = MainMap.FromLocalToLatLng(e.X, e.Y);
			}
		}

		/// <summary>
		/// Stores where the button came up and ignores right releases. After a left press it
		/// refreshes the weather. For a marker drag it writes the final position to the mission
		/// before clearing the selection.
		/// </summary>
		private void onMouseUp(object sender, MouseEventArgs e)
		{
			GDMap.MouseDownEnd = MainMap.FromLocalToLatLng(e.X, e.Y);

			if (e.Button == MouseButtons.Right) // ignore right clicks
			{
				return;
			}

			if (GDMap.isMouseDown) // mouse down on some other object and dragged to here.
			{
				if (e.Button == MouseButtons.Left)
				{
					GDMap.isMouseDown = false;
				}

				// Weather is fetched again after every completed press, so the panel follows the
				// map centre after panning.
				try
				{
					if (MainView.isNetworkAvailable)
						UpdateWeather();
				}
				catch (Exception ex) {
					MainView.log.Warning("DockMap: Update weather failed.", ex);
				}
			}

			// A dragged circle fence is moved by its tag index. Any other dragged rectangle calls
			// ModifyPosition with altitude -1 and no index; pickMarker already set currentWaypoint
			// when that marker was picked.
			if (GDMap.isMouseDraging) // this is for drag map or marker
			{
				if (GDMap.CurrentRectMarker.InnerMarker is GMapMarkerFenceCircle)
				{
					int fenceIndex = 0;
					try
					{
						int.TryParse(GDMap.CurrentRectMarker.Tag.ToString(), out fenceIndex);
					}
					catch { }

					try
					{
						MainView.Mission.ModifyFencePosition(fenceIndex, new PointLatLngAlt(GDMap.MouseDownEnd.Lat, GDMap.MouseDownEnd.Lng, 0));
					}
					catch { }
				}
				else if (GDMap.CurrentRectMarker != null)
				{
					MainView.Mission.ModifyPosition(new PointLatLngAlt(GDMap.MouseDownEnd.Lat, GDMap.MouseDownEnd.Lng, -1));
				}

				GDMap.CurrentRectMarker = null;
				GDMap.selectedPoint = -1;
			}
			GDMap.isMouseDraging = false;
		}

		/// <summary>
		/// Double-clicking adds an item with the selected tool at the cursor marker's position. It
		/// is skipped after an altitude-button press and on a locked mission.
		/// </summary>
		private void MainMap_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (markerCaptured) { return; }
			if (MainView.MissionLocked)
			{
				return;
			}

			if (e.Button == MouseButtons.Left)
			{
				int alt = 100;// default alt

				AddWPToMap(GDMap.currentMarker.Position.Lat, GDMap.currentMarker.Position.Lng, alt);
			}
		}

		/// <summary>
		/// Fills a new mission item from the selected tool and hands it to Mission. Most tool
		/// branches overwrite the alt argument with their own default. Corridor clicks extend the
		/// last item when the mission ends with a corridor, and an empty mission always starts with
		/// a takeoff.
		/// </summary>
		private void AddWPToMap(double lat, double lng, int alt)
		{
			Locationwp waypoint = new Locationwp();

			waypoint.lat = lat;
			waypoint.lng = lng;
			waypoint.alt = alt;

			//Apply default command and default parameters for each!
			switch (SelectedTool)
			{
				case gdPlannerTools.LAND:
					waypoint.id = (ushort)MAVLink.MAV_CMD.VTOL_LAND;
					waypoint.alt = 0f;
					waypoint.p4 = float.NaN;
					break;
				case gdPlannerTools.TAKEOFF:
					waypoint.id = (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF;
					waypoint.alt = 35f;
					waypoint.p4 = float.NaN;
					break;
				case gdPlannerTools.LOITER:
					waypoint.id = (ushort)MAVLink.MAV_CMD.LOITER_TIME;
					waypoint.alt = 100f;
					waypoint.p1 = 60f;
					waypoint.p3 = 100f;
					waypoint.p4 = float.NaN;
					break;
				case gdPlannerTools.SURVEY:
					waypoint.id = (ushort)CMDLib.MAV_CMD.SURVEY_GRID;
					waypoint.alt = 100f;
					break;
				case gdPlannerTools.CORIDOR:
					// When the last item is a corridor, the point becomes one more of its bounds,
					// the item is recomputed, the route is redrawn, and no new item is created.
					// With an empty list the id is not set here, and the takeoff rule below
					// applies.
					if (MainView.Mission.Waypoints.Count > 0)
					{
						if(MainView.Mission.GetLastWaypoint().Waypoint.id == (ushort)CMDLib.MAV_CMD.CORIDOR_SCAN)
                        {
							GenericMissionItem item = MainView.Mission.GetLastWaypoint();
							item.Bounds.Add(new PointLatLngAlt(lat, lng, alt));
							item.Update();
							GenerateFlightRoute();
							return;
						}
						else
						{
							waypoint.id = (ushort)CMDLib.MAV_CMD.CORIDOR_SCAN;
							waypoint.alt = 100f;
						}
					}
					break;
				case gdPlannerTools.GEOFENCE:
					waypoint.id = (ushort)CMDLib.MAV_CMD.POLYNAV_FENCE_VERTEX_EXCLUSION;
					waypoint.alt = 35f;
					break;
				case gdPlannerTools.GEOFENCE_CIRCLE:
					waypoint.id = (ushort)CMDLib.MAV_CMD.CIRCLE_FENCE_EXCLUSION;
					waypoint.alt = 35f;
					waypoint.p1 = 100f;
					break;
				case gdPlannerTools.POI:
					waypoint.id = (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION;
					// The POI altitude is the terrain height at the point.
					waypoint.alt = (float)srtm.getAltitude(waypoint.lat, waypoint.lng).alt;
					break;
				default:
					waypoint.id = (ushort)MAVLink.MAV_CMD.WAYPOINT;
					waypoint.alt = 100f;
					waypoint.p4 = float.NaN;
					break;
			}

			// setup waypoint to takeoff if mission is empty and not specified
			if (SelectedTool != gdPlannerTools.TAKEOFF && MainView.Mission.WPcount == 0)
			{
				// Trace: on an empty mission the LOITER tool yields VTOL_TAKEOFF at 35 m that
				// still carries p1 60 and p3 100. On a non-empty mission the TAKEOFF tool yields a
				// plain WAYPOINT that keeps the takeoff default of 35 m.
				waypoint.id = (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF;
				waypoint.alt = 35f;
			}
			else if (SelectedTool == gdPlannerTools.TAKEOFF && MainView.Mission.WPcount > 0)
			{
				waypoint.id = (ushort)MAVLink.MAV_CMD.WAYPOINT;
				waypoint.p4 = float.NaN;
			}

			// Fences go to the separate fence list with their ids set again, which undoes the
			// takeoff substitution for fences on an empty mission. POI is added with both flags
			// false; every other tool is added with the third flag true.
			switch (SelectedTool)
			{
				case gdPlannerTools.GEOFENCE:
					waypoint.id = (ushort)CMDLib.MAV_CMD.POLYNAV_FENCE_VERTEX_EXCLUSION;
					MainView.Mission.AddFence(waypoint);
					break;
				case gdPlannerTools.GEOFENCE_CIRCLE:
					waypoint.id = (ushort)CMDLib.MAV_CMD.CIRCLE_FENCE_EXCLUSION;
					MainView.Mission.AddFence(waypoint);
					break;
				case gdPlannerTools.POI:
					MainView.Mission.AddWP(waypoint, false, false);
					break;
				default:
					MainView.Mission.AddWP(waypoint, false, true);
					break;
			}
		}

		/// <summary>
		/// Rebuilds every mission and fence marker from MainView.Mission, then regenerates the
		/// route. Command items without a position are drawn beside the last navigation waypoint
		/// and stacked by prevNavWPId.
		/// </summary>
		private void DrawMarkers()
		{
			if (GDMap.objectsoverlay != null)
			{
				GDMap.objectsoverlay.Markers.Clear();
			}

			// prevWp is the last navigation point, where the following command markers are
			// anchored. prevNavWPId numbers those markers and restarts at 0 at each navigation
			// point.
			PointLatLngAlt prevWp = new PointLatLngAlt(0, 0, 0);
			int prevNavWPId = 0;

			float homeAlt = MainView.Mission.HomePosition.alt;

			//Standart Waypoint markers
			for (int i = 0; i < MainView.Mission.WPcount; i++)
			{
				try
				{
					ushort cmd = MainView.Mission.GetWaypoint(i).Waypoint.id;
					if (Common.isWaypointDrawable(cmd))
					{
						// populate mapoverlay.markers
						double wp_alt = MainView.Mission.GetWaypoint(i).Waypoint.alt;
						double wp_lat = MainView.Mission.GetWaypoint(i).Waypoint.lat;
						double wp_lng = MainView.Mission.GetWaypoint(i).Waypoint.lng;

						float wp_p1 = MainView.Mission.GetWaypoint(i).Waypoint.p1;
						float wp_p2 = MainView.Mission.GetWaypoint(i).Waypoint.p2;
						float wp_p3 = MainView.Mission.GetWaypoint(i).Waypoint.p3;
						float wp_p4 = MainView.Mission.GetWaypoint(i).Waypoint.p4;

						// Height above terrain is home altitude plus the relative waypoint
						// altitude minus the terrain height, floored. For example, 200 + 100 − 250
						// gives 50.
						int wpAGLAltitude = (int)Math.Floor(homeAlt + wp_alt - srtm.getAltitude(wp_lat, wp_lng).alt);
						wp_alt = Math.Floor(wp_alt);


						if (Common.isNavigationCommand(cmd))
						{
							prevWp = new PointLatLngAlt(wp_lat, wp_lng, wp_alt);
							prevNavWPId = 0;
						}

						switch (cmd)
						{
							case (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL:
								string tText = "Trigger onboard camera once.";
								// p1 picks the label: 2 uses p2's sign for record on or off, 3
								// picks IR or day mode, and 26 picks pilot or stow. Any other
								// value keeps the single-trigger text.
								if (wp_p1 == 2) { tText = wp_p2 > 0 ? "Record ON" : "Record OFF"; }
								else if (wp_p1 == 3) { tText = wp_p2 > 0 ? "Camera mode: IR" : "Camera mode: DAY"; }
								else if (wp_p1 == 26) { tText = wp_p2 < 0 ? "Camera mode: PILOT" : "Camera mode: STOW"; }
								prevNavWPId++;
								// Skipping 0 keeps slot 0 unused after a land-start marker has
								// counted down: −1 followed by ++ gives 0, which is pushed on to
								// 1.
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), tText, prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;
							case (ushort)MAVLink.MAV_CMD.DO_JUMP:
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								// p1 is shown plus one, so a p1 of 3 reads "Jump to waypoint : 4".
								GDMap.addCommandMarker(i.ToString(), "Jump to waypoint : " + (wp_p1 + 1) + " \nRepeat " + wp_p2 + " times.", prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;
							case (ushort)MAVLink.MAV_CMD.DELAY:
								string tdelay = "";
								// When p2, p3 and p4 are all zero the delay is p1 seconds;
								// otherwise it is shown as H:M:S from p2 to p4, so 0, 1, 30 reads
								// 0:1:30.
								if (wp_p2 + wp_p3 + wp_p4 == 0)
								{ tdelay = "Wait for " + wp_p1 + " seconds"; }
								else { tdelay = "Wait for (H:M:S) " + wp_p2 + ":" + wp_p3 + ":" + wp_p4; }
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), tdelay, prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;
							case (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION:
								string vtolText = "Do transition to ";
								vtolText += wp_p1 == (int)MAVLink.MAV_VTOL_STATE.MC ? "Copter" : "Airplane";
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), vtolText, prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;

							case (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST:
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), wp_p1 == 0 ? "Disable camera trigger" : "Enable camera trigger. \nDistance: " + wp_p1 + " meters.", prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;

							case ((ushort)MAVLink.MAV_CMD.RETURN_TO_LAUNCH):
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), "Return to launch and land.", prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;
							case (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED:
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker(i.ToString(), "Change airspeed to " + wp_p2.ToString() + " m/s", prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;
							case ((ushort)MAVLink.MAV_CMD.DO_LAND_START):
								// Land start is drawn at the next navigation item from this index
								// on and counts down into negative slots. With no later navigation
								// item it falls back to the last navigation point and counts up
								// like the other commands.
								bool found = false;
								for (int n = i; n < MainView.Mission.WPcount; n++)
								{
									if (Common.isNavigationCommand(MainView.Mission.GetWaypoint(n).Waypoint.id))
									{
										double fwlandlat = MainView.Mission.GetWaypoint(n).Waypoint.lat;
										double fwlandlng = MainView.Mission.GetWaypoint(n).Waypoint.lng;
										prevNavWPId--;
										if (prevNavWPId == 0) { prevNavWPId--; }
										GDMap.addCommandMarker("LS", "Land start", fwlandlng, fwlandlat, prevNavWPId);
										found = true;
										break;
									}
								}
								if (found) { break; }
								prevNavWPId++;
								if (prevNavWPId == 0) { prevNavWPId++; }
								GDMap.addCommandMarker("LS", "Land start", prevWp.Lng, prevWp.Lat, prevNavWPId);
								break;

							case (ushort)MAVLink.MAV_CMD.TAKEOFF:
							case (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF:
								GDMap.addTakeoffMarker(i, "Altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude, wp_lng, wp_lat, null);
								break;

							case (ushort)MAVLink.MAV_CMD.LAND:
							case (ushort)MAVLink.MAV_CMD.VTOL_LAND:
								string subText = wp_p2 > 0 ? "\nLand at Takeoff" : "";
								GDMap.addLandMarker(i, "Altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude + " " + subText, wp_lng, wp_lat);
								break;

							case ((ushort)MAVLink.MAV_CMD.LOITER_TO_ALT):
								// LOITER_TO_ALT keeps its radius in p2 and shows no yaw. The
								// LOITER_TIME and LOITER_UNLIM cases take the radius from p3 and
								// the yaw from p4, and hide the yaw line when p4 is NaN.
								GDMap.addLoiterMarker(i, "Target altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude + " \nRadius (m): " + (int)wp_p2, wp_lng, wp_lat, null, (int)wp_p2, float.NaN);
								break;
							case ((ushort)MAVLink.MAV_CMD.LOITER_TIME):
								string textYaw = float.IsNaN(wp_p4) ? "" : string.Format("\nYaw: {0}", (int)wp_p4);
								GDMap.addLoiterMarker(i, "Altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude + " \nHold time (sec): " + wp_p1 + " \nRadius (m): " + (int)wp_p3 + " " + textYaw, wp_lng, wp_lat, null, (int)wp_p3, wp_p4);
								break;
							case ((ushort)MAVLink.MAV_CMD.LOITER_UNLIM):
								string textYaw2 = float.IsNaN(wp_p4) ? "" : string.Format("\nYaw: {0}", (int)wp_p4);
								GDMap.addLoiterMarker(i, "Altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude + " \nRadius (m): " + (int)wp_p3 + " " + textYaw2, wp_lng, wp_lat, null, (int)wp_p3, wp_p4);
								break;
							case (ushort)CMDLib.MAV_CMD.SURVEY_GRID:
								GenericMissionItem itemSurvey = MainView.Mission.GetWaypoint(i);

								// Update recomputes the survey from its bounds before the marker
								// is built; the corridor case does the same.
								itemSurvey.Update();
								GDMap.addSurveyGridMarker(i.ToString(), itemSurvey.Bounds, itemSurvey.Position);
								break;
							case (ushort)CMDLib.MAV_CMD.CORIDOR_SCAN:
								GenericMissionItem itemCoridor = MainView.Mission.GetWaypoint(i);

								itemCoridor.Update();
								GDMap.addCoridorGridMarker(i.ToString(), itemCoridor.Bounds, itemCoridor.Position);
								break;
							case (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION:
								GDMap.addROIMarker(i.ToString(), "Camera ROI", wp_lng, wp_lat);
								break;

							default:
								// Altitude buttons are drawn only when
								// MainView.drawAltitudeButtons is on and the mission is unlocked.
								GDMap.addWaypointMarker(i, "Altitude (m): " + wp_alt + " \nAGL (m): " + wpAGLAltitude, wp_lng, wp_lat, null, true, (MainView.drawAltitudeButtons && !MainView.MissionLocked));
								break;

						}
					}
				}
				catch (Exception ex)
				{
					// A failing item is logged and skipped, so the remaining markers are still
					// drawn.
					MainView.log.Warning("DockMap: DrawMarkers method failed.", ex);
				}
			}
			//Fences
			int fence_num = 0;

			// fence_num advances for every fence, including ids not drawn here, so each marker's
			// tag is the fence's position in GeoFences. deny is 0 for return points and 1 for
			// exclusions.
			foreach (GeoFence fence in MainView.Mission.GeoFences)
			{
				if (fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.POLYNAV_FENCE_RETURN_POINT || fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.POLYNAV_FENCE_VERTEX_EXCLUSION)
				{
					int deny = fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.POLYNAV_FENCE_RETURN_POINT ? 0 : 1;
					GDMap.addGeoFenceMarker(fence_num.ToString(), fence.Bounds, deny);
				}
				else if (fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.CIRCLE_FENCE_RETURN_POINT || fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.CIRCLE_FENCE_EXCLUSION)
				{
					int deny = fence.Waypoint.id == (ushort)CMDLib.MAV_CMD.CIRCLE_FENCE_RETURN_POINT ? 0 : 1;
					GDMap.addGeoFenceCircleMarker(fence_num.ToString(), fence.Waypoint.lng, fence.Waypoint.lat, fence.Waypoint.p1, deny);
				}

				fence_num++;
			}
			GenerateFlightRoute();
		}

		/// <summary>
		/// Shows or hides the altitude buttons on every waypoint marker except those captioned T
		/// and L, then refreshes the quick actions and controls for the current flight mode.
		/// </summary>
		public void HideShowExtendedControls(bool show)
		{
			try
			{
				foreach (var m in GDMap.objectsoverlay.Markers)
				{
					if (m is GMapMarkerWP)
					{
						GMapMarkerWP wp = m as GMapMarkerWP;
						if (wp.Caption != "T" && wp.Caption != "L")
						{
							wp.drawButtons = show;
						}
					}
				}
			}
			catch { }
			ToggleQuickActions(MainView.MavInterface.MAV.cs.VehicleFlightMode);
			ToggleQuickControls(MainView.MavInterface.MAV.cs.VehicleFlightMode);
			MainMap.Invalidate();
		}

		/// <summary>
		/// Walks the mission once to build the flown route. Navigation items add their own point,
		/// command items repeat the last navigation point, and survey, corridor and group items add
		/// their generated grid. The route feeds the map polyline, the survey footprints, the
		/// elevation plot, the optional radio-link trace and the distance label.
		/// </summary>
		public void GenerateFlightRoute()
		{
			List<PointLatLngAlt> Route = new List<PointLatLngAlt>();
			var dynamicPolygons = new List<GMapPolygon>();
			PointLatLngAlt lastNavPoint = new PointLatLngAlt(0, 0, 0);
			int returnToLaunchWPIndex = -1;
			for (int i = 0; i < MainView.Mission.WPcount; i++)
			{
				ushort cmd = MainView.Mission.GetWaypoint(i).Waypoint.id;
				if (Common.isWaypointDrawable(cmd))
				{
					if (Common.isNavigationCommand(cmd))
					{
						lastNavPoint = new PointLatLngAlt(MainView.Mission.GetWaypoint(i).Waypoint.lat, MainView.Mission.GetWaypoint(i).Waypoint.lng, MainView.Mission.GetWaypoint(i).Waypoint.alt);
					}

					switch (cmd)
					{
						// Command items add the last navigation point again, so the route stays at
						// that place while each drawable item still adds an entry.
						case (ushort)MAVLink.MAV_CMD.RETURN_TO_LAUNCH:
						case (ushort)MAVLink.MAV_CMD.DELAY:
						case (ushort)MAVLink.MAV_CMD.DO_JUMP:
						case (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED:
						case (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION:
						case (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST:
						case (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION:
						case (ushort)MAVLink.MAV_CMD.DO_LAND_START:
						case (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL:
							Route.Add(lastNavPoint);
							break;
						case (ushort)CMDLib.MAV_CMD.SURVEY_GRID:// add path
						case (ushort)CMDLib.MAV_CMD.CORIDOR_SCAN:
						case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_STRUCTURE:
							GenericMissionItem sItem = MainView.Mission.GetWaypoint(i);
							Route.AddRange(sItem.Grid);
							// The grid's last point becomes the anchor for later command items; an
							// empty grid keeps the previous anchor.
							if(sItem.Grid.Count > 0) {lastNavPoint = sItem.Grid[sItem.Grid.Count - 1]; }
							if(sItem is SurveyMissionItem)
							{
								dynamicPolygons.AddRange((sItem as SurveyMissionItem).FootPrints);
							}
							break;
						default:
							Route.Add(new PointLatLngAlt(MainView.Mission.GetWaypoint(i).Waypoint.lat, MainView.Mission.GetWaypoint(i).Waypoint.lng, MainView.Mission.GetWaypoint(i).Waypoint.alt));
							break;
					}
				}
				// Records the mission index of the first LOITER_UNLIM, drawable or not, and passes
				// it to RegeneratePolygon; -1 means there is none.
				if (cmd == (ushort)MAVLink.MAV_CMD.LOITER_UNLIM && returnToLaunchWPIndex < 0)
				{
					returnToLaunchWPIndex = i;
				}
			}
			try
			{
				GDMap.RegeneratePolygon(Route, DisplayDistances, returnToLaunchWPIndex, true);
			}
			catch { }
			try
			{
				// Survey footprints replace every polygon on the objects overlay.
				GDMap.objectsoverlay.Polygons.Clear();
				foreach (GMapPolygon p in dynamicPolygons)
				{
					GDMap.objectsoverlay.Polygons.Add(p);
				}
			}
            catch { }
			MainView._dockElevationPlot.UpdatePlot(Route);
			try
			{
				GDMap.infooverlay.Clear();
				if (MainView.isRadioLinkShow)
				{
					DrawRadiolinkTrace(Route);
				}
			}
			catch { }

			// Label and panel updates go through Invoke. The panel width is its padding plus every
			// child's width: with the designer values, 3 + 3 + 90 + 24 + 80 + 24 = 224.
			this.Invoke((MethodInvoker)delegate {

                try
                {
                    MainView._dockMap.LBL_MissionDistance.Text = GDMap.getMissionDistance(Route).ToString() + " m";
                    MainView._dockMap.MapInfoPanel.Width = MainView._dockMap.MapInfoPanel.Padding.Left + MainView._dockMap.MapInfoPanel.Padding.Right;
                    foreach (Control c in MainView._dockMap.MapInfoPanel.Controls)
                    {
                        MainView._dockMap.MapInfoPanel.Width += c.Width;
                    }
                }
                catch(Exception ex)
                {
                    MainView.log.Error("DockMap: GenerateFlight route failed.", ex);
                }
            });

		}

		/// <summary>
		/// Traces the radio link from the first route point along the route. Nothing is added for
		/// an empty route or an empty result.
		/// </summary>
		private void DrawRadiolinkTrace(List<PointLatLngAlt> Route)
		{
			if (Route.Count > 0)
			{
				RadioLinkTracer tracer = new RadioLinkTracer((GMap.NET.PointLatLng)Route[0], Route, 5);
				if (tracer.RadioLink.Count > 0)
				{
					GMapMarkerRadioLink tracerMarker = new GMapMarkerRadioLink(tracer.RadioLink);
					GDMap.infooverlay.Markers.Add(tracerMarker);
				}
			}
		}

		/// <summary>
		/// Starts the background refresh loop unless one is already flagged as running.
		/// </summary>
		public void RunThread()
		{
			if (UI_UpdateThreadRun)
				return;

			UI_UpdateThread = new Thread(mainloop)
			{
				IsBackground = true,
				Priority = ThreadPriority.Normal,
				Name = "MAP Thread"
			};
			UI_UpdateThreadRun = true;
			UI_UpdateThread.Start();
		}

		/// <summary>
		/// Only clears the flag, and the loop exits at its next check. The tools panel is shown
		/// again and the camera overlay cleared at once.
		/// </summary>
		public void StopThread()
		{
			UI_UpdateThreadRun = false;
			ToolsPannel.Visible = true;
			cleanCameraOverlay();
		}

		/// <summary>
		/// While suspended, mainloop still updates the warnings, quick actions and context menu,
		/// but skips the vehicle, loiter and camera overlays and clears the camera overlay on each
		/// tick.
		/// </summary>
		public void SuspendThread()
		{
			if (UI_UpdateThreadSuspended != true)
				UI_UpdateThreadSuspended = true;
		}

		public void RecoverThread()
		{
			if (UI_UpdateThreadSuspended != false)
				UI_UpdateThreadSuspended = false;
		}

		/// <summary>
		/// Plain fields written on the UI thread and read by the map thread.
		/// </summary>
		bool UI_UpdateThreadRun = false;
		bool UI_UpdateThreadSuspended = false;
		Thread UI_UpdateThread;
		/// <summary>
		/// Set by onMouseDown when an altitude button took the press.
		/// </summary>
		bool markerCaptured = false;
		void mainloop()
		{
			// Comparing with UI_UpdateThread makes an older loop exit once RunThread has started a
			// newer one. This happens, for example, when StopThread and RunThread run in quick
			// succession while the old loop is still sleeping.
			while (UI_UpdateThreadRun && UI_UpdateThread == Thread.CurrentThread)
			{
				// While the document has no parent, the loop checks once a second and does no UI
				// work.
				if (!IsOnDock)
				{
					Thread.Sleep(1000);
					continue;
				}

				// All UI work runs through Invoke, which blocks this thread until it finishes.
				// With the 50 ms sleep, ticks come at most about 20 times a second.
				this.Invoke((MethodInvoker)delegate {
					// An armed vehicle always gets the flight actions menu. After disarming, the
					// planning menu replaces it, while menus set by toggleContextMenu are left
					// alone.
					if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
					{
						MainMap.ContextMenuStrip = MapActionsMenu;
					}
					else if (MainMap.ContextMenuStrip == MapActionsMenu)
					{
						MainMap.ContextMenuStrip = MapPlanningToolsMenu;
					}
					updateWarning();
					ToggleQuickActions(MainView.MavInterface.MAV.cs.VehicleFlightMode);
					ToggleQuickControls(MainView.MavInterface.MAV.cs.VehicleFlightMode);
					if (!UI_UpdateThreadSuspended && IsOnDock)
					{
						updatePlaneMarker();
						updateLoiterMarker();
						updateCameraOverlay();
						if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
						{
							// Planning tools are hidden while armed and shown again when disarmed.
							if (ToolsPannel.Visible) { ToolsPannel.Visible = false; }
						}
						else
						{
							if (!ToolsPannel.Visible) { ToolsPannel.Visible = true; }
						}
					}
					else
					{
						cleanCameraOverlay();
					}
				});

				Thread.Sleep(50);
			}
		}

		// Jump to GOTO Position features
		private int getDistance(PointLatLngAlt vehiclePosition, PointLatLngAlt targetPosition)
		{
			// Distance is truncated to whole metres.
			return (int)vehiclePosition.GetDistance(targetPosition);
		}
		
		/// <summary>
		/// Samples terrain every 50 m along the straight path, starting at the vehicle and stopping
		/// one step short of the target; 420 m gives 8 samples at 0, 52.5, … 367.5 m. It reports a
		/// collision when any sample's terrain plus minHeight reaches the vehicle's starting
		/// altitude. Terrain at or below 0 ends the check with no collision, and paths under 50 m
		/// are not checked.
		/// </summary>
		private bool checkTerrainCollision(PointLatLngAlt vehiclePosition, PointLatLngAlt targetPosition, int minHeight = 50)
		{
			int steps = (int)(vehiclePosition.GetDistance(targetPosition) / 50f); //50m steps

			if (steps == 0)
				return false;

			float latStep = (float)(targetPosition.Lat - vehiclePosition.Lat) / steps;
			float lngStep = (float)(targetPosition.Lng - vehiclePosition.Lng) / steps;
			float uav_alt = (float)vehiclePosition.Alt;

			for (int i = 0; i < steps; i++)
			{
				float srtm_alt = (float)srtm.getAltitude(vehiclePosition.Lat + (i * latStep), vehiclePosition.Lng + (i * lngStep)).alt;
				if (srtm_alt <= 0)
				{
					return false;
				}
				else if (srtm_alt + minHeight >= uav_alt)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Samples terrain at 36 points, one every 10°, on a circle of the given radius around the
		/// target, and compares each with the target altitude. For example, altitude 300, terrain
		/// 260 and minHeight 50 give 310 ≥ 300, which is a collision. Terrain at or below 0 ends
		/// the check with no collision.
		/// </summary>
		private bool checkTerrainRadiusCollision(PointLatLngAlt targetPosition, int radius, int minHeight = 50)
		{
			int angleStep = 10;

			float uav_alt = (float)targetPosition.Alt;

			for (int angle = 0; angle < 360; angle += angleStep)
			{
				PointLatLngAlt movedPosition = targetPosition.newpos(angle, radius);
				float srtm_alt = (float)srtm.getAltitude(movedPosition.Lat, movedPosition.Lng).alt;
				if (srtm_alt <= 0)
				{
					return false;
				}
				else if (srtm_alt + minHeight >= uav_alt)
				{
					return true;
				}
			}

			return false;
		}

		#region Map Contextmenu actions

		/// <summary>
		/// Context-menu actions use GDMap.MouseDownStart, the point of the right press that opened
		/// the menu.
		/// </summary>
		void pointCamera(object sender, EventArgs e)
		{
			pointCameraAction(new GMap.NET.PointLatLng(GDMap.MouseDownStart.Lat, GDMap.MouseDownStart.Lng));
		}

		void goToLocation(object sender, EventArgs e)
		{
			goToLocationAction(new GMap.NET.PointLatLng(GDMap.MouseDownStart.Lat, GDMap.MouseDownStart.Lng), false, true);
		}
		/// <summary>
		/// Same as goToLocation, and also points the camera at the point.
		/// </summary>
		void goToLocationPTC(object sender, EventArgs e)
		{
			goToLocationAction(new GMap.NET.PointLatLng(GDMap.MouseDownStart.Lat, GDMap.MouseDownStart.Lng), true, true);
		}

		/// <summary>
		/// Keeps the current guided yaw only in modes whose name contains LOITER or GUIDED;
		/// otherwise it returns NaN.
		/// </summary>
		float currentLoiterYaw()
		{
			if (!MainView.MavInterface.MAV.cs.VehicleFlightMode.Contains("LOITER") && !MainView.MavInterface.MAV.cs.VehicleFlightMode.Contains("GUIDED"))
			{
				return float.NaN;
			}
			return (float)MainView.MavInterface.MAV.cs.GuidedPositionYaw;
		}
		#endregion


		/// <summary>
		/// Distance in metres above which goToLocationAction asks for confirmation.
		/// </summary>
		private const int maxGotoHereDistance = 2000;

		/// <summary>
		/// On a worker thread, aims the camera at the terrain height under the point, plus the
		/// point's own altitude when forceAltitudeOverride is set, then switches the camera to
		/// TRACKING. cameraTargetPoint is written before the command is sent, so
		/// updateCameraOverlay shows the red target even if the send fails.
		/// </summary>
		public void pointCameraAction(PointLatLngAlt targetPoint, bool forceAltitudeOverride = false)
		{
			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					double srtm_alt = srtm.getAltitude(targetPoint.Lat, targetPoint.Lng).alt;
					if(forceAltitudeOverride)
					{
						srtm_alt += targetPoint.Alt;
					}
					cameraTargetPoint.Lat = targetPoint.Lat;
					cameraTargetPoint.Lng = targetPoint.Lng;
					cameraTargetPoint.Alt = srtm_alt;

					MainView.MavInterface.doCommandFast(MAVLink.MAV_CMD.DO_SET_ROI_LOCATION, 0, 0, 0, 0, (float)cameraTargetPoint.Lat, (float)cameraTargetPoint.Lng, (float)cameraTargetPoint.Alt, false);
					MainView.Colibri.Camera.CameraMode = NextVisionControl.ColibriCamera.NvSystemModes.TRACKING;
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tCamera Do-Set-Roi failed");
				}
			});
		}

		/// <summary>
		/// Uses NAV_LOITER_RAD when the vehicle reports it and 80 otherwise, and passes it to
		/// SetTargetGlobalInt with NaN as the second argument.
		/// </summary>
		public void holdLocationModify(double lat, double lng)
		{
			double radius = 80;
			
			if (MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_LOITER_RAD"] != null)
			{
				radius = MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_LOITER_RAD"].GetValue();
			}

			MainView.MavInterface.MAV.cs.SetTargetGlobalInt(radius, double.NaN);
		}

		/// <summary>
		/// Sends a DO_REPOSITION to the given point after a chain of checks, any of which can
		/// cancel: link open, known altitude, non-zero target, distance confirmation, loiter
		/// radius, terrain clearance with an optional new altitude, and geofences. The altitude
		/// starts as the current AMSL altitude, so the vehicle keeps its height unless the terrain
		/// step asks for more.
		/// </summary>
		public void goToLocationAction(GMap.NET.PointLatLng targetPosition, bool doPTC = false, bool askRadius = true)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			if(MainView.MavInterface.MAV.cs.VehicleAltitudeAMSL < 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to go to location, vehicle position not known.");
				return;
			}

			Locationwp newLocation = new Locationwp();
			newLocation.lat = (targetPosition.Lat);
			newLocation.lng = (targetPosition.Lng);
			newLocation.alt = MainView.MavInterface.MAV.cs.VehicleAltitudeAMSL;

			newLocation.p4 = currentLoiterYaw();

			float newRadius = 0;

			// A zero latitude or longitude in the target is treated as unknown.
			if (newLocation.lat == 0 || newLocation.lng == 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to go to location, vehicle loiter location is unknown.");
				return;
			}

			int distance = getDistance(new PointLatLngAlt(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude, 0), new PointLatLngAlt(newLocation.lat, newLocation.lng, 0));
			if (distance > maxGotoHereDistance)
			{
				// Only an Abort result cancels; any other dialog result continues. The terrain
				// warning below works the same way.
				ConfirmationDialog confirmationResult = new ConfirmationDialog("GO TO LOCATION", "Target location is too far. Proceed?", "", "");
				if (confirmationResult.Result == DialogResult.Abort)
				{
					return;
				}
			}

			// The radius is asked for only in fixed-wing flight. Comma decimals are accepted and
			// magnitudes under 80 m are rejected, so -90 passes and 60 fails. Cancelling the
			// dialog cancels the move. Other states reuse the current guided radius.
			if (askRadius && MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
			{
				ValueInputDialog valDialog = new ValueInputDialog("Enter loiter radius (meters):", MainView.MavInterface.MAV.cs.GuidedPositionRadius.ToString(), -999f, 999f, true, true);
				if (valDialog.Result == DialogResult.OK)
				{
					if (valDialog.Value.Contains(","))
					{
						valDialog.Value = valDialog.Value.Replace(",", ".");
					}
					newRadius = float.Parse(valDialog.Value, System.Globalization.CultureInfo.InvariantCulture);

					if (Math.Abs(newRadius) < 80)
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tLoiter radius is invalid.");
						return;
					}
				}
				else { return; }
			}
			else
			{
				newRadius = (float)MainView.MavInterface.MAV.cs.GuidedPositionRadius;
			}

			// Checks the straight path at the vehicle's absolute altitude and the loiter circle at
			// the target, both with a 50 m margin. The confirmation dialog appears only in
			// fixed-wing flight.
			if (checkTerrainCollision(new PointLatLngAlt(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude, MainView.MavInterface.MAV.cs.VehicleAltitudeAbs), new PointLatLngAlt(newLocation.lat, newLocation.lng, 0), 50) || checkTerrainRadiusCollision(new PointLatLngAlt(newLocation.lat, newLocation.lng, MainView.MavInterface.MAV.cs.VehicleAltitudeAbs), (int)newRadius, 50))
			{
				if (MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
				{
					ConfirmationDialog confirmationResult = new ConfirmationDialog("WARNING!", "Dangerous altitude! Proceed anyway?", "", "");
					if (confirmationResult.Result == DialogResult.Abort)
					{
						return;
					}
				}
				
				// When the target terrain is higher than home, a fixed-wing vehicle left under 35
				// m above it must enter a higher altitude. Trace: home terrain 200 and target
				// terrain 260 give an offset of 60. At 80 m relative, 80 − 60 = 20 < 35, so the
				// minimum and the proposed value are 95. With AMSL 280, an entry of 95 becomes 95
				// + (280 − 80) = 295.
				double home_alt = srtm.getAltitude(MainView.Mission.HomePosition.lat, MainView.Mission.HomePosition.lng).alt;
				float newaltoffset = (float)srtm.getAltitude(newLocation.lat, newLocation.lng).alt - (float)home_alt;
				float uavAltitudeRelative = MainView.MavInterface.MAV.cs.VehicleAltitude;

				if (newaltoffset > 0)
				{
					if (uavAltitudeRelative - newaltoffset < 35 && MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
					{
						int minimumAllowedAltitude = (int)Math.Floor(newaltoffset + 35);
						ValueInputDialog altDialog = new ValueInputDialog("Enter new loiter altitude (meters):", uavAltitudeRelative < minimumAllowedAltitude ? minimumAllowedAltitude.ToString() : ((int)uavAltitudeRelative).ToString(),  minimumAllowedAltitude, float.MaxValue, true, false);
						if (altDialog.Result == DialogResult.OK)
						{
							if (altDialog.Value.Contains(","))
							{
								altDialog.Value = altDialog.Value.Replace(",", ".");
							}
							newLocation.alt = float.Parse(altDialog.Value, System.Globalization.CultureInfo.InvariantCulture);

							float offsetAlt = (MainView.MavInterface.MAV.cs.VehicleAltitudeAMSL - uavAltitudeRelative);
							newLocation.alt += offsetAlt;
						}
						else
						{
							return;
						}
					}
				}
			}

			// check fence polys first for collissions
			if (MainView.Mission.GeoFences.Count() > 0)
			{
				// Any fence that reports a violation for the target position cancels the move.
				foreach (GeoFence geofence in MainView.Mission.GeoFences)
				{
					if (geofence.CheckGeofenceViolation(new PointLatLngAlt(newLocation.lat, newLocation.lng, newLocation.alt)))
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\tGeofence violation. Unable to go to location.");
						return;
					}
				}
			}

			// The target is recorded locally only when doCommand returns true. The radius box is
			// then refreshed on the UI thread whatever the outcome.
			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					if (MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_REPOSITION, -1, 1, newRadius, newLocation.p4, (float)newLocation.lat, (float)newLocation.lng, newLocation.alt, true))
					{
						MainView.MavInterface.MAV.cs.SetTargetGlobalInt(newLocation.lat, newLocation.lng, newLocation.alt, newRadius, newLocation.p4);
						MainView.isGuidedModeSet = true;
						MainView.guidedModeSetTime = DateTime.Now;
					}
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tGo to location command failed");
				}

				try
				{
					this.Invoke((MethodInvoker)delegate {
						ITB_ChangeLoiterRadius.Value = ((int)MainView.MavInterface.MAV.cs.GuidedPositionRadius).ToString();
					});
				}
				catch { }
			});

			// if desired, aim the camera
			if (doPTC)
			{
				// The camera is aimed at MouseDownStart, the point of the last press.
				pointCameraAction(new GMap.NET.PointLatLng(GDMap.MouseDownStart.Lat, GDMap.MouseDownStart.Lng));
			}
		}

		/// <summary>
		/// Sends the yaw box value after checking the link and that a loiter position exists. The
		/// text NaN parses to NaN and turns the fixed yaw off.
		/// </summary>
		private void BTN_ChangeLoiterYaw_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			if (MainView.MavInterface.MAV.cs.GuidedPositionLat == 0 || MainView.MavInterface.MAV.cs.GuidedPositionLon == 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change loiter yaw, loiter location is not set.");
				return;
			}

			float newLoiterYaw = float.Parse(ITB_ChangeLoiterYaw.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);

			ChangeLoiterYaw(newLoiterYaw);
		}

		/// <summary>
		/// Repositions at the current guided target with the new yaw, keeping the altitude: NaN in
		/// the command and the stored guided altitude locally. A radius under 80 m in magnitude is
		/// sent as 80, so 50 becomes 80 and -120 stays -120.
		/// </summary>
		private void ChangeLoiterYaw(float newLoiterYaw)
		{
			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_REPOSITION, -1, 1, (Math.Abs(MainView.MavInterface.MAV.cs.GuidedPositionRadius) < 80 ? 80 : (float)MainView.MavInterface.MAV.cs.GuidedPositionRadius), newLoiterYaw, (float)MainView.MavInterface.MAV.cs.GuidedPositionLat, (float)MainView.MavInterface.MAV.cs.GuidedPositionLon, float.NaN, true);
					MainView.MavInterface.MAV.cs.SetTargetGlobalInt(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon, MainView.MavInterface.MAV.cs.GuidedPositionAlt, (Math.Abs(MainView.MavInterface.MAV.cs.GuidedPositionRadius) < 80 ? 80 : (float)MainView.MavInterface.MAV.cs.GuidedPositionRadius), newLoiterYaw);
					if (float.IsNaN(newLoiterYaw))
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tLoiter yaw disabled");
					}
					else
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tLoiter yaw changed to : " + ((int)newLoiterYaw).ToString());
					}
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tChange loiter radius command failed");
				}
			});
		}

		private void BTN_ChangeAltitude_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			// A negative AMSL altitude is treated as unknown and stops the change.
			if (MainView.MavInterface.MAV.cs.VehicleAltitudeAMSL < 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change altitude, home position altitude unknown.");
				return;
			}

			float newLoiterAltitude = float.Parse(ITB_ChangeAltitude.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
			ChangeAltitude(newLoiterAltitude);
		}

		/// <summary>
		/// In fixed-wing flight the new altitude is the current relative altitude plus the box
		/// step, which is 10 by default; 97.4 + 10 rounds to 107. When the box is being edited and
		/// holds a positive whole number, that number is used instead. Other states step by 1 m.
		/// The terrain check in ChangeAltitude is skipped.
		/// </summary>
		private void BTN_IncreaseAltitude_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			//Get custom value from textBox
			if (MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
			{
				int newAlt = (int)Math.Round(MainView.MavInterface.MAV.cs.VehicleAltitude + ITB_ChangeAltitude.Increment);
				if ((sender as InteractiveTextBox).IsInputActive)
				{
					int result = 0;
					int.TryParse((sender as InteractiveTextBox).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
					if (result > 0)
					{
						newAlt = result;
					}
				}
				ChangeAltitude(newAlt, false);
				ITB_ChangeAltitude.Value = newAlt.ToString();
			}
			else
			{
				int newAlt = (int)Math.Round(MainView.MavInterface.MAV.cs.VehicleAltitude + 1);
				ChangeAltitude(newAlt, false);
				ITB_ChangeAltitude.Value = newAlt.ToString();
			}
		}

		/// <summary>
		/// Mirror of the increase handler; 97.4 − 10 rounds to 87.
		/// </summary>
		private void BTN_DecreaseAltitude_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			if (MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
			{
				int newAlt = (int)Math.Round(MainView.MavInterface.MAV.cs.VehicleAltitude - ITB_ChangeAltitude.Increment);
				if ((sender as InteractiveTextBox).IsInputActive)
				{
					int result = 0;
					int.TryParse((sender as InteractiveTextBox).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
					if (result > 0)
					{
						newAlt = result;
					}
				}
				ChangeAltitude(newAlt, false);
				ITB_ChangeAltitude.Value = newAlt.ToString();
			}
			else
			{
				int newAlt = (int)Math.Round(MainView.MavInterface.MAV.cs.VehicleAltitude - 1);
				ChangeAltitude(newAlt, false);
				ITB_ChangeAltitude.Value = newAlt.ToString();
			}
		}

		/// <summary>
		/// Converts the requested relative altitude to AMSL with the vehicle's current offset:
		/// relative 100 and AMSL 450 give an offset of 350, so 120 is sent as 470. Latitude and
		/// longitude are sent as NaN, so only the altitude changes. The info message is logged
		/// before the command has run.
		/// </summary>
		public void ChangeAltitude(float newAlt, bool doCheckAltitude = true)
		{
			float newAltOriginal = newAlt;
			float uavRelativeAlt = MainView.MavInterface.MAV.cs.VehicleAltitude;
			float aslOffset = MainView.MavInterface.MAV.cs.VehicleAltitudeAMSL - uavRelativeAlt;

			newAlt += aslOffset;

			// The terrain check around the loiter circle runs only in fixed-wing flight and only
			// when doCheckAltitude is set.
			if (doCheckAltitude && MainView.MavInterface.MAV.cs.VehicleVTOL_Status == (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
			{
				if (checkTerrainRadiusCollision(new PointLatLngAlt(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon, newAlt), (int)MainView.MavInterface.MAV.cs.GuidedPositionRadius, 50))
				{
					ConfirmationDialog confirmationResult = new ConfirmationDialog("WARNING!", "Dangerous altitude! Proceed anyway?", "", "");
					if (confirmationResult.Result == DialogResult.Abort)
					{
						return;
					}
				}
			}

			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_REPOSITION, -1, 1, (Math.Abs(MainView.MavInterface.MAV.cs.GuidedPositionRadius) < 80 ? 80 : (float)MainView.MavInterface.MAV.cs.GuidedPositionRadius), (float)MainView.MavInterface.MAV.cs.GuidedPositionYaw, float.NaN, float.NaN, newAlt, true);
					MainView.MavInterface.MAV.cs.SetTargetGlobalInt(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon,
							newAlt,
							(Math.Abs(MainView.MavInterface.MAV.cs.GuidedPositionRadius) < 80 ? 80 : (float)MainView.MavInterface.MAV.cs.GuidedPositionRadius),
							MainView.MavInterface.MAV.cs.GuidedPositionYaw);
					MainView.isGuidedModeSet = true;
					MainView.guidedModeSetTime = DateTime.Now;
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString()+ "\t[GCS]:\tChange altitude command failed");
				}
			});

			MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tLoiter altitude changed to : " + ((int)newAltOriginal).ToString());
		}

		/// <summary>
		/// Sends the radius box value after checking the link and that a loiter position exists.
		/// </summary>
		private void BTN_ChangeLoiterRadius_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			if (MainView.MavInterface.MAV.cs.GuidedPositionLat == 0 || MainView.MavInterface.MAV.cs.GuidedPositionLon == 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change loiter radius, loiter location is not set.");
				return;
			}
			
			float newLoiterRadius = float.Parse(ITB_ChangeLoiterRadius.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
			ChangeLoiterRadius(newLoiterRadius);
		}

		/// <summary>
		/// Rejects magnitudes under 80 m and warns when the new circle comes within 50 m of terrain
		/// at the current absolute altitude. It then repositions at the guided target, keeping yaw
		/// and altitude.
		/// </summary>
		private void ChangeLoiterRadius(float newRadius)
		{
			if (MainView.MavInterface.MAV.cs.GuidedPositionLat == 0 || MainView.MavInterface.MAV.cs.GuidedPositionLon == 0)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change loiter radius, loiter location is not set.");
				return;
			}

			if (Math.Abs(newRadius) < 80)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tLoiter radius is invalid.");
				return;
			}

			if (checkTerrainRadiusCollision(new PointLatLngAlt(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon, MainView.MavInterface.MAV.cs.VehicleAltitudeAbs), (int)newRadius, 50))
			{
				ConfirmationDialog confirmationResult = new ConfirmationDialog("WARNING!", "Dangerous altitude! Proceed anyway?", "", "");
				if (confirmationResult.Result == DialogResult.Abort)
				{
					return;
				}
			}

			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_REPOSITION, -1, 1, newRadius, (float)MainView.MavInterface.MAV.cs.GuidedPositionYaw, (float)MainView.MavInterface.MAV.cs.GuidedPositionLat, (float)MainView.MavInterface.MAV.cs.GuidedPositionLon, float.NaN, true);
					MainView.MavInterface.MAV.cs.SetTargetGlobalInt(MainView.MavInterface.MAV.cs.GuidedPositionLat, MainView.MavInterface.MAV.cs.GuidedPositionLon, MainView.MavInterface.MAV.cs.GuidedPositionAlt, newRadius, MainView.MavInterface.MAV.cs.GuidedPositionYaw);
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tLoiter radius changed to : " + ((int)newRadius).ToString());
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tChange loiter radius command failed");
				}
			});
		}

		private void BTN_ChangeAirspeed_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			try
			{
				float FW_AIRSPD_TRIM = (float)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_TRIM"];
			}
			catch { }

			float newAirspeed = float.Parse(ITB_ChangeAirspeed.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
			ChangeAirspeed(newAirspeed);
		}

		/// <summary>
		/// Steps from the measured airspeed, not from the box value, unless the box is being edited
		/// and holds a positive number; 18.2 + 0.5 gives 18.7. The box then shows the result with
		/// one decimal and a dot, such as "18.7" or "09.5".
		/// </summary>
		private void BTN_IncreaseAirspeed_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			float newAirspeed = MainView.MavInterface.MAV.cs.VehicleAirSpeed + ITB_ChangeAirspeed.Increment;

			if ((sender as InteractiveTextBox).IsInputActive)
			{
				float result = 0;
				float.TryParse((sender as InteractiveTextBox).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
				if (result > 0)
				{
					newAirspeed = result;
				}
			}

			ChangeAirspeed(newAirspeed);
			ITB_ChangeAirspeed.Value = String.Format("{0:F}", newAirspeed.ToString("00.0").Replace(',', '.'));
		}

		/// <summary>
		/// Mirror of the increase handler; 18.2 − 0.5 gives 17.7, and ChangeAirspeed still rejects
		/// values outside the vehicle's limits.
		/// </summary>
		private void BTN_DecreaseAirspeed_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			float newAirspeed = MainView.MavInterface.MAV.cs.VehicleAirSpeed - ITB_ChangeAirspeed.Increment;

			if ((sender as InteractiveTextBox).IsInputActive)
			{
				float result = 0;
				float.TryParse((sender as InteractiveTextBox).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
				if (result > 0)
				{
					newAirspeed = result;
				}
			}

			ChangeAirspeed(newAirspeed);
			ITB_ChangeAirspeed.Value = String.Format("{0:F}", newAirspeed.ToString("00.0").Replace(',', '.'));
		}

		/// <summary>
		/// Validates the speed against FW_AIRSPD_MIN and FW_AIRSPD_MAX and copies them into the
		/// airspeed box's allowed range. If reading them throws, a fixed 10–40 m/s range is used
		/// instead. A valid speed is sent as DO_CHANGE_SPEED on the thread pool, and the info
		/// message is logged before the send completes.
		/// </summary>
		private void ChangeAirspeed(float newAirspeed)
		{
			try
			{
				ITB_ChangeAirspeed.AllowedRange = new List<InteractiveTextBox.Range> { new InteractiveTextBox.Range { minValue = (float)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_MIN"], maxValue = (float)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_MAX"] } };
				if (newAirspeed < (float)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_MIN"] || newAirspeed > (float)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_MAX"])
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tMission airspeed is invalid.");
					return;
				}
			}
			catch
			{ 
				if (newAirspeed < 10 || newAirspeed > 40)
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tMission airspeed is invalid.");
					return;
				}
			}

			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_CHANGE_SPEED, 0, newAirspeed, -1, 0, 0, 0, 0, true);
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tChange mission airspeed command failed");
				}
			});

			MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tMission airspeed changed to : " + newAirspeed.ToString("G3"));
		}

		#region WP Control Buttons

		/// <summary>
		/// Each click zooms in or out by one level.
		/// </summary>
		private void BTN_ZoomIn_Click(object sender, EventArgs e)
		{
			MainMap.Zoom += 1;
		}

		private void BTN_ZoomOut_Click(object sender, EventArgs e)
		{
			MainMap.Zoom -= 1;
		}
		#endregion

		// Quick contols events
		private void ToggleQuickControls(string flightMode)
		{
			// Shows the airspeed box whenever the vehicle is armed on an open link, and the
			// altitude, radius and yaw boxes only in LOITER. All boxes are hidden otherwise.
			this.Invoke((MethodInvoker)delegate {
				if (MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.BaseStream.IsOpen)
				{
					if (flightMode != "LOITER")
					{
						//Plane Stuff
						ITB_ChangeAirspeed.Visible = true;

						ITB_ChangeAltitude.Visible = false;
						ITB_ChangeLoiterRadius.Visible = false;
						ITB_ChangeLoiterYaw.Visible = false;
					}
					else
					{
						ITB_ChangeAirspeed.Visible = true;

						ITB_ChangeAltitude.Visible = true;
						ITB_ChangeLoiterRadius.Visible = true;
						ITB_ChangeLoiterYaw.Visible = true;
					}
				}
				else
				{
					ITB_ChangeAirspeed.Visible = false;
					ITB_ChangeAltitude.Visible = false;
					ITB_ChangeLoiterRadius.Visible = false;
					ITB_ChangeLoiterYaw.Visible = false;
				}
			});
		}

		/// <summary>
		/// Quick buttons: none on a closed link and only Start Mission when disarmed. When armed,
		/// Hold, Resume, Land and Return are shown, with Hold disabled in LOITER and Resume
		/// disabled in MISSION.
		/// </summary>
		private void ToggleQuickActions(string flightMode)
		{
			this.Invoke((MethodInvoker)delegate {
                if (!MainView.MavInterface.BaseStream.IsOpen)
                {
                    BTN_StartAutoMission.Visible = false;
                    BTN_Hold.Visible = false;
                    BTN_Resume.Visible = false;
                    BTN_Land.Visible = false;
                    BTN_Return.Visible = false;
                    return;
                }

                if (MainView.MavInterface.MAV.cs.IsVehicleArmed)
                {
                    switch (flightMode)
                    {
                        case "MISSION":
                            BTN_StartAutoMission.Visible = false;
                            BTN_Hold.Visible = true;
                            BTN_Hold.Enabled = true;
                            BTN_Resume.Visible = true;
                            BTN_Resume.Enabled = false;
                            BTN_Land.Visible = true;
                            BTN_Return.Visible = true;
                            break;
                        case "LOITER":
                            BTN_StartAutoMission.Visible = false;
                            BTN_Hold.Visible = true;
                            BTN_Hold.Enabled = false;
                            BTN_Resume.Visible = true;
                            BTN_Resume.Enabled = true;
                            BTN_Land.Visible = true;
                            BTN_Return.Visible = true;
                            break;
                        default:
                            BTN_StartAutoMission.Visible = false;
                            BTN_Hold.Visible = true;
                            BTN_Hold.Enabled = true;
                            BTN_Resume.Visible = true;
                            BTN_Resume.Enabled = true;
                            BTN_Land.Visible = true;
                            BTN_Return.Visible = true;
                            break;
                    }
                }
                else
                {
                    BTN_StartAutoMission.Visible = true;
                    BTN_Hold.Visible = false;
                    BTN_Resume.Visible = false;
                    BTN_Land.Visible = false;
                    BTN_Return.Visible = false;
                }
            });
		}

		/// <summary>
		/// When disarmed and the next waypoint is not 1, offers a reset through setWPCurrent(0).
		/// After confirmation, a worker switches to MISSION and, if that is confirmed, waits 1 s
		/// and arms when still disarmed.
		/// </summary>
		private void StartAutoMissionQuick(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			if (MainView.MavInterface.MAV.cs.NextWaypoint != 1 && !MainView.MavInterface.MAV.cs.IsVehicleArmed)
			{
				ConfirmationDialog confirmationResult = new ConfirmationDialog("Target waypoint warning", "First navigation waypoint is not equal 1.\nReset mission waypoint to 1?", "Yes", "No");
				if (confirmationResult.Result == DialogResult.Yes)
				{
					try
					{
						MainView.MavInterface.setWPCurrent(0);
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tStart waypoint is set to 1");
					}
					catch
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSwitch waypoint command failed");
					}
				}
			}

			// The start always asks for its own confirmation, even after the waypoint prompt.
			ConfirmationDialog confirmationResult2 = new ConfirmationDialog("START MISSION", "Please confirm mission flight", "", "");
			if (confirmationResult2.Result == DialogResult.Yes)
			{
				((DarkButton)sender).Enabled = false;

				ThreadPool.QueueUserWorkItem(delegate {
					try
					{
						if (MainView.MavInterface.setFlightModeAndValidate("MISSION"))
						{
							System.Threading.Thread.Sleep(1000);
							if (!MainView.MavInterface.MAV.cs.IsVehicleArmed)
							{
								MainView.MavInterface.doARM(true, false);
							}
						}
					}
					catch
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tMission command failed");
					}
				});
				((DarkButton)sender).Enabled = true;
			}
		}

		/// <summary>
		/// Outside LOITER, first sets the loiter radius through holdLocationModify, then switches
		/// to LOITER; both steps run on a worker thread.
		/// </summary>
		private void HoldQuick(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}
            
            ((DarkButton)sender).Enabled = false;

            ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					if (MainView.MavInterface.MAV.cs.VehicleFlightMode != "LOITER")
					{
						MainView._dockMap.holdLocationModify(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude);											 
					}
                    MainView.MavInterface.setFlightModeAndValidate("LOITER");
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tLoiter command failed");
				}
			});
			((DarkButton)sender).Enabled = true;
		}

		/// <summary>
		/// Resume and land ask for confirmation; return does not.
		/// </summary>
		private void ResumeMissionQuick(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			ConfirmationDialog confirmationResult = new ConfirmationDialog("RESUME MISSION", "Please confirm resume mission flight.", "", "");
			if (confirmationResult.Result == DialogResult.Yes)
			{
				((DarkButton)sender).Enabled = false;

				ThreadPool.QueueUserWorkItem(delegate {
					try
					{
						MainView.MavInterface.setFlightModeAndValidate("MISSION");
					}
					catch
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tMission command failed");
					}
				});
				((DarkButton)sender).Enabled = true;
			}
		}

		private void ReturnQuick(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			((DarkButton)sender).Enabled = false;

			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.setFlightModeAndValidate("RETURN");
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tReturn Home command failed");
				}
			});
			
			((DarkButton)sender).Enabled = true;
		}

		private void LandQuick(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tPlease connect first");
				return;
			}

			ConfirmationDialog confirmationResult = new ConfirmationDialog("LAND AT CURRENT POSITION", "Please confirm land at current position", "", "");
			if (confirmationResult.Result == DialogResult.Yes)
			{
				((DarkButton)sender).Enabled = false;

				ThreadPool.QueueUserWorkItem(delegate {
					try
					{
						MainView.MavInterface.setFlightModeAndValidate("LAND");
					}
					catch
					{
						MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tEmergency land command failed");
					}
				});
				
				((DarkButton)sender).Enabled = true;
			}
		}

		/// <summary>
		/// Remembers the last fence shape picked from the no-fly button's menu, so plain clicks on
		/// the button reuse it.
		/// </summary>
		bool fenceTypePoly = true;
		/// <summary>
		/// Swaps the button icon for day or night mode before selecting the polygon tool; the
		/// circle handler below does the same for circles.
		/// </summary>
		private void polygonFenceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//Recolor buttons
			BTN_wp_NoFlyTool.BackgroundImage = MainView.isDayMode ? Resources.geoPoly_b : Resources.geoPoly;
			SelectedTool = gdPlannerTools.GEOFENCE;
			fenceTypePoly = true;
		}

		private void circleFenceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//Recolor buttons
			BTN_wp_NoFlyTool.BackgroundImage = MainView.isDayMode ? Resources.geoCircle_b : Resources.geoCircle;
			SelectedTool = gdPlannerTools.GEOFENCE_CIRCLE;
			fenceTypePoly = false;
		}

		//Contextmenu Actions
		private void setAsCurrentWaypointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				DarkMessageBox.ShowError("Please connect to UAV.", "UAV is not connected", DarkDialogButton.Close);
				return;
			}
			// The telemetry dock's mission-reset prompt is switched off before the selected index
			// is sent as the current waypoint.
			MainView._dockTelemetry.MissionResetAsk = false;

			ThreadPool.QueueUserWorkItem(delegate {
				try
				{
					MainView.MavInterface.setWPCurrent((ushort)GDMap.selectedPoint);
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSwitch waypoint command failed");
				}
			});
		}

		private void reverseMissionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Reverses the mission and rebuilds the waypoint list.
			MainView.Mission.ReverseMission();
			MainView._dockWaypoints.updateMissionItemsList();
		}

		private void deleteSelectedWaypointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// delete mission elements (GenericMissionItem)
			MainView.Mission.DeleteWaypoint((ushort)GDMap.selectedPoint);
			// After the delete the rectangle and index are cleared, because the old index may now
			// point at the following item.
			GDMap.CurrentRectMarker = null;
			MainView._dockWaypoints.updateMissionItemsList();
			GDMap.selectedPoint = -1;
		}

		/// <summary>
		/// Re-references the waypoint altitude to the terrain under it instead of home: terrain −
		/// home + current. For example, terrain 320, home 200 and altitude 100 give 220. Negative
		/// altitudes and takeoff or land items are left alone, and any exception is swallowed.
		/// </summary>
		private void setAltitudeOverTerrainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Locationwp current = MainView.Mission.GetWaypoint((ushort)GDMap.selectedPoint).Waypoint;
				if (current.alt < 0)
				{
					return;
				}

				if (current.id == (int)MAVLink.MAV_CMD.TAKEOFF || current.id == (int)MAVLink.MAV_CMD.VTOL_TAKEOFF || current.id == (int)MAVLink.MAV_CMD.LAND || current.id == (int)MAVLink.MAV_CMD.VTOL_LAND)
				{
					return;
				}

				float newAlt = (float)(srtm.getAltitude(current.lat, current.lng).alt - MainView.Mission.HomePosition.alt + current.alt);
				MainView.Mission.ModifyAltitude((ushort)GDMap.selectedPoint, newAlt);
				GDMap.selectedPoint = -1;
			}
			catch { }
		}

		/// <summary>
		/// Requires an item before the current one; Mission inserts the new item, and the selection
		/// is then cleared.
		/// </summary>
		private void insertWaypointBeforeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MainView.Mission.currentWaypoint - 1 < 0)
			{
				return;
			}

			try
			{
				MainView.Mission.InsertWaypointBefore();
				MainView._dockWaypoints.updateMissionItemsList();
				GDMap.CurrentRectMarker = null;
				GDMap.selectedPoint = -1;
			}
			catch { }
		}

		/// <summary>
		/// Requires an item after the current one.
		/// </summary>
		private void insertWaypointAfterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MainView.Mission.currentWaypoint + 1 >= MainView.Mission.WPcount)
			{
				return;
			}

			try
			{
				MainView.Mission.InsertWaypointAfter();
				MainView._dockWaypoints.updateMissionItemsList();
				GDMap.CurrentRectMarker = null;
				GDMap.selectedPoint = -1;
			}
			catch { }
		}

		/// <summary>
		/// Land start requires currentWaypoint ≥ 1 and is inserted before it. Every other action
		/// requires an item after the current one and is inserted after it. The new item then gets
		/// the chosen command and default parameters: Delay uses 30 and Change Airspeed uses 18. An
		/// unknown entry deletes the inserted item again.
		/// </summary>
		private void addSpecialCommand_Click(object sender, EventArgs e)
		{
			if ((sender as ToolStripMenuItem).Name == "do_LandStart" ? MainView.Mission.currentWaypoint < 1 : MainView.Mission.currentWaypoint + 1 >= MainView.Mission.WPcount)
			{
				return;
			}
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			int wpNo;

			if ((sender as ToolStripMenuItem).Name == "do_LandStart")
			{
				wpNo = MainView.Mission.InsertWaypointBefore();
			} else
			{
				wpNo = MainView.Mission.InsertWaypointAfter();
			}

			switch (menuItem.Name)
			{
				case "do_TransitionToPlane":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION);
					MainView.Mission.ModifyParams(wpNo, (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW, 0, 0, 0);
					break;

				case "do_TransitionToCopter":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION);
					MainView.Mission.ModifyParams(wpNo, (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC, 0, 0, 0);
					break;

				case "do_ChangeSpeed":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED);
					MainView.Mission.ModifyParams(wpNo, 0, 18, 0, 0);
					break;

				case "do_LandStart":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_LAND_START);
					break;

				case "do_Trigger":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL);
					MainView.Mission.ModifyParams(wpNo, 0, 0, 0, 0);
					MainView.Mission.ModifyPosition(wpNo, new PointLatLngAlt(1, 0, 0), true);
					break;

				case "do_JumpToWp":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DO_JUMP);
					MainView.Mission.ModifyParams(wpNo, 1, 1, 0, 0);
					break;

				case "do_Delay":
					MainView.Mission.ModifyCommand(wpNo, (ushort)MAVLink.MAV_CMD.DELAY);
					MainView.Mission.ModifyParams(wpNo, 30, 0, 0, 0);
					break;

				default:
					MainView.Mission.DeleteWaypoint(wpNo);
					break;
			}
			MainView._dockWaypoints.updateMissionItemsList();
			GDMap.selectedPoint = -1;
		}
    }
}
