/*
 * Records one user edit: which waypoint changed position, with its state before and after the
 * change.
 */
using Utilities;

namespace torsaFen.MissionStorage
{
    public enum USER_ACTION_TYPE
    {
        MODIFIED_POSITION
    }

    public struct UserAction
    {
        public USER_ACTION_TYPE type;
        public int waypointID;
        public Locationwp prevWaypointState, newWaypointState;
    }
}
