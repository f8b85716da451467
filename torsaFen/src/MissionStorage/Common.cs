using System.Collections.Generic;
using System.Linq;
using Utilities;

namespace torsaFen.MissionStorage
{
    /// <summary>
    /// Classifies mission commands and lists the PX4 flight modes. The same members are reachable as torsaFen.Common
    /// (for the code outside torsaFen.MissionStorage).
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Protected so that only the derived torsaFen.Common exists. Every member is static, so no
        /// instance is needed.
        /// </summary>
        protected Common() { }

        /// <summary>PX4 custom mode; the heartbeat's custom_mode is (main_mode &lt;&lt; 16) + (sub_mode &lt;&lt; 24).</summary>
        public struct PX4Mode
        {
            public int main_mode;
            public int sub_mode;
        }

        /// <summary>
        /// List order is the mode menu's order. Modes 1, 2, 3, 5 and 7 use sub_mode 0, and main
        /// mode 4 tells its modes apart by sub_mode.
        /// </summary>
        private static readonly List<KeyValuePair<PX4Mode, string>> Modes = new List<KeyValuePair<PX4Mode, string>>
        {
            Mode(1, 0, "MANUAL"), Mode(7, 0, "STABILIZED"), Mode(5, 0, "ACRO"), Mode(2, 0, "ALTCTL"), Mode(3, 0, "POSCTL"),
            Mode(4, 2, "TAKEOFF"), Mode(4, 3, "LOITER"), Mode(4, 4, "MISSION"), Mode(4, 5, "RETURN"), Mode(4, 6, "LAND")
        };

        private static KeyValuePair<PX4Mode, string> Mode(int main, int sub, string name)
        {
            return new KeyValuePair<PX4Mode, string>(new PX4Mode { main_mode = main, sub_mode = sub }, name);
        }

        /// <summary>PX4 modes: Key = main/sub mode, Value = name.</summary>
        public static List<KeyValuePair<PX4Mode, string>> getAvailableModesList()
        {
            // Returns the shared list itself, so changes made by a caller affect every later
            // caller.
            return Modes;
        }

        /// <summary>Names of the PX4 modes, for the mode menu.</summary>
        public static List<string> GetAvailableModes()
        {
            // Builds a new list on every call.
            return Modes.Select(m => m.Value).ToList();
        }

        /// <summary>True for commands the aircraft flies to (they carry a position and altitude), survey and corridor included.</summary>
        public static bool isNavigationCommand(ushort cmd)
        {
            // The custom survey, corridor and structure ids count as navigation. getWaypointFrame
            // therefore gives them GLOBAL_RELATIVE_ALT as well.
            switch (cmd)
            {
                case (ushort)MAVLink.MAV_CMD.WAYPOINT:
                case (ushort)MAVLink.MAV_CMD.LOITER_UNLIM:
                case (ushort)MAVLink.MAV_CMD.LOITER_TURNS:
                case (ushort)MAVLink.MAV_CMD.LOITER_TIME:
                case (ushort)MAVLink.MAV_CMD.LAND:
                case (ushort)MAVLink.MAV_CMD.TAKEOFF:
                case (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT:
                case (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF:
                case (ushort)MAVLink.MAV_CMD.VTOL_LAND:
                case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY:
                case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR:
                case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_STRUCTURE:
                    return true;
                default:
                    return false;
            }
        }

        public static bool isNavigationCommand(Locationwp wp)
        {
            return isNavigationCommand(wp.id);
        }

        /// <summary>True for the commands the map draws (navigation commands and the actions it marks on the route).</summary>
        public static bool isWaypointDrawable(ushort cmd)
        {
            switch (cmd)
            {
                case (ushort)MAVLink.MAV_CMD.RETURN_TO_LAUNCH:
                case (ushort)MAVLink.MAV_CMD.DELAY:
                case (ushort)MAVLink.MAV_CMD.DO_JUMP:
                case (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED:
                case (ushort)MAVLink.MAV_CMD.DO_LAND_START:
                case (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION:
                case (ushort)MAVLink.MAV_CMD.DO_DIGICAM_CONTROL:
                case (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST:
                case (ushort)MAVLink.MAV_CMD.DO_VTOL_TRANSITION:
                    return true;
                default:
                    // Every navigation command is also drawable.
                    return isNavigationCommand(cmd);
            }
        }

        /// <summary>
        /// MAV_FRAME to upload the command with: GLOBAL_RELATIVE_ALT (3) for navigation, GLOBAL (0) for the region of
        /// interest (its altitude is the ground's, above sea level), MISSION (2) for the other commands.
        /// </summary>
        public static int getWaypointFrame(ushort cmd)
        {
            if (isNavigationCommand(cmd))
            {
                return (int)MAVLink.MAV_FRAME.GLOBAL_RELATIVE_ALT;
            }
            return cmd == (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION ? (int)MAVLink.MAV_FRAME.GLOBAL : 2;
        }
    }
}

namespace torsaFen
{
    /// <summary>torsaFen.MissionStorage.Common under the name the docks, CurrentState and MissionElementEx see.</summary>
    public sealed class Common : MissionStorage.Common
    {
        /// <summary>
        /// Private constructor on a sealed class: it can never be instantiated and exists only for
        /// its static members.
        /// </summary>
        private Common() { }
    }
}
