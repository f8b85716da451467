namespace InspireClientPlugin.InspireAPI.Model
{
    public enum CmdStatus
    {
        /// <summary>
        /// ready is the zero value, so a default CmdStatusAttribute reports ready; inserting
        /// members above it shifts every numeric value.
        /// </summary>
        ready,
        started,
        running,
        cancelling,
        stopped,
        continued,
        failure,
        error
    }

    public struct CmdStatusAttribute
    {
        /// <summary>
        /// Current flight time of the drone.
        /// </summary>
        public int time;

        /// <summary>
        /// The command count of the currently processed list of commands.
        /// </summary>
        public int cmdcnt;

        /// <summary>
        /// The index of the currently processed command of the list of commands.
        /// </summary>
        public int statcnt ;

        /// <summary>
        /// The available commands for the currenty processed command.
        /// </summary>
        public int cmdavail;

        /// <summary>
        /// Represents the status of the current command
        /// </summary>
        public CmdStatus status;
    }
}
