/*
 * Shows a docked artificial-horizon display with a status strip underneath for flight time, GPS
 * satellite count and battery percentage. A background thread copies vehicle state from
 * MainView.MavInterface into the PFD control and the labels. It runs about every 40 ms,
 * marshalling each update onto the UI thread with Invoke. The strip's battery and GPS cells are
 * coloured by thresholds; battery thresholds are read from vehicle parameters. Right-clicking the
 * battery cells while the link is open and the vehicle is disarmed opens a menu that writes
 * BAT_CAPACITY to the vehicle and passes the new value to the battery plot dock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DarkUI.Controls;
using DarkUI.Docking;
using DarkUI.Forms;
using DarkUI.Config;
using System.Drawing;
using torsaFen.Forms.Dialogs;
using torsaFen.Forms.CustomControls;

namespace torsaFen.Forms.Docking
{
    internal class DockAHRS : DarkToolWindow
    {
        internal AHRS_Garmin PFD;
        /// <summary>
        /// True once the window is hosted in a dock; the update loop idles at one-second intervals
        /// while this is false.
        /// </summary>
        private bool IsOnDock { get { return (Parent != null); } }
        /// <summary>
        /// Caption labels are added first, so Controls 0 to 2 are the captions and 3 to 5 are the
        /// values; the highlight setters and click wiring depend on that order.
        /// </summary>
        private TableLayoutPanel StatusGrid;
        private Label FlightTimeValue = new Label() { Text = "00:00:00", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private Label GPSValue = new Label() { Text = "Satellites: 0", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private Label BatteryValue = new Label() { Text = "0 %", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private Thread UI_UpdateThread;
        /// <summary>
        /// Volatile because the update thread reads it in its loop condition while StopThread and
        /// RunThread write it from other threads.
        /// </summary>
        private volatile bool UI_UpdateThreadRun = false;
        /// <summary>
        /// Only gates the body of the Invoke delegate; the thread keeps looping and sleeping while
        /// suspended.
        /// </summary>
        private bool UI_UpdateThreadSuspended = false;
        private DarkContextMenu BatteryTypeMenu = new DarkContextMenu();
        /// <summary>
        /// Maps menu captions to capacities in mAh; the click handler looks values up by the menu
        /// item's Text, so keys must equal the captions.
        /// </summary>
        private Dictionary<string, float> BatterySet = new Dictionary<string, float>();

        public DockAHRS()
        {
            InitializeComponent();

            Font StatusRowCaptionFont = new Font("Calibri", 9.0f, FontStyle.Bold);
            Font StatusRowValueFont = new Font("Calibri", 9.0f, FontStyle.Bold);
            FlightTimeValue.Font = StatusRowValueFont;
            GPSValue.Font = StatusRowValueFont;
            BatteryValue.Font = StatusRowValueFont;
            
            StatusGrid.Controls.Add(new Label() { Text = "FLIGHT TIME", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = StatusRowCaptionFont }, 0, 0);
            StatusGrid.Controls.Add(new Label() { Text = "GPS STATUS", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = StatusRowCaptionFont }, 1, 0);
            StatusGrid.Controls.Add(new Label() { Text = "BATTERY", AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = StatusRowCaptionFont }, 2, 0);
            StatusGrid.Controls.Add(FlightTimeValue, 0, 1);
            StatusGrid.Controls.Add(GPSValue, 1, 1);
            StatusGrid.Controls.Add(BatteryValue, 2, 1);

            // The battery caption (Controls[2]) and the battery value both open the menu, so
            // either cell responds to a right-click.
            BatteryValue.Click += new EventHandler((object sender, EventArgs e) => ActivateBatteryMenu(e as MouseEventArgs));
            StatusGrid.Controls[2].Click += new EventHandler((object sender, EventArgs e) => ActivateBatteryMenu(e as MouseEventArgs));

            // Replaces the designer's uneven column styles with equal percentages.
            UpdateStatusGrid(3);

            // Recolours the strip immediately on a theme switch instead of waiting for the next
            // update tick.
            MainView.ColorModeSwitched += new EventHandler((object sender, EventArgs e) =>
            {
                updateStatusGridColors();
            });
        }

        /// <summary>
        /// Falls back to 35 when the parameter is absent or any lookup throws; otherwise the
        /// fraction is scaled to percent, e.g. BAT_LOW_THR 0.35 gives 35.
        /// </summary>
        private ushort batWarningTreshold
        {
            get
            {
                ushort thr = 35;
                try { if (MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_LOW_THR"] != null) thr = (ushort)Math.Round(MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_LOW_THR"].GetValue() * 100.0); }
                catch { }
                return thr;
            }
        }
        /// <summary>
        /// Same scheme as the warning threshold with a fallback of 10; e.g. BAT_CRIT_THR 0.1 gives
        /// 10.
        /// </summary>
        private ushort batCriticalTreshold
        {
            get
            {
                ushort thr = 10;
                try { if (MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"] != null) thr = (ushort)Math.Round(MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CRIT_THR"].GetValue() * 100.0); }
                catch { }
                return thr;
            }
        }

        private void ActivateBatteryMenu(MouseEventArgs e)
        {
            // Returns unless the link is open and the vehicle is disarmed, so capacity can only be
            // changed on the ground.
            if (!(MainView.MavInterface.BaseStream.IsOpen && !MainView.MavInterface.MAV.cs.IsVehicleArmed)) return;
            if (e.Button == MouseButtons.Right)
            {
                // The menu is rebuilt on every open so the check marks reflect the vehicle's
                // current BAT_CAPACITY.
                InitBatteryMenu();
                BatteryTypeMenu.Show(BatteryValue, new Point(0, BatteryValue.Height));
            }
        }

        private void InitBatterySet()
        {
            // Clearing first keeps repeated calls from throwing on duplicate keys in Add.
            BatterySet.Clear();
            BatterySet.Add("GD 10 Ah", 10000);
            BatterySet.Add("GD 12 Ah", 12000);
            BatterySet.Add("GD 16 Ah", 16000);
            BatterySet.Add("GD 20 Ah", 20000);
            BatterySet.Add("GD 21 Ah", 21000);
            BatterySet.Add("GD 24 Ah", 24000);
        }

        private void UncheckAllBatteries()
        {
            foreach (var item in BatteryTypeMenu.Items)
                (item as ToolStripMenuItem).Checked = false;
        }

        private void InitBatteryMenu()
        {
            InitBatterySet();
            BatteryTypeMenu.Items.Clear();
            // Requests a fresh BAT_CAPACITY from the vehicle before the comparisons below; a
            // failure is only logged and the cached value is used.
            try { MainView.MavInterface.GetParam("BAT_CAPACITY"); } catch(Exception ex) { MainView.log.Info("DockAHRS: Initbattery menu failed BAT_CAPACITY", ex); }
            bool isFound = false;
            foreach (KeyValuePair<string, float> kv in BatterySet)
            {
                ToolStripMenuItem _newBatType = new ToolStripMenuItem(kv.Key);
                try {
                    // Exact float comparison, so only a capacity equal to a preset (e.g. 16000)
                    // checks that entry; anything else leaves isFound false.
                    if (MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CAPACITY"].GetValue() == kv.Value)
                    {
                        isFound = true;
                        _newBatType.Checked = true;
                    }
                    else
                        _newBatType.Checked = false;
                } catch (Exception ex) { MainView.log.Info("DockAHRS: Initbattery menu failed set BAT_CAPACITY", ex); }
                BatteryTypeMenu.Items.Add(_newBatType);
                _newBatType.Click += new EventHandler((object sender, EventArgs e) =>
                {
                    // Clears every item, including "Other value", so only the clicked preset stays
                    // checked.
                    UncheckAllBatteries();
                    ToolStripMenuItem s = sender as ToolStripMenuItem;
                    s.Checked = true;
                    if (MainView.MavInterface.BaseStream.IsOpen)
                    {
                        try
                        {
                            float _newVal = BatterySet[s.Text];
                            // A false return is turned into an exception so it shares the error
                            // dialog and log path below.
                            if (!MainView.MavInterface.setParam("BAT_CAPACITY", _newVal))
                                throw new Exception();
                            // The battery plot receives the capacity truncated to int, e.g.
                            // 16000.0 becomes 16000.
                            MainView._dockBatteryPlot.SetBatteryCapacity((int)_newVal);
                            MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft battery capacity changed to " + _newVal.ToString() + " mAh");
                            DarkMessageBox.ShowInformation("Battery capacity is changed. Please replug aircraft battery.", "Battery settings");
                        }
                        catch (Exception ex)
                        {
                            DarkMessageBox.ShowError("Unable to change battery capacity parameter. Please retry.", "Battery settings");
                            MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change aircraft battery capacity.");
                            MainView.log.Warning("DockAHRS: Unable to change battery capacity", ex);
                        }
                    }
                });
            }
            ToolStripMenuItem _batOtherValue = new ToolStripMenuItem("Other value");
            // "Other value" is checked when no preset matched the vehicle's capacity or the
            // parameter could not be read.
            if (!isFound)
                _batOtherValue.Checked = true;
            _batOtherValue.Click += new EventHandler((object sender, EventArgs e) =>
            {
                ValueInputDialog _input = new ValueInputDialog("Enter own battery capacity (mAh):", "10000", float.MinValue, float.MaxValue, true, false);
                if (_input.Result == DialogResult.OK)
                {
                    try
                    {
                        // Invariant culture makes "12000.5" parse the same regardless of the
                        // system locale; a parse failure lands in the catch below.
                        float newVal = float.Parse(_input.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                        if (!MainView.MavInterface.setParam("BAT_CAPACITY", newVal))
                            throw new Exception();
                        MainView._dockBatteryPlot.SetBatteryCapacity((int)newVal);
                        MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[INFO]:\tAircraft battery capacity changed to " + newVal.ToString() + " mAh");
                        DarkMessageBox.ShowInformation("Battery capacity is changed. Please replug aircraft battery.", "Battery settings");
                    }
                    catch (Exception ex)
                    {
                        DarkMessageBox.ShowError("Unable to change battery capacity parameter. Please retry.", "Battery settings");
                        MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t[GCS]:\tUnable to change aircraft battery capacity.");
                        MainView.log.Error("DockAHRS: Unable to change aircraft battery capacity.", ex);
                    }
                }
            });
            BatteryTypeMenu.Items.Add(_batOtherValue);
        }

        public void RunThread()
        {
            // A second call while the loop is running does nothing, so at most one thread is
            // started per run.
            if (UI_UpdateThreadRun == true)
                return;
            else
            {
                UI_UpdateThread = new Thread(mainloop);
                UI_UpdateThread.IsBackground = true;
                UI_UpdateThread.Priority = ThreadPriority.Normal;
                UI_UpdateThread.Name = "AHRS Thread";
                UI_UpdateThreadRun = true;
                UI_UpdateThread.Start();
            }
        }

        public void StopThread()
        {
            // The loop sees the cleared flag on its next check and exits; the display is zeroed at
            // once.
            UI_UpdateThreadRun = false;
            ResetState();
        }

        public void SuspendThread()
        {
            if (!UI_UpdateThreadSuspended)
                UI_UpdateThreadSuspended = true;
        }

        public void RecoverThread()
        {
            if (UI_UpdateThreadSuspended)
                UI_UpdateThreadSuspended = false;
        }

        private void mainloop()
        {
            // Comparing with UI_UpdateThread lets an old loop exit if RunThread has since replaced
            // it with a new thread.
            while (UI_UpdateThreadRun && UI_UpdateThread == Thread.CurrentThread)
            {
                if (!IsOnDock)
                    Thread.Sleep(1000);
                else
                {
                    // Invoke blocks until the UI thread has run the delegate, so updates are not
                    // queued faster than the UI can process them.
                    this.Invoke((MethodInvoker)(delegate
                    {
                        // Rechecked on the UI thread because suspend, undocking or stop may have
                        // happened between the loop check and this delegate running.
                        if ((!UI_UpdateThreadSuspended) && (IsOnDock) && (UI_UpdateThreadRun))
                        {
                            PFD.Roll = MainView.MavInterface.MAV.cs.VehicleRoll;
                            PFD.Pitch = MainView.MavInterface.MAV.cs.VehiclePitch;
                            PFD.Heading = MainView.MavInterface.MAV.cs.VehicleYaw;
                            PFD.Airspeed = MainView.MavInterface.MAV.cs.VehicleAirSpeed;
                            PFD.Altitude = MainView.MavInterface.MAV.cs.VehicleAltitude;
                            PFD.VerticalSpeed = MainView.MavInterface.MAV.cs.climbrate;
                            PFD.LidarAltitude = MainView.MavInterface.MAV.cs.dist_sensor;
                            PFD.Invalidate();

                            FlightTimeValue.Text = MainView.MavInterface.MAV.cs.timeInAirHMS;
                            GPSValue.Text = "Sat: " + MainView.MavInterface.MAV.cs.VehicleGPS_Count.ToString();
                            // The second receiver's count is appended only when it reports at
                            // least one satellite.
                            if (MainView.MavInterface.MAV.cs.VehicleGPS2_Count > 0)
                                GPSValue.Text += " GPS2: " + MainView.MavInterface.MAV.cs.VehicleGPS2_Count.ToString();
                            updateStatusGridColors();
                        }
                    }));
                    // A 40 ms pause gives roughly 25 updates per second while docked.
                    Thread.Sleep(40);
                }
            }
        }

        private void updateStatusGridColors()
        {
            // With the link closed all cells fall back to the neutral background; the battery text
            // is still refreshed below.
            if (MainView.MavInterface.BaseStream.IsOpen)
            {
                setTimeHighlightColor(Colors.LightBackground);
                // With defaults 35 and 10: 20 % is orange, 10 % is red, 36 % is neutral.
                if (MainView.MavInterface.MAV.cs.VehicleBatteryRemaining <= batWarningTreshold && MainView.MavInterface.MAV.cs.VehicleBatteryRemaining > batCriticalTreshold)
                    setBatteryHighlightColor(Color.Orange);
                else if (MainView.MavInterface.MAV.cs.VehicleBatteryRemaining <= batCriticalTreshold)
                    setBatteryHighlightColor(Color.Red);
                else
                    setBatteryHighlightColor(Colors.LightBackground);
                // Six or seven satellites are orange, five or fewer red, eight or more neutral.
                if (MainView.MavInterface.MAV.cs.VehicleGPS_Count <= 7 && MainView.MavInterface.MAV.cs.VehicleGPS_Count > 5)
                    setSateliteHighlightColor(Color.Orange);
                else if (MainView.MavInterface.MAV.cs.VehicleGPS_Count <= 5)
                    setSateliteHighlightColor(Color.Red);
                else
                    setSateliteHighlightColor(Colors.LightBackground);
            }
            else
            {
                setTimeHighlightColor(Colors.LightBackground);
                setSateliteHighlightColor(Colors.LightBackground);
                setBatteryHighlightColor(Colors.LightBackground);
            }
            BatteryValue.Text = MainView.MavInterface.MAV.cs.VehicleBatteryRemaining.ToString() + " %";
        }

        private void setTimeHighlightColor(Color color)
        {
            // Colours the caption and its value together; indices follow the add order in the
            // constructor.
            StatusGrid.Controls[0].BackColor = color;
            StatusGrid.Controls[3].BackColor = color;
        }

        private void setSateliteHighlightColor(Color color)
        {
            StatusGrid.Controls[1].BackColor = color;
            StatusGrid.Controls[4].BackColor = color;
        }

        private void setBatteryHighlightColor(Color color)
        {
            StatusGrid.Controls[2].BackColor = color;
            StatusGrid.Controls[5].BackColor = color;
        }

        private void DockAhrs_Resize(object sender, EventArgs e)
        {
            UpdateStatusGrid(3);
        }

        private void UpdateStatusGrid(int colCount)
        {
            StatusGrid.ColumnCount = colCount;
            // Both operands are integers, so three columns give 33 each.
            float newStylePercentage = 100 / StatusGrid.ColumnCount;
            for (int i = 0; i < StatusGrid.ColumnCount; i++)
            {
                // Adds styles only when fewer exist than columns; existing ones are overwritten in
                // place.
                if (StatusGrid.ColumnStyles.Count <= i)
                    StatusGrid.ColumnStyles.Add(new ColumnStyle());
                StatusGrid.ColumnStyles[i].SizeType = SizeType.Percent;
                StatusGrid.ColumnStyles[i].Width = newStylePercentage;
            }
        }

        /// <summary>
        /// Zeroes roll, pitch, heading, airspeed and altitude on the PFD and redraws it.
        /// </summary>
        public void ResetState()
        {
            PFD.Roll = 0;
            PFD.Pitch = 0;
            PFD.Heading = 0;
            PFD.Airspeed = 0;
            PFD.Altitude = 0;
            PFD.Invalidate();
        }

        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// PFD is added before the top-docked StatusGrid, so the grid takes its strip at the top
        /// and PFD fills the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StatusGrid = new System.Windows.Forms.TableLayoutPanel();
            this.PFD = new torsaFen.Forms.CustomControls.AHRS_Garmin();
            this.StatusGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // ModeStatusGrid
            // 
            this.StatusGrid.ColumnCount = 3;
            this.StatusGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.20635F));
            this.StatusGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.79365F));
            this.StatusGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.StatusGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatusGrid.Location = new System.Drawing.Point(0, 25);
            this.StatusGrid.Name = "ModeStatusGrid";
            this.StatusGrid.RowCount = 2;
            this.StatusGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.StatusGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.StatusGrid.Size = new System.Drawing.Size(283, 35);
            this.StatusGrid.TabIndex = 20;
            // 
            // PFD
            // 
            this.PFD.BackColor = System.Drawing.Color.Black;
            this.PFD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PFD.Location = new System.Drawing.Point(0, 25);
            this.PFD.Name = "ahrS_HUD1";
            this.PFD.Size = new System.Drawing.Size(400, 400);
            this.PFD.TabIndex = 15;
            this.PFD.VSync = false;
            // 
            // DockAHRS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PFD);
            this.Controls.Add(this.StatusGrid);
            this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Left;
            this.DockText = "Artificial Horizon";
            this.Name = "DockAHRS";
            this.SerializationKey = "DockAHRS";
            this.Size = new System.Drawing.Size(410, 410);
            this.Resize += new System.EventHandler(this.DockAhrs_Resize);
            this.StatusGrid.ResumeLayout(false);
            this.StatusGrid.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
