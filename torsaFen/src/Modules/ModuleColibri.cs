using System;
using MAVLink;
using NextVisionControl;
using NextVisionControl.ColibriCamera;

namespace torsaFen.Modules
{
    // Camera control of the NextVision Colibri gimbal: the camera state the program sets and the gimbal reports,
    // and the NextVision joystick, whose axes UpdateCamera sends to the gimbal as rates over MAVLink.
    public class ModuleColibri
    {
        // NV_COMMAND_SET command id for joystick rates: p2 = pan rate, p3 = tilt rate, each -1..1 of full rate
        public const float NvCommandRates = 4;

        /// <summary>
        /// The Set* flags and the mode are what the program requests; camYaw, camPitch and camFOV
        /// are what the gimbal reports.
        /// </summary>
        public class ColibriCameraState
        {
            public NvSystemModes CameraMode;
            public float PilotAngle;
            public int ThermalColorType;
            public bool SetIrDayStatus;
            public bool SetRecordStatus;
            public bool SetDerotation;
            public float camYaw, camPitch, camFOV; // as the gimbal's system report gives them
        }

        // The NextVision SDK with the gimbal angles last reported.
        public class ColibriCameraControl : NextVision
        {
            internal ColibriCameraState State;
            public float getCameraPitch { get { return State.camPitch; } }
            public float getCameraRoll { get { return State.camYaw; } }
            public float getCameraFOV { get { return State.camFOV; } }
        }

        public ColibriCameraState Camera { get; } = new ColibriCameraState();
        public ColibriCameraControl CameraControl { get; }
        public bool IsCameraControlEnabled { get; private set; }

        public ModuleColibri()
        {
            // State is the same object as Camera, so the getters read whatever is written to
            // Camera.
            CameraControl = new ColibriCameraControl { State = Camera };
            LoadConfiguration();
        }

        // joystick.xml, as the gimbal configuration dialog saves it
        private void LoadConfiguration()
        {
            // Copies PilotAngle and ThermalColorType from the restored SDK settings. If reading
            // fails, the warning is logged and the previous values stay.
            try
            {
                CameraControl.RestoreConfiguration("joystick.xml");
                Camera.PilotAngle = CameraControl.Camera.PilotAngle;
                Camera.ThermalColorType = CameraControl.Camera.ThermalColorType;
            }
            catch (Exception ex) { MainView.log.Warning("Colibri: joystick configuration not read.", ex); }
        }

        public void EnableCameraControl()
        {
            // Reloaded on every enable, so settings saved by the dialog since construction apply.
            LoadConfiguration();
            // Set before the joystick starts and left true if the start fails.
            IsCameraControlEnabled = true;
            try
            {
                CameraControl.InitInputInterface((NextVision.INPUT_TYPE)CameraControl.InputMode);
            }
            catch (Exception ex)
            {
                MainView.log.Warning("Colibri: joystick not started.", ex);
                MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[WARN]:\t" + ex.Message);
            }
        }

        public void DisableCameraControl()
        {
            CameraControl.StopJoystickThread();
            IsCameraControlEnabled = false;
        }

        // Sends the joystick's axes (0..1024, centre 512) as gimbal rates.
        public void UpdateCamera(MAVLinkInterface mav)
        {
            // Nothing is sent while control is off or the link's stream is closed.
            if (!IsCameraControlEnabled || !mav.BaseStream.IsOpen)
                return;
            NextVision.JoystickState joystick = CameraControl.Joystick;
            // Axis 0..1024 maps to -1..1 and is multiplied by the reverse value, e.g. 768 gives
            // 0.5, and with a reverse value of -1 gives -0.5.
            float pan = (joystick.m_iJoystickRoll - 512) / 512f * joystick.m_iJoystickRollReverse;
            float tilt = (joystick.m_iJoystickPitch - 512) / 512f * joystick.m_iJoystickPitchReverse;
            // p1 selects the rates command (4), p2 is pan and p3 is tilt; the rest are unused and
            // sent as 0.
            mav.doCommandFast(MAV_CMD.NV_COMMAND_SET, NvCommandRates, pan, tilt, 0, 0, 0, 0);
        }
    }
}
