// Stand-in for the MAVLink library's MavlinkUtil and SerialScan: frame offsets for the NextVision report parsers,
// and the "AUTO" port choice that looks for a heartbeat on every serial port.
using System;
using System.Threading;
using Communication;
using MAVLink;

namespace torsaFen
{
    public static class MavlinkUtil
    {
        // the MAVLink 2 header in front of the payload (the link reads no other frames)
        public static int PreHeaderLength(byte[] frame) => MAVLinkMessage.HeaderLength;

        // the 2-byte report type in front of a NextVision report in a V2_EXTENSION payload (the only frames its callers pass)
        public static int NetworkHeaderLength(byte[] frame) => 2;

        // fills the boxed struct from bytes[startOffset..+length]; bytes it lacks stay 0
        public static void ByteArrayToStructure(byte[] bytes, ref object obj, int startOffset, int length)
        {
            obj = MAVLinkMessage.FromBytes(obj.GetType(), bytes, startOffset, length);
        }
    }

    public static class SerialScan
    {
        static readonly object sync = new object();

        public static volatile bool foundport;
        public static volatile int running;
        // null: no serial port at all; "": no heartbeat on any; else the port that sent one
        public static volatile string portName;

        // Probes every serial port at 57600 baud for 3 s on its own thread; the caller polls foundport and running.
        // connect: the caller connects to portName itself (it passes false).
        public static void Scan(bool connect)
        {
            foundport = false;
            portName = null;
            string[] ports = CommSerial.GetPortNames();
            if (ports.Length == 0)
                return;
            portName = "";
            running = ports.Length;
            foreach (string name in ports)
                new Thread(() => Probe(name)) { IsBackground = true, Name = "SerialScan " + name }.Start();
        }

        static void Probe(string name)
        {
            var port = new CommSerial { PortName = name, BaudRate = 57600 };
            var parser = new MAVLinkParser();
            byte[] buffer = new byte[512];
            bool heartbeat = false;
            try
            {
                port.Open();
                DateTime end = DateTime.Now.AddSeconds(3);
                while (!heartbeat && !foundport && DateTime.Now < end)
                {
                    int count = Math.Min(port.BytesToRead, buffer.Length);
                    if (count == 0)
                        Thread.Sleep(20);
                    else
                        heartbeat = parser.Parse(buffer, 0, port.Read(buffer, 0, count)).Exists(m => m.msgid == (uint)MAVLINK_MSG_ID.HEARTBEAT);
                }
            }
            catch (Exception) { } // port missing or busy
            finally { port.Close(); }
            if (heartbeat)
            {
                portName = name;
                foundport = true;
            }
            lock (sync)
                running--;
        }
    }
}
