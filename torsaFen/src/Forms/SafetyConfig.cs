/*
 * Lets the user view and change a connected vehicle's failsafe parameters for low battery, RC
 * loss, telemetry loss, geofence breach and return home. The constructor runs RequestSafetyParams
 * inside a progress dialog to ask the interface for fourteen named parameters. UpdateUI then
 * copies the values it finds in the interface's parameter table into the radio buttons and text
 * boxes. Only when every group loads does the form attach its event handlers and tooltips;
 * otherwise it closes itself. The Apply button turns radio choices into integer indices and text
 * boxes into numbers, checks each box with ValidateFields, and writes the results back with
 * setParam. The allTestsPassed flag then decides whether the form closes.
 */
namespace torsaFen.Forms
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DarkUI.Forms;
    using DarkUI.Controls;
    using Utilities;

    internal partial class SafetyConfig : DarkForm
    {
        /// <summary>
        /// Link to the vehicle, copied from MainView.MavInterface once in the constructor; every
        /// parameter read and write of this form goes through it.
        /// </summary>
        private readonly MAVLinkInterface _interface;
        /// <summary>
        /// Result flag for one Apply press: darkButton1_Click sets it true first, ValidateFields
        /// clears it for each rejected box, and a write exception clears it too; only when it is
        /// still true at the end does the form close.
        /// </summary>
        private bool allTestsPassed = true;

        /// <summary>
        /// Loading runs in a fixed order: fetch parameters, fill the controls with UpdateUI, and
        /// only then attach the CheckedChanged handlers and tooltips, so filling the controls never
        /// passes through those handlers.
        /// </summary>
        public SafetyConfig()
        {
            // Get the modal interface for this form
            _interface = MainView.MavInterface;

            // Without an interface nothing can be read, so the constructor stops before
            // InitializeComponent and the form has no controls.
            if (_interface == null) return;

            InitializeComponent();
            // Overrides the designer's TopMost = true so the form does not stay above other
            // windows; the MouseEnter handler below brings it forward instead.
            this.TopMost = false;

            // Request parameters
            try
            {
                // Parameter fetch
                IProgressReporterDialog PRDlg = new Dialogs.ProgressReporterDialog
                {
                    StartPosition = FormStartPosition.CenterScreen,
                    TopMost = false,
                    Text = "Reading UAV safety settings"
                };

                // The dialog follows the application's day or night scheme from
                // MainView.isDayMode; ApplyTheme needs the concrete dialog's Controls, hence the
                // cast from the interface type.
                SeldaTra.ColorTheme MyProgressTheme = new SeldaTra.ColorTheme()
                {
                    Theme = MainView.isDayMode ? SeldaTra.ColorTheme.ColorScheme.Day : SeldaTra.ColorTheme.ColorScheme.Night
                };
                MyProgressTheme.ApplyTheme((PRDlg as Dialogs.ProgressReporterDialog).Controls);

                // RequestSafetyParams is the background work; it receives the dialog so it can
                // post one status line per parameter group.
                PRDlg.DoWork += RequestSafetyParams;
                PRDlg.UpdateStatus("Reading UAV safety settings");
                PRDlg.RunBackgroundOperation();
                // The dialog is disposed as soon as RunBackgroundOperation returns; UpdateUI then
                // reads whatever values the interface holds at that point.
                PRDlg.Dispose();
            }
            catch
            {
                // A failure here is only reported; construction continues, and UpdateUI decides
                // whether the form stays open, because missing values make it return false.
                DarkMessageBox.ShowError("Unable to read parameters. Please retry...", "Ooops, something went wrong", DarkDialogButton.OkCancel);
            }

            // UpdateUI shows its own error and returns false at the first parameter group it
            // cannot fill, and the form then closes itself.
            if (UpdateUI())
            {
                // Handlers and tooltips are attached only to a fully loaded form.
                HookEvents();
                SetTooltips();

                // With TopMost off, moving the pointer onto the form activates it and brings it to
                // the front.
                this.MouseEnter += (object sender, EventArgs e) =>
                {
                    this.Activate();
                };
            }
            else
            {
                this.Close();
            }
        }

        #region Helpers

        /// <summary>
        /// Attaches help text to the question-mark picture boxes. Each icon sits beside one row in
        /// the designer layout, so the texts must follow that pairing: icons 1 and 2 for the return
        /// types, 3 to 6 for the battery options, 7 to 10 for RC loss, 11 to 14 for telemetry loss,
        /// 15 to 18 for the geofence options, and 19 and 20 for the radius and altitude boxes.
        /// </summary>
        private void SetTooltips()
        {
            // The parts are joined with CRLF so the tooltip shows one statement per line.
            uiToolTip.SetToolTip(ToolTipIcon_1, "Return to arming position via direct path. " + "\r\n" +
                                                "Climb to 'Return Home Altitude' if lower, otherwise stay at current altitude. " + "\r\n" +
                                                "Do a transition to fixed-wing when in copter and far away from arming point. " + "\r\n" +
                                                "Fly toward the arming position in a strait line at constant altitude. " + "\r\n" +
                                                "Begin a loiter down to 'Loiter Altitude' when close to the home point. " + "\r\n" +
                                                "Do transition to multi-rotor when reaching 'Loiter Altitude'. " + "\r\n" +
                                                "Land vertical at arming position.");

            uiToolTip.SetToolTip(ToolTipIcon_2, "Return to a planned mission landing, if available, via direct path, " + "\r\n" +
                                                "else return to home via direct path.");

            // Icons 3 to 6 follow LowBatteryOption_1 to LowBatteryOption_4 from top to bottom.
            uiToolTip.SetToolTip(ToolTipIcon_3, "Only display warning messages. " + "\r\n" +
                                                "No automatic action will be triggered at any battery level. " + "\r\n" +
                                                "The pilot has the full responsibility to land before the battery is empty.");

            uiToolTip.SetToolTip(ToolTipIcon_4, "The 'Return Home Mode' is activated " + "\r\n" +
                                                "when reaching the 'Battery Action Level' according to the settings for 'Return Home Settings'.  " + "\r\n" +
                                                "It can be overruled by sending variant commands via the GCS or manual flight control.");

            uiToolTip.SetToolTip(ToolTipIcon_5, "When reaching the 'Battery Action Level', " + "\r\n" +
                                                "a transition to copter mode is performed immediately and a vertical descent " + "\r\n" +
                                                "with maximum sink rate is performed at the current position. " + "\r\n" +
                                                "This emergency landing could damage the airframe even when landing on a level surface." + "\r\n" +
                                                "It can be aborted by sending variant commands via the GCS or manual flight control.");

            uiToolTip.SetToolTip(ToolTipIcon_6, "A combination of the above: " + "\r\n" +
                                                "The 'Return Mode' is activated when reaching the 'Battery Action Level'. " + "\r\n" +
                                                "If the landing is not completed when the 'Battery Emergency Level' is reached, " + "\r\n" +
                                                "a transition to multi-rotor mode and fast descent at the current position are performed. " + "\r\n" +
                                                "All actions can be overruled by sending variant commands via the GCS or manual flight control.");

            // Icons 7 to 10 follow RCLossOption_1 to RCLossOption_4 in order.
            uiToolTip.SetToolTip(ToolTipIcon_7, "No Action, the current Flight mode is not changed.");
            uiToolTip.SetToolTip(ToolTipIcon_8, "Switch to Loiter mode. Vehicle will circle around its current GPS position and altitude.");
            uiToolTip.SetToolTip(ToolTipIcon_9, "The 'Return Home Mode' is activated according to the settings for 'Return Home Settings'");
            uiToolTip.SetToolTip(ToolTipIcon_10, "A transition to copter mode is performed and a vertical decent with maximum sink rate " + "\r\n" +
                                                "at the current position and altitude. " + "\r\n" +
                                                "This emergency landing could damage the airframe even when landing on a level surface");

            // Same four texts as the RC loss icons, paired with TelemetryLossOption_1 to
            // TelemetryLossOption_4.
            uiToolTip.SetToolTip(ToolTipIcon_11, "No Action, the current Flight mode is not changed.");
            uiToolTip.SetToolTip(ToolTipIcon_12, "Switch to Loiter mode. Vehicle will circle around its current GPS position and altitude.");
            uiToolTip.SetToolTip(ToolTipIcon_13, "The 'Return Home Mode' is activated according to the settings for 'Return Home Settings'");
            uiToolTip.SetToolTip(ToolTipIcon_14, "A transition to copter mode is performed and a vertical decent with maximum sink rate " + "\r\n" +
                                                "at the current position and altitude. " + "\r\n" +
                                                "This emergency landing could damage the airframe even when landing on a level surface");

            // The geofence group uses a different order: the warning-only choice is second and
            // 'Return' is fourth, matching GeoBreachOption_1 to GeoBreachOption_4.
            uiToolTip.SetToolTip(ToolTipIcon_15, "No Action, the current Flight mode is not changed.");
            uiToolTip.SetToolTip(ToolTipIcon_16, "Only display warning messages. No automatic action will be triggered.");
            uiToolTip.SetToolTip(ToolTipIcon_17, "Switch to Loiter mode. Vehicle will circle around its current GPS position and altitude.");
            uiToolTip.SetToolTip(ToolTipIcon_18, "The 'Return Home Mode' is activated according to the settings for 'Return Home Settings'");

            // Icons 19 and 20 sit beside the radius and altitude boxes rather than beside an
            // option, so their texts describe a value instead of an action.
            uiToolTip.SetToolTip(ToolTipIcon_19, "Default geofence radius around the home point(arming position). " + "\r\n" +
                                                "this will independent of other geofences that are defined in mission. " + "\r\n" +
                                                "Set to 0 when the function is not in use.");

            uiToolTip.SetToolTip(ToolTipIcon_20, "Default geofence altitude around the home point(arming position). " + "\r\n" +
                                                "this will independent of other geofences that are defined in mission. " + "\r\n" +
                                                "Set to 0 when the function is not in use.");
        }

        #endregion

        #region Events

        /// <summary>
        /// Called only after UpdateUI has filled the controls, so these handlers react to user
        /// clicks and not to the initial loading.
        /// </summary>
        private void HookEvents()
        {
            // Telemetry loss action
            TelemetryLossOption_1.CheckedChanged += (object sender, EventArgs e) =>
            {
                // The timeout box can be edited only when an action other than 'No Action' is
                // chosen; Apply still validates and writes its value in either state.
                TB_DataLinkLossTimeout.Enabled = !TelemetryLossOption_1.Checked;
            };

            // RC loss action
            RCLossOption_1.CheckedChanged += (object sender, EventArgs e) =>
            {
                // Same rule for the RC loss timeout box.
                TB_RcLossTimeout.Enabled = !RCLossOption_1.Checked;
            };
        }

        #endregion

        #region Download Instruments

        /// <summary>
        /// Runs as the progress dialog's DoWork and asks the interface for each parameter by name,
        /// grouped in the same order as the form's sections. It returns nothing; UpdateUI later
        /// reads the results through MAVlist[...].param. Only TimeoutException is handled here;
        /// other exceptions are not caught in this method.
        /// </summary>
        private void RequestSafetyParams(IProgressReporterDialog progress_sender)
        {
            try
            {
                // Low voltage handling
                progress_sender.UpdateStatus("Battery emergency settings...");
                // The action index and three thresholds; UpdateUI treats the thresholds as
                // fractions and shows them as percentages.
                _interface.GetParam("COM_LOW_BAT_ACT");
                _interface.GetParam("BAT_LOW_THR");
                _interface.GetParam("BAT_CRIT_THR");
                _interface.GetParam("BAT_EMERGEN_THR");

                // RC Loss handling
                progress_sender.UpdateStatus("RC loss emergency settings...");
                // Action index and timeout for RC loss; the timeout is shown with two decimals.
                _interface.GetParam("NAV_RCL_ACT");
                _interface.GetParam("COM_RC_LOSS_T");

                // Data link loss handling
                progress_sender.UpdateStatus("Telemetry loss emergency settings...");
                // Action index and timeout for telemetry loss, handled the same way as RC loss.
                _interface.GetParam("NAV_DLL_ACT");
                _interface.GetParam("COM_DL_LOSS_T");

                // Geofence breach
                progress_sender.UpdateStatus("Geofence settings...");
                // Action index plus the horizontal and vertical limits, which UpdateUI shows as
                // whole numbers.
                _interface.GetParam("GF_ACTION");
                _interface.GetParam("GF_MAX_HOR_DIST");
                _interface.GetParam("GF_MAX_VER_DIST");

                // RTL settings
                progress_sender.UpdateStatus("RTL return altitude...");
                // UpdateUI also copies this value into MainView.Mission.ReturnAltitude.
                _interface.GetParam("RTL_RETURN_ALT");

                // RTL type
                progress_sender.UpdateStatus("RTL action settings...");
                // RTL_TYPE selects between the two return radio buttons; RTL_DESCEND_ALT fills the
                // loiter altitude box.
                _interface.GetParam("RTL_TYPE");
                _interface.GetParam("RTL_DESCEND_ALT");
            }
            catch (TimeoutException e)
            {
                // A timeout on any request skips all the requests after it; the warning is shown,
                // the error is logged, and the form is asked to close.
                DarkMessageBox.ShowWarning("Parameters fetch is failed with timeout. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                MainView.log.Error("SafetyConfig. Parameters fetch failed!", e);
                this.Close();
            }
        }
        #endregion

        #region Update Form

        /// <summary>
        /// Copies each fetched parameter into its control, one try block per group, and returns
        /// true only if all seven blocks succeed. A missing entry is turned into a
        /// NullReferenceException on purpose, so the block's catch shows a group-specific error and
        /// returns false at once, leaving the later groups unfilled.
        /// </summary>
        private bool UpdateUI()
        {
            // Low Battery
            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_LOW_BAT_ACT"] == null) throw new NullReferenceException();

                // The stored value is an index: 0 to 3 check options 1 to 4. Any other value
                // matches no case, so the designer default, option 1, stays checked.
                switch ((int)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_LOW_BAT_ACT"])
                {
                    case 0:
                        LowBatteryOption_1.Checked = true;
                        break;
                    case 1:
                        LowBatteryOption_2.Checked = true;
                        break;
                    case 2:
                        LowBatteryOption_3.Checked = true;
                        break;
                    case 3:
                        LowBatteryOption_4.Checked = true;
                        break;
                }

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_LOW_THR"] == null) throw new NullReferenceException();


                // Stored as a fraction and shown as a whole percentage: 0.15 becomes 15, and 0.156
                // gives 15.6, which rounds to 16.
                TB_BatteryWarn.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_LOW_THR"].GetValue() * 100));

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"] == null) throw new NullReferenceException();


                TB_BatteryFailsafe.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"].GetValue() * 100));

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_EMERGEN_THR"] == null) throw new NullReferenceException();


                TB_BatteryEmergency.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_EMERGEN_THR"].GetValue() * 100));
            }
            catch
            {
                DarkMessageBox.ShowError("Battery parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            // RC Loss
            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_RCL_ACT"] == null) throw new NullReferenceException();

                // Same index mapping as the battery action; values outside 0 to 3 keep option 1,
                // 'No Action'.
                switch ((int)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_RCL_ACT"].GetValue())
                {
                    case 0:
                        RCLossOption_1.Checked = true;
                        break;
                    case 1:
                        RCLossOption_2.Checked = true;
                        break;
                    case 2:
                        RCLossOption_3.Checked = true;
                        break;
                    case 3:
                        RCLossOption_4.Checked = true;
                        break;
                }

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_RC_LOSS_T"] == null) throw new NullReferenceException();


                // Resolution and recommendations are from FW: atoi(state.param_value), .2f format is used for correct rounding of floats.
                TB_RcLossTimeout.Text = String.Format("{0:F2}", (float)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_RC_LOSS_T"].GetValue());
                // Set explicitly here because HookEvents has not yet attached the handler that
                // otherwise keeps this box in step with option 1.
                TB_RcLossTimeout.Enabled = !RCLossOption_1.Checked;
            }
            catch
            {
                DarkMessageBox.ShowError("RC Link loss parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            // Telemetry Loss
            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_DLL_ACT"] == null) throw new NullReferenceException();

                switch ((int)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["NAV_DLL_ACT"].GetValue())
                {
                    case 0:
                        TelemetryLossOption_1.Checked = true;
                        break;
                    case 1:
                        TelemetryLossOption_2.Checked = true;
                        break;
                    case 2:
                        TelemetryLossOption_3.Checked = true;
                        break;
                    case 3:
                        TelemetryLossOption_4.Checked = true;
                        break;
                }

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_DL_LOSS_T"] == null) throw new NullReferenceException();


                // Resolution and recommendations are from FW: atoi(state.param_value), .2f format is used for correct rounding of floats.
                TB_DataLinkLossTimeout.Text = String.Format("{0:F2}", (float)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["COM_DL_LOSS_T"].GetValue());
                // Set explicitly for the same reason as the RC timeout: the handler is not
                // attached yet.
                TB_DataLinkLossTimeout.Enabled = !TelemetryLossOption_1.Checked;
            }
            catch
            {
                DarkMessageBox.ShowError("Data Link loss parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            // Geofence
            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_ACTION"] == null) throw new NullReferenceException();

                switch ((int)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_ACTION"].GetValue())
                {
                    case 0:
                        GeoBreachOption_1.Checked = true;
                        break;
                    case 1:
                        GeoBreachOption_2.Checked = true;
                        break;
                    case 2:
                        GeoBreachOption_3.Checked = true;
                        break;
                    case 3:
                        GeoBreachOption_4.Checked = true;
                        break;
                }

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_MAX_HOR_DIST"] == null) throw new NullReferenceException();


                // Shown as whole metres after rounding, so 150.6 appears as 151; Apply writes the
                // box text back as it stands, so saving the unchanged box writes 151.
                TB_GeofenceRadius.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_MAX_HOR_DIST"].GetValue()));

                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_MAX_VER_DIST"] == null) throw new NullReferenceException();


                TB_GeofenceAltitude.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["GF_MAX_VER_DIST"].GetValue()));
            }
            catch
            {
                DarkMessageBox.ShowError("Geofence parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            // RTL settings
            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_RETURN_ALT"] == null) throw new NullReferenceException();


                // Rounded to whole metres for display, so 30.4 appears as 30.
                TB_RTL_Altitude.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_RETURN_ALT"].GetValue()));

                // The mission's return altitude keeps the unrounded value, so it can differ from
                // the box, for example 30.4 against 30.
                MainView.Mission.ReturnAltitude = (float)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_RETURN_ALT"].GetValue();
            }
            catch
            {
                DarkMessageBox.ShowError("RTL altitude parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_TYPE"] == null) throw new NullReferenceException();

                // Only 0 and 1 have their own buttons; any other value falls to the default branch
                // and selects the first type.
                switch ((int)_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_TYPE"].GetValue())
                {
                    case 0:
                        RTL_Type1.Checked = true;
                        break;
                    case 1:
                        RTL_Type2.Checked = true;
                        break;
                    default:
                        // Set to default mode
                        RTL_Type1.Checked = true;
                        break;
                }
            }
            catch
            {
                DarkMessageBox.ShowError("RTL type parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }

            try
            {
                // Check whether value is provided by FW or not
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_DESCEND_ALT"] == null) throw new NullReferenceException();


                // Loiter altitude, rounded to whole metres in the same way as the return altitude.
                TB_RTL_LoiterAltitude.Text = String.Format("{0:D}", (int)Math.Round(_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_DESCEND_ALT"].GetValue()));
            }
            catch
            {
                DarkMessageBox.ShowError("RTL loiter parameters are not available. Please retry...", "Parameters reading error", DarkDialogButton.OkCancel);
                return false;
            }
            // Reached only when all seven groups have filled their controls.
            return true;
        }
        #endregion

        #region File buttons

        /// <summary>
        /// Closes without writing anything, so values typed since loading are dropped.
        /// </summary>
        private void darkButton2_Click(object sender, EventArgs e)
        {
            // Close dialog
            this.Close();
        }

        #endregion

        #region Input audit

        /// <summary>
        /// Checks numeric text character by character. It allows digits, comma, dot and minus, and
        /// requires a non-empty string that does not start with a separator. After commas are
        /// treated as dots, at most one decimal separator may remain. The position of a minus sign
        /// is not checked: '5-3' passes here and is rejected later by the parse in ValidateFields.
        /// </summary>
        private bool ValidateInput(string value)
        {
            bool bResult = false;
            // Counts every character outside the allowed set; the repeated comma and dot in the
            // class do not widen it.
            int iBadCharacters = System.Text.RegularExpressions.Regex.Matches(value, @"[^0-9,.,.-]").Count;

            // Replace decimal separator
            value = value.Replace(",", ".");

            // Separator usage check
            int iSepCount = value.Split('.').Length;

            // Invalid character handling: empty string or decimal separator at the start of the string
            if (value.Length <= 0 || value[0] == '.' || value[0] == ',') iBadCharacters++;

            // Splitting on '.' gives one part more than there are separators, so at most two parts
            // means at most one separator: '12.5' gives 2 and passes, '1.2.3' gives 3 and fails,
            // and ',5' fails through the leading-separator rule.
            if ((iBadCharacters == 0) && (iSepCount <= 2))
            {
                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Validates one input control against an inclusive range and colours it: orange with black
        /// text when rejected, theme colours when accepted. A rejection also clears allTestsPassed,
        /// which is how darkButton1_Click learns of it. The bounds default to the full float range,
        /// so leaving them out checks only the format. Controls other than ComboBox and DarkTextBox
        /// are always rejected.
        /// </summary>
        private bool ValidateFields(Control ctr, float minValue = Single.MinValue, float maxValue = Single.MaxValue)
        {
            bool bResult = false;

            // A combo box passes only when its text is non-empty and equals one of its items.
            if (ctr is ComboBox)
            {
                ComboBox ctr_ = ((ComboBox)(ctr));
                bResult = true;

                if (ctr_.Text.Length == 0)
                {
                    bResult = false;
                }
                // Items.Contains compares against the item objects, so the text must match an item
                // exactly.
                if (!ctr_.Items.Contains(ctr_.Text))
                {
                    bResult = false;
                }
            }
            else if (ctr is DarkTextBox)
            {
                DarkTextBox ctr_ = ((DarkTextBox)(ctr));

                // Writes the comma-to-dot change back into the box itself, so '2,5' shows as '2.5'
                // after Apply, and the caller's later Double.TryParse reads the same text.
                ctr_.Text = ctr_.Text.Replace(",", ".");
                bResult = ValidateInput(ctr_.Text);

                if (ctr_.Text.Length == 0)
                {
                    bResult = false;
                }

                float fValue = float.NaN;

                // The invariant culture matches the dot separator produced above, so parsing does
                // not depend on the system locale.
                if (Single.TryParse(ctr_.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue))
                {
                    // Bounds are inclusive: with 0 and 100, '100' passes and '100.5' fails.
                    if ((fValue > maxValue) || (fValue < minValue))
                    {
                        bResult = false;
                    }
                }
                else
                {
                    bResult = false;
                }
            }
            else
            {
                bResult = false;
            }

            // The colouring is applied on every call, so a box that failed on an earlier Apply
            // loses its orange once it passes.
            if (!bResult)
            {
                ctr.BackColor = System.Drawing.Color.Orange;
                ctr.ForeColor = System.Drawing.Color.Black;

                // Never set back to true here; only darkButton1_Click resets it before a new pass.
                allTestsPassed = false;
            }
            else
            {
                // A passing box gets the current day or night colours, which replaces any earlier
                // orange marking.
                SeldaTra.ColorTheme MyColors = new SeldaTra.ColorTheme()
                {
                    Theme = MainView.isDayMode ? SeldaTra.ColorTheme.ColorScheme.Day : SeldaTra.ColorTheme.ColorScheme.Night
                };

                ctr.BackColor = MyColors.BackColorLight;
                ctr.ForeColor = MyColors.ForeColor;
            }

            return bResult;
        }

        /// <summary>
        /// Writes all groups in order: battery, RC loss, telemetry loss, geofence, return home.
        /// Each radio group's index is always written. A numeric box is written only if
        /// ValidateFields accepts it; a rejected box is skipped and marked, while the other values
        /// are still sent. The form closes only if no box was rejected and no write threw.
        /// </summary>
        private void darkButton1_Click(object sender, EventArgs e)
        {
            // Without an open link nothing is written and the form stays open.
            if (_interface.BaseStream.IsOpen == true)
            {
                // Reset for this pass so a box rejected on an earlier press does not block closing
                // now.
                allTestsPassed = true;

                // Write parameters
                try
                {
                    double fValue;
                    // Each group starts from 0, so a group with no radio checked writes index 0.
                    int iValue = 0;

                    // Low Battery
                    {
                        // The first checked option wins; the order of the tests matches the 0 to 3
                        // indices that UpdateUI reads.
                        if (LowBatteryOption_1.Checked)
                        {
                            iValue = 0;
                        }
                        else if (LowBatteryOption_2.Checked)
                        {
                            iValue = 1;
                        }
                        else if (LowBatteryOption_3.Checked)
                        {
                            iValue = 2;
                        }
                        else if (LowBatteryOption_4.Checked)
                        {
                            iValue = 3;
                        }

                        // Write parameter to FW if changed
                        _interface.setParam("COM_LOW_BAT_ACT", iValue, false); // Do not retry

                        // value range check
                        if (ValidateFields(TB_BatteryWarn, 0, 100))
                        {
                            // The return value is not needed because ValidateFields has just
                            // parsed the same text. The percentage is scaled back to a fraction,
                            // so 15 is written as 0.15.
                            Double.TryParse(TB_BatteryWarn.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("BAT_LOW_THR", fValue * 0.01f, false); // Do not retry
                        }

                        // value range check
                        if (ValidateFields(TB_BatteryFailsafe, 0, 100))
                        {
                            Double.TryParse(TB_BatteryFailsafe.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("BAT_CRIT_THR", fValue * 0.01f, false); // Do not retry
                        }

                        // value range check
                        if (ValidateFields(TB_BatteryEmergency, 0, 100))
                        {
                            Double.TryParse(TB_BatteryEmergency.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("BAT_EMERGEN_THR", fValue * 0.01f, false); // Do not retry
                        }
                    }

                    // RC Loss
                    {
                        iValue = 0;

                        if (RCLossOption_1.Checked)
                        {
                            iValue = 0;
                        }
                        else if (RCLossOption_2.Checked)
                        {
                            iValue = 1;
                        }
                        else if (RCLossOption_3.Checked)
                        {
                            iValue = 2;
                        }
                        else if (RCLossOption_4.Checked)
                        {
                            iValue = 3;
                        }

                        // Write parameter to FW if changed
                        _interface.setParam("NAV_RCL_ACT", iValue, false); // Do not retry

                        // value range check
                        if (ValidateFields(TB_RcLossTimeout, 0, 300))
                        {
                            // Timeouts are accepted from 0 to 300 and written unscaled, in the
                            // same unit shown on the form.
                            Double.TryParse(TB_RcLossTimeout.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("COM_RC_LOSS_T", fValue, false); // Do not retry
                        }
                    }

                    // Telemetry Loss
                    {
                        iValue = 0;

                        if (TelemetryLossOption_1.Checked)
                        {
                            iValue = 0;
                        }
                        else if (TelemetryLossOption_2.Checked)
                        {
                            iValue = 1;
                        }
                        else if (TelemetryLossOption_3.Checked)
                        {
                            iValue = 2;
                        }
                        else if (TelemetryLossOption_4.Checked)
                        {
                            iValue = 3;
                        }

                        // Write parameter to FW if changed
                        _interface.setParam("NAV_DLL_ACT", iValue, false); // Do not retry

                        // value range check
                        if (ValidateFields(TB_DataLinkLossTimeout, 0, 300))
                        {
                            Double.TryParse(TB_DataLinkLossTimeout.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("COM_DL_LOSS_T", fValue, false); // Do not retry
                        }
                    }

                    // Geofence
                    {
                        iValue = 0;

                        if (GeoBreachOption_1.Checked)
                        {
                            iValue = 0;
                        }
                        else if (GeoBreachOption_2.Checked)
                        {
                            iValue = 1;
                        }
                        else if (GeoBreachOption_3.Checked)
                        {
                            iValue = 2;
                        }
                        else if (GeoBreachOption_4.Checked)
                        {
                            iValue = 3;
                        }

                        // Write parameter to FW if changed
                        _interface.setParam("GF_ACTION", iValue, false); // Do not retry

                        // value range check
                        if (ValidateFields(TB_GeofenceRadius))
                        {
                            // No bounds are passed for the geofence limits, so any well-formed
                            // number, including a negative one, is written.
                            Double.TryParse(TB_GeofenceRadius.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("GF_MAX_HOR_DIST", fValue, false); // Do not retry
                        }

                        // value range check
                        if (ValidateFields(TB_GeofenceAltitude))
                        {
                            Double.TryParse(TB_GeofenceAltitude.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("GF_MAX_VER_DIST", fValue, false); // Do not retry
                        }
                    }

                    // RTL Return Altitude
                    {
                        // RTL_TYPE is 0 for the first button and 1 for the second; the else
                        // branch, reached when neither is checked, writes 0.
                        if (RTL_Type1.Checked)
                        {
                            // Write parameter to FW if changed
                            _interface.setParam("RTL_TYPE", 0, false); // Do not retry
                        }
                        else if (RTL_Type2.Checked)
                        {
                            // Write parameter to FW if changed
                            _interface.setParam("RTL_TYPE", 1, false); // Do not retry
                        }
                        else
                        {
                            // Write parameter to FW to default
                            _interface.setParam("RTL_TYPE", 0, false); // Do not retry
                        }

                        // value range check
                        if (ValidateFields(TB_RTL_Altitude, 0))
                        {
                            // Minimum 0 and no maximum: '-5' is rejected and '500' is accepted.
                            Double.TryParse(TB_RTL_Altitude.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("RTL_RETURN_ALT", fValue, false); // Do not retry

                            // Keeps the mission's return altitude in step with the value just
                            // written, as UpdateUI does on load.
                            MainView.Mission.ReturnAltitude = (float)fValue;
                        }

                        // value range check
                        if (ValidateFields(TB_RTL_LoiterAltitude, 0))
                        {
                            Double.TryParse(TB_RTL_LoiterAltitude.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fValue);

                            // Write parameter to FW if changed
                            _interface.setParam("RTL_DESCEND_ALT", fValue, false); // Do not retry
                        }
                    }
                }
                catch
                {
                    // An exception stops the remaining writes of this pass; writes issued before
                    // it are not undone here.
                    DarkMessageBox.ShowError("Unable to write parameters. Please retry...", "Ooops, something went wrong", DarkDialogButton.OkCancel);
                    allTestsPassed = false;
                }
                // Check writing results
                if (allTestsPassed)
                {
                    // The form is closed before the notice is shown, so the message appears on its
                    // own.
                    this.Close();
                    DarkMessageBox.ShowInformation("Safety parameters are changed. Please replug aircraft battery.", "Safety settings", DarkDialogButton.Ok);
                    return;
                }
            }
            else
            {
                // Nothing is validated or written while the link is closed.
                DarkMessageBox.ShowError("No connection between GCS and UAV. Please connect first.", "Communication error", DarkDialogButton.Ok);
                return;
            }
        }
    }
    #endregion
}
