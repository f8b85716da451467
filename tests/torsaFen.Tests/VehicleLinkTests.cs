using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Communication;
using MAVLink;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.Modules;
using Utilities;

namespace torsaFen.Tests
{
    // Connect, live telemetry and flying against the vehicle stand-in, through the link classes as MainView and the docks use them.
    [TestClass]
    public class VehicleLinkTests
    {
        // MainView's main loop: read what came, then update the CurrentState; until the condition holds or the time is up
        internal static void Run(MAVLinkInterface mav, double seconds, Func<bool> until = null)
        {
            // The condition is checked before each read, so one that already holds returns without
            // reading.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && (until == null || !until()))
            {
                mav.ReadPacket();
                mav.MAV.cs.UpdateCurrentState(true, mav, mav.MAV);
                Thread.Sleep(50);
            }
        }

        // takeoff, a waypoint 600 m north, land
        internal static void UploadMission(MAVLinkInterface mav)
        {
            var items = new[]
            {
                new Locationwp { id = (ushort)MAV_CMD.VTOL_TAKEOFF, lat = 51.0527, lng = 10.3271, alt = 40 },
                new Locationwp { id = (ushort)MAV_CMD.WAYPOINT, lat = 51.0581, lng = 10.3271, alt = 100 },
                new Locationwp { id = (ushort)MAV_CMD.VTOL_LAND, lat = 51.0530, lng = 10.3271 },
            };
            // The count goes first, then items 0 to 2 with altitudes relative to home.
            mav.setWaypointCount((ushort)items.Length, 0);
            for (ushort i = 0; i < items.Length; i++)
                mav.setWaypoint(items[i], i, MAV_FRAME.GLOBAL_RELATIVE_ALT, 0, 1, 0);
        }

        [TestMethod]
        public void ConnectOverUdpWithKeyAndSystemIdReadsParametersAndMission()
        {
            // The same 32 bytes go to the simulator as Base64 and to Connect, so both ends sign
            // with one key.
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            using (var sim = new VehicleSimRunner("--key", Convert.ToBase64String(key), "--sysid", "7"))
            {
                MAVLinkInterface mav = sim.Connect(7, key);
                Assert.IsTrue(mav.BaseStream.IsOpen, "heartbeat of system 7");
                Assert.AreEqual(15f, mav.GetParam("FW_AIRSPD_MIN"));
                mav.GetParam("BAT_N_CELLS");
                // Read back from the system 7 entry that GetParam filled; 8 shows the integer
                // arrived intact.
                Assert.AreEqual(8, (int)mav.MAVlist[7, mav.compidcurrent].param["BAT_N_CELLS"].GetValue(), "integer sent bytewise");
                UploadMission(mav);
                Assert.AreEqual(3, mav.getWaypointCount(0));
                Locationwp wp = mav.getWaypoint(1, 0);
                Assert.AreEqual((ushort)MAV_CMD.WAYPOINT, wp.id);
                Assert.AreEqual(51.0581, wp.lat, 1e-6);
                mav.Close();
                Assert.IsFalse(mav.BaseStream.IsOpen);
            }
        }

        [TestMethod]
        public void ConnectWithWrongKeyOrSystemIdStaysClosed()
        {
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            using (var sim = new VehicleSimRunner("--key", Convert.ToBase64String(key)))
            {
                MAVLinkInterface plain = null, otherSystem = null;
                // Answer collects the message boxes raised inside instead of showing them; both
                // connects fail, so two are expected.
                var shown = MessageBoxes.Answer(() => { plain = sim.Connect(1); otherSystem = sim.Connect(2, key); });
                Assert.IsFalse(plain.BaseStream.IsOpen, "no key");
                Assert.IsFalse(otherSystem.BaseStream.IsOpen, "system 2");
                Assert.AreEqual(2, shown.Count, "the user is told each time");
                StringAssert.Contains(shown[0], "No connection on UDP 127.0.0.1:" + sim.Port);
            }
        }

        // Mono lists /dev/ttyUSB*: the program's end of a socat pty pair is linked there, the stand-in speaks on the other end.
        [TestMethod]
        public void ConnectBySerialPortThatAutoFinds()
        {
            // A random number from 40 to 98 makes a clash with a real device or another run less
            // likely.
            string vehicleEnd = Path.Combine(Path.GetTempPath(), "vehicle-" + Guid.NewGuid().ToString("N")), port = "/dev/ttyUSB" + new Random().Next(40, 99);
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + vehicleEnd + " pty,raw,echo=0,link=" + port) { UseShellExecute = false });
            try
            {
                // Waits up to 5 s for socat to create the link.
                for (int i = 0; i < 50 && !File.Exists(port); i++)
                    Thread.Sleep(100);
                using (new VehicleSimRunner("--serial", vehicleEnd))
                {
                    Thread.Sleep(1000);
                    SerialScan.Scan(false);
                    // The scan runs in the background; this waits until it finds a port or no
                    // probe is left running.
                    while (!SerialScan.foundport && SerialScan.running > 0)
                        Thread.Sleep(20);
                    Assert.AreEqual(port, SerialScan.portName, "AUTO");
                    var mav = new MAVLinkInterface { BaseStream = new CommSerial { PortName = port, BaudRate = 57600 } };
                    mav.Open(false);
                    Assert.IsTrue(mav.BaseStream.IsOpen, string.Join("\n", mav.MAV.cs.messages));
                    Assert.AreEqual(120f, mav.GetParam("RTL_RETURN_ALT"));
                    mav.Close();
                }
            }
            finally
            {
                socat.Kill();
                File.Delete(port);
                File.Delete(vehicleEnd);
            }
        }

        [TestMethod]
        public void TelemetryReachesCurrentStateAndTheSessionLogs()
        {
            string log = Path.Combine(Path.GetTempPath(), "session-" + Guid.NewGuid().ToString("N"));
            using (var sim = new VehicleSimRunner("--home", "47.5,8.25,420"))
            {
                MAVLinkInterface mav = sim.Connect();
                MainView.MavInterface = mav; // the CSV logger writes while MainView's link is open
                var logger = new ModuleLogger();
                try
                {
                    mav.logfile = new BufferedStream(File.Create(log + ".tlog"));
                    logger.StartBackgroundLogger(log + ".csv", mav.MAV.cs);
                    CurrentState cs = mav.MAV.cs;
                    // GPS and radio values show telemetry is flowing; the 3 s that follow give the
                    // CSV logger rows to write.
                    Run(mav, 10, () => cs.VehicleGPS_Count > 0 && cs.Radio_RSSI > 0);
                    Run(mav, 3);
                    Assert.AreEqual(47.5, cs.VehicleLatitude, 1e-5);
                    Assert.AreEqual(8.25, cs.VehicleLongitude, 1e-5);
                    Assert.AreEqual(420, cs.VehicleAltitudeAMSL, 1);
                    Assert.IsTrue(cs.VehicleBateryVoltage > 30, "8 cells: " + cs.VehicleBateryVoltage);
                    Assert.IsFalse(cs.IsVehicleArmed);
                    Assert.IsTrue(mav.setParam("BAT_CAPACITY", 20000), "battery menu");
                    Assert.AreEqual(20000f, mav.GetParam("BAT_CAPACITY"));
                }
                finally
                {
                    logger.StopBackgroundLogger();
                    mav.Close();   // ends the .tlog too
                    // Later tests find an unconnected link here instead of the closed one.
                    MainView.MavInterface = new MAVLinkInterface();
                }
            }
            byte[] tlog = File.ReadAllBytes(log + ".tlog");
            Assert.AreEqual(0xFD, tlog[8], "8-byte time, then a MAVLink 2 frame");
            int end = 0;
            // Each record is an 8-byte time, then a MAVLink 2 frame: 10 header bytes, the payload
            // (length at frame byte 1), 2 CRC bytes, and 13 signature bytes when incompat flag bit
            // 0 is set; e.g. an unsigned 9-byte payload makes a 29-byte record.
            while (end + 10 < tlog.Length && tlog[end + 8] == 0xFD)
                end += 8 + 12 + tlog[end + 9] + ((tlog[end + 10] & 1) != 0 ? 13 : 0);
            Assert.AreEqual(tlog.Length, end, "whole frames to the last");
            string[] csv = File.ReadAllLines(log + ".csv");
            Assert.IsTrue(csv.Length >= 3, "a row a second");
            int latitude = Array.IndexOf(csv[0].Split(';'), "VehicleLatitude");
            // The column is found by its header name, as the CSV is semicolon separated.
            Assert.AreEqual("47.5", csv.Last().Split(';')[latitude]);
        }

        [TestMethod]
        public void ArmAndMissionMakesItFlyAndModeChangesAreConfirmed()
        {
            using (var sim = new VehicleSimRunner("--speed", "8"))
            {
                MAVLinkInterface mav = sim.Connect();
                CurrentState cs = mav.MAV.cs;
                UploadMission(mav);
                Assert.IsTrue(mav.setWPCurrent(0));            // Start mission, as DockMap does
                Assert.IsTrue(mav.setFlightModeAndValidate("MISSION"));
                Assert.IsTrue(mav.doARM(true, false));
                // Waits up to 30 s, at simulator speed 8, for the takeoff to end in fixed-wing
                // flight.
                Run(mav, 30, () => cs.VehicleVTOL_Status == (uint)MAV_VTOL_STATE.VTOL_STATE_FW);
                Assert.IsTrue(cs.IsVehicleArmed);
                Assert.IsTrue(cs.VehicleAltitude > 30, "took off: " + cs.VehicleAltitude);
                Assert.AreEqual((uint)MAV_VTOL_STATE.VTOL_STATE_FW, cs.VehicleVTOL_Status, "a plane after the takeoff");
                Assert.IsTrue(mav.setFlightModeAndValidate("LOITER"), "Hold");
                Run(mav, 0.5);
                Assert.AreEqual("LOITER", cs.VehicleFlightMode);
                Assert.IsTrue(mav.doCommand(MAV_CMD.DO_VTOL_TRANSITION, (float)MAV_VTOL_STATE.VTOL_STATE_MC, 0, 0, 0, 0, 0, 0));
                Run(mav, 20, () => cs.VehicleVTOL_Status == (uint)MAV_VTOL_STATE.VTOL_STATE_MC);
                Assert.AreEqual((uint)MAV_VTOL_STATE.VTOL_STATE_MC, cs.VehicleVTOL_Status);
                Assert.IsTrue(mav.setFlightModeAndValidate("RETURN"));
            }
        }

        [TestMethod]
        public void FrameWithBadCrcIsIgnored()
        {
            using (var vehicle = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                vehicle.Client.ReceiveTimeout = 5000;
                // A plain UDP socket plays the vehicle: the link sends to its port, and the first
                // receive gives the link's address for replies.
                var mav = new MAVLinkInterface { BaseStream = new CommUdp(new byte[0]) { DestPort = ((IPEndPoint)vehicle.Client.LocalEndPoint).Port.ToString() } };
                mav.Open(true);
                mav.sendHeartBeat();
                IPEndPoint gcs = null;
                vehicle.Receive(ref gcs);
                // A heartbeat that the test expects to read as flight mode MISSION.
                var mission = new mavlink_heartbeat_t { autopilot = 12, type = 22, base_mode = 1, custom_mode = 4 << 16 | 4 << 24 };
                byte[] good = new MAVLinkPacker().Pack((uint)MAVLINK_MSG_ID.HEARTBEAT, mission, 1, 1);
                byte[] bad = (byte[])good.Clone();
                // Only the last byte changes, so the frame is rejected on its checksum alone.
                bad[bad.Length - 1] ^= 0x55;
                vehicle.Send(bad, bad.Length, gcs);
                Run(mav, 0.5);
                // Had the bad frame been accepted, the mode would already read MISSION.
                Assert.AreNotEqual("MISSION", mav.MAV.cs.VehicleFlightMode, "bad CRC");
                vehicle.Send(good, good.Length, gcs);
                Run(mav, 2, () => mav.MAV.cs.VehicleFlightMode == "MISSION");
                Assert.AreEqual("MISSION", mav.MAV.cs.VehicleFlightMode);
                mav.Close();
            }
        }

        [TestMethod]
        public void RefusedCommandAndUnknownParameterFail()
        {
            using (var sim = new VehicleSimRunner())
            {
                MAVLinkInterface mav = sim.Connect();
                Assert.IsFalse(mav.doCommand(MAV_CMD.DO_VTOL_TRANSITION, (float)MAV_VTOL_STATE.VTOL_STATE_FW, 0, 0, 0, 0, 0, 0), "no transition on the ground");
                // An unknown name gets no reply, so GetParam times out instead of returning a
                // value.
                Assert.ThrowsException<TimeoutException>(() => mav.GetParam("NO_SUCH_PARAM"));
            }
        }

        [TestMethod]
        public void LinkLostGivesTelemetryLost()
        {
            MAVLinkInterface mav;
            using (var sim = new VehicleSimRunner())
            {
                mav = sim.Connect();
                Run(mav, 10, () => mav.MAV.cs.VehicleGPS_Count > 0);
                Assert.AreEqual(0, mav.MAV.cs.telemetryLostSeconds);
            }
            // The simulator stopped when the using block ended, so 4 s without packets must push
            // the lost counter past 2.
            Run(mav, 4);
            Assert.IsTrue(mav.MAV.cs.telemetryLostSeconds > 2);
        }
    }
}
