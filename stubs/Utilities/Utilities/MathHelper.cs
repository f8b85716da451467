// Stand-in for Mission Planner's Utilities.MathHelper: angle conversion factors.
using System;

namespace Utilities
{
    public static class MathHelper
    {
        public const double deg2rad = Math.PI / 180;
        public const double rad2deg = 180 / Math.PI;
    }
}
