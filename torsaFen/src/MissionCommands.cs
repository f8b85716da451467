namespace torsaFen
{
    /// <summary>Fence rule the fence markers draw (the "deny" flag of the fence item).</summary>
    public enum MISSION_ITEM
    {
        /// <summary>
        /// Compared with the int fence type given to GMapMarkerFenceCircle. Only 1 fills the
        /// circle.
        /// </summary>
        FENCE_INCLUSION = 0,
        FENCE_EXCLUSION = 1
    }
}

namespace torsaFen.ArduPilot
{
    /// <summary>
    /// Command ids the mission model stores. The custom groups are planner items (survey, corridor, structure) that
    /// Mission.GeneratePlainMission expands into plain commands before upload; the others equal MAVLink.MAV_CMD.
    /// </summary>
    public enum MAV_CMD : ushort
    {
        WAYPOINT = 16,
        FENCE_POLYGON_VERTEX_INCLUSION = 5001,
        FENCE_POLYGON_VERTEX_EXCLUSION = 5002,
        FENCE_CIRCLE_INCLUSION = 5003,
        FENCE_CIRCLE_EXCLUSION = 5004,
        CUSTOM_GROUP_SURVEY = 50000,
        CUSTOM_GROUP_CORRIDOR = 50001,
        CUSTOM_GROUP_STRUCTURE = 50002
    }
}

namespace torsaFen.CMDLib
{
    /// <summary>The map tools' names for the same ids (the return-point fences are the inclusion fences).</summary>
    public enum MAV_CMD : ushort
    {
        /// <summary>
        /// Each value is copied from ArduPilot.MAV_CMD, so ids from both enums compare equal as
        /// ushort.
        /// </summary>
        POLYNAV_FENCE_RETURN_POINT = (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION,
        POLYNAV_FENCE_VERTEX_EXCLUSION = (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION,
        CIRCLE_FENCE_RETURN_POINT = (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_INCLUSION,
        CIRCLE_FENCE_EXCLUSION = (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_EXCLUSION,
        SURVEY_GRID = (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY,
        CORIDOR_SCAN = (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR
    }
}
