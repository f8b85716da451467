// Stand-in for the aircraft's telemetry: the streams a PX4 VTOL with a NextVision gimbal, a PhaseOne camera, a payload
// battery, a radio and an LTE modem sends, each at its own interval (SET_MESSAGE_INTERVAL changes it).
using System;
using System.Collections.Generic;
using MAVLink;

namespace VehicleSim
{
    public partial class Sim
    {
        class Stream
        {
            public uint Id;
            public double Interval, Default, Due; // s; 0 = off
            public Action Send;
        }

        const uint SensorsPresent = 0x3F; // gyro, accelerometer, magnetometer, barometer, airspeed, GPS
        // the two aircraft ADS-B reports circling the home position: ICAO address, callsign, radius m, alt m, speed m/s
        static readonly object[][] Traffic = { new object[] { 0x3C4D5Eu, "DLH4AB", 3000.0, 600.0, 60.0 }, new object[] { 0x4CA2B1u, "OKABC", -1500.0, 300.0, 40.0 } };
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
            streams.Add(new Stream { Id = (uint)id, Interval = interval, Default = interval, Send = send });
        }

        void SendStreams(double now)
        {
            foreach (Stream stream in streams)
                if (stream.Interval > 0 && now >= stream.Due)
                {
                    stream.Due = now + stream.Interval;
                    stream.Send();
                }
        }

        void Soon(MAVLINK_MSG_ID id)
        {
            streams.Find(s => s.Id == (uint)id).Due = 0;
        }

        // interval in microseconds; -1 stops the stream, 0 restores its default
        bool SetInterval(uint id, float micros)
        {
            Stream stream = streams.Find(s => s.Id == id);
            if (stream == null)
                return false;
            stream.Interval = micros < 0 ? 0 : micros == 0 ? stream.Default : micros / 1e6;
            stream.Due = 0;
            return true;
        }

        static int E7(double degrees) => (int)Math.Round(degrees * 1e7);
        static float Deg(double radians) => (float)(radians * 180 / Math.PI);
        static ushort Cdeg(double radians) => (ushort)((Math.Round(Deg(radians) * 100) + 36000) % 36000);
        uint BootMs => (uint)(plane.Time * 1000);
        double Rel => plane.Alt - plane.HomeAlt;

        void Heartbeat()
        {
            MAV_MODE_FLAG mode = MAV_MODE_FLAG.CUSTOM_MODE_ENABLED | MAV_MODE_FLAG.STABILIZE_ENABLED |
                (plane.MainMode == Aircraft.Auto ? MAV_MODE_FLAG.AUTO_ENABLED | MAV_MODE_FLAG.GUIDED_ENABLED : MAV_MODE_FLAG.MANUAL_INPUT_ENABLED) |
                (plane.Armed ? MAV_MODE_FLAG.SAFETY_ARMED : 0);
            MAV_STATE state = !plane.Armed ? MAV_STATE.STANDBY : plane.Remaining < param["BAT_CRIT_THR"] ? MAV_STATE.CRITICAL : MAV_STATE.ACTIVE;
            Send(MAVLINK_MSG_ID.HEARTBEAT, new mavlink_heartbeat_t
            {
                custom_mode = (uint)(plane.MainMode << 16 | plane.SubMode << 24), type = (byte)MAV_TYPE.VTOL_FIXEDROTOR,
                autopilot = (byte)MAV_AUTOPILOT.PX4, base_mode = (byte)mode, system_status = (byte)state, mavlink_version = 3
            });
        }

        void SysStatus()
        {
            Send(MAVLINK_MSG_ID.SYS_STATUS, new mavlink_sys_status_t
            {
                onboard_control_sensors_present = SensorsPresent, onboard_control_sensors_enabled = SensorsPresent,
                onboard_control_sensors_health = SensorsPresent, load = 310, voltage_battery = (ushort)(plane.Volts * 1000),
                current_battery = (short)(plane.Amps * 100), battery_remaining = (sbyte)Math.Round(plane.Remaining * 100)
            });
        }

        void GpsRaw()
        {
            Send(MAVLINK_MSG_ID.GPS_RAW_INT, new mavlink_gps_raw_int_t
            {
                time_usec = plane.Micros, lat = E7(plane.Lat), lon = E7(plane.Lon), alt = (int)(plane.Alt * 1000), eph = 70, epv = 110,
                vel = (ushort)(plane.Airspeed * 100), cog = Cdeg(plane.Heading), fix_type = 3, satellites_visible = 16,
                alt_ellipsoid = (int)((plane.Alt + 47) * 1000), h_acc = 500, v_acc = 800, vel_acc = 150
            });
        }

        void Attitude()
        {
            Send(MAVLINK_MSG_ID.ATTITUDE, new mavlink_attitude_t
            {
                time_boot_ms = BootMs, roll = (float)plane.Roll, pitch = (float)plane.Pitch, yaw = (float)Aircraft.Wrap(plane.Heading)
            });
        }

        void GlobalPosition()
        {
            Send(MAVLINK_MSG_ID.GLOBAL_POSITION_INT, new mavlink_global_position_int_t
            {
                time_boot_ms = BootMs, lat = E7(plane.Lat), lon = E7(plane.Lon), alt = (int)(plane.Alt * 1000), relative_alt = (int)(Rel * 1000),
                vx = (short)(plane.Airspeed * Math.Cos(plane.Heading) * 100), vy = (short)(plane.Airspeed * Math.Sin(plane.Heading) * 100),
                vz = (short)(-plane.Climb * 100), hdg = Cdeg(plane.Heading)
            });
        }

        void Altitude()
        {
            Send(MAVLINK_MSG_ID.ALTITUDE, new mavlink_altitude_t
            {
                time_usec = plane.Micros, altitude_monotonic = (float)plane.Alt, altitude_amsl = (float)plane.Alt, altitude_local = (float)Rel,
                altitude_relative = (float)Rel, altitude_terrain = (float)plane.HomeAlt, bottom_clearance = (float)Rel
            });
        }

        void VfrHud()
        {
            int throttle = !plane.Armed || plane.Landed ? 0 : plane.Vtol == (byte)MAV_VTOL_STATE.VTOL_STATE_MC ? 55 : (int)(45 + 5 * plane.Climb);
            Send(MAVLINK_MSG_ID.VFR_HUD, new mavlink_vfr_hud_t
            {
                airspeed = (float)plane.Airspeed, groundspeed = (float)plane.Airspeed, alt = (float)plane.Alt, climb = (float)plane.Climb,
                heading = (short)(Cdeg(plane.Heading) / 100), throttle = (ushort)Math.Max(0, Math.Min(100, throttle))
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

        // mission_state: 1 no mission, 2 not started, 3 active, 5 complete
        void MissionCurrent()
        {
            int count = plane.Items[0].Count;
            bool flying = plane.MainMode == Aircraft.Auto && plane.SubMode == Aircraft.Mission && plane.Armed;
            Send(MAVLINK_MSG_ID.MISSION_CURRENT, new mavlink_mission_current_t
            {
                seq = (ushort)Math.Max(0, Math.Min(plane.Current, count - 1)), total = (ushort)count,
                mission_state = (byte)(count == 0 ? 1 : plane.Current >= count ? 5 : flying ? 3 : 2), mission_mode = (byte)(flying ? 1 : 2)
            });
        }

        void HomePosition()
        {
            Send(MAVLINK_MSG_ID.HOME_POSITION, new mavlink_home_position_t
            {
                latitude = E7(plane.HomeLat), longitude = E7(plane.HomeLon), altitude = (int)(plane.HomeAlt * 1000), q = new float[] { 1, 0, 0, 0 },
                time_usec = plane.Micros
            });
        }

        void ExtendedSysState()
        {
            Send(MAVLINK_MSG_ID.EXTENDED_SYS_STATE, new mavlink_extended_sys_state_t { vtol_state = plane.Vtol, landed_state = plane.LandedState });
        }

        // the hold point while loitering (altitude above sea level)
        void PositionTarget()
        {
            if (plane.MainMode == Aircraft.Auto && plane.SubMode == Aircraft.Loiter && plane.Flying)
                Send(MAVLINK_MSG_ID.POSITION_TARGET_GLOBAL_INT, new mavlink_position_target_global_int_t
                {
                    time_boot_ms = BootMs, lat_int = E7(plane.HoldLat), lon_int = E7(plane.HoldLon), alt = (float)plane.HoldAlt,
                    type_mask = 0xFF8, coordinate_frame = 5 // position only, MAV_FRAME_GLOBAL_INT
                });
        }

        // id 0 the flight battery, id 1 the payload battery
        void Batteries()
        {
            Send(MAVLINK_MSG_ID.BATTERY_STATUS, Battery(0, plane.Consumed, plane.Amps, plane.Volts, plane.Remaining, param["BAT_CAPACITY"]));
            Send(MAVLINK_MSG_ID.BATTERY_STATUS, Battery(1, plane.PayloadConsumed, plane.PayloadAmps, plane.PayloadVolts,
                Math.Max(0, 1 - plane.PayloadConsumed / Aircraft.PayloadCapacity), Aircraft.PayloadCapacity));
        }

        static mavlink_battery_status_t Battery(byte id, double consumed, double amps, double volts, double remaining, double capacity)
        {
            var voltages = new ushort[10];
            for (int i = 1; i < 10; i++)
                voltages[i] = ushort.MaxValue; // cells unknown: [0] holds the whole battery
            voltages[0] = (ushort)(volts * 1000);
            return new mavlink_battery_status_t
            {
                current_consumed = (int)consumed, energy_consumed = (int)(consumed * volts * 0.036), temperature = 2800, voltages = voltages,
                current_battery = (short)(amps * 100), id = id, battery_function = 1, type = 3, battery_remaining = (sbyte)Math.Round(remaining * 100),
                time_remaining = amps > 1 ? (int)(remaining * capacity / amps * 3.6) : 0, charge_state = 1, voltages_ext = new ushort[4]
            };
        }

        void Wind()
        {
            Send(MAVLINK_MSG_ID.WIND_COV, new mavlink_wind_cov_t { time_usec = plane.Micros, wind_x = 2.5f, wind_y = -3.2f, wind_alt = (float)plane.Alt });
        }

        // the radio (component 1) weakens with the distance from home; the LTE modem (component 68) stays about the same
        void Radios()
        {
            double distance = plane.Distance(plane.HomeLat, plane.HomeLon);
            byte rssi = (byte)Math.Max(40, 230 - distance / 50);
            Send(MAVLINK_MSG_ID.RADIO_STATUS, new mavlink_radio_status_t { rssi = rssi, remrssi = (byte)(rssi - 6), txbuf = 95, noise = 32, remnoise = 36 });
            Send(MAVLINK_MSG_ID.RADIO_STATUS, new mavlink_radio_status_t { rssi = 180, remrssi = 175, txbuf = 100, noise = 60, remnoise = 62 }, 68);
        }

        // one aircraft per call, so that each report reaches the GCS before the next one replaces it
        void Adsb()
        {
            object[] aircraft = Traffic[traffic++ % Traffic.Length];
            double radius = (double)aircraft[2], speed = (double)aircraft[4];
            double angle = plane.Time * speed / radius; // radius < 0: counter-clockwise
            double lat = plane.HomeLat + Math.Abs(radius) * Math.Cos(angle) / 6378137 * 180 / Math.PI;
            double lon = plane.HomeLon + Math.Abs(radius) * Math.Sin(angle) / (6378137 * Math.Cos(plane.HomeLat * Math.PI / 180)) * 180 / Math.PI;
            Send(MAVLINK_MSG_ID.ADSB_VEHICLE, new mavlink_adsb_vehicle_t
            {
                ICAO_address = (uint)aircraft[0], lat = E7(lat), lon = E7(lon), altitude = (int)((plane.HomeAlt + (double)aircraft[3]) * 1000),
                heading = Cdeg(angle + Math.Sign(radius) * Math.PI / 2), hor_velocity = (ushort)(speed * 100), flags = 0x1F, squawk = 7000,
                altitude_type = 1, callsign = Chars((string)aircraft[1], 9), emitter_type = 1, tslc = 1
            });
        }

        void MountOrientation()
        {
            if (plane.GimbalPower)
                Send(MAVLINK_MSG_ID.MOUNT_ORIENTATION, new mavlink_mount_orientation_t
                {
                    time_boot_ms = BootMs, pitch = (float)plane.Tilt, yaw = (float)plane.Pan, yaw_absolute = (float)((Deg(plane.Heading) + plane.Pan + 360) % 360)
                });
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
                recordingStatus = (byte)plane.Recording, activeSensor = (byte)plane.Sensor, irSensorPolarity = (byte)plane.Polarity,
                systemMode = (byte)plane.GimbalMode, snapshot_busy = (byte)(plane.Time < plane.SnapshotUntil ? 1 : 0)
            });
        }

        // where the ray at the camera's azimuth/elevation (rad) meets the flat ground; 400 when it does not
        void Ground(double azimuth, double elevation, out float lat, out float lon)
        {
            lat = lon = 400;
            if (elevation > -0.01 || Rel <= 0)
                return;
            double a, b;
            plane.Offset(azimuth, Rel / Math.Tan(-elevation), out a, out b);
            lat = (float)a;
            lon = (float)b;
        }

        double CameraAzimuth => plane.Heading + plane.Pan * Math.PI / 180;
        double CameraElevation => plane.Tilt * Math.PI / 180;
        double HalfFov => (plane.Sensor == 1 ? 24 : 40) * Math.PI / 360;

        void LineOfSightReport()
        {
            double az = CameraAzimuth, el = CameraElevation, h = HalfFov, v = HalfFov * 0.75;
            var report = new mavlink_v2_extension_LosReport_t
            {
                los312_x = (float)(Math.Cos(el) * Math.Cos(az)), los312_y = (float)(Math.Cos(el) * Math.Sin(az)), los312_z = (float)-Math.Sin(el),
                losElevation = (float)plane.Tilt, losAzimuth = Deg(az)
            };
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
            if (report.gndCrsLat != 400)
            {
                report.gndCrsAlt = (float)plane.HomeAlt;
                report.gndCrsSlantRange = (float)(Rel / Math.Sin(-CameraElevation));
            }
            Report(2, report);
        }

        // PhaseOne camera state as DEBUG_VECT, while the payload has power
        void PhaseOneReports()
        {
            if (!plane.PayloadPower)
                return;
            const int Capacity = 5000;
            Debug("PH1_CAP", Capacity - plane.Captures, plane.Captures, plane.Missed); // remaining, successful, missed captures
            Debug("PH1_ASI", plane.Aperture, plane.Shutter, plane.Iso);
            Debug("PH1_CL_ID", 7, 2, 80); // camera model, lens brand, focal length (mm)
            Debug("PH1_STORE", Capacity - plane.Captures, 256000 - 60 * plane.Captures, 1); // images left, MB free, status ready
            Debug("PH1_FOCUS", plane.Focus, 1, 1000); // focus distance, its minimum and maximum (m)
        }

        void Debug(string name, double x, double y, double z)
        {
            Send(MAVLINK_MSG_ID.DEBUG_VECT, new mavlink_debug_vect_t { time_usec = plane.Micros, x = (float)x, y = (float)y, z = (float)z, name = Chars(name, 10) });
        }

        void AutopilotVersion()
        {
            Send(MAVLINK_MSG_ID.AUTOPILOT_VERSION, new mavlink_autopilot_version_t
            {
                capabilities = 4 | 8 | 16 | 8192, // MISSION_INT, COMMAND_INT, MISSION_FENCE, MAVLINK2
                uid = sysid, flight_sw_version = 0x010E00FF, // 1.14.0 official
                flight_custom_version = new byte[] { 0, 0, 0, 0, 0x1c, 0x3f, 0x8a, 0x5e }, // git hash 5e8a3f1c, byte-reversed as PX4 sends it
                middleware_custom_version = new byte[8], os_custom_version = new byte[8], uid2 = new byte[18]
            });
        }
    }
}
