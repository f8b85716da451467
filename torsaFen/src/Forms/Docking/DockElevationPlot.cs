/*
 * Shows a mission's elevation profile in a dockable tool window. Planned waypoint altitudes are
 * drawn as a line and SRTM terrain heights as a shaded area, both plotted against cumulative
 * distance along the route. UpdatePlot clears both series and rebuilds them from a waypoint list.
 * It samples terrain every 50 distance units along each leg and labels each waypoint with its
 * 1-based index. The Y axis runs from the lowest terrain sample to the highest route altitude, and
 * it is rescaled when the window docks or changes visibility; a mission-cleared event empties the
 * plot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DarkUI.Docking;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Series;
using OxyPlot.WindowsForms;
using Utilities;

namespace torsaFen.Forms.Docking
{
    class DockElevationPlot : DarkToolWindow
    {
        /// <summary>
        /// True once the window has a parent control; UpdatePlot sets axis ranges only in that
        /// case.
        /// </summary>
        private bool IsOnDock => Parent != null;
        /// <summary>
        /// Fraction of the data range added as margin; for a route of length 2000, the X axis spans
        /// -50 to 2050.
        /// </summary>
        private const float PLOT_PADDING = 0.025f;
        /// <summary>
        /// Despite its name, this is a LineSeries holding one point per waypoint.
        /// </summary>
        private LineSeries areaSeriesWP;
        private AreaSeries areaSeriesSRTM;
        private PlotModel Plot;
        public DockElevationPlot()
        {
            InitializeComponent();
            Plot = new PlotModel();
            Plot.LegendPosition = LegendPosition.LeftTop;
            Plot.LegendTextColor = OxyColors.Gray;
            this.areaSeriesWP = new LineSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Lime,
                Title = "Planned route(AMSL)",
                MarkerType = MarkerType.Circle,
                MarkerSize = 3,
                MarkerFill = OxyColors.Lime
            };
            // The second boundary colour is transparent, so only the red terrain stroke and its
            // translucent fill are visible.
            this.areaSeriesSRTM = new AreaSeries()
            {
                StrokeThickness = 2,
                LineStyle = LineStyle.Solid,
                Color = OxyColors.Red,
                Color2 = OxyColors.Transparent,
                Fill = OxyColor.FromArgb(50, 255, 0, 0),
                Title = "Terrain profile(SRTM)",
                MarkerType = MarkerType.None,
                DataFieldX2 = "X"
            };
            // In these format strings, {4} is the Y value of the point under the tracker.
            areaSeriesWP.TrackerFormatString = "AMSL: {4:0.0} m";
            areaSeriesSRTM.TrackerFormatString = "SRTM: {4:0.0} m";
            Plot.Series.Add(areaSeriesWP);
            Plot.Series.Add(areaSeriesSRTM);
            ElevationPlotOxy.Model = Plot;
            HookEvents();
        }
        private void HookEvents()
        {
            // The plot is emptied whenever the mission is cleared, independent of any later
            // UpdatePlot call.
            MainView.Mission.MissionCleared += (sender, e) => CleanPlot();
            // Docking and visibility changes rescale only the Y axis, from whatever points are
            // currently plotted.
            DockChanged += (sender, e) => UpdatePlotAxisScale();
            VisibleChanged += (sender, e) => UpdatePlotAxisScale();
            Plot.InvalidatePlot(true);
        }
        /// <summary>
        /// Uses 50 of headroom above the route, where UpdatePlot uses 100. With a terrain minimum
        /// of 120 and a route maximum of 300, the axis runs from 100 to 350 + 8.75 = 358.75.
        /// </summary>
        private void UpdatePlotAxisScale()
        {
            try
            {
                double terrainMin = 0;
                double routeMax = 0;
                // Seeding from the first point stops a starting value of 0 from winning the
                // comparison; an empty series leaves 0.
                if (areaSeriesWP.Points.Count > 0) routeMax = this.areaSeriesWP.Points[0].Y;
                if (areaSeriesSRTM.Points.Count > 0) terrainMin = this.areaSeriesSRTM.Points[0].Y;
                foreach (var pnt in areaSeriesWP.Points)
                {
                    if (pnt.Y > routeMax) routeMax = pnt.Y;
                }
                foreach (var pnt in areaSeriesSRTM.Points)
                {
                    if (pnt.Y < terrainMin) terrainMin = pnt.Y;
                }
                // DefaultYAxis stays null until OxyPlot has created its default axes, so scaling
                // is skipped before then.
                if (Plot.DefaultYAxis != null)
                {
                    this.Plot.DefaultYAxis.Minimum = terrainMin - 20;
                    this.Plot.DefaultYAxis.AbsoluteMinimum = terrainMin - 20;
                    var max = routeMax + 50;
                    this.Plot.DefaultYAxis.Maximum = max + (max * PLOT_PADDING);
                    this.Plot.DefaultYAxis.AbsoluteMaximum = max + (max * PLOT_PADDING);
                }
            }
            catch (Exception ex) { MainView.log.Error("DockElevationPlot: Update plot axis scale.", ex); }
        }
        /// <summary>
        /// The forced collection runs even if clearing throws, because the exception is caught and
        /// logged first.
        /// </summary>
        private void CleanPlot()
        {
            try
            {
                this.areaSeriesWP.Points.Clear();
                this.areaSeriesSRTM.Points.Clear();
                Plot.Annotations.Clear();
                Plot.InvalidatePlot(true);
            }
            catch (Exception ex) { MainView.log.Error("DockElevationPlot: CleanPlot.", ex); }
            GC.Collect();
        }
        /// <summary>
        /// Expects waypoints in flight order; the first one sits at distance 0 and the others at
        /// their cumulative leg distance.
        /// </summary>
        public void UpdatePlot(List<PointLatLngAlt> wps)
        {
            CleanPlot();
            float homealt = 0;
            // In Relative mode the home altitude is added, so route points are plotted as AMSL; in
            // Terrain and Absolute modes the waypoint altitude is used as is.
            if (MainView.Mission.altMode == MainView.altmode.Relative) homealt = MainView.Mission.HomePosition.alt;
            else if (MainView.Mission.altMode == MainView.altmode.Terrain) homealt = 0;
            else if (MainView.Mission.altMode == MainView.altmode.Absolute) homealt = 0;
            int i = 0;
            float prevdist = 0;
            PointLatLngAlt lastpoint, thispoint;
            double terrainMin = 0;
            double routeMax = 0;
            // Counts consecutive waypoints with identical coordinates, so that their labels stack
            // upward instead of overlapping.
            int sametimes = 0;
            foreach (var point in wps)
            {
                if (i > 0)
                {
                    thispoint = point;
                    lastpoint = wps[i - 1];
                    // tot is the number of whole 50-unit steps in the leg. A leg of 230 gives tot
                    // 4, with samples at 0, 50, 100 and 150 from lastpoint. Under 50, tot is 0,
                    // the divisions below yield infinity or NaN, and the loop does not run.
                    var tot = (int)(lastpoint.GetDistance(thispoint) / 50);
                    var latdiff = (float)(thispoint.Lat - lastpoint.Lat) / tot;
                    var lngdiff = (float)(thispoint.Lng - lastpoint.Lng) / tot;
                    for (int a = 0; a < tot; a++)
                    {
                        // A failed terrain lookup is plotted at 0 to keep the sample spacing. Each
                        // valid sample queries the terrain twice.
                        if (srtm.getAltitude(lastpoint.Lat + a * latdiff, lastpoint.Lng + a * lngdiff, 16) != srtm.altresponce.Invalid)
                            this.areaSeriesSRTM.Points.Add(new DataPoint(
                              prevdist + a * 50, (float)srtm.getAltitude(lastpoint.Lat + a * latdiff, lastpoint.Lng + a * lngdiff, 16).alt));
                        else
                            this.areaSeriesSRTM.Points.Add(new DataPoint(prevdist + a * 50, 0));
                        if (areaSeriesSRTM.Points.Count > 0)
                        {
                            // 0 doubles as "not yet set", so the first in-leg sample seeds the
                            // minimum.
                            if (terrainMin == 0)
                                terrainMin = areaSeriesSRTM.Points[areaSeriesSRTM.Points.Count - 1].Y;
                            if (areaSeriesSRTM.Points[areaSeriesSRTM.Points.Count - 1].Y < terrainMin)
                                terrainMin = areaSeriesSRTM.Points[areaSeriesSRTM.Points.Count - 1].Y;
                        }
                    }

                    // The distance is advanced only after the in-leg samples, which are offsets
                    // from the leg's start.
                    prevdist += (float)lastpoint.GetDistance(thispoint);
                    this.areaSeriesWP.Points.Add(new DataPoint(prevdist, homealt + point.Alt));
                    // Coordinates are compared exactly, so only precisely repeated positions count
                    // as the same.
                    if (lastpoint.Lat == thispoint.Lat && lastpoint.Lng == thispoint.Lng)
                        sametimes++;
                    else
                        sametimes = 0;
                    if (srtm.getAltitude(point.Lat, point.Lng, 16) != srtm.altresponce.Invalid)
                        this.areaSeriesSRTM.Points.Add(new DataPoint(
                              prevdist, (float)srtm.getAltitude(point.Lat, point.Lng, 16).alt));
                    else
                        this.areaSeriesSRTM.Points.Add(new DataPoint(prevdist, 0));
                    // As with terrainMin, 0 means unset.
                    if (routeMax == 0)
                        routeMax = homealt + point.Alt;
                    if (homealt + point.Alt > routeMax)
                        routeMax = homealt + point.Alt;
                }
                else
                {
                    this.areaSeriesWP.Points.Add(new DataPoint(prevdist, homealt + point.Alt));
                    routeMax = homealt + point.Alt;
                    if (srtm.getAltitude(point.Lat, point.Lng, 16) != srtm.altresponce.Invalid)
                        this.areaSeriesSRTM.Points.Add(new DataPoint(
                          prevdist, (float)srtm.getAltitude(point.Lat, point.Lng, 16).alt));
                    else
                        this.areaSeriesSRTM.Points.Add(new DataPoint(prevdist, 0));
                }
                // The label sits at the waypoint's plotted point and is lifted 5 px, plus 15 px
                // for each immediately preceding waypoint at the same spot.
                var wparrow = new TextAnnotation();
                wparrow.TextPosition = new DataPoint(prevdist, homealt + point.Alt);
                wparrow.Text = (i + 1).ToString();
                wparrow.TextColor = OxyColors.Gray;
                wparrow.Stroke = OxyColors.Transparent;
                wparrow.Offset = new ScreenVector(0, -5 - sametimes * 15);
                Plot.Annotations.Add(wparrow);
                i++;
            }
            // Axis ranges are applied only while docked; the series are always rebuilt and
            // redrawn.
            if (IsOnDock)
            {
                try
                {
                    // At least two waypoints are needed before the X range is set from the total
                    // route length.
                    if (areaSeriesWP.Points.Count >= 2)
                    {
                        if (Plot.DefaultXAxis != null)
                        {
                            this.Plot.DefaultXAxis.Minimum = -(prevdist * PLOT_PADDING);
                            this.Plot.DefaultXAxis.AbsoluteMinimum = -(prevdist * PLOT_PADDING);
                            this.Plot.DefaultXAxis.Maximum = prevdist + (prevdist * PLOT_PADDING);
                            this.Plot.DefaultXAxis.AbsoluteMaximum = prevdist + (prevdist * PLOT_PADDING);
                            // Keeps the maximum above the minimum; with a total length of 0, both
                            // would be 0.
                            if (Plot.DefaultXAxis.AbsoluteMaximum <= Plot.DefaultXAxis.AbsoluteMinimum)
                                Plot.DefaultXAxis.AbsoluteMaximum = Plot.DefaultXAxis.AbsoluteMinimum + 1;
                        }
                    }
                    if (Plot.DefaultYAxis != null)
                    {
                        this.Plot.DefaultYAxis.Minimum = terrainMin - 20;
                        this.Plot.DefaultYAxis.AbsoluteMinimum = terrainMin - 20;
                        // Larger headroom than in UpdatePlotAxisScale, so a later dock or
                        // visibility change tightens the top of the axis.
                        var max = routeMax + 100;
                        this.Plot.DefaultYAxis.Maximum = max + (max * PLOT_PADDING);
                        this.Plot.DefaultYAxis.AbsoluteMaximum = max + (max * PLOT_PADDING);
                        // Guarantees a non-empty range, for example when padding a negative
                        // maximum pushes it below the minimum.
                        if (Plot.DefaultYAxis.AbsoluteMaximum <= Plot.DefaultYAxis.AbsoluteMinimum)
                            Plot.DefaultYAxis.AbsoluteMaximum = Plot.DefaultYAxis.AbsoluteMinimum + 1;
                    }
                }
                catch (Exception ex) { MainView.log.Error("DockElevationPlot: Update plot.", ex); }
            }
            // Passing true makes OxyPlot re-read the series data, not just repaint.
            Plot.InvalidatePlot(true);
        }
        /// <summary>
        /// Disposes the designer component container before the base window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private IContainer components = null;
        private PlotView ElevationPlotOxy;
        /// <summary>
        /// Builds the plot view to fill the window, and sets the window to dock at the bottom by
        /// default under the title "Elevation Profile".
        /// </summary>
        private void InitializeComponent()
        {
            this.ElevationPlotOxy = new PlotView();
            this.SuspendLayout();
            // 
            // ElevationPlotOxy
            // 
            this.ElevationPlotOxy.Dock = DockStyle.Fill;
            this.ElevationPlotOxy.Location = new System.Drawing.Point(0, 25);
            this.ElevationPlotOxy.Name = "ElevationPlotOxy";
            this.ElevationPlotOxy.PanCursor = Cursors.Hand;
            this.ElevationPlotOxy.Size = new System.Drawing.Size(654, 157);
            this.ElevationPlotOxy.TabIndex = 1;
            this.ElevationPlotOxy.Text = "plotView1";
            this.ElevationPlotOxy.ZoomHorizontalCursor = Cursors.SizeWE;
            this.ElevationPlotOxy.ZoomRectangleCursor = Cursors.SizeNWSE;
            this.ElevationPlotOxy.ZoomVerticalCursor = Cursors.SizeNS;
            // 
            // DockElevationPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ElevationPlotOxy);
            this.DefaultDockArea = DarkDockArea.Bottom;
            this.DockText = "Elevation Profile";
            this.Name = "DockElevationPlot";
            this.SerializationKey = "DockElevationPlot";
            this.Size = new System.Drawing.Size(654, 182);
            this.ResumeLayout(false);
        }
    }
}
