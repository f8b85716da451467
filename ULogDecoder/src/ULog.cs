using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
// ULog File structure
/* 
+------------------------+
|       File Header      |
|------------------------| \
|     Definitions        |  |
|                        |  |--- mandatory at start of log, can only have Info and FormatMessage
|                        |  |
|                        | /
|------------------------|
|     Timed data         | \
|                        |  |
|                        |  |
|                        |  |--- any mix of Info/Parameter/Logged messages
|                        |  |
|                        |  |
|                        |  |
|                        | /
|------------------------|
|     Timed Parameter    | \
|                        |  |--- only Parameter and Info messages
|                        | /
|------------------------|
|     Logged Messages    | \
|                        |  |
|                        |  |--- mix of Log and Info messages
|                        |  |
|                        | /
|------------------------|

 Optional parts:
    - Dropout
    - Sync
*/

#pragma warning disable CS0414
namespace ULogDecoder
{
    #region Message Parts

    // PX4_ulog File Header size in bytes(16)
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
    struct ULog_file_header
    {
        // 'U', 'L', 'o', 'g', 0x01, 0x12, 0x35
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public char[] file_magic; 
        // Version information
        public char version; 
        // Timestamp of the start of logging, which this header is at the beginning of.
        // Starting at this time, any logged data is put into the file.
        public ulong time_stamp; 
    };

    // PX4_ulog Message header size in bytes(3)
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 3)]
    struct ULog_message_header
    {
        // Message length in bytes, without the header
        public ushort msg_size;
        // Message type
        public char msg_type;
    };

    struct ULog_message_f
    {
        public char[] format;
    };

    struct ULog_message_a
    {
        public char multi_id;
        public ushort msg_id;
        public char[] message_name;
    };

    // The size of ULog_message_b is 40 in bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 40)]
    struct ULog_message_b
    {
        /// <summary>
        /// Without a CharSet these char arrays marshal one byte per element, so 8 + 8 + 24 = 40
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] compat_flags;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] incompat_flags;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] appended_offsets;
    };

    // Data type in defined Message
    struct ULog_message_d
    {
        public ushort msg_id;
        public byte[] data;
    };

    struct ULog_message_p
    {
        public char key_len;
        public char[] key;
        public float value;
    };

    struct ULog_message_i
    {
        public char key_len;
        public char[] key;
        public char[] value;
    };

    struct ULog_message_l
    {
        public char log_level;
        public ulong timestamp;
        public char[] message;
    };

    #endregion // END Message Parts

    #region object definition
    // The size of ULog_sensor_combined is 48 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
    public struct ULog_sensor_combined
    {
        /// <summary>
        /// Pack = 1 puts fields back to back, so each field offset equals its byte offset in the
        /// logged payload. Field order and array lengths must follow the logged format: 8 + 12 + 4
        /// + 4 + 12 + 4 + 4 = 48.
        /// </summary>
        public ulong timestamp;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] gyro_rad;                  /**< Angular velocity in the FRD body frame in radians/s	*/
        public uint gyro_integral_dt;             /**< Integral gyro measurement timespan [us]	     */
        public int accelerometer_timestamp_relative;    /**< Accelerometer timestamp relative to gyro timestamp [us] */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] accelerometer_m_s2;        /**< Acceleration in the FRD body X, Y, Z axis in m/s^2	*/
        public uint accelerometer_integral_dt;    /**< Integral accelerometer measurement timespan [us] */

        /// <summary>
        /// Marshalled as one byte per char, so this is 4 bytes, not 8.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] _padding0;
    };

    // The size of ULog_camera_capture is 64 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
    public struct ULog_camera_capture
    {
        /// <summary>
        /// 8 + 8 + 8 + 8 + 4 + 4 + 4 + 16 + 1 + 3 = 64 bytes. The test writes exactly this
        /// sequence.
        /// </summary>
        public ulong timestamp;
        public ulong timestamp_utc;

        public double lat;
        public double lon;

        public uint seq;
        public float alt;
        public float ground_distance;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] q;                /**< q describing the camera's rotation with respect to the NED-Frame */
        public byte result;         /**< this is 0 if the camera has accepted the capture command, e.g. isn't in an invalid mode */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] _padding0;   /**< required for logger */
    };

    // The size of ULog_camera_trigger is 24 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    public struct ULog_camera_trigger
    {
        /// <summary>
        /// 8 + 8 + 4 + 4 = 24 bytes.
        /// </summary>
        public ulong timestamp;    /**< time at which the image was taken in microseconds since system start, but in terms of the camera's MCU clock, not vehicle clock */
        public ulong timestamp_utc;       /**< Timestamp in microseconds since UTC epoch, 0 for camera not synced */
        public uint seq;                   /**< Image sequence number (mod 2^32). */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] _padding0;                 /**< Required for logger */
    };

    // The size of ULog_ekf2_innovations is 168 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 168)]
    public struct ULog_ekf2_innovations
    {
        /// <summary>
        /// Fields sum to 168 bytes; every array length shifts all later offsets if changed.
        /// </summary>
        public ulong timestamp;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] vel_pos_innov;              /**< output predictor measurement innovations */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] mag_innov;                  /**< output predictor magnetometer measurement innovations */
        public float heading_innov;                /**< output predictor heading measurement innovations */
        public float airspeed_innov;               /**< true airspeed measurement innovation (m/sec) */
        public float beta_innov;                   /**< synthetic sideslip measurement innovation (rad) */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] flow_innov;                 /**< output predictor optical flow measurement innovations */
        public float hagl_innov;                   /**< height above ground estimator innovation */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] vel_pos_innov_var;     /**< output predictor velocity and position measurement innovation variances */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] mag_innov_var;              /**< output predictor magnetometer measurement innovation variances */
        public float heading_innov_var;            /**< output predictor heading measurement innovation variance */
        public float airspeed_innov_var;           /**< true airspeed measurement innovation variance ((m/sec)**2) */
        public float beta_innov_var;               /**< synthetic sideslip measurement innovation variance (rad**2) */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] flow_innov_var;             /**< output predictor optical flow measurement innovation variances */
        public float hagl_innov_var;               /**< height above ground estimator innovation variance */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] output_tracking_error;      /**< attitude, position, velocity EKF output complementary filter tracking error magnitude */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] drag_innov;                 /**< multi-rotor drag measurement innovation (m/sec**2) */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] drag_innov_var;             /**< multi-rotor drag measurement innovation variance (m/sec**2)**2 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] aux_vel_innov;         /**< auxiliary velocity measurement innovation (m/sec) */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] _padding0;
    };

    // The size of ULog_vehicle_attitude_s is 48 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
    public struct ULog_vehicle_attitude_s
    {
        /// <summary>
        /// 8 + 16 + 16 + 1 + 7 = 48 bytes.
        /// </summary>
        public ulong timestamp; /**< time since system start (microseconds) */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] q;          /**< quaternion, NED */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] delta_q_reset;          /**< amount by which quaternions has been reset in the last reset event */

        public byte quat_reset_counter; /**< quaternion reset counter */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] _padding0;			/**< required for logger */
    };

    // The size of ULog_vehicle_attitude_setpoint_s is 64 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
    public struct ULog_vehicle_attitude_setpoint_s
    {
        /// <summary>
        /// 8 + 16 + 16 + 12 + five 1-byte bools + 1 + 6 = 64 bytes.
        /// </summary>
        public ulong timestamp;
        public float roll_body;
        public float pitch_body;
        public float yaw_body;
        public float yaw_sp_move_rate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] q_d;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] thrust_body;
        /// <summary>
        /// U1 marshals the bool as one byte. The default 4-byte BOOL would push every later field
        /// out of place.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool q_d_valid;
        [MarshalAs(UnmanagedType.U1)]
        public bool roll_reset_integral;
        [MarshalAs(UnmanagedType.U1)]
        public bool pitch_reset_integral;
        [MarshalAs(UnmanagedType.U1)]
        public bool yaw_reset_integral;
        [MarshalAs(UnmanagedType.U1)]
        public bool fw_control_yaw;
        public byte apply_flaps;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] _padding0;
    };

    // The size of ULog_safety is 32 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
    public struct ULog_safety
    {
        public ulong timestamp;
        [MarshalAs(UnmanagedType.U1)]
        public bool safety_switch_available;	/**< Set to true if a safety switch is connected */
        [MarshalAs(UnmanagedType.U1)]
        public bool safety_off;			/**< Set to true if safety is off */
        [MarshalAs(UnmanagedType.U1)]
        public bool override_available;			/**< Set to true if the override feature is available */
        [MarshalAs(UnmanagedType.U1)]
        public bool override_enabled;			/**< Set to true if the safety switch was pressed 3 times in 1 second to override */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] _padding0;			/**< Padding field, explicitly added to make it consistent with all other ORB uOrb messages */
    };

    // The size of ULog_input_rc is 80 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 80)]
    public struct ULog_input_rc
    {
        public ulong timestamp;
        public ulong timestamp_last_signal;
        public uint channel_count;
        public int rssi;
        public ushort rc_lost_frame_count;
        public ushort rc_total_frame_count;
        public ushort rc_ppm_frame_length;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public ushort[] values; 
        [MarshalAs(UnmanagedType.U1)]
        public bool rc_failsafe;
        [MarshalAs(UnmanagedType.U1)]
        public bool rc_lost;
        public byte input_source;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] _padding0;
    };

    // The size of ULog_vehicle_air_data is 24 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    public struct ULog_vehicle_air_data
    {
        /// <summary>
        /// 8 + 4 × 4 = 24 bytes.
        /// </summary>
        public ulong timestamp;
        public float baro_alt_meter;
        public float baro_temp_celcius;
        public float baro_pressure_pa;
        public float rho;                    /**< air density */
    };

    // The size of ULog_vehicle_status is 88 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 88)]
    public struct ULog_vehicle_status
    {
        public ulong timestamp;

        public uint onboard_control_sensors_present;
        public uint onboard_control_sensors_enabled;
        public uint onboard_control_sensors_health;
        public byte nav_state;
        public byte arming_state;
        public byte hil_state;
        [MarshalAs(UnmanagedType.U1)]
        public bool failsafe;
        public byte system_type;
        public byte system_id;
        public byte component_id;
        [MarshalAs(UnmanagedType.U1)]
        public bool is_rotary_wing;
        [MarshalAs(UnmanagedType.U1)]
        public bool is_vtol;
        [MarshalAs(UnmanagedType.U1)]
        public bool vtol_fw_permanent_stab;
        [MarshalAs(UnmanagedType.U1)]
        public bool in_transition_mode;
        [MarshalAs(UnmanagedType.U1)]
        public bool in_transition_to_fw;
        [MarshalAs(UnmanagedType.U1)]
        public bool rc_signal_lost;
        public byte rc_input_mode;
        [MarshalAs(UnmanagedType.U1)]
        public bool data_link_lost;
        [MarshalAs(UnmanagedType.U1)]
        public bool high_latency_data_link_active;
        public byte data_link_lost_counter;
        [MarshalAs(UnmanagedType.U1)]
        public bool engine_failure;
        [MarshalAs(UnmanagedType.U1)]
        public bool mission_failure;
        public byte _padding0;
    };

    // The size of ULog_vehicle_global_position is 72 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 72)]
    public struct ULog_vehicle_global_position
    {
        public ulong timestamp;

        public double lat;
        public double lon;
        public float alt;
        public float delta_alt;

        public float vel_n;
        public float vel_e;
        public float vel_d;

        public float yaw;

        public float eph;
        public float epv;
        public float terrain_alt;
        public byte lat_lon_reset_counter;
        public byte alt_reset_counter;
        [MarshalAs(UnmanagedType.U1)]
        public bool terrain_alt_valid;
        [MarshalAs(UnmanagedType.U1)]
        public bool dead_reckoning;
    };

    // The size of ULog_vehicle_gps_position is 109 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 109)]
    public struct ULog_vehicle_gps_position
    {
        public ulong timestamp;
        public ulong time_utc_usec;
        public int lat;
        public int lon;
        public int alt;
        public int alt_ellipsoid;
        public float s_variance_m_s;
        public float c_variance_rad;
        public float eph;
        public float epv;
        public float hdop;
        public float vdop;
        public int noise_per_ms;
        public int jamming_indicator;
        public float vel_m_s;
        public float vel_n_m_s;
        public float vel_e_m_s;
        public float vel_d_m_s;
        public float cog_rad; /**< Course over ground (NOT heading, but direction of movement), -PI..PI, (radians) */
        public int timestamp_time_relative;
        public byte fix_type;
        [MarshalAs(UnmanagedType.U1)]
        public bool vel_ned_valid;
        public byte satellites_used;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] _padding0;
    };

    // The size of ULog_vehicle_magnetometer is 24 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    public struct ULog_vehicle_magnetometer
    {
        /// <summary>
        /// 8 + 12 + 4 = 24 bytes.
        /// </summary>
        public ulong timestamp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] magnetometer_ga;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] _padding0;

    };

    // The size of ULog_system_power is 24 in Bytes
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    public struct ULog_system_power
    {
        /// <summary>
        /// 8 + 4 + 4 + eight single-byte flags = 24 bytes.
        /// </summary>
        public ulong timestamp;
        public float    voltage5V_v;
        public float    voltage3V3_v;
        public byte     v3v3_valid;
        public byte     usb_connected;
        public byte     brick_valid;
        public byte     usb_valid;
        public byte     servo_valid;
        public byte     periph_5V_OC;
        public byte     hipower_5V_OC;
        public byte     _padding0;			/**< required for logger */
    };
    #endregion

    public class ULog
    {
        public ULog(){}

        // STUB
        public virtual void StoreData(Object data) { return; }

        /// <summary>
        /// Reads exactly the marshalled size of T. Near the end of the stream ReadBytes returns
        /// fewer bytes, and the array overload zero-fills the rest.
        /// </summary>
        private static T ByteToType<T>(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(Marshal.SizeOf(typeof(T)));

            return ByteToType<T>(bytes);
        }

        /// <summary>
        /// Builds a T from the first SizeOf(T) bytes. Shorter input is zero-padded, so missing
        /// trailing fields read as 0 or false; extra bytes past the struct size are ignored.
        /// </summary>
        private static T ByteToType<T>(byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(T));
            if (bytes.Length < size)
            {
                byte[] padded = new byte[size];
                Array.Copy(bytes, padded, bytes.Length);
                bytes = padded;
            }

            // Pinning keeps the array in place while PtrToStructure reads from its address.
            GCHandle pinnedPacket = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            T result = (T)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(T));
            pinnedPacket.Free();

            return result;
        }
        
        /// <summary>
        /// Decodes the whole file in one forward pass and calls StoreData once per 'D' message.
        /// Only topics announced earlier by an 'A' message with multi_id 0 become structs.
        /// </summary>
        public void FileOpen(string filename)
        {
            // This check must come before File.Exists, which returns false for a null or empty
            // name. Otherwise those names would raise FileLoadException instead of
            // ArgumentException.
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentException("Ulog Decoder: Filename is null or empty.");
            
            if (!File.Exists(filename))
                throw new FileLoadException("Ulog Decoder: Filename not exists.");

            using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
            {
                // Consumes the 16-byte file header; none of its fields steer the decoding below.
                ULog_file_header ulog_file_header = ByteToType<ULog_file_header>(reader);

                int message_count = 0;
                // -1 marks a topic that has no subscription. msg_id is a ushort, so -1 never
                // equals a real id.
                int _sensors = -1;
                int _gps = -1;
                int _innovations = -1;
                int _air_data = -1;
                int _magnetometer = -1;
                int _vehicle_global_position = -1;
                int _vehicle_status = -1;
                int _input_rc = -1;
                int _system_power = -1;
                int _camera_capture = -1;
                int _camera_trigger = -1;
                int _safety = -1;
                int _vehicle_attitude = -1;
                int _vehicle_attitude_setpoint = -1;

                // A header is read before the end-of-file check. A file holding only the file
                // header still yields one all-zero header: type '\0' and size 0 go to default and
                // consume nothing.
                while (true)
                {
                    message_count++;
                    // 3 bytes: a ushort size, then one type byte (the char marshals as one byte).
                    // msg_size excludes these 3 bytes.
                    ULog_message_header header = ByteToType<ULog_message_header>(reader);

                    switch (header.msg_type)
                    {
                        // B: bit message
                        case 'B':
                            {
                                // Consumes the 40-byte struct size, not msg_size; the stream stays
                                // aligned only when the two agree.
                                ULog_message_b ulog_message_b = ByteToType<ULog_message_b>(reader);
                                break;
                            }
                        // P: parameter message
                        case 'P':
                            {
                                ULog_message_p ulog_message_p = new ULog_message_p();
                                // Consumes 1 + key_len + 4 bytes whatever msg_size says.
                                ulog_message_p.key_len = (char)reader.ReadByte();
                                ulog_message_p.key = Array.ConvertAll(reader.ReadBytes(ulog_message_p.key_len), b => (char)b);
                                ulog_message_p.value = reader.ReadSingle();
                                break;
                            }
                        // M: info multiple message
                        case 'M':
                            {
                                // Skipped by msg_size so the next header is read at the right
                                // offset.
                                reader.ReadBytes(header.msg_size);
                                break;
                            }
                        // I: info message
                        case 'I':
                            {
                                ULog_message_i ulog_message_i = new ULog_message_i();
                                ulog_message_i.key_len = (char)reader.ReadByte();
                                ulog_message_i.key = Array.ConvertAll(reader.ReadBytes(ulog_message_i.key_len), b => (char)b);
                                // Removing the key and its length byte leaves the value, e.g. 25 -
                                // 16 - 1 = 8. Each byte widens to one char, so non-ASCII bytes
                                // never change the count consumed. A key_len above msg_size - 1
                                // gives a negative count, and ReadBytes throws.
                                ulog_message_i.value = Array.ConvertAll(reader.ReadBytes(header.msg_size - ulog_message_i.key_len - 1), b => (char)b);
                                break;
                            }
                        // F: Format definition for a ADDLOGGED_MSG
                        case 'F':
                            {
                                ULog_message_f ulog_message_f = new ULog_message_f();
                                ulog_message_f.format = Array.ConvertAll(reader.ReadBytes(header.msg_size), b => (char)b);
                                
                                string str = new String(ulog_message_f.format);
                                // The text must contain ':'. Without it IndexOf gives -1 and
                                // Substring throws.
                                string structName = str.Substring(0, str.IndexOf(":"));
                                str = str.Remove(0, str.IndexOf(":") + 1);
                                string converted = "public struct " + structName + "{" + str + "};";
                     
                                break;
                            }
                        // A: subscrition to a data multi_id, msg_id
                        // uint8 'A', uint16, multi_id, msg_id, char messahe_name
                        case 'A':
                            {
                                ULog_message_a ulog_message_a = new ULog_message_a();
                                ulog_message_a.multi_id = (char)reader.ReadByte();
                                ulog_message_a.msg_id = reader.ReadUInt16();
                                // msg_size counts the 1-byte multi_id and 2-byte msg_id. For
                                // "camera_capture" that is 3 + 14 = 17.
                                ulog_message_a.message_name = Array.ConvertAll(reader.ReadBytes(header.msg_size - 3), b => (char)b);

                                // Only instance 0 of a topic is mapped. 'D' messages of other
                                // instances reach StoreData as null.
                                if (ulog_message_a.multi_id != 0)
                                    break;
                                // A repeated name overwrites the earlier msg_id. Names not listed
                                // leave their 'D' messages undecoded.
                                switch (new String(ulog_message_a.message_name))
                                {
                                    case "sensor_combined":
                                        _sensors = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_gps_position":
                                        _gps = ulog_message_a.msg_id;
                                        break;
                                    case "ekf2_innovations":
                                        _innovations = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_air_data":
                                        _air_data = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_magnetometer":
                                        _magnetometer = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_global_position":
                                        _vehicle_global_position = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_status":
                                        _vehicle_status = ulog_message_a.msg_id;
                                        break;
                                    case "input_rc":
                                        _input_rc = ulog_message_a.msg_id;
                                        break;
                                    case "system_power":
                                        _system_power = ulog_message_a.msg_id;
                                        break;
                                    case "camera_capture":
                                        _camera_capture = ulog_message_a.msg_id;
                                        break;
                                    case "camera_trigger":
                                        _camera_trigger = ulog_message_a.msg_id;
                                        break;
                                    case "safety":
                                        _safety = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_attitude":
                                        _vehicle_attitude = ulog_message_a.msg_id;
                                        break;
                                    case "vehicle_attitude_setpoint":
                                        _vehicle_attitude_setpoint = ulog_message_a.msg_id;
                                        break;
                                }
                                break;
                            }
                        // D: Data is logged for msg_id and multi_id
                        case 'D':
                            {
                                ULog_message_d ulog_message_d = new ULog_message_d();

                                ulog_message_d.msg_id = reader.ReadUInt16();
                                // msg_size includes the 2-byte msg_id: 66 leaves 64 payload bytes
                                // for ULog_camera_capture.
                                ulog_message_d.data = reader.ReadBytes(header.msg_size - 2);

                                Object data = null;

                                // Ids are tested in this fixed order and the first match wins.
                                if (ulog_message_d.msg_id == _sensors)
                                {
                                    data = ByteToType<ULog_sensor_combined>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _gps)
                                {
                                    data = ByteToType<ULog_vehicle_gps_position>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _innovations)
                                {
                                    data = ByteToType<ULog_ekf2_innovations>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _air_data)
                                {
                                    data = ByteToType<ULog_vehicle_air_data>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _magnetometer)
                                {
                                    data = ByteToType<ULog_vehicle_magnetometer>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _vehicle_global_position)
                                {
                                    data = ByteToType<ULog_vehicle_global_position>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _vehicle_status)
                                {
                                    data = ByteToType<ULog_vehicle_status>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _input_rc)
                                {
                                    data = ByteToType<ULog_input_rc>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _system_power)
                                {
                                    data = ByteToType<ULog_system_power>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _camera_capture)
                                {
                                    data = ByteToType<ULog_camera_capture>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _camera_trigger)
                                {
                                    data = ByteToType<ULog_camera_trigger>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _safety)
                                {
                                    data = ByteToType<ULog_safety>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _vehicle_attitude)
                                {
                                    data = ByteToType<ULog_vehicle_attitude_s>(ulog_message_d.data);
                                }
                                else if (ulog_message_d.msg_id == _vehicle_attitude_setpoint)
                                {
                                    data = ByteToType<ULog_vehicle_attitude_setpoint_s>(ulog_message_d.data);
                                }
                                
                                // Called for every 'D' message, with null when the id maps to no
                                // struct.
                                StoreData(data);
                                break;
                            }
                        // L: logging message
                        case 'L':
                            {
                                ULog_message_l ulog_message_l = new ULog_message_l();
                                ulog_message_l.log_level = (char)reader.ReadByte();
                                ulog_message_l.timestamp = reader.ReadUInt64();
                                // 1-byte level + 8-byte timestamp = 9 bytes before the text.
                                ulog_message_l.message = Array.ConvertAll(reader.ReadBytes(header.msg_size - 9), b => (char)b);
                                break;
                            }
                        // O: Dropout message
                        case 'O':
                            {
                                reader.ReadBytes(header.msg_size);
                                break;
                            }
                        default:
                            {
                                // Unknown types are skipped by msg_size, which keeps the next
                                // header aligned.
                                reader.ReadBytes(header.msg_size);
                                break;
                            }
                    }
                    // A message that ends exactly at end of stream stops the loop. A truncated
                    // last body is cut short by ReadBytes, and the missing bytes read as zero.
                    if (reader.BaseStream.Position >= reader.BaseStream.Length) break;
                }
                
            }
            return;
        }
    }
}
#pragma warning restore CS0414
