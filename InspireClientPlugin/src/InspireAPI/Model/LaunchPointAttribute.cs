using System;

namespace InspireClientPlugin.InspireAPI.Model
{
    /// <summary>
    /// A float keeps about seven significant digits; near 50 degrees one step is 3.8e-6 degrees,
    /// roughly 0.4 m.
    /// </summary>
    public struct LaunchPointAttribute
    {
        /// <summary>
        /// Represents the launch position in geographic north direction
        /// </summary>
        public float latitude;

        /// <summary>
        /// Represents the launch position in geographic east direction
        /// </summary>
        public float longitude;

        /// <summary>
        /// Represents the pointId
        /// </summary>
        public Guid uuid;
    }
}
