/*
 * Edits the gimbal's joystick button bindings, axis choices, input device and camera settings, all
 * held in one NextVision object that is loaded from joystick.xml at construction and written back
 * on save. The constructor restores the configuration, starts the input interface for the stored
 * mode and copies stored values into the controls. Only when the form is first shown does
 * HookEvents fill the button lists and attach handlers that write each control change straight
 * into that object, so restoring the UI does not write back into it. While the form is open,
 * joystick update events refresh a live view of the axes, buttons and camera mode through
 * UpdateUI. Saving validates the combo boxes inside the group boxes and writes the file only if
 * all of them pass. Closing the form, by button or otherwise, stops the joystick thread and
 * detaches UpdateUI.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Forms;
using torsaFen.SeldaTra;
using NextVisionControl;
using static NextVisionControl.NextVision;

namespace torsaFen.Forms
{
    /// <summary>
    /// Each instance builds its own NextVision object, so every edit stays in that object until
    /// SaveConfiguration writes it out.
    /// </summary>
    internal class NextVisionConfig : DarkForm
    {
        /// <summary>
        /// Holds every setting this form edits; handlers write into it directly, and nothing is
        /// persisted until BTN_SaveConfig_Click saves it.
        /// </summary>
        private NextVision m_NextVision = new NextVision();

        /// <summary>
        /// Result of the last validation pass: BTN_SaveConfig_Click resets it to true, and
        /// ValidateFields clears it for any control that fails.
        /// </summary>
        private bool allTestsPassed = true;
        public NextVisionConfig()
        {
            InitializeComponent();
            // Overrides the TopMost = true set inside InitializeComponent, so the dialog does not
            // stay above other windows; the MouseEnter handler below brings it forward instead.
            TopMost = false;

            InitTooltips();  //Set Gimbal property form Tooltips

            // Must run before the switch and before RestoreUIFromConfig, since both read InputMode
            // and the other values loaded from this file.
            m_NextVision.RestoreConfiguration("joystick.xml");

            try {
            // InputMode is stored as an int, and any value other than the two known input types
            // falls back to USB. A failure to open the device is only logged, so the form still
            // opens with the stored settings.
            switch (m_NextVision.InputMode)
            {
                case (int)INPUT_TYPE.USB_JOYSTICK:
                    m_NextVision.InitInputInterface(INPUT_TYPE.USB_JOYSTICK);
                    break;
                case (int)INPUT_TYPE.COM_JOYSTICK:
                    m_NextVision.InitInputInterface(INPUT_TYPE.COM_JOYSTICK);
                    break;
                default:
                    m_NextVision.InitInputInterface(INPUT_TYPE.USB_JOYSTICK);
                    break;
            }
            } catch (Exception ex) { MainView.log.Error("NextVisionConfig: Init input interface failed.", ex); }

            // Lists the serial ports present right now; CMB_ComJoystickPort_Click refreshes this
            // list each time the box is clicked.
            CMB_ComJoystickPort.Items.AddRange(SerialPort.GetPortNames());

            // The list position is the axis number stored in the joystick settings: index 0 is
            // AxisX and index 5 is AxisV, so a stored m_iJoystickAxisY of 1 shows AxisY.
            object[] axis = new object[] { "AxisX", "AxisY", "AxisZ", "AxisR", "AxisU", "AxisV" };
            CMB_AxisXSelect.Items.AddRange(axis);
            CMB_AxisYSelect.Items.AddRange(axis);
            CMB_AxisXSelect.SelectedIndex = m_NextVision.Joystick.m_iJoystickAxisX;
            CMB_AxisYSelect.SelectedIndex = m_NextVision.Joystick.m_iJoystickAxisY;

            // Sharpness levels are also stored by list position: 0 is no boost, 1 is low and 2 is
            // high.
            object[] items = new object[] { "No boost", "Low boost", "High boost" };
            CMB_Sharpness_Day.Items.AddRange(items);
            CMB_Sharpness_IR.Items.AddRange(items);

            // Runs before HookEvents, which is called on Shown, so the values set here do not fire
            // the lambdas that write back into m_NextVision. The button combos have no items yet,
            // so their Text is set directly.
            RestoreUIFromConfig();

            // bring form to front
            MouseEnter += (sender, e) => Activate();
        }

        /// <summary>
        /// Copies stored values into the controls. Range checks stop out-of-range stored values
        /// from reaching a control that would reject them; such values either fall back to a
        /// default or leave the designer value in place.
        /// </summary>
        private void RestoreUIFromConfig()
        {
            // Button slots are stored as 0-based indices and shown 1-based, and any stored value
            // of 12 or more shows as None, matching the None entry at index 12 of the list
            // HookEvents adds. Example: a stored 4 shows '5', while a stored 12 gives 13, which is
            // not below 13, so it shows 'None'.
            CMB_ZoomIN.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_IN] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_IN] + 1).ToString() : "None";
            CMB_ZoomOUT.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_OUT] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_OUT] + 1).ToString() : "None";
            CMB_DayIR.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.DAY_IR] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.DAY_IR] + 1).ToString() : "None";
            CMB_NUC.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.NUC] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.NUC] + 1).ToString() : "None";
            CMB_WhiteHot.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.WHITE_BLACK] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.WHITE_BLACK] + 1).ToString() : "None";
            CMB_Snapshot.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SNAPSHOT] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SNAPSHOT] + 1).ToString() : "None";
            CMB_Record.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.RECORD] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.RECORD] + 1).ToString() : "None";
            CMB_Reposition.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.REPOSITION] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.REPOSITION] + 1).ToString() : "None";
            // MaxDistanceUpDown accepts 50 to 2000, so a stored value outside that range, such as
            // 3000 or 0, is replaced by 50 rather than raising an exception.
            if ((decimal)m_NextVision.MaxRepositionDistance <= MaxDistanceUpDown.Maximum && (decimal)m_NextVision.MaxRepositionDistance >= MaxDistanceUpDown.Minimum)
                MaxDistanceUpDown.Value = m_NextVision.MaxRepositionDistance;
            else
                MaxDistanceUpDown.Value = 50;
            CMB_BIT.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.BEST_IN_TEST] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.BEST_IN_TEST] + 1).ToString() : "None";
            CMB_Tracking.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.TRACKING] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.TRACKING] + 1).ToString() : "None";
            CMB_CameraMode.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SWITCH_MODES] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SWITCH_MODES] + 1).ToString() : "None";
            // The pilot angle is cast to int and applied only when it lies within -90 to 90;
            // otherwise the designer default of 35 stays. If the stored angle is fractional, such
            // as 37.8, it shows as 37.
            if ((decimal)(int)m_NextVision.Camera.PilotAngle <= PilotAngleUpDown.Maximum && (decimal)(int)m_NextVision.Camera.PilotAngle >= PilotAngleUpDown.Minimum)
                PilotAngleUpDown.Value = (int)m_NextVision.Camera.PilotAngle;
            CMB_Stow.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.STOW_MODE] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.STOW_MODE] + 1).ToString() : "None";
            CMB_Pilot.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.PILOT_MODE] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.PILOT_MODE] + 1).ToString() : "None";
            CMB_Observe.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.OBSERVE_MODE] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.OBSERVE_MODE] + 1).ToString() : "None";
            CMB_GRR.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.GRR_MODE] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.GRR_MODE] + 1).ToString() : "None";
            CMB_HoldCoordinate.Text = m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.HOLD_COORDINATE] + 1 < 13 ? (m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.HOLD_COORDINATE] + 1).ToString() : "None";

            // Only a positive stored value counts as reversed, so 0 and -1 both show unchecked.
            // When this line changes Checked, the designer-wired CheckedChanged handler runs and
            // stores 1 or -1.
            if (m_NextVision.Joystick.m_iJoystickRollReverse > 0)
                CHB_JoyReverseX.Checked = true;
            else
                CHB_JoyReverseX.Checked = false;
            if (m_NextVision.Joystick.m_iJoystickPitchReverse > 0)
                CHB_JoyReverseY.Checked = true;
            else
                CHB_JoyReverseY.Checked = false;

            // Setting Checked from code raises no Click event, so the radio Click handlers do not
            // reinitialise the input here. Unknown modes show USB, matching the constructor's
            // fallback.
            switch (m_NextVision.InputMode)
            {
                case (int)INPUT_TYPE.USB_JOYSTICK:
                    RB_USBJoystick.Checked = true;
                    break;
                case (int)INPUT_TYPE.COM_JOYSTICK:
                    RB_COMJoystick.Checked = true;
                    break;
                default:
                    RB_USBJoystick.Checked = true;
                    break;
            }
            // Restores the saved port name even if that port is not in the current list;
            // ValidateFields then flags it on save while the COM option is selected.
            CMB_ComJoystickPort.Text = m_NextVision.PELCO_Port;
            // Shown as JOYSTICKID followed by the stored number. CMB_JoyDevId is skipped by
            // validation, so this text need not be one of its items.
            CMB_JoyDevId.Text = "JOYSTICKID" + m_NextVision.JoystickID.ToString();
            CHB_Autotracking.Checked = m_NextVision.DoAutoTracking;
            // CMB_ThermalColorMode has four designer items, so stored values 0 to 3 are selected
            // and values of 4 or more leave the box as it was.
            if ((int)m_NextVision.Camera.ThermalColorType < CMB_ThermalColorMode.Items.Count)
                CMB_ThermalColorMode.SelectedIndex = (int)m_NextVision.Camera.ThermalColorType;
            if ((int)m_NextVision.Camera.SharpnessDay < CMB_Sharpness_Day.Items.Count)
                CMB_Sharpness_Day.SelectedIndex = (int)m_NextVision.Camera.SharpnessDay;
            if ((int)m_NextVision.Camera.SharpnessIR < CMB_Sharpness_IR.Items.Count)
                CMB_Sharpness_IR.SelectedIndex = (int)m_NextVision.Camera.SharpnessIR;
        }

        /// <summary>
        /// Runs once, from the Shown handler. Fills each button combo with '1' to '12' plus 'None'
        /// and attaches lambdas that store each SelectedIndex as the slot number, so index 0 means
        /// button 1 and index 12 means None.
        /// </summary>
        private void HookEvents()
        {
            // Live preview subscription, removed again in BTN_Close_Click, BTN_SaveConfig_Click
            // and NextVisionConfig_FormClosing.
            m_NextVision.gotJoystickUpdate += UpdateUI;

            // The order of these items matters: SelectedIndex is stored unchanged, and
            // RestoreUIFromConfig turns it back into this same text by adding one, with 12 shown
            // as None.
            object[] items = new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "None" };

            CMB_ZoomIN.Items.AddRange(items);
            // The same pattern repeats for each button combo below; only the BUTTONS slot differs.
            CMB_ZoomIN.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_IN] = (sender as ComboBox).SelectedIndex;
            };
            CMB_ZoomOUT.Items.AddRange(items);
            CMB_ZoomOUT.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.ZOOM_OUT] = (sender as ComboBox).SelectedIndex;
            };

            CMB_DayIR.Items.AddRange(items);
            CMB_DayIR.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.DAY_IR] = (sender as ComboBox).SelectedIndex;
            };
            CMB_NUC.Items.AddRange(items);
            CMB_NUC.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.NUC] = (sender as ComboBox).SelectedIndex;
            };
            CMB_WhiteHot.Items.AddRange(items);
            CMB_WhiteHot.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.WHITE_BLACK] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Snapshot.Items.AddRange(items);
            CMB_Snapshot.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SNAPSHOT] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Record.Items.AddRange(items);
            CMB_Record.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.RECORD] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Reposition.Items.AddRange(items);
            CMB_Reposition.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.REPOSITION] = (sender as ComboBox).SelectedIndex;
            };
            // MaxDistanceUpDown keeps its value within 50 to 2000, so the stored distance stays in
            // the range RestoreUIFromConfig accepts.
            MaxDistanceUpDown.ValueChanged += (sender, e) =>
            {
                m_NextVision.MaxRepositionDistance = (int)MaxDistanceUpDown.Value;
            };
            CMB_BIT.Items.AddRange(items);
            CMB_BIT.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.BEST_IN_TEST] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Tracking.Items.AddRange(items);
            CMB_Tracking.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.TRACKING] = (sender as ComboBox).SelectedIndex;
            };
            CMB_CameraMode.Items.AddRange(items);
            CMB_CameraMode.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.SWITCH_MODES] = (sender as ComboBox).SelectedIndex;
            };
            // Stores the pilot angle as a whole number between -90 and 90, in the steps the
            // control allows.
            PilotAngleUpDown.ValueChanged += (sender, e) =>
            {
                m_NextVision.Camera.PilotAngle = (int)PilotAngleUpDown.Value;
            };
            CMB_Stow.Items.AddRange(items);
            CMB_Stow.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.STOW_MODE] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Pilot.Items.AddRange(items);
            CMB_Pilot.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.PILOT_MODE] = (sender as ComboBox).SelectedIndex;
            };
            CMB_Observe.Items.AddRange(items);
            CMB_Observe.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.OBSERVE_MODE] = (sender as ComboBox).SelectedIndex;
            };
            CMB_GRR.Items.AddRange(items);
            CMB_GRR.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.GRR_MODE] = (sender as ComboBox).SelectedIndex;
            };
            CMB_HoldCoordinate.Items.AddRange(items);
            CMB_HoldCoordinate.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickButtonsSelect[(int)BUTTONS.HOLD_COORDINATE] = (sender as ComboBox).SelectedIndex;
            };

            // These handlers store list positions directly: thermal color 0 to 3, sharpness 0 to 2
            // and axes 0 to 5.
            CMB_ThermalColorMode.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Camera.ThermalColorType = (sender as ComboBox).SelectedIndex;
            };
            CMB_Sharpness_Day.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Camera.SharpnessDay = (sender as ComboBox).SelectedIndex;
            };
            CMB_Sharpness_IR.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Camera.SharpnessIR = (sender as ComboBox).SelectedIndex;
            };
            CMB_AxisXSelect.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickAxisX = (sender as ComboBox).SelectedIndex;
            };
            CMB_AxisYSelect.SelectedValueChanged += (sender, e) =>
            {
                m_NextVision.Joystick.m_iJoystickAxisY = (sender as ComboBox).SelectedIndex;
            };
            // Uses Click rather than CheckedChanged, so setting Checked in RestoreUIFromConfig
            // does not write back. By the time Click is raised, the check box has already toggled.
            CHB_Autotracking.Click += (sender, e) =>
            {
                m_NextVision.DoAutoTracking = CHB_Autotracking.Checked;
            };
        }
        /// <summary>
        /// Handler for gotJoystickUpdate. Invoke runs the body on the form's UI thread and blocks
        /// the caller until it finishes.
        /// </summary>
        private void UpdateUI(object sender, EventArgs e)
        {
            // ProgressBar.Value throws if roll or pitch falls outside 0 to 1024, and Invoke throws
            // once the form is gone. Either exception is caught below and logged at Info level,
            // which can leave an update partly applied.
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    horizontalProgressBar.Value = (int)m_NextVision.Joystick.m_iJoystickRoll;
                    verticalProgressBar.Value = (int)m_NextVision.Joystick.m_iJoystickPitch;

                    // A button counts as pressed only when its status is exactly 1. RB_btn1 to
                    // RB_btn12 follow the first twelve BUTTONS slots in the order used here.
                    RB_btn1.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.ZOOM_IN] == 1;
                    RB_btn2.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.ZOOM_OUT] == 1;
                    RB_btn3.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.DAY_IR] == 1;
                    RB_btn4.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.NUC] == 1;
                    RB_btn5.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.WHITE_BLACK] == 1;
                    RB_btn6.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.SNAPSHOT] == 1;
                    RB_btn7.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.RECORD] == 1;
                    RB_btn8.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.REPOSITION] == 1;
                    RB_btn9.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.BEST_IN_TEST] == 1;
                    RB_btn10.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.TRACKING] == 1;
                    RB_btn11.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.SWITCH_MODES] == 1;
                    RB_btn12.Checked = m_NextVision.Joystick.m_iJoystickButtonsStatus[(int)BUTTONS.STOW_MODE] == 1;

                    // Modes other than these three leave the mode radios as they were.
                    switch (m_NextVision.Camera.CameraMode)
                    {
                        case ColibriCamera.NvSystemModes.Stow:
                            RB_StowMode.Checked = true;
                            break;
                        case ColibriCamera.NvSystemModes.Pilot:
                            RB_PilotMode.Checked = true;
                            break;
                        case ColibriCamera.NvSystemModes.Observe:
                            RB_RateMode.Checked = true;
                            break;
                        default:
                            break;
                    }
                }));
            }
            catch (Exception ex)
            {
                MainView.log.Info("UpdateUI on joystick config may fails.", ex);
            }

        }

        //Close
        private void BTN_Close_Click(object sender, EventArgs e)
        {
            // Stops input handling and detaches the preview before closing.
            // NextVisionConfig_FormClosing repeats both steps, and removing a handler that is
            // already gone does nothing.
            m_NextVision.StopJoystickThread();
            m_NextVision.gotJoystickUpdate -= UpdateUI;
            this.Close();
        }

        /// <summary>
        /// Called from the constructor. Labels and their matching radio buttons get the same text,
        /// so hovering over either one shows it.
        /// </summary>
        public void InitTooltips()
        {
            toolTip.SetToolTip(darkLabel8, "Non-Uniformity Correction, adjusts for minor detector drift that occurs as the scene and environment change. " + "\r\n" +
                                                        "Basically, the camera's own heat can interfere with its temperature readings. " + "\r\n" +
                                                        "To improve accuracy, the camera measures the IR radiation from its own optics and then adjusts the image based on those readings. " + "\r\n" +
                                                        "NUC adjusts gain and offset for each pixel, producing a higher quality, more accurate image.");

            toolTip.SetToolTip(darkLabel16, "Point the camera forward with 0 tilt angle. No stabilization and no joystick control.");
            toolTip.SetToolTip(RB_StowMode, "Point the camera forward with 0 tilt angle. No stabilization and no joystick control.");

            toolTip.SetToolTip(darkLabel15, "Point the camera forward at an adjustable tilt angle. Stabilization is active but no joystick control.");
            toolTip.SetToolTip(RB_PilotMode, "Point the camera forward at an adjustable tilt angle. Stabilization is active but no joystick control.");

            toolTip.SetToolTip(darkLabel20, "Fixate on current view point when camera is not moved by Joystick. View point altered when camera is moved by joystick.");
            toolTip.SetToolTip(darkLabel18, "Stabilization compensates for angular movement and platform displacement. View direction can be changed by joystick.");
            toolTip.SetToolTip(darkLabel14, "Stabilization compensates for angular movement only. View direction can be changed by joystick.");
            toolTip.SetToolTip(RB_RateMode, "Stabilization compensates for angular movement only. View direction can be changed by joystick.");

            toolTip.SetToolTip(darkLabel11, "Enable image based tracking of an object in the center of the image.");

            toolTip.SetToolTip(RB_USBJoystick, "Use USB connected joystick as input.");
            toolTip.SetToolTip(RB_COMJoystick, "Use Pelco-D serial connected joystick as input.");
            toolTip.SetToolTip(darkLabel10, "Start recording and save to Trip2 module.");
            toolTip.SetToolTip(darkLabel19, "Make a snapshot and save to Trip2 module.");
            toolTip.SetToolTip(darkLabel17, "Adjustable tilt angle for Pilot mode.");
            toolTip.SetToolTip(CHB_Autotracking, "Sets camera in Tracking mode automatically if joystick not moved.");
            toolTip.SetToolTip(darkLabel13, "Perform Built-In-Test.");
        }
        //
        // Validate input and Save Configuration to file
        //
        private bool ValidateFields(Control ctr)
        {
            // Only ComboBox controls can pass; any other control keeps result false and is marked
            // as failed.
            bool result = false;

            if (ctr is ComboBox)
            {
                ComboBox t_ctr = ctr as ComboBox;
                result = true;

                // The port box is exempt while the Pelco-D option is not selected, so an empty or
                // stale port does not block saving a USB setup.
                if (t_ctr.Name == "CMB_ComJoystickPort" && !RB_COMJoystick.Checked)
                {
                    // use default valid value
                }
                else
                {
                    // A combo passes only if its text is non-empty and equals one of its items.
                    // Example: 'None' or '7' passes for a button combo once HookEvents has filled
                    // it, while a port such as COM9 fails after the port list was refreshed
                    // without it.
                    if (t_ctr.Text.Length == 0)
                    {
                        result = false;
                    }
                    if (!t_ctr.Items.Contains(t_ctr.Text))
                    {
                        result = false;
                    }
                }
            }

            // Failures are marked orange and clear allTestsPassed. Passing controls get the theme
            // colours again, so a control fixed since the last attempt loses its orange.
            if (!result)
            {
                ctr.BackColor = Color.Orange;
                ctr.ForeColor = Color.Black;
                allTestsPassed = false;
            }
            else
            {
                // Get Color Theme
                ColorTheme t_colourScheme = new ColorTheme();
                t_colourScheme.Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night;

                ctr.BackColor = t_colourScheme.BackColorLight;
                ctr.ForeColor = t_colourScheme.ForeColor;
            }

            return false;
        }
        private void doValidateFields()
        {
            // Checks only the combo boxes inside group boxes inside the form's top-level panels,
            // which is where the designer places every combo; CMB_JoyDevId is skipped.
            foreach (GroupBox groupBox in this.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<GroupBox>()).ToList())
            {
                foreach (ComboBox cb in groupBox.Controls.OfType<ComboBox>().ToList())
                {
                    if (cb.Name != "CMB_JoyDevId")
                        ValidateFields(cb);
                }
            }
        }

        /// <summary>
        /// Save path: stop the joystick thread and detach the preview, copy the input radio into
        /// InputMode, then validate. The file is written and the form closed only when every combo
        /// passes; otherwise the form stays open with the failing boxes marked.
        /// </summary>
        private void BTN_SaveConfig_Click(object sender, EventArgs e)
        {
            // Stop Joystick management thread
            m_NextVision.StopJoystickThread();
            m_NextVision.gotJoystickUpdate -= UpdateUI;

            // InputMode changes only here, not in the radio handlers, so it reflects the radio
            // choice only after a save attempt.
            if (RB_USBJoystick.Checked)
            {
                m_NextVision.InputMode = (int)INPUT_TYPE.USB_JOYSTICK;
            }
            else if (RB_COMJoystick.Checked)
            {
                m_NextVision.InputMode = (int)INPUT_TYPE.COM_JOYSTICK;
            }

            // Reset before each pass so a failure from an earlier attempt does not block a
            // corrected form.
            allTestsPassed = true;
            doValidateFields();

            if (allTestsPassed)
            {
                // Save Configuration to file
                m_NextVision.SaveConfiguration("joystick.xml");

                // Closing also raises FormClosing, which stops the thread a second time.
                this.Close();
            }
        }

        /// <summary>
        /// Covers closes not made through BTN_Close, such as the window's close box.
        /// </summary>
        private void NextVisionConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop Joystick management thread
            m_NextVision.StopJoystickThread();
            m_NextVision.gotJoystickUpdate -= UpdateUI;
        }

        /// <summary>
        /// Writes 1 for reversed and -1 for normal; RestoreUIFromConfig shows any positive value as
        /// reversed.
        /// </summary>
        private void CHB_JoyReverseX_CheckedChanged(object sender, EventArgs e)
        {
            if (CHB_JoyReverseX.Checked)
            {
                m_NextVision.Joystick.m_iJoystickRollReverse = 1;
            }
            else
            {
                m_NextVision.Joystick.m_iJoystickRollReverse = -1;
            }
        }

        private void CHB_JoyReverseY_CheckedChanged(object sender, EventArgs e)
        {
            if (CHB_JoyReverseY.Checked)
            {
                m_NextVision.Joystick.m_iJoystickPitchReverse = 1;
            }
            else
            {
                m_NextVision.Joystick.m_iJoystickPitchReverse = -1;
            }
        }
        /// <summary>
        /// Rebuilds the port list on each click, so ports attached since the form opened appear.
        /// </summary>
        private void CMB_ComJoystickPort_Click(object sender, EventArgs e)
        {
            CMB_ComJoystickPort.Items.Clear();
            CMB_ComJoystickPort.Items.AddRange(SerialPort.GetPortNames());
        }
        /// <summary>
        /// Stores the port name right away. The interface is restarted on the new port only when
        /// the stored InputMode is COM, and that is the loaded or last saved mode, not the current
        /// radio choice.
        /// </summary>
        private void CMB_ComJoystickPort_SelectedValueChanged(object sender, EventArgs e)
        {
            string port = CMB_ComJoystickPort.Text;
            m_NextVision.PELCO_Port = port;

            if (m_NextVision.InputMode == ((int)INPUT_TYPE.COM_JOYSTICK))
            {
                // Stop Joystick management thread
                m_NextVision.StopJoystickThread();
                try
                {
                    m_NextVision.InitInputInterface(INPUT_TYPE.COM_JOYSTICK);
                }
                catch (Exception ex)
                {
                    MainView.log.Error("NextVisionConfig: Init input interface COM_JOYSTICK failed.", ex);
                    return;
                }
            }
        }
        /// <summary>
        /// The designer wires this to the radio's Click event, so it runs on every click, even on
        /// the option already selected, and not when Checked is set from code. It stops the current
        /// thread and starts the USB interface; a failure is only logged.
        /// </summary>
        private void RB_USBJoystick_CheckedChanged(object sender, EventArgs e)
        {
            // Stop Joystick management thread
            m_NextVision.StopJoystickThread();

            try { m_NextVision.InitInputInterface(INPUT_TYPE.USB_JOYSTICK); } catch (Exception ex) { MainView.log.Error("NextVisionConfig: Init input interface USB_JOYSTICK failed.", ex); }
        }
        /// <summary>
        /// Same as RB_USBJoystick_CheckedChanged, but for the COM input type; InputMode itself is
        /// not changed here.
        /// </summary>
        private void RB_COMJoystick_CheckedChanged(object sender, EventArgs e)
        {
            // Stop Joystick management thread
            m_NextVision.StopJoystickThread();

            try { m_NextVision.InitInputInterface(INPUT_TYPE.COM_JOYSTICK); } catch (Exception ex) { MainView.log.Error("NextVisionConfig: Init input interface COM_JOYSTICK failed.", ex); }
        }

        /// <summary>
        /// Hooking on Shown rather than in the constructor keeps RestoreUIFromConfig from
        /// triggering the write-back handlers.
        /// </summary>
        private void NextVisionConfig_Shown(object sender, EventArgs e)
        {
            HookEvents();
        }

        /// <summary>
        /// Asks the library to enumerate USB controllers, then offers a fixed five entries,
        /// JOYSTICKID0 to JOYSTICKID4, whatever it found. This runs only while USB input is
        /// selected.
        /// </summary>
        private void CMB_JoyDevId_Click(object sender, EventArgs e)
        {
            if (RB_USBJoystick.Checked)
            {
                // get a list of installed game_controllers
                m_NextVision.getUsbJoysticks();

                // reinitialize the list of installed game_controllers
                CMB_JoyDevId.Items.Clear();
                for (int iCount = 0; iCount < 5; iCount++)
                {
                    CMB_JoyDevId.Items.Add("JOYSTICKID" + iCount.ToString());
                }
            }
        }
        /// <summary>
        /// The list position is the joystick id, so selecting JOYSTICKID2 stores and applies id 2.
        /// Nothing happens while the COM option is selected.
        /// </summary>
        private void CMB_JoyDevId_SelectedValueChanged(object sender, EventArgs e)
        {
            if (RB_USBJoystick.Checked)
            {
                int id = CMB_JoyDevId.SelectedIndex;
                m_NextVision.JoystickID = id;
                m_NextVision.setUsbJoystickId((uint)id);
            }
        }


        #region Form Designer

        /// <summary>
        /// Container that owns the tooltip component; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DarkUI.Controls.DarkButton BTN_SaveConfig;
        private DarkUI.Controls.DarkButton BTN_Close;
        private System.Windows.Forms.GroupBox groupBox1;
        private DarkUI.Controls.DarkRadioButton RB_btn12;
        private DarkUI.Controls.DarkRadioButton RB_btn11;
        private DarkUI.Controls.DarkRadioButton RB_btn10;
        private DarkUI.Controls.DarkRadioButton RB_btn9;
        private DarkUI.Controls.DarkRadioButton RB_btn8;
        private DarkUI.Controls.DarkRadioButton RB_btn7;
        private DarkUI.Controls.DarkRadioButton RB_btn6;
        private DarkUI.Controls.DarkRadioButton RB_btn5;
        private DarkUI.Controls.DarkRadioButton RB_btn4;
        private DarkUI.Controls.DarkRadioButton RB_btn3;
        private DarkUI.Controls.DarkRadioButton RB_btn2;
        private DarkUI.Controls.DarkRadioButton RB_btn1;
        /// <summary>
        /// Roll preview with a range of 0 to 1024, set in the designer; UpdateUI writes the roll
        /// value straight into it.
        /// </summary>
        private ProgressBar horizontalProgressBar;
        private CustomControls.VerticalProgressBar verticalProgressBar;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private GroupBox groupBox9;
        private ComboBox CMB_ZoomOUT;
        private DarkUI.Controls.DarkLabel darkLabel2;
        private ComboBox CMB_ZoomIN;
        private DarkUI.Controls.DarkLabel darkLabel1;
        private DarkUI.Controls.DarkRadioButton RB_COMJoystick;
        private DarkUI.Controls.DarkRadioButton RB_USBJoystick;
        private ComboBox CMB_ComJoystickPort;
        private ComboBox CMB_ThermalColorMode;
        private ComboBox CMB_WhiteHot;
        private ComboBox CMB_DayIR;
        private DarkUI.Controls.DarkLabel darkLabel7;
        private DarkUI.Controls.DarkLabel darkLabel6;
        private ComboBox CMB_NUC;
        private DarkUI.Controls.DarkLabel darkLabel8;
        private ComboBox CMB_CameraMode;
        private DarkUI.Controls.DarkCheckBox CHB_JoyReverseY;
        private DarkUI.Controls.DarkCheckBox CHB_JoyReverseX;
        private DarkUI.Controls.DarkLabel darkLabel9;
        private DarkUI.Controls.DarkRadioButton RB_PilotMode;
        private DarkUI.Controls.DarkRadioButton RB_StowMode;
        private DarkUI.Controls.DarkRadioButton RB_RateMode;
        private GroupBox groupBox11;
        private ComboBox CMB_Record;
        private DarkUI.Controls.DarkLabel darkLabel10;
        private DarkUI.Controls.DarkLabel darkLabel11;
        private ComboBox CMB_Tracking;
        private GroupBox groupBox12;
        private ComboBox CMB_BIT;
        private DarkUI.Controls.DarkLabel darkLabel13;
        private ComboBox CMB_AxisYSelect;
        private ComboBox CMB_AxisXSelect;
        private GroupBox groupBox13;
        private ComboBox CMB_Observe;
        private DarkUI.Controls.DarkLabel darkLabel14;
        private ComboBox CMB_Pilot;
        private ComboBox CMB_Stow;
        private DarkUI.Controls.DarkLabel darkLabel15;
        private DarkUI.Controls.DarkLabel darkLabel16;
        private ComboBox CMB_JoyDevId;
        private DarkUI.Controls.DarkCheckBox CHB_Autotracking;
        /// <summary>
        /// Range -90 to 90 in steps of 5, default 35; RestoreUIFromConfig keeps this default when
        /// the stored angle is out of range.
        /// </summary>
        private NumericUpDown PilotAngleUpDown;
        private DarkUI.Controls.DarkLabel darkLabel17;
        private ComboBox CMB_GRR;
        private DarkUI.Controls.DarkLabel darkLabel18;
        private ComboBox CMB_Snapshot;
        private DarkUI.Controls.DarkLabel darkLabel19;
        private ComboBox CMB_HoldCoordinate;
        private DarkUI.Controls.DarkLabel darkLabel20;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private GroupBox groupBox2;
        private ComboBox CMB_Sharpness_IR;
        private ComboBox CMB_Sharpness_Day;
        private DarkUI.Controls.DarkLabel darkLabel4;
        private DarkUI.Controls.DarkLabel darkLabel3;
        private ToolTip toolTip;
        private GroupBox groupBox4;
        private ComboBox CMB_Reposition;
        private DarkUI.Controls.DarkLabel darkLabel5;
        /// <summary>
        /// Range 50 to 2000 in steps of 50, default 200; on load it is replaced by the stored
        /// distance, or by 50 if that distance is out of range.
        /// </summary>
        private NumericUpDown MaxDistanceUpDown;
        private DarkUI.Controls.DarkLabel darkLabel12;

        /// <summary>
        /// Disposes the designer container, and with it the tooltip, before the base form cleans up
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the form holds three bordered panels, each stacking group boxes docked
        /// to the top, and doValidateFields relies on this panel, group box, combo box nesting.
        /// Button combos start with the text None. The PilotAngleUpDown minimum is written as a
        /// decimal bit array whose last element is the sign flag, which gives -90.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NextVisionConfig));
            this.BTN_SaveConfig = new DarkUI.Controls.DarkButton();
            this.BTN_Close = new DarkUI.Controls.DarkButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CMB_AxisYSelect = new System.Windows.Forms.ComboBox();
            this.CMB_AxisXSelect = new System.Windows.Forms.ComboBox();
            this.CHB_JoyReverseY = new DarkUI.Controls.DarkCheckBox();
            this.horizontalProgressBar = new System.Windows.Forms.ProgressBar();
            this.CHB_JoyReverseX = new DarkUI.Controls.DarkCheckBox();
            this.verticalProgressBar = new torsaFen.Forms.CustomControls.VerticalProgressBar();
            this.RB_btn12 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn11 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn10 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn9 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn8 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn7 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn6 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn5 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn4 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn3 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn2 = new DarkUI.Controls.DarkRadioButton();
            this.RB_btn1 = new DarkUI.Controls.DarkRadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.CMB_JoyDevId = new System.Windows.Forms.ComboBox();
            this.CMB_ComJoystickPort = new System.Windows.Forms.ComboBox();
            this.RB_COMJoystick = new DarkUI.Controls.DarkRadioButton();
            this.RB_USBJoystick = new DarkUI.Controls.DarkRadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.PilotAngleUpDown = new System.Windows.Forms.NumericUpDown();
            this.darkLabel17 = new DarkUI.Controls.DarkLabel();
            this.RB_PilotMode = new DarkUI.Controls.DarkRadioButton();
            this.RB_StowMode = new DarkUI.Controls.DarkRadioButton();
            this.RB_RateMode = new DarkUI.Controls.DarkRadioButton();
            this.darkLabel9 = new DarkUI.Controls.DarkLabel();
            this.CMB_CameraMode = new System.Windows.Forms.ComboBox();
            this.CHB_Autotracking = new DarkUI.Controls.DarkCheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.CMB_NUC = new System.Windows.Forms.ComboBox();
            this.darkLabel8 = new DarkUI.Controls.DarkLabel();
            this.CMB_WhiteHot = new System.Windows.Forms.ComboBox();
            this.CMB_DayIR = new System.Windows.Forms.ComboBox();
            this.darkLabel7 = new DarkUI.Controls.DarkLabel();
            this.darkLabel6 = new DarkUI.Controls.DarkLabel();
            this.CMB_ThermalColorMode = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.darkLabel11 = new DarkUI.Controls.DarkLabel();
            this.CMB_Tracking = new System.Windows.Forms.ComboBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.CMB_ZoomOUT = new System.Windows.Forms.ComboBox();
            this.darkLabel2 = new DarkUI.Controls.DarkLabel();
            this.CMB_ZoomIN = new System.Windows.Forms.ComboBox();
            this.darkLabel1 = new DarkUI.Controls.DarkLabel();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.CMB_Snapshot = new System.Windows.Forms.ComboBox();
            this.darkLabel19 = new DarkUI.Controls.DarkLabel();
            this.CMB_Record = new System.Windows.Forms.ComboBox();
            this.darkLabel10 = new DarkUI.Controls.DarkLabel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.CMB_BIT = new System.Windows.Forms.ComboBox();
            this.darkLabel13 = new DarkUI.Controls.DarkLabel();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.CMB_HoldCoordinate = new System.Windows.Forms.ComboBox();
            this.darkLabel20 = new DarkUI.Controls.DarkLabel();
            this.CMB_GRR = new System.Windows.Forms.ComboBox();
            this.darkLabel18 = new DarkUI.Controls.DarkLabel();
            this.CMB_Observe = new System.Windows.Forms.ComboBox();
            this.darkLabel14 = new DarkUI.Controls.DarkLabel();
            this.CMB_Pilot = new System.Windows.Forms.ComboBox();
            this.CMB_Stow = new System.Windows.Forms.ComboBox();
            this.darkLabel15 = new DarkUI.Controls.DarkLabel();
            this.darkLabel16 = new DarkUI.Controls.DarkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.MaxDistanceUpDown = new System.Windows.Forms.NumericUpDown();
            this.darkLabel12 = new DarkUI.Controls.DarkLabel();
            this.CMB_Reposition = new System.Windows.Forms.ComboBox();
            this.darkLabel5 = new DarkUI.Controls.DarkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CMB_Sharpness_IR = new System.Windows.Forms.ComboBox();
            this.CMB_Sharpness_Day = new System.Windows.Forms.ComboBox();
            this.darkLabel4 = new DarkUI.Controls.DarkLabel();
            this.darkLabel3 = new DarkUI.Controls.DarkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PilotAngleUpDown)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxDistanceUpDown)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // BTN_SaveConfig
            // 
            this.BTN_SaveConfig.Location = new System.Drawing.Point(10, 417);
            this.BTN_SaveConfig.Name = "BTN_SaveConfig";
            this.BTN_SaveConfig.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_SaveConfig.Size = new System.Drawing.Size(100, 26);
            this.BTN_SaveConfig.TabIndex = 0;
            this.BTN_SaveConfig.Text = "Save config";
            this.BTN_SaveConfig.Click += new System.EventHandler(this.BTN_SaveConfig_Click);
            // 
            // BTN_Close
            // 
            this.BTN_Close.Location = new System.Drawing.Point(147, 417);
            this.BTN_Close.Name = "BTN_Close";
            this.BTN_Close.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Close.Size = new System.Drawing.Size(100, 26);
            this.BTN_Close.TabIndex = 1;
            this.BTN_Close.Text = "Close";
            this.BTN_Close.Click += new System.EventHandler(this.BTN_Close_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CMB_AxisYSelect);
            this.groupBox1.Controls.Add(this.CMB_AxisXSelect);
            this.groupBox1.Controls.Add(this.CHB_JoyReverseY);
            this.groupBox1.Controls.Add(this.horizontalProgressBar);
            this.groupBox1.Controls.Add(this.CHB_JoyReverseX);
            this.groupBox1.Controls.Add(this.verticalProgressBar);
            this.groupBox1.Controls.Add(this.RB_btn12);
            this.groupBox1.Controls.Add(this.RB_btn11);
            this.groupBox1.Controls.Add(this.RB_btn10);
            this.groupBox1.Controls.Add(this.RB_btn9);
            this.groupBox1.Controls.Add(this.RB_btn8);
            this.groupBox1.Controls.Add(this.RB_btn7);
            this.groupBox1.Controls.Add(this.RB_btn6);
            this.groupBox1.Controls.Add(this.RB_btn5);
            this.groupBox1.Controls.Add(this.RB_btn4);
            this.groupBox1.Controls.Add(this.RB_btn3);
            this.groupBox1.Controls.Add(this.RB_btn2);
            this.groupBox1.Controls.Add(this.RB_btn1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(10, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 192);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Joystick raw input";
            // 
            // CMB_AxisYSelect
            // 
            this.CMB_AxisYSelect.FormattingEnabled = true;
            this.CMB_AxisYSelect.Location = new System.Drawing.Point(149, 156);
            this.CMB_AxisYSelect.Name = "CMB_AxisYSelect";
            this.CMB_AxisYSelect.Size = new System.Drawing.Size(79, 21);
            this.CMB_AxisYSelect.TabIndex = 18;
            this.CMB_AxisYSelect.Text = "AxisY";
            // 
            // CMB_AxisXSelect
            // 
            this.CMB_AxisXSelect.FormattingEnabled = true;
            this.CMB_AxisXSelect.Location = new System.Drawing.Point(149, 134);
            this.CMB_AxisXSelect.Name = "CMB_AxisXSelect";
            this.CMB_AxisXSelect.Size = new System.Drawing.Size(79, 21);
            this.CMB_AxisXSelect.TabIndex = 17;
            this.CMB_AxisXSelect.Text = "AxisX";
            // 
            // CHB_JoyReverseY
            // 
            this.CHB_JoyReverseY.AutoSize = true;
            this.CHB_JoyReverseY.Location = new System.Drawing.Point(8, 157);
            this.CHB_JoyReverseY.Name = "CHB_JoyReverseY";
            this.CHB_JoyReverseY.Size = new System.Drawing.Size(129, 17);
            this.CHB_JoyReverseY.TabIndex = 15;
            this.CHB_JoyReverseY.Text = "Reverse tilt (up,down)";
            this.CHB_JoyReverseY.CheckedChanged += new System.EventHandler(this.CHB_JoyReverseY_CheckedChanged);
            // 
            // horizontalProgressBar
            // 
            this.horizontalProgressBar.Location = new System.Drawing.Point(6, 118);
            this.horizontalProgressBar.Maximum = 1024;
            this.horizontalProgressBar.Name = "horizontalProgressBar";
            this.horizontalProgressBar.Size = new System.Drawing.Size(212, 5);
            this.horizontalProgressBar.TabIndex = 13;
            this.horizontalProgressBar.Value = 512;
            // 
            // CHB_JoyReverseX
            // 
            this.CHB_JoyReverseX.AutoSize = true;
            this.CHB_JoyReverseX.Location = new System.Drawing.Point(8, 136);
            this.CHB_JoyReverseX.Name = "CHB_JoyReverseX";
            this.CHB_JoyReverseX.Size = new System.Drawing.Size(133, 17);
            this.CHB_JoyReverseX.TabIndex = 14;
            this.CHB_JoyReverseX.Text = "Reverse pan (left,right)";
            this.CHB_JoyReverseX.CheckedChanged += new System.EventHandler(this.CHB_JoyReverseX_CheckedChanged);
            // 
            // verticalProgressBar
            // 
            this.verticalProgressBar.Location = new System.Drawing.Point(224, 16);
            this.verticalProgressBar.Maximum = 1024;
            this.verticalProgressBar.Name = "verticalProgressBar";
            this.verticalProgressBar.Size = new System.Drawing.Size(5, 99);
            this.verticalProgressBar.TabIndex = 12;
            this.verticalProgressBar.Value = 100;
            // 
            // RB_btn12
            // 
            this.RB_btn12.AutoSize = true;
            this.RB_btn12.Location = new System.Drawing.Point(131, 90);
            this.RB_btn12.Name = "RB_btn12";
            this.RB_btn12.Size = new System.Drawing.Size(52, 17);
            this.RB_btn12.TabIndex = 11;
            this.RB_btn12.TabStop = true;
            this.RB_btn12.Text = "btn12";
            // 
            // RB_btn11
            // 
            this.RB_btn11.AutoSize = true;
            this.RB_btn11.Location = new System.Drawing.Point(131, 66);
            this.RB_btn11.Name = "RB_btn11";
            this.RB_btn11.Size = new System.Drawing.Size(52, 17);
            this.RB_btn11.TabIndex = 10;
            this.RB_btn11.TabStop = true;
            this.RB_btn11.Text = "btn11";
            // 
            // RB_btn10
            // 
            this.RB_btn10.AutoSize = true;
            this.RB_btn10.Location = new System.Drawing.Point(131, 43);
            this.RB_btn10.Name = "RB_btn10";
            this.RB_btn10.Size = new System.Drawing.Size(52, 17);
            this.RB_btn10.TabIndex = 9;
            this.RB_btn10.TabStop = true;
            this.RB_btn10.Text = "btn10";
            // 
            // RB_btn9
            // 
            this.RB_btn9.AutoSize = true;
            this.RB_btn9.Location = new System.Drawing.Point(131, 20);
            this.RB_btn9.Name = "RB_btn9";
            this.RB_btn9.Size = new System.Drawing.Size(46, 17);
            this.RB_btn9.TabIndex = 8;
            this.RB_btn9.TabStop = true;
            this.RB_btn9.Text = "btn9";
            // 
            // RB_btn8
            // 
            this.RB_btn8.AutoSize = true;
            this.RB_btn8.Location = new System.Drawing.Point(68, 90);
            this.RB_btn8.Name = "RB_btn8";
            this.RB_btn8.Size = new System.Drawing.Size(46, 17);
            this.RB_btn8.TabIndex = 7;
            this.RB_btn8.TabStop = true;
            this.RB_btn8.Text = "btn8";
            // 
            // RB_btn7
            // 
            this.RB_btn7.AutoSize = true;
            this.RB_btn7.Location = new System.Drawing.Point(68, 66);
            this.RB_btn7.Name = "RB_btn7";
            this.RB_btn7.Size = new System.Drawing.Size(46, 17);
            this.RB_btn7.TabIndex = 6;
            this.RB_btn7.TabStop = true;
            this.RB_btn7.Text = "btn7";
            // 
            // RB_btn6
            // 
            this.RB_btn6.AutoSize = true;
            this.RB_btn6.Location = new System.Drawing.Point(68, 43);
            this.RB_btn6.Name = "RB_btn6";
            this.RB_btn6.Size = new System.Drawing.Size(46, 17);
            this.RB_btn6.TabIndex = 5;
            this.RB_btn6.TabStop = true;
            this.RB_btn6.Text = "btn6";
            // 
            // RB_btn5
            // 
            this.RB_btn5.AutoSize = true;
            this.RB_btn5.Location = new System.Drawing.Point(68, 20);
            this.RB_btn5.Name = "RB_btn5";
            this.RB_btn5.Size = new System.Drawing.Size(46, 17);
            this.RB_btn5.TabIndex = 4;
            this.RB_btn5.TabStop = true;
            this.RB_btn5.Text = "btn5";
            // 
            // RB_btn4
            // 
            this.RB_btn4.AutoSize = true;
            this.RB_btn4.Location = new System.Drawing.Point(6, 90);
            this.RB_btn4.Name = "RB_btn4";
            this.RB_btn4.Size = new System.Drawing.Size(46, 17);
            this.RB_btn4.TabIndex = 3;
            this.RB_btn4.TabStop = true;
            this.RB_btn4.Text = "btn4";
            // 
            // RB_btn3
            // 
            this.RB_btn3.AutoSize = true;
            this.RB_btn3.Location = new System.Drawing.Point(6, 66);
            this.RB_btn3.Name = "RB_btn3";
            this.RB_btn3.Size = new System.Drawing.Size(46, 17);
            this.RB_btn3.TabIndex = 2;
            this.RB_btn3.TabStop = true;
            this.RB_btn3.Text = "btn3";
            // 
            // RB_btn2
            // 
            this.RB_btn2.AutoSize = true;
            this.RB_btn2.Location = new System.Drawing.Point(6, 43);
            this.RB_btn2.Name = "RB_btn2";
            this.RB_btn2.Size = new System.Drawing.Size(46, 17);
            this.RB_btn2.TabIndex = 1;
            this.RB_btn2.TabStop = true;
            this.RB_btn2.Text = "btn2";
            // 
            // RB_btn1
            // 
            this.RB_btn1.AutoSize = true;
            this.RB_btn1.Location = new System.Drawing.Point(6, 20);
            this.RB_btn1.Name = "RB_btn1";
            this.RB_btn1.Size = new System.Drawing.Size(46, 17);
            this.RB_btn1.TabIndex = 0;
            this.RB_btn1.TabStop = true;
            this.RB_btn1.Text = "btn1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.CMB_JoyDevId);
            this.groupBox3.Controls.Add(this.CMB_ComJoystickPort);
            this.groupBox3.Controls.Add(this.RB_COMJoystick);
            this.groupBox3.Controls.Add(this.RB_USBJoystick);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox3.Location = new System.Drawing.Point(10, 197);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(237, 75);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Select input device";
            // 
            // CMB_JoyDevId
            // 
            this.CMB_JoyDevId.FormattingEnabled = true;
            this.CMB_JoyDevId.Location = new System.Drawing.Point(131, 17);
            this.CMB_JoyDevId.Name = "CMB_JoyDevId";
            this.CMB_JoyDevId.Size = new System.Drawing.Size(97, 21);
            this.CMB_JoyDevId.TabIndex = 17;
            this.CMB_JoyDevId.Click += new System.EventHandler(this.CMB_JoyDevId_Click);
            this.CMB_JoyDevId.SelectedValueChanged += new System.EventHandler(this.CMB_JoyDevId_SelectedValueChanged);
            // 
            // CMB_ComJoystickPort
            // 
            this.CMB_ComJoystickPort.FormattingEnabled = true;
            this.CMB_ComJoystickPort.Location = new System.Drawing.Point(131, 41);
            this.CMB_ComJoystickPort.Name = "CMB_ComJoystickPort";
            this.CMB_ComJoystickPort.Size = new System.Drawing.Size(97, 21);
            this.CMB_ComJoystickPort.TabIndex = 16;
            this.CMB_ComJoystickPort.Click += new System.EventHandler(this.CMB_ComJoystickPort_Click);
            this.CMB_ComJoystickPort.SelectedValueChanged += new System.EventHandler(this.CMB_ComJoystickPort_SelectedValueChanged);
            // 
            // RB_COMJoystick
            // 
            this.RB_COMJoystick.AutoSize = true;
            this.RB_COMJoystick.Location = new System.Drawing.Point(13, 42);
            this.RB_COMJoystick.Name = "RB_COMJoystick";
            this.RB_COMJoystick.Size = new System.Drawing.Size(104, 17);
            this.RB_COMJoystick.TabIndex = 13;
            this.RB_COMJoystick.Text = "Pelco-D joystick:";
            this.RB_COMJoystick.Click += new System.EventHandler(this.RB_COMJoystick_CheckedChanged);
            // 
            // RB_USBJoystick
            // 
            this.RB_USBJoystick.AutoSize = true;
            this.RB_USBJoystick.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.RB_USBJoystick.Checked = true;
            this.RB_USBJoystick.Location = new System.Drawing.Point(13, 19);
            this.RB_USBJoystick.Name = "RB_USBJoystick";
            this.RB_USBJoystick.Size = new System.Drawing.Size(85, 17);
            this.RB_USBJoystick.TabIndex = 12;
            this.RB_USBJoystick.TabStop = true;
            this.RB_USBJoystick.Text = "USB joystick";
            this.RB_USBJoystick.Click += new System.EventHandler(this.RB_USBJoystick_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.PilotAngleUpDown);
            this.groupBox5.Controls.Add(this.darkLabel17);
            this.groupBox5.Controls.Add(this.RB_PilotMode);
            this.groupBox5.Controls.Add(this.RB_StowMode);
            this.groupBox5.Controls.Add(this.RB_RateMode);
            this.groupBox5.Controls.Add(this.darkLabel9);
            this.groupBox5.Controls.Add(this.CMB_CameraMode);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox5.Location = new System.Drawing.Point(10, 5);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(164, 136);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Camera mode switch";
            // 
            // PilotAngleUpDown
            // 
            this.PilotAngleUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.PilotAngleUpDown.Location = new System.Drawing.Point(82, 106);
            this.PilotAngleUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.PilotAngleUpDown.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.PilotAngleUpDown.Name = "PilotAngleUpDown";
            this.PilotAngleUpDown.Size = new System.Drawing.Size(72, 20);
            this.PilotAngleUpDown.TabIndex = 27;
            this.PilotAngleUpDown.Value = new decimal(new int[] {
            35,
            0,
            0,
            0});
            // 
            // darkLabel17
            // 
            this.darkLabel17.AutoSize = true;
            this.darkLabel17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel17.Location = new System.Drawing.Point(11, 109);
            this.darkLabel17.Name = "darkLabel17";
            this.darkLabel17.Size = new System.Drawing.Size(59, 13);
            this.darkLabel17.TabIndex = 26;
            this.darkLabel17.Text = "Pilot angle:";
            // 
            // RB_PilotMode
            // 
            this.RB_PilotMode.AutoSize = true;
            this.RB_PilotMode.Location = new System.Drawing.Point(82, 56);
            this.RB_PilotMode.Name = "RB_PilotMode";
            this.RB_PilotMode.Size = new System.Drawing.Size(45, 17);
            this.RB_PilotMode.TabIndex = 23;
            this.RB_PilotMode.TabStop = true;
            this.RB_PilotMode.Text = "Pilot";
            // 
            // RB_StowMode
            // 
            this.RB_StowMode.AutoSize = true;
            this.RB_StowMode.Location = new System.Drawing.Point(12, 79);
            this.RB_StowMode.Name = "RB_StowMode";
            this.RB_StowMode.Size = new System.Drawing.Size(49, 17);
            this.RB_StowMode.TabIndex = 22;
            this.RB_StowMode.TabStop = true;
            this.RB_StowMode.Text = "Stow";
            // 
            // RB_RateMode
            // 
            this.RB_RateMode.AutoSize = true;
            this.RB_RateMode.Location = new System.Drawing.Point(12, 56);
            this.RB_RateMode.Name = "RB_RateMode";
            this.RB_RateMode.Size = new System.Drawing.Size(65, 17);
            this.RB_RateMode.TabIndex = 21;
            this.RB_RateMode.TabStop = true;
            this.RB_RateMode.Text = "Observe";
            // 
            // darkLabel9
            // 
            this.darkLabel9.AutoSize = true;
            this.darkLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel9.Location = new System.Drawing.Point(9, 26);
            this.darkLabel9.Name = "darkLabel9";
            this.darkLabel9.Size = new System.Drawing.Size(71, 13);
            this.darkLabel9.TabIndex = 20;
            this.darkLabel9.Text = "Switch mode:";
            // 
            // CMB_CameraMode
            // 
            this.CMB_CameraMode.FormattingEnabled = true;
            this.CMB_CameraMode.Location = new System.Drawing.Point(82, 23);
            this.CMB_CameraMode.Name = "CMB_CameraMode";
            this.CMB_CameraMode.Size = new System.Drawing.Size(70, 21);
            this.CMB_CameraMode.TabIndex = 19;
            this.CMB_CameraMode.Text = "None";
            // 
            // CHB_Autotracking
            // 
            this.CHB_Autotracking.AutoSize = true;
            this.CHB_Autotracking.Location = new System.Drawing.Point(19, 47);
            this.CHB_Autotracking.Name = "CHB_Autotracking";
            this.CHB_Autotracking.Size = new System.Drawing.Size(110, 17);
            this.CHB_Autotracking.TabIndex = 25;
            this.CHB_Autotracking.Text = "Use auto tracking";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.CMB_NUC);
            this.groupBox7.Controls.Add(this.darkLabel8);
            this.groupBox7.Controls.Add(this.CMB_WhiteHot);
            this.groupBox7.Controls.Add(this.CMB_DayIR);
            this.groupBox7.Controls.Add(this.darkLabel7);
            this.groupBox7.Controls.Add(this.darkLabel6);
            this.groupBox7.Controls.Add(this.CMB_ThermalColorMode);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox7.Location = new System.Drawing.Point(10, 135);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(180, 127);
            this.groupBox7.TabIndex = 17;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Thermal color mode";
            // 
            // CMB_NUC
            // 
            this.CMB_NUC.FormattingEnabled = true;
            this.CMB_NUC.Location = new System.Drawing.Point(99, 99);
            this.CMB_NUC.Name = "CMB_NUC";
            this.CMB_NUC.Size = new System.Drawing.Size(70, 21);
            this.CMB_NUC.TabIndex = 25;
            this.CMB_NUC.Text = "None";
            // 
            // darkLabel8
            // 
            this.darkLabel8.AutoSize = true;
            this.darkLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel8.Location = new System.Drawing.Point(9, 102);
            this.darkLabel8.Name = "darkLabel8";
            this.darkLabel8.Size = new System.Drawing.Size(33, 13);
            this.darkLabel8.TabIndex = 24;
            this.darkLabel8.Text = "NUC:";
            // 
            // CMB_WhiteHot
            // 
            this.CMB_WhiteHot.FormattingEnabled = true;
            this.CMB_WhiteHot.Location = new System.Drawing.Point(99, 73);
            this.CMB_WhiteHot.Name = "CMB_WhiteHot";
            this.CMB_WhiteHot.Size = new System.Drawing.Size(70, 21);
            this.CMB_WhiteHot.TabIndex = 23;
            this.CMB_WhiteHot.Text = "None";
            // 
            // CMB_DayIR
            // 
            this.CMB_DayIR.FormattingEnabled = true;
            this.CMB_DayIR.Location = new System.Drawing.Point(99, 46);
            this.CMB_DayIR.Name = "CMB_DayIR";
            this.CMB_DayIR.Size = new System.Drawing.Size(70, 21);
            this.CMB_DayIR.TabIndex = 22;
            this.CMB_DayIR.Text = "None";
            // 
            // darkLabel7
            // 
            this.darkLabel7.AutoSize = true;
            this.darkLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel7.Location = new System.Drawing.Point(9, 76);
            this.darkLabel7.Name = "darkLabel7";
            this.darkLabel7.Size = new System.Drawing.Size(76, 13);
            this.darkLabel7.TabIndex = 21;
            this.darkLabel7.Text = "White / Black:";
            // 
            // darkLabel6
            // 
            this.darkLabel6.AutoSize = true;
            this.darkLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel6.Location = new System.Drawing.Point(9, 49);
            this.darkLabel6.Name = "darkLabel6";
            this.darkLabel6.Size = new System.Drawing.Size(51, 13);
            this.darkLabel6.TabIndex = 20;
            this.darkLabel6.Text = "Day / IR:";
            // 
            // CMB_ThermalColorMode
            // 
            this.CMB_ThermalColorMode.FormattingEnabled = true;
            this.CMB_ThermalColorMode.Items.AddRange(new object[] {
            "Grayscale",
            "Color mode 1",
            "Color mode 2",
            "Color mode 3"});
            this.CMB_ThermalColorMode.Location = new System.Drawing.Point(12, 19);
            this.CMB_ThermalColorMode.Name = "CMB_ThermalColorMode";
            this.CMB_ThermalColorMode.Size = new System.Drawing.Size(157, 21);
            this.CMB_ThermalColorMode.TabIndex = 19;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.darkLabel11);
            this.groupBox8.Controls.Add(this.CMB_Tracking);
            this.groupBox8.Controls.Add(this.CHB_Autotracking);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox8.Location = new System.Drawing.Point(10, 56);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(180, 79);
            this.groupBox8.TabIndex = 16;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Object tracking";
            // 
            // darkLabel11
            // 
            this.darkLabel11.AutoSize = true;
            this.darkLabel11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel11.Location = new System.Drawing.Point(16, 20);
            this.darkLabel11.Name = "darkLabel11";
            this.darkLabel11.Size = new System.Drawing.Size(52, 13);
            this.darkLabel11.TabIndex = 27;
            this.darkLabel11.Text = "Tracking:";
            // 
            // CMB_Tracking
            // 
            this.CMB_Tracking.FormattingEnabled = true;
            this.CMB_Tracking.Location = new System.Drawing.Point(99, 17);
            this.CMB_Tracking.Name = "CMB_Tracking";
            this.CMB_Tracking.Size = new System.Drawing.Size(70, 21);
            this.CMB_Tracking.TabIndex = 26;
            this.CMB_Tracking.Text = "None";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.CMB_ZoomOUT);
            this.groupBox9.Controls.Add(this.darkLabel2);
            this.groupBox9.Controls.Add(this.CMB_ZoomIN);
            this.groupBox9.Controls.Add(this.darkLabel1);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox9.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox9.Location = new System.Drawing.Point(10, 372);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(164, 75);
            this.groupBox9.TabIndex = 16;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Zoom control";
            // 
            // CMB_ZoomOUT
            // 
            this.CMB_ZoomOUT.FormattingEnabled = true;
            this.CMB_ZoomOUT.Location = new System.Drawing.Point(82, 45);
            this.CMB_ZoomOUT.Name = "CMB_ZoomOUT";
            this.CMB_ZoomOUT.Size = new System.Drawing.Size(70, 21);
            this.CMB_ZoomOUT.TabIndex = 17;
            this.CMB_ZoomOUT.Text = "None";
            // 
            // darkLabel2
            // 
            this.darkLabel2.AutoSize = true;
            this.darkLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel2.Location = new System.Drawing.Point(9, 48);
            this.darkLabel2.Name = "darkLabel2";
            this.darkLabel2.Size = new System.Drawing.Size(55, 13);
            this.darkLabel2.TabIndex = 16;
            this.darkLabel2.Text = "Zoom-out:";
            // 
            // CMB_ZoomIN
            // 
            this.CMB_ZoomIN.FormattingEnabled = true;
            this.CMB_ZoomIN.Location = new System.Drawing.Point(82, 18);
            this.CMB_ZoomIN.Name = "CMB_ZoomIN";
            this.CMB_ZoomIN.Size = new System.Drawing.Size(70, 21);
            this.CMB_ZoomIN.TabIndex = 15;
            this.CMB_ZoomIN.Text = "None";
            // 
            // darkLabel1
            // 
            this.darkLabel1.AutoSize = true;
            this.darkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel1.Location = new System.Drawing.Point(9, 21);
            this.darkLabel1.Name = "darkLabel1";
            this.darkLabel1.Size = new System.Drawing.Size(48, 13);
            this.darkLabel1.TabIndex = 14;
            this.darkLabel1.Text = "Zoom-in:";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.CMB_Snapshot);
            this.groupBox11.Controls.Add(this.darkLabel19);
            this.groupBox11.Controls.Add(this.CMB_Record);
            this.groupBox11.Controls.Add(this.darkLabel10);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox11.Location = new System.Drawing.Point(10, 141);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(164, 76);
            this.groupBox11.TabIndex = 18;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Recording";
            // 
            // CMB_Snapshot
            // 
            this.CMB_Snapshot.FormattingEnabled = true;
            this.CMB_Snapshot.Location = new System.Drawing.Point(82, 46);
            this.CMB_Snapshot.Name = "CMB_Snapshot";
            this.CMB_Snapshot.Size = new System.Drawing.Size(70, 21);
            this.CMB_Snapshot.TabIndex = 27;
            this.CMB_Snapshot.Text = "None";
            // 
            // darkLabel19
            // 
            this.darkLabel19.AutoSize = true;
            this.darkLabel19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel19.Location = new System.Drawing.Point(9, 49);
            this.darkLabel19.Name = "darkLabel19";
            this.darkLabel19.Size = new System.Drawing.Size(55, 13);
            this.darkLabel19.TabIndex = 26;
            this.darkLabel19.Text = "Snapshot:";
            // 
            // CMB_Record
            // 
            this.CMB_Record.FormattingEnabled = true;
            this.CMB_Record.Location = new System.Drawing.Point(82, 19);
            this.CMB_Record.Name = "CMB_Record";
            this.CMB_Record.Size = new System.Drawing.Size(70, 21);
            this.CMB_Record.TabIndex = 25;
            this.CMB_Record.Text = "None";
            // 
            // darkLabel10
            // 
            this.darkLabel10.AutoSize = true;
            this.darkLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel10.Location = new System.Drawing.Point(9, 22);
            this.darkLabel10.Name = "darkLabel10";
            this.darkLabel10.Size = new System.Drawing.Size(74, 13);
            this.darkLabel10.TabIndex = 24;
            this.darkLabel10.Text = "REC On / Off:";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.CMB_BIT);
            this.groupBox12.Controls.Add(this.darkLabel13);
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox12.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox12.Location = new System.Drawing.Point(10, 5);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(180, 51);
            this.groupBox12.TabIndex = 19;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Built-In Test BIT";
            // 
            // CMB_BIT
            // 
            this.CMB_BIT.FormattingEnabled = true;
            this.CMB_BIT.Location = new System.Drawing.Point(99, 19);
            this.CMB_BIT.Name = "CMB_BIT";
            this.CMB_BIT.Size = new System.Drawing.Size(70, 21);
            this.CMB_BIT.TabIndex = 25;
            this.CMB_BIT.Text = "None";
            // 
            // darkLabel13
            // 
            this.darkLabel13.AutoSize = true;
            this.darkLabel13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel13.Location = new System.Drawing.Point(24, 22);
            this.darkLabel13.Name = "darkLabel13";
            this.darkLabel13.Size = new System.Drawing.Size(42, 13);
            this.darkLabel13.TabIndex = 24;
            this.darkLabel13.Text = "do_BIT";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.CMB_HoldCoordinate);
            this.groupBox13.Controls.Add(this.darkLabel20);
            this.groupBox13.Controls.Add(this.CMB_GRR);
            this.groupBox13.Controls.Add(this.darkLabel18);
            this.groupBox13.Controls.Add(this.CMB_Observe);
            this.groupBox13.Controls.Add(this.darkLabel14);
            this.groupBox13.Controls.Add(this.CMB_Pilot);
            this.groupBox13.Controls.Add(this.CMB_Stow);
            this.groupBox13.Controls.Add(this.darkLabel15);
            this.groupBox13.Controls.Add(this.darkLabel16);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox13.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox13.Location = new System.Drawing.Point(10, 217);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(164, 155);
            this.groupBox13.TabIndex = 20;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Quick mode switch";
            // 
            // CMB_HoldCoordinate
            // 
            this.CMB_HoldCoordinate.FormattingEnabled = true;
            this.CMB_HoldCoordinate.Location = new System.Drawing.Point(82, 128);
            this.CMB_HoldCoordinate.Name = "CMB_HoldCoordinate";
            this.CMB_HoldCoordinate.Size = new System.Drawing.Size(70, 21);
            this.CMB_HoldCoordinate.TabIndex = 29;
            this.CMB_HoldCoordinate.Text = "None";
            // 
            // darkLabel20
            // 
            this.darkLabel20.AutoSize = true;
            this.darkLabel20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel20.Location = new System.Drawing.Point(9, 131);
            this.darkLabel20.Name = "darkLabel20";
            this.darkLabel20.Size = new System.Drawing.Size(32, 13);
            this.darkLabel20.TabIndex = 28;
            this.darkLabel20.Text = "Hold:";
            // 
            // CMB_GRR
            // 
            this.CMB_GRR.FormattingEnabled = true;
            this.CMB_GRR.Location = new System.Drawing.Point(82, 101);
            this.CMB_GRR.Name = "CMB_GRR";
            this.CMB_GRR.Size = new System.Drawing.Size(70, 21);
            this.CMB_GRR.TabIndex = 27;
            this.CMB_GRR.Text = "None";
            // 
            // darkLabel18
            // 
            this.darkLabel18.AutoSize = true;
            this.darkLabel18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel18.Location = new System.Drawing.Point(9, 104);
            this.darkLabel18.Name = "darkLabel18";
            this.darkLabel18.Size = new System.Drawing.Size(34, 13);
            this.darkLabel18.TabIndex = 26;
            this.darkLabel18.Text = "GRR:";
            // 
            // CMB_Observe
            // 
            this.CMB_Observe.FormattingEnabled = true;
            this.CMB_Observe.Location = new System.Drawing.Point(82, 74);
            this.CMB_Observe.Name = "CMB_Observe";
            this.CMB_Observe.Size = new System.Drawing.Size(70, 21);
            this.CMB_Observe.TabIndex = 25;
            this.CMB_Observe.Text = "None";
            // 
            // darkLabel14
            // 
            this.darkLabel14.AutoSize = true;
            this.darkLabel14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel14.Location = new System.Drawing.Point(9, 77);
            this.darkLabel14.Name = "darkLabel14";
            this.darkLabel14.Size = new System.Drawing.Size(50, 13);
            this.darkLabel14.TabIndex = 24;
            this.darkLabel14.Text = "Observe:";
            // 
            // CMB_Pilot
            // 
            this.CMB_Pilot.FormattingEnabled = true;
            this.CMB_Pilot.Location = new System.Drawing.Point(82, 48);
            this.CMB_Pilot.Name = "CMB_Pilot";
            this.CMB_Pilot.Size = new System.Drawing.Size(70, 21);
            this.CMB_Pilot.TabIndex = 23;
            this.CMB_Pilot.Text = "None";
            // 
            // CMB_Stow
            // 
            this.CMB_Stow.FormattingEnabled = true;
            this.CMB_Stow.Location = new System.Drawing.Point(82, 21);
            this.CMB_Stow.Name = "CMB_Stow";
            this.CMB_Stow.Size = new System.Drawing.Size(70, 21);
            this.CMB_Stow.TabIndex = 22;
            this.CMB_Stow.Text = "None";
            // 
            // darkLabel15
            // 
            this.darkLabel15.AutoSize = true;
            this.darkLabel15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel15.Location = new System.Drawing.Point(9, 51);
            this.darkLabel15.Name = "darkLabel15";
            this.darkLabel15.Size = new System.Drawing.Size(30, 13);
            this.darkLabel15.TabIndex = 21;
            this.darkLabel15.Text = "Pilot:";
            // 
            // darkLabel16
            // 
            this.darkLabel16.AutoSize = true;
            this.darkLabel16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel16.Location = new System.Drawing.Point(9, 24);
            this.darkLabel16.Name = "darkLabel16";
            this.darkLabel16.Size = new System.Drawing.Size(34, 13);
            this.darkLabel16.TabIndex = 20;
            this.darkLabel16.Text = "Stow:";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.BTN_SaveConfig);
            this.panel1.Controls.Add(this.BTN_Close);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.panel1.Size = new System.Drawing.Size(259, 456);
            this.panel1.TabIndex = 21;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox9);
            this.panel2.Controls.Add(this.groupBox13);
            this.panel2.Controls.Add(this.groupBox11);
            this.panel2.Controls.Add(this.groupBox5);
            this.panel2.Location = new System.Drawing.Point(277, 12);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.panel2.Size = new System.Drawing.Size(186, 456);
            this.panel2.TabIndex = 22;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.groupBox7);
            this.panel3.Controls.Add(this.groupBox8);
            this.panel3.Controls.Add(this.groupBox12);
            this.panel3.Location = new System.Drawing.Point(469, 12);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.panel3.Size = new System.Drawing.Size(202, 456);
            this.panel3.TabIndex = 23;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.MaxDistanceUpDown);
            this.groupBox4.Controls.Add(this.darkLabel12);
            this.groupBox4.Controls.Add(this.CMB_Reposition);
            this.groupBox4.Controls.Add(this.darkLabel5);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox4.Location = new System.Drawing.Point(10, 372);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(180, 75);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Do reposition at target point";
            // 
            // MaxDistanceUpDown
            // 
            this.MaxDistanceUpDown.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.MaxDistanceUpDown.Location = new System.Drawing.Point(99, 49);
            this.MaxDistanceUpDown.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.MaxDistanceUpDown.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.MaxDistanceUpDown.Name = "MaxDistanceUpDown";
            this.MaxDistanceUpDown.Size = new System.Drawing.Size(70, 20);
            this.MaxDistanceUpDown.TabIndex = 28;
            this.MaxDistanceUpDown.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // darkLabel12
            // 
            this.darkLabel12.AutoSize = true;
            this.darkLabel12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel12.Location = new System.Drawing.Point(9, 52);
            this.darkLabel12.Name = "darkLabel12";
            this.darkLabel12.Size = new System.Drawing.Size(87, 13);
            this.darkLabel12.TabIndex = 27;
            this.darkLabel12.Text = "Max distance(m):";
            // 
            // CMB_Reposition
            // 
            this.CMB_Reposition.FormattingEnabled = true;
            this.CMB_Reposition.Location = new System.Drawing.Point(99, 22);
            this.CMB_Reposition.Name = "CMB_Reposition";
            this.CMB_Reposition.Size = new System.Drawing.Size(70, 21);
            this.CMB_Reposition.TabIndex = 25;
            this.CMB_Reposition.Text = "None";
            // 
            // darkLabel5
            // 
            this.darkLabel5.AutoSize = true;
            this.darkLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel5.Location = new System.Drawing.Point(9, 25);
            this.darkLabel5.Name = "darkLabel5";
            this.darkLabel5.Size = new System.Drawing.Size(60, 13);
            this.darkLabel5.TabIndex = 23;
            this.darkLabel5.Text = "Reposition:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CMB_Sharpness_IR);
            this.groupBox2.Controls.Add(this.CMB_Sharpness_Day);
            this.groupBox2.Controls.Add(this.darkLabel4);
            this.groupBox2.Controls.Add(this.darkLabel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(10, 262);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(180, 110);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sharpness settings";
            // 
            // CMB_Sharpness_IR
            // 
            this.CMB_Sharpness_IR.FormattingEnabled = true;
            this.CMB_Sharpness_IR.Location = new System.Drawing.Point(12, 81);
            this.CMB_Sharpness_IR.Name = "CMB_Sharpness_IR";
            this.CMB_Sharpness_IR.Size = new System.Drawing.Size(157, 21);
            this.CMB_Sharpness_IR.TabIndex = 25;
            // 
            // CMB_Sharpness_Day
            // 
            this.CMB_Sharpness_Day.FormattingEnabled = true;
            this.CMB_Sharpness_Day.Location = new System.Drawing.Point(12, 34);
            this.CMB_Sharpness_Day.Name = "CMB_Sharpness_Day";
            this.CMB_Sharpness_Day.Size = new System.Drawing.Size(157, 21);
            this.CMB_Sharpness_Day.TabIndex = 24;
            // 
            // darkLabel4
            // 
            this.darkLabel4.AutoSize = true;
            this.darkLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel4.Location = new System.Drawing.Point(9, 65);
            this.darkLabel4.Name = "darkLabel4";
            this.darkLabel4.Size = new System.Drawing.Size(65, 13);
            this.darkLabel4.TabIndex = 23;
            this.darkLabel4.Text = "for IR mode:";
            // 
            // darkLabel3
            // 
            this.darkLabel3.AutoSize = true;
            this.darkLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel3.Location = new System.Drawing.Point(9, 18);
            this.darkLabel3.Name = "darkLabel3";
            this.darkLabel3.Size = new System.Drawing.Size(73, 13);
            this.darkLabel3.TabIndex = 22;
            this.darkLabel3.Text = "for Day mode:";
            // 
            // NextVisionConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 480);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NextVisionConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "NextVisionSettingsTool";
            this.Text = "Gimbal control properties";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NextVisionConfig_FormClosing);
            this.Shown += new System.EventHandler(this.NextVisionConfig_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PilotAngleUpDown)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxDistanceUpDown)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
