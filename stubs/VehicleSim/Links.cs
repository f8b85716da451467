// Stand-in for the aircraft's telemetry links: UDP on 127.0.0.1 (plain or AES-256 datagrams, MAVLink.DatagramCipher) and a
// serial device. Each link cuts the frames it receives out of its bytes and hands them to the vehicle.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MAVLink;

namespace VehicleSim
{
    public abstract class Link
    {
        readonly MAVLinkParser parser = new MAVLinkParser();
        readonly Action<MAVLinkMessage> received;

        protected Link(Action<MAVLinkMessage> received)
        {
            this.received = received;
        }

        public abstract void Send(byte[] frame);

        protected void Received(byte[] data, int count)
        {
            foreach (MAVLinkMessage message in parser.Parse(data, 0, count))
                received(message);
        }

        protected static void Start(string name, ThreadStart loop)
        {
            new Thread(loop) { IsBackground = true, Name = name }.Start();
        }
    }

    // Listens on 127.0.0.1:port and answers the address that sent the last datagram; one frame per datagram.
    public class UdpLink : Link
    {
        readonly UdpClient udp;
        readonly DatagramCipher cipher;
        volatile IPEndPoint peer;

        public UdpLink(int port, byte[] key, Action<MAVLinkMessage> received) : base(received)
        {
            cipher = new DatagramCipher(key);
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            Start("UDP in", () =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] data;
                    try { data = cipher.Decrypt(udp.Receive(ref from)); }
                    catch (SocketException) { continue; } // an earlier datagram found nobody listening
                    if (data == null)
                        continue; // not encrypted with our key
                    peer = from;
                    Received(data, data.Length);
                }
            });
        }

        public override void Send(byte[] frame)
        {
            IPEndPoint to = peer;
            if (to == null)
                return;
            byte[] datagram = cipher.Encrypt(frame, 0, frame.Length);
            try { udp.Send(datagram, datagram.Length, to); }
            catch (SocketException) { }
        }
    }

    // A serial device, read and written as a file so that a pty (socat) works as well as a port set up with stty.
    // Writes wait on their own thread; while nobody reads the other end the queue fills and further frames are dropped.
    public class SerialLink : Link
    {
        readonly BlockingCollection<byte[]> outbox = new BlockingCollection<byte[]>(1000);

        public SerialLink(string path, Action<MAVLinkMessage> received) : base(received)
        {
            var input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            var output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Start("serial in", () =>
            {
                byte[] buffer = new byte[1024];
                try
                {
                    int count;
                    while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                        Received(buffer, count);
                }
                catch (IOException) { }
            });
            Start("serial out", () =>
            {
                try
                {
                    foreach (byte[] frame in outbox.GetConsumingEnumerable())
                    {
                        output.Write(frame, 0, frame.Length);
                        output.Flush();
                    }
                }
                catch (IOException) { }
            });
        }

        public override void Send(byte[] frame)
        {
            outbox.TryAdd(frame);
        }
    }
}
