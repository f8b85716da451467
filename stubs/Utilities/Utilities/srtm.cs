// Stand-in for Mission Planner's Utilities.srtm: terrain height from SRTM .hgt tiles in Documents/torsaFen/srtm.
using System;
using System.Collections.Generic;
using System.IO;

namespace Utilities
{
    public class srtm
    {
        public class altresponce
        {
            public double alt;
            /// <summary>Returned (this very object) when no tile covers the point.</summary>
            public static readonly altresponce Invalid = new altresponce();
        }

        const short Void = -32768;
        // Loaded tiles by file name; null where there is no usable tile.
        static readonly Dictionary<string, short[]> tiles = new Dictionary<string, short[]>();

        /// <summary>Terrain height AMSL in metres at lat/lng, interpolated between the four posts around it.
        /// The zoom of the caller's view does not matter here: the tile is always read at full resolution.</summary>
        public static altresponce getAltitude(double lat, double lng, double zoom = 16)
        {
            int south = (int)Math.Floor(lat), west = (int)Math.Floor(lng);
            string name = string.Format("{0}{1:00}{2}{3:000}.hgt", south < 0 ? "S" : "N", Math.Abs(south), west < 0 ? "W" : "E", Math.Abs(west));
            short[] posts = GetTile(name);
            if (posts == null)
                return altresponce.Invalid;

            // A tile is size x size posts, rows from north to south, edges shared with the neighbours.
            int size = (int)Math.Round(Math.Sqrt(posts.Length));
            double x = (lng - west) * (size - 1), y = (south + 1 - lat) * (size - 1);
            int col = Math.Min((int)x, size - 2), row = Math.Min((int)y, size - 2);
            double fx = x - col, fy = y - row;
            short h00 = posts[row * size + col], h01 = posts[row * size + col + 1];
            short h10 = posts[(row + 1) * size + col], h11 = posts[(row + 1) * size + col + 1];
            if (h00 == Void || h01 == Void || h10 == Void || h11 == Void)
                return altresponce.Invalid;

            double top = h00 + (h01 - h00) * fx, bottom = h10 + (h11 - h10) * fx;
            return new altresponce { alt = top + (bottom - top) * fy };
        }

        static short[] GetTile(string name)
        {
            lock (tiles)
            {
                short[] posts;
                if (tiles.TryGetValue(name, out posts))
                    return posts;
                tiles[name] = posts = ReadTile(Path.Combine(Settings.GetDataDirectory(), "srtm", name));
                return posts;
            }
        }

        // An .hgt file is a square grid of big-endian 16-bit heights; its side follows from the file length.
        static short[] ReadTile(string file)
        {
            if (!File.Exists(file))
                return null;
            byte[] data = File.ReadAllBytes(file);
            int size = (int)Math.Round(Math.Sqrt(data.Length / 2));
            if (size < 2 || size * size * 2 != data.Length)
                return null;
            var posts = new short[size * size];
            for (int i = 0; i < posts.Length; i++)
                posts[i] = (short)(data[2 * i] << 8 | data[2 * i + 1]);
            return posts;
        }
    }
}
