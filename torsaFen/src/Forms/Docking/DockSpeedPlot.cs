/*
 * Docked tool window that charts airspeed, groundspeed and windspeed from the current vehicle
 * state. After a caller invokes RunThread, a background thread wakes once a second and marshals
 * onto the UI thread. There it appends one point per series, using a shared second counter as X,
 * and trims each series to 600 points, about ten minutes. The loop idles while the window has no
 * parent and skips sampling while suspended.
 */
using DarkUI.Docking;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.Threading;
using System.Windows.Forms;

namespace torsaFen.Forms.Docking
{
    internal partial class DockSpeedPlot : DarkToolWindow
    {
        private OxyPlot.Series.AreaSeries Airspeed;
        private OxyPlot.Series.AreaSeries Groundspeed;
        private OxyPlot.Series.AreaSeries Windspeed;
        private PlotModel Plot;
        /// <summary>
        /// X coordinate shared by all three series; it increases by one for each sample taken.
        /// </summary>
        private int second_counter = 0;

        private Thread UI_UpdateThread;
        private bool UI_UpdateThreadRun = false;
        private bool UI_UpdateThreadSuspended = false;

        private bool IsOnDock
        {
            get => (this.Parent != null);
        }

        public DockSpeedPlot()
        {
            InitializeComponent();

            Plot = new PlotModel();
            Plot.Axes.Add(new LinearAxis() { Position = AxisPosition.Bottom, IsZoomEnabled = false, IsPanEnabled = false });
            // The left axis is fixed at -1 to 40 m/s and cannot be zoomed or panned.
            Plot.Axes.Add(new LinearAxis() { Position = AxisPosition.Left, AbsoluteMaximum = 40, AbsoluteMinimum = -1, IsZoomEnabled = false, IsPanEnabled = false });
            Plot.LegendPosition = LegendPosition.LeftTop;
            Plot.LegendTextColor = OxyColors.Gray;
            Airspeed = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Blue,
                Color2 = OxyColors.Transparent,
                Fill = OxyColors.Transparent,
                DataFieldX2 = "X",
                Title = "Airspeed (m/s)",
                MarkerType = MarkerType.None,
            };
            Groundspeed = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.SandyBrown,
                Color2 = OxyColors.Transparent,
                Fill = OxyColors.Transparent,
                DataFieldX2 = "X",
                Title = "Groundspeed (m/s)",
                MarkerType = MarkerType.None,
            };
            Windspeed = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Red,
                Color2 = OxyColors.Transparent,
                Fill = OxyColors.Transparent,
                DataFieldX2 = "X",
                Title = "Windspeed (m/s)",
                MarkerType = MarkerType.None,
            };

            Airspeed.TrackerFormatString = "Airspeed: {4:0.0} m/s";
            Groundspeed.TrackerFormatString = "Groundspeed: {4:0.0} m/s";
            Windspeed.TrackerFormatString = "Windspeed: {4:0.0} m/s";

            Plot.Series.Add(Airspeed);
            Plot.Series.Add(Groundspeed);
            Plot.Series.Add(Windspeed);

            speedPlotOxy.Model = Plot;
        }

        public void RunThread()
        {
            if (UI_UpdateThreadRun)
            {
                return;
            }

            // The thread is created only here, so nothing is plotted until a caller starts it. A
            // repeated call is ignored while the run flag is set.
            UI_UpdateThread = new Thread(mainloop) { IsBackground = true, Priority = ThreadPriority.Normal, Name = "SpeedPlot Thread" };
            UI_UpdateThreadRun = true;
            UI_UpdateThread.Start();
        }

        /// <summary>
        /// Only clears the flag; the loop notices it after its current sleep.
        /// </summary>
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
        /// The loop ends when the flag clears or when a newer thread from RunThread replaces this
        /// one. While the window is undocked it sleeps without calling Invoke. The suspension and
        /// dock state are checked again on the UI thread, because either can change before the
        /// delegate runs.
        /// </summary>
        private void mainloop()
        {
            while (UI_UpdateThreadRun && UI_UpdateThread == Thread.CurrentThread)
            {
                if (!IsOnDock)
                {
                    Thread.Sleep(1000);
                    continue;
                }

                Invoke((MethodInvoker)delegate
                {
                    if (!UI_UpdateThreadSuspended && IsOnDock)
                    {
                        Airspeed.Points.Add(new DataPoint(second_counter, MainView.MavInterface.MAV.cs.VehicleAirSpeed));
                        Groundspeed.Points.Add(new DataPoint(second_counter, MainView.MavInterface.MAV.cs.VehicleGroundSpeed));
                        Windspeed.Points.Add(new DataPoint(second_counter, MainView.MavInterface.MAV.cs.WindSpeed));

                        // 10 minute line
                        if (Airspeed.Points.Count > /* 10 * 60 (seconds) */ 600)
                        {
                            // Removing a single point is enough because each tick adds exactly one
                            // point per series.
                            Airspeed.Points.RemoveAt(0);
                        }
                        if (Groundspeed.Points.Count > 600)
                        {
                            Groundspeed.Points.RemoveAt(0);
                        }
                        if (Windspeed.Points.Count > 600)
                        {
                            Windspeed.Points.RemoveAt(0);
                        }

                        second_counter++;
                        Plot.InvalidatePlot(true);
                    }
                });
                Thread.Sleep(1000);
            }
        }
    }
}
