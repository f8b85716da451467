using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;

namespace torsaFen.MissionStorage
{
    /// <summary>
    /// One shared instance: each GetInstance call replaces the home position and return settings,
    /// so CheckMission uses whatever the last call set.
    /// </summary>
    public sealed class MissionChecker
    {
        public struct MissionCheckerResult
        {
            private int _WaypointID;
            private int _LandStartID;

            public MissionCheckerStatus status;

            /// <summary>
            /// Identify WP ID
            /// </summary>
            public int WaypointID
            {
                get { return _WaypointID; }
                set { _WaypointID = value; }
            }

            /// <summary>
            /// Identify Landing Start WP ID
            /// </summary>
            public int LandStartID
            {
                get { return _LandStartID; }
                set { _LandStartID = value; }
            }
        }

        public enum MissionCheckerStatus
        {
            MISSION_OK                       = 0,
            MISSION_FAIL_NO_TAKEOFF          = 1,
            MISSION_FAIL_NO_LAND             = 2,
            MISSION_FAIL_NOT_ENOUGH_WAYPOINTS= 3,
            MISSION_FAIL_GROUND_CROSSING     = 4,
            MISSION_FAIL_LOITER_GROUND_CROSSING= 5,
            MISSION_FAIL_TOTAL_DISTANCE       = 6,
            MISSION_FAIL_WP_DISTANCE          = 7,
            MISSION_FAIL_TAKEOFF_DISTANCE     = 8,
            MISSION_FAIL_LAND_DISTANCE        = 9,
            MISSION_FAIL_NO_DO_LAND           = 10,
            MISSION_FAIL_WP_LOW_RTH           = 11,
            MISSION_FAIL_STALL                = 12
        };

        private Utilities.Locationwp HomePosition;

        private bool ReturnActionSet;
        private float ReturnAltitude;

        private const int MISSION_MIN_ALTITUDE = 35;
        private const int MISSION_BVLOS_MIN_ALTITUDE = 60;
        private const int MISSION_BVLOS_MIN_DISTANCE = 1000;

        private const int STALL_MAX = 16; // Degree

        public const int MISSION_MAX_DISTANCE = 60000; // In Meters
        public const int TAKEOFF_MIN_DISTANCE = 50; // In Meters

        private static MissionChecker missionChecker;

        /// <summary>
        /// Instance to MissionChecker
        /// </summary>
        /// <param name="HomePosition">Home waypoint</param>
        /// <returns></returns>
        public static MissionChecker GetInstance(Utilities.Locationwp HomePosition, bool ReturnActionSet, float ReturnAltitude)
        {
            if (missionChecker == null) { missionChecker = new MissionChecker(); }

            missionChecker.HomePosition = HomePosition;

            missionChecker.ReturnActionSet = ReturnActionSet;
            missionChecker.ReturnAltitude = ReturnAltitude;

            return missionChecker;
        }

        /// <summary>
        /// Check mission waypoints are aplicable to UAS
        /// </summary>
        /// <param name="wps"></param>
        /// <returns></returns>
        public List<MissionCheckerResult> CheckMission(System.Collections.Generic.List<Utilities.Locationwp> wps, bool isPostionFixed = false)
        {
            // Failures are collected in mission order. The list always ends with a MISSION_OK
            // entry, except for the early return on too few items.
            List<MissionCheckerResult> resultList = new List<MissionCheckerResult>();

            MissionCheckerStatus currentResult;

            // With fewer than 3 items, only this failure is returned and no MISSION_OK entry
            // follows it.
            if (wps.Count < 3) // Home + Takeoff + 1 Waypoint to give the plane a heading to fly because of navigation
            {
                resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_NOT_ENOUGH_WAYPOINTS });
                return resultList; // No need to check others if mission has no enough waypoints
            }

            // wps[0] must be the takeoff item; home is not in this list but is passed through
            // GetInstance.
            if (wps[0].id != (ushort)MAVLink.MAV_CMD.TAKEOFF && wps[0].id != (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF) // Rule 1: Must have Takeoff As First WP
            {
                resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_NO_TAKEOFF });
            }
            
            // Only when the position is fixed: the takeoff, rounded to whole metres, must be at
            // least 50 m from home.
            if (isPostionFixed && CheckTakeoffDistanceMin(wps[0]) != MissionCheckerStatus.MISSION_OK) // Rule 9: Takeoff must have a minimal distance set
            {
                resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_TAKEOFF_DISTANCE });
            }

            bool hasLandingPoint = wps.Exists(wp => wp.id == (ushort)MAVLink.MAV_CMD.DO_LAND_START);
            List<Utilities.Locationwp> landStartWP = wps.FindAll(wp => wp.id == (ushort)MAVLink.MAV_CMD.DO_LAND_START);
            // Counts the DO_LAND_START items already passed, so landStartWP[landStartControlID] is
            // the next one ahead.
            int landStartControlID = 0;
            bool hasLands = wps.Exists(wp => wp.id == (ushort)MAVLink.MAV_CMD.LAND || wp.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND); // Rule 2: Must have At least One Land WP
            
            // Check waypoint apply location rules
            int loopControlID = 0;
            // Sum of the leg lengths between navigation items, each floored to whole metres,
            // compared with MISSION_MAX_DISTANCE (60000 m) after the loop.
            int totalDistance = 0;
            foreach (Utilities.Locationwp wp in wps)
            {
                if (loopControlID > 0)
                {
                    Utilities.Locationwp wpCur = wp;
                    // The nearest earlier navigation item, so DO_ commands between two legs are
                    // skipped.
                    Utilities.Locationwp wpLast = wps.Take(loopControlID).LastOrDefault(w => Common.isNavigationCommand(w)); // The navigation waypoint before
                    
                    // Passing a DO_LAND_START moves the low-return check on to the next land
                    // start. Once none are left, it falls back to the return-to-home check.
                    if (wpCur.id == (ushort)MAVLink.MAV_CMD.DO_LAND_START) { landStartControlID++; loopControlID++; continue; } // Does not count if is Land Start
                    if (!Common.isNavigationCommand(wpCur) || !Common.isNavigationCommand(wpLast)) { loopControlID++; continue; } // Only navigation waypoints

                    // Land and Takeoff are shorter, rest are longer - Rule 5
                    if (wpCur.id == (ushort)MAVLink.MAV_CMD.LAND || wpCur.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND)
                    {
                        // A leg ending in a land must be at least 200 m long; any other leg at
                        // most 2000 m. Both failures are reported against the leg's end item.
                        currentResult = CheckWaypointDistanceMin(wpLast, wpCur, 200); // Rule 7: LAND Start must be at least 200m from BEFORE WAYPOINT
                        if (currentResult != MissionCheckerStatus.MISSION_OK) { resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, status = MissionCheckerStatus.MISSION_FAIL_LAND_DISTANCE }); }
                    }
                    else
                    {
                        currentResult = CheckWaypointDistanceMax(wpLast, wpCur, 2000); // Rule 7: Waypoints must be at max 2000m from BEFORE WAYPOINT
                        if (currentResult != MissionCheckerStatus.MISSION_OK) { resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, status = MissionCheckerStatus.MISSION_FAIL_WP_DISTANCE }); }
                    }

                    // Distance from home to this item, which picks the required ground clearance:
                    // under 1000 m it is 35 m, otherwise 60 m.
                    int currentDistance = (int)Math.Round(getDistance(HomePosition, wpCur)); // Rule 3

                    // Check Ground Crossings From Last WP
                    currentResult = CheckGroundCrossing(wpLast, wpCur, currentDistance);
                    if (currentResult != MissionCheckerStatus.MISSION_OK) { resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, status = currentResult }); }

                    // Check Ground Crossings to the waypoint after Do_Land_Start
                    if (landStartWP.Count > 0 && landStartControlID < landStartWP.Count)
                    {
                        // The path checked runs from wpLast straight to the item after the next
                        // DO_LAND_START, or to the DO_LAND_START itself when it is the last item.
                        // It is checked with 35 m clearance (distance 0), and LandStartID reports
                        // that item's index. It is not reported when wpLast is a land or takeoff.
                        Utilities.Locationwp landStartTarget = landStartWP[landStartControlID];
                        int landStartID = wps.IndexOf(landStartWP[landStartControlID]);
                        if (landStartID + 1 < wps.Count) { landStartTarget = wps[landStartID + 1]; }

                        currentResult = CheckGroundCrossing(wpLast, landStartTarget, 0);
                        if (currentResult != MissionCheckerStatus.MISSION_OK)
                        {

                            if (wpLast.id != (ushort)MAVLink.MAV_CMD.LAND && wpLast.id != (ushort)MAVLink.MAV_CMD.VTOL_LAND && wpLast.id != (ushort)MAVLink.MAV_CMD.TAKEOFF && wpLast.id != (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF)
                            {
                                resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, LandStartID = landStartID + 1, status = MissionCheckerStatus.MISSION_FAIL_WP_LOW_RTH });
                            }
                        }
                    }
                    else
                    {
                        // No DO_LAND_START, check return to home at ReturnAltitude settings
                        float rtlAltitude = wpLast.alt < ReturnAltitude ? ReturnAltitude : wpLast.alt; // relative, as CheckGroundCrossing takes it

                        // Flat return from wpLast to home at the higher of wpLast.alt and
                        // ReturnAltitude, e.g. 80 and 100 give 100. LandStartID -1 marks this home
                        // return, and it is not reported when wpCur is a land or takeoff.
                        Utilities.Locationwp rtlStart = new Locationwp() { lat = wpLast.lat, lng = wpLast.lng, alt = rtlAltitude };
                        Utilities.Locationwp rtlHome = new Locationwp() { lat = HomePosition.lat, lng = HomePosition.lng, alt = rtlAltitude };


                        currentResult = CheckGroundCrossing(rtlStart, rtlHome, 0);
                        if (currentResult != MissionCheckerStatus.MISSION_OK)
                        {
                            if (wpCur.id != (ushort)MAVLink.MAV_CMD.LAND && wpCur.id != (ushort)MAVLink.MAV_CMD.VTOL_LAND && wpCur.id != (ushort)MAVLink.MAV_CMD.TAKEOFF && wpCur.id != (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF)
                            {
                                resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, LandStartID = -1, status = MissionCheckerStatus.MISSION_FAIL_WP_LOW_RTH });
                            }
                        }
                    }
                    
                    // Check Stalls
                    currentResult = CheckStall(wpLast, wpCur);
                    if (currentResult != MissionCheckerStatus.MISSION_OK) { resultList.Add(new MissionCheckerResult() { WaypointID = loopControlID, status = MissionCheckerStatus.MISSION_FAIL_STALL }); }

                    // Sum Total Distance - Rule 4
                    totalDistance += (int)Math.Floor(getDistance(wpLast, wpCur));
                }
                loopControlID++;
            }
            // Run out of mission - Additional Rules
            if (totalDistance > MISSION_MAX_DISTANCE) { resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_TOTAL_DISTANCE }); }

            if (!hasLandingPoint && ReturnActionSet) // Rule 6: If Disabling RTL ing Flight Mode MODE_RTL, MUST Have DO_LAND_START || the LAND WP can be closer to Home Position!
            {
                resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_NO_DO_LAND });
            }

            if (!hasLands) // Rule 2: Must have At least One Land WP
            {
                resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_FAIL_NO_LAND });
            }

            resultList.Add(new MissionCheckerResult() { WaypointID = 0, status = MissionCheckerStatus.MISSION_OK });

            return resultList;
        }

        /// <summary>
        /// Flags a leg whose climb or descent angle reaches STALL_MAX (16°). Legs into a land, legs
        /// touching LOITER_TO_ALT, and VTOL land followed by VTOL takeoff are skipped.
        /// </summary>
        private MissionCheckerStatus CheckStall(Utilities.Locationwp wp1, Utilities.Locationwp wp2)
        {
            if (wp1.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND && wp2.id == (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF) { return MissionCheckerStatus.MISSION_OK; } // Skip check for VTOL Land and Takeoff stalls

            if (wp1.id == (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT || wp2.id == (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT) { return MissionCheckerStatus.MISSION_OK; } // Skip check for stalls close to Loiter

            if (wp2.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND || wp2.id == (ushort)MAVLink.MAV_CMD.LAND) { return MissionCheckerStatus.MISSION_OK; } // Skip stall calc for Land and Vtol Land

            float distance = getDistance(wp1, wp2);

            // e.g. 30 m of height change over 100 m gives atan(0.3) ≈ 16.7°, which fails. At zero
            // distance the floating-point division gives infinity (90°, fails) or, with no height
            // change, NaN (passes).
            if (Math.Abs((float)(Math.Atan((wp2.alt - wp1.alt) / distance) * (180 / Math.PI))) >= STALL_MAX) { return MissionCheckerStatus.MISSION_FAIL_STALL; }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Determine the minimal UAV altitude for mission
        /// </summary>
        /// <param name="uavDistance">Mission Distance</param>
        /// <returns>Minimal Altitude</returns>
        private int getMinimalAltitude(int uavDistance)
        {
            // Distance not exceed 1000 meters, minimal is 35 otherwise 60
            if (uavDistance < MISSION_BVLOS_MIN_DISTANCE)
            {
                // Below 1000 m from home the clearance is 35 m; from exactly 1000 m on it is 60 m.
                return MISSION_MIN_ALTITUDE;
            }
            return MISSION_BVLOS_MIN_ALTITUDE;
        }

        /// <summary>
        /// Check Ground Crossing on a given targetPosition on external points
        /// </summary>
        /// <param name="targetPosition">Target Position to calc</param>
        /// <param name="radius">Loiter Radius</param>
        /// <param name="uavDistance">Travelled Distance to Check Minimal Altitude</param>
        /// <returns></returns>
        private MissionCheckerStatus CheckGroundCrossingLoiter(Utilities.PointLatLngAlt targetPosition, int radius, int uavDistance)
        {

            // Location is on targetPosition
            float targetAltitude = (float)(targetPosition.Alt + HomePosition.alt);
            // Alt is relative to home, so HomePosition.alt is added to compare it with SRTM ground
            // height. Only the 36 points on the circle, 10° apart, are sampled, not the centre.
            // The check stops at the first point that is too low.
            for (int degree = 0; degree < 360; degree += 10) // Check only on circular waypoints
            {
                Utilities.PointLatLngAlt newPosition = targetPosition.newpos(degree, radius);
                float gndAltitude = (float)Utilities.srtm.getAltitude(newPosition.Lat, newPosition.Lng).alt;
                int minimalAltitude = getMinimalAltitude(uavDistance);
                if (targetAltitude - gndAltitude < minimalAltitude) { return MissionCheckerStatus.MISSION_FAIL_LOITER_GROUND_CROSSING; }
            }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Check Ground Crossing between two waypoints
        /// </summary>
        /// <param name="wp1">Bottom Waypoint</param>
        /// <param name="wp2">Top Waypoint</param>
        /// <param name="uavDistance">Travelled Distance to Check Minimal Altitude</param>
        /// <returns></returns>
        private MissionCheckerStatus CheckGroundCrossing(Utilities.Locationwp wp1, Utilities.Locationwp wp2, int uavDistance)
        {
            if (wp2.id == (ushort)MAVLink.MAV_CMD.LAND || wp2.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND) { return MissionCheckerStatus.MISSION_OK; }  // Don't check Ground Crossing for LAND

            if (wp2.id == (ushort)MAVLink.MAV_CMD.LOITER_UNLIM || wp2.id == (ushort)MAVLink.MAV_CMD.LOITER_TURNS || wp2.id == (ushort)MAVLink.MAV_CMD.LOITER_TIME) // Is Loiter WP
            {
                // Loiter radius comes from p3 here and from p2 for LOITER_TO_ALT, floored to whole
                // metres. A failing loiter returns at once; otherwise the leg into it is checked
                // as well.
                int radius = (int)Math.Floor(wp2.p3); 
                if (CheckGroundCrossingLoiter(new Utilities.PointLatLngAlt(wp2), radius, uavDistance) != MissionCheckerStatus.MISSION_OK) { return MissionCheckerStatus.MISSION_FAIL_LOITER_GROUND_CROSSING; }
            }

            if (wp2.id == (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT)
            {
                int radius = (int)Math.Floor(wp2.p2);
                if (CheckGroundCrossingLoiter(new Utilities.PointLatLngAlt(wp2.lat, wp2.lng, wp2.alt), radius, uavDistance) != MissionCheckerStatus.MISSION_OK) { return MissionCheckerStatus.MISSION_FAIL_LOITER_GROUND_CROSSING; }
            }
                                    
            Utilities.PointLatLngAlt lastLocation = new Utilities.PointLatLngAlt(wp1);
            Utilities.PointLatLngAlt wpLocation = new Utilities.PointLatLngAlt(wp2);

            // Samples the leg about every 50 m, starting at wp1; the end point is not sampled.
            // e.g. 230 m gives 4 sections 57.5 m apart. Under 50 m the count is 0, so nothing is
            // sampled and the unused steps are not finite.
            int sectionCount = (int)(lastLocation.GetDistance(wpLocation) / 50);

            float step_lat = (float)(wpLocation.Lat - lastLocation.Lat) / sectionCount;
            float step_lng = (float)(wpLocation.Lng - lastLocation.Lng) / sectionCount;
            float step_alt = (float)(wpLocation.Alt - lastLocation.Alt) / sectionCount;

            int minimalAltitude = getMinimalAltitude(uavDistance);
            
            // Location is on seconds, alt on meters
            for (int section = 0; section < sectionCount; section++)
            {
                float gndAltitude = (float)Utilities.srtm.getAltitude(lastLocation.Lat + section * step_lat, lastLocation.Lng + section * step_lng).alt;

                // Relative altitude plus home altitude, minus SRTM ground height, is the clearance
                // at that sample.
                if ((lastLocation.Alt + section * step_alt + HomePosition.alt - gndAltitude) < minimalAltitude) { return MissionCheckerStatus.MISSION_FAIL_GROUND_CROSSING; }
            }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Check minimal distance between two waypoints
        /// </summary>
        /// <param name="wp1">First WP</param>
        /// <param name="wp2">Second WP</param>
        /// <param name="minDistance">Minimal Distance</param>
        /// <returns></returns>
        private MissionCheckerStatus CheckWaypointDistanceMin(Utilities.Locationwp wp1, Utilities.Locationwp wp2, float minDistance)
        {
            if (getDistance(wp1, wp2) < minDistance) { return MissionCheckerStatus.MISSION_FAIL_WP_DISTANCE; }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Check maximal distance between two waypoints
        /// </summary>
        /// <param name="wp1">First WP</param>
        /// <param name="wp2">Second WP</param>
        /// <param name="maxDistance">Maximal Distance</param>
        /// <returns></returns>
        private MissionCheckerStatus CheckWaypointDistanceMax(Utilities.Locationwp wp1, Utilities.Locationwp wp2, float maxDistance)
        {
            if (getDistance(wp1, wp2) > maxDistance) { return MissionCheckerStatus.MISSION_FAIL_WP_DISTANCE; }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Check the distance of the takeoff is at least TAKEOFF_MIN_DISTANCE (50m)
        /// </summary>
        /// <param name="wp"></param>
        /// <returns></returns>
        private MissionCheckerStatus CheckTakeoffDistanceMin(Utilities.Locationwp wp)
        {
            // Rounded before comparing: 49.6 m counts as 50 and passes, 49.4 m fails.
            if ((int)Math.Round(getDistance(wp, HomePosition)) < TAKEOFF_MIN_DISTANCE) { return MissionCheckerStatus.MISSION_FAIL_TAKEOFF_DISTANCE; }

            return MissionCheckerStatus.MISSION_OK;
        }

        /// <summary>
        /// Helper to GET DISTANCE
        /// </summary>
        /// <param name="wp1"></param>
        /// <param name="wp2"></param>
        /// <returns></returns>
        private float getDistance(Utilities.Locationwp wp1, Utilities.Locationwp wp2)
        {
            return (float)new Utilities.PointLatLngAlt(wp1).GetDistance(new Utilities.PointLatLngAlt(wp2));
        }
    }
}
