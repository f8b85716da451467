/*
 * Downloads an airspace text file into a folder under the user's personal directory. It then
 * parses the file's blocks into polygons, stores them in a local SQLite table and answers
 * bounding-box queries from that table. RequestUpdate fetches the file; ParseDataSetToDataBase
 * later reads the same path, rebuilds the table and calls WriteRecord once per finished block, and
 * ReadRecords regroups the stored rows into DataEntry values by area name. Arcs and circles in the
 * file become point lists through GenerateArcPolygon, which uses the spherical helpers GetBearing,
 * GetDistance and NewPosition. Each database method opens its own connection from the same
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;

namespace AirspacesPlugin
{
    public class AirspacesProvider
    {
        /// <summary>
        /// Base address used when no "AirspacesURL" setting exists; BuildRequestUri appends the
        /// file name to it.
        /// </summary>
        private const string END_POINT = @"https://www.daec.de/fileadmin/user_upload/files/2020/Fachbereiche/Luftraum_und_Flugbetrieb";
        /// <summary>
        /// The data source is a relative path, so the database file is resolved against the
        /// process's current working directory.
        /// </summary>
        const string DB_CONNECTION_STRING = @"Data Source=airspaces.db;Version=3;New=True;Compress=True;";
        /// <summary>
        /// Holds one row per polygon point. The name is concatenated into the SQL text rather than
        /// bound as a parameter.
        /// </summary>
        const string DB_TABLE_NAME = @"airspaces";
        /// <summary>
        /// Created lazily by Instance on first access.
        /// </summary>
        private static AirspacesProvider _airspacesProvider = null;

        const double rad2deg = 180.0 / Math.PI;
        /// <summary>
        /// Multiply degrees by deg2rad to get radians, and radians by rad2deg to get degrees.
        /// </summary>
        const double deg2rad = 1.0 / rad2deg;

        #region Singleton

        private AirspacesProvider()
        {
        }

        /// <summary>
        /// Returns the one shared instance and creates it on first use; the private constructor
        /// prevents any other instances.
        /// </summary>
        public static AirspacesProvider Instance
        {
            get
            {
                if (_airspacesProvider == null)
                {
                    _airspacesProvider = new AirspacesProvider();
                }
                return _airspacesProvider;
            }
        }

        #endregion

        private Uri BuildRequestUri()
        {
            string revisionNumber = "20201109";
            string year = "2020";
            string fileName = revisionNumber + "_Airspace_Germany" + year + ".txt";
            // `??` binds looser than `+`, so a configured "AirspacesURL" replaces the whole
            // address; only when it is absent is END_POINT joined with the built file name.
            return new Uri(Utilities.Settings.Instance["AirspacesURL"] ?? END_POINT + @"/" + fileName);
        }

        /// <summary>
        /// Writes a small file into the folder and then deletes it. Returns true only if the write
        /// succeeded, and ignores any failure to delete.
        /// </summary>
        private bool DoWriteTest(string path)
        {
            // Adds a trailing separator so the file name is appended as a child of the folder.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path + Path.DirectorySeparatorChar.ToString();
            }
            bool success = true;
            try
            {
                File.WriteAllText(path + "writetest.txt", "this is a test");
            }
            catch
            {
                success = false;
            }
            finally
            {
                try
                {
                    File.Delete(path + "writetest.txt");
                }
                catch { }
            }
            return success;
        }

        /// <summary>
        /// Downloads the data set to airspace_germany.txt in the personal "torsaFen" folder, which
        /// is the path ParseDataSetToDataBase reads, so this call must come before parsing. Any
        /// exception during the download returns false instead of propagating.
        /// </summary>
        public bool RequestUpdate()
        {
            string localPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "torsaFen";
            if (!localPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                localPath = localPath + Path.DirectorySeparatorChar.ToString();
            }

            //check write access to application data directory
            DoWriteTest(localPath);

            try
            {
                WebClient client = new WebClient();
                client.DownloadFile(BuildRequestUri(), localPath + @"airspace_germany.txt");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sums the colon-separated sexagesimal parts, dividing part x by 60^x: "52:30:00" gives 52
        /// + 30/60 + 0/3600 = 52.5. The result carries no hemisphere sign. Parsing uses the
        /// invariant culture, so the decimal separator is a dot, and a non-numeric part throws
        /// FormatException.
        /// </summary>
        private float ConvertCoordinate(string coord)
        {
            string[] coordParts = coord.Split(':');
            float converted = 0;
            for (int x = 0; x < coordParts.Length; x++)
            {
                converted += float.Parse(coordParts[x], System.Globalization.CultureInfo.InvariantCulture) / (float) Math.Pow(60.0, x);
            }
            return converted;
        }

        /// <summary>
        /// Takes the latitude from the token just before an N or S token and the longitude from the
        /// token before an E or W token. For example, "DP 52:30:00 N 013:15:00 E" gives Lat 52.5
        /// and Lng 13.25. A coordinate missing from the line stays at 0.
        /// </summary>
        private GMap.NET.PointLatLng ParseCoordinateString(string line)
        {
            // Turns "X=52:30:00" into "X 52:30:00" so the coordinate becomes a token of its own.
            if (line.Contains("="))
            {
                line = line.Replace("=", " ");
            }
            GMap.NET.PointLatLng p = new GMap.NET.PointLatLng();
            string[] splits = line.Split(' ');
            for (int x = 0; x < splits.Length; x++)
            {
                if (splits[x].Equals("N") || splits[x].Equals("S"))
                {
                    // A hemisphere letter at the very start has no preceding token and is ignored.
                    if (x > 0)
                    {
                        string coord = splits[x - 1];
                        p.Lat = ConvertCoordinate(coord);
                    }
                }
                if (splits[x].Equals("E") || splits[x].Equals("W"))
                {
                    if (x > 0)
                    {
                        string coord = splits[x - 1];
                        p.Lng = ConvertCoordinate(coord);
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Returns metres. "1500ft" gives 1500 × 0.3048 = 457.2. "FL100" gives 100 × 100 × 0.3048 =
        /// 3048 plus groundLevel. "GND" gives groundLevel. Anything else, or an unparsable number,
        /// gives 0 because TryParse leaves its out value at 0 on failure.
        /// </summary>
        public float ConvertHeight(string height, float groundLevel = 0)
        {
            float convertedHeight = 0;
            if (height.Contains("ft"))
            {
                float.TryParse(height.Substring(0, height.IndexOf("ft")), out convertedHeight);
                convertedHeight *= 0.3048f;
            }
            else if (height.Contains("FL"))
            {
                float.TryParse(height.Substring(height.IndexOf("FL") + 2, height.Length - 2), out convertedHeight);
                convertedHeight *= 100;
                convertedHeight *= 0.3048f;
                convertedHeight += groundLevel;
            }
            else if (height.Contains("GND"))
            {
                convertedHeight = groundLevel;
            }

            return convertedHeight;
        }

        /// <summary>
        /// Rebuilds the table from the downloaded file. Returns false when the file is absent and
        /// true once the whole file has been read. Blocks are separated by empty lines, and a block
        /// is stored only if its AC line named a recognized type.
        /// </summary>
        public bool ParseDataSetToDataBase(BackgroundWorker worker)
        {
            string localPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "torsaFen";
            if (!localPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                localPath = localPath + Path.DirectorySeparatorChar.ToString();
            }
            string filePath = localPath + @"airspace_germany.txt";
            if (!File.Exists(filePath))
            {
                return false;
            }

            //if the current database contains old airspace entries, drop the table and setup anew!
            if (TableExists())
            {
                // Dropping first discards rows from earlier imports; CreateTable alone would keep
                // them because of IF NOT EXISTS.
                DropTable();
            }
            CreateTable();

            using (StreamReader file = new StreamReader(filePath))
            {
                //variables for current zone block
                string zoneType = "";
                string zoneName = "";
                string zoneHighest = "";
                string zoneLowest = "";

                //variables for current vector
                AreaVariable zoneVariable = new AreaVariable();

                //points of the current airspace zone
                List<GMap.NET.PointLatLng> points = new List<GMap.NET.PointLatLng>();

                // The loop continues after end of file while a block is pending. ReadLine then
                // returns null, which becomes "", so the last block is flushed as if a blank line
                // followed it, and the reset that follows ends the loop.
                while (file.Peek() >= 0 || zoneType.Length > 0)
                {
                    string line = file.ReadLine() ?? "";

                    //ignore comments in zone files
                    if (line.IndexOf('*') == 0)
                    {
                        // Lines that begin with '*' are skipped entirely.
                        continue;
                    }

                    //empty line => new record
                    if (line.Length == 0)
                    {
                        // A block without a recognized type (zoneType empty) is discarded here,
                        // along with any points collected for it.
                        if (zoneType.Length > 0)
                        {
                            //write data to database
                            DataEntry entry = new DataEntry();
                            entry.AreaType = zoneType;
                            entry.AreaName = zoneName;
                            entry.AreaHighest = zoneHighest;
                            entry.AreaLowest = zoneLowest;
                            entry.PointCount = points.Count();
                            // The list is shared, not copied. This works only because WriteRecord
                            // finishes before points.Clear below.
                            entry.Points = points;

                            WriteRecord(entry);
                        }

                        //reset block variables
                        zoneType = "";
                        zoneName = "";
                        zoneHighest = "";
                        zoneLowest = "";
                        // A fresh AreaVariable also resets the arc center and direction, so they
                        // never carry into the next block.
                        zoneVariable = new AreaVariable();
                        points.Clear();
                        continue;
                    }

                    //record type
                    if (line.IndexOf("AC") == 0)
                    {
                        // Matches are exact. Trailing spaces or any other type set zoneType to "",
                        // which drops the block.
                        if (line.Equals("AC R"))
                        {
                            zoneType = "R"; //Restricted
                        }
                        else if (line.Equals("AC Q"))
                        {
                            zoneType = "Q"; //Danger
                        }
                        else if (line.Equals("AC C"))
                        {
                            zoneType = "C"; //Controlled
                        }
                        else if (line.Equals("AC D"))
                        {
                            zoneType = "D"; //Aerodrom
                        }
                        else if (line.Equals("AC W"))
                        {
                            zoneType = "W"; //Wavewindow
                        }
                        else if (line.Equals("AC G"))
                        {
                            zoneType = "G"; //Glider
                        }
                        else if (line.Equals("AC CTR"))
                        {
                            zoneType = "CTR"; //Control Zone
                        }
                        else if (line.Equals("AC RMZ"))
                        {
                            zoneType = "RMZ"; //Radio Mandatory Zone
                        }
                        else if (line.Equals("AC TMZ"))
                        {
                            zoneType = "TMZ"; //Transponder Mandatory Zone
                        }
                        else
                        {
                            zoneType = "";
                        }
                    }
                    else
                    {
                        if (line.IndexOf("AN") == 0)
                        {
                            // Remove(…, 3) strips the two-letter key and the space after it,
                            // leaving the rest of the line as the value; AH and AL work the same
                            // way.
                            zoneName = line.Remove(line.IndexOf("AN"), 3);
                        }
                        if (line.IndexOf("AH") == 0)
                        {
                            zoneHighest = line.Remove(line.IndexOf("AH"), 3);
                        }
                        if (line.IndexOf("AL") == 0)
                        {
                            zoneLowest = line.Remove(line.IndexOf("AL"), 3);
                        }


                        // "V" lines set arc state. X= supplies the center used by later DB and DC
                        // lines, and D=- or D=+ sets the direction used by DB arcs.
                        if (line.IndexOf("V") == 0)
                        {
                            if (line.Contains("X="))
                            {
                                zoneVariable.Type = "X";

                            }else if (line.Contains("W="))
                            {
                                zoneVariable.Type = "W";
                            }else if (line.Contains("Z="))
                            {
                                zoneVariable.Type = "Z";
                            }
                            else if (line.Contains("D=-"))
                            {
                                // The continue skips the coordinate parsing below, since a
                                // direction line carries no position.
                                zoneVariable.Direction = -1;    //counter clockwise
                                continue;
                            }
                            else if (line.Contains("D=+"))
                            {
                                zoneVariable.Direction = 1;     //clockwise
                                continue;
                            }


                            // Only X lines update the center. W= and Z= lines change Type but
                            // leave Coordinate as it was.
                            if (zoneVariable.Type.Equals("X"))
                            {
                                zoneVariable.Coordinate = ParseCoordinateString(line);
                            }
                        }

                        if (line.IndexOf("DA") == 0)
                        {

                        }
                        else if (line.IndexOf("DB") == 0)
                        {
                            //zone segment drawn by arc
                            string[] args = line.Split(',');
                            // Expects "DB start, end" with exactly one comma; any other shape adds
                            // no points.
                            if (args.Length == 2)
                            {
                                GMap.NET.PointLatLng startPoint = ParseCoordinateString(args[0]);
                                GMap.NET.PointLatLng endPoint = ParseCoordinateString(args[1]);

                                // Uses the center and direction from the most recent V lines of
                                // this block.
                                List<GMap.NET.PointLatLng> arcPoints = GenerateArcPolygon(zoneVariable.Coordinate, startPoint, endPoint, zoneVariable.Direction);
                                points.AddRange(arcPoints);
                            }
                        }
                        else if (line.IndexOf("DC") == 0)
                        {
                            //zone drawn as circle with the given radius around the center
                            string[] args = line.Split(' ');
                            // Expects exactly "DC radius". The radius is in nautical miles at 1852
                            // m each, so "DC 2.5" becomes 4630 m.
                            if (args.Length == 2)
                            {
                                float radius = float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) * 1852f;
                                // Start at bearing 0 and end at 359 so that the clockwise arc
                                // (direction 0) covers almost the whole circle. If the bearings
                                // come back as 0 and 359, round(35.9) = 36 steps give points every
                                // 10° from 0 to 350, plus the start and end points.
                                GMap.NET.PointLatLng startPoint = NewPosition(zoneVariable.Coordinate, 0.0, radius);
                                GMap.NET.PointLatLng endPoint = NewPosition(zoneVariable.Coordinate, 359.0, radius);

                                List<GMap.NET.PointLatLng> arcPoints = GenerateArcPolygon(zoneVariable.Coordinate, startPoint, endPoint);
                                points.AddRange(arcPoints);
                            }
                        }
                        else if (line.IndexOf("DP") == 0)
                        {
                            //zone segment point
                            points.Add(ParseCoordinateString(line));
                        }

                    }

                }
                // True is returned even when no block was written.
                return true;
            }
        }

        /// <summary>
        /// Returns the start point, then points every 10° of bearing on a circle whose radius is
        /// the start point's distance from the center, then the end point. Any direction of 0 or
        /// more produces the clockwise arc.
        /// </summary>
        private List<GMap.NET.PointLatLng> GenerateArcPolygon(GMap.NET.PointLatLng centerPoint, GMap.NET.PointLatLng startPoint, GMap.NET.PointLatLng endPoint, int direction = 0)
        {
            List<GMap.NET.PointLatLng> retVal = new List<GMap.NET.PointLatLng>();

            if (direction < 0)
            {
                // counter clockwise: the clockwise arc from the end to the start, reversed below
                GMap.NET.PointLatLng swap = startPoint;
                startPoint = endPoint;
                endPoint = swap;
            }

            double azimuthStart = GetBearing(centerPoint, startPoint);
            double azimuthEnd = GetBearing(centerPoint, endPoint);

            double radius  =  GetDistance(centerPoint, startPoint);
            int steps = 0;
            // When the arc crosses north, start 350 and end 20 give (360 − 350 + 20) / 10 = 3
            // steps, at 350, 0 and 10. Otherwise, start 30 and end 90 give 6 steps.
            if (azimuthStart > azimuthEnd)
            {
                steps = (int)Math.Round((360.0 - azimuthStart + azimuthEnd) / 10.0);
            }
            else
            {
                steps = (int)Math.Round((azimuthEnd - azimuthStart) / 10.0);
            }

            double azimuth = azimuthStart;

            // The first generated point lies on the start bearing, so it nearly repeats
            // startPoint.
            retVal.Add(startPoint);

            for (int x = 0; x < Math.Abs(steps); x++)
            {
                retVal.Add(NewPosition(centerPoint, azimuth, radius));

                azimuth += 10;
                // Keeps the bearing within [0, 360) after it passes north.
                if (azimuth >= 360)
                {
                    azimuth -= 360;
                }
            }

            // The end point is added exactly as given, even if its distance from the center
            // differs from radius.
            retVal.Add(endPoint);

            if (direction < 0)
            {
                retVal.Reverse();
            }

            return retVal;
        }

        /// <summary>
        /// Initial great-circle bearing from p1 to p2 in degrees. Adding 360 and taking the
        /// remainder moves atan2's (−180, 180] range into [0, 360).
        /// </summary>
        private double GetBearing(GMap.NET.PointLatLng p1, GMap.NET.PointLatLng p2)
        {
            double lat1 = deg2rad * p1.Lat;
            double lat2 = deg2rad * p2.Lat;
            double dLon = deg2rad * (p2.Lng - p1.Lng);

            double y = Math.Sin(dLon) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);

            return (rad2deg * Math.Atan2(y, x) + 360.0) % 360.0;
        }

        /// <summary>
        /// Haversine distance on a sphere of radius 6371 km, returned in metres.
        /// </summary>
        private double GetDistance(GMap.NET.PointLatLng p1, GMap.NET.PointLatLng p2)
        {
            double lat1 = p1.Lat * deg2rad;
            double lng1 = p1.Lng * deg2rad;
            double lat2 = p2.Lat * deg2rad;
            double dLon = p2.Lng * deg2rad - lng1;
            double term = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            double arc = 2 * Math.Atan2(Math.Sqrt(term), Math.Sqrt(1 - term));
            return 6371.0 * arc * 1000;
        }

        /*
            PseudoCode One

            φ2 = asin( sin φ1 ⋅ cos δ + cos φ1 ⋅ sin δ ⋅ cos θ )
            λ2 = λ1 + atan2( sin θ ⋅ sin δ ⋅ cos φ1 , cos δ − sin φ1 ⋅ sin φ2 )
       */
        private GMap.NET.PointLatLng NewPosition(GMap.NET.PointLatLng p1, double bearing, double distance)
        {
            double R = 6378100.0; // Earth’s radius in meters
            double lat1 = deg2rad * p1.Lat;
            double lng1 = deg2rad * p1.Lng;
            double hd = deg2rad * bearing;
            // Angular distance in radians; for example, 4630 m gives about 0.000726. The result is
            // the point reached from p1 after travelling this distance along the given initial
            // bearing in degrees.
            double d = distance / R;

            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(hd));
            double lng2 = lng1 + Math.Atan2(Math.Sin(hd) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));

            double newLat = rad2deg * lat2;
            double newLng = rad2deg * lng2;
            return new GMap.NET.PointLatLng(newLat, newLng);
        }

        /// <summary>
        /// Looks in sqlite_master for a table named DB_TABLE_NAME; any returned row means the table
        /// exists.
        /// </summary>
        public bool TableExists()
        {
            using(SQLiteConnection connection = new SQLiteConnection(DB_CONNECTION_STRING))
            {
                connection.Open();

                bool retVal = false;
                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    //table structure:
                    //Primary Key, Airspace Type, Name, Highest, Lowest, GPS-Coordinate
                    cmd.CommandText = @"SELECT * FROM sqlite_master WHERE type='table' AND name='" + DB_TABLE_NAME + @"'";
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        retVal = reader.HasRows;
                    }
                }

                connection.Close();

                return retVal;
            }
        }

        /// <summary>
        /// IF NOT EXISTS makes repeated calls harmless. SQLite does not enforce declared VARCHAR
        /// lengths, so types such as "CTR" are stored in full.
        /// </summary>
        public bool CreateTable()
        {
            using(SQLiteConnection connection = new SQLiteConnection(DB_CONNECTION_STRING))
            {
                connection.Open();

                bool retVal = false;
                using(SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    //table structure:
                    //Primary Key, Airspace Type, Name, Highest, Lowest, GPS-Coordinate
                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS '" + DB_TABLE_NAME + @"' (RecordID INTEGER PRIMARY KEY AUTOINCREMENT, AreaType VARCHAR(1), AreaName VARCHAR(50), AreaHighest VARCHAR(50), AreaLowest VARCHAR(50), Latitude REAL, Longitude REAL);";
                    retVal = cmd.ExecuteNonQuery() > 0;
                }

                connection.Close();

                return retVal;
            }
        }

        /// <summary>
        /// Inserts one row per point and repeats the area's type, name and heights on each row,
        /// reusing one command with its parameters cleared on every pass. Returns the outcome of
        /// the last insert, so an entry with no points returns false. PointCount must not exceed
        /// Points.Count.
        /// </summary>
        public bool WriteRecord(DataEntry dataEntry)
        {
            using(SQLiteConnection connection = new SQLiteConnection(DB_CONNECTION_STRING))
            {
                connection.Open();
                bool retVal = false;

                using(SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    for (int x = 0; x < dataEntry.PointCount; x++)
                    {
                        cmd.CommandText = @"INSERT INTO '" + DB_TABLE_NAME + @"' (AreaType, AreaName, AreaHighest, AreaLowest, Latitude, Longitude) VALUES (@areaType, @areaName, @areaHighest, @areaLowest, @latitude, @longitude);";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@areaType", dataEntry.AreaType);
                        cmd.Parameters.AddWithValue("@areaName", dataEntry.AreaName);
                        cmd.Parameters.AddWithValue("@areaHighest", dataEntry.AreaHighest);
                        cmd.Parameters.AddWithValue("@areaLowest", dataEntry.AreaLowest);
                        cmd.Parameters.AddWithValue("@latitude", dataEntry.Points[x].Lat);
                        cmd.Parameters.AddWithValue("@longitude", dataEntry.Points[x].Lng);
                        retVal = cmd.ExecuteNonQuery() > 0;
                    }
                    
                }

                connection.Close();
                return retVal;
            }
        }

        /// <summary>
        /// Finds rows whose point lies inside the box, then loads every point of each matching area
        /// name, so an area only partly inside the box is returned whole. Rows are grouped by
        /// AreaName alone, so separate blocks that share a name merge into one entry. Returns an
        /// empty list when the table is missing.
        /// </summary>
        public List<DataEntry> ReadRecords(float latMin, float latMax, float lngMin, float lngMax)
        {
            if (!TableExists())
            {
                return new List<DataEntry>();
            }

            using(SQLiteConnection connection = new SQLiteConnection(DB_CONNECTION_STRING))
            {
                connection.Open();
                List<DataEntry> areas = new List<DataEntry>();

                using(SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    // Orders the bounds so that swapped arguments describe the same box; BETWEEN
                    // includes both ends.
                    float latMinRange = latMin > latMax ? latMax : latMin;
                    float latMaxRange = latMax < latMin ? latMin : latMax;

                    float lngMinRange = lngMin > lngMax ? lngMax : lngMin;
                    float lngMaxRange = lngMax < lngMin ? lngMin : lngMax;

                    cmd.CommandText = @"SELECT * FROM '" + DB_TABLE_NAME + @"' WHERE Latitude BETWEEN @latMin AND @latMax AND Longitude BETWEEN @lngMin AND @lngMax";
                    cmd.Parameters.AddWithValue("@latMin", latMinRange);
                    cmd.Parameters.AddWithValue("@latMax", latMaxRange);
                    cmd.Parameters.AddWithValue("@lngMin", lngMinRange);
                    cmd.Parameters.AddWithValue("@lngMax", lngMaxRange);
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string areaName = reader["AreaName"].ToString();
                        // Skips names already loaded, since many rows of one area can fall inside
                        // the box.
                        if (!areas.Exists((x) => x.AreaName.Equals(areaName)))
                        {
                            DataEntry data = new DataEntry();
                            data.AreaName = reader["AreaName"].ToString();
                            data.AreaType = reader["AreaType"].ToString();
                            data.AreaHighest = reader["AreaHighest"].ToString();
                            data.AreaLowest = reader["AreaLowest"].ToString();
                            data.Points = new List<GMap.NET.PointLatLng>();

                            //load all points from data base to zone
                            using(SQLiteCommand c = new SQLiteCommand(connection))
                            {
                                c.CommandText = @"SELECT * FROM '" + DB_TABLE_NAME + @"' WHERE AreaName=@areaName;";
                                c.Parameters.AddWithValue("@areaName", areaName);
                                SQLiteDataReader r = c.ExecuteReader();
                                while (r.Read())
                                {
                                    // Coordinates pass through text and float on their way back
                                    // into a PointLatLng.
                                    data.Points.Add(new GMap.NET.PointLatLng(float.Parse(r["Latitude"].ToString()), float.Parse(r["Longitude"].ToString())));
                                }
                            }
                            data.PointCount = data.Points.Count;

                            areas.Add(data);
                        }
                    }
                }

                connection.Close();

                return areas;
            }
        }

        /// <summary>
        /// Removes the table and all stored areas. ParseDataSetToDataBase calls it only after
        /// TableExists reports the table.
        /// </summary>
        public bool DropTable()
        {
            using(SQLiteConnection connection = new SQLiteConnection(DB_CONNECTION_STRING))
            {
                connection.Open();
                bool retVal = false;

                using(SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    cmd.CommandText = @"DROP TABLE '" + DB_TABLE_NAME + @"';";
                    retVal = cmd.ExecuteNonQuery() > 0;
                }

                connection.Close();

                return retVal;
            }
        }
    }
}
