// Stand-in for the MAVLink library's enums (common.xml values; vendor commands in the MAV_CMD_USER range 31000-31004).
namespace MAVLink
{
    /// <summary>
    /// Declares only the commands this program uses; common.xml defines many more, and names 31000
    /// to 31004 SPATIAL_USER_1 to SPATIAL_USER_5.
    /// </summary>
    public enum MAV_CMD : ushort
    {
        WAYPOINT = 16, LOITER_UNLIM = 17, LOITER_TURNS = 18, LOITER_TIME = 19, RETURN_TO_LAUNCH = 20, LAND = 21,
        TAKEOFF = 22, LOITER_TO_ALT = 31, VTOL_TAKEOFF = 84, VTOL_LAND = 85, DELAY = 93,
        DO_SET_MODE = 176, DO_JUMP = 177, DO_CHANGE_SPEED = 178, DO_LAND_START = 189, DO_REPOSITION = 192,
        DO_SET_ROI_LOCATION = 195, DO_SET_ROI_NONE = 197, DO_DIGICAM_CONTROL = 203, DO_SET_CAM_TRIGG_DIST = 206,
        COMPONENT_ARM_DISARM = 400, SET_MESSAGE_INTERVAL = 511, REQUEST_AUTOPILOT_CAPABILITIES = 520, SET_CAMERA_FOCUS = 532,
        DO_VTOL_TRANSITION = 3000, FENCE_POLYGON_VERTEX_INCLUSION = 5001, FENCE_POLYGON_VERTEX_EXCLUSION = 5002,
        FENCE_CIRCLE_INCLUSION = 5003, FENCE_CIRCLE_EXCLUSION = 5004,
        // vendor: payload power switch (p1 1/0), payload power, storage format (p2 87342), NextVision command (p1 = NV id), NextVision centre
        AUTOPILOT_REBOOT = 31000, PAYLOAD_POWER = 31001, PAYLOAD_FORMAT_STORAGE = 31002, NV_COMMAND_SET = 31003, NV_CENTER = 31004,
    }

    public enum MAV_FRAME : byte { GLOBAL = 0, GLOBAL_RELATIVE_ALT = 3, GLOBAL_TERRAIN_ALT = 10 }

    public enum MAV_MISSION_RESULT : byte
    {
        MAV_MISSION_ACCEPTED = 0, MAV_MISSION_ERROR = 1, MAV_MISSION_NO_SPACE = 4, MAV_MISSION_INVALID = 5,
        MAV_MISSION_INVALID_SEQUENCE = 13, MAV_MISSION_DENIED = 14,
    }

    public enum MAV_VTOL_STATE : byte
    {
        VTOL_STATE_UNDEFINED = 0, VTOL_STATE_TRANSITION_TO_FW = 1, VTOL_STATE_TRANSITION_TO_MC = 2, VTOL_STATE_MC = 3,
        VTOL_STATE_FW = 4, MC = 3,
    }

    public enum MAV_STATE : byte { STANDBY = 3, ACTIVE = 4, CRITICAL = 5 }

    public enum MAV_MODE_FLAG : byte { CUSTOM_MODE_ENABLED = 1, SAFETY_ARMED = 128 }

    public enum MAV_RESULT : byte { ACCEPTED = 0, DENIED = 2, UNSUPPORTED = 3 }

    public enum MAV_TYPE : byte { GCS = 6 }

    public enum MAV_AUTOPILOT : byte { INVALID = 8, PX4 = 12 }

    public enum MAV_PARAM_TYPE : byte { INT32 = 6, REAL32 = 9 }

    public enum MAV_SEVERITY : byte { CRITICAL = 2, WARNING = 4, INFO = 6 }

    // PX4 RTL_TYPE 0: return straight to the home position and land
    public enum RTL_TYPE { RTL_CLIMB_RETURN_LAND = 0 }
}
