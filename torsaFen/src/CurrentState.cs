/*
 * Holds the latest telemetry of one vehicle and turns raw MAVLink messages into values ready for
 * display. UpdateCurrentState is called repeatedly with the vehicle's MAVState. For each message
 * id it takes the cached packet, copies it into a private struct field and usually clears it. The
 * public properties then derive units, wrap-arounds, smoothed values and formatted strings from
 * those structs each time they are read. Several getters change state when read: battery usage
 * integration, target smoothing, the read-once target flag and the guided-mode flag. Events report
 * state updates, arming and flight-mode changes, ADS-B updates and telemetry loss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using GMap.NET;
using Utilities;

namespace torsaFen
{
    /// <summary>
    /// Mutable per-vehicle state. ResetInternals and UpdateCurrentState lock on the instance
    /// itself, so other code locking on it is serialized with them. Clone produces a shallow copy
    /// that shares lists and event handlers.
    /// </summary>
    public class CurrentState : ICloneable
    {
        //setup

        [Newtonsoft.Json.JsonIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public MAVState parent;

        /// <summary>
        /// Smoothed value written through the VerticalSpeed setter. The VehicleAltitude setter and
        /// the VerticalSpeed getter also write it directly to reset it to 0.
        /// </summary>
        private float _verticalspeed;
        private float _climbrate;

        //main hud

        [DisplayTextAttribute("Vertical Speed (m/s)")]
        public float VerticalSpeed
        {
            // A NaN stored value is replaced by 0 on read, so later blends in the setter start
            // from 0 instead of staying NaN forever.
            get
            {
                if (float.IsNaN(_verticalspeed))
                {
                    _verticalspeed = 0;
                    return _verticalspeed;
                }

                return _verticalspeed;
            }
            set
            {
                // Exponential blend weighting the new sample 0.6 and the previous value 0.4; e.g.
                // previous 1.0 and new 2.0 give 0.4 + 1.2 = 1.6 m/s.
                _verticalspeed = _verticalspeed * 0.4f + value * 0.6f;
            }
        }

        /// <summary>
        /// Unsmoothed climb rate, set alongside VerticalSpeed by the VehicleAltitude setter.
        /// </summary>
        [DisplayTextAttribute("ClimbRate (m/s)")]
        public float climbrate { get { return _climbrate; } set { _climbrate = value; } }

        /// <summary>
        /// Accumulated once per clock second in UpdateCurrentState while armed, and reset to 0
        /// there when the link's base stream is closed.
        /// </summary>
        [DisplayTextAttribute("Traveled Distance (m)")]
        public float distTraveled { get; set; }

        /// <summary>
        /// Incremented by one per clock second in UpdateCurrentState while armed and either
        /// throttle is above 12 or ground speed is above 3.
        /// </summary>
        [DisplayTextAttribute("Time in Air (sec)")]
        public int timeInAir { get; set; }

        [DisplayTextAttribute("Time in Air (H:M:S)")]
        public string timeInAirHMS
        {
            get
            {
                // TimeSpan.Hours excludes whole days, so 3725 s shows 01:02:05 while 90000 s (25
                // h) shows 01:00:00.
                TimeSpan t = TimeSpan.FromSeconds(timeInAir);
                return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            }
        }

        /// <summary>
        /// Metres, converted from the DISTANCE_SENSOR centimetre reading.
        /// </summary>
        [DisplayTextAttribute("Distance Sensor (m)")]
        public float dist_sensor { get; set; }

        /// <summary>
        /// Recreated as an empty list by ResetInternals. UpdateCurrentState appends
        /// firmware-version lines to the messages list of MainView's interface.
        /// </summary>
        public List<string> messages { get; set; }
        public string criticalMessage { get; set; }

        /// <summary>
        /// Start of the current 50 ms throttle window in UpdateCurrentState.
        /// </summary>
        private DateTime lastupdate = DateTime.Now;
        /// <summary>
        /// Holds the datetime seen at the last once-per-second tick; only its Second component is
        /// compared.
        /// </summary>
        private DateTime lastsecondcounter = DateTime.Now;
        /// <summary>
        /// Position at the previous second tick. Zero latitude or longitude means there is no base
        /// yet, so no distance is added.
        /// </summary>
        private PointLatLngAlt lastpos = new PointLatLngAlt();

        public uint Capabilities { get; set; }

        /// <summary>
        /// Time of the previous battery-current read. DateTime.MinValue means the next read only
        /// seeds it.
        /// </summary>
        DateTime _lastcurrent = DateTime.MinValue;

        MAVLink.mavlink_heartbeat_t _heartBeat;
        /// <summary>
        /// Arming state at the previous heartbeat, compared to raise OnArmingStateChanged only on a
        /// change.
        /// </summary>
        private bool _armedState;
        /// <summary>
        /// Flight-mode string at the previous heartbeat, compared to raise OnFlightModeChanged only
        /// on a change.
        /// </summary>
        private string _flightMode;
        MAVLink.mavlink_sys_status_t _sys_status;
        MAVLink.mavlink_battery_status_t _battery_status_vehicle;
        MAVLink.mavlink_battery_status_t _battery_status_payload;

        MAVLink.mavlink_gps_raw_int_t _gps_raw_int;
        /// <summary>
        /// True once GLOBAL_POSITION_INT has delivered a non-zero position. While true, GPS_RAW_INT
        /// no longer sets latitude, longitude or ASL altitude.
        /// </summary>
        bool useLocation = false;
        /// <summary>
        /// Altitude and time of the last climb-rate sample, used as the baseline for the next one.
        /// </summary>
        private float oldalt = 0;
        DateTime lastalt = DateTime.MinValue;
        float _alt;
        private MAVLink.mavlink_gps2_raw_t _gps2_raw;
        private MAVLink.mavlink_attitude_target_t _attitude_target;
        private MAVLink.mavlink_attitude_t _attitude;
        private MAVLink.mavlink_local_position_ned_t _local_position_ned;
        public MAVLink.mavlink_global_position_int_t _global_position_int;
        private MAVLink.mavlink_mission_current_t _mission_current;
        private MAVLink.mavlink_nav_controller_output_t _nav_controller_output;
        /// <summary>
        /// Running values for the half-and-half smoothing done in the NavTargetAltitude and
        /// NavTargetAirspeed getters.
        /// </summary>
        float _targetalt = 0;
        float _targetairspeed = 0;
        /// <summary>
        /// Yaw starts as NaN and yaw_rate starts as 150, so GuidedPositionYaw reads NaN and
        /// GuidedPositionRadius reads 150 until a target is set or received.
        /// </summary>
        MAVLink.mavlink_position_target_global_int_t _position_target_global_int = new MAVLink.mavlink_position_target_global_int_t()
        {
            yaw = float.NaN,
            yaw_rate = 150f
        };
        MAVLink.mavlink_rc_channels_t _rc_channels;
        private MAVLink.mavlink_rc_channels_override_t _rc_channels_override;
        private MAVLink.mavlink_mission_item_int_t _mission_item_int;
        MAVLink.mavlink_position_target_local_ned_t _position_target_local_ned;
        MAVLink.mavlink_highres_imu_t _high_res_imu;
        /// <summary>
        /// Backing flag for TargetGlobalIntUpdated; its getter clears it.
        /// </summary>
        bool _targetGlobalIntUpdated = false;
        MAVLink.mavlink_vfr_hud_t _vfr_hud;
        MAVLink.mavlink_altitude_t _altitude;
        MAVLink.mavlink_home_position_t _home_position;
        MAVLink.mavlink_extended_sys_state_t _extended_sys_state;

        /// <summary>
        /// ADS-B reports keyed by ICAO address. Access is locked on the list itself, and
        /// ResetInternals replaces it with a new list.
        /// </summary>
        List<MAVLink.mavlink_adsb_vehicle_t> _adsb_collection;

        /// <summary>
        /// Clock used by climb-rate sampling, battery-current integration and the once-per-second
        /// tick. ResetInternals sets it to DateTime.MinValue.
        /// </summary>
        public DateTime datetime { get; set; }
        public DateTime criticalMessageTime { get; set; }

        private MAVLink.mavlink_wind_cov_t _wind_cov;
        private MAVLink.mavlink_mount_orientation_t _mount_orientation;
        public event EventHandler OnStateUpdateCallBack;
        public event EventHandler OnArmingStateChanged;
        public event EventHandler OnFlightModeChanged;
        public event EventHandler OnADSB_Update;

        /// <summary>
        /// True when the SAFETY_ARMED bit is set in the last heartbeat's base_mode. ResetState
        /// zeroes base_mode, which makes this false.
        /// </summary>
        public bool IsVehicleArmed => (_heartBeat.base_mode & (byte)MAVLink.MAV_MODE_FLAG.SAFETY_ARMED) ==
            (byte)MAVLink.MAV_MODE_FLAG.SAFETY_ARMED;

        /// <summary>
        /// Footprint corners from the last report with id 99002, in the order upper-left,
        /// upper-right, lower-right, lower-left, with skipped corners left out.
        /// </summary>
        public List<PointLatLng> gimbal_los_points = new List<PointLatLng>();

        /// <summary>
        /// True when the last heartbeat's system_status equals MAV_STATE.STANDBY.
        /// </summary>
        public bool IsVehicleLandet => _heartBeat.system_status == (int)MAVLink.MAV_STATE.STANDBY;

        public bool IsVehicleFailsafe => _heartBeat.system_status == (int)MAVLink.MAV_STATE.CRITICAL;

        /// <summary>
        /// Returns "Unknown" unless the heartbeat sets CUSTOM_MODE_ENABLED and a known mode matches
        /// custom_mode. Reading it can also clear MainView.isGuidedModeSet, and UpdateCurrentState
        /// reads it on every heartbeat.
        /// </summary>
        public string VehicleFlightMode
        {
            get
            {
                if ((_heartBeat.base_mode & (byte)MAVLink.MAV_MODE_FLAG.CUSTOM_MODE_ENABLED) != 0)
                {
                    var modes = Common.getAvailableModesList();
                    if (modes != null)
                    {
                        foreach (var mode in modes)
                        {
                            // The mode key is packed as main_mode shifted left 16 plus sub_mode
                            // shifted left 24; e.g. main 4 and sub 0 give 262144.
                            if ((mode.Key.main_mode << 16) + (mode.Key.sub_mode << 24) == _heartBeat.custom_mode)
                            {
                                // When the matched mode is not LOITER and more than 2 s have
                                // passed since MainView.guidedModeSetTime, the guided flag is
                                // cleared as a side effect of this read.
                                if (mode.Value.ToString() != "LOITER" && MainView.guidedModeSetTime.AddSeconds(2) < DateTime.Now)
                                { MainView.isGuidedModeSet = false; }
                                return mode.Value.ToString();
                            }
                        }
                    }
                }

                return "Unknown";
            }
        }


        /// <summary>
        /// sys_status voltage is in millivolts and the two terms add back to the full value; e.g.
        /// 25200 gives 25.2 V.
        /// </summary>
        [DisplayTextAttribute("Battery Voltage (V)", 27.4f)]
        public double VehicleBateryVoltage => _sys_status.voltage_battery / 1000.0f * 0.4f +
                                              _sys_status.voltage_battery / 1000.0f * 0.6f;

        [DisplayTextAttribute("Battery Percentage (%)", 15f)]
        public int VehicleBatteryRemaining
        {
            get
            {
                // Values outside 0..100, such as a negative battery_remaining, are shown as 0.
                int value = _sys_status.battery_remaining;
                if (value < 0 || value > 100)
                {
                    value = 0;
                }
                return value;
            }
        }

        /// <summary>
        /// Converts current_battery from hundredths of an amp and adds the charge used since the
        /// previous read to VehicleBatteryUsed, so every read of this getter advances the total.
        /// Any exception returns -1.
        /// </summary>
        [DisplayTextAttribute("Battery Current (A)")]
        public float VehicleBatteryCurrent
        {
            get
            {
                try
                {
                    float amp = _sys_status.current_battery/ 100.0f;

                    // On the first read after a reset, the marker is seeded with the current
                    // datetime, so that read adds nothing.
                    if (_lastcurrent == DateTime.MinValue)
                        _lastcurrent = datetime;

                    // A raw value of -1 scales to -0.01 A. It returns 0 without adding usage or
                    // moving the time marker.
                    if (amp == -0.01f)
                    {
                        return 0.00f;
                    }

                    // calculate the amount used since the last amp read was
                    // current (mA) * 1000 * hours
                    VehicleBatteryUsed += (amp) * 1000.0f * ((datetime - _lastcurrent).TotalHours);
                    // Moving the marker makes the next read add only the new interval; e.g. 10 A
                    // over 0.5 s adds 10 × 1000 × 0.5 / 3600 ≈ 1.39 mAh.
                    _lastcurrent = datetime;

                    return amp;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Charge in mAh integrated by the VehicleBatteryCurrent getter and reset to 0 by
        /// ResetInternals.
        /// </summary>
        public double VehicleBatteryUsed { get; set; } = 0;

        [DisplayTextAttribute("Battery Used (mAh)")]
        public int VehicleBatteryConsumed => _battery_status_vehicle.current_consumed;

        [DisplayTextAttribute("Battery Watts")]
        public int VehicleBatteryWatts =>
            (int) (_battery_status_vehicle.current_battery * 0.01f * VehicleBateryVoltage);

        [DisplayTextAttribute("Battery Remaining (H:M)")]
        public string VehicleBatteryTimeRemaining
        {
            get
            {
                // time_remaining is in seconds and only hours and minutes are shown; e.g. 5400 s
                // gives 01:30.
                TimeSpan t = TimeSpan.FromSeconds(_battery_status_vehicle.time_remaining);
                return string.Format("{0:D2}:{1:D2}", t.Hours, t.Minutes);
            }
        }

        [DisplayTextAttribute("Payload Used (mAh)")]
        public int PayloadBatteryConsumed => _battery_status_payload.current_consumed;

        [DisplayTextAttribute("Payload Watts")]
        public int PayloadBatteryWatts =>
            (int)(_battery_status_payload.current_battery * 0.01f * VehicleBateryVoltage);

        
        [DisplayTextAttribute("Payload Current (A)")]
        public float PayloadBatteryCurrent => _battery_status_payload.current_battery * 0.01f;

        /// <summary>
        /// Raw fix_type from the last GPS_RAW_INT, shown as a number.
        /// </summary>
        [DisplayTextAttribute("GPS Status")]
        public int VehicleGPS_Status => _gps_raw_int.fix_type;

        /// <summary>
        /// eph divided by 100 and rounded to two decimals; e.g. 121 gives 1.21.
        /// </summary>
        public float VehicleGPS_HDOP => (float)Math.Round(_gps_raw_int.eph/100.0,2);

        [DisplayTextAttribute("GPS Sat Count", 6f)]
        public int VehicleGPS_Count => _gps_raw_int.satellites_visible;

        [DisplayTextAttribute("Ground Course (deg)")]
        public float VehicleGroundCourse
        {
            get
            {
                // cog is in centidegrees. Negative results are moved into 0..360 by adding 360.
                var value = _gps_raw_int.cog * 0.01f;
                if (value < 0)
                    return value + 360;
                return value;
            }
        }


        /// <summary>
        /// Degrees, taken from GPS_RAW_INT until a non-zero GLOBAL_POSITION_INT arrives, and from
        /// GLOBAL_POSITION_INT afterwards.
        /// </summary>
        [DisplayTextAttribute("Latitude", float.NaN, float.NaN, 5)]
        public double VehicleLatitude { get; set; }

        [DisplayTextAttribute("Longitude", float.NaN, float.NaN, 5)]
        public double VehicleLongitude { get; set; }

        /// <summary>
        /// GPS altitude is in millimetres; e.g. 123456 gives 123.456 m.
        /// </summary>
        [DisplayTextAttribute("Altitude ABS (m)")]
        public double VehicleAltitudeAbs => _gps_raw_int.alt / 1000.0f;

        /// <summary>
        /// ASL altitude minus the srtm terrain height at the current position, so each read
        /// performs a terrain lookup.
        /// </summary>
        [DisplayTextAttribute("Altitude AGL (m)")]
        public double VehicleAltitudeAGL => (VehicleAltitudeASL - srtm.getAltitude(VehicleLatitude, VehicleLongitude, 16).alt);

        public PointLatLng VehiclePosition => new PointLatLng(VehicleLatitude,VehicleLongitude);


        /// <summary>
        /// Projects the position along the yaw heading by three times the ground speed, then
        /// subtracts the terrain height at that point from the ASL altitude.
        /// </summary>
        public double VehicleAltitudeAGLExpected
        {
            get
            {
                PointLatLngAlt expectedpos = new PointLatLngAlt(VehicleLatitude, VehicleLongitude, 0);
                expectedpos = expectedpos.newpos(VehicleYaw, VehicleGroundSpeed * 3);
                return (VehicleAltitudeASL - srtm.getAltitude(expectedpos.Lat, expectedpos.Lng, 16).alt);
            }
        }

        /// <summary>
        /// Subtracted from the stored altitude by the VehicleAltitude getter.
        /// </summary>
        float altoffsethome { get; set; }

        [DisplayTextAttribute("Altitude Relative (m)")]
        public float VehicleAltitude
        {
            // The setter stores the raw value and this getter returns it minus the home offset, so
            // the setter's samples use the offset-corrected value.
            get => _alt - altoffsethome;

            set
            {
                _alt = value;

                // Samples only when at least 0.2 s have passed and the altitude changed, or when
                // datetime has moved backwards before the last sample.
                if (((datetime - lastalt).TotalSeconds >= 0.2 && oldalt != VehicleAltitude) || lastalt > datetime)
                {
                    // Change divided by elapsed seconds; e.g. 100 m to 102 m over 0.5 s gives 4
                    // m/s, which also feeds the VerticalSpeed blend.
                    climbrate = (VehicleAltitude - oldalt) / (float)(datetime - lastalt).TotalSeconds;
                    VerticalSpeed = (VehicleAltitude - oldalt) / (float)(datetime - lastalt).TotalSeconds;
                    // An infinite blended value is reset to 0 so it does not persist through later
                    // blends.
                    if (float.IsInfinity(_verticalspeed))
                    {
                        _verticalspeed = 0;
                    }

                    // Baseline time and altitude move only when a sample is taken, so small steps
                    // accumulate until 0.2 s have passed.
                    lastalt = datetime;

                    oldalt = VehicleAltitude;
                }
            }
        }

        [DisplayTextAttribute("GPS2 Status")]
        public int VehicleGPS2_Status => _gps2_raw.fix_type;

        [DisplayTextAttribute("GPS2 Sat Count", 6f)]
        public int VehicleGPS2_Count => _gps2_raw.satellites_visible;

        /// <summary>
        /// Attitude angles come in radians and are converted to degrees.
        /// </summary>
        [DisplayTextAttribute("Roll (deg)")]
        public float VehicleRoll => (float)(_attitude.roll * MathHelper.rad2deg);

        [DisplayTextAttribute("Pitch (deg)")]
        public float VehiclePitch => (float)(_attitude.pitch * MathHelper.rad2deg);

        [DisplayTextAttribute("Yaw (deg)")]
        public float VehicleYaw
        {
            get
            {
                // Radians to degrees, with negative headings moved into 0..360; e.g. -90° gives
                // 270°.
                var hdg = (float)(_attitude.yaw * MathHelper.rad2deg);
                if (hdg < 0)
                    return hdg + 360;
                return hdg;
            }
        }

        /// <summary>
        /// Metres, set from GPS_RAW_INT or GLOBAL_POSITION_INT millimetres. Used by AGL,
        /// course-to-home and time-to-home.
        /// </summary>
        public double VehicleAltitudeASL { get; set; } = 0;

        [DisplayTextAttribute("Next Waypoint")]
        public int NextWaypoint => _mission_current.seq + 1;

        
        public float NavRoll => _nav_controller_output.nav_roll;

        public float NavPitch => _nav_controller_output.nav_pitch;

        public float NavBearing => _nav_controller_output.nav_bearing;

        public float NavBearingTarget => _nav_controller_output.target_bearing;

        /// <summary>
        /// Plain difference without wrap-around, so it ranges from -360 to 360; e.g. target 10° and
        /// yaw 350° give -340.
        /// </summary>
        public float NavBearingError => (NavBearingTarget - VehicleYaw);

        /// <summary>
        /// wp_dist from the last NAV_CONTROLLER_OUTPUT.
        /// </summary>
        public float NavWaypointDistance => _nav_controller_output.wp_dist;

        [DisplayTextAttribute("Target Altitude")]
        public float NavTargetAltitude
        {
            get
            {
                // Each read moves halfway toward the rounded sum of altitude and alt_error; e.g.
                // from 0 with a rounded target of 60, reads give 30, then 45, then 52.5.
                _targetalt = _targetalt * 0.5f + (float)Math.Round(VehicleAltitude + _nav_controller_output.alt_error, 0) * 0.5f;
                return _targetalt;
            }
        }

        [DisplayTextAttribute("Target Airspeed")]
        public float NavTargetAirspeed
        {
            get
            {
                // Same half-step smoothing toward the rounded sum of airspeed and aspd_error,
                // advanced on every read.
                _targetairspeed = _targetairspeed * 0.5f +
                                  (float)Math.Round(VehicleAirSpeed + _nav_controller_output.aspd_error, 0) * 0.5f;
                return _targetairspeed;
            }
        }

        /// <summary>
        /// Stores a guided target locally and raises the read-once update flag. The yaw_rate slot
        /// holds the radius, and yaw is converted from degrees to radians.
        /// </summary>
        public void SetTargetGlobalInt(double lat, double lng, double alt, double radius, double yaw)
        {
            // Degrees are stored as integers scaled by 1e7; e.g. 47.1234567 becomes 471234567.
            _position_target_global_int.lat_int = (int) (lat * 1e7);
            _position_target_global_int.lon_int = (int) (lng * 1e7);
            _position_target_global_int.alt = (int) alt;
            _position_target_global_int.yaw_rate = (float) radius;
            _position_target_global_int.yaw = (float) (yaw * MathHelper.deg2rad);

            _targetGlobalIntUpdated = true;
        }

        /// <summary>
        /// Changes only radius and yaw, keeping the stored position, and raises the same flag.
        /// </summary>
        public void SetTargetGlobalInt(double radius, double yaw)
        {
            _position_target_global_int.yaw_rate = (float)radius;
            _position_target_global_int.yaw = (float)(yaw * MathHelper.deg2rad);

            _targetGlobalIntUpdated = true;
        }

        public bool TargetGlobalIntUpdated
        {
            get
            {
                // Read-once: the first read after a set returns true and clears the flag, and any
                // later read returns false until the next set.
                if (_targetGlobalIntUpdated)
                {
                    _targetGlobalIntUpdated = false;
                    return true;
                }

                return _targetGlobalIntUpdated;
            }
            set { _targetGlobalIntUpdated = value; }
        }

        /// <summary>
        /// Reverses the 1e7 scaling of the stored target latitude and longitude.
        /// </summary>
        public double GuidedPositionLat => (_position_target_global_int.lat_int / 1e7);
        public double GuidedPositionLon => (_position_target_global_int.lon_int / 1e7);
        public double GuidedPositionAlt => (_position_target_global_int.alt);
        /// <summary>
        /// Target altitude minus the home altitude in metres.
        /// </summary>
        public double GuidedPositionRelativeAlt => (_position_target_global_int.alt - VehicleHomeAltitude);
        public double GuidedPositionYaw => (_position_target_global_int.yaw * MathHelper.rad2deg);
        /// <summary>
        /// Reads back the radius stored in the yaw_rate slot.
        /// </summary>
        public double GuidedPositionRadius => _position_target_global_int.yaw_rate;

        [DisplayTextAttribute("Estimated Distance (m)")]
        public int ExpectedDistance
        {
            get
            {
                // A zero time_remaining gives 0. Otherwise ground speed times seconds is floored;
                // e.g. 15 m/s and 600 s give 9000 m.
                var seconds = _battery_status_vehicle.time_remaining;
                if (seconds == 0)
                    return 0;
                return (int) Math.Floor(VehicleGroundSpeed * seconds);
            }
        }

        [DisplayTextAttribute("Air Speed (m/s)", 16f)]
        public float VehicleAirSpeed => _vfr_hud.airspeed;

        [DisplayTextAttribute("Ground Speed (m/s)")]
        public float VehicleGroundSpeed => _vfr_hud.groundspeed;

        [DisplayTextAttribute("Throttle (%)", float.NaN, 98f)]
        public int VehicleThrottle => _vfr_hud.throttle;

        /// <summary>
        /// altitude_amsl from the last ALTITUDE packet.
        /// </summary>
        public float VehicleAltitudeAMSL { get; set; } = 0;

        /// <summary>
        /// Home altitude is in millimetres, and home latitude and longitude are scaled by 1e7.
        /// </summary>
        public double VehicleHomeAltitude { get => _home_position.altitude/1000.0; }

        public double VehicleHomeLatitude { get => _home_position.latitude / 1e7; }

        public double VehicleHomeLongitude { get => _home_position.longitude / 1e7; }

        public PointLatLng VehicleHomeLatLon => new PointLatLng(VehicleHomeLatitude, VehicleHomeLongitude);

        [DisplayTextAttribute("Distance to Home(m)", float.NaN, 30000f)]
        public int DistanceToHome => (int)Math.Round(new PointLatLngAlt(VehicleHomeLatLon).GetDistance(new PointLatLngAlt(VehicleLatitude, VehicleLongitude, VehicleAltitude)));

        /// <summary>
        /// vtol_state from the last EXTENDED_SYS_STATE packet.
        /// </summary>
        public uint VehicleVTOL_Status => _extended_sys_state.vtol_state;

        /// <summary>
        /// Returns the live list rather than a copy, so callers iterating it should lock on it as
        /// HandleAdsbVehicle does.
        /// </summary>
        public List<MAVLink.mavlink_adsb_vehicle_t> ADSB_Collection => _adsb_collection;

        /// <summary>
        /// Keeps one entry per ICAO address, with the newest report replacing the older one, then
        /// raises OnADSB_Update.
        /// </summary>
        private void HandleAdsbVehicle(MAVLink.mavlink_adsb_vehicle_t adsb_vehicle)
        {
            // Returns without any update or event when the collection is null.
            if (_adsb_collection == null)
                return;

            lock (_adsb_collection)
            {
                // Removes the existing report for the same address so that the Add below leaves a
                // single entry.
                if (_adsb_collection.Exists(x => x.ICAO_address == adsb_vehicle.ICAO_address))
                {
                    MAVLink.mavlink_adsb_vehicle_t packet =
                        _adsb_collection.Find(x => x.ICAO_address == adsb_vehicle.ICAO_address);
                    _adsb_collection.Remove(packet);
                }

                _adsb_collection.Add(adsb_vehicle);
            }
            // The event is raised after the list lock is released.
            onADSB_Update(EventArgs.Empty);
        }

        [DisplayTextAttribute("Wind Direction (Deg)")]
        public int WindDirection { get; set; } = 0;

        [DisplayTextAttribute("Wind Velocity (m/s)", float.NaN, 9f)]
        public double WindSpeed { get; set; } = 0;

        /// <summary>
        /// Copies the payload of a raw packet into a SysReport struct. The payload length is read
        /// from byte 1 and the payload starts after the pre-header and network header. On a
        /// too-short packet it returns early and leaves the ref argument unchanged.
        /// </summary>
        public void MavlinkParseSysReport(byte[] packet, ref MAVLink.mavlink_v2_extension_SysReport_t report)
        {
            int start = MavlinkUtil.PreHeaderLength(packet) + MavlinkUtil.NetworkHeaderLength(packet);

            if (packet.Length < 1)
            {
                // invalid packet to parse
                return;
            }

            int payloadLength = packet[1];

            // Rejects packets whose buffer cannot hold the header plus the declared payload.
            if (packet.Length < start + payloadLength)
            {
                //// invalid packet to parse
                return;
            }

            object mavMessage = new MAVLink.mavlink_v2_extension_SysReport_t();
            int len = Marshal.SizeOf(mavMessage);
            // A payload longer than the struct is cut to the struct size so the copy cannot
            // overrun it; a shorter payload leaves the remaining fields at their defaults.
            if (payloadLength > len)
            {
                //truncate payload to max structure size
                payloadLength = len;
            }

            MavlinkUtil.ByteArrayToStructure(packet, ref mavMessage, start, payloadLength);

            // The report is written only after a successful copy.
            report = (MAVLink.mavlink_v2_extension_SysReport_t)mavMessage;
        }

        /// <summary>
        /// Same steps as MavlinkParseSysReport, filling a LosReport struct.
        /// </summary>
        public void MavlinkParseLosReport(byte[] packet, ref MAVLink.mavlink_v2_extension_LosReport_t report)
        {
            int start = MavlinkUtil.PreHeaderLength(packet) + MavlinkUtil.NetworkHeaderLength(packet);

            if (packet.Length < 1)
            {
                // invalid packet to parse
                return;
            }

            int payloadLength = packet[1];

            if (packet.Length < start + payloadLength)
            {
                //// invalid packet to parse
                return;
            }

            object mavMessage = new MAVLink.mavlink_v2_extension_LosReport_t();
            int len = Marshal.SizeOf(mavMessage);
            if (payloadLength > len)
            {
                //truncate payload to max structure size
                payloadLength = len;
            }
            
            MavlinkUtil.ByteArrayToStructure(packet, ref mavMessage, start, payloadLength);

            report = (MAVLink.mavlink_v2_extension_LosReport_t)mavMessage;
        }

        /// <summary>
        /// Same steps as MavlinkParseSysReport, filling a GndCrsReport struct.
        /// </summary>
        public void MavlinkParseGndReport(byte[] packet, ref MAVLink.mavlink_v2_extension_GndCrsReport_t report)
        {
            int start = MavlinkUtil.PreHeaderLength(packet) + MavlinkUtil.NetworkHeaderLength(packet);

            if (packet.Length < 1)
            {
                // invalid packet to parse
                return;
            }

            int payloadLength = packet[1];

            if (packet.Length < start + payloadLength)
            {
                //// invalid packet to parse
                return;
            }

            object mavMessage = new MAVLink.mavlink_v2_extension_GndCrsReport_t();
            int len = Marshal.SizeOf(mavMessage);
            if (payloadLength > len)
            {
                //truncate payload to max structure size
                payloadLength = len;
            }

            MavlinkUtil.ByteArrayToStructure(packet, ref mavMessage, start, payloadLength);

            report = (MAVLink.mavlink_v2_extension_GndCrsReport_t)mavMessage;
        }

        /// <summary>
        /// Uses the MOUNT_ORIENTATION pitch when it is not NaN. ResetInternals sets NaN, so the
        /// camera control value is used until the first mount packet arrives.
        /// </summary>
        public float NV_Pitch
        {
            get
            {
                if (!float.IsNaN(_mount_orientation.pitch))
                {
                    return _mount_orientation.pitch;
                }
                else
                {
                    return MainView.Colibri.CameraControl.getCameraPitch;
                }
            }
        }
        
        /// <summary>
        /// Returns the mount orientation's yaw field, or the camera control's roll while that field
        /// is NaN.
        /// </summary>
        public float NV_Roll
        {
            get
            {
                if (!float.IsNaN(_mount_orientation.yaw))
                {
                    return _mount_orientation.yaw;
                }
                else
                {
                    return MainView.Colibri.CameraControl.getCameraRoll;
                }
            }
        }

        /// <summary>
        /// Read from MainView.Colibri.CameraControl on every access.
        /// </summary>
        public float NV_FOV => MainView.Colibri.CameraControl.getCameraFOV;

        /// <summary>
        /// NV_Mode and the byte states below are copied from the V2_EXTENSION system report.
        /// </summary>
        public int NV_Mode { get; set; } = 0;

        public byte NV_RecState { get; set; } = 0;
        public byte NV_SensorState { get; set; } = 0;

        public byte NV_TrackerStatus { get; set; } = 0;

        /// <summary>
        /// Ground-course coordinates from message 99003. gndCrsAlt is refreshed only when neither
        /// coordinate is 400.
        /// </summary>
        public float gndCrsLat { get; set; } = 0;
        public float gndCrsLon { get; set; } = 0;
        public float gndCrsAlt { get; set; } = 0;

        /// <summary>
        /// Starts 10 s in the past so NV_Connected is false until the first camera message arrives.
        /// </summary>
        private DateTime NV_MessageSeen = DateTime.Now.AddSeconds(-10);

        /// <summary>
        /// True for 3 s after any camera report (ids 99002, 99003 or V2_EXTENSION) is processed.
        /// </summary>
        public bool NV_Connected
        {
            get
            {
                if (DateTime.Now > NV_MessageSeen.AddSeconds(3))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// The last RADIO_STATUS packet; the Radio_ properties expose its fields.
        /// </summary>
        private MAVLink.mavlink_radio_status_t _radio_status;

        [DisplayTextAttribute("Radio RSSI")]
        public int Radio_RSSI => _radio_status.rssi;

        [DisplayTextAttribute("Radio Remote RSSI")]
        public int Radio_RemRSSI => _radio_status.remrssi;

        [DisplayTextAttribute("Radio Noise")]
        public int Radio_Noise => _radio_status.noise;

        [DisplayTextAttribute("Radio Remote Noise")]
        public int Radio_RemNoise => _radio_status.remnoise;

        [DisplayTextAttribute("Radio RxErrors")]
        public int Radio_RxErrors => _radio_status.rxerrors;

        /// <summary>
        /// The packet stored under id 99001, parsed with the radio-status layout.
        /// </summary>
        private MAVLink.mavlink_radio_status_t _radio_status_lte;

        [DisplayTextAttribute("LTE RSSI")]
        public int LTE_RSSI => _radio_status_lte.rssi;

        [DisplayTextAttribute("LTE Remote RSSI")]
        public int LTE_RemRSSI => _radio_status_lte.remrssi;

        [DisplayTextAttribute("LTE Noise")]
        public int LTE_Noise => _radio_status_lte.noise;

        [DisplayTextAttribute("LTE Remote Noise")]
        public int LTE_RemNoise => _radio_status_lte.remnoise;

        [DisplayTextAttribute("LTE RxErrors")]
        public int LTE_RxErrors => _radio_status_lte.rxerrors;

        /// <summary>
        /// Set from a NAMED_VALUE_FLOAT whose name contains "tempPDB".
        /// </summary>
        [DisplayTextAttribute("PDB Temperature(C)", float.NaN, 95f)]
        public double PDBTemperature { get; set; }
        
        /// <summary>
        /// Estimates seconds to fly home. It corrects airspeed for air density at altitude, solves
        /// the wind triangle for speed over ground, and divides the distance by that speed. NaN or
        /// negative results give 0.
        /// </summary>
        public static double ComputeFlightTimeToHome(double _UavAltitudeAbs, double _Airspeed, double _WindDirection, double _WindSpeed, double _BearingHome, double _DistanceHome)
	    {
                try
                {
                    // Standard-atmosphere temperature in °C, falling 0.0065 per metre; e.g. 1000 m
                    // gives 8.5 °C.
                    double _AtmTemp = 15 - (_UavAltitudeAbs * 0.0065f);
                    // Pressure in pascals from the barometric formula; e.g. 0 m gives 101325 Pa
                    // and 1000 m about 89876 Pa.
                    double _AtmPres = (1013.25 * (Math.Pow(1 - (6.5 * _UavAltitudeAbs / 288150), 5.255))) * 100;
                    // Ideal-gas density with 287 J/(kg·K); e.g. at 1000 m, 89876 / (287 × 281.5) ≈
                    // 1.112 kg/m³.
                    double RhoAir = _AtmPres / (287 * (273 + _AtmTemp));
                    // Scales by the square root of sea-level density over local density; e.g. 20
                    // m/s at 1000 m becomes about 20 × 1.049 ≈ 20.99 m/s.
                    double _PitotAirSpeed = _Airspeed * Math.Sqrt(1.225f / RhoAir);
                    // C# % keeps the sign of the dividend, so the angle can be negative; e.g. wind
                    // 90° and bearing 0° give (−90) − 0 = −90.
                    double ADiff = ((_WindDirection - 180) % 360 - _BearingHome) % 360;
                    // Law of sines gives the correction angle in degrees from sin(ADiff) × wind
                    // speed / airspeed. An argument outside −1..1 makes Math.Asin return NaN.
                    double MaxCorrective = Math.Asin((Math.Sin(ADiff * (Math.PI / 180)) * _WindSpeed) / _PitotAirSpeed) * (180 / Math.PI);
                    // Law of sines again gives the speed along the track home from the wind speed
                    // and the two angles.
                    double _SOA = (_WindSpeed * (Math.Sin(ADiff * (Math.PI / 180) - MaxCorrective * (Math.PI / 180)))) / (Math.Sin(MaxCorrective * (Math.PI / 180)));
                    // Metres divided by metres per second gives seconds.
                    double _ETA = _DistanceHome / _SOA;
                    if (Double.IsNaN(_ETA))
                        return 0;
                    
                    return _ETA < 0 ? 0 : _ETA;
                }

                catch
                {
                    // Any exception is logged with all inputs and treated as 0 seconds.
                    MainView.log.Error($"ComputeFlightTimeToHome: One of the parameters is NaN: {_UavAltitudeAbs} {_Airspeed} {_WindDirection} {_WindSpeed} {_BearingHome} {_DistanceHome}");
                    return 0;
                }
	    }


        [DisplayTextAttribute("Course to Home")]
        public int CourseToHome
        {
            get
            {
                var homeLoc = new PointLatLngAlt(VehicleHomeLatLon);
                var veh = new PointLatLngAlt(VehicleLatitude, VehicleLongitude, VehicleAltitudeASL);

                // Returns 0 while disarmed; otherwise the bearing from the vehicle to home,
                // rounded to whole degrees.
                if (IsVehicleArmed == false)
                {
                    return 0;
                }

                return (int)Math.Round(veh.GetBearing(homeLoc));
            }
        }


        [DisplayTextAttribute("Time to home (H:M:S)")]
        public string FlightTimeToHome
        {
            get
            {
                // Feeds the ASL altitude, airspeed, wind, course and distance to home into
                // ComputeFlightTimeToHome. Whole days are dropped by the H:M:S format, as in
                // timeInAirHMS.
                double seconds = ComputeFlightTimeToHome(VehicleAltitudeASL, VehicleAirSpeed, WindDirection, WindSpeed, CourseToHome, DistanceToHome);

                // Disarmed or NaN results both show 00:00:00.
                if (double.IsNaN(seconds) || IsVehicleArmed == false)
                {
                    return "00:00:00";
                }

                TimeSpan t = TimeSpan.FromSeconds(seconds);
                return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            }
        }

        private PointLatLngAlt _movingbase = new PointLatLngAlt();

        public PointLatLngAlt MovingBase
        {
            get { return _movingbase; }
            set
            {
                // The stored point is replaced only when latitude, longitude or altitude differ,
                // so setting an equal point keeps the existing reference.
                if (_movingbase.Lat != value.Lat || _movingbase.Lng != value.Lng || _movingbase.Alt != value.Alt)
                {
                    _movingbase = value;
                }
            }
        }

        public event EventHandler OnTelemetryLost;

        private int _telemetryLostSeconds = 0;

        /// <summary>
        /// Seconds since the last valid packet, written by UpdateCurrentState on each throttled
        /// pass.
        /// </summary>
        public int telemetryLostSeconds
        {
            get { return _telemetryLostSeconds; }
            set
            {
                if (_telemetryLostSeconds != value)
                {
                    _telemetryLostSeconds = value;
                }

                // Raises OnTelemetryLost on every set while the value is above 2, not only on a
                // change, so listeners are called on each update pass during a loss.
                if (_telemetryLostSeconds > 2)
                {
                    onTelemetryLost(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts from the same values ResetInternals restores.
        /// </summary>
        public CurrentState()
        {
            ResetInternals();
        }

        /// <summary>
        /// Clears counters, messages and time markers, and sets mount orientation to NaN so the NV_
        /// properties fall back to camera control. It also replaces the ADS-B list.
        /// </summary>
        public void ResetInternals()
        {
            // Takes the same instance lock as UpdateCurrentState so a reset cannot interleave with
            // an update pass.
            lock (this)
            {
                messages = new List<string>();
                criticalMessage = "";

                useLocation = false;
                datetime = DateTime.MinValue;
                criticalMessageTime = DateTime.MinValue;
                VehicleBatteryUsed = 0;
                _lastcurrent = DateTime.MinValue;
                distTraveled = 0;
                timeInAir = 0;
                // Capabilities is reset to 1.
                Capabilities = 1;
                _telemetryLostSeconds = 0;

                _mount_orientation = new MAVLink.mavlink_mount_orientation_t()
                {
                    roll = float.NaN,
                    pitch = float.NaN,
                    yaw = float.NaN,
                    yaw_absolute = float.NaN
                };

                // A new list is created rather than cleared, so a list obtained earlier from
                // ADSB_Collection no longer receives updates.
                _adsb_collection = new List<MAVLink.mavlink_adsb_vehicle_t>();

            }
        }

        /// <summary>
        /// Zeroing base_mode makes IsVehicleArmed false and VehicleFlightMode return "Unknown". The
        /// ADS-B list is emptied under its own lock.
        /// </summary>
        public void ResetState()
        {
            _heartBeat.base_mode = 0;

            if (_adsb_collection != null)
                lock (_adsb_collection) _adsb_collection.Clear();
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the copy shares its lists, event subscribers
        /// and parent with this instance.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Copies the delegate to a local before invoking, so an unsubscribe between the null check
        /// and the call cannot cause a null invocation; the other raisers follow the same pattern.
        /// </summary>
        protected virtual void onStateUpdateCallBack(EventArgs e)
        {
            EventHandler handler = OnStateUpdateCallBack;
            handler?.Invoke(this, e);
        }

        protected virtual void onArmingStateChanged(EventArgs e)
        {
            EventHandler handler = OnArmingStateChanged;
            handler?.Invoke(this, e);
        }

        protected virtual void onFlightModeChanged(EventArgs e)
        {
            EventHandler handler = OnFlightModeChanged;
            handler?.Invoke(this, e);
        }

        protected virtual void onADSB_Update(EventArgs e)
        {
            EventHandler handler = OnADSB_Update;
            handler?.Invoke(this, e);
        }

        protected virtual void onTelemetryLost(EventArgs e)
        {
            EventHandler handler = OnTelemetryLost;
            handler?.Invoke(this, e);
        }


        /// <summary>
        /// Runs under the instance lock. At most every 50 ms, or at once when updatenow is set, it
        /// updates the telemetry-loss counter, does the once-per-second distance and air-time
        /// accounting, and copies each available packet into its field. It then raises
        /// OnStateUpdateCallBack on every call.
        /// </summary>
        public void UpdateCurrentState(bool updatenow, MAVLinkInterface mavinterface, MAVState MAV)
        {
            lock(this)
            {
                // The non-short-circuit | evaluates both sides; either an elapsed 50 ms or
                // updatenow enters the block.
                if (DateTime.Now > lastupdate.AddMilliseconds(50) | updatenow)  // max is 20 hz
                {
                    lastupdate = DateTime.Now;

                    // Update telemetry lost counter before checking packets
                    if (parent != null)
                    {
                        // More than 2 s without a valid packet stores the whole seconds lost,
                        // which fires OnTelemetryLost; otherwise the counter returns to 0.
                        if ((DateTime.Now - MAV.lastvalidpacket).TotalSeconds > 2)
                        {
                            telemetryLostSeconds = (int)(DateTime.Now - MAV.lastvalidpacket).TotalSeconds;
                        }
                        else
                        {
                            telemetryLostSeconds = 0;
                        }
                    }

                    // Triggers when the Second component of datetime differs from the last tick,
                    // so the block runs about once per clock second of that value.
                    if (datetime.Second != lastsecondcounter.Second)
                    {

                        lastsecondcounter = datetime;

                        // Distance is added only when a previous position exists and the vehicle
                        // is armed; otherwise only the baseline position is refreshed.
                        if (lastpos.Lat != 0 && lastpos.Lng != 0 && IsVehicleArmed)
                        {
                            // this is to distinguish between dropped connection, and change of sysids
                            if (!mavinterface.BaseStream.IsOpen)
                                distTraveled = 0;


                            // Adds the ground distance from the last tick's position to the
                            // current one at zero altitude.
                            distTraveled += (float)lastpos.GetDistance(new PointLatLngAlt(VehicleLatitude, VehicleLongitude, 0, ""));

                            lastpos = new PointLatLngAlt(VehicleLatitude, VehicleLongitude, 0, "");
                        }
                        else
                        {
                            lastpos = new PointLatLngAlt(VehicleLatitude, VehicleLongitude, 0, "");
                        }

                        // Air time counts one second per tick while armed and either throttle is
                        // above 12 or ground speed above 3 m/s.
                        if (VehicleThrottle > 12 || VehicleGroundSpeed > 3.0)
                        {
                            if (IsVehicleArmed)
                                timeInAir += 1;
                        }
                    }

                    MAVLink.MAVLinkMessage packet = null;

                    // The BATTERY_STATUS and 99000 packets are not cleared, so the same cached
                    // packet is re-read on every pass until a newer one replaces it.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.BATTERY_STATUS);
                    if (packet != null)
                    {
                        _battery_status_vehicle = packet.ToStructure<MAVLink.mavlink_battery_status_t>();
                    }

                    // The packet stored under id 99000 is parsed with the battery-status layout
                    // and feeds the payload properties.
                    packet = MAV.getPacket(99000u);
                    if (packet != null)
                    {
                        _battery_status_payload = packet.ToStructure<MAVLink.mavlink_battery_status_t>();
                    }

                    // Ground-course report: coordinates are copied, and terrain height is looked
                    // up only when neither coordinate is 400.
                    packet = MAV.getPacket(99003u);
                    if (packet != null)
                    {
                        MAVLink.mavlink_v2_extension_GndCrsReport_t gndCrsReport = new MAVLink.mavlink_v2_extension_GndCrsReport_t();
                        MavlinkParseGndReport(packet.buffer, ref gndCrsReport);

                        gndCrsLat = gndCrsReport.gndCrsLat;
                        gndCrsLon = gndCrsReport.gndCrsLon;

                        if (gndCrsLat != 400f && gndCrsLon != 400f)
                        {
                            gndCrsAlt = (float)srtm.getAltitude(gndCrsLat, gndCrsLon, 16).alt;
                        }

                        // Received message, set message seen as current time.
                        NV_MessageSeen = DateTime.Now;

                        // Clearing means the next pass sees this id only if a new packet arrives,
                        // and the same holds for the other cleared ids below.
                        MAV.clearPacket(99003u);
                    }

                    // Line-of-sight report: rebuilds the footprint list, skipping any corner whose
                    // latitude is 400.
                    packet = MAV.getPacket(99002u);
                    if (packet != null)
                    {
                        MAVLink.mavlink_v2_extension_LosReport_t losReport = new MAVLink.mavlink_v2_extension_LosReport_t();
                        MavlinkParseLosReport(packet.buffer, ref losReport);

                        gimbal_los_points.Clear();
                        if (losReport.upperLeftLat != 400f)
                        {
                            gimbal_los_points.Add((PointLatLng)new PointLatLngAlt(losReport.upperLeftLat, losReport.upperLeftLon));
                        }

                        if (losReport.upperRightLat != 400f)
                        {
                            gimbal_los_points.Add((PointLatLng)new PointLatLngAlt(losReport.upperRightLat, losReport.upperRightLon));
                        }

                        if (losReport.lowerRightLat != 400f)
                        {
                            gimbal_los_points.Add((PointLatLng)new PointLatLngAlt(losReport.lowerRightLat, losReport.lowerRightLon));
                        }

                        if (losReport.lowerLeftLat != 400f)
                        {
                            gimbal_los_points.Add((PointLatLng)new PointLatLngAlt(losReport.lowerLeftLat, losReport.lowerLeftLon));
                        }

                        // Received message, set message seen as current time.
                        NV_MessageSeen = DateTime.Now;

                        MAV.clearPacket(99002u);
                    }

                    // System report: copies camera angles and FOV into MainView.Colibri.Camera and
                    // updates the NV_ mode and status bytes.
                    packet = MAV.getPacket((uint) MAVLink.MAVLINK_MSG_ID.V2_EXTENSION);
                    if (packet != null)
                    {
                        MAVLink.mavlink_v2_extension_SysReport_t sysReport = new MAVLink.mavlink_v2_extension_SysReport_t();
                        MavlinkParseSysReport(packet.buffer, ref sysReport);

                        MainView.Colibri.Camera.camYaw = sysReport.pitch;
                        MainView.Colibri.Camera.camPitch = sysReport.roll;
                        MainView.Colibri.Camera.camFOV = sysReport.fov;
                        NV_Mode = sysReport.systemMode;

                        NV_RecState = sysReport.recordingStatus;

                        NV_SensorState = sysReport.activeSensor;

                        NV_TrackerStatus = sysReport.trackerStatus;

                        // Received message, set message seen as current time.
                        NV_MessageSeen = DateTime.Now;

                        MAV.clearPacket((uint) MAVLink.MAVLINK_MSG_ID.V2_EXTENSION);
                    }

                    // Overwrites the NaN defaults, after which NV_Pitch and NV_Roll use the mount
                    // values.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.MOUNT_ORIENTATION);
                    if (packet != null)
                    {
                        _mount_orientation = packet.ToStructure<MAVLink.mavlink_mount_orientation_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.MOUNT_ORIENTATION);
                    }

                    packet = MAV.getPacket((uint) MAVLink.MAVLINK_MSG_ID.AUTOPILOT_VERSION);
                    if (packet != null)
                    {
                        MAVLink.mavlink_autopilot_version_t version =
                            packet.ToStructure<MAVLink.mavlink_autopilot_version_t>();

                        byte[] customVersion = new byte[8];
                        // Reverses the 8 bytes of flight_custom_version; e.g. bytes 01 through 08
                        // become 08 down to 01.
                        for (int i = 7; i >= 0; i--)
                        {
                            customVersion[Math.Abs(i - 7)] = version.flight_custom_version[i];
                        }

                        var fwVersion = "";

                        StringBuilder builder = new StringBuilder();

                        // Each byte becomes two lowercase hex digits, giving 16 characters.
                        for (int i = 0; i < customVersion.Length; i++)
                        {
                            builder.Append(customVersion[i].ToString("x2"));
                        }

                        // Keeps the first 7 hex characters; e.g. "0807060504030201" becomes
                        // "0807060".
                        fwVersion = builder.ToString().Substring(0, 7);

                        // Logged with the local time to the messages list of MainView's current
                        // interface.
                        MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() +
                                                               "\t[INFO]:\tFirmware version " + fwVersion);

                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.AUTOPILOT_VERSION);
                    }

                    // Heartbeat: stores base and custom mode, then raises the arming and
                    // flight-mode events when they differ from the previous heartbeat.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.HEARTBEAT);
                    if (packet != null)
                    {
                        _heartBeat = packet.ToStructure<MAVLink.mavlink_heartbeat_t>();

                        // The comparison must run before _armedState is overwritten, or no change
                        // would ever be detected.
                        if (IsVehicleArmed != _armedState)
                            onArmingStateChanged(EventArgs.Empty);
                        _armedState = IsVehicleArmed;
                        

                        // VehicleFlightMode is read twice here, so its guided-flag side effect can
                        // run on each heartbeat.
                        if (VehicleFlightMode != _flightMode)
                            onFlightModeChanged(EventArgs.Empty);
                        _flightMode = VehicleFlightMode;
                        
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.HEARTBEAT);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.SYS_STATUS);
                    if (packet != null)
                    {
                        _sys_status = packet.ToStructure<MAVLink.mavlink_sys_status_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.SYS_STATUS);
                    }
                    // Replies to a PING by echoing time_usec and seq, addressed to the sender's
                    // system and component ids.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.PING);
                    if (packet != null)
                    {
                        var ping = packet.ToStructure<MAVLink.mavlink_ping_t>();
                        // reply
                        MAVLink.mavlink_ping_t pong = new MAVLink.mavlink_ping_t()
                        {
                            time_usec = ping.time_usec,
                            seq = ping.seq,
                            target_system = packet.sysid,
                            target_component = packet.compid
                        };

                        try
                        {
                            // A send failure is logged and processing continues with the remaining
                            // packets.
                            MainView.MavInterface.generatePacket((int)MAVLink.MAVLINK_MSG_ID.PING, pong, MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent);
                        }
                        catch { MainView.log.Info("CurrentState: Send Ping failed."); }
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.PING);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.GPS_RAW_INT);
                    if (packet != null)
                    {
                        _gps_raw_int = packet.ToStructure<MAVLink.mavlink_gps_raw_int_t>();
                        // GPS_RAW_INT position is used only until GLOBAL_POSITION_INT supplies a
                        // non-zero fix.
                        if (!useLocation)
                        {
                            VehicleLatitude = _gps_raw_int.lat * 1e-7;
                            VehicleLongitude = _gps_raw_int.lon * 1e-7;
                            VehicleAltitudeASL = _gps_raw_int.alt / 1000.0f;
                        }
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.GPS_RAW_INT);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.GPS2_RAW);
                    if (packet != null)
                    {
                        _gps2_raw = packet.ToStructure<MAVLink.mavlink_gps2_raw_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.GPS2_RAW);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.ATTITUDE);
                    if (packet != null)
                    {
                        _attitude = packet.ToStructure<MAVLink.mavlink_attitude_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.ATTITUDE);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.LOCAL_POSITION_NED);
                    if (packet != null)
                    {
                        _local_position_ned = packet.ToStructure<MAVLink.mavlink_local_position_ned_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.LOCAL_POSITION_NED);
                    }
                    // Processed after GPS_RAW_INT in the same pass, so its position takes
                    // precedence when both arrived.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.GLOBAL_POSITION_INT);
                    if (packet != null)
                    {
                        _global_position_int = packet.ToStructure<MAVLink.mavlink_global_position_int_t>();
                        // relative_alt is in millimetres; assigning through the setter also
                        // updates the climb rate and vertical speed.
                        VehicleAltitude = _global_position_int.relative_alt / 1000.0f;
                        useLocation = true;
                        // A 0/0 position turns useLocation off and leaves the previous position in
                        // place, letting GPS_RAW_INT set it again on later passes.
                        if (_global_position_int.lat == 0 && _global_position_int.lon == 0)
                        {
                            useLocation = false;
                        }
                        else
                        {
                            VehicleLatitude = _global_position_int.lat / 1e7;
                            VehicleLongitude = _global_position_int.lon / 1e7;
                            VehicleAltitudeASL = _global_position_int.alt / 1000.0f;
                        }

                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.GLOBAL_POSITION_INT);
                    }
                    // Feeds NextWaypoint.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.MISSION_CURRENT);
                    if (packet != null)
                    {
                        _mission_current = packet.ToStructure<MAVLink.mavlink_mission_current_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.MISSION_CURRENT);
                    }
                    // Feeds the Nav properties and the target altitude and airspeed smoothing.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.NAV_CONTROLLER_OUTPUT);
                    if (packet != null)
                    {
                        _nav_controller_output = packet.ToStructure<MAVLink.mavlink_nav_controller_output_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.NAV_CONTROLLER_OUTPUT);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.RC_CHANNELS);
                    if (packet != null)
                    {
                        _rc_channels = packet.ToStructure<MAVLink.mavlink_rc_channels_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.RC_CHANNELS);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.RC_CHANNELS_OVERRIDE);
                    if (packet != null)
                    {
                        _rc_channels_override = packet.ToStructure<MAVLink.mavlink_rc_channels_override_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.RC_CHANNELS_OVERRIDE);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.MISSION_ITEM_INT);
                    if (packet != null)
                    {
                        _mission_item_int = packet.ToStructure<MAVLink.mavlink_mission_item_int_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.MISSION_ITEM_INT);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.VFR_HUD);
                    if (packet != null)
                    {
                        _vfr_hud = packet.ToStructure<MAVLink.mavlink_vfr_hud_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.VFR_HUD);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.ATTITUDE_TARGET);
                    if (packet != null)
                    {
                        _attitude_target = packet.ToStructure<MAVLink.mavlink_attitude_target_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.ATTITUDE_TARGET);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.POSITION_TARGET_LOCAL_NED);
                    if (packet != null)
                    {
                        _position_target_local_ned = packet.ToStructure<MAVLink.mavlink_position_target_local_ned_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.POSITION_TARGET_LOCAL_NED);
                    }

                    // Position is always copied, but yaw and radius are replaced only when the
                    // incoming yaw_rate is non-zero, keeping values set by SetTargetGlobalInt.
                    packet = MAV.getPacket((uint) MAVLink.MAVLINK_MSG_ID.POSITION_TARGET_GLOBAL_INT);
                    if (packet != null)
                    {
                        var targetint =
                            packet.ToStructure<MAVLink.mavlink_position_target_global_int_t>();

                        _position_target_global_int.lat_int = targetint.lat_int;
                        _position_target_global_int.lon_int = targetint.lon_int;
                        _position_target_global_int.alt = targetint.alt;

                        // these wont always be populated, so set them only if not 0
                        if (targetint.yaw_rate != 0)
                        {
                            _position_target_global_int.yaw = targetint.yaw;
                            _position_target_global_int.yaw_rate = targetint.yaw_rate;
                        }

                        // Uses the setter, which only raises the flag; the next reader of the
                        // getter consumes it.
                        TargetGlobalIntUpdated = true;

                        MAV.clearPacket((uint) MAVLink.MAVLINK_MSG_ID.POSITION_TARGET_GLOBAL_INT);
                    }

                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.HIGHRES_IMU);
                    if (packet != null)
                    {
                        _high_res_imu = packet.ToStructure<MAVLink.mavlink_highres_imu_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.HIGHRES_IMU);
                    }
                    // Processed after GLOBAL_POSITION_INT, so in a pass with both,
                    // altitude_relative is the final VehicleAltitude and drives a second
                    // climb-rate check.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.ALTITUDE);
                    if (packet != null)
                    {
                        _altitude = packet.ToStructure<MAVLink.mavlink_altitude_t>();
                        VehicleAltitude = _altitude.altitude_relative;
                        VehicleAltitudeAMSL = _altitude.altitude_amsl;

                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.ALTITUDE);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.WIND_COV);
                    if (packet != null)
                    {
                        _wind_cov = packet.ToStructure<MAVLink.mavlink_wind_cov_t>();
                        // Direction of the x/y wind vector in whole degrees; e.g. x = 0 and y = −5
                        // give −90, which the loop turns into 270.
                        WindDirection = (int)Math.Floor(180/Math.PI * Math.Atan2(_wind_cov.wind_y, _wind_cov.wind_x));
                        while (WindDirection < 0)
                        {
                            WindDirection += 360;
                        }
                        // Vector magnitude; e.g. x = 3 and y = 4 give 5.
                        WindSpeed = Math.Sqrt(Math.Pow(_wind_cov.wind_x, 2) + Math.Pow(_wind_cov.wind_y, 2));
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.WIND_COV);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.VIBRATION);
                    if (packet != null)
                    {
                        var vibration = packet.ToStructure<MAVLink.mavlink_vibration_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.VIBRATION);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.HOME_POSITION);
                    if (packet != null)
                    {
                        _home_position = packet.ToStructure<MAVLink.mavlink_home_position_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.HOME_POSITION);
                    }
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.EXTENDED_SYS_STATE);
                    if (packet != null)
                    {
                        _extended_sys_state = packet.ToStructure<MAVLink.mavlink_extended_sys_state_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.EXTENDED_SYS_STATE);
                    }

					packet = MAV.getPacket ((uint)MAVLink.MAVLINK_MSG_ID.STATUSTEXT);
					if (packet != null) {
						var statustext = packet.ToStructure<MAVLink.mavlink_statustext_t>();
						MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.STATUSTEXT);
					}


                    // current_distance is in centimetres; e.g. 250 gives 2.5 m.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.DISTANCE_SENSOR);
                    if (packet != null)
                    {
                        var distance_sensor  = packet.ToStructure<MAVLink.mavlink_distance_sensor_t>();
                        dist_sensor = distance_sensor.current_distance * 0.01f;
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.DISTANCE_SENSOR);
                    }

                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.RADIO_STATUS);
                    if (packet != null)
                    {
                        _radio_status = packet.ToStructure<MAVLink.mavlink_radio_status_t>();
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.RADIO_STATUS);
                    }

                    // Stored separately from RADIO_STATUS and exposed through the LTE_ properties.
                    packet = MAV.getPacket(99001u);
                    if (packet != null)
                    {
                        _radio_status_lte = packet.ToStructure<MAVLink.mavlink_radio_status_t>();
                        MAV.clearPacket(99001u);
                    }

                    // Merged by ICAO address into the ADS-B collection, which raises
                    // OnADSB_Update.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.ADSB_VEHICLE);
                    if (packet != null)
                    {
                        MAVLink.mavlink_adsb_vehicle_t adsb_vehicle = packet.ToStructure<MAVLink.mavlink_adsb_vehicle_t>();
                        HandleAdsbVehicle(adsb_vehicle);
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.ADSB_VEHICLE);
                    }
                    // Only a name containing "tempPDB" is used, and it sets PDBTemperature;
                    // decoding errors are logged as warnings.
                    packet = MAV.getPacket((uint)MAVLink.MAVLINK_MSG_ID.NAMED_VALUE_FLOAT);
                    if (packet != null)
                    {
                        MAVLink.mavlink_named_value_float_t mavlink =
                            packet.ToStructure<MAVLink.mavlink_named_value_float_t>();
                        try
                        {
                            // Decodes the whole fixed-size name array, trailing padding included,
                            // which is why the check uses Contains rather than equality.
                            var name = Encoding.UTF8.GetString(mavlink.name, 0, mavlink.name.Length);
                            if (name.Contains("tempPDB"))
                            {
                                PDBTemperature = mavlink.value;
                            }
                        }
                        catch { MainView.log.Warning("CurrentState: tempPDB parse failed."); }
                        MAV.clearPacket((uint)MAVLink.MAVLINK_MSG_ID.NAMED_VALUE_FLOAT);
                    }
                }

                // Runs on every call, including throttled ones, while still holding the instance
                // lock. Exceptions thrown by subscribers are swallowed.
                try
                {
                    if (OnStateUpdateCallBack != null)
                        onStateUpdateCallBack(EventArgs.Empty);
                }
                catch
                {
                    
                }
                
            }
        }

    }
}
