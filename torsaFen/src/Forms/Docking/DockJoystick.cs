/*
 * A dockable "Camera Control" tool window that shows camera state and sends camera commands over
 * the MAVLink link. A 10 Hz WinForms timer reads the current-state object
 * (`MainView.MavInterface.MAV.cs`) and the shared `MainView.Colibri` camera flags, then recolours
 * the mode buttons, feeds pitch, roll and FOV to the on-screen joystick and prints the
 * ground-course coordinates. Each button handler first updates a flag in `MainView.Colibri` where
 * one applies, then sends one or more commands, so the next tick shows the new state. The
 * `isControlEnabled` setter enables or disables the button grid and joystick together, and only
 * when the value actually changes.
 */
using System;
using System.Windows.Forms;
using DarkUI.Docking;
using System.Drawing.Drawing2D;
using System.Threading;
using NextVisionControl.ColibriCamera;
using MAVLink;
using DarkUI.Config;
using System.Drawing;

namespace torsaFen.Forms.Docking
{
    partial class DockJoystick : DarkToolWindow
    {
        #region Private Members

        /// <summary>
        /// Starts as true so that setting `isControlEnabled` to false at the end of the constructor
        /// counts as a change and runs `ToggleUI`. The window therefore opens with the buttons and
        /// joystick disabled.
        /// </summary>
        private bool _isControlEnabled = true;

        #endregion
        #region Methods

        public DockJoystick()
        {
            // The designer controls must exist before the tooltips, colours and layout below touch
            // them.
            InitializeComponent();
            InitializeToolTips();
            
            // Replaces the designer's DimGray and Lime with the DarkUI theme colours.
            onScreenJoystickControl.BackColor = Colors.DarkBackground;
            onScreenJoystickControl.RayColor = Colors.LightBlueBorder;

            // Gives each button column an equal percentage, using integer division: 100 / 3 = 33.
            // It also makes the joystick panel square, so a 238-pixel width gives a 238-pixel
            // height.
            updateActionsGrid();

            nvFeedBack = new System.Windows.Forms.Timer();
            // A WinForms timer raises Tick on the UI thread, so `nvFeedBackTick` can set control
            // properties directly; 100 ms gives 10 ticks per second.
            nvFeedBack.Interval = 100; // 10Hz
            nvFeedBack.Tick += nvFeedBackTick;
            nvFeedBack.Start();

            // Starting colours only; the first tick with a connected camera repaints every button.
            BTN_CamModeCalIR.BackColor = Colors.LightBackground;
            BTN_CamModeDayIR.BackColor = Colors.LightBackground;

            // Ends in the disabled state; the tick enables the controls once `NV_Connected`
            // reports true.
            isControlEnabled = false;
        }

        #endregion

        #region private void methods

        private void nvFeedBackTick(object sender, EventArgs e) {
            // `IsOnDock` is true only while the window has a parent, so a closed or undocked
            // window does no work. When the camera is not connected, the controls are disabled and
            // only the joystick is redrawn.
            if (MainView.MavInterface.BaseStream.IsOpen && IsOnDock) {
                isControlEnabled = MainView.MavInterface.MAV.cs.NV_Connected;
                if (isControlEnabled) {


                    #region >> Mode Buttons

                    // The mode is compared as an int against the `NvSystemModes` values, so at
                    // most one of the three mode buttons turns green.
                    int curCameraMode = MainView.MavInterface.MAV.cs.NV_Mode;

                    BTN_CamModeStow.BackColor = curCameraMode == (int)NvSystemModes.Stow ? Color.Green : Colors.LightBackground;
                    BTN_CamModePilot.BackColor = curCameraMode == (int)NvSystemModes.Pilot ? Color.Green : Colors.LightBackground;
                    BTN_CamModeObserve.BackColor = curCameraMode == (int)NvSystemModes.Observe ? Color.Green : Colors.LightBackground;

                    // Recording
                    BTN_CamModeRec.BackColor = MainView.MavInterface.MAV.cs.NV_RecState == 1 ? Color.Red : Colors.LightBackground;

                    // IR, Day
                    BTN_CamModeDayIR.BackColor = MainView.MavInterface.MAV.cs.NV_SensorState == 1 ? Color.Red : Colors.LightBackground;
                    
                    // Derotation
                    BTN_Derotation.BackColor = MainView.Colibri.Camera.SetDerotation == true ? Color.Orange : Colors.LightBackground;

                    // AutoTracking
                    BTN_AutoTracking.BackColor = MainView.Colibri.CameraControl.DoAutoTracking == true ? Color.Orange : Colors.LightBackground;

                    // IR Calibration
                    BTN_CamModeCalIR.BackColor = Colors.LightBackground; 

                    #endregion
                    

                    // These values only change what the joystick control draws; `Refresh` below
                    // repaints it at once.
                    onScreenJoystickControl.CamPitch = MainView.MavInterface.MAV.cs.NV_Pitch;
                    onScreenJoystickControl.CamRoll = MainView.MavInterface.MAV.cs.NV_Roll;
                    onScreenJoystickControl.CamFOV = MainView.MavInterface.MAV.cs.NV_FOV;


                    // Ground Course
                    GND_CRS_Lat_Value.Text = string.Format("{0:F5}", MainView.MavInterface.MAV.cs.gndCrsLat).Replace(',', '.');
                    // F5 always gives five decimals. The replace turns a comma decimal separator
                    // from the current culture into a dot, so 47,12345 is shown as 47.12345.
                    GND_CRS_Lon_Value.Text = string.Format("{0:F5}", MainView.MavInterface.MAV.cs.gndCrsLon).Replace(',', '.');
                    GND_CRS_Alt_Value.Text = string.Format("{0:F5}", MainView.MavInterface.MAV.cs.gndCrsAlt).Replace(',', '.');



                }

                // Redraws the joystick on every tick while the link is open and the window is
                // docked, even when the controls are disabled.
                onScreenJoystickControl.Refresh();
            }
        }
        #endregion

        #region Event Handlers

        private void BTN_CamModeStow_Click(object sender, EventArgs e)
        {
            // Every handler except auto-tracking returns silently while the link stream is closed.
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // The mode is stored in the shared camera object first, and the command then reads
                // it back as its float parameter.
                MainView.Colibri.Camera.CameraMode = NvSystemModes.Stow;
                float p1 = (float)MainView.Colibri.Camera.CameraMode;
                // Sends the mode change first, then `NV_CENTER`.
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 0.0f, p1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_CENTER, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. CamStow_Click", ex); }
        }

        private void BTN_CamModeObserve_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // Same sequence as Stow, with the Observe mode value.
                MainView.Colibri.Camera.CameraMode = NvSystemModes.Observe;
                float p1 = (float)MainView.Colibri.Camera.CameraMode;
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 0.0f, p1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_CENTER, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. CamStow_Click", ex); }
        }

        private void BTN_CamModePilot_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                MainView.Colibri.Camera.CameraMode = NvSystemModes.Pilot;
                // Unlike Stow and Observe, the second parameter is the stored `PilotAngle`, not
                // the mode value.
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 26.0f, MainView.Colibri.Camera.PilotAngle, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_CENTER, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. CamPilot_Click", ex); }
        }

        private void BTN_CamModeDayIR_Click(object sender, EventArgs e) {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;

            // The shared flag is flipped before sending, and the tick colours this button from the
            // reported `NV_SensorState`, not from this flag.
            MainView.Colibri.Camera.SetIrDayStatus = !MainView.Colibri.Camera.SetIrDayStatus;
            float p1 = MainView.Colibri.Camera.SetIrDayStatus ? 1.0f : 0.0f;
            try {
                // The stored `ThermalColorType` is sent first, then the toggled Day/IR value as 1
                // or 0.
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 15, (float)MainView.Colibri.Camera.ThermalColorType, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
                
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 3, p1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            } catch (Exception ex) { MainView.log.Info("DockJoystick. CamIR_Click", ex); }

            
        }

        private void BTN_CamModeRec_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            
            // Same toggle-then-send pattern as Day/IR; the tick colours the button from
            // `NV_RecState`.
            MainView.Colibri.Camera.SetRecordStatus = !MainView.Colibri.Camera.SetRecordStatus;
            float p1 = MainView.Colibri.Camera.SetRecordStatus ? 1.0f : 0.0f;
            try
            {
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 2, p1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. CamRec_Click", ex); }
        }
        private void BTN_CamModeCalIR_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // A one-shot command with no state kept; the tick always resets this button's
                // colour.
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 11, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. CamCalIR_Click", ex); }
        }

        private void BTN_Derotation_Click(object sender, EventArgs e) {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try {
                // The tick colours this button orange from this same flag, so the button reflects
                // the local value, not a reported one.
                MainView.Colibri.Camera.SetDerotation = !MainView.Colibri.Camera.SetDerotation;
                float p1 = MainView.Colibri.Camera.SetDerotation ? 1.0f : 0.0f;
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 18, p1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            } catch (Exception ex) { MainView.log.Info("DockJoystick. CamDerotation_Click", ex); }
        }

        private void BTN_Snapshot_Click(object sender, EventArgs e) {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try {
                // A one-shot command with no stored state.
                MainView.MavInterface.doCommandFast(MAV_CMD.NV_COMMAND_SET, 1, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
            } catch (Exception ex) { MainView.log.Info("DockJoystick. CamSnapshot_Click", ex); }
        }

        private void BTN_AutoTracking_Click(object sender, EventArgs e) {
            // Only flips the shared flag; nothing is sent from here, and the tick shows the new
            // value in orange.
            MainView.Colibri.CameraControl.DoAutoTracking = !MainView.Colibri.CameraControl.DoAutoTracking;
        }

        private void BTN_PayloadOn_Click(object sender, EventArgs e) {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // `doCommand` runs on a thread-pool thread instead of the UI thread; the
                // surrounding try only covers queuing the work item.
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(object state) {
                    MainView.MavInterface.doCommand(MAVLink.MAV_CMD.AUTOPILOT_REBOOT, 1, 0, 0, 0, 0, 0, 0);
                });
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. PayloadOn_Click", ex); }
        }

        private void BTN_PayloadOff_Click(object sender, EventArgs e) {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // Same as power on, with 0 instead of 1 as the first parameter.
                System.Threading.ThreadPool.QueueUserWorkItem(delegate (object state) {
                    MainView.MavInterface.doCommand(MAVLink.MAV_CMD.AUTOPILOT_REBOOT, 0, 0, 0, 0, 0, 0, 0);
                });
            }
            catch (Exception ex) { MainView.log.Info("DockJoystick. PayloadOff_Click", ex); }
        }
        #endregion

        /// <summary>
        /// Recomputes the grid and keeps the joystick panel's height equal to its width after every
        /// resize.
        /// </summary>
        private void DockJoystick_Resize(object sender, EventArgs e) {
            updateActionsGrid();
        }
    }
}
