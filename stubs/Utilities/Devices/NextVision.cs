// Stand-in for the NextVision gimbal camera + joystick SDK (NextVisionControl): camera and joystick state, the
// joystick configuration file, and no joystick reader (none is attached here, so gotJoystickUpdate is never raised).
// Gimbal commands and reports go over MAVLink in the program.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NextVisionControl.ColibriCamera
{
    /// <summary>The gimbal's system modes, numbered as its system report gives them.</summary>
    public enum NvSystemModes
    {
        Stow = 0,
        Observe = 4,
        Pilot = 8,
        TRACKING = 10
    }
}

namespace NextVisionControl
{
    public class NextVision
    {
        public enum INPUT_TYPE { USB_JOYSTICK, COM_JOYSTICK }

        /// <summary>Camera functions a joystick button can be given.</summary>
        public enum BUTTONS
        {
            ZOOM_IN, ZOOM_OUT, DAY_IR, NUC, WHITE_BLACK, SNAPSHOT, RECORD, REPOSITION, BEST_IN_TEST, TRACKING,
            SWITCH_MODES, STOW_MODE, PILOT_MODE, OBSERVE_MODE, GRR_MODE, HOLD_COORDINATE
        }

        /// <summary>Lets code that imports NextVision's members write ColibriCamera.NvSystemModes.X.</summary>
        public static class ColibriCamera
        {
            public static class NvSystemModes
            {
                public const global::NextVisionControl.ColibriCamera.NvSystemModes Stow = global::NextVisionControl.ColibriCamera.NvSystemModes.Stow;
                public const global::NextVisionControl.ColibriCamera.NvSystemModes Observe = global::NextVisionControl.ColibriCamera.NvSystemModes.Observe;
                public const global::NextVisionControl.ColibriCamera.NvSystemModes Pilot = global::NextVisionControl.ColibriCamera.NvSystemModes.Pilot;
            }
        }

        public class CameraState
        {
            public global::NextVisionControl.ColibriCamera.NvSystemModes CameraMode;
            public int PilotAngle;        // degrees down in Pilot mode
            public int ThermalColorType;
            public int SharpnessDay;
            public int SharpnessIR;
        }

        public class JoystickState
        {
            public const int NoButton = 12; // "None" in the button lists (buttons 1..12 are 0..11)
            public int[] m_iJoystickButtonsSelect = Enumerable.Repeat(NoButton, Enum.GetValues(typeof(BUTTONS)).Length).ToArray();
            public int[] m_iJoystickButtonsStatus = new int[Enum.GetValues(typeof(BUTTONS)).Length]; // 1 = pressed
            public int m_iJoystickAxisX = 0, m_iJoystickAxisY = 1;
            public int m_iJoystickRollReverse = 1, m_iJoystickPitchReverse = 1;
            public int m_iJoystickRoll, m_iJoystickPitch;
        }

        public CameraState Camera { get; } = new CameraState();
        public JoystickState Joystick { get; } = new JoystickState();

        public int InputMode { get; set; } = (int)INPUT_TYPE.USB_JOYSTICK;
        public int JoystickID { get; set; }
        public string PELCO_Port { get; set; } = "";
        public int MaxRepositionDistance { get; set; } = 100;
        public bool DoAutoTracking { get; set; }

        /// <summary>Raised when the joystick reader has new axes or buttons; there is no reader here.</summary>
        public event EventHandler gotJoystickUpdate;

        /// <summary>Starts reading the joystick; throws, as no joystick is attached to this stand-in.</summary>
        public void InitInputInterface(INPUT_TYPE type)
        {
            throw new InvalidOperationException("NextVision: no " + (type == INPUT_TYPE.USB_JOYSTICK ? "USB" : "PELCO serial") + " joystick attached");
        }

        public void StopJoystickThread() { }

        /// <summary>Looks for USB joysticks; there are none here.</summary>
        public void getUsbJoysticks() { }

        public void setUsbJoystickId(uint id) { JoystickID = (int)id; }

        // A relative file name is taken in the program's data folder Documents/torsaFen.
        static string FullPath(string file) { return Path.Combine(Utilities.Settings.GetDataDirectory(), file); }

        public void SaveConfiguration(string file)
        {
            new XElement("NextVision",
                new XElement("InputMode", InputMode), new XElement("JoystickID", JoystickID), new XElement("PELCO_Port", PELCO_Port),
                new XElement("MaxRepositionDistance", MaxRepositionDistance), new XElement("DoAutoTracking", DoAutoTracking),
                new XElement("PilotAngle", Camera.PilotAngle), new XElement("ThermalColorType", Camera.ThermalColorType),
                new XElement("SharpnessDay", Camera.SharpnessDay), new XElement("SharpnessIR", Camera.SharpnessIR),
                new XElement("AxisX", Joystick.m_iJoystickAxisX), new XElement("AxisY", Joystick.m_iJoystickAxisY),
                new XElement("RollReverse", Joystick.m_iJoystickRollReverse), new XElement("PitchReverse", Joystick.m_iJoystickPitchReverse),
                new XElement("Buttons", string.Join(",", Joystick.m_iJoystickButtonsSelect))).Save(FullPath(file));
        }

        /// <summary>Reads what SaveConfiguration wrote; without the file the defaults stay.</summary>
        public void RestoreConfiguration(string file)
        {
            string path = FullPath(file);
            if (!File.Exists(path))
                return;
            var root = XElement.Load(path);
            Func<string, int, int> get = (name, def) => { int v; return int.TryParse((string)root.Element(name), out v) ? v : def; };
            InputMode = get("InputMode", InputMode);
            JoystickID = get("JoystickID", JoystickID);
            PELCO_Port = (string)root.Element("PELCO_Port") ?? PELCO_Port;
            MaxRepositionDistance = get("MaxRepositionDistance", MaxRepositionDistance);
            DoAutoTracking = (bool?)root.Element("DoAutoTracking") ?? DoAutoTracking;
            Camera.PilotAngle = get("PilotAngle", Camera.PilotAngle);
            Camera.ThermalColorType = get("ThermalColorType", Camera.ThermalColorType);
            Camera.SharpnessDay = get("SharpnessDay", Camera.SharpnessDay);
            Camera.SharpnessIR = get("SharpnessIR", Camera.SharpnessIR);
            Joystick.m_iJoystickAxisX = get("AxisX", Joystick.m_iJoystickAxisX);
            Joystick.m_iJoystickAxisY = get("AxisY", Joystick.m_iJoystickAxisY);
            Joystick.m_iJoystickRollReverse = get("RollReverse", Joystick.m_iJoystickRollReverse);
            Joystick.m_iJoystickPitchReverse = get("PitchReverse", Joystick.m_iJoystickPitchReverse);
            var buttons = ((string)root.Element("Buttons") ?? "").Split(',');
            for (int i = 0; i < buttons.Length && i < Joystick.m_iJoystickButtonsSelect.Length; i++)
            {
                int button;
                if (int.TryParse(buttons[i], out button))
                    Joystick.m_iJoystickButtonsSelect[i] = button;
            }
        }
    }
}
