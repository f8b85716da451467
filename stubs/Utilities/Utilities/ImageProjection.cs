// Stand-in for Mission Planner's Utilities.ImageProjection: where a downward camera's image corners land on the ground.
using System;
using System.Collections.Generic;

namespace Utilities
{
    public static class ImageProjection
    {
        /// <summary>The four ground corners (front-left, front-right, back-right, back-left) of the picture taken at
        /// center (Alt in metres AMSL) with the aircraft at roll R, pitch P, yaw Y (degrees) by a camera looking straight
        /// down with the given horizontal (across) and vertical (along the nose) fields of view in degrees. The ground is
        /// level at the terrain height under center (sea level without SRTM data); a corner that looks above the horizon
        /// is left out.</summary>
        public static List<PointLatLngAlt> calc(PointLatLngAlt center, double R, double P, double Y, double hfov, double vfov)
        {
            double ground = srtm.getAltitude(center.Lat, center.Lng).alt;
            double height = center.Alt - ground;
            double tx = Math.Tan(vfov / 2 * MathHelper.deg2rad), ty = Math.Tan(hfov / 2 * MathHelper.deg2rad);
            double[,] m = BodyToNed(R * MathHelper.deg2rad, P * MathHelper.deg2rad, Y * MathHelper.deg2rad);

            var corners = new List<PointLatLngAlt>();
            foreach (var c in new[] { new[] { 1, -1 }, new[] { 1, 1 }, new[] { -1, 1 }, new[] { -1, -1 } })
            {
                // ray in body axes (x forward, y right, z down), turned into north/east/down
                double bx = c[0] * tx, by = c[1] * ty, bz = 1;
                double n = m[0, 0] * bx + m[0, 1] * by + m[0, 2] * bz;
                double e = m[1, 0] * bx + m[1, 1] * by + m[1, 2] * bz;
                double d = m[2, 0] * bx + m[2, 1] * by + m[2, 2] * bz;
                if (d <= 1e-6)
                    continue;
                var p = center.gps_offset(e * height / d, n * height / d);
                p.Alt = ground;
                corners.Add(p);
            }
            return corners;
        }

        // Rotation from body to NED axes for Euler angles roll, pitch, yaw (Z-Y-X order).
        static double[,] BodyToNed(double r, double p, double y)
        {
            double cr = Math.Cos(r), sr = Math.Sin(r), cp = Math.Cos(p), sp = Math.Sin(p), cy = Math.Cos(y), sy = Math.Sin(y);
            return new[,]
            {
                { cp * cy, sr * sp * cy - cr * sy, cr * sp * cy + sr * sy },
                { cp * sy, sr * sp * sy + cr * cy, cr * sp * sy - sr * cy },
                { -sp, sr * cp, cr * cp }
            };
        }
    }
}
