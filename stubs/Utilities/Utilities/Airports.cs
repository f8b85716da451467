// Stand-in for Mission Planner's Utilities.Airports: the airport list read from an OurAirports-style CSV file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Utilities
{
    public static class Airports
    {
        /// <summary>Only kept: the program sets it after its one read.</summary>
        public static bool checkdups;

        /// <summary>The airports read so far: position (Alt in metres) with the name in Tag.</summary>
        public static readonly List<PointLatLngAlt> airports = new List<PointLatLngAlt>();

        static readonly Regex csvField = new Regex("(?:^|,)(\"(?:[^\"]|\"\")*\"|[^,]*)");

        /// <summary>Reads a CSV whose header names the columns name, latitude_deg, longitude_deg and
        /// elevation_ft (as OurAirports' airports.csv); a missing file leaves the list as it is.</summary>
        public static void ReadOurairports(string file)
        {
            if (!File.Exists(file))
                return;
            string[] header = null;
            foreach (string line in File.ReadLines(file))
            {
                var fields = csvField.Matches(line).Cast<Match>().Select(m => m.Groups[1].Value.Trim('"').Replace("\"\"", "\"")).ToArray();
                if (header == null) { header = fields; continue; }
                Func<string, string> get = col => { int i = Array.IndexOf(header, col); return i >= 0 && i < fields.Length ? fields[i] : ""; };
                double lat, lng, elev;
                if (!double.TryParse(get("latitude_deg"), NumberStyles.Float, CultureInfo.InvariantCulture, out lat) ||
                    !double.TryParse(get("longitude_deg"), NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                    continue;
                double.TryParse(get("elevation_ft"), NumberStyles.Float, CultureInfo.InvariantCulture, out elev);
                airports.Add(new PointLatLngAlt(lat, lng, elev * 0.3048, get("name")));
            }
        }
    }
}
