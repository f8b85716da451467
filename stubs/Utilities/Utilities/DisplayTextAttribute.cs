// Stand-in for Mission Planner's Utilities.DisplayTextAttribute: caption, alarm limits and decimals of a telemetry value.
using System;

namespace Utilities
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DisplayTextAttribute : Attribute
    {
        /// <param name="text">caption with unit</param>
        /// <param name="tresholdMin">alarm below this value; NaN = no limit</param>
        /// <param name="tresholdMax">alarm above this value; NaN = no limit</param>
        public DisplayTextAttribute(string text, float tresholdMin = float.NaN, float tresholdMax = float.NaN, int decimals = 2)
        {
            Text = text;
            TresholdMin = tresholdMin;
            TresholdMax = tresholdMax;
            Decimals = decimals;
        }

        public string Text { get; }
        public float TresholdMin { get; }
        public float TresholdMax { get; }
        public int Decimals { get; }
    }
}
