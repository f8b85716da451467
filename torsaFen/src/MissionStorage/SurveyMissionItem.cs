/*
 * Holds the settings and corner points of a grid survey and turns them into mission commands.
 * Update rebuilds Grid from Bounds with the Grid class, using CreateGrid, or CreateGridFull when
 * footprints are wanted, which also adds an outline polygon for each photo point.
 * GenerateWaypoints calls Update first, then converts the tagged grid points into speed, waypoint
 * and camera trigger distance commands. UpdateCameraSettings copies Camera's trigger distance and
 * lane spacing into TrigDist and Spacing, so camera changes reach the grid only if it runs before
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System.Drawing;

namespace torsaFen.MissionStorage
{
    public class SurveyMissionItem : GenericMissionItem
    {
        //The Camera FOV etc Class Object Container
        public PhotoCamera Camera;

        public double Angle = 0; //Perimiter Survey Line Angle        

        public double AcceptableWPRadius = 0; //How Close we need to be to the WayPoint before we want to do anything

        public int LaneSeparation = 0;

        /// <summary>
        /// Passed to the grid generator; SwitchGridStartPoint steps it through 0 to 3 and wraps 4
        /// back to 0.
        /// </summary>
        public int GridStartPoint;

        public double Altitude = 100;
        public double Spacing = 100;
        public double TrigDist = 30;
        /// <summary>
        /// Also passed as both overshoot arguments and as the last float argument to the grid
        /// generator; a value of zero changes which trigger distance commands GenerateWaypoints
        /// emits.
        /// </summary>
        public double Overshoot = 50;

        public double Airspeed = 18;

        public bool CalculateFootPrints = false; //For Each Photo in mission plan calculate a visual footpring on the map

        public List<GMap.NET.WindowsForms.GMapPolygon> FootPrints = new List<GMap.NET.WindowsForms.GMapPolygon>();


        //Survey Starting Point Mission offsets
        public void SwitchGridStartPoint()
        {
            GridStartPoint += 1;

            //Loop Back if we are past max
            if (GridStartPoint >= 4)
            { GridStartPoint = 0; }
        }

        public SurveyMissionItem() : base()
        {
            Bounds = new List<PointLatLngAlt>();
            Grid = new List<PointLatLngAlt>();
            Camera = new PhotoCamera();
        }

        /// <summary>
        /// Starts with four corners around p, in TL, TR, BR, BL order, each moved by ±offset on
        /// both axes through gps_offset.
        /// </summary>
        public SurveyMissionItem(PointLatLngAlt p, int offset = 100) : base()
        {
            Position = p;
            Bounds = new List<PointLatLngAlt>();
            Grid = new List<PointLatLngAlt>();
            Camera = new PhotoCamera();

            //Create Points that constitute a rectangle using GPS Offsets as the Basis
            Bounds.Add(p.gps_offset(-offset, -offset)); //TL (lat, lng)            
            Bounds.Add(p.gps_offset(-offset, +offset)); //TR (lat, lng)
            Bounds.Add(p.gps_offset(+offset, +offset)); //BR (lat, lng)
            Bounds.Add(p.gps_offset(+offset, -offset)); //BL (lat, lng)
        }
        public override void Update()
        {
            //Remove the current Generated Grid
            Grid.Clear();
            Grid.TrimExcess();

            //Remove existing footprints
            FootPrints.Clear();

            GC.Collect();

            // Without footprints, CreateGrid builds the grid and the method ends with FootPrints
            // left empty.
            if (CalculateFootPrints is false)
            {
                Grid = (torsaFen.MissionStorage.Grid.CreateGrid(Bounds, Altitude, Spacing, TrigDist, Angle, Overshoot, Overshoot, LaneSeparation, (float)Overshoot, GridStartPoint));
                return;
            }

            Grid = (torsaFen.MissionStorage.Grid.CreateGridFull(Bounds, Altitude, Spacing, TrigDist, TrigDist, Angle, Overshoot, Overshoot, LaneSeparation, (float)Overshoot, GridStartPoint));

            //if we have no footprints to render or find, exit
            if (Grid.Count <= 0)
            { return; }            

            // Footprint polygons are named from 1 in grid order.
            int i = 1;

            //srtm model
            double minaltused = double.MaxValue, maxaltused = double.MinValue, srtmhome = MainView.Mission.HomePosition.alt;
            {
                foreach (PointLatLngAlt item in Grid)
                {
                    //find largest survey altitude
                    double srtm = Utilities.srtm.getAltitude(item.Lat, item.Lng, 16).alt;

                    //track minimum trigger altitude. when triggering at a specific alt, we want to ensure that the change in ground alt won't cause premature imagery.
                    minaltused = Math.Min(minaltused, srtm);

                    maxaltused = Math.Max(maxaltused, srtm);

                    //Attempt To Create Grid Rendering
                    if (item.Tag == "M")
                    {
                        //Footprint calc
                        try
                        {
                            double fovh = 0, fovv = 0;
                            // Height above ground is the point's altitude plus home altitude minus
                            // the terrain altitude.
                            Camera.getFOV((item.Alt + srtmhome) - srtm, ref fovh, ref fovv);

                            double fovh_deg = 0, fovv_deg = 0;
                            Camera.getFOVangle(ref fovh_deg, ref fovv_deg);

                            PointLatLngAlt center = new PointLatLngAlt(item); 
                            center.Alt += srtmhome; 
                            
                            List<PointLatLngAlt> footprint = ImageProjection.calc(center, 0, 0, Angle, fovh_deg, fovv_deg);
                            // Only the first four points of the projected outline are used.
                            GMapPolygon footprintpoly = new GMapPolygon(new List<PointLatLng> { footprint[0], footprint[1], footprint[2], footprint[3] }, i.ToString());
                            footprintpoly.Stroke = new Pen(Color.OrangeRed, 1);
                            footprintpoly.Fill = new SolidBrush(Color.Transparent);
                            FootPrints.Add(footprintpoly);
                            i++;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overwrites TrigDist and Spacing with whole-meter values that Camera computes at the
        /// current Altitude.
        /// </summary>
        public void UpdateCameraSettings()
        {
            Camera.DoCalcCamera(Altitude, ref TrigDist, ref Spacing);
        }

        /// <summary>
        /// Update runs with CalculateFootPrints off, so CreateGrid builds the grid and existing
        /// footprints are cleared; the flag is then restored.
        /// </summary>
        public override List<Locationwp> GenerateWaypoints()
        {
            if (CalculateFootPrints)
            {
                //disable and enable to update footprints
                CalculateFootPrints = false;
                Update();
                CalculateFootPrints = true;
            }
            else
            {
                Update(); 
            }

            List<Locationwp> FileWaypoints = new List<Locationwp>();

            // A speed command carrying Airspeed starts the list only when the grid has points.
            if (Grid.Count > 0)
            {
                //Set Airspeed
                Locationwp speed = new Locationwp().Set(0, 0, 0, (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED);
                speed.p2 = (float)Airspeed;
                speed.p3 = -1;
                FileWaypoints.Add(speed);
            }

            // With Overshoot 0 this starts false, so the first loop pass adds a single trigger
            // distance command at the first grid point with p1 = TrigDist.
            bool triggerDist = Overshoot == 0 ? false : true;

            // used to switch camera survey to perimeter if needed
            PointLatLngAlt lastwp = PointLatLngAlt.Zero;

            foreach (var item in Grid)
            {
                // A point equal in lat, lng and alt to the previous one gives no tagged command.
                if (item.Lat != lastwp.Lat || item.Lng != lastwp.Lng || item.Alt != lastwp.Alt)
                {
                    // M points add nothing; S and ME add a plain waypoint; E and SM add a waypoint
                    // and, when Overshoot > 0, a trigger distance command at the previous grid
                    // point.
                    switch (item.Tag)
                    {
                        // Camera Logic
                        case "M":
                            break;
                        case "S":
                            FileWaypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            break;
                        case "E":
                            FileWaypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            if (Overshoot > 0)
                            {
                                // Placed after the waypoint but at the previous point's location,
                                // with no p1 set here, unlike the SM case.
                                FileWaypoints.Add(new Locationwp().Set(lastwp.Lat, lastwp.Lng, lastwp.Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST));
                            }

                            break;
                        case "SM":
                            FileWaypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            if (Overshoot > 0)
                            {
                                Locationwp trigger = new Locationwp().Set(lastwp.Lat, lastwp.Lng, lastwp.Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                                trigger.p1 = (float)TrigDist;
                                FileWaypoints.Add(trigger);
                            }

                            break;
                        case "ME":
                            FileWaypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            break;
                        default:
                            break;
                    }
                }

                if (triggerDist == false)
                {
                    // Always at Grid[0], whichever point the loop is on, and added only once
                    // because triggerDist is then set.
                    Locationwp loc = new Locationwp().Set(Grid[0].Lat, Grid[0].Lng, Grid[0].Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                    loc.p1 = (float)TrigDist;
                    FileWaypoints.Add(loc);

                    triggerDist = true;
                }

                // Updated for every point, including M points and duplicates, so E and SM commands
                // use the point just before them in the grid.
                lastwp = item;
            }

            //End Of Mission
            if (Overshoot == 0)
            {
                Locationwp loc = new Locationwp().Set(lastwp.Lat, lastwp.Lng, lastwp.Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                FileWaypoints.Add(loc);
            }


            return FileWaypoints;
        }
    }
}
