using System;
using System.IO;
using Utilities;

namespace torsaFen.Tests
{
    /// <summary>
    /// SRTM tile N10E010 for the mission tests: flat ground at 100 m with a round hill 400 m high (sigma 0.01 deg) at
    /// 10.5 N 10.5 E, written where the program's srtm reads tiles before the first test asks for it.
    /// </summary>
    static class TestTerrain
    {
        public static readonly PointLatLngAlt Hill = new PointLatLngAlt(10.5, 10.5);
        public const double Ground = 100;
        static bool written;

        public static void Install()
        {
            // Written once per run; later calls reuse the file.
            if (written) return;
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "srtm");
            Directory.CreateDirectory(dir);
            // 601 samples a side span one degree, 1/600 degree apart; row 0 is the north edge at
            // 11 N, column 0 the west edge at 10 E.
            const int size = 601;
            var data = new byte[size * size * 2];
            for (int row = 0; row < size; row++)
                for (int col = 0; col < size; col++)
                {
                    double dlat = 11 - row / (size - 1.0) - Hill.Lat, dlng = 10 + col / (size - 1.0) - Hill.Lng;
                    // At the top this gives 500 m; 0.01 degree away, 100 + 400 e^-0.5, about 343
                    // m.
                    short h = (short)Math.Round(Ground + 400 * Math.Exp(-(dlat * dlat + dlng * dlng) / (2 * 0.01 * 0.01)));
                    // Samples are big-endian 16-bit, high byte first, as .hgt files store them.
                    data[2 * (row * size + col)] = (byte)(h >> 8);
                    data[2 * (row * size + col) + 1] = (byte)h;
                }
            File.WriteAllBytes(Path.Combine(dir, "N10E010.hgt"), data);
            written = true;
        }

        /// <summary>A mission item east and north of the hill's top (metres), alt relative to home.</summary>
        public static Locationwp Wp(MAVLink.MAV_CMD cmd, double east, double north, float alt, float p1 = 0, float p2 = 0, float p3 = 0)
        {
            PointLatLngAlt p = FromHill(east, north);
            return new Locationwp().Set(p.Lat, p.Lng, alt, (ushort)cmd, p1, p2, p3);
        }

        /// <summary>A point east and north of the hill's top, in metres.</summary>
        public static PointLatLngAlt FromHill(double east, double north, double alt = 0)
        {
            PointLatLngAlt p = Hill.gps_offset(east, north);
            p.Alt = alt;
            return p;
        }
    }
}
