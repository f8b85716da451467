/*
 * Docked tool window that plots measured battery voltage against a voltage predicted from a
 * per-pack discharge table, and raises a flag when the measurement stays well below the
 * prediction. The cell count and capacity select a CSV table; loading it restarts a background
 * thread. Once a second that thread marshals onto the UI thread to rescale the axis, append one
 * sample per series and re-check the battery. Both series are kept at 600 points, so the window
 * shows roughly the last ten minutes.
 */
using DarkUI.Docking;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace torsaFen.Forms.Docking
{
    internal partial class DockBatteryPlot : DarkToolWindow
    {
        /// <summary>
        /// Measured pack voltage over time, drawn above ExpVoltage because it is added to the plot
        /// second.
        /// </summary>
        private OxyPlot.Series.AreaSeries Voltage;
        /// <summary>
        /// Predicted voltage under load, or 0 when no discharge table is loaded.
        /// </summary>
        private OxyPlot.Series.AreaSeries ExpVoltage;
        private PlotModel Plot;
        private int _batteryCells = 0;
        private int _batteryCapacity = 0;
        private float _batteryInternalResitanceOhm = 0;
        /// <summary>
        /// Discharge table mapping each key from the CSV's first column to its open-circuit
        /// voltage; UpdateData compares the keys against consumed mAh.
        /// </summary>
        private Dictionary<int, float> batCurve = new Dictionary<int, float>();
        /// <summary>
        /// Same keys as batCurve, in file order; UpdateData searches this list and uses batCurve
        /// only for the lookup.
        /// </summary>
        private List<int> batDischarge = new List<int>();

        /// <summary>
        /// Only the thread stored here keeps looping, so replacing it makes any older loop exit.
        /// </summary>
        private Thread UI_UpdateThread;
        private bool UI_UpdateThreadRun = false;
        /// <summary>
        /// While set, the loop keeps running and sleeping but adds no samples.
        /// </summary>
        private bool UI_UpdateThreadSuspended = false;
        private bool IsOnDock
        {
            get => (this.Parent != null);
        }

        /// <summary>
        /// Each line is split on ';'. The value has quotes turned into spaces and commas into dots,
        /// so "3,7" parses as 3.7. A key of -1 sets the internal resistance; every other key adds a
        /// curve point, and a repeated key makes Dictionary.Add throw. If the file is missing, both
        /// collections stay empty.
        /// </summary>
        private void ReadCSV(string fileName)
        {
            // Clearing first keeps tables from an earlier pack from mixing with the new one.
            batCurve.Clear();
            batDischarge.Clear();
            string FilePath = Path.Combine("xml_definitions", fileName);

            if (File.Exists(FilePath))
            {
                var lines = File.ReadLines(FilePath);
                foreach (var line in lines.Select(a => a.Split(';')))
                {
                    string valueText = line[1].Replace('"', ' ');
                    valueText = valueText.Replace(',', '.');

                    if (int.Parse(line[0], NumberStyles.Any, CultureInfo.InvariantCulture) == -1)
                    {
                        _batteryInternalResitanceOhm = float.Parse(valueText, NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        batCurve.Add(int.Parse(line[0], NumberStyles.Any, CultureInfo.InvariantCulture), float.Parse(valueText, NumberStyles.Any, CultureInfo.InvariantCulture));
                        batDischarge.Add(int.Parse(line[0], NumberStyles.Any, CultureInfo.InvariantCulture));
                    }
                }

            }
        }

        /// <summary>
        /// Runs only when both the cell count and the capacity are non-zero, so the update thread
        /// starts only after both are known. For example, 6 cells and 5000 gives "batt_6S5000.csv".
        /// StopThread followed by RunThread replaces the thread, so the old loop ends on its next
        /// check.
        /// </summary>
        private void ReadCSV()
        {
            if (_batteryCapacity != 0 && _batteryCells != 0)
            {
                StopThread();
                string fileName = string.Format("batt_{0}S{1}.csv", _batteryCells, _batteryCapacity);
                ReadCSV(fileName);
                RunThread();
            }
        }

        /// <summary>
        /// Subtracts the I·R drop from the open-circuit voltage: with U0 = 25.2 V, I = 10 A and R =
        /// 0.05 Ω, the result is 24.7 V.
        /// </summary>
        private float GetVoltageLoad(float U0_a, float I)
        {
            float Rib = _batteryInternalResitanceOhm;
            return U0_a - (I * Rib);
        }

        /// <summary>
        /// Reloads the table only when the value actually changes, which avoids a needless thread
        /// restart.
        /// </summary>
        public void SetBatteryCells(int bat_n_cells)
        {
            if (_batteryCells != bat_n_cells)
            {
                _batteryCells = bat_n_cells;
                ReadCSV();
            }
        }

        public void SetBatteryCapacity(int capacity)
        {
            if (_batteryCapacity != capacity)
            {
                _batteryCapacity = capacity;
                ReadCSV();
            }
        }

        private const float BATT_FAIL_TRESHOLD = 2f;
        private const int BATT_FAIL_TIME_LIMIT = 10;
        private const int VALUES_LIMIT = 600;

        public bool IsBatteryWrong = false;
        private DateTime battFaillTimeStart;

        /// <summary>
        /// The left axis limits set here are placeholders; SetPlotLimits replaces them from the
        /// cell count on every tick.
        /// </summary>
        public DockBatteryPlot()
        {
            InitializeComponent();

            Plot = new PlotModel();
            Plot.Axes.Add(new LinearAxis() { Position = AxisPosition.Bottom, IsZoomEnabled = false, IsPanEnabled = false });
            Plot.Axes.Add(new LinearAxis() { Position = AxisPosition.Left, AbsoluteMaximum = 40, AbsoluteMinimum = 25, IsZoomEnabled = false, IsPanEnabled = false });
            Plot.LegendPosition = LegendPosition.LeftTop;
            Plot.LegendTextColor = OxyColors.Gray;
            Voltage = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Orange,
                Color2 = OxyColors.Transparent,
                Fill = OxyColors.Transparent,
                DataFieldX2 = "X",
                Title = "Voltage (V)",
                MarkerType = MarkerType.None,
            };
            ExpVoltage = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Lime,
                Color2 = OxyColors.Transparent,
                Fill = OxyColors.Transparent,
                DataFieldX2 = "X",
                Title = "Expected voltage (V)",
                MarkerType = MarkerType.None,
            };

            Voltage.TrackerFormatString = "Battery voltage: {4:0.0} V";
            ExpVoltage.TrackerFormatString = "Expected voltage: {4:0.0} V";

            Plot.Series.Add(ExpVoltage);
            Plot.Series.Add(Voltage);

            LivePlotOxy.Model = Plot;

            // When a link is already open, reads the pack parameters from the current vehicle and
            // loads the table at once. Any failure is logged rather than thrown, so the window is
            // still created.
            if (MainView.MavInterface != null && MainView.MavInterface.BaseStream.IsOpen)
            {
                try
                {
                    _batteryCapacity = (int)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_CAPACITY"].GetValue();
                    _batteryCells = (int)MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["BAT_N_CELLS"].GetValue();
                    ReadCSV();
                }
                catch (Exception e) { MainView.log.Error("Dockbatteryplot constructor.", e); };
            }
        }

        /// <summary>
        /// Fixes the visible range at 2.9 to 4.3 V per cell: for 6 cells that is 17.4 to 25.8 V.
        /// </summary>
        private void SetPlotLimits()
        {
            if (Plot == null || Plot.DefaultYAxis == null) { return; }

            Plot.DefaultYAxis.Minimum = _batteryCells * 2.9;
            Plot.DefaultYAxis.AbsoluteMinimum = Plot.DefaultYAxis.Minimum;
            Plot.DefaultYAxis.Maximum = _batteryCells * 4.3;
            Plot.DefaultYAxis.AbsoluteMaximum = Plot.DefaultYAxis.Maximum;
        }

        public void RunThread()
        {
            if (UI_UpdateThreadRun)
            {
                return;
            }

            UI_UpdateThread = new Thread(mainloop) { IsBackground = true, Priority = ThreadPriority.Normal, Name = "BatteryPlot Thread" };
            UI_UpdateThreadRun = true;
            // Starts the 10-second failure window from the moment the thread starts.
            battFaillTimeStart = DateTime.Now;
            UI_UpdateThread.Start();
        }

        public void StopThread()
        {
            UI_UpdateThreadRun = false;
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

        /// <summary>
        /// Exits when the run flag clears or when a newer thread has replaced this one. The work
        /// runs through Invoke because the plot is owned by the UI thread. The Created check keeps
        /// Invoke from being called before the control's handle exists, and exceptions are logged
        /// so the loop keeps going.
        /// </summary>
        private void mainloop()
        {
            while (UI_UpdateThreadRun && UI_UpdateThread == Thread.CurrentThread)
            {
                if (!UI_UpdateThreadSuspended && this.Created)
                {
                    try
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            // The order matters: CheckBattery reads the last points that
                            // UpdateData has just appended.
                            SetPlotLimits();
                            UpdateData();
                            CheckBattery();
                        });
                    }
                    catch (Exception e) { MainView.log.Error("DockBatteryPlot: mainloop invoke failed.", e); }
                }

                Thread.Sleep(1000);
            }
        }

        private int second_counter = 0;

        private void UpdateData()
        {
            float u_exp = 0;
            if (batCurve.Count != 0 && batDischarge.Count != 0 && batCurve.Count == batDischarge.Count)
            {
                // current consumed (mAh)
                int consumed = MainView.MavInterface.MAV.cs.VehicleBatteryConsumed;
                // current current (A)
                float current = MainView.MavInterface.MAV.cs.VehicleBatteryCurrent;

                // find y in the batCurve vector for the curren x from batDischarge
                int x0 = batDischarge.Where(x => x > consumed).FirstOrDefault();

                float U0 = 0;
                if (x0 != 0)
                    U0 = batCurve[x0];

                u_exp = GetVoltageLoad(U0, current);
            }

            ExpVoltage.Points.Add(new DataPoint(second_counter, u_exp));
            Voltage.Points.Add(new DataPoint(second_counter, (float)MainView.MavInterface.MAV.cs.VehicleBateryVoltage));

            // Drops the oldest points so each series holds at most 600 samples, one per second.
            if (ExpVoltage.Points.Count > VALUES_LIMIT)
            {
                ExpVoltage.Points.RemoveRange(0, ExpVoltage.Points.Count - VALUES_LIMIT);
            }

            if (Voltage.Points.Count > VALUES_LIMIT)
            {
                Voltage.Points.RemoveRange(0, Voltage.Points.Count - VALUES_LIMIT);
            }

            second_counter++;
            Plot.InvalidatePlot(true);
        }

        /// <summary>
        /// Flags the battery once the predicted voltage has exceeded the measured voltage by more
        /// than 2 V for over 10 s without a break. For example, 24.0 V expected against 21.5 V
        /// measured counts toward that time. Any sample within the threshold resets the timer and
        /// clears the flag. When the predicted value is 0, the difference is negative, so the flag
        /// is not raised.
        /// </summary>
        private void CheckBattery()
        {
            if (ExpVoltage.Points.Last().Y - Voltage.Points.Last().Y > BATT_FAIL_TRESHOLD)
            {
                if (DateTime.Now > battFaillTimeStart.AddSeconds(BATT_FAIL_TIME_LIMIT))
                {
                    IsBatteryWrong = true;
                }
                return;
            }
            battFaillTimeStart = DateTime.Now;
            IsBatteryWrong = false;
        }
    }
}
