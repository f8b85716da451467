// Stand-in for the aircraft's flight log: writes a ULog (.ulg) file of one flight with the topics vehicle_attitude and
// camera_capture, in the layouts ULogDecoder reads (header, flag bits, formats, subscriptions, data).
using System;
using System.IO;
using System.Text;

namespace VehicleSim
{
    public class ULogWriter : IDisposable
    {
        const ushort Attitude = 0, Capture = 1; // msg ids of the subscriptions
        readonly BinaryWriter file;

        public ULogWriter(string path, ulong startMicros)
        {
            file = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read));
            file.Write(new byte[] { (byte)'U', (byte)'L', (byte)'o', (byte)'g', 0x01, 0x12, 0x35, 1 });
            file.Write(startMicros);
            // Unlike a PX4 log, no info, parameter or logging messages are written, only the
            // formats and subscriptions of two topics.
            Message('B', new byte[40]); // no compat/incompat flags, no appended data
            Message('F', Encoding.ASCII.GetBytes("vehicle_attitude:uint64_t timestamp;float[4] q;float[4] delta_q_reset;uint8_t quat_reset_counter;uint8_t[7] _padding0;"));
            Message('F', Encoding.ASCII.GetBytes("camera_capture:uint64_t timestamp;uint64_t timestamp_utc;double lat;double lon;uint32_t seq;float alt;float ground_distance;float[4] q;int8_t result;uint8_t[3] _padding0;"));
            Subscribe(Attitude, "vehicle_attitude");
            Subscribe(Capture, "camera_capture");
        }

        void Message(char type, byte[] body)
        {
            file.Write((ushort)body.Length);
            file.Write((byte)type);
            file.Write(body);
        }

        void Subscribe(ushort id, string topic)
        {
            byte[] body = new byte[3 + topic.Length];
            body[1] = (byte)id;
            body[2] = (byte)(id >> 8);
            Encoding.ASCII.GetBytes(topic, 0, topic.Length, body, 3);
            Message('A', body);
        }

        void Data(ushort id, Action<BinaryWriter> fields)
        {
            var body = new MemoryStream();
            using (var writer = new BinaryWriter(body))
            {
                writer.Write(id);
                fields(writer);
            }
            Message('D', body.ToArray());
        }

        static void Write(BinaryWriter writer, float[] values)
        {
            foreach (float value in values)
                writer.Write(value);
        }

        // q: w, x, y, z of the body in the NED frame
        public void LogAttitude(ulong micros, float[] q)
        {
            Data(Attitude, w => { w.Write(micros); Write(w, q); Write(w, new float[4]); w.Write(new byte[8]); });
        }

        public void LogCapture(ulong micros, uint seq, double lat, double lon, float altAmsl, float groundDistance, float[] q)
        {
            ulong utc = (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1)).Ticks / 10;
            Data(Capture, w =>
            {
                w.Write(micros); w.Write(utc); w.Write(lat); w.Write(lon); w.Write(seq); w.Write(altAmsl); w.Write(groundDistance);
                Write(w, q);
                w.Write((sbyte)1); // captured
                w.Write(new byte[3]);
            });
        }

        public void Dispose()
        {
            file.Dispose();
        }
    }
}
