/*
 * Builds a corridor survey mission. Bounds holds the corridor's points, and Update turns them into
 * a tagged Grid, using Grid.CreatePath or Grid.CreateCorridor depending on isGrid.
 * GenerateWaypoints then walks that Grid and emits a speed command, navigation waypoints and
 * camera trigger-distance commands. UpdateCameraSettings can rewrite TrigDist and Spacing, so call
 * it before GenerateWaypoints when those values should follow the camera.
 */
using System.Collections.Generic;
using OxyPlot;
using Utilities;

namespace torsaFen.MissionStorage
{
    public class CorridorMissionItem : GenericMissionItem
    {
        public PhotoCamera Camera;

        public double Overshoot;
        public double AcceptableWPRadius;

        public int GridStartPoint;

        public bool isGrid;

        /// <summary>
        /// Cycles GridStartPoint through 0, 1, 2 and 3, then back to 0 (3 steps to 4, which resets
        /// to 0). The value is handed to the grid builders on every Update.
        /// </summary>
        public void SwitchGridStartPoint()
        {
            GridStartPoint++;
            if (GridStartPoint >= 4)
                GridStartPoint = 0;
        }

        /// <summary>
        /// Flight Level
        /// </summary>
        public double Altitude = 100.0;
        /// <summary>
        /// Distance between lines
        /// </summary>
        public double Spacing = 50.0;
        /// <summary>
        /// PhotoDistance
        /// </summary>
        public double TrigDist = 30.0;
        /// <summary>
        /// Corridor Width
        /// </summary>
        public double Width = 100;

        /// <summary>
        /// Cruise Speed
        /// </summary>
        public double Airspeed = 18.0;

        // Constructor with default values defined by PhotoCamera
        public CorridorMissionItem() : base()
        {
            Bounds = new List<PointLatLngAlt>();
            Grid = new List<PointLatLngAlt>();
            Camera = new PhotoCamera();
        }

        /// <summary>
        /// Seeds a three-point corridor: p shifted by -offset on gps_offset's second axis, p
        /// itself, then p shifted by +offset, giving two equal legs on either side of p.
        /// </summary>
        public CorridorMissionItem(PointLatLngAlt p, int offset = 100)
        {
            Position = p;
            Bounds = new List<PointLatLngAlt>();
            Grid = new List<PointLatLngAlt>();
            Camera = new PhotoCamera();

            // Generate corridor with default settings
            Bounds.Add(p.gps_offset(0, -offset)); // Start
            Bounds.Add(p); // Middle
            Bounds.Add(p.gps_offset(0, offset)); // End
        }

        public override void Update()
        {
            Grid.Clear();

            Grid.TrimExcess();

            System.GC.Collect();

            // Only the corridor builder takes Spacing.
            if (!isGrid)
                // Generate a path based on map points
                Grid = torsaFen.MissionStorage.Grid.CreatePath(Bounds, Altitude, (float) Width, Overshoot, GridStartPoint);
            else
                // Generate a grid corridor based on map points
                Grid = torsaFen.MissionStorage.Grid.CreateCorridor(Bounds, Altitude, Spacing, (float) Width, Overshoot, GridStartPoint);
        }

        public void UpdateCameraSettings()
        {
            // TrigDist and Spacing are passed by ref, so the camera calculation may overwrite both
            // from Altitude.
            Camera.DoCalcCamera(Altitude, ref TrigDist, ref Spacing);
        }

        public override List<Locationwp> GenerateWaypoints()
        {
            Update();
            var waypoints = new List<Locationwp>();

            // Set cruise speed
            if (Grid.Count > 0)
            {
                Locationwp speed = new Locationwp().Set(0.0, 0.0, 0.0, (ushort)MAVLink.MAV_CMD.DO_CHANGE_SPEED);
                speed.p2 = (float)Airspeed;
                // p2 carries the cruise speed, and a p3 of -1 asks for no throttle change under
                // the MAVLink command. An empty Grid skips this step.
                speed.p3 = -1;
                waypoints.Add(speed);
            }

            // With zero Overshoot, TrigDist is set once near the start and a closing trigger
            // command ends the list. With positive Overshoot, it is set at each SM point and a
            // trigger command follows each E point. With negative Overshoot, neither happens.
            bool TrigDistSet = Overshoot == 0 ? false : true;

            var lastwp = PointLatLngAlt.Zero;

            foreach (var item in Grid)
            {
                // Drops a point that repeats the one before it; the first point is compared with
                // PointLatLngAlt.Zero.
                if (item.Lat != lastwp.Lat || item.Lng != lastwp.Lng || item.Alt != lastwp.Alt)
                {
                    // Every recognised tag yields a plain WAYPOINT. Unknown tags add nothing but
                    // still become lastwp.
                    switch (item.Tag)
                    {
                        case "M":
                            waypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            break;
                        case "S":
                            waypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            break;
                        case "E":
                            waypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));

                            if (Overshoot > 0)
                            {
                                // lastwp has not advanced yet, so this command sits at the point
                                // before the E point, and p1 is left unassigned.
                                Locationwp trig = new Locationwp().Set(lastwp.Lat, lastwp.Lng, lastwp.Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                                waypoints.Add(trig);
                            }
                            break;
                        // Start the mission, set shot distance when overshoot is set
                        case "SM":
                            waypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));

                            if (Overshoot > 0)
                            {
                                // Placed at Grid[0] with TrigDist in p1, wherever this SM point
                                // is.
                                Locationwp trig = new Locationwp().Set(Grid[0].Lat, Grid[0].Lng, Grid[0].Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                                trig.p1 = (float)TrigDist;
                                waypoints.Add(trig);
                            }
                            break;
                        case "ME":
                            waypoints.Add(new Locationwp().Set(item.Lat, item.Lng, item.Alt, (ushort)MAVLink.MAV_CMD.WAYPOINT, 0, 0, 0, float.NaN));
                            break;
                        default:
                            break;
                    }
                }
                
                // Runs on the first pass even if that point was dropped as a duplicate.
                if (!TrigDistSet) // If no overshoot set, add the trigger distance once
                {
                    Locationwp trig = new Locationwp().Set(Grid[0].Lat, Grid[0].Lng, Grid[0].Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                    trig.p1 = (float)TrigDist;
                    waypoints.Add(trig);
                    TrigDistSet = true;
                }

                // Permits calculation for overshoot
                lastwp = item;
            }

            if (Overshoot == 0)
            {
                // With an empty Grid this command lands at PointLatLngAlt.Zero.
                Locationwp trig = new Locationwp().Set(lastwp.Lat, lastwp.Lng, lastwp.Alt, (ushort)MAVLink.MAV_CMD.DO_SET_CAM_TRIGG_DIST);
                waypoints.Add(trig);
            }

            return waypoints;
        }
    }
}
