// Stand-in for the MAVLink library's MAVLinkInterface: MAVLink 2 to one PX4 vehicle over BaseStream (serial or UDP).
// Threading: every frame is read by ReadPacket under one read lock, whoever calls it (the main loop, or a worker waiting
// for a reply while nobody else reads). Each frame is stored in MAV and offered to the replies that workers registered
// before sending their request, so a reply is never lost to the other reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Communication;
using DarkUI.Forms;
using MAVLink;
using Utilities;
using static MAVLink.MAVLinkText;

namespace torsaFen
{
    public class MAVLinkInterface
    {
        const byte GcsSysid = 255, GcsCompid = 190;
        static readonly string[] SeverityNames = { "EMERGENCY", "ALERT", "CRITICAL", "ERROR", "WARN", "NOTICE", "INFO", "DEBUG" };

        class Reply
        {
            public Func<MAVLinkMessage, bool> Match;
            public volatile MAVLinkMessage Message;
        }

        public class MAVStateList
        {
            readonly MAVLinkInterface owner;

            internal MAVStateList(MAVLinkInterface owner)
            {
                this.owner = owner;
            }

            // the link serves one vehicle: every (sysid, compid) is its state
            public MAVState this[int sysid, int compid] => owner.MAV;
        }

        readonly MAVLinkPacker packer = new MAVLinkPacker();
        readonly MAVLinkParser parser = new MAVLinkParser();
        readonly object readLock = new object();
        readonly object writeLock = new object();
        readonly List<Reply> replies = new List<Reply>();
        int requestedWp;

        public MAVLinkInterface()
        {
            MAVlist = new MAVStateList(this);
        }

        public ICommsSerial BaseStream { get; set; } = new CommSerial();
        public MAVState MAV { get; } = new MAVState();
        public MAVStateList MAVlist { get; }
        public int sysidcurrent { get; set; } = 1;
        public int compidcurrent { get; private set; } = 1;
        // raw traffic, both directions, as .tlog: 8-byte big-endian microseconds since 1970, then the frame
        public BufferedStream logfile { get; set; }

        // Opens BaseStream and waits up to 10 s for the autopilot's heartbeat (sending ours each second, so a UDP vehicle
        // learns where to answer). On failure BaseStream is closed again and the reason goes to cs.messages and to the user.
        public void Open(bool skipconnectcheck)
        {
            try
            {
                if (!BaseStream.IsOpen)
                    BaseStream.Open();
                if (skipconnectcheck)
                    return;
                MAVLinkMessage heartbeat = Wait(m => m.msgid == (uint)MAVLINK_MSG_ID.HEARTBEAT &&
                    m.ToStructure<mavlink_heartbeat_t>().autopilot != (byte)MAV_AUTOPILOT.INVALID, sendHeartBeat, 10, 1000);
                compidcurrent = heartbeat.compid;
            }
            catch (Exception e)
            {
                string reason = "No connection on " + BaseStream.PortName + ": " + e.Message;
                Message("GCS", reason);
                try { BaseStream.Close(); } catch (Exception) { }
                DarkMessageBox.ShowError(reason, "Communication error", DarkDialogButton.Ok);
            }
        }

        // Closes the port and ends the .tlog (flushed whole: a frame being written finishes first).
        public void Close()
        {
            if (BaseStream.IsOpen)
                BaseStream.Close();
            BufferedStream log = logfile;
            logfile = null;
            if (log != null)
                lock (log)
                    log.Close();
        }

        // Reads what the port has and handles every complete frame in it; returns the last one (null if none).
        public MAVLinkMessage ReadPacket()
        {
            lock (readLock)
            {
                MAVLinkMessage last = null;
                int count = BaseStream.BytesToRead;
                if (count == 0)
                    return null;
                byte[] data = new byte[count];
                count = BaseStream.Read(data, 0, count);
                foreach (MAVLinkMessage message in parser.Parse(data, 0, count))
                {
                    Handle(message);
                    last = message;
                }
                return last;
            }
        }

        void Handle(MAVLinkMessage m)
        {
            WriteLog(m.buffer);
            bool fromVehicle = m.sysid == sysidcurrent;
            uint key = m.msgid;
            switch ((MAVLINK_MSG_ID)m.msgid)
            {
                case MAVLINK_MSG_ID.V2_EXTENSION: // NextVision report type 0/1/2
                    key = m.buffer[10] == 1 ? 99002u : m.buffer[10] == 2 ? 99003u : key;
                    break;
                case MAVLINK_MSG_ID.BATTERY_STATUS:
                    if (m.ToStructure<mavlink_battery_status_t>().id == 1)
                        key = 99000;
                    break;
                case MAVLINK_MSG_ID.RADIO_STATUS: // component 68: the LTE link
                    if (m.compid == 68)
                        key = 99001;
                    break;
            }
            if (!fromVehicle)
                return;
            MAV.lastvalidpacket = DateTime.Now;
            MAV.cs.datetime = DateTime.Now;
            MAV.cs.parent = MAV;
            MAV.setPacket(key, m);
            if (key == (uint)MAVLINK_MSG_ID.DEBUG_VECT)
                MAV.setDebugPacket(Text(m.ToStructure<mavlink_debug_vect_t>().name), m);
            if (key == (uint)MAVLINK_MSG_ID.STATUSTEXT)
            {
                var text = m.ToStructure<mavlink_statustext_t>();
                Message(SeverityNames[text.severity & 7], Text(text.text));
            }
            if (key == (uint)MAVLINK_MSG_ID.PARAM_VALUE)
            {
                var value = m.ToStructure<mavlink_param_value_t>();
                string name = Text(value.param_id);
                MAV.param[name] = new MAVLinkParam(value.param_value, (MAV_PARAM_TYPE)value.param_type);
            }
            lock (replies)
                foreach (Reply reply in replies)
                    if (reply.Message == null && reply.Match(m))
                        reply.Message = m;
        }

        // Registers the reply, then sends (again on each timeout) and reads until the reply came; TimeoutException after the last try.
        // match runs on the reading thread, once per frame from the vehicle, until it returns true.
        MAVLinkMessage Wait(Func<MAVLinkMessage, bool> match, Action send, int tries = 3, int timeoutMs = 1500)
        {
            var reply = new Reply { Match = match };
            lock (replies)
                replies.Add(reply);
            try
            {
                for (int i = 0; i < tries; i++)
                {
                    if (!BaseStream.IsOpen)
                        throw new InvalidOperationException("not connected");
                    send();
                    DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                    while (DateTime.Now < end)
                    {
                        if (reply.Message != null || ReadPacket() != null && reply.Message != null)
                            return reply.Message;
                        Thread.Sleep(2);
                    }
                }
                throw new TimeoutException("no answer from the vehicle");
            }
            finally
            {
                lock (replies)
                    replies.Remove(reply);
            }
        }

        void Send(MAVLINK_MSG_ID msgid, object payload)
        {
            if (!BaseStream.IsOpen)
                return;
            byte[] frame = packer.Pack((uint)msgid, payload, GcsSysid, GcsCompid);
            lock (writeLock)
                BaseStream.Write(frame, 0, frame.Length);
            WriteLog(frame);
        }

        void WriteLog(byte[] frame)
        {
            BufferedStream log = logfile;
            if (log == null)
                return;
            byte[] time = BitConverter.GetBytes((ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1)).Ticks / 10);
            Array.Reverse(time);
            try
            {
                lock (log)
                {
                    log.Write(time, 0, time.Length);
                    log.Write(frame, 0, frame.Length);
                }
            }
            catch (ObjectDisposedException) { } // closed by the GCS meanwhile
        }

        void Message(string level, string text)
        {
            MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[" + level + "]:\t" + text);
        }

        public void sendHeartBeat()
        {
            Send(MAVLINK_MSG_ID.HEARTBEAT, new mavlink_heartbeat_t
            {
                type = (byte)MAV_TYPE.GCS, autopilot = (byte)MAV_AUTOPILOT.INVALID, system_status = (byte)MAV_STATE.ACTIVE, mavlink_version = 3
            });
        }

        // sysid/compid name the vehicle the packet is for (there is one); the frame goes out with the GCS ids
        public void generatePacket(int msgid, object payload, int sysid, int compid)
        {
            Send((MAVLINK_MSG_ID)msgid, payload);
        }

        // the two flags (the caller passes false, false) change nothing here
        public void sendPacket(int msgid, object payload, bool flag1, bool flag2)
        {
            Send((MAVLINK_MSG_ID)msgid, payload);
        }

        // COMMAND_LONG; with requireack, true when the vehicle's COMMAND_ACK says ACCEPTED, TimeoutException when none comes
        public bool doCommand(MAV_CMD cmd, float p1, float p2, float p3, float p4, float p5, float p6, float p7, bool requireack = true)
        {
            var command = new mavlink_command_long_t
            {
                param1 = p1, param2 = p2, param3 = p3, param4 = p4, param5 = p5, param6 = p6, param7 = p7, command = (ushort)cmd,
                target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent
            };
            if (!requireack)
            {
                Send(MAVLINK_MSG_ID.COMMAND_LONG, command);
                return true;
            }
            MAVLinkMessage reply = Wait(m =>
            {
                if (m.msgid != (uint)MAVLINK_MSG_ID.COMMAND_ACK)
                    return false;
                return m.ToStructure<mavlink_command_ack_t>().command == (ushort)cmd;
            }, () => Send(MAVLINK_MSG_ID.COMMAND_LONG, command));
            return reply.ToStructure<mavlink_command_ack_t>().result == (byte)MAV_RESULT.ACCEPTED;
        }

        public bool doCommandFast(MAV_CMD cmd, float p1, float p2, float p3, float p4, float p5, float p6, float p7, bool requireack = false)
        {
            return doCommand(cmd, p1, p2, p3, p4, p5, p6, p7, requireack);
        }

        public bool doARM(bool arm, bool force)
        {
            return doCommand(MAV_CMD.COMPONENT_ARM_DISARM, arm ? 1 : 0, force ? 21196 : 0, 0, 0, 0, 0, 0);
        }

        // PX4 custom mode (main << 16) + (sub << 24) of the named mode (Common.getAvailableModesList, as CurrentState reads it),
        // sent with SET_MODE; true once a heartbeat of the vehicle shows it.
        public bool setFlightModeAndValidate(string modeName)
        {
            uint? custom = null;
            foreach (var mode in Common.getAvailableModesList())
                if (mode.Value.ToString() == modeName)
                    custom = (uint)((mode.Key.main_mode << 16) + (mode.Key.sub_mode << 24));
            if (custom == null)
                return false;
            var setMode = new mavlink_set_mode_t
            {
                custom_mode = custom.Value, target_system = (byte)sysidcurrent, base_mode = (byte)MAV_MODE_FLAG.CUSTOM_MODE_ENABLED
            };
            try
            {
                Wait(m => m.msgid == (uint)MAVLINK_MSG_ID.HEARTBEAT && m.compid == compidcurrent &&
                    m.ToStructure<mavlink_heartbeat_t>().custom_mode == custom.Value, () => Send(MAVLINK_MSG_ID.SET_MODE, setMode), 3, 1500);
                return true;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        Func<MAVLinkMessage, bool> ParamValue(string name)
        {
            return m => m.msgid == (uint)MAVLINK_MSG_ID.PARAM_VALUE && Text(m.ToStructure<mavlink_param_value_t>().param_id) == name;
        }

        // PARAM_REQUEST_READ; the answer also lands in MAV.param. TimeoutException when the vehicle does not answer.
        public float GetParam(string name)
        {
            var request = new mavlink_param_request_read_t
            {
                param_index = -1, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent, param_id = Chars(name, 16)
            };
            Wait(ParamValue(name), () => Send(MAVLINK_MSG_ID.PARAM_REQUEST_READ, request));
            return (float)MAV.param[name];
        }

        // PARAM_SET in the parameter's own type (read first unless force); true when the vehicle reports the new value.
        public bool setParam(string name, double value, bool force = false)
        {
            if (MAV.param[name] == null && !force)
                GetParam(name);
            MAV_PARAM_TYPE type = MAV.param[name]?.Type ?? MAV_PARAM_TYPE.REAL32;
            var set = new mavlink_param_set_t
            {
                param_value = MAVLinkParam.Encode(value, type), target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent,
                param_id = Chars(name, 16), param_type = (byte)type
            };
            Wait(ParamValue(name), () => Send(MAVLINK_MSG_ID.PARAM_SET, set));
            return MAVLinkParam.Encode(MAV.param[name].GetValue(), type) == set.param_value;
        }

        // total flight time from PX4's LND_FLIGHT_T_HI/LO (microseconds), posted to cs.messages
        public void getAPTotalFlightTime()
        {
            try
            {
                GetParam("LND_FLIGHT_T_HI");
                GetParam("LND_FLIGHT_T_LO");
                long us = ((long)MAV.param["LND_FLIGHT_T_HI"].GetValue() << 32) | (uint)(int)MAV.param["LND_FLIGHT_T_LO"].GetValue();
                TimeSpan time = TimeSpan.FromTicks(us * 10);
                Message("INFO", string.Format("Aircraft total flight time: {0}h {1:D2}m {2:D2}s", (int)time.TotalHours, time.Minutes, time.Seconds));
            }
            catch (Exception)
            {
                Message("WARN", "Unable to get aircraft total flight time.");
            }
        }

        // NextVision TRIP2 report rates in Hz (system, line of sight, ground crossing): SET_MESSAGE_INTERVAL for the ids
        // the link stores the reports under (248, 99002, 99003), fire and forget
        public void setTrip2ReportFrequency(int system, int los, int ground)
        {
            int[] rates = { system, los, ground };
            float[] ids = { (float)MAVLINK_MSG_ID.V2_EXTENSION, 99002, 99003 };
            try
            {
                for (int i = 0; i < 3; i++)
                    doCommandFast(MAV_CMD.SET_MESSAGE_INTERVAL, ids[i], 1e6f / rates[i], 0, 0, 0, 0, 0);
            }
            catch (IOException) { }
        }

        bool IsRequest(MAVLinkMessage m, byte type)
        {
            return m.msgid == (uint)MAVLINK_MSG_ID.MISSION_REQUEST_INT && m.ToStructure<mavlink_mission_request_int_t>().mission_type == type;
        }

        bool IsMissionAck(MAVLinkMessage m, byte type)
        {
            return m.msgid == (uint)MAVLINK_MSG_ID.MISSION_ACK && m.ToStructure<mavlink_mission_ack_t>().mission_type == type;
        }

        // MISSION_REQUEST_LIST -> MISSION_COUNT
        public int getWaypointCount(byte type)
        {
            var request = new mavlink_mission_request_list_t { target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent, mission_type = type };
            return Wait(m => m.msgid == (uint)MAVLINK_MSG_ID.MISSION_COUNT && m.ToStructure<mavlink_mission_count_t>().mission_type == type,
                () => Send(MAVLINK_MSG_ID.MISSION_REQUEST_LIST, request)).ToStructure<mavlink_mission_count_t>().count;
        }

        // MISSION_REQUEST_INT -> MISSION_ITEM_INT
        public Locationwp getWaypoint(ushort seq, byte type)
        {
            var request = new mavlink_mission_request_int_t { seq = seq, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent, mission_type = type };
            var item = Wait(m =>
            {
                if (m.msgid != (uint)MAVLINK_MSG_ID.MISSION_ITEM_INT)
                    return false;
                var it = m.ToStructure<mavlink_mission_item_int_t>();
                return it.seq == seq && it.mission_type == type;
            }, () => Send(MAVLINK_MSG_ID.MISSION_REQUEST_INT, request)).ToStructure<mavlink_mission_item_int_t>();
            return new Locationwp
            {
                id = item.command, p1 = item.param1, p2 = item.param2, p3 = item.param3, p4 = item.param4,
                lat = item.x / 1e7, lng = item.y / 1e7, alt = item.z
            };
        }

        // MISSION_COUNT; returns once the vehicle asks for the first item (or acknowledges an empty list)
        public void setWaypointCount(ushort count, byte type)
        {
            var message = new mavlink_mission_count_t { count = count, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent, mission_type = type };
            MAVLinkMessage reply = Wait(m => IsRequest(m, type) || IsMissionAck(m, type), () => Send(MAVLINK_MSG_ID.MISSION_COUNT, message));
            if (reply.msgid == (uint)MAVLINK_MSG_ID.MISSION_ACK && reply.ToStructure<mavlink_mission_ack_t>().type != 0)
                throw new InvalidOperationException("mission count refused: " + (MAV_MISSION_RESULT)reply.ToStructure<mavlink_mission_ack_t>().type);
            requestedWp = 0;
        }

        // Sends item seq (the vehicle asked for it) and waits for its next request: ACCEPTED when it asks for seq + 1,
        // INVALID_SEQUENCE when it asks for another (see getRequestedWPNo), else the result of its MISSION_ACK.
        public MAV_MISSION_RESULT setWaypoint(Locationwp wp, ushort seq, MAV_FRAME frame, byte current, byte autocontinue, byte type)
        {
            var item = new mavlink_mission_item_int_t
            {
                param1 = wp.p1, param2 = wp.p2, param3 = wp.p3, param4 = wp.p4, x = (int)Math.Round(wp.lat * 1e7), y = (int)Math.Round(wp.lng * 1e7),
                z = wp.alt, seq = seq, command = wp.id, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent,
                frame = (byte)frame, current = current, autocontinue = autocontinue, mission_type = type
            };
            MAVLinkMessage reply = Wait(m => IsRequest(m, type) && m.ToStructure<mavlink_mission_request_int_t>().seq != seq || IsMissionAck(m, type),
                () => Send(MAVLINK_MSG_ID.MISSION_ITEM_INT, item));
            if (reply.msgid == (uint)MAVLINK_MSG_ID.MISSION_ACK)
                return (MAV_MISSION_RESULT)reply.ToStructure<mavlink_mission_ack_t>().type;
            requestedWp = reply.ToStructure<mavlink_mission_request_int_t>().seq;
            return requestedWp == seq + 1 ? MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED : MAV_MISSION_RESULT.MAV_MISSION_INVALID_SEQUENCE;
        }

        public void setWPPartialUpdate(ushort start, ushort end)
        {
            Send(MAVLINK_MSG_ID.MISSION_WRITE_PARTIAL_LIST, new mavlink_mission_write_partial_list_t
            {
                start_index = (short)start, end_index = (short)end, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent
            });
        }

        // the item the vehicle asked for last during an upload
        public int getRequestedWPNo()
        {
            return requestedWp;
        }

        public void sendMissionAck(byte type)
        {
            Send(MAVLINK_MSG_ID.MISSION_ACK, new mavlink_mission_ack_t
            {
                target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent, type = (byte)MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED, mission_type = type
            });
        }

        // MISSION_SET_CURRENT; true once MISSION_CURRENT shows seq, TimeoutException otherwise
        public bool setWPCurrent(ushort seq)
        {
            var message = new mavlink_mission_set_current_t { seq = seq, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent };
            Wait(m => m.msgid == (uint)MAVLINK_MSG_ID.MISSION_CURRENT && m.ToStructure<mavlink_mission_current_t>().seq == seq,
                () => Send(MAVLINK_MSG_ID.MISSION_SET_CURRENT, message));
            return true;
        }

        // LOG_REQUEST_LIST -> LOG_ENTRY x num_logs, keyed by log id
        public Dictionary<ushort, mavlink_log_entry_t> getAPLogList(IProgressReporterDialog progress, ushort start, ushort end)
        {
            var logs = new Dictionary<ushort, mavlink_log_entry_t>();
            var request = new mavlink_log_request_list_t { start = start, end = end, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent };
            Wait(m =>
            {
                if (m.msgid != (uint)MAVLINK_MSG_ID.LOG_ENTRY)
                    return false;
                var entry = m.ToStructure<mavlink_log_entry_t>();
                if (entry.num_logs > 0)
                    logs[entry.id] = entry;
                return logs.Count >= entry.num_logs;
            }, () => Send(MAVLINK_MSG_ID.LOG_REQUEST_LIST, request), 3, 3000);
            return logs;
        }

        // LOG_REQUEST_DATA in blocks of 45 LOG_DATA (90 bytes each) until size bytes or the end of the log.
        // TimeoutException when a block does not come, ApplicationException when the file is no ULog, IOException from the file.
        public void GetLogFile(IProgressReporterDialog progress, ushort id, string path, uint size)
        {
            const uint BlockSize = 90 * 45;
            using (FileStream file = File.Create(path))
            {
                for (uint ofs = 0; ofs < size; ofs += BlockSize)
                {
                    uint count = Math.Min(BlockSize, size - ofs), received = 0;
                    byte[] block = new byte[count];
                    var request = new mavlink_log_request_data_t { ofs = ofs, count = count, id = id, target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent };
                    var got = new HashSet<uint>();
                    Wait(m =>
                    {
                        if (m.msgid != (uint)MAVLINK_MSG_ID.LOG_DATA)
                            return false;
                        var data = m.ToStructure<mavlink_log_data_t>();
                        if (data.id != id || data.ofs < ofs)
                            return false;
                        if (data.count == 0)
                            return true; // end of the log
                        if (data.ofs >= ofs + count)
                            return false;
                        if (got.Add(data.ofs))
                        {
                            uint n = Math.Min(data.count, ofs + count - data.ofs);
                            Array.Copy(data.data, 0, block, data.ofs - ofs, n);
                            received += n;
                        }
                        return received >= count;
                    }, () => Send(MAVLINK_MSG_ID.LOG_REQUEST_DATA, request), 3, 2000);
                    if (ofs == 0 && (received < 7 || Encoding.ASCII.GetString(block, 0, 4) != "ULog"))
                        throw new ApplicationException("incompatible log format");
                    file.Write(block, 0, (int)Math.Min(received, count));
                    progress?.UpdateStatus(string.Format("Log {0}: {1} of {2} bytes", id, ofs + received, size));
                    if (received < count)
                        break;
                }
            }
        }

        public void LogRequestEnd()
        {
            Send(MAVLINK_MSG_ID.LOG_REQUEST_END, new mavlink_log_request_end_t { target_system = (byte)sysidcurrent, target_component = (byte)compidcurrent });
        }
    }
}
