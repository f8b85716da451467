// Stand-in for Mission Planner's Utilities.Locationwp: one mission command (a value type, copied on assignment).
namespace Utilities
{
    public struct Locationwp
    {
        public ushort id;      // MAV_CMD number
        public double lat, lng; // degrees
        public float alt;      // metres
        public float p1, p2, p3, p4;

        public Locationwp Set(double lat, double lng, double alt, ushort id, float p1 = 0, float p2 = 0, float p3 = 0, float p4 = 0)
        {
            this.lat = lat; this.lng = lng; this.alt = (float)alt; this.id = id;
            this.p1 = p1; this.p2 = p2; this.p3 = p3; this.p4 = p4;
            return this;
        }

        public PointLatLngAlt toLatLonAlt() { return new PointLatLngAlt(lat, lng, alt); }
    }
}
