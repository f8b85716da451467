// Stand-in for the aircraft's telemetry: the streams a PX4 VTOL with a NextVision gimbal, a PhaseOne camera, a payload
// battery, a radio and an LTE modem sends, each at its own interval (SET_MESSAGE_INTERVAL changes it). Each message
// carries the fields torsaFen reads.
using System;
using System.Collections.Generic;
using MAVLink;
using static MAVLink.MAVLinkText;

namespace VehicleSim
{
    public partial class Sim
    {
        class Stream
        {
            public uint Id;
            public double Interval, Due; // s
            public Action Send;
        }

        // the two aircraft ADS-B reports circling the home position: ICAO address, radius m (< 0 counter-clockwise), speed m/s
        static readonly double[][] Traffic = { new[] { 0x3C4D5E, 3000.0, 60 }, new[] { 0x4CA2B1, -1500.0, 40 } };
        readonly List<Stream> streams = new List<Stream>();
        int traffic;

        void InitStreams()
        {
            Add(MAVLINK_MSG_ID.HEARTBEAT, 1, Heartbeat);
            Add(MAVLINK_MSG_ID.SYS_STATUS, 0.5, SysStatus);
            Add(MAVLINK_MSG_ID.GPS_RAW_INT, 0.5, GpsRaw);
            Add(MAVLINK_MSG_ID.ATTITUDE, 0.1, Attitude);
            Add(MAVLINK_MSG_ID.GLOBAL_POSITION_INT, 0.2, GlobalPosition);
            Add(MAVLINK_MSG_ID.ALTITUDE, 0.25, Altitude);
            Add(MAVLINK_MSG_ID.VFR_HUD, 0.25, VfrHud);
            Add(MAVLINK_MSG_ID.NAV_CONTROLLER_OUTPUT, 0.5, NavControllerOutput);
            Add(MAVLINK_MSG_ID.MISSION_CURRENT, 1, MissionCurrent);
            Add(MAVLINK_MSG_ID.HOME_POSITION, 2, HomePosition);
            Add(MAVLINK_MSG_ID.EXTENDED_SYS_STATE, 0.5, ExtendedSysState);
            Add(MAVLINK_MSG_ID.POSITION_TARGET_GLOBAL_INT, 1, PositionTarget);
            Add(MAVLINK_MSG_ID.BATTERY_STATUS, 1, Batteries);
            Add(MAVLINK_MSG_ID.WIND_COV, 1, Wind);
            Add(MAVLINK_MSG_ID.RADIO_STATUS, 1, Radios);
            Add(MAVLINK_MSG_ID.ADSB_VEHICLE, 0.5, Adsb);
            Add(MAVLINK_MSG_ID.MOUNT_ORIENTATION, 0.5, MountOrientation);
            Add(MAVLINK_MSG_ID.V2_EXTENSION, 0.5, SystemReport);
            Add((MAVLINK_MSG_ID)99002, 1, LineOfSightReport);
            Add((MAVLINK_MSG_ID)99003, 1, GroundCrossingReport);
            Add(MAVLINK_MSG_ID.DEBUG_VECT, 1, PhaseOneReports);
        }

        void Add(MAVLINK_MSG_ID id, double interval, Action send)
        {
            streams.Add(new Stream { Id = (uint)id, Interval = interval, Send = send });
        }

        void SendStreams(double now)
        {
            foreach (Stream stream in streams)
                if (now >= stream.Due)
                {
                    stream.Due = now + stream.Interval;
                    stream.Send();
                }
        }

        void Soon(MAVLINK_MSG_ID id)
        {
            streams.Find(s => s.Id == (uint)id).Due = 0;
        }

        // interval in microseconds
        bool SetInterval(uint id, float micros)
        {
            Stream stream = streams.Find(s => s.Id == id);
            if (stream == null)
                return false;
            // An interval of 0 or -1 makes the stream go out on every pass of the loop here,
            // whereas in MAVLink 0 restores the default rate and -1 stops the stream.
            stream.Interval = micros / 1e6;
            stream.Due = 0;
            return true;
        }

        static int E7(double degrees) => (int)Math.Round(degrees * 1e7);
        static float Deg(double radians) => (float)(radians * 180 / Math.PI);
        static ushort Cdeg(double radians) => (ushort)((Math.Round(Deg(radians) * 100) % 36000 + 36000) % 36000);
        double Rel => plane.Alt - plane.HomeAlt;

        void Heartbeat()
        {
            MAV_STATE state = !plane.Armed ? MAV_STATE.STANDBY : plane.Remaining < param["BAT_CRIT_THR"] ? MAV_STATE.CRITICAL : MAV_STATE.ACTIVE;
            // The type and mavlink_version fields are left 0 here, whereas PX4 reports its vehicle
            // type and MAVLink version 3.
            Send(MAVLINK_MSG_ID.HEARTBEAT, new mavlink_heartbeat_t
            {
                custom_mode = (uint)(plane.MainMode << 16 | plane.SubMode << 24), autopilot = (byte)MAV_AUTOPILOT.PX4,
                base_mode = (byte)(MAV_MODE_FLAG.CUSTOM_MODE_ENABLED | (plane.Armed ? MAV_MODE_FLAG.SAFETY_ARMED : 0)), system_status = (byte)state
            });
        }

        void SysStatus()
        {
            Send(MAVLINK_MSG_ID.SYS_STATUS, new mavlink_sys_status_t
            {
                voltage_battery = (ushort)(plane.Volts * 1000), current_battery = (short)(plane.Amps * 100),
                battery_remaining = (sbyte)Math.Round(plane.Remaining * 100)
            });
        }

        void GpsRaw()
        {
            // Accuracy, fix type and satellite count are fixed values here, not reported from a
            // receiver as PX4 does.
            Send(MAVLINK_MSG_ID.GPS_RAW_INT, new mavlink_gps_raw_int_t
            {
                lat = E7(plane.Lat), lon = E7(plane.Lon), alt = (int)(plane.Alt * 1000), eph = 70, cog = Cdeg(plane.Heading), fix_type = 3,
                satellites_visible = 16
            });
        }

        void Attitude()
        {
            Send(MAVLINK_MSG_ID.ATTITUDE, new mavlink_attitude_t { roll = (float)plane.Roll, pitch = (float)plane.Pitch, yaw = (float)Aircraft.Wrap(plane.Heading) });
        }

        void GlobalPosition()
        {
            // Velocities and heading are left 0 here, while PX4 fills them.
            Send(MAVLINK_MSG_ID.GLOBAL_POSITION_INT, new mavlink_global_position_int_t
            {
                lat = E7(plane.Lat), lon = E7(plane.Lon), alt = (int)(plane.Alt * 1000), relative_alt = (int)(Rel * 1000)
            });
        }

        void Altitude()
        {
            Send(MAVLINK_MSG_ID.ALTITUDE, new mavlink_altitude_t { altitude_amsl = (float)plane.Alt, altitude_relative = (float)Rel });
        }

        void VfrHud()
        {
            int throttle = !plane.Armed || plane.Landed ? 0 : plane.Vtol == (byte)MAV_VTOL_STATE.VTOL_STATE_MC ? 55 : (int)(45 + 5 * plane.Climb);
            // Ground speed simply repeats airspeed, ignoring wind, and heading, altitude and climb
            // are left 0, unlike PX4.
            Send(MAVLINK_MSG_ID.VFR_HUD, new mavlink_vfr_hud_t
            {
                airspeed = (float)plane.Airspeed, groundspeed = (float)plane.Airspeed, throttle = (ushort)Math.Max(0, Math.Min(100, throttle))
            });
        }

        void NavControllerOutput()
        {
            Send(MAVLINK_MSG_ID.NAV_CONTROLLER_OUTPUT, new mavlink_nav_controller_output_t
            {
                nav_roll = Deg(plane.Roll), nav_pitch = Deg(plane.Pitch), alt_error = (float)(plane.TargetAlt - plane.Alt),
                aspd_error = plane.Flying ? (float)(plane.TargetAirspeed - plane.Airspeed) : 0, nav_bearing = (short)(Cdeg(plane.NavBearing) / 100),
                target_bearing = (short)(Cdeg(plane.TargetBearing) / 100), wp_dist = (ushort)Math.Min(65535, plane.WpDist)
            });
        }

        void MissionCurrent()
        {
            Send(MAVLINK_MSG_ID.MISSION_CURRENT, new mavlink_mission_current_t { seq = (ushort)Math.Max(0, Math.Min(plane.Current, plane.Items[0].Count - 1)) });
        }

        void HomePosition()
        {
            Send(MAVLINK_MSG_ID.HOME_POSITION, new mavlink_home_position_t
            {
                latitude = E7(plane.HomeLat), longitude = E7(plane.HomeLon), altitude = (int)(plane.HomeAlt * 1000)
            });
        }

        void ExtendedSysState()
        {
            Send(MAVLINK_MSG_ID.EXTENDED_SYS_STATE, new mavlink_extended_sys_state_t { vtol_state = plane.Vtol });
        }

        // the hold point while loitering (altitude above sea level)
        void PositionTarget()
        {
            if (plane.MainMode == Aircraft.Auto && plane.SubMode == Aircraft.Loiter && plane.Flying)
                Send(MAVLINK_MSG_ID.POSITION_TARGET_GLOBAL_INT, new mavlink_position_target_global_int_t
                {
                    lat_int = E7(plane.HoldLat), lon_int = E7(plane.HoldLon), alt = (float)plane.HoldAlt
                });
        }

        // id 0 the flight battery, id 1 the payload battery
        void Batteries()
        {
            double amps = plane.Amps, left = plane.Remaining * param["BAT_CAPACITY"]; // A, mAh
            // Cell voltages, temperature and remaining percentage are left unset here, whereas PX4
            // reports them.
            Send(MAVLINK_MSG_ID.BATTERY_STATUS, new mavlink_battery_status_t
            {
                current_consumed = (int)plane.Consumed, current_battery = (short)(amps * 100), time_remaining = amps > 1 ? (int)(left / amps * 3.6) : 0
            });
            Send(MAVLINK_MSG_ID.BATTERY_STATUS, new mavlink_battery_status_t
            {
                current_consumed = (int)plane.PayloadConsumed, current_battery = (short)(plane.PayloadAmps * 100), id = 1
            });
        }

        void Wind()
        {
            // The wind is a constant here, not an estimate as in PX4.
            Send(MAVLINK_MSG_ID.WIND_COV, new mavlink_wind_cov_t { wind_x = 2.5f, wind_y = -3.2f });
        }

        // the radio (component 1) weakens with the distance from home; the LTE modem (component 68) stays about the same
        void Radios()
        {
            double distance = plane.Distance(plane.HomeLat, plane.HomeLon);
            byte rssi = (byte)Math.Max(40, 230 - distance / 50);
            Send(MAVLINK_MSG_ID.RADIO_STATUS, new mavlink_radio_status_t { rssi = rssi, remrssi = (byte)(rssi - 6), noise = 32, remnoise = 36 });
            Send(MAVLINK_MSG_ID.RADIO_STATUS, new mavlink_radio_status_t { rssi = 180, remrssi = 175, noise = 60, remnoise = 62 }, 68);
        }

        // one aircraft per call, so that each report reaches the GCS before the next one replaces it
        void Adsb()
        {
            double[] aircraft = Traffic[traffic++ % Traffic.Length];
            double radius = aircraft[1], speed = aircraft[2];
            double angle = plane.Time * speed / radius; // radius < 0: counter-clockwise
            double lat, lon;
            Aircraft.Offset(plane.HomeLat, plane.HomeLon, angle, Math.Abs(radius), out lat, out lon);
            Send(MAVLINK_MSG_ID.ADSB_VEHICLE, new mavlink_adsb_vehicle_t
            {
                ICAO_address = (uint)aircraft[0], lat = E7(lat), lon = E7(lon), heading = Cdeg(angle + Math.Sign(radius) * Math.PI / 2),
                hor_velocity = (ushort)(speed * 100)
            });
        }

        void MountOrientation()
        {
            if (plane.GimbalPower)
                Send(MAVLINK_MSG_ID.MOUNT_ORIENTATION, new mavlink_mount_orientation_t { pitch = (float)plane.Tilt, yaw = (float)plane.Pan });
        }

        // NextVision reports: V2_EXTENSION payload = report type (ushort) + body
        void Report(ushort type, object body)
        {
            if (!plane.GimbalPower)
                return;
            byte[] bytes = MAVLinkMessage.ToBytes(body), payload = new byte[2 + bytes.Length];
            payload[0] = (byte)type;
            bytes.CopyTo(payload, 2);
            Send(MAVLINK_MSG_ID.V2_EXTENSION, payload);
        }

        // as torsaFen reads it: roll is the camera's tilt, pitch its pan
        void SystemReport()
        {
            Report(0, new mavlink_v2_extension_SysReport_t
            {
                roll = (float)plane.Tilt, pitch = (float)plane.Pan, fov = plane.Sensor == 1 ? 24 : 40, trackerStatus = (byte)(plane.Roi ? 1 : 0),
                recordingStatus = (byte)plane.Recording, activeSensor = (byte)plane.Sensor, systemMode = (byte)plane.GimbalMode
            });
        }

        // where the ray at the camera's azimuth/elevation (rad) meets the flat ground; 400 when it does not
        void Ground(double azimuth, double elevation, out float lat, out float lon)
        {
            lat = lon = 400;
            if (elevation > -0.01 || Rel <= 0)
                return;
            double a, b;
            Aircraft.Offset(plane.Lat, plane.Lon, azimuth, Rel / Math.Tan(-elevation), out a, out b);
            lat = (float)a;
            lon = (float)b;
        }

        double CameraAzimuth => plane.Heading + plane.Pan * Math.PI / 180;
        double CameraElevation => plane.Tilt * Math.PI / 180;
        double HalfFov => (plane.Sensor == 1 ? 24 : 40) * Math.PI / 360;

        // the corners of the camera's footprint
        void LineOfSightReport()
        {
            double az = CameraAzimuth, el = CameraElevation, h = HalfFov, v = HalfFov * 0.75;
            var report = new mavlink_v2_extension_LosReport_t();
            Ground(az - h, el + v, out report.upperLeftLat, out report.upperLeftLon);
            Ground(az + h, el + v, out report.upperRightLat, out report.upperRightLon);
            Ground(az + h, el - v, out report.lowerRightLat, out report.lowerRightLon);
            Ground(az - h, el - v, out report.lowerLeftLat, out report.lowerLeftLon);
            Report(1, report);
        }

        void GroundCrossingReport()
        {
            var report = new mavlink_v2_extension_GndCrsReport_t();
            Ground(CameraAzimuth, CameraElevation, out report.gndCrsLat, out report.gndCrsLon);
            Report(2, report);
        }

        // PhaseOne camera state as DEBUG_VECT, while the payload has power
        void PhaseOneReports()
        {
            if (!plane.PayloadPower)
                return;
            const int Capacity = 5000;
            Debug("PH1_CAP", Capacity - plane.Captures, plane.Captures, plane.Missed); // remaining, successful, missed captures
            Debug("PH1_ASI", 56, 1000, 100); // aperture f/5.6, shutter 1/1000 s, ISO 100
            Debug("PH1_CL_ID", 7, 2, 80); // camera model, lens brand, focal length (mm)
            Debug("PH1_STORE", Capacity - plane.Captures, 256000 - 60 * plane.Captures, 1); // images left, MB free, status ready
            Debug("PH1_FOCUS", plane.Focus, 1, 1000); // focus distance, its minimum and maximum (m)
        }

        void Debug(string name, double x, double y, double z)
        {
            Send(MAVLINK_MSG_ID.DEBUG_VECT, new mavlink_debug_vect_t { x = (float)x, y = (float)y, z = (float)z, name = Chars(name, 10) });
        }

        void AutopilotVersion()
        {
            // Capabilities, versions and the board's ids stay 0 here; PX4 fills them, and this
            // hash is fixed.
            Send(MAVLINK_MSG_ID.AUTOPILOT_VERSION, new mavlink_autopilot_version_t
            {
                flight_custom_version = new byte[] { 0, 0, 0, 0, 0x1c, 0x3f, 0x8a, 0x5e } // git hash 5e8a3f1c, byte-reversed as PX4 sends it
            });
        }
    }
}
