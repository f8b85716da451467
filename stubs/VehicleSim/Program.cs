// Stand-in for the aircraft: a console program playing a PX4 VTOL fixed-wing plane for torsaFen over MAVLink 2. It streams
// telemetry (Telemetry.cs) and answers parameters, commands, mode changes, the mission protocol and the log protocol.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using MAVLink;
using static MAVLink.MAVLinkText;

namespace VehicleSim
{
    public static class Program
    {
        const string Usage = @"VehicleSim: a simulated PX4 VTOL fixed-wing aircraft speaking MAVLink 2
  --port N            UDP port on 127.0.0.1 (default 14550); it answers the address that sent last
  --key BASE64        AES-256 key (32 bytes, base64 as in the .uav file); without it plain datagrams
  --sysid N           MAVLink system id (default 1)
  --serial PATH       also speak on this serial device, e.g. one end of a socat pty pair
  --logs DIR          folder of the .ulg flight logs it writes and serves (default: logs beside the program)
  --home LAT,LON,ALT  start and home position, altitude above sea level in m (default 51.0527,10.3271,300)
  --speed F           simulated seconds per second (default 1)";

        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                { "--port", "14550" }, { "--key", "" }, { "--sysid", "1" }, { "--serial", null },
                { "--logs", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs") }, { "--home", "51.0527,10.3271,300" }, { "--speed", "1" },
            };
            for (int i = 0; i < args.Length; i += 2)
            {
                if (!options.ContainsKey(args[i]) || i + 1 == args.Length)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                options[args[i]] = args[i + 1];
            }
            double[] home = options["--home"].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            var sim = new Sim(byte.Parse(options["--sysid"]), options["--logs"], home, double.Parse(options["--speed"], CultureInfo.InvariantCulture));
            sim.Open(int.Parse(options["--port"]), Convert.FromBase64String(options["--key"]), options["--serial"]);
            sim.Run();
            return 0;
        }
    }

    public partial class Sim
    {
        readonly byte sysid;
        readonly string logDir;
        readonly double speed;
        readonly Params param = new Params();
        readonly Aircraft plane;
        readonly MAVLinkPacker packer = new MAVLinkPacker();
        readonly List<Link> links = new List<Link>();
        readonly BlockingCollection<MAVLinkMessage> inbox = new BlockingCollection<MAVLinkMessage>();
        // mission uploads in progress, by mission type (0 mission, 1 fence)
        readonly List<mavlink_mission_item_int_t>[] uploads = new List<mavlink_mission_item_int_t>[2];
        readonly int[] uploadCounts = new int[2];

        public Sim(byte sysid, string logDir, double[] home, double speed)
        {
            this.sysid = sysid;
            this.logDir = logDir;
            this.speed = speed;
            plane = new Aircraft(param, logDir, home[0], home[1], home[2]);
            plane.Say = (severity, text) =>
            {
                Console.WriteLine(severity + ": " + text);
                Send(MAVLINK_MSG_ID.STATUSTEXT, new mavlink_statustext_t { severity = (byte)severity, text = Chars(text, 50) });
            };
            InitStreams();
        }

        public void Open(int port, byte[] key, string serial)
        {
            links.Add(new UdpLink(port, key, inbox.Add));
            if (serial != null)
                links.Add(new SerialLink(serial, inbox.Add));
            Console.WriteLine("VehicleSim: system " + sysid + " on udp 127.0.0.1:" + port + (key.Length > 0 ? " (AES-256)" : "") +
                (serial != null ? ", serial " + serial : "") + "; logs in " + logDir);
        }

        // handles what arrives; steps the aircraft every 0.1 s and sends each stream when due
        public void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double stepped = 0;
            while (true)
            {
                MAVLinkMessage message;
                if (inbox.TryTake(out message, 10))
                    Handle(message);
                double now = clock.Elapsed.TotalSeconds;
                if (now - stepped >= 0.1)
                {
                    plane.Step((now - stepped) * speed);
                    stepped = now;
                }
                SendStreams(now);
            }
        }

        void Send(MAVLINK_MSG_ID id, object payload, byte compid = 1)
        {
            byte[] frame = packer.Pack((uint)id, payload, sysid, compid);
            foreach (Link link in links)
                link.Send(frame);
        }

        bool ForMe(byte target) => target == 0 || target == sysid;

        void Handle(MAVLinkMessage m)
        {
            switch ((MAVLINK_MSG_ID)m.msgid)
            {
                case MAVLINK_MSG_ID.PARAM_REQUEST_LIST:
                    if (ForMe(m.ToStructure<mavlink_param_request_list_t>().target_system))
                        param.Names.ForEach(SendParam);
                    break;
                case MAVLINK_MSG_ID.PARAM_REQUEST_READ: // by name (the GCS sends index -1)
                    var read = m.ToStructure<mavlink_param_request_read_t>();
                    // A read is answered only by name, so a request by index with an empty name
                    // gets no reply here, whereas PX4 also answers a read by index.
                    if (ForMe(read.target_system) && param.Has(Text(read.param_id)))
                        SendParam(Text(read.param_id));
                    break;
                case MAVLINK_MSG_ID.PARAM_SET:
                    var set = m.ToStructure<mavlink_param_set_t>();
                    if (ForMe(set.target_system) && param.Has(Text(set.param_id)))
                    {
                        param.SetWire(Text(set.param_id), set.param_value);
                        SendParam(Text(set.param_id));
                    }
                    break;
                case MAVLINK_MSG_ID.COMMAND_LONG:
                    var command = m.ToStructure<mavlink_command_long_t>();
                    if (ForMe(command.target_system))
                    {
                        Send(MAVLINK_MSG_ID.COMMAND_ACK, new mavlink_command_ack_t
                        {
                            command = command.command, result = (byte)Command(command), target_system = m.sysid, target_component = m.compid
                        });
                        Soon(MAVLINK_MSG_ID.HEARTBEAT);
                        Soon(MAVLINK_MSG_ID.MISSION_CURRENT);
                    }
                    break;
                case MAVLINK_MSG_ID.SET_MODE:
                    var mode = m.ToStructure<mavlink_set_mode_t>();
                    if (ForMe(mode.target_system) && (mode.base_mode & (byte)MAV_MODE_FLAG.CUSTOM_MODE_ENABLED) != 0 &&
                        plane.SetMode((int)(mode.custom_mode >> 16 & 0xFF), (int)(mode.custom_mode >> 24)))
                        Soon(MAVLINK_MSG_ID.HEARTBEAT);
                    break;
                // MISSION_CLEAR_ALL is not among these, so a clear from the GCS goes unanswered
                // here, unlike PX4, which empties the list and acknowledges it.
                case MAVLINK_MSG_ID.MISSION_REQUEST_LIST:
                case MAVLINK_MSG_ID.MISSION_REQUEST_INT:
                case MAVLINK_MSG_ID.MISSION_COUNT:
                case MAVLINK_MSG_ID.MISSION_ITEM_INT:
                case MAVLINK_MSG_ID.MISSION_SET_CURRENT:
                    Mission(m);
                    break;
                // LOG_ERASE and LOG_REQUEST_END are not handled here, so logs are never deleted
                // from the folder, unlike PX4's log handler, which answers both.
                case MAVLINK_MSG_ID.LOG_REQUEST_LIST:
                case MAVLINK_MSG_ID.LOG_REQUEST_DATA:
                    Logs(m);
                    break;
            }
        }

        void SendParam(string name)
        {
            List<string> names = param.Names;
            Send(MAVLINK_MSG_ID.PARAM_VALUE, new mavlink_param_value_t
            {
                param_value = param.Wire(name), param_count = (ushort)names.Count, param_index = (ushort)names.IndexOf(name),
                param_id = Chars(name, 16), param_type = (byte)param.Type(name)
            });
        }

        MAV_RESULT Command(mavlink_command_long_t c)
        {
            float[] p = { c.param1, c.param2, c.param3, c.param4, c.param5, c.param6, c.param7 };
            switch ((MAV_CMD)c.command)
            {
                case MAV_CMD.REQUEST_AUTOPILOT_CAPABILITIES:
                    AutopilotVersion();
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.SET_MESSAGE_INTERVAL:
                    return SetInterval((uint)p[0], p[1]) ? MAV_RESULT.ACCEPTED : MAV_RESULT.DENIED;
                default:
                    return plane.Command((MAV_CMD)c.command, p);
            }
        }

        // the mission protocol for mission types 0 (mission) and 1 (fence): download, upload, current item
        void Mission(MAVLinkMessage m)
        {
            // Only mission types 0 and 1 are served; a request for rally points (type 2) gets no
            // answer here, while PX4 also keeps rally points.
            byte type = 0;
            switch ((MAVLINK_MSG_ID)m.msgid)
            {
                case MAVLINK_MSG_ID.MISSION_REQUEST_LIST:
                    var list = m.ToStructure<mavlink_mission_request_list_t>();
                    type = list.mission_type;
                    if (ForMe(list.target_system) && type < 2)
                        Send(MAVLINK_MSG_ID.MISSION_COUNT, new mavlink_mission_count_t
                        {
                            count = (ushort)plane.Items[type].Count, target_system = m.sysid, target_component = m.compid, mission_type = type
                        });
                    break;
                case MAVLINK_MSG_ID.MISSION_REQUEST_INT:
                    var request = m.ToStructure<mavlink_mission_request_int_t>();
                    type = request.mission_type;
                    if (ForMe(request.target_system) && type < 2 && request.seq < plane.Items[type].Count)
                    {
                        mavlink_mission_item_int_t item = plane.Items[type][request.seq];
                        item.target_system = m.sysid;
                        item.target_component = m.compid;
                        item.current = (byte)(type == 0 && request.seq == plane.Current ? 1 : 0);
                        Send(MAVLINK_MSG_ID.MISSION_ITEM_INT, item);
                    }
                    break;
                case MAVLINK_MSG_ID.MISSION_COUNT:
                    var count = m.ToStructure<mavlink_mission_count_t>();
                    type = count.mission_type;
                    if (!ForMe(count.target_system) || type >= 2)
                        break;
                    uploads[type] = new List<mavlink_mission_item_int_t>();
                    uploadCounts[type] = count.count;
                    UploadNext(m, type);
                    break;
                case MAVLINK_MSG_ID.MISSION_ITEM_INT:
                    var upload = m.ToStructure<mavlink_mission_item_int_t>();
                    type = upload.mission_type;
                    if (!ForMe(upload.target_system) || type >= 2 || uploads[type] == null)
                        break;
                    if (upload.seq == uploads[type].Count)
                        uploads[type].Add(upload);
                    UploadNext(m, type);
                    break;
                case MAVLINK_MSG_ID.MISSION_SET_CURRENT:
                    var current = m.ToStructure<mavlink_mission_set_current_t>();
                    if (ForMe(current.target_system) && plane.SetCurrent(current.seq))
                        Soon(MAVLINK_MSG_ID.MISSION_CURRENT);
                    break;
            }
        }

        // asks for the next item of the upload, or takes the finished list and acknowledges it
        void UploadNext(MAVLinkMessage m, byte type)
        {
            List<mavlink_mission_item_int_t> items = uploads[type];
            if (items.Count < uploadCounts[type])
            {
                Send(MAVLINK_MSG_ID.MISSION_REQUEST_INT, new mavlink_mission_request_int_t
                {
                    seq = (ushort)items.Count, target_system = m.sysid, target_component = m.compid, mission_type = type
                });
                return;
            }
            plane.Items[type] = items;
            uploads[type] = null;
            if (type == 0)
                plane.SetCurrent(0);
            Send(MAVLINK_MSG_ID.MISSION_ACK, new mavlink_mission_ack_t
            {
                target_system = m.sysid, target_component = m.compid, type = (byte)MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED, mission_type = type
            });
            Soon(MAVLINK_MSG_ID.MISSION_CURRENT);
        }

        // the log protocol over the .ulg files in the log folder (ids 1..n in the order of their names)
        void Logs(MAVLinkMessage m)
        {
            string[] files = Directory.Exists(logDir) ? Directory.GetFiles(logDir, "*.ulg").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
            if (m.msgid == (uint)MAVLINK_MSG_ID.LOG_REQUEST_LIST)
            {
                var list = m.ToStructure<mavlink_log_request_list_t>();
                if (!ForMe(list.target_system))
                    return;
                if (files.Length == 0)
                    Send(MAVLINK_MSG_ID.LOG_ENTRY, new mavlink_log_entry_t());
                for (int id = Math.Max(1, (int)list.start); id <= Math.Min(list.end, files.Length); id++)
                    Send(MAVLINK_MSG_ID.LOG_ENTRY, new mavlink_log_entry_t
                    {
                        id = (ushort)id, num_logs = (ushort)files.Length, last_log_num = (ushort)files.Length, size = (uint)new FileInfo(files[id - 1]).Length,
                        time_utc = (uint)(File.GetLastWriteTimeUtc(files[id - 1]) - new DateTime(1970, 1, 1)).TotalSeconds
                    });
                return;
            }
            var request = m.ToStructure<mavlink_log_request_data_t>();
            if (!ForMe(request.target_system) || request.id < 1 || request.id > files.Length)
                return;
            using (var file = new FileStream(files[request.id - 1], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                long ofs = request.ofs, end = Math.Min(file.Length, ofs + request.count);
                file.Position = ofs;
                do // LOG_DATA of 90 bytes each; a count of 0 says the log ends before ofs
                {
                    var data = new mavlink_log_data_t { ofs = (uint)ofs, id = request.id, data = new byte[90] };
                    data.count = (byte)file.Read(data.data, 0, (int)Math.Max(0, Math.Min(90, end - ofs)));
                    Send(MAVLINK_MSG_ID.LOG_DATA, data);
                    ofs += data.count;
                } while (ofs < end);
            }
        }
    }
}
