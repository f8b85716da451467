// Stand-in for the MAVLink library's MAVLink 2 framing: MAVLinkMessage, a packer (CRC with crc_extra, sequence) and a stream parser.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace MAVLink
{
    // One received frame. buffer is the whole frame: STX, len, incompat, compat, seq, sysid, compid, msgid (3 bytes), payload, CRC.
    public class MAVLinkMessage
    {
        public const int HeaderLength = 10;

        public byte[] buffer { get; }
        public byte sysid => buffer[5];
        public byte compid => buffer[6];
        public uint msgid => (uint)(buffer[7] | buffer[8] << 8 | buffer[9] << 16);

        public MAVLinkMessage(byte[] frame)
        {
            buffer = frame;
        }

        // Decodes the payload as T (chosen by the caller, not by msgid); a trimmed payload is padded with zeros.
        public T ToStructure<T>() where T : struct
        {
            return (T)FromBytes(typeof(T), buffer, HeaderLength, buffer[1]);
        }

        public static object FromBytes(Type type, byte[] data, int offset, int length)
        {
            byte[] raw = new byte[Marshal.SizeOf(type)];
            Array.Copy(data, offset, raw, 0, Math.Min(length, raw.Length));
            GCHandle handle = GCHandle.Alloc(raw, GCHandleType.Pinned);
            try { return Marshal.PtrToStructure(handle.AddrOfPinnedObject(), type); }
            finally { handle.Free(); }
        }

        public static byte[] ToBytes(object structure)
        {
            byte[] raw = new byte[Marshal.SizeOf(structure)];
            GCHandle handle = GCHandle.Alloc(raw, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(structure, handle.AddrOfPinnedObject(), false); }
            finally { handle.Free(); }
            return raw;
        }

        // CRC-16/MCRF4XX over frame[1 .. 1+count), then the message's crc_extra
        internal static ushort Crc(byte[] frame, int count, byte crcExtra)
        {
            ushort crc = 0xFFFF;
            for (int i = 1; i <= count + 1; i++)
            {
                byte tmp = (byte)((i <= count ? frame[i] : crcExtra) ^ (byte)crc);
                tmp ^= (byte)(tmp << 4);
                crc = (ushort)((crc >> 8) ^ (tmp << 8) ^ (tmp << 3) ^ (tmp >> 4));
            }
            return crc;
        }
    }

    // Builds MAVLink 2 frames for one sender; the sequence number counts up per frame.
    public class MAVLinkPacker
    {
        byte sequence;

        // payload: a message struct from this library, or the raw payload bytes (e.g. a V2_EXTENSION report). Trailing zeros are trimmed.
        public byte[] Pack(uint msgid, object payload, byte sysid, byte compid)
        {
            byte[] data = payload as byte[] ?? MAVLinkMessage.ToBytes(payload);
            int len = data.Length;
            while (len > 1 && data[len - 1] == 0)
                len--;
            byte[] frame = new byte[MAVLinkMessage.HeaderLength + len + 2];
            frame[0] = 0xFD;
            frame[1] = (byte)len;
            lock (this)
                frame[4] = sequence++;
            frame[5] = sysid;
            frame[6] = compid;
            frame[7] = (byte)msgid;
            frame[8] = (byte)(msgid >> 8);
            frame[9] = (byte)(msgid >> 16);
            Array.Copy(data, 0, frame, MAVLinkMessage.HeaderLength, len);
            ushort crc = MAVLinkMessage.Crc(frame, MAVLinkMessage.HeaderLength - 1 + len, MAVLinkInfo.CrcExtra[msgid]);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }
    }

    // Cuts MAVLink 2 frames (unsigned) out of a byte stream. Bytes may arrive in any pieces; garbage is skipped, and a frame
    // with a bad CRC or an unknown message id is dropped and the search resumes at the byte after its start.
    public class MAVLinkParser
    {
        readonly List<byte> pending = new List<byte>();

        public List<MAVLinkMessage> Parse(byte[] data, int offset, int count)
        {
            var messages = new List<MAVLinkMessage>();
            for (int i = offset; i < offset + count; i++)
                pending.Add(data[i]);
            while (true)
            {
                int start = pending.IndexOf(0xFD);
                if (start < 0)
                {
                    pending.Clear();
                    break;
                }
                pending.RemoveRange(0, start);
                if (pending.Count < MAVLinkMessage.HeaderLength)
                    break;
                byte crcExtra;
                if (pending[2] != 0 || !MAVLinkInfo.CrcExtra.TryGetValue((uint)(pending[7] | pending[8] << 8 | pending[9] << 16), out crcExtra))
                {
                    pending.RemoveAt(0);
                    continue;
                }
                int length = MAVLinkMessage.HeaderLength + pending[1] + 2;
                if (pending.Count < length)
                    break;
                byte[] frame = pending.GetRange(0, length).ToArray();
                int crcAt = MAVLinkMessage.HeaderLength + frame[1];
                if (MAVLinkMessage.Crc(frame, crcAt - 1, crcExtra) == (frame[crcAt] | frame[crcAt + 1] << 8))
                {
                    messages.Add(new MAVLinkMessage(frame));
                    pending.RemoveRange(0, length);
                }
                else
                {
                    pending.RemoveAt(0);
                }
            }
            return messages;
        }
    }

    // the fixed-size ASCII fields (param_id, name, text): zero-padded, zero-terminated only when shorter than the field
    public static class MAVLinkText
    {
        public static string Text(byte[] chars) => Encoding.ASCII.GetString(chars).Split('\0')[0];

        public static byte[] Chars(string text, int size)
        {
            byte[] chars = new byte[size];
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, size), chars, 0);
            return chars;
        }
    }
}
