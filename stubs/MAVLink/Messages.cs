// Stand-in for the MAVLink library's message definitions: ids, crc_extra and payload structs (fields in wire order, Pack=1, extensions included).
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MAVLink
{
    /// <summary>
    /// Declares only the ids this program uses; the MAVLink library's enum names every message of
    /// its dialects, so other ids have no name here.
    /// </summary>
    public enum MAVLINK_MSG_ID : uint
    {
        HEARTBEAT = 0, SYS_STATUS = 1, PING = 4, SET_MODE = 11, PARAM_REQUEST_READ = 20, PARAM_REQUEST_LIST = 21, PARAM_VALUE = 22, PARAM_SET = 23,
        GPS_RAW_INT = 24, ATTITUDE = 30, LOCAL_POSITION_NED = 32, GLOBAL_POSITION_INT = 33, MISSION_WRITE_PARTIAL_LIST = 38,
        MISSION_SET_CURRENT = 41, MISSION_CURRENT = 42, MISSION_REQUEST_LIST = 43, MISSION_COUNT = 44,
        MISSION_ACK = 47, MISSION_REQUEST_INT = 51, NAV_CONTROLLER_OUTPUT = 62, RC_CHANNELS = 65, RC_CHANNELS_OVERRIDE = 70,
        MISSION_ITEM_INT = 73, VFR_HUD = 74, COMMAND_LONG = 76, COMMAND_ACK = 77, ATTITUDE_TARGET = 83,
        POSITION_TARGET_LOCAL_NED = 85, POSITION_TARGET_GLOBAL_INT = 87, HIGHRES_IMU = 105, RADIO_STATUS = 109,
        LOG_REQUEST_LIST = 117, LOG_ENTRY = 118, LOG_REQUEST_DATA = 119, LOG_DATA = 120, LOG_REQUEST_END = 122, GPS2_RAW = 124,
        DISTANCE_SENSOR = 132, ALTITUDE = 141, BATTERY_STATUS = 147, AUTOPILOT_VERSION = 148, DIGICAM_CONFIGURE = 154,
        WIND_COV = 231, VIBRATION = 241, HOME_POSITION = 242, EXTENDED_SYS_STATE = 245, ADSB_VEHICLE = 246,
        V2_EXTENSION = 248, DEBUG_VECT = 250, NAMED_VALUE_FLOAT = 251, STATUSTEXT = 253, MOUNT_ORIENTATION = 265,
    }

    public static class MAVLinkInfo
    {
        // crc_extra of every message this library frames; a frame with another id is rejected
        public static readonly Dictionary<uint, byte> CrcExtra = new Dictionary<uint, byte>
        {
            {0, 50}, {1, 124}, {4, 237}, {11, 89}, {20, 214}, {21, 159}, {22, 220}, {23, 168}, {24, 24}, {30, 39}, {32, 185}, {33, 104},
            {38, 9}, {41, 28}, {42, 28}, {43, 132}, {44, 221}, {47, 153}, {51, 196}, {62, 183}, {65, 118}, {70, 124},
            {73, 38}, {74, 20}, {76, 152}, {77, 143}, {83, 22}, {85, 140}, {87, 150}, {105, 93}, {109, 185}, {117, 128},
            {118, 56}, {119, 116}, {120, 134}, {122, 203}, {124, 87}, {132, 85}, {141, 47}, {147, 154}, {148, 178}, {154, 84},
            {231, 105}, {241, 90}, {242, 104}, {245, 130}, {246, 184}, {248, 8}, {250, 49}, {251, 170}, {253, 83}, {265, 26},
        };
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_heartbeat_t
    {
        public uint custom_mode; public byte type, autopilot, base_mode, system_status, mavlink_version;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_sys_status_t
    {
        public uint onboard_control_sensors_present, onboard_control_sensors_enabled, onboard_control_sensors_health;
        public ushort load, voltage_battery; public short current_battery;
        public ushort drop_rate_comm, errors_comm, errors_count1, errors_count2, errors_count3, errors_count4;
        public sbyte battery_remaining;
        public uint onboard_control_sensors_present_extended, onboard_control_sensors_enabled_extended, onboard_control_sensors_health_extended;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_ping_t
    {
        public ulong time_usec; public uint seq; public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_set_mode_t
    {
        public uint custom_mode; public byte target_system, base_mode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_param_request_read_t
    {
        public short param_index; public byte target_system, target_component;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] param_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_param_request_list_t
    {
        public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_param_value_t
    {
        public float param_value; public ushort param_count, param_index;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] param_id;
        public byte param_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_param_set_t
    {
        public float param_value; public byte target_system, target_component;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] param_id;
        public byte param_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_gps_raw_int_t
    {
        public ulong time_usec; public int lat, lon, alt; public ushort eph, epv, vel, cog; public byte fix_type, satellites_visible;
        public int alt_ellipsoid; public uint h_acc, v_acc, vel_acc, hdg_acc; public ushort yaw;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_attitude_t
    {
        public uint time_boot_ms; public float roll, pitch, yaw, rollspeed, pitchspeed, yawspeed;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_local_position_ned_t
    {
        public uint time_boot_ms; public float x, y, z, vx, vy, vz;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_global_position_int_t
    {
        public uint time_boot_ms; public int lat, lon, alt, relative_alt; public short vx, vy, vz; public ushort hdg;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_write_partial_list_t
    {
        public short start_index, end_index; public byte target_system, target_component, mission_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_set_current_t
    {
        public ushort seq; public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_current_t
    {
        public ushort seq, total; public byte mission_state, mission_mode; public uint mission_id, fence_id, rally_points_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_request_list_t
    {
        public byte target_system, target_component, mission_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_count_t
    {
        public ushort count; public byte target_system, target_component, mission_type; public uint opaque_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_ack_t
    {
        public byte target_system, target_component, type, mission_type; public uint opaque_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_request_int_t
    {
        public ushort seq; public byte target_system, target_component, mission_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_nav_controller_output_t
    {
        public float nav_roll, nav_pitch, alt_error, aspd_error, xtrack_error; public short nav_bearing, target_bearing; public ushort wp_dist;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_rc_channels_t
    {
        public uint time_boot_ms;
        public ushort chan1_raw, chan2_raw, chan3_raw, chan4_raw, chan5_raw, chan6_raw, chan7_raw, chan8_raw, chan9_raw;
        public ushort chan10_raw, chan11_raw, chan12_raw, chan13_raw, chan14_raw, chan15_raw, chan16_raw, chan17_raw, chan18_raw;
        public byte chancount, rssi;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_rc_channels_override_t
    {
        public ushort chan1_raw, chan2_raw, chan3_raw, chan4_raw, chan5_raw, chan6_raw, chan7_raw, chan8_raw;
        public byte target_system, target_component;
        public ushort chan9_raw, chan10_raw, chan11_raw, chan12_raw, chan13_raw, chan14_raw, chan15_raw, chan16_raw, chan17_raw, chan18_raw;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mission_item_int_t
    {
        public float param1, param2, param3, param4; public int x, y; public float z; public ushort seq, command;
        public byte target_system, target_component, frame, current, autocontinue, mission_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_vfr_hud_t
    {
        public float airspeed, groundspeed, alt, climb; public short heading; public ushort throttle;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_command_long_t
    {
        public float param1, param2, param3, param4, param5, param6, param7; public ushort command;
        public byte target_system, target_component, confirmation;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_command_ack_t
    {
        public ushort command; public byte result, progress; public int result_param2; public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_attitude_target_t
    {
        public uint time_boot_ms; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public float[] q;
        public float body_roll_rate, body_pitch_rate, body_yaw_rate, thrust; public byte type_mask;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_position_target_local_ned_t
    {
        public uint time_boot_ms; public float x, y, z, vx, vy, vz, afx, afy, afz, yaw, yaw_rate; public ushort type_mask; public byte coordinate_frame;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_position_target_global_int_t
    {
        public uint time_boot_ms; public int lat_int, lon_int; public float alt, vx, vy, vz, afx, afy, afz, yaw, yaw_rate;
        public ushort type_mask; public byte coordinate_frame;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_highres_imu_t
    {
        public ulong time_usec; public float xacc, yacc, zacc, xgyro, ygyro, zgyro, xmag, ymag, zmag;
        public float abs_pressure, diff_pressure, pressure_alt, temperature; public ushort fields_updated; public byte id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_radio_status_t
    {
        public ushort rxerrors, @fixed; public byte rssi, remrssi, txbuf, noise, remnoise;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_log_request_list_t
    {
        public ushort start, end; public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_log_entry_t
    {
        public uint time_utc, size; public ushort id, num_logs, last_log_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_log_request_data_t
    {
        public uint ofs, count; public ushort id; public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_log_data_t
    {
        public uint ofs; public ushort id; public byte count; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 90)] public byte[] data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_log_request_end_t
    {
        public byte target_system, target_component;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_gps2_raw_t
    {
        public ulong time_usec; public int lat, lon, alt; public uint dgps_age; public ushort eph, epv, vel, cog;
        public byte fix_type, satellites_visible, dgps_numch; public ushort yaw; public int alt_ellipsoid; public uint h_acc, v_acc, vel_acc, hdg_acc;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_distance_sensor_t
    {
        public uint time_boot_ms; public ushort min_distance, max_distance, current_distance; public byte type, id, orientation, covariance;
        public float horizontal_fov, vertical_fov; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public float[] quaternion;
        public byte signal_quality;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_altitude_t
    {
        public ulong time_usec; public float altitude_monotonic, altitude_amsl, altitude_local, altitude_relative, altitude_terrain, bottom_clearance;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_battery_status_t
    {
        public int current_consumed, energy_consumed; public short temperature;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public ushort[] voltages;
        public short current_battery; public byte id, battery_function, type; public sbyte battery_remaining;
        public int time_remaining; public byte charge_state; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public ushort[] voltages_ext;
        public byte mode; public uint fault_bitmask;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_autopilot_version_t
    {
        public ulong capabilities, uid; public uint flight_sw_version, middleware_sw_version, os_sw_version, board_version;
        public ushort vendor_id, product_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] flight_custom_version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] middleware_custom_version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] os_custom_version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)] public byte[] uid2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_digicam_configure_t
    {
        public float extra_value; public ushort shutter_speed;
        public byte target_system, target_component, mode, aperture, iso, exposure_type, command_id, engine_cut_off, extra_param;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_wind_cov_t
    {
        public ulong time_usec; public float wind_x, wind_y, wind_z, var_horiz, var_vert, wind_alt, horiz_accuracy, vert_accuracy;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_vibration_t
    {
        public ulong time_usec; public float vibration_x, vibration_y, vibration_z; public uint clipping_0, clipping_1, clipping_2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_home_position_t
    {
        public int latitude, longitude, altitude; public float x, y, z; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public float[] q;
        public float approach_x, approach_y, approach_z; public ulong time_usec;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_extended_sys_state_t
    {
        public byte vtol_state, landed_state;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_adsb_vehicle_t
    {
        public uint ICAO_address; public int lat, lon, altitude; public ushort heading, hor_velocity; public short ver_velocity;
        public ushort flags, squawk; public byte altitude_type; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)] public byte[] callsign;
        public byte emitter_type, tslc;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_debug_vect_t
    {
        public ulong time_usec; public float x, y, z; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public byte[] name;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_named_value_float_t
    {
        public uint time_boot_ms; public float value; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public byte[] name;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_statustext_t
    {
        public byte severity; [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)] public byte[] text; public ushort id; public byte chunk_seq;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_mount_orientation_t
    {
        public uint time_boot_ms; public float roll, pitch, yaw, yaw_absolute;
    }

    // NextVision gimbal reports: V2_EXTENSION (248) payload = ushort report type (0 system, 1 line of sight, 2 ground crossing) + one of these bodies
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_v2_extension_SysReport_t
    {
        public float roll, pitch, fov; public byte trackerStatus, recordingStatus, activeSensor, irSensorPolarity, systemMode, laserStatus;
        public short trackerROI_x, trackerROI_y; public float single_yaw_cmd; public byte snapshot_busy;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_v2_extension_LosReport_t
    {
        public float los312_x, los312_y, los312_z, upperLeftLat, upperLeftLon, upperRightLat, upperRightLon;
        public float lowerRightLat, lowerRightLon, lowerLeftLat, lowerLeftLon, losElevation, losAzimuth;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct mavlink_v2_extension_GndCrsReport_t
    {
        public float gndCrsLat, gndCrsLon, gndCrsAlt, gndCrsSlantRange;
    }
}
