using System;
using System.Collections.Generic;
using System.Reflection;
namespace InspireClientPlugin.InspireAPI.Model
{
    /// <summary>
    /// A struct, so every read from a property or collection is a copy; changes take effect only
    /// once the copy is written back to its holder.
    /// </summary>
    public struct StateVectorAttribute
    {
        /// <summary>
        /// Sequence counter of state vector.
        /// </summary>
        public int SequenceCounter;

        /// <summary>
        /// Unix time stamp of the state vector.
        /// </summary>
        public int UnixTimeStamp;

        /// <summary>
        /// Flight time stamp of the state vector.
        /// </summary>
        public int TimeStamp;

        /// <summary>
        /// Current longitude of the UAS.
        /// </summary>
        public float Longitude;

        /// <summary>
        /// Current latitude of the UAS.
        /// </summary>
        public float Latitude;

        /// <summary>
        /// Barometric altitude of the UAS.
        /// </summary>
        public float BarometricAltitude;

        /// <summary>
        /// Geometric altitude of the UAS.
        /// </summary>
        public float GeometricAltitude;

        /// <summary>
        /// Ground speed of the UAS.
        /// </summary>
        public float GroundSpeed;

        /// <summary>
        /// Heading of the UAS in degrees.
        /// </summary>
        public float Bearing;

        /// <summary>
        /// Vertical speed of the UAS.
        /// </summary>
        public float VerticalSpeed;

        /// <summary>
        /// Estimation on remaining flight time or mission range.
        /// Used in a manner suitable for estimation of flight time with mission range in mind.
        /// </summary>
        public float BatteryRemaining;

        /// <summary>
        /// Estimation of remaining range until the start point of the mission.
        /// </summary>
        public float RadiusRemaining;

        /// <summary>
        /// Returns twelve boxed values, three ints then nine floats, in the order Type.GetFields
        /// reports. The runtime does not promise declaration order, so consumers that index by
        /// position rely on that order holding.
        /// </summary>
        public object[] ToArray()
        {
            var values = new List<object>();

            foreach (FieldInfo obj in typeof(StateVectorAttribute).GetFields())
            {
                values.Add(obj.GetValue(this));
            }
           
            return values.ToArray();
        }


    }
}
