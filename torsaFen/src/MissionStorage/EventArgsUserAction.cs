using System;

namespace torsaFen.MissionStorage
{
    /// <summary>Payload of Mission.WaypointModified: the user's change, when isUserAction is set.</summary>
    public class EventArgsUserAction : EventArgs
    {
        /// <summary>
        /// Shared instance with no Action and isUserAction false. Its fields must stay unchanged.
        /// </summary>
        public static new readonly EventArgsUserAction Empty = new EventArgsUserAction();

        public UserAction Action;

        public bool isUserAction;
    }
}
