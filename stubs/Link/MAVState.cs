// Stand-in for the MAVLink library's MAVState, MAVLinkParamList and MAVLinkParam: what the link knows of the vehicle
// (its CurrentState, the latest packet of each id, DEBUG_VECT packets by name, the parameters read so far).
using System;
using System.Collections.Generic;
using MAVLink;

namespace torsaFen
{
    public class MAVState
    {
        // latest packet per key, shared by the reading thread and the GCS threads
        class PacketStore<TKey>
        {
            readonly Dictionary<TKey, MAVLinkMessage> packets = new Dictionary<TKey, MAVLinkMessage>();

            public MAVLinkMessage this[TKey key]
            {
                get { lock (packets) return packets.TryGetValue(key, out MAVLinkMessage packet) ? packet : null; }
                set { lock (packets) packets[key] = value; }
            }

            public void Remove(TKey key)
            {
                lock (packets)
                    packets.Remove(key);
            }
        }

        readonly PacketStore<uint> packets = new PacketStore<uint>();
        readonly PacketStore<string> debugPackets = new PacketStore<string>();

        public CurrentState cs = new CurrentState();
        public MAVLinkParamList param = new MAVLinkParamList();
        public DateTime lastvalidpacket;

        public MAVLinkMessage getPacket(uint msgid) => packets[msgid];
        public void clearPacket(uint msgid) => packets.Remove(msgid);
        internal void setPacket(uint msgid, MAVLinkMessage packet) => packets[msgid] = packet;

        // DEBUG_VECT packets by their name
        public MAVLinkMessage getDebugPacket(string name) => debugPackets[name];
        public void clearDebugPacket(string name) => debugPackets.Remove(name);
        internal void setDebugPacket(string name, MAVLinkMessage packet) => debugPackets[name] = packet;
    }

    public class MAVLinkParamList
    {
        readonly Dictionary<string, MAVLinkParam> items = new Dictionary<string, MAVLinkParam>();

        // null when the parameter has not been read from the vehicle
        public MAVLinkParam this[string name]
        {
            get
            {
                lock (items)
                    return items.TryGetValue(name, out MAVLinkParam p) ? p : null;
            }
            internal set
            {
                lock (items)
                    items[name] = value;
            }
        }
    }

    public class MAVLinkParam
    {
        readonly double value;

        // PX4 sends integer parameters bytewise: the 4 bytes of param_value hold the integer
        internal MAVLinkParam(float wire, MAV_PARAM_TYPE type)
        {
            value = type == MAV_PARAM_TYPE.REAL32 ? wire : BitConverter.ToInt32(BitConverter.GetBytes(wire), 0);
            Type = type;
        }

        public MAV_PARAM_TYPE Type { get; }

        public double GetValue() => value;

        public static explicit operator float(MAVLinkParam p) => (float)p.value;
        public static explicit operator int(MAVLinkParam p) => (int)p.value;

        internal static float Encode(double value, MAV_PARAM_TYPE type)
        {
            return type == MAV_PARAM_TYPE.REAL32 ? (float)value : BitConverter.ToSingle(BitConverter.GetBytes((int)Math.Round(value)), 0);
        }
    }
}
