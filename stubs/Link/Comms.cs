// Stand-in for the MAVLink library's comm ports (Communication.ICommsSerial, CommSerial, CommUdp): the byte streams MAVLinkInterface reads and writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MAVLink;

namespace Communication
{
    public interface ICommsSerial
    {
        string PortName { get; set; }
        int BaudRate { get; set; }
        bool DtrEnable { get; set; }
        bool IsOpen { get; }
        int BytesToRead { get; }
        void Open();
        void Close();
        int Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }

    // A serial port; a pty (e.g. one end of a socat pair), where Mono's SerialPort fails to set DTR, is read and written as a file.
    public class CommSerial : ICommsSerial
    {
        readonly SerialPort port = new SerialPort { ReadTimeout = 500, WriteTimeout = 500 };
        readonly List<byte> received = new List<byte>();
        FileStream reader, writer;

        public static string[] GetPortNames() => SerialPort.GetPortNames();

        public string PortName { get => port.PortName; set => port.PortName = value; }
        public int BaudRate { get => port.BaudRate; set => port.BaudRate = value; }
        public bool DtrEnable { get => port.DtrEnable; set => port.DtrEnable = value; }
        public bool IsOpen => port.IsOpen || writer != null;

        public int BytesToRead
        {
            get
            {
                if (writer == null)
                    return port.IsOpen ? port.BytesToRead : 0;
                lock (received)
                    return received.Count;
            }
        }

        public void Open()
        {
            try { port.Open(); }
            catch (IOException)
            {
                reader = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                writer = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                FileStream file = reader;
                new Thread(() =>
                {
                    byte[] buffer = new byte[4096];
                    try
                    {
                        for (int n; (n = file.Read(buffer, 0, buffer.Length)) > 0;)
                            lock (received)
                                received.AddRange(buffer.Take(n));
                    }
                    catch (Exception) { } // closed
                }) { IsBackground = true, Name = "CommSerial " + PortName }.Start();
            }
        }

        public void Close()
        {
            if (port.IsOpen)
                port.Close();
            reader?.Dispose();
            writer?.Dispose();
            writer = null;
            lock (received)
                received.Clear();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (writer == null)
                return port.Read(buffer, offset, count);
            return Take(received, buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (writer == null)
            {
                port.Write(buffer, offset, count);
                return;
            }
            writer.Write(buffer, offset, count);
            writer.Flush();
        }

        // moves up to count buffered bytes into buffer
        internal static int Take(List<byte> received, byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
                return count;
            }
        }
    }

    // UDP client sending to DestIP:DestPort; replies come back to its own (ephemeral) port. One Write is one datagram.
    public class CommUdp : ICommsSerial
    {
        readonly DatagramCipher cipher;
        readonly List<byte> received = new List<byte>();
        UdpClient client;

        public CommUdp(byte[] key)
        {
            cipher = new DatagramCipher(key);
        }

        public string DestIP { get; set; } = "127.0.0.1";
        public string DestPort { get; set; }
        public string PortName { get => "UDP " + DestIP + ":" + DestPort; set { } }
        public int BaudRate { get; set; }
        public bool DtrEnable { get; set; }
        public bool IsOpen => client != null;

        public int BytesToRead
        {
            get
            {
                Receive();
                lock (received)
                    return received.Count;
            }
        }

        public void Open()
        {
            client = new UdpClient();
            client.Connect(DestIP, int.Parse(DestPort));
        }

        public void Close()
        {
            client?.Close();
            client = null;
        }

        public int Read(byte[] buffer, int offset, int count) => CommSerial.Take(received, buffer, offset, count);

        public void Write(byte[] buffer, int offset, int count)
        {
            byte[] datagram = cipher.Encrypt(buffer, offset, count);
            try { client.Send(datagram, datagram.Length); }
            catch (SocketException) { } // nobody listening at the destination (yet): datagrams may be lost
        }

        // moves the datagrams that have arrived into the receive buffer
        void Receive()
        {
            UdpClient udp = client;
            try
            {
                lock (cipher) // one receiver at a time, so Receive never blocks on a datagram another thread took
                    while (udp != null && udp.Available > 0)
                    {
                        IPEndPoint from = null;
                        byte[] data = cipher.Decrypt(udp.Receive(ref from));
                        if (data != null)
                            lock (received)
                                received.AddRange(data);
                    }
            }
            catch (SocketException) { } // nobody listening at the destination yet
            catch (ObjectDisposedException) { }
        }
    }
}
