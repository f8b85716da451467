// Stand-in for the RTL-SDR ADS-B receiver library (ADSBReader): no receiver is attached here, so Start throws and
// the aircraft list stays empty; the program then shows the ADS-B targets the vehicle sends over MAVLink.
using System;
using System.Collections.Concurrent;

namespace ADSBReader
{
    public class ADSBReceiver
    {
        /// <summary>Aircraft heard, by ICAO address.</summary>
        public ConcurrentDictionary<uint, Aircraft> Aircraft { get; } = new ConcurrentDictionary<uint, Aircraft>();

        public void Start() { throw new InvalidOperationException("ADS-B: no receiver attached"); }

        public void Stop() { }
    }

    public class Aircraft
    {
        public uint HexAddress;
        public string ICAOAddress = "";
        public string Callsign = "";
        public DateTime LastSeen;
        public Position Position;           // null until a position was decoded
        public float Heading;               // degrees
        public float HorizontalVelocity;    // knots
        public double HorizontalVelocityMs;
        public double VerticalVelocity;     // ft/s
        public double VerticalVelocityMs;
        public int Altitude;                // ft
        public double AltitudeMeters;
    }

    public class Position
    {
        public double Latitude, Longitude;
    }
}
