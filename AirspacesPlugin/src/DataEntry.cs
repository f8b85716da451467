/*
 * Plain value types. AreaVariable holds the current arc center, direction and variable type while
 * a block is parsed, and DataEntry carries one airspace's attributes and polygon points to and
 * from the database.
 */
using System.Collections.Generic;

namespace AirspacesPlugin
{
    public struct AreaVariable
    {
        public int Direction; //0 - none ; -1 - counter clockwise; 1 - clockwise
        public string Type;
        public GMap.NET.PointLatLng Coordinate;
    }

    public struct DataEntry
    {
        public string AreaType;
        public string AreaName;
        public string AreaHighest;
        public string AreaLowest;
        public int PointCount;
        public List<GMap.NET.PointLatLng> Points;
    }
}
