/*
 * Listens on a hub WebSocket for change notifications about this UAV's command entity; when one
 * arrives, it fetches that entity over REST to find what changed. OpenConnection runs the receive
 * loop, and ParseWssMessage filters each message by entity id. SendPollRequestAsync then runs Poll
 * on a BackgroundWorker under a lock. Poll compares the fetched camera command and command with
 * the copies kept from the previous poll and raises OnMessage for each one that differs. The first
 * successful poll, started by the constructor, only records this baseline.
 */
using InspireClientPlugin.InspireAPI.Config;
using InspireClientPlugin.InspireAPI.Model;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Net.WebSockets;
using System.Text;
using System.Threading;

namespace InspireClientPlugin.InspireAPI
{
    public class InspireHubWssClient
    {

        /// <summary>
        /// Event payload. Command holds either a CameraCommand or a Command taken from the latest
        /// poll, so handlers must check its type.
        /// </summary>
        public class HubNotificationEventArgs : EventArgs
        {
            public Object Command;
        }

        /// <summary>
        /// The current socket. It is replaced on every OpenConnection call, so IsConnected and
        /// CloseConnection act on the most recent one.
        /// </summary>
        private ClientWebSocket wss;

        /// <summary>
        /// Notify when WebSocket receive command msg.
        /// </summary>
        public event EventHandler<HubNotificationEventArgs> OnMessage;
        
        protected virtual void onMessage(HubNotificationEventArgs e)
        {
            var handler = OnMessage;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Notify when WebSocket is closed.
        /// </summary>
        public event EventHandler OnClose;

        /// <summary>
        /// Notify when WebSocket is opened.
        /// </summary>
        public event EventHandler OnOpen;
        
        /// <summary>
        /// Values from the previous successful poll; Poll compares each new response against these
        /// and then overwrites them.
        /// </summary>
        private Command _command;

        private CameraCommand _cameraCommand;

        private DateTime _lastDateTimeModified;

        /// <summary>
        /// Serializes Poll runs, so notifications that arrive close together cannot interleave the
        /// compare-and-update of the stored values.
        /// </summary>
        private readonly object pollLock = new object();

        public InspireHubWssClient()
        {
            wss = new ClientWebSocket();
            // Starts a background poll at once, so the stored values can exist before the first
            // notification; the constructor does not wait for it to finish.
            SendPollRequestAsync();
        }

        /// <summary>
        /// Declared async void, so the caller gets no task to await and the outer catch absorbs all
        /// errors. Control returns to the caller at the first await while the loop keeps running
        /// afterwards.
        /// </summary>
        public async void OpenConnection(string wssUri)
        {
            try
            {
                Uri uri = new Uri(wssUri);
                CancellationTokenSource cts = new CancellationTokenSource();
                ClientWebSocket socket = wss = new ClientWebSocket();    // a closed socket does not connect again; this loop keeps to its own
                await socket.ConnectAsync(uri, cts.Token);

                // Fragments are read into this 2048-byte buffer and appended to a MemoryStream
                // until EndOfMessage, so longer messages are reassembled whole; a 5000-byte
                // message arrives as 2048 + 2048 + 904 bytes.
                byte[] receiveBuffer = new byte[2048];

                if (socket.State == WebSocketState.Open && OnOpen != null)
                {
                    OnOpen(this, EventArgs.Empty);
                }
                while (socket.State == WebSocketState.Open)
                {


                    ArraySegment<byte> receivedArraySegment = new ArraySegment<byte>(receiveBuffer);
                    var frame = new System.IO.MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(receivedArraySegment, cts.Token);
                        frame.Write(receiveBuffer, 0, result.Count);
                    } while (!result.EndOfMessage);
                    if (socket.State == WebSocketState.CloseReceived)
                    {
                        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);   // answer the hub's close
                    }
                    // A close frame still reaches the parse below as an empty string, which
                    // deserializes to null and is ignored.
                    string message = Encoding.UTF8.GetString(frame.ToArray());
                    try
                    {
                        // Only JSON errors are swallowed here. Any other exception leaves the loop
                        // through the outer catch, and OnClose is not raised.
                        ParseWssMessage(message);
                    }
                    catch (JsonException) { }

                }
                // OnClose fires only when the loop ends with the socket fully closed.
                if (socket.State == WebSocketState.Closed && OnClose != null)
                {
                    OnClose(this, EventArgs.Empty);
                }
            }
            catch (Exception) { }   // no hub, or the connection lost: the socket stays closed
        }

        /// <summary>
        /// The message serves only as a trigger. Its first data item must carry this UAV's
        /// UAVCommand URN as its id, and Poll then fetches the actual command values.
        /// </summary>
        private void ParseWssMessage(String message)
        {
            var response = JsonConvert.DeserializeObject<UAVCommandWs>(message);
            if (response == null || response.data == null || response.data.Length == 0)
            {
                return;
            }
            if (!response.data[0].id.Equals(InspireHubConfig.GetUavId("UAVCommand")))
            {
                return;
            }
            SendPollRequestAsync();
        }

        private void SendPollRequestAsync()
        {

            // Each request uses a new BackgroundWorker, which runs Poll on a thread-pool thread,
            // so OnMessage handlers run there as well.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = false;
            bw.WorkerSupportsCancellation = true;

            bw.DoWork += new DoWorkEventHandler((object sender, DoWorkEventArgs e) =>
            {
                lock (pollLock)
                    Poll();
            });
            
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Blocks its worker thread on the REST fetch through Result, and returns false when the
        /// fetch gives null.
        /// </summary>
        private bool Poll()
        {
            var  content = InspireHubRestClient.GetCommandAsync(
                new string[]
                {
                    "cameraCommand",
                    "command",
                    "dateModified"
                }
            ).Result;

            if (content != null)
            {
                var response = JsonConvert.DeserializeObject<UAVCommand>(content.ToString());
                
                // No event fires on the first successful poll, while the last date is still
                // MinValue, or when dateModified is unchanged. The cast needs dateModified.value
                // to have been read as a DateTime.
                if (!DateTime.Equals(_lastDateTimeModified, DateTime.MinValue) && !DateTime.Equals(_lastDateTimeModified, (DateTime)response.dateModified.value))
                {
                    
                    // A command is compared only when a previous copy exists, and each differing
                    // command raises its own OnMessage, so one poll can raise two events.
                    if (_cameraCommand != null && !response.cameraCommand.IsEquals(_cameraCommand))
                    {
                        onMessage(new HubNotificationEventArgs()
                        {
                            Command = response.cameraCommand
                        });

                    }

                    if (_command != null && !response.command.IsEquals(_command))
                    {
                        onMessage(new HubNotificationEventArgs()
                        {
                            Command = response.command
                        });

                    }
                }
                // The baseline is updated after every successful fetch, whether or not any event
                // was raised.
                _lastDateTimeModified = (DateTime)response.dateModified.value;
                _cameraCommand = response.cameraCommand;
                _command = response.command; 
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if WebSocket is opened.
        /// </summary>
        public bool IsConnected { get { return wss.State == WebSocketState.Open; } }

        /// <summary>
        /// Close WebSocket.
        /// </summary>
        public async void CloseConnection()
        {
            // Closes whichever socket OpenConnection created last, or the unconnected one from the
            // constructor if OpenConnection was never called.
            await wss.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
        }

    }
}
