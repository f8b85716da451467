using System;

namespace InspireClientPlugin.InspireAPI.Model
{
    /// <summary>
    /// Same field layout as LaunchPointAttribute but a separate type; converting needs a
    /// field-by-field copy.
    /// </summary>
    public struct SafePointAttribute
    {
        /// <summary>
        /// The latitude of the safe position in geographic north direction.
        /// </summary>
        public float latitude;

        /// <summary>
        /// The longitude of the safe position in geographic east direction.
        /// </summary>
        public float longitude;

        /// <summary>
        /// The SafePointId.
        /// </summary>
        public Guid uuid;
    }

}
