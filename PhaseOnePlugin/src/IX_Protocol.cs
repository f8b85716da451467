using System;
using MAVLink;
using System.Windows.Forms;
using torsaFen;

namespace PhaseOnePlugin
{
    /// <summary>
    /// Utility class for setting the state of the camera and
    /// capturing pictures
    /// </summary>
    public static class IX_Protocol
    {
        /// <summary>
        /// Set up the camera configuration parameters:
        /// 1. Set up mode
        /// 2. Set up shutter speed (IX, 1/x)
        /// 3. Set up aperture (IX, f/(x/10.0))
        /// 4. Set up ISO (IX, 25-1600)
        /// 5. Set up exposure type
        /// 
        /// Reference:
        /// Mavlink messages (ID: 154)
        /// </summary>
        public static void DoSendConfigure(MAVLinkInterface mavInterface, IX_EXPOSURE_MODE mode, ushort shutter_speed, byte aperture, byte iso, byte exposure_type)
        {
            // A null interface returns without sending anything, here and in every method below.
            if (mavInterface == null) return;

            mavlink_digicam_configure_t configure = new mavlink_digicam_configure_t()
            {
                mode = (byte)mode,
                shutter_speed = shutter_speed,
                aperture = aperture,
                iso = iso,
                exposure_type = exposure_type
            };
            // Sent as a raw packet with no acknowledgement awaited. Fields not set above stay at
            // their default of zero.
            mavInterface.sendPacket((int)MAVLINK_MSG_ID.DIGICAM_CONFIGURE, configure, false, false);
        }

        /// <summary>
        /// Sets the camera to take a picture/shoot 
        /// 
        /// Mavlink reference:
        ///     Command: MAV_CMD_DO_DIGICAM_CONTROL
        ///         Command ID: 203
        /// </summary>
        public static void DoTriggerCamera(MAVLinkInterface mavInterface)
        {
            if (mavInterface == null) return;

            // Failures are written to the vehicle message list instead of rethrown. Callers run
            // this on a pool thread, where an unhandled exception would end the process.
            try { mavInterface.doCommandFast(MAV_CMD.DO_DIGICAM_CONTROL, 0, 0, 0, 0, 1, 0, 1, false); }
            catch { mavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tCamera trigger command failed"); return; }
        }

        public static void DoSetCameraFocus(MAVLinkInterface mavInterface, float focusDistance)
        {
            if (mavInterface == null) return;

            try
            {
                mavInterface.doCommandFast(MAV_CMD.SET_CAMERA_FOCUS, 3, focusDistance, 0, 0, 0, 0, 0, false);
                // Logged only when doCommandFast returned without throwing.
                mavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSet camera focus succeed.");
            }
            catch { mavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tSet camera focus command failed"); return; }
        }

        /// <summary>
        /// Formats the camera's SD card
        /// </summary>
        public static void DoFormatSdCard(MAVLinkInterface mavInterface)
        {
            if (mavInterface == null) return;

            try
            {
                // A false result from doCommand is turned into an exception so the same catch logs
                // it.
                if (!mavInterface.doCommand(MAV_CMD.PAYLOAD_FORMAT_STORAGE, float.NaN, 87342f, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, false)) throw new Exception();
            }
            catch { mavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[PH1]:\tSD Card format command failed."); return; }
        }

        /// <summary>
        /// Byte-backed so the (byte)mode cast in DoSendConfigure is lossless.
        /// </summary>
        public enum IX_EXPOSURE_MODE : byte    // Keep as bytes due to mavlink protocol ref.
        {
            MANUAL_MODE = 0,
            AUTO_MODE
        }

    }
}
