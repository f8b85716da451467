/*
 * Shows one autopilot parameter, FW_AIRSPD_TRIM, as the mission cruise airspeed and lets the user
 * change it. The constructor runs RequestFlightParams through a progress dialog, then UpdateUI
 * copies the value from the current system and component parameter list into the text box. If
 * UpdateUI fails, the form calls Close before any handlers are hooked. Apply checks the box with
 * ValidateFields and ValidateInput against a 14 to 37 range and writes it with setParam. The form
 * closes only if the allTestsPassed flag, which validation and write errors both clear, is still
 * true.
 */
using DarkUI.Controls;
using DarkUI.Forms;
using torsaFen.SeldaTra;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms
{
    /// <summary>
    /// UAV settings form.
    /// </summary>
    public partial class FlightSettings : DarkForm
    {
        private readonly MAVLinkInterface _interface;
        /// <summary>
        /// Shared by ApplySettings and ValidateFields: reset to true at the start of each apply,
        /// and set false by a failed field or a write exception.
        /// </summary>
        private bool allTestsPassed = true;
                
        /// <summary>
        /// Constructor.
        /// </summary>
        public FlightSettings()
        {
            _interface = MainView.MavInterface;

            // With no interface the constructor returns before InitializeComponent, so the form
            // has no controls.
            if (_interface == null)
                return;

            InitializeComponent();
            
            TopMost = false;

            try
            {
                // DoWork is wired to RequestFlightParams, so the parameter request runs when
                // RunBackgroundOperation is called; UpdateUI reads the result afterwards.
                IProgressReporterDialog dialog = new torsaFen.Forms.Dialogs.ProgressReporterDialog
                {
                    StartPosition = FormStartPosition.CenterScreen,
                    Text = "Reading UAV settings",
                    TopMost = false
                };

                // Matches the dialog's colours to the main view's day or night mode.
                new ColorTheme
                {
                    Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night,
                }.ApplyTheme((dialog as torsaFen.Forms.Dialogs.ProgressReporterDialog).Controls);

                dialog.DoWork += RequestFlightParams;
                dialog.UpdateStatus("Reading UAV safety settings");
                dialog.RunBackgroundOperation();
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                // A read failure is only reported here; UpdateUI still runs and decides whether
                // the form stays open.
                DarkMessageBox.ShowError(
                    "Unable to read settings. Please retry...", 
                    "Ooops, something went wrong", 
                    DarkDialogButton.Close);

                MainView.log.Error("FlightSettings: Unable to read parameters.", ex);
            }

            // Buttons get handlers only when the value loaded; otherwise the form calls Close.
            if (UpdateUI())
            {
                HookEvents();
                SetTooltips();

                // The form activates itself whenever the pointer enters it.
                this.MouseEnter += delegate (System.Object sender, EventArgs e)
                {
                    this.Activate();
                };
            }
            else
                this.Close();
            
        }

        private void SetTooltips()
        {

        }

        /// <summary>
        /// Hook events to handlers
        /// </summary>
        private void HookEvents()
        {
            BTN_Apply.Click += ApplySettings;
            BTN_Close.Click += delegate (System.Object sender, EventArgs e)
            {
                this.Close();
            };
        }


        private void ApplySettings(object sender, EventArgs e)
        {
            // Nothing is validated or written unless the link's base stream is open.
            if (_interface.BaseStream.IsOpen)
            {
                // Reset so that a failed earlier attempt does not keep a now-valid apply from
                // closing the form.
                allTestsPassed = true;
                
                try
                {
                    // Apply settings                        
                    if (ValidateFields(TB_CruiseAirspeed, 14, 37))
                    {
                        // ValidateFields has already swapped commas for dots in the box, so the
                        // invariant parse works; for example "22,5" becomes "22.5" and parses to
                        // 22.5.
                        double.TryParse(TB_CruiseAirspeed.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out double Value);
                        _interface.setParam("FW_AIRSPD_TRIM", Value, false);
                    }
                }
                catch (Exception ex)
                {
                    DarkMessageBox.ShowError(
                        "Unable to write parameters. Please retry...",
                        "Ooops, something went wrong", 
                        DarkDialogButton.Close);

                    allTestsPassed = false;

                    MainView.log.Error("FlightSettings: Unable to write parameters.", ex);
                }

                // An out-of-range value clears the flag in ValidateFields and skips the write, so
                // the form stays open with the box marked orange.
                if (allTestsPassed)
                {
                    Close();
                }
            }
            else
            {
                DarkMessageBox.ShowError("No connection between GCS and UAV. Please connect first.",
                                         "Communication error", DarkDialogButton.Ok);
            }
        }

        /// <summary>
        /// Request parameters from APM.
        /// </summary>
        /// <param name="progress_sender">IProgressReporterDialog interface</param>
        private void RequestFlightParams(IProgressReporterDialog progress_sender)
        {
            try
            {
                progress_sender.UpdateStatus("Cruise airspeed settings...");
                // The returned value is not used here; UpdateUI reads the parameter from the
                // MAVlist collection afterwards.
                _interface.GetParam("FW_AIRSPD_TRIM"); // Airspeed
            }
            catch (Exception ex)
            {
                MainView.log.Error("FlightSettings: Unable to request parameters.", ex);
            }
        }

        /// <summary>
        /// Update the UI with new values.
        /// </summary>
        private bool UpdateUI()
        {
            // Read the current Data
            try
            {
                // An explicit throw sends a missing parameter down the same error path as any
                // other read failure.
                if (_interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_TRIM"] == null) throw new NullReferenceException();
                // F2 uses the current culture, so 18 shows as "18.00", or "18,00" where comma is
                // the decimal separator; Apply accepts either form.
                TB_CruiseAirspeed.Text = string.Format("{0:F2}", _interface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["FW_AIRSPD_TRIM"].GetValue());
            }
            catch (Exception ex)
            {
                DarkMessageBox.ShowError("Cruise airspeed settings are not available. Please retry...",
                                         "Parameters reading error", DarkDialogButton.Close);
                MainView.log.Error("FlightSettings: Cruise airspeed parameter not available.", ex);
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Check ita a number.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateInput(string value)
        {
            bool retValue = false;

            // Counts characters other than digits, comma, dot and minus; a minus sign is allowed
            // at any position here.
            int notDigits = System.Text.RegularExpressions.Regex.Matches(value, "[^0-9,.,.-]").Count;
            value = value.Replace(",", ".");
            // Splitting on dots after the comma swap gives the part count: "12.5" gives 2 and
            // passes, "1.2.3" gives 3 and fails.
            int count = value.Split('.').Length;

            // An empty string, or one that starts with a separator such as ".5", counts as one
            // more non-digit and so fails.
            if (value.Length <= 0 || value[0] == '.' || value[0] == ',')
                notDigits++;

            if (notDigits == 0 && count <= 2)
                retValue = true;

            return retValue;
        }

        /// <summary>
        /// Form input validation routine.
        /// </summary>
        /// <param name="ctr">Control.</param>
        /// <returns>True if passed.</returns>
        private bool ValidateFields(Control ctr, float minValue = float.MinValue, float maxValue = float.MaxValue)
        {
            // A ComboBox passes only if its text is one of its items. A DarkTextBox passes only if
            // it is non-empty, matches ValidateInput, parses with the invariant culture and lies
            // within the bounds. Any other control fails.
            bool retValue = false;

            // Check the type of the incoming control.
            if (ctr is ComboBox)
            {
                ComboBox cb = ctr as ComboBox;
                retValue = true;
                if (cb.Text.Length == 0) retValue = false;
                if (!cb.Items.Contains(cb.Text)) retValue = false;
            }
            else if (ctr is DarkTextBox)
            {
                DarkTextBox tb = ctr as DarkTextBox;
                // The normalised text is written back to the box, so the caller's later parse sees
                // a dot.
                tb.Text = tb.Text.Replace(",", ".");

                // Check text box for entered values. Must be float or int.
                retValue = ValidateInput(tb.Text);

                if (tb.Text.Length == 0) retValue = false;

                float parsedValue;
                if (float.TryParse(tb.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedValue))
                {
                    // Both bounds are inclusive: with 14 to 37, the values 14 and 37 pass and 37.5
                    // fails.
                    if (parsedValue > maxValue || parsedValue < minValue) retValue = false;
                }
                else
                {
                    retValue = false;
                }
            }
            else
            {
                retValue = false;
            }

            // Mark the control if it fails validation.
            if (!retValue)
            {                
                // A failed control is marked orange and clears allTestsPassed.
                ctr.BackColor = Color.Orange;
                ctr.ForeColor = Color.Black;
                allTestsPassed = false;
            }
            else
            {
                // On success the theme colours are restored, so a box flagged by an earlier
                // attempt returns to normal.
                ColorTheme theme = new ColorTheme
                {
                    Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night,
                };

                ctr.BackColor = theme.BackColorLight;
                ctr.ForeColor = theme.ForeColor;
            }

            // Return test result.
            return retValue;
        }

    }
}
