using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using torsaFen;

namespace torsaFen.Tests
{
    /// <summary>
    /// Starts the vehicle stand-in (bin/VehicleSim/VehicleSim.exe) on a free UDP port for a test and stops it again.
    /// </summary>
    public sealed class VehicleSimRunner : IDisposable
    {
        readonly Process sim;

        public int Port { get; }

        public VehicleSimRunner(params string[] extraArgs)
        {
            // Binding to port 0 lets the system choose a free port. The probe is closed right away
            // so that the simulator can bind the same number.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                Port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            // This resolves two levels up from the test binaries' directory.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../VehicleSim/VehicleSim.exe"));
            // The extra arguments are joined with spaces and are not quoted, so an argument that
            // contains a space splits in two.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" --port " + Port + " " + string.Join(" ", extraArgs))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            sim = Process.Start(start);
            // Standard output is redirected, so it has to be drained or a full pipe would stall
            // the simulator. Its lines are discarded.
            sim.OutputDataReceived += (s, e) => { };
            // Only the error stream reaches the test log, with a prefix. A null Data marks the end
            // of the stream and is skipped.
            sim.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("VehicleSim: " + e.Data); };
            sim.BeginOutputReadLine();
            sim.BeginErrorReadLine();
        }

        /// <summary>
        /// Opens a MAVLinkInterface over UDP to the stand-in, as MainView does for a saved connection.
        /// </summary>
        public MAVLinkInterface Connect(byte sysid = 1, byte[] key = null)
        {
            var mav = new MAVLinkInterface();
            var udp = new Communication.CommUdp(key ?? new byte[0]);
            udp.DestIP = "127.0.0.1";
            udp.DestPort = Port.ToString();
            mav.BaseStream = udp;
            mav.sysidcurrent = sysid;
            mav.Open(false);
            return mav;
        }

        public void Dispose()
        {
            // The process can exit between the HasExited check and Kill. Kill then throws
            // InvalidOperationException, which is ignored here.
            try { if (!sim.HasExited) sim.Kill(); } catch (InvalidOperationException) { }
            // The wait is capped at 5 s, so a process that will not die cannot hang the test run.
            sim.WaitForExit(5000);
            sim.Dispose();
        }
    }
}
