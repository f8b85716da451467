using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DarkUI.Docking;
using InspireClientPlugin.InspireAPI;
using InspireClientPlugin.InspireAPI.Config;
using InspireClientPlugin.InspireAPI.Model;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using torsaFen.MissionStorage;

namespace torsaFen.Tests
{
    // The Inspire Client's hub classes against the hub stand-in (bin/InspireHub/InspireHub.exe), started here.
    [TestClass]
    public class InspireTests
    {
        /// <summary>
        /// Shared by all tests in the class. hubLog is filled from the process's output thread, so
        /// every access locks it.
        /// </summary>
        static Process hub;
        static string hubUri, wsUri;
        static readonly List<string> hubLog = new List<string>();

        [ClassInitialize]
        public static void StartHub(TestContext context)
        {
            // Port 0 lets the OS choose an unused port for each listener.
            int port = FreePort(), wsPort = FreePort();
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../InspireHub/InspireHub.exe"));
            // The hub's stdout is redirected so tests can wait on and assert what it logs.
            hub = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port + " --ws-port " + wsPort + " --token t0k") { UseShellExecute = false, RedirectStandardOutput = true });
            // Data is null when the output ends; it is stored as "" so Logged never meets a null
            // line.
            hub.OutputDataReceived += (s, e) => { lock (hubLog) hubLog.Add(e.Data ?? ""); };
            hub.BeginOutputReadLine();
            hubUri = "127.0.0.1:" + port;
            wsUri = "ws://127.0.0.1:" + wsPort + "/?type=drones&componentId=test";
            InspireHubConfig.SetEndpoint("http://" + hubUri);
            InspireHubConfig.SetToken("t0k");
            // The entities can only be seeded once the hub prints its start line.
            MainWindow.WaitFor(() => Logged("Inspire hub on"), 10, "the hub starts");
            const string point = "{\"type\":\"Point\",\"coordinates\":[0,0]}";
            Hub("POST", "urn:ngsi-ld:UAVStatus:uav-1", "{\"id\":\"urn:ngsi-ld:UAVStatus:uav-1\",\"type\":\"UAVStatus\",\"displayName\":{\"type\":\"Text\",\"value\":\"Hawk\"}}");
            // Has no displayName; the first test expects it listed as "Drone 0f3a9c2e".
            Hub("POST", "urn:ngsi-ld:UAVStatus:0f3a9c2e-77aa", "{\"id\":\"urn:ngsi-ld:UAVStatus:0f3a9c2e-77aa\",\"type\":\"UAVStatus\"}");
            Hub("POST", "urn:ngsi-ld:UAVCommand:uav-1", "{\"id\":\"urn:ngsi-ld:UAVCommand:uav-1\",\"type\":\"UAVCommand\"," +
                "\"command\":{\"type\":\"StructuredValue\",\"value\":{\"commandName\":\"NONE\",\"uavPosition\":" + point + "}}," +
                "\"cameraCommand\":{\"type\":\"StructuredValue\",\"value\":{\"cameraCommandName\":\"NONE\",\"cameraImageMode\":\"VISIBLE\",\"cameraPosition\":" + point + "}}}");
        }

        [ClassCleanup]
        public static void StopHub() { if (hub != null && !hub.HasExited) hub.Kill(); }

        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static bool Logged(string text) { lock (hubLog) return hubLog.Any(l => l.Contains(text)); }

        // POST creates the entity id; PATCH sets its attributes; GET reads it.
        static string Hub(string method, string id, string json = null)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers["Authorization"] = "Bearer t0k";
                client.Headers["Content-Type"] = "application/json";
                // POST goes to /v2/entities, PATCH to /v2/entities/{id}/attrs, GET to
                // /v2/entities/{id}.
                string uri = "http://" + hubUri + "/v2/entities" + (method == "POST" ? "" : "/" + id + (method == "PATCH" ? "/attrs" : ""));
                // No body means a GET.
                return json == null ? client.DownloadString(uri) : client.UploadString(uri, method, json);
            }
        }

        [TestMethod]
        public void PickedUavGetsStartTimeStateVectorLaunchPointAndMissionPath()
        {
            // Maps display name to UAV id, without the urn prefix.
            var uavs = InspireHubRestClient.GetUavList().Result;
            Assert.AreEqual("uav-1", uavs["Hawk"]);
            Assert.AreEqual("0f3a9c2e-77aa", uavs["Drone 0f3a9c2e"]);
            InspireHubConfig.SetUavId(InspireHubRestClient.GetUavIdByName("Hawk").Result);

            // Each attribute is read back from the hub with no wait, so every assignment must have
            // published by the time it returns.
            InspireHubState.Instance.StartTimeAttribute = new StartTimeAttribute { value = 1700000000 };
            InspireHubState.Instance.StateVectorAttribute = new StateVectorAttribute { SequenceCounter = 7, Latitude = 48.1f, Longitude = 11.5f, GroundSpeed = 17 };
            InspireHubState.Instance.LaunchPointAttribute = new LaunchPointAttribute { latitude = 48.1f, longitude = 11.5f };
            InspireHubState.Instance.MissionPathAttribute = new MissionPathAttribute { plannedPath = new[] { new[] { 48.1f, 11.5f, 100f }, new[] { 48.2f, 11.6f, 120f } } };

            JObject uav = JObject.Parse(Hub("GET", "urn:ngsi-ld:UAVStatus:uav-1"));
            Assert.AreEqual("Hawk", (string)uav["displayName"]["value"]);
            Assert.AreEqual(1700000000, (long)uav["startTime"]["value"]);
            // A 12-value vector: counter at 0, longitude at 3, latitude at 4, ground speed at 7,
            // the rest zero here.
            CollectionAssert.AreEqual(new[] { 7f, 0, 0, 11.5f, 48.1f, 0, 0, 17, 0, 0, 0, 0 }, uav["stateVector"]["value"].ToObject<float[]>());
            CollectionAssert.AreEqual(new[] { 11.5f, 48.1f }, uav["launchPoint"]["value"]["geometry"]["coordinates"].ToObject<float[]>(), "GeoJSON [lon, lat]");
            var path = uav["missionPath"]["value"]["geometry"]["coordinates"].ToObject<float[][]>();
            CollectionAssert.AreEqual(new[] { 11.6f, 48.2f, 120f }, path[1]);
            Assert.AreEqual(2, path.Length);
            Assert.IsNull(uav["Number"] ?? uav["StructuredValue"] ?? uav["Property"], "attributes keyed by name, not by type");
        }

        [TestMethod]
        public void ClientOpenedOnAnOpenLinkPublishesStartTimeAndLaunchPointWhenArmed()
        {
            // The application's link and mission are swapped for the simulator's and restored in
            // finally, so later tests see them unchanged.
            InspireHubConfig.SetUavId("uav-1");
            MAVLinkInterface link = MainView.MavInterface;
            Mission mission = MainView.Mission;
            using (var sim = new VehicleSimRunner())
            {
                try
                {
                    MainView.MavInterface = sim.Connect();
                    MainView.Mission = new Mission();
                    MainView.Mission.HomePosition = new Utilities.Locationwp { lat = 48.3, lng = 11.7 };
                    using (new InspireClientPlugin.InspireClientDock())
                    {
                        // Clears the log so Logged sees only what arming publishes.
                        lock (hubLog) hubLog.Clear();   // what the earlier tests published
                        MainView.MavInterface.doARM(true, false);
                        System.Threading.Tasks.Task.Run(() => VehicleLinkTests.Run(MainView.MavInterface, 10, () => Logged("\"launchPoint\""))).Wait();   // as the main window's loop thread reads the link
                        Assert.IsTrue(Logged("\"launchPoint\""), "published on arming");
                    }
                    JObject uav = JObject.Parse(Hub("GET", "urn:ngsi-ld:UAVStatus:uav-1"));
                    // startTime is Unix seconds taken at arming, so it must lie within a minute of
                    // now.
                    Assert.AreEqual((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, (double)uav["startTime"]["value"], 60);
                    CollectionAssert.AreEqual(new[] { 11.7f, 48.3f }, uav["launchPoint"]["value"]["geometry"]["coordinates"].ToObject<float[]>());
                }
                finally
                {
                    MainView.MavInterface.Close();
                    MainView.MavInterface = link;
                    MainView.Mission = mission;
                }
            }
        }

        [TestMethod]
        public void CommandsReachTheClientAcrossStopAndStart()
        {
            InspireHubConfig.SetUavId("uav-1");
            InspireHubWssClient client = new InspireHubWssClient();   // reads the current command first
            BlockingCollection<object> received = new BlockingCollection<object>();
            // A BlockingCollection lets each TryTake wait up to 10 seconds for the client's event
            // thread.
            client.OnMessage += (s, e) => received.Add(e.Command);
            // The first poll must be over before connecting, so the PATCH below arrives as a
            // notification.
            MainWindow.WaitFor(() => Logged("GET /v2/entities/urn:ngsi-ld:UAVCommand:uav-1?attrs="), 10, "first poll");
            object command;

            client.OpenConnection(wsUri);
            MainWindow.WaitFor(() => client.IsConnected, 10, "connected");
            Hub("PATCH", "urn:ngsi-ld:UAVCommand:uav-1", "{\"command\":{\"type\":\"StructuredValue\",\"value\":{\"commandName\":\"FLY_TO_POI\",\"uavPosition\":{\"type\":\"Point\",\"coordinates\":[11.55,48.15,120]}}}}");
            Assert.IsTrue(received.TryTake(out command, 10000), "fly to POI received");
            Assert.AreEqual("FLY_TO_POI", ((Command)command).value.commandName);
            Assert.AreEqual(48.15, ((Command)command).value.uavPosition.GetTargetPoint().Lat, 1e-4);

            // Stopping and starting the same client must give a working connection again.
            client.CloseConnection();
            MainWindow.WaitFor(() => !client.IsConnected && Logged("WebSocket client closed"), 10, "stop closes the socket");
            client.OpenConnection(wsUri);
            MainWindow.WaitFor(() => client.IsConnected, 10, "connected again");
            // a notification longer than the client's 2048-byte buffer
            Hub("PATCH", "urn:ngsi-ld:UAVCommand:uav-1", "{\"note\":{\"type\":\"Text\",\"value\":\"" + new string('x', 3000) + "\"}," +
                "\"cameraCommand\":{\"type\":\"StructuredValue\",\"value\":{\"cameraCommandName\":\"POI\",\"cameraImageMode\":\"INFRARED\",\"cameraPosition\":{\"type\":\"Point\",\"coordinates\":[11.56,48.16]}}}}");
            // The 3000-character note makes the notification span several buffer reads; only the
            // camera command must come out.
            Assert.IsTrue(received.TryTake(out command, 10000), "camera POI received");
            Assert.AreEqual("POI", ((CameraCommand)command).value.cameraCommandName);
            Assert.AreEqual(11.56, ((CameraCommand)command).value.cameraPosition.GetTargetPoint().Lng, 1e-4);
            client.CloseConnection();
        }

        // No hub to reach; then a hub that sends what is no command and closes: the client reads on and answers the close.
        [TestMethod]
        public void ClientOutlivesNoHubAndAnUnreadableMessageAndAnswersTheHubsClose()
        {
            var client = new InspireHubWssClient();
            var closed = new ManualResetEventSlim();
            client.OnClose += (s, e) => closed.Set();
            // Nothing listens on this port, so the connect fails; the client must stay usable for
            // the next OpenConnection.
            client.OpenConnection("ws://127.0.0.1:" + FreePort() + "/");
            MainWindow.Pause(1);
            Assert.IsFalse(client.IsConnected, "no hub");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            client.OpenConnection("ws://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
            using (TcpClient hubEnd = listener.AcceptTcpClient())
            {
                NetworkStream stream = hubEnd.GetStream();
                var request = new StreamReader(stream, Encoding.ASCII);
                string line, key = null;
                // Reads the upgrade request's headers up to the blank line that ends them.
                while (!string.IsNullOrEmpty(line = request.ReadLine()))
                    if (line.StartsWith("Sec-WebSocket-Key:"))
                        key = line.Substring(18).Trim();
                // The handshake's accept value: Base64 of SHA-1 over the client's key and the
                // protocol's fixed GUID.
                string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                byte[] frames = { 0x81, 3, (byte)'o', (byte)'k', (byte)'?', 0x88, 2, 0x03, 0xE8 };   // text "ok?", then close 1000
                stream.Write(reply, 0, reply.Length);
                MainWindow.WaitFor(() => client.IsConnected, 10, "connected");
                // "ok?" is no command; the client has to read past it and still answer the close
                // frame.
                stream.Write(frames, 0, frames.Length);
                MainWindow.WaitFor(() => stream.DataAvailable, 10, "the client's answer");
                Assert.AreEqual(0x88, stream.ReadByte(), "the client's close frame");
            }   // the hub ends the connection
            listener.Stop();
            // OnClose is expected only once the hub's end of the connection is gone.
            MainWindow.WaitFor(() => closed.IsSet, 10, "OnClose");
        }

        [TestMethod]
        public void ClosingTheDockStopsTheClientAndItsHubConnection()
        {
            InspireHubConfig.SetUavId("uav-1");
            using (var form = new Form { Width = 300, Height = 600 })
            {
                // The dock is hosted in a DarkDockPanel on a shown form, as in the application, so
                // that closing it goes through the panel.
                var panel = new DarkDockPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                var dock = new InspireClientPlugin.InspireClientDock();
                // Must be set before the start button is clicked, which connects to this URI.
                InspireHubConfig.SetWssUri(wsUri);
                panel.AddContent(dock);
                lock (hubLog) hubLog.Clear();
                MainWindow.Find<Button>(dock, "BTN_StartInspireClient").PerformClick();
                MainWindow.WaitFor(() => Logged("WebSocket client connected"), 10, "the client's hub connection");
                // Closing the dock alone must close the hub connection.
                dock.Close();
                MainWindow.WaitFor(() => Logged("WebSocket client closed"), 10, "closed with the dock");
            }
        }
    }
}
