namespace InspireClientPlugin.InspireAPI.Model
{
    /// <summary>
    /// Each waypoint is a separate array; nothing here enforces four entries.
    /// </summary>
    public struct MissionPathAttribute
    {
        /// <summary>
        /// Complete flying path with every planned flying position represented as a waypoint.
        /// A waypoint is constructed as following: [lat, lon, alt, bearing]
        /// </summary>
        public float[][] plannedPath;
    }
}
