/*
 * Holds one editable flight plan: an ordered list of mission items, a list of geofences, a home
 * position and a dirty flag. It moves that plan between the editor, the vehicle link and files.
 * Edit methods read an item's Locationwp, change it, write it back and raise an event that sets
 * isDirty, so views can redraw. GeneratePlainMission expands survey and corridor groups into
 * ordinary waypoints, and that flat list feeds the mission checker, the upload and the CSV export.
 * DownloadWPS and UploadWPS use MainView.MavInterface to transfer the mission list first and then
 * the fence list, and acknowledge each list when it is done. LoadFromFile and SaveToFile map the
 * same state to and from the nested JSON classes below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Utilities;
using GMap.NET;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using DarkUI.Forms;

namespace torsaFen.MissionStorage
{
    /// <summary>
    /// This class describe all functionality of mission.
    /// </summary>
    public class Mission
    {
        /// <summary>
        /// Root object of the JSON plan file that LoadFromFile reads and SaveToFile writes.
        /// Json.NET maps each property to a key of the same name.
        /// </summary>
        public class QGPlan
        {
            public string fileType { get; set; }
            public QGGeofence geoFence { get; set; }
            public string groundStation { get; set; }
            public QGMission mission { get; set; }
            public int version { get; set; }
            public QGRallyPoints rallyPoints { get; set; }
        }

        /// <summary>
        /// Fence section of the plan. Either list may be missing from a loaded file, which
        /// LoadFromFile checks with null-conditional access.
        /// </summary>
        public class QGGeofence
        {
            public List<QGGeofencePolygon> polygons { get; set; }
            public List<QGGeofenceCircle> circles { get; set; }
        }

        public class QGGeofencePolygon
        {
            /// <summary>
            /// Each inner list holds one vertex as text, latitude first and longitude second. Both
            /// values are written and parsed with the invariant culture.
            /// </summary>
            public List<List<string>> polygon { get; set; }
            public bool exclusion { get; set; }
        }

        public class QGGeofenceCircle
        {
            /// <summary>
            /// Holds latitude, longitude and radius as text, in that order. This property has no
            /// JsonProperty attribute, so Json.NET uses the key _params here, unlike the params key
            /// of QGMissionItem.
            /// </summary>
            public List<string> _params { get; set; }
            public bool exclusion { get; set; }
        }

        public class QGRallyPoints
        {
            public int version { get; set; }
        }

        public class QGMission
        {
            public int cruiseSpeed { get; set; }
            public int firmwareType { get; set; }
            public int hoverSpeed { get; set; }
            public List<QGMissionItem> items { get; set; }
            public List<string> plannedHomePosition { get; set; }
            public int vehicleType { get; set; }
            public int version { get; set; }
        }

        public class QGMissionItem
        {
            public bool autoContinue { get; set; }
            public int command { get; set; }
            public int doJumpId { get; set; }
            public int frame { get; set; }
            /// <summary>
            /// Maps the JSON key params to this property. A simple item has seven entries: p1 to
            /// p4, then latitude, longitude and altitude. LoadFromFile and SaveToFile both use this
            /// order.
            /// </summary>
            [JsonProperty("params")]
            public List<string> _params { get; set; }
            /// <summary>
            /// Either SimpleItem or ComplexItem. LoadFromFile treats every value other than
            /// ComplexItem as a simple item.
            /// </summary>
            public string type { get; set; }
            public QGCameraSetting camera { get; set; }
            public float cameraTriggerDistance { get; set; }
            public bool cameraTriggerInTurnaround { get; set; }
            /// <summary>
            /// For complex items, the value corridor or survey picks the item class on load.
            /// Complex items with any other value are skipped.
            /// </summary>
            public string complexItemType { get; set; }
            public bool fixedValueIsAltitude { get; set; }
            public QGGrid grid { get; set; }
            public bool hoverAndCapture { get; set; }
            public bool manualGrid { get; set; }
            public List<List<string>> polygon { get; set; }
            public bool refly90Degrees { get; set; }
            public int version { get; set; }
        }

        public class QGCameraSetting
        {
            public int focalLength { get; set; }
            public int groundResolution { get; set; }
            public int imageFrontalOverlap { get; set; }
            public int imageSideOverlap { get; set; }
            public int minTriggerInterval { get; set; }
            public string name { get; set; }
            public bool orientationLandscape { get; set; }
            public int resolutionHeight { get; set; }
            public int resolutionWidth { get; set; }
            public float sensorHeight { get; set; }
            public float sensorWidth { get; set; }
        }

        /// <summary>
        /// Grid settings of a complex item. Each kind fills only some fields: width and isGrid for
        /// corridors, angle and laneSeparation for surveys.
        /// </summary>
        public class QGGrid
        {
            public float altitude { get; set; }
            public int angle { get; set; }
            public int entryLocation { get; set; }
            public bool relativeAltitude { get; set; }
            public float spacing { get; set; }
            public float width { get; set; }
            public int turnAroundDistance { get; set; }
            public float airspeed { get; set; }
            public bool isGrid { get; set; }
            public int laneSeparation { get; set; }
        }

        public MainView.altmode altMode = MainView.altmode.Relative;

        /// <summary>
        /// Home position
        /// </summary>
        public Locationwp HomePosition;

        /// <summary>
        /// Return altitude
        /// </summary>
        public float ReturnAltitude;

        /// <summary>
        /// True if mission has been changed
        /// </summary>
        public bool isDirty;

        /// <summary>
        /// Physical filename of mission
        /// </summary>
        public string MissionFilename;

        /// <summary>
        /// Undo / Redo tracker
        /// </summary>
        private MissionActionsTracker _missionActionsTracker;

        /// <summary>
        /// Current waypoint ID which will be worked
        /// </summary>
        private int _currentWaypoint = 0;

        /// <summary>
        /// Store waypoints list
        /// </summary>
        private List<GenericMissionItem> _waypoints;

        /// <summary>
        /// Store Geofences
        /// </summary>
        public List<GeoFence> GeoFences = new List<GeoFence>();

        /// <summary>
        /// Store flight command names
        /// </summary>
        public Dictionary<string, string> cmdParamNames = new Dictionary<string, string>();

        /// <summary>
        /// Current waypoint index number
        /// </summary>
        public int currentWaypoint
        {
            get
            {
                return _currentWaypoint;
            }
            set
            {
                // Assigning the current value does nothing. Other values are clamped to the list:
                // with five items, 7 becomes 4 and -2 becomes 0. With an empty list, any positive
                // value gives -1, because WPcount - 1 is then -1.
                if (value != _currentWaypoint)
                {
                    if (value < 0)
                    {
                        _currentWaypoint = 0;
                    }
                    else if (value >= WPcount)
                    {
                        _currentWaypoint = WPcount - 1;
                    }
                    else
                    {
                        _currentWaypoint = value;
                    }
                }
            }
        }

        /// <summary>
        /// Return waypoints count
        /// </summary>
        public int WPcount
        {
            get
            {
                // Counts the internal list, so it includes items that LoadFromFile adds directly
                // as well as items added through AddWP.
                return _waypoints.Count();
            }
        }

        /// <summary>
        /// Return waypoints list
        /// </summary>
        public List<GenericMissionItem> Waypoints
        {
            // Returns the live list, not a copy. Changes made through it raise no events and leave
            // isDirty alone.
            get { return _waypoints; }
        }

        /// <summary>
        /// Reverse mission changes
        /// </summary>
        public void Undo()
        {
            // Undo and Redo hand off to the tracker that the constructor created with this
            // mission. What each step restores is decided inside the tracker.
            _missionActionsTracker.Undo();
        }

        /// <summary>
        /// Restore changes
        /// </summary>
        public void Redo()
        {
            _missionActionsTracker.Redo();
        }

        /// <summary>
        /// Update flight command list
        /// </summary>
        private void updateCMDParams()
        {
            // Replaces the whole dictionary with the result of Helpers.readCMDXML, so earlier
            // entries are not merged in.
            cmdParamNames = Helpers.readCMDXML();
        }

        public event EventHandler WaypointAdded;

        /// <summary>
        /// Each edit-event helper sets isDirty first. It then copies the delegate to a local, so a
        /// handler removed on another thread between the null check and the call cannot cause a
        /// null reference.
        /// </summary>
        protected virtual void onWaypointAdded(EventArgs e)
        {
            isDirty = true;
            EventHandler handler = WaypointAdded;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler FenceAdded;

        protected virtual void onFenceAdded(EventArgs e)
        {
            isDirty = true;
            EventHandler handler = FenceAdded;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<EventArgsUserAction> WaypointModified;

        /// <summary>
        /// Receives an EventArgsUserAction. Only ModifyPosition fills in a UserAction record; every
        /// other edit in this class passes EventArgsUserAction.Empty.
        /// </summary>
        protected virtual void onWaypointModified(EventArgsUserAction e)
        {
            isDirty = true;
            EventHandler<EventArgsUserAction> handler = WaypointModified;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler WaypointInserted;

        /// <summary>
        /// Raised after each insertion, and also after every deletion of a waypoint or a fence in
        /// this class.
        /// </summary>
        protected virtual void onWaypointInserted(EventArgs e)
        {
            isDirty = true;
            EventHandler handler = WaypointInserted;

            handler?.Invoke(this, e);
        }

        public event EventHandler MissionCleared;

        protected virtual void onMissionCleared(EventArgs e)
        {
            isDirty = true;
            EventHandler handler = MissionCleared;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler WaypointLoadedFromFile;

        /// <summary>
        /// Raised at the end of LoadFromFile whether or not loading succeeded, so it always marks
        /// the plan changed.
        /// </summary>
        protected virtual void onWaypointLoadedFromFile(EventArgs e)
        {
            isDirty = true;
            EventHandler handler = WaypointLoadedFromFile;

            handler?.Invoke(this, e);
        }

        public event EventHandler MissionDownloaded;

        /// <summary>
        /// Unlike the edit events, this clears isDirty. ReverseMission raises it and then sets the
        /// flag back to true.
        /// </summary>
        protected virtual void onMissionDownloaded(EventArgs e)
        {
            isDirty = false;
            EventHandler handler = MissionDownloaded;

            handler?.Invoke(this, e);
        }

        public event EventHandler MissionUploaded;

        /// <summary>
        /// Clears isDirty. UploadWPS raises it only after UploadWPS_MAV has returned true.
        /// </summary>
        protected virtual void onMissionUploaded(EventArgs e)
        {
            isDirty = false;
            EventHandler handler = MissionUploaded;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Create new mission
        /// </summary>
        public Mission()
        {
            // The list is created first so that WPcount and Waypoints work as soon as the tracker
            // receives this mission.
            _waypoints = new List<GenericMissionItem>();
            _missionActionsTracker = new MissionActionsTracker(this);

            // Loads the command names at construction, replacing the empty dictionary from the
            // field initializer.
            updateCMDParams();

            isDirty = false;
            MissionFilename = "";
        }

        /// <summary>
        /// Add polygon point to geofence
        /// </summary>
        /// <param name="wp"></param>
        public void AddFence(Locationwp wp)
        {
            // The geofence is built from the waypoint's position and also keeps the waypoint
            // itself. ModifyFencePosition, ModifyFenceRadius and ModifyFence later edit that
            // stored Waypoint.
            GeoFences.Add(new GeoFence(new PointLatLngAlt(wp), 100) { Waypoint = wp });
            onFenceAdded(EventArgs.Empty);
        }

        /// <summary>
        /// Delete waypoint from fence
        /// </summary>
        /// <param name="index"></param>
        public void DeleteFence(int index)
        {
            // An out-of-range index throws here, whereas DeleteWaypoint returns quietly.
            if (index < 0 || index >= GeoFences.Count)
            {
                throw new IndexOutOfRangeException();
            }

            GeoFences.RemoveAt(index);

            // Listeners learn of the removal through WaypointInserted, the same event that
            // waypoint deletions raise.
            onWaypointInserted(EventArgs.Empty);
        }

        /// <summary>
        /// Change fence waypoint position
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pnew"></param>
        public void ModifyFencePosition(int index, PointLatLngAlt pnew)
        {
            // Only latitude and longitude come from pnew; the fence waypoint's altitude and
            // parameters stay as they were. The changed copy is assigned back through the Waypoint
            // property so the fence stores it.
            var fw = GeoFences[index].Waypoint;
            fw.lat = pnew.Lat;
            fw.lng = pnew.Lng;
            GeoFences[index].Waypoint = fw;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Change circle geofence radius
        /// </summary>
        /// <param name="index"></param>
        /// <param name="radius"></param>        
        public void ModifyFenceRadius(int index, float radius)
        {
            var fw = GeoFences[index].Waypoint;
            // The radius is kept in p1. This is the same slot that LoadFromFile fills from a
            // circle's third value and that SaveToFile writes back out.
            fw.p1 = radius;
            GeoFences[index].Waypoint = fw;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Change fence type
        /// </summary>
        /// <param name="index"></param>
        /// <param name="exclusion"></param>
        public void ModifyFence(int index, bool exclusion)
        {
            // Keeps the fence's shape and changes only whether it includes or excludes. Only the
            // two polygon vertex ids count as a polygon; any other id gets one of the circle ids.
            // Example: an inclusion polygon with exclusion true becomes
            // FENCE_POLYGON_VERTEX_EXCLUSION.
            var fw = GeoFences[index].Waypoint;
            bool polygon = false;

            if(fw.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION || fw.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION)
            {
                polygon = true;
            }

            if(polygon)
            {
                if (exclusion)
                {
                    fw.id = (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION;
                }
                else
                {
                    fw.id = (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION;
                }
            }
            else
            {
                if (exclusion)
                {
                    fw.id = (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION;
                }
                else
                {
                    fw.id = (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION;
                }
            }

            GeoFences[index].Waypoint = fw;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Add waypoint
        /// </summary>
        /// <param name="wp"></param>
        /// <param name="downloading"></param>
        public void AddWP(Locationwp wp, bool downloading = false, bool autoAltitude = false)
        {
            // The altitude is copied only when all four conditions hold: the mission already has
            // items, the call is not part of a download or load, the new command is not a landing,
            // and autoAltitude was requested. Downloaded and file-loaded waypoints therefore keep
            // their own altitude.
            if (_waypoints.Count > 0 && !downloading && wp.id != (ushort)MAVLink.MAV_CMD.LAND && wp.id != (ushort)MAVLink.MAV_CMD.VTOL_LAND && autoAltitude)
            {
                // Starts from the last item's altitude, which is used if the backward scan finds
                // no navigation command.
                var lastAlt = _waypoints[_waypoints.Count - 1].Waypoint.alt;

                // use the altitude of the last navigation command
                for (int a = _waypoints.Count - 1; a >= 0; a--)
                {
                    // Walks back from the end to the nearest item for which
                    // Common.isNavigationCommand is true, so items after it do not supply the
                    // altitude. Example: a navigation item at 80 followed by a non-navigation item
                    // at 0 gives 80.
                    if (Common.isNavigationCommand(_waypoints[a].Waypoint.id))
                    {
                        lastAlt = _waypoints[a].Waypoint.alt;
                        break;
                    }
                }

                // A found altitude of zero or less is ignored, and the new waypoint keeps its own.
                if (lastAlt > 0)
                {
                    wp.alt = lastAlt;
                }
            }


            // The first item added becomes the home position. Its altitude is then replaced by the
            // value from srtm.getAltitude at that latitude and longitude, not the item's own
            // altitude.
            if (_waypoints.Count == 0)
            {
                HomePosition = wp;
                HomePosition.alt = (float)srtm.getAltitude(wp.lat, wp.lng, 16.0).alt;
            }

            // The command id picks the item class: the two custom group ids create survey and
            // corridor items, and every other id creates a simple item. The object initializer
            // assigns Waypoint after the constructor has run.
            switch(wp.id)
            {
                case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY):
                    {
                        _waypoints.Add(new SurveyMissionItem(new PointLatLngAlt(wp), 100) { Waypoint = wp });
                        break;
                    }
                case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR):
                    {
                        _waypoints.Add(new CorridorMissionItem(new PointLatLngAlt(wp), 100) { Waypoint = wp });
                        break;
                    }
                default:
                    {
                        _waypoints.Add(new SimpleMissionItem() { Waypoint = wp });
                        break;
                    }
            }
            

            
            
            // Only the autoAltitude path moves the selection to the new last item; other calls
            // leave currentWaypoint unchanged.
            if (autoAltitude)
            {
                _currentWaypoint = _waypoints.Count - 1;
            }

            // During a download or file load, no WaypointAdded is raised for each item. The caller
            // raises one event at the end instead.
            if (!downloading)
            {
                onWaypointAdded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Change command for selected waypoint(s), valid parameters will be reset
        /// </summary>        
        /// <param name="id"></param>
        public void ModifyCommand(ushort id)
        {
            // Uses the stored selection index as the target item.
            ModifyCommand(_currentWaypoint, id);
        }

        /// <summary>
        /// Change command for selected waypoint, valid parameters will be reset
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        public void ModifyCommand(int item, ushort id)
        {
            // Group items are replaced by a SimpleMissionItem that keeps only the Locationwp.
            // Their bounds, camera and grid settings are dropped, so switching the command back
            // does not restore them.
            if (_waypoints[item] is SurveyMissionItem || _waypoints[item] is CorridorMissionItem)
            {
                Locationwp wpCopy = _waypoints[item].Waypoint;
                _waypoints.RemoveAt(item);
                _waypoints.Insert(item, new SimpleMissionItem());
                _waypoints[item].Waypoint = wpCopy;
            }
            

            var wp = _waypoints[item].Waypoint;
            // Only the command id changes; p1 to p4 keep their previous values.
            wp.id = id;

            // For a location ROI, the altitude is replaced by getAltitudeOnGround at the item's
            // position.
            if (wp.id == (ushort) MAVLink.MAV_CMD.DO_SET_ROI_LOCATION)
            {
                wp.alt = getAltitudeOnGround(wp.lat, wp.lng);
            }

            _waypoints[item].Waypoint = wp;

            // Item 0 defines the home position, so changing its command also refreshes
            // HomePosition and its terrain altitude.
            if (item == 0)
            {
                HomePosition = wp;
                HomePosition.alt = (float)srtm.getAltitude(wp.lat, wp.lng, 16.0).alt;
            }

            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Modify param1 for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="p1"></param>
        public void ModifyParam1(int wpID, float p1)
        {
            // Each single-parameter setter uses the same copy, change and write-back steps and
            // raises WaypointModified. The index is not checked, so an out-of-range wpID throws
            // from the list indexer.
            var wp = _waypoints[wpID].Waypoint;
            wp.p1 = p1;
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Modify param2 for selected waypoint
        /// </summary>        
        /// <param name="wpID"></param>
        /// <param name="p2"></param>
        public void ModifyParam2(int wpID, float p2)
        {
            var wp = _waypoints[wpID].Waypoint;
            wp.p2 = p2;
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Modify param3 for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="p3"></param>
        public void ModifyParam3(int wpID, float p3)
        {
            var wp = _waypoints[wpID].Waypoint;
            wp.p3 = p3;
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Modify param4 for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="p4"></param>
        public void ModifyParam4(int wpID, float p4)
        {
            var wp = _waypoints[wpID].Waypoint;
            wp.p4 = p4;
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// NaN means "leave unchanged", so callers can set any subset of p1 to p4 and raise only
        /// one event. Example: ModifyParams(3, p2: 5) changes only p2 of item 3. As a result, this
        /// method cannot write NaN itself.
        /// </summary>
        public void ModifyParams(int wpID, float p1 = float.NaN, float p2 = float.NaN, float p3 = float.NaN, float p4 = float.NaN)
        {
            var wp = _waypoints[wpID].Waypoint;

            if (!float.IsNaN(p1))
            {
                wp.p1 = p1;
            }

            if (!float.IsNaN(p2))
            {
                wp.p2 = p2;
            }

            if (!float.IsNaN(p3))
            {
                wp.p3 = p3;
            }

            if (!float.IsNaN(p4))
            {
                wp.p4 = p4;
            }

            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Increase altitude for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="increment"></param>
        public void IncreaseAltitude(int wpID, float increment)
        {
            var wp = _waypoints[wpID].Waypoint;
            // Survey and corridor items are left unchanged. Unlike ModifyAltitude, this raises no
            // event, so the call does not set isDirty.
            if (wp.id == (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY || wp.id == (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR)
            {
                return;
            }
            wp.alt += increment;
            _waypoints[wpID].Waypoint = wp;
        }

        /// <summary>
        /// Decrease altitude for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="increment"></param>
        public void DecreaseAltitude(int wpID, float increment)
        {
            var wp = _waypoints[wpID].Waypoint;
            // Works like IncreaseAltitude with the opposite sign. The result is not limited, so it
            // can go below zero.
            if (wp.id == (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY || wp.id == (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR)
            {
                return;
            }
            wp.alt -= increment;
            _waypoints[wpID].Waypoint = wp;
        }

        /// <summary>
        /// Change altitude for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="alt"></param>
        public void ModifyAltitude(int wpID, float alt)
        {
            var wp = _waypoints[wpID].Waypoint;

            // For group items, the item's own Altitude property is set as well as the Locationwp
            // altitude below.
            switch (wp.id)
            {
                case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY):
                    {
                        (_waypoints[wpID] as SurveyMissionItem).Altitude = alt;
                        break;
                    }
                case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR):
                    {
                        (_waypoints[wpID] as CorridorMissionItem).Altitude = alt;
                        break;
                    }
            }
            
            wp.alt = alt;
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Change loiter radius for selected waypoint
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="radius"></param>
        public void ModifyLoiterRadius(int wpID, float radius)
        {
            var wp = _waypoints[wpID].Waypoint;
            // The radius goes to p3 for the three loiter commands and to p2 for LOITER_TO_ALT. Any
            // other command is left unchanged, but WaypointModified still fires and marks the plan
            // dirty.
            if (wp.id == (ushort)MAVLink.MAV_CMD.LOITER_TURNS || wp.id == (ushort)MAVLink.MAV_CMD.LOITER_TIME || wp.id == (ushort)MAVLink.MAV_CMD.LOITER_UNLIM)
            {
                wp.p3 = radius;
            }
            else if (wp.id == (ushort)MAVLink.MAV_CMD.LOITER_TO_ALT)
            {
                wp.p2 = radius;
            }
            _waypoints[wpID].Waypoint = wp;
            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Get ground altitude AMSL at a position
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <returns></returns>
        private float getAltitudeOnGround(double lat, double lon)
        {
            // The third argument to srtm.getAltitude is the same value every caller in this class
            // passes. The result is narrowed to float.
            return (float)srtm.getAltitude(lat, lon, 16.0).alt;
        }

        /// <summary>
        /// Change current waypoint position
        /// </summary>
        /// <param name="pnew"></param>
        public void ModifyPosition(PointLatLngAlt pnew)
        {
            // This overload, which takes no index, always records the change as a user action.
            ModifyPosition(_currentWaypoint, pnew, true);
        }

        /// <summary>
        /// Change waypoint position
        /// </summary>
        /// <param name="wpID"></param>
        /// <param name="pnew"></param>
        public void ModifyPosition(int wpID, PointLatLngAlt pnew, bool userAction=true)
        {
            // The state before the edit is captured first, so WaypointModified listeners receive
            // both the old Locationwp and, at the end, the new one.
            UserAction action = new UserAction {
                prevWaypointState = _waypoints[wpID].Waypoint,
                waypointID = wpID,
                type = USER_ACTION_TYPE.MODIFIED_POSITION
            };
            
            // The item's Position is set from pnew before its Waypoint is rebuilt below, and both
            // end up at the same latitude and longitude.
            _waypoints[wpID].Position = pnew;
            
            var wp = _waypoints[wpID].Waypoint;
            wp.lat = pnew.Lat;
            wp.lng = pnew.Lng;

            // A negative altitude in pnew means "keep the current altitude". Example: pnew.Alt =
            // -1 on an item at 120 leaves it at 120, while pnew.Alt = 90 sets 90.
            if ((float)pnew.Alt >= 0)
            {
                wp.alt = (float)pnew.Alt;
            }

            // An ROI location always ends at terrain height, whatever pnew.Alt was.
            if (wp.id == (ushort)MAVLink.MAV_CMD.DO_SET_ROI_LOCATION)
            {
                wp.alt = getAltitudeOnGround(wp.lat, wp.lng);
            }

            _waypoints[wpID].Waypoint = wp;

            // Moving item 0 moves the home position too, and its altitude is taken from the
            // terrain at the new spot.
            if (wpID == 0)
            {
                HomePosition = wp;
                HomePosition.alt = (float)srtm.getAltitude(wp.lat, wp.lng, 16.0).alt;
            }
            // The new state is read back after the write, so the record holds exactly what the
            // item now stores.
            action.newWaypointState = _waypoints[wpID].Waypoint;
            onWaypointModified(new EventArgsUserAction { Action = action, isUserAction = userAction });
        }

        /// <summary>
        /// Change waypoint sequence in mission
        /// </summary>
        /// <param name="previousIndex"></param>
        /// <param name="newIndex"></param>
        public void SwapWaypoints(int previousIndex, int newIndex)
        {
            // Swaps whole items, so group data moves with them. HomePosition is not recalculated
            // when index 0 takes part, and currentWaypoint does not move.
            var wp = _waypoints[previousIndex];

            _waypoints[previousIndex] = _waypoints[newIndex];
            _waypoints[newIndex] = wp;

            onWaypointModified(EventArgsUserAction.Empty);
        }

        /// <summary>
        /// Get waypoint from mission
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GenericMissionItem GetWaypoint(int id)
        {
            if (id >= 0 && id < _waypoints.Count)
            {
                return _waypoints[id];
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Get waypoint for current selected point id.
        /// </summary>
        /// <returns></returns>
        public GenericMissionItem GetCurrentWaypoint()
        {
            // Throws when the list is empty or the selection is out of range.
            return GetWaypoint(_currentWaypoint);
        }

        /// <summary>
        /// Get last waypoint from mission
        /// </summary>
        /// <returns></returns>
        public GenericMissionItem GetLastWaypoint()
        {
            if (_waypoints.Count > 0)
            {
                return _waypoints[_waypoints.Count - 1];
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Clear all waypoints
        /// </summary>
        /// <param name="downloading"></param>
        public void ClearMission(bool downloading = false)
        {
            // Empties both lists, releases their capacity and then forces a full garbage
            // collection. HomePosition and currentWaypoint are left unchanged.
            _waypoints.Clear();
            _waypoints.TrimExcess();

            GeoFences.Clear();
            GeoFences.TrimExcess();

            MissionFilename = "";

            GC.Collect();

            // Downloads pass true, so clearing raises no MissionCleared and does not set isDirty
            // before the new items arrive.
            if (!downloading)
            {
                onMissionCleared(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Delete selected waypoint
        /// </summary>
        public void DeleteCurrentWaypoint()
        {
            if (_currentWaypoint < 0 || _currentWaypoint >= _waypoints.Count)
            {
                throw new IndexOutOfRangeException();
            }

            // The selection index is not adjusted, so after the last item is deleted it points one
            // past the end.
            _waypoints.RemoveAt(_currentWaypoint);

            onWaypointInserted(EventArgs.Empty);
        }

        /// <summary>
        /// An out-of-range index is ignored quietly, unlike in DeleteCurrentWaypoint and
        /// DeleteFence.
        /// </summary>
        public void DeleteWaypoint(int index)
        {
            if (index < 0 || index >= _waypoints.Count)
            {
                return;
            }

            _waypoints.RemoveAt(index);

            onWaypointInserted(EventArgs.Empty);
        }

        /// <summary>
        /// Insert waypoint before selected waypoint
        /// </summary>
        /// <returns></returns>
        public int InsertWaypointBefore()
        {
            // Needs an item before the selection; with the selection at 0 there is nothing to
            // interpolate from, so it throws.
            if (_currentWaypoint - 1 < 0)
            {
                throw new IndexOutOfRangeException();
            }

            var prevWaypoint = _waypoints[_currentWaypoint-1].Waypoint;
            
            int lastNavIndex = _currentWaypoint-1;
            // Searches back from the item just before the selection to the nearest navigation
            // command and uses it as the start point. If none is found, the item just before the
            // selection is the start.
            for (; lastNavIndex >= 0; lastNavIndex--)
            {
                if (Common.isNavigationCommand(_waypoints[lastNavIndex].Waypoint))
                {
                    prevWaypoint = _waypoints[lastNavIndex].Waypoint;
                    break;
                }
            }

            Locationwp currentWaypointState = _waypoints[_currentWaypoint].Waypoint;
            // The new item begins as a copy of the start waypoint. It then gets a plain WAYPOINT
            // command and a new position, altitude and parameters.
            Locationwp waypointAfter = prevWaypoint;
            waypointAfter.id = (ushort)ArduPilot.MAV_CMD.WAYPOINT;
            var prev = new PointLatLngAlt(prevWaypoint.lat, prevWaypoint.lng, prevWaypoint.alt);
            var current = new PointLatLngAlt(currentWaypointState.lat, currentWaypointState.lng, currentWaypointState.alt);

            var altdiff = current.Alt - prev.Alt;

            // The altitude is the mean of the two ends. Example: a start at 100 and a selection at
            // 140 give 100 + 40 / 2 = 120.
            altdiff = prev.Alt + (altdiff / 2);

            var targetbearing = prev.GetBearing(current);
            var targetdistance = prev.GetDistance(current);

            // The new point lies on the bearing from the start toward the selection, at half the
            // distance between them.
            PointLatLng newpos = prev.newpos(targetbearing, targetdistance / 2);
            
            waypointAfter.lat = newpos.Lat;
            waypointAfter.lng = newpos.Lng;
            waypointAfter.alt = (float)altdiff;
            waypointAfter.p1 = 0;
            waypointAfter.p2 = 0;
            waypointAfter.p3 = 0;
            // p1 to p3 are zeroed and p4 is set to NaN, so none of the start item's parameters
            // carry over.
            waypointAfter.p4 = float.NaN;

            // Inserting at the selection index pushes the selected item one place later. The new
            // item therefore sits directly before it, even when non-navigation items lie between
            // the start and the selection. The returned index is the new item's index.
            _waypoints.Insert(_currentWaypoint, new SimpleMissionItem() { Waypoint = waypointAfter});

            onWaypointInserted(EventArgs.Empty);

            return _currentWaypoint;
        }

        /// <summary>
        /// Insert waypoint after selected waypoint
        /// </summary>
        /// <returns></returns>
        public int InsertWaypointAfter()
        {
            // Needs an item after the selection; otherwise it throws.
            if (_currentWaypoint + 1 >= _waypoints.Count)
            {
                throw new IndexOutOfRangeException();
            }
                        
            Locationwp currentWaypointState = _waypoints[_currentWaypoint].Waypoint;
            int nextNavIndex = _currentWaypoint + 1;
            Locationwp nextWaypointState = _waypoints[_currentWaypoint + 1].Waypoint;
            // Searches forward for the next navigation command to use as the end point. If none
            // exists, nextNavIndex ends at the list count and the item right after the selection
            // is the end point.
            for (; nextNavIndex < _waypoints.Count; nextNavIndex++)
            {
                if (Common.isNavigationCommand(_waypoints[nextNavIndex].Waypoint))
                {
                    nextWaypointState = _waypoints[nextNavIndex].Waypoint;
                    break;
                }
            }

            Locationwp waypointAfter = currentWaypointState;
            waypointAfter.id = (ushort)ArduPilot.MAV_CMD.WAYPOINT;

            var current = new PointLatLngAlt(currentWaypointState.lat, currentWaypointState.lng, currentWaypointState.alt);
            var next = new PointLatLngAlt(nextWaypointState.lat, nextWaypointState.lng, nextWaypointState.alt);
                        
            // The altitude is the mean of the two ends. Example: a selection at 60 and a next
            // navigation item at 100 give 60 + 40 / 2 = 80.
            var altdiff = next.Alt - current.Alt;

            altdiff = current.Alt + (altdiff / 2);

            var targetbearing = current.GetBearing(next);
            var targetdistance = current.GetDistance(next);

            PointLatLng newpos = current.newpos(targetbearing, targetdistance / 2);
            
            waypointAfter.lat = newpos.Lat;
            waypointAfter.lng = newpos.Lng;
            waypointAfter.alt = (float)altdiff;
            waypointAfter.p1 = 0;
            waypointAfter.p2 = 0;
            waypointAfter.p3 = 0;
            waypointAfter.p4 = float.NaN;

            // When non-navigation items lie between the selection and the end point, the new item
            // goes just before the end point, so those items still follow the selection. Example:
            // with the selection at 2, items 3 and 4 not navigation and item 5 navigation, it
            // inserts at 5 and returns 5. If no navigation item follows and more than one item
            // does, the index equals the count and the item is appended at the end.
            if (Math.Abs(_currentWaypoint-nextNavIndex) > 1)
            {
                _waypoints.Insert(nextNavIndex, new SimpleMissionItem() { Waypoint = waypointAfter });
                onWaypointInserted(EventArgs.Empty);
                return nextNavIndex;
            }

            // Otherwise the new item goes directly after the selection.
            _waypoints.Insert(_currentWaypoint+1, new SimpleMissionItem() { Waypoint = waypointAfter });
            onWaypointInserted(EventArgs.Empty);
            return _currentWaypoint+1;
        }

        /// <summary>
        /// Reverse mission
        /// </summary>
        public void ReverseMission()
        {
            if (_waypoints.Count > 0)
            {
                // The list is reversed in place. The first and last items are then adjusted so
                // that a VTOL mission still starts with a takeoff and ends with a landing.
                _waypoints.Reverse();

                // check and fix wps
                if (_waypoints[0].Waypoint.id == (ushort)MAVLink.MAV_CMD.VTOL_LAND)
                {
                    // ModifyCommand also refreshes HomePosition, because index 0 changed.
                    ModifyCommand(0, (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF);

                    float defalt = 35; // if we take off at 0 this will be set
                    
                    // use the altitude of the takeoff at the end
                    if (_waypoints[_waypoints.Count - 1].Waypoint.id == (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF)
                    {
                        // The end item is read here, before the block below turns it into a
                        // landing and zeroes its altitude. If the two blocks ran in the other
                        // order, the takeoff altitude would be lost.
                        defalt = _waypoints[_waypoints.Count - 1].Waypoint.alt;
                    }
                    
                    // A new takeoff at altitude 0 gets 35, or the old takeoff's altitude if there
                    // was one. Example: an original takeoff at 40 that became the last item gives
                    // the new first item 40.
                    if (_waypoints[0].Waypoint.alt == 0)
                    {
                        ModifyAltitude(0, defalt);
                    }
                }
                // The old takeoff, now last, becomes a landing, and its altitude is set to 0 if it
                // was above 0.
                if (_waypoints[_waypoints.Count - 1].Waypoint.id == (ushort)MAVLink.MAV_CMD.VTOL_TAKEOFF)
                {
                    ModifyCommand(_waypoints.Count - 1, (ushort)MAVLink.MAV_CMD.VTOL_LAND);

                    if (_waypoints[_waypoints.Count - 1].Waypoint.alt > 0)
                    {
                        ModifyAltitude(_waypoints.Count - 1, 0);
                    }
                }


                // Raising MissionDownloaded clears isDirty, so the flag is set again right after.
                onMissionDownloaded(EventArgs.Empty);
                isDirty = true;
            }
        }

        /// <summary>
        /// Generate Plain mission from Advanved mission representation
        /// </summary>
        /// <returns></returns>
        public List<Locationwp> GeneratePlainMission()
        {
            List<Locationwp> locationwps = new List<Locationwp>();

            foreach (GenericMissionItem item in _waypoints)
            {
                ushort id = item.Waypoint.id;

                // Group ids, including the structure id, are expanded by the item's own
                // GenerateWaypoints, and all other items contribute their single Locationwp. The
                // output keeps list order, so its indexes differ from editor indexes once a group
                // has been expanded.
                switch (id)
                {
                    case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY):
                    case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR):
                    case ((ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_STRUCTURE):
                        {
                            locationwps.AddRange(item.GenerateWaypoints());
                            break;
                        }
                    default:
                        {
                            locationwps.Add(item.Waypoint);
                            break;
                        }
                }
            }
            return locationwps;
        }

        /// <summary>
        /// Download mission from MAV
        /// </summary>
        /// <param name="progressBar"></param>
        public void DownloadWPS(ProgressBar progressBar)
        {
            // Any exception in this block, such as a link timeout, shows a timeout warning and
            // clears MainView.Mission. Execution then still reaches the selection reset and
            // MissionDownloaded below.
            try
            {
                MAVLinkInterface port = MainView.MavInterface;

                if (!port.BaseStream.IsOpen)
                {
                    throw new Exception("Please connect first!");
                }

                // Cleared with downloading set to true, so no MissionCleared fires while the
                // transfer runs.
                ClearMission(true);

                /* Downloading waypoints */
                byte wpLoadType = 0x00;
                
                // Type 0 requests the mission list; the fence list is fetched below with type 1,
                // following the MAVLink mission types.
                int wpCount = port.getWaypointCount(wpLoadType);

                for (ushort wpIndex = 0; wpIndex < wpCount; wpIndex++)
                {
                    // Progress is an integer percentage, capped at the bar's Maximum. Example:
                    // item 3 of 8 gives 300 / 8 = 37.
                    ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", (wpIndex * 100) / (wpCount) > progressBar.Maximum ? progressBar.Maximum : (wpIndex * 100) / (wpCount));

                    Locationwp wp = port.getWaypoint(wpIndex, wpLoadType);

                    // Each pass must add exactly one item. If the count no longer equals the
                    // index, the download is dropped and the mission cleared with events, and the
                    // method returns without raising MissionDownloaded.
                    if (Waypoints.Count == wpIndex)
                    {
                        // Passing downloading stops AddWP from copying altitudes or raising
                        // WaypointAdded; the first item still becomes HomePosition.
                        AddWP(wp, true);
                    }
                    else
                    {
                        DarkMessageBox.ShowError("Mission download failed. Please check connection and try again...", "Download failed", DarkDialogButton.OkCancel);
                        ClearMission();
                        return;
                    }
                }

                if (wpCount != Waypoints.Count)
                {
                    DarkMessageBox.ShowError("Not all waypoints are downloaded from UAV. Please check connection and try again...", "Download failed");
                    ClearMission();
                    return;
                }

                // The mission list is acknowledged before the fence transfer starts.
                port.sendMissionAck(wpLoadType);

                /* Downloading geofence */
                wpLoadType = 0x01;

                int geofenceCount = port.getWaypointCount(wpLoadType);

                for (ushort i = 0; i < geofenceCount; i++)
                {
                    // Each fence item read here starts a new GeoFence; for a polygon it is the
                    // first vertex.
                    GeoFence geofence = new GeoFence(port.getWaypoint(i, wpLoadType));
                    
                    // A circle takes one item and only updates the progress bar.
                    if (geofence.Waypoint.id != (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION
                        && geofence.Waypoint.id != (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION)
                    {
                        ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", (i * 100) / (geofenceCount) > progressBar.Maximum ? progressBar.Maximum : (i * 100) / (geofenceCount));
                    }
                    else
                    {
                        geofence.Bounds.Add(new PointLatLngAlt(geofence.Waypoint.lat, geofence.Waypoint.lng, geofence.Waypoint.alt)); // first point is gotten anyway
                        // p1 of the first vertex carries the vertex count. The remaining p1 - 1
                        // vertices are read here, and the outer index i advances with them, so the
                        // outer loop resumes after the polygon. Example: a 4-vertex polygon
                        // starting at i = 2 reads items 3, 4 and 5, and the loop continues at 6.
                        // Only the first vertex's Locationwp is kept as the fence's Waypoint.
                        for (int j = 1; j < geofence.Waypoint.p1; j++)
                        {
                            Locationwp gpoint = port.getWaypoint(++i, wpLoadType);
                            geofence.Bounds.Add(new PointLatLngAlt(gpoint.lat, gpoint.lng, gpoint.alt));
                            ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", (i * 100) / (geofenceCount) > progressBar.Maximum ? progressBar.Maximum : (i * 100) / (geofenceCount));
                        }
                    }
                    GeoFences.Add(geofence);
                }
                
                port.sendMissionAck(wpLoadType);
            }
            catch
            {
                DarkMessageBox.ShowWarning("Autopilot: Operation timeout. Please retry...", "Warning");
                MainView.Mission.ClearMission();
            }
            

            // The selection reset and MissionDownloaded run after success and after the catch, but
            // not after the early returns above. The event clears isDirty.
            _currentWaypoint = 0;

            onMissionDownloaded(EventArgs.Empty);
        }

        /// <summary>
        /// Upload mission to MAV
        /// </summary>
        /// <param name="progressBar"></param>
        public void UploadWPS(ProgressBar progressBar)
        {
            // Check mission
            bool checkerResult = PerformMissionCheck(true);

            bool doUploadMission = true;
            
            // The check runs silently, so only failures are shown, and the user may still choose
            // to upload.
            if (checkerResult == false)
            {
                // Confirm mission upload
                if (DarkMessageBox.ShowWarning("Upload mission anyway?", "Warning: Mission checker", DarkDialogButton.YesNo) == DialogResult.No)
                {
                    doUploadMission = false;
                }
            }

            if(doUploadMission == true)
            {
                // The flat list, with groups expanded, is what gets sent, the same list the
                // checker examined.
                List<Locationwp> plainMission = GeneratePlainMission();

                bool missionResult = UploadWPS_MAV(plainMission, progressBar);

                if (missionResult == true)
                {
                    onMissionUploaded(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Check mission
        /// </summary>
        /// <param name="silentCheck">Supress notifications</param>
        /// <returns>Return true when mission check success</returns>
        public bool PerformMissionCheck(bool silentCheck = false)
        {
            // The check runs on the expanded mission, so the waypoint numbers it reports refer to
            // that list.
            List<Locationwp> plainMission = GeneratePlainMission();
            bool isRtl = false;
            bool useActualHome = false;
            // These are local copies, so replacing the home with the vehicle position does not
            // change HomePosition.
            Locationwp home = HomePosition;
            float returnAlt = ReturnAltitude;

            // Vehicle data is used only while the link is open and telemetry has been seen within
            // the last 3 seconds.
            if (MainView.MavInterface.BaseStream.IsOpen && MainView.MavInterface.MAV.cs.telemetryLostSeconds < 3)
            {
                // A disarmed vehicle that reports a GPS count above 3 supplies its current
                // latitude and longitude as home; the planned home altitude is kept.
                if (!MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.MAV.cs.VehicleGPS_Count > 3)
                {
                    home.lat = MainView.MavInterface.MAV.cs.VehicleLatitude;
                    home.lng = MainView.MavInterface.MAV.cs.VehicleLongitude;
                    useActualHome = true;
                }

                try
                {
                    // Reads RTL_TYPE for the active system and component, rounds it to the nearest
                    // whole number and compares it with the climb-return-land mode. If the
                    // parameter is missing or the read fails, a notice is shown but the check
                    // continues.
                    if (Math.Round(MainView.MavInterface.MAVlist[MainView.MavInterface.sysidcurrent, MainView.MavInterface.compidcurrent].param["RTL_TYPE"].GetValue()) == (int)MAVLink.RTL_TYPE.RTL_CLIMB_RETURN_LAND)
                    {
                        isRtl = true;
                    }
                }
                catch
                {
                    DarkMessageBox.ShowInformation("Unable to read Return mode action settings. Not critical.", "Information");
                }
            }

            var list = MissionChecker.GetInstance(home, isRtl, returnAlt).CheckMission(plainMission, useActualHome);

            string resultText = "";
            bool   checkerResult = false;

            // Success requires exactly one result, and that result must be MISSION_OK. An empty
            // list counts as a failure.
            if (list.Count == 1 && list[0].status == MissionChecker.MissionCheckerStatus.MISSION_OK)
            {
                resultText = "Mission checked successfully.";
                checkerResult = true;
            }

            if (checkerResult == false)
            {
                int count = 0;
                // All non-OK results are counted, but only the first five are written out.
                // Example: seven failures give the header "Found 7 critical errors" followed by
                // items 1 to 5.
                foreach (MissionChecker.MissionCheckerResult item in list)
                {
                    if (item.status != MissionChecker.MissionCheckerStatus.MISSION_OK)
                    {
                        count++;

                        if (count <= 5)
                        {
                            if (resultText.Length > 0)
                            {
                                resultText += "\n";
                            }

                            resultText += count.ToString() + ". ";

                            switch (item.status)
                            {
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_NO_TAKEOFF:
                                    resultText += "Planned mission contains no TAKEOFF command.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_NO_LAND:
                                    resultText += "Planned mission contains no any LAND command.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_NOT_ENOUGH_WAYPOINTS:
                                    resultText += "Planned mission contains not enough waypoints.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_GROUND_CROSSING:
                                    // WaypointID and WaypointID + 1 name the two ends of the leg;
                                    // messages about a single waypoint show WaypointID + 1.
                                    resultText += $"Planned path low over terrain between waypoints: {item.WaypointID} and {item.WaypointID + 1}.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_LOITER_GROUND_CROSSING:
                                    resultText += $"Possible ground collision at loiter waypoint id: {item.WaypointID + 1}.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_TOTAL_DISTANCE:
                                    resultText += "Total flight distance is more than 60 km.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_WP_DISTANCE:
                                    resultText += $"Distance between waypoints: {item.WaypointID} and {item.WaypointID + 1} is too big.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_LAND_DISTANCE:
                                    resultText += $"Landing approach distance at waypoint id: {item.WaypointID + 1} must be at least 200 meters.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_STALL:
                                    resultText += $"Dangerous slope angle between waypoints: {item.WaypointID} and {item.WaypointID + 1}.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_TAKEOFF_DISTANCE:
                                    resultText += "First takeoff waypoint is too close. Please place takeoff waypoint 50 meters from UAV away.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_NO_DO_LAND:
                                    resultText += "No land sequence found. Advice: define Land Start waypoint before landing point.";
                                    break;
                                case MissionChecker.MissionCheckerStatus.MISSION_FAIL_WP_LOW_RTH:
                                    // A LandStartID of 0 or more names the landing start reached
                                    // on return; a negative value means the route back to home.
                                    if (item.LandStartID >= 0)
                                    {
                                        resultText += $"Possible ground collision when RTL from WP {item.WaypointID} to WP {item.LandStartID}";
                                    }
                                    else
                                    {
                                        resultText += $"Possible ground collision when RTL from WP {item.WaypointID} to Home";
                                    }
                                    break;
                            }
                        }
                    }
                }

                resultText = $"Found {count} critical errors. Please fix them before upload.\n" + resultText;
            }


            // silentCheck hides only the success message; failures are always shown as a warning.
            if (checkerResult == true && silentCheck == false)
            {
                DarkMessageBox.ShowInformation(resultText, "Mission checker notification");
            }
            else if (checkerResult == false)
            {
                DarkMessageBox.ShowWarning(resultText, "Mission checker notification");
            }

            return checkerResult;
        }

        private bool UploadWPS_MAV(List<Locationwp> waypoints, ProgressBar progressBar)
        {
            MAVLinkInterface port = MainView.MavInterface;

            // With no open link it returns false without a message, so UploadWPS raises no event.
            if (!port.BaseStream.IsOpen)
            {
                return false;
            }

            try
            {
                /* Upload waypoints */
                ushort waypointCount = (ushort)waypoints.Count;
                MAVLink.MAV_FRAME addrFrame = MAVLink.MAV_FRAME.GLOBAL_RELATIVE_ALT;
                byte wpLoadType = 0x00;

                // The vehicle is told the item count first and then receives the items by sequence
                // number.
                port.setWaypointCount(waypointCount, wpLoadType);
                
                for (int a = 0; a < waypoints.Count; a++)
                {
                    var wp = waypoints[a];
                    // Waits 100 ms before each item, so a 50-item mission spends at least 5 s in
                    // these pauses.
                    System.Threading.Thread.Sleep(100);
                    
                    ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", ((a * 100) / (waypoints.Count)) > progressBar.Maximum ? progressBar.Maximum : ((a * 100) / waypoints.Count));

                    // The frame for each command comes from Common.getWaypointFrame and replaces
                    // the default.
                    addrFrame = (MAVLink.MAV_FRAME)MissionStorage.Common.getWaypointFrame(wp.id);


                    MAVLink.MAV_MISSION_RESULT result = port.setWaypoint(wp, (ushort)a, addrFrame, 1, 1, wpLoadType);

                    // On a general error, a partial update from this index to the end is
                    // requested, and the item is sent again with the fourth argument 0 instead of
                    // 1. The loop then moves on to the next item.
                    if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_ERROR)
                    {
                        port.setWPPartialUpdate((ushort)a, waypointCount);

                        result = port.setWaypoint(wp, (ushort)a, addrFrame, 0, 1, wpLoadType);
                    }
                    else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_NO_SPACE)
                    {
                        DarkMessageBox.ShowWarning("Upload failed, please reduce the number of wp's", "Warning");
                        return false;
                    }
                    else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_INVALID)
                    {
                        DarkMessageBox.ShowError("Upload failed, mission was rejected by the UAV,\n item had a bad option wp# " + a + " " + result, "Error");
                        return false;
                    }
                    else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_INVALID_SEQUENCE) // invalid sequence
                    {
                        // resend same point
                        a = port.getRequestedWPNo() - 1;
                        // The index is set one below the sequence number the vehicle asked for, so
                        // the loop increment resumes there. Example: a request for 4 sets a to 3,
                        // and the next pass sends item 4.
                        continue;
                    }
                    else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_DENIED)
                    {
                        DarkMessageBox.ShowError("Upload waypoints error. Denied.", "Mission upload error.");
                        return false;
                    }
                    else if (result != MAVLink.MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED)
                    {
                        // Any other result that is not accepted stops the upload, and the message
                        // names the command and the result.
                        DarkMessageBox.ShowError("Upload wps failed " + Enum.Parse(typeof(MAVLink.MAV_CMD), wp.id.ToString()) + " " + Enum.Parse(typeof(MAVLink.MAV_MISSION_RESULT), result.ToString()), "Error");
                        return false;
                    }
                }
                
                // The mission list is acknowledged and item 0 made current before the fence list
                // is sent.
                port.sendMissionAck(wpLoadType);

                /* Upload geofence */
                port.setWPCurrent(0);

                wpLoadType = 0x01;

                // Counts fence items: each polygon vertex is one item, each circle is one, and
                // other ids add nothing. Example: a 4-vertex polygon and two circles give 6.
                ushort fenceCount = 0;
                foreach (GeoFence geofence in GeoFences)
                {
                    if (geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION ||
                        geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION)
                    {
                        fenceCount += (ushort)geofence.Bounds.Count();
                    }
                    else if (geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION ||
                        geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION)
                    {
                        fenceCount += 1;
                    }
                }
                
                // The count is sent even when it is zero; items follow only when it is above zero.
                port.setWaypointCount(fenceCount, wpLoadType);

                if (fenceCount > 0)
                {
                    MAVLink.MAV_MISSION_RESULT result;
                    ushort wpIndex = 0;
                    foreach (GeoFence geofence in GeoFences)
                    {
                        ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", ((wpIndex * 100) / (GeoFences.Count)) > progressBar.Maximum ? progressBar.Maximum : ((wpIndex * 100) / GeoFences.Count));

                        if (geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION ||
                            geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION)
                        {
                            // Each vertex is sent as a copy of the fence's Waypoint, with that
                            // vertex's latitude and longitude and with p1 set to the vertex count.
                            // DownloadWPS reads that count back to group the vertices.
                            for (int index = 0; index < geofence.Bounds.Count; index++)
                            {
                                PointLatLng point = (PointLatLng)geofence.Bounds[index];

                                var wp = geofence.Waypoint;

                                wp.lat = point.Lat;
                                wp.lng = point.Lng;
                                wp.p1 = (ushort)geofence.Bounds.Count();

                                // wpIndex is the running sequence number across all fences and
                                // increases after each send.
                                result = port.setWaypoint(wp, wpIndex++, MAVLink.MAV_FRAME.GLOBAL, 0, 1, wpLoadType);

                                ControlPropertyHelper.SetControlPropertyThreadSafe(progressBar, "Value", ((wpIndex * 100) / (geofence.Bounds.Count)) > progressBar.Maximum ? progressBar.Maximum : ((wpIndex * 100) / geofence.Bounds.Count));

                                if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_NO_SPACE)
                                {
                                    DarkMessageBox.ShowWarning("Geofence upload failed, please try again.", "Warning");
                                    return false;
                                }
                                if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_INVALID)
                                {
                                    DarkMessageBox.ShowError("Geofence upload failed, mission was rejected by the UAV,\n item had a bad option wp# " + index + " " + result, "Error");
                                    return false;
                                }
                                else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_INVALID_SEQUENCE) // invalid sequence
                                {
                                    // resend same point
                                    index += port.getRequestedWPNo() - wpIndex;
                                    // index moves back by the gap between the next sequence number
                                    // and the requested one, and wpIndex jumps to the request.
                                    // Example: vertex 2 went out as sequence 4, wpIndex is 5, and
                                    // the vehicle asks for 4. index becomes 1 and wpIndex 4, and
                                    // the next pass resends vertex 2 as sequence 4.
                                    wpIndex = (ushort)port.getRequestedWPNo();
                                    continue;
                                }
                                else if (result == MAVLink.MAV_MISSION_RESULT.MAV_MISSION_DENIED)
                                {
                                    DarkMessageBox.ShowError("Geofence upload finished with error.", "Mission upload error.");
                                    return false;
                                }
                                else if (result != MAVLink.MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED)
                                {
                                    DarkMessageBox.ShowError("Upload geofence failed: " + Enum.Parse(typeof(MAVLink.MAV_MISSION_RESULT), result.ToString()), "Error");
                                    return false;
                                }
                            }
                        }
                        else if (geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION ||
                            geofence.Waypoint.id == (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION)
                        {
                            // A circle is sent as one item, and any result other than accepted
                            // stops the upload.
                            result = port.setWaypoint(geofence.Waypoint, wpIndex++, MAVLink.MAV_FRAME.GLOBAL, 0, 1, wpLoadType);

                            if (result != MAVLink.MAV_MISSION_RESULT.MAV_MISSION_ACCEPTED)
                            {
                                DarkMessageBox.ShowError("Upload geofence failed: " + Enum.Parse(typeof(MAVLink.MAV_MISSION_RESULT), result.ToString()), "Error");
                                return false;
                            }
                        }
                    }
                }

                port.sendMissionAck(wpLoadType);
            }
            catch
            {
                // Any exception, such as a link timeout, is reported as a timeout, and the upload
                // counts as failed.
                DarkMessageBox.ShowWarning("Autopilot: Operation timeout. Please retry...", "Warning");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load mission from file
        /// </summary>
        /// <param name="file"></param>
        public void LoadFromFile(string file)
        {
            // Clearing first raises MissionCleared and empties the fence list. HomePosition keeps
            // its previous value until the first simple item is added.
            ClearMission();

            MissionFilename = file;
            
            _currentWaypoint = 0;

            try
            {
                // Deserialization and all parsing share one try block, so a failure keeps whatever
                // was read up to that point.
                QGPlan plan = JsonConvert.DeserializeObject<QGPlan>(File.ReadAllText(file));

                if (plan.geoFence?.polygons != null)
                {
                    foreach (QGGeofencePolygon item in plan.geoFence.polygons)
                    {
                        GeoFence polygon = new GeoFence();
                        polygon.Bounds = new List<PointLatLngAlt>();

                        for (int i = 0; i < item.polygon.Count; i++)
                        {
                            // A failed parse leaves 0 in the out variable, so bad text becomes a
                            // coordinate of 0 rather than an error.
                            double.TryParse(item.polygon[i][0], NumberStyles.Any, CultureInfo.InvariantCulture, out double lat);
                            double.TryParse(item.polygon[i][1], NumberStyles.Any, CultureInfo.InvariantCulture, out double lon);

                            PointLatLngAlt point = new PointLatLngAlt(lat, lon, 0);
                            polygon.Bounds.Add(point);
                        }

                        // The polygon's Waypoint carries only the inclusion or exclusion id; its
                        // position and parameters stay at their defaults.
                        Locationwp wp = new Locationwp();
                        if (item.exclusion)
                        {
                            wp.id = (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION;
                        }
                        else
                        {
                            wp.id = (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION;
                        }
                        polygon.Waypoint = wp;

                        GeoFences.Add(polygon);
                    }
                }

                if (plan.geoFence?.circles != null)
                {
                    foreach (QGGeofenceCircle item in plan.geoFence.circles)
                    {
                        GeoFence geofenceCircle = new GeoFence();
                        geofenceCircle.Bounds = new List<PointLatLngAlt>();
                        
                        // Circle values are read by position: latitude, longitude, radius. The
                        // radius goes into p1.
                        double.TryParse(item._params[0], NumberStyles.Any, CultureInfo.InvariantCulture, out double lat);
                        double.TryParse(item._params[1], NumberStyles.Any, CultureInfo.InvariantCulture, out double lon);
                        float.TryParse(item._params[2], NumberStyles.Any, CultureInfo.InvariantCulture, out float radius);

                        Locationwp wp = new Locationwp();
                        if (item.exclusion)
                        {
                            wp.id = (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION;
                        }
                        else
                        {
                            wp.id = (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_INCLUSION;
                        }
                        wp.lat = lat;
                        wp.lng = lon;
                        wp.p1 = radius;
                        geofenceCircle.Waypoint = wp;

                        GeoFences.Add(geofenceCircle);
                    }
                }

                // A file without a mission section throws here, and the catch below reports it.
                foreach (QGMissionItem item in plan.mission.items)
                {
                    // Complex items are built and added to the list directly, not through AddWP,
                    // so they never set HomePosition.
                    if (item.type == "ComplexItem")
                    {
                        switch (item.complexItemType)
                        {
                            case "corridor":
                                {
                                    Locationwp converted = new Locationwp();
                                    converted.id = (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR;
                                    converted.alt = item.grid.altitude;
                                    // The item starts at the home position; its Waypoint is
                                    // replaced once the bounds have been read.
                                    converted.lat = HomePosition.lat;
                                    converted.lng = HomePosition.lng;

                                    CorridorMissionItem corridor = new CorridorMissionItem() { Waypoint = converted };
                                    
                                    corridor.Altitude = item.grid.altitude;
                                    corridor.GridStartPoint = item.grid.entryLocation;
                                    corridor.TrigDist = item.cameraTriggerDistance;
                                    corridor.Spacing = item.grid.spacing;
                                    corridor.Width = item.grid.width;
                                    corridor.Overshoot = item.grid.turnAroundDistance;
                                    corridor.Airspeed = item.grid.airspeed;
                                    corridor.isGrid = item.grid.isGrid;

                                    for (int i = 0; i < item.polygon.Count; i++)
                                    {
                                        double.TryParse(item.polygon[i][0], NumberStyles.Any, CultureInfo.InvariantCulture, out double lat);
                                        double.TryParse(item.polygon[i][1], NumberStyles.Any, CultureInfo.InvariantCulture, out double lon);

                                        PointLatLngAlt point = new PointLatLngAlt(lat, lon, corridor.Altitude);
                                        corridor.Bounds.Add(point);
                                        // Position follows each vertex in turn and ends at the
                                        // last one.
                                        corridor.Position = point;
                                    }
                                    // The Waypoint is rebuilt at the mean latitude and longitude
                                    // of the vertices. Example: vertices at latitudes 10 and 12
                                    // give 11. An empty polygon makes Average throw, and the catch
                                    // below reports it.
                                    corridor.Waypoint = new Locationwp().Set(corridor.Bounds.Average(b => b.Lat), corridor.Bounds.Average(b => b.Lng), converted.alt, converted.id); // in the middle, as the map tool puts it
                                    corridor.Camera.focalLength = item.camera.focalLength;
                                    corridor.Camera.sensorHeight = item.camera.sensorHeight;
                                    corridor.Camera.sensorWidth = item.camera.sensorWidth;

                                    _waypoints.Add(corridor);
                                    break;
                                }
                            case "survey":
                                {
                                    Locationwp converted = new Locationwp();
                                    converted.id = (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY;
                                    converted.alt = item.grid.altitude;
                                    converted.lat = HomePosition.lat;
                                    converted.lng = HomePosition.lng;

                                    SurveyMissionItem survey = new SurveyMissionItem() { Waypoint = converted };
                                    survey.Altitude = item.grid.altitude;
                                    survey.Angle = item.grid.angle;
                                    survey.GridStartPoint = item.grid.entryLocation;
                                    survey.TrigDist = item.cameraTriggerDistance;
                                    survey.Spacing = item.grid.spacing;
                                    survey.Overshoot = item.grid.turnAroundDistance;
                                    survey.Airspeed = item.grid.airspeed;
                                    survey.LaneSeparation = item.grid.laneSeparation;

                                    for (int i = 0; i < item.polygon.Count; i++)
                                    {
                                        double.TryParse(item.polygon[i][0], NumberStyles.Any, CultureInfo.InvariantCulture, out double lat);
                                        double.TryParse(item.polygon[i][1], NumberStyles.Any, CultureInfo.InvariantCulture, out double lon);

                                        PointLatLngAlt point = new PointLatLngAlt(lat, lon, survey.Altitude);
                                        survey.Bounds.Add(point);
                                        survey.Position = point;
                                    }
                                    // Uses the same centre calculation as the corridor case.
                                    survey.Waypoint = new Locationwp().Set(survey.Bounds.Average(b => b.Lat), survey.Bounds.Average(b => b.Lng), converted.alt, converted.id); // in the middle, as the map tool puts it
                                    survey.Camera.focalLength = item.camera.focalLength;
                                    survey.Camera.sensorHeight = item.camera.sensorHeight;
                                    survey.Camera.sensorWidth = item.camera.sensorWidth;

                                    _waypoints.Add(survey);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        Locationwp wayPoint = new Locationwp();
                        // The command number from the file is cast from int to ushort.
                        wayPoint.id = (ushort)item.command;

                        // params is read by position: indexes 4 to 6 are latitude, longitude and
                        // altitude, and 0 to 3 are p1 to p4, the order SaveToFile writes. Fewer
                        // than seven entries make the indexer throw, and the catch reports it.
                        double.TryParse(item._params[4], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.lat);
                        double.TryParse(item._params[5], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.lng);
                        float.TryParse(item._params[6], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.alt);

                        float.TryParse(item._params[0], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.p1);
                        float.TryParse(item._params[1], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.p2);
                        float.TryParse(item._params[2], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.p3);
                        float.TryParse(item._params[3], NumberStyles.Any, CultureInfo.InvariantCulture, out wayPoint.p4);

                        // Added as if downloading, so the first simple item sets HomePosition and
                        // no altitude is copied from earlier items.
                        AddWP(wayPoint, true);
                    }
                }

            }
            catch(Exception ex)
            {
                MainView.log.Error("Mission: Load mission from file failed", ex);
                DarkMessageBox.ShowError("Unable to load the mission from the file. The loaded mission may be incomplete.", "Mission file error");
            }

            // Raised whether or not loading succeeded, and it sets isDirty.
            onWaypointLoadedFromFile(EventArgs.Empty);
        }

        /// <summary>
        /// Save mission to file
        /// </summary>
        /// <param name="file"></param>
        public void SaveToFile(string file)
        {
            // The filename is recorded before writing, so it is set even if saving fails.
            MissionFilename = file;

            try
            {
                QGPlan fileToSave = new QGPlan();
                fileToSave.fileType = "Plan";
                fileToSave.groundStation = "TORSAFEN";
                fileToSave.version = 1;

                fileToSave.geoFence = new QGGeofence();
                fileToSave.geoFence.polygons = new List<QGGeofencePolygon>();
                fileToSave.geoFence.circles = new List<QGGeofenceCircle>();
                // Polygons are collected in a first pass and circles in a second, so a reloaded
                // file lists all polygons before all circles, whatever the original order.
                foreach (GeoFence gf in GeoFences)
                {
                    if(gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION ||
                        gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION)
                    {
                        QGGeofencePolygon polygon = new QGGeofencePolygon();
                        polygon.polygon = new List<List<string>>();
                        polygon.exclusion = (gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION) ? true : false;
                        foreach (PointLatLngAlt point in gf.Bounds)
                        {
                            List<string> param = new List<string>();
                            param.Add(point.Lat.ToString(CultureInfo.InvariantCulture));
                            param.Add(point.Lng.ToString(CultureInfo.InvariantCulture));
                            polygon.polygon.Add(param);
                        }
                        fileToSave.geoFence.polygons.Add(polygon);
                    }
                }

                foreach (GeoFence gf in GeoFences)
                {
                    if(gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_EXCLUSION ||
                        gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_INCLUSION)
                    {
                        QGGeofenceCircle circle = new QGGeofenceCircle();
                        circle._params = new List<string>();
                        circle.exclusion = (gf.Waypoint.id == (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_EXCLUSION) ? true : false;
                        circle._params.Add(gf.Waypoint.lat.ToString(CultureInfo.InvariantCulture));
                        circle._params.Add(gf.Waypoint.lng.ToString(CultureInfo.InvariantCulture));
                        // p1 is saved as the radius, the third value that LoadFromFile reads.
                        circle._params.Add(gf.Waypoint.p1.ToString(CultureInfo.InvariantCulture));
                        fileToSave.geoFence.circles.Add(circle);
                    }
                }

                fileToSave.rallyPoints = new QGRallyPoints();
                fileToSave.rallyPoints.version = 1;


                fileToSave.mission = new QGMission();
                // These mission header values are fixed and do not come from the plan's own state.
                fileToSave.mission.cruiseSpeed = 18;
                fileToSave.mission.firmwareType = (int)MAVLink.MAV_AUTOPILOT.PX4;
                fileToSave.mission.hoverSpeed = 5;
                fileToSave.mission.items = new List<QGMissionItem>();
                fileToSave.mission.vehicleType = 20;
                fileToSave.mission.version = 2;

                foreach(GenericMissionItem item in _waypoints)
                {
                    switch (item.Waypoint.id)
                    {
                        case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR:
                            {
                                CorridorMissionItem corridorWaypoint = (item as CorridorMissionItem);

                                QGMissionItem mission = new QGMissionItem();
                                mission.autoContinue = true;
                                mission.command = item.Waypoint.id;
                                mission.frame = (int)MAVLink.MAV_FRAME.GLOBAL_RELATIVE_ALT;
                                mission.complexItemType = "corridor";
                                mission.grid = new QGGrid();
                                mission.polygon = new List<List<string>>();
                                mission.camera = new QGCameraSetting();

                                // Casts to int drop the fraction. Example: a width of 12.7 is
                                // saved as 12.
                                mission.camera.focalLength = (int)corridorWaypoint.Camera.focalLength;
                                mission.camera.sensorHeight = corridorWaypoint.Camera.sensorHeight;
                                mission.camera.sensorWidth = corridorWaypoint.Camera.sensorWidth;
                                mission.grid.altitude = (float)corridorWaypoint.Altitude;
                                mission.grid.entryLocation = corridorWaypoint.GridStartPoint;
                                mission.cameraTriggerDistance = (float)corridorWaypoint.TrigDist;
                                mission.grid.spacing = (float)corridorWaypoint.Spacing;
                                mission.grid.width = (int)corridorWaypoint.Width;
                                mission.grid.turnAroundDistance = (int)corridorWaypoint.Overshoot;
                                mission.grid.airspeed = (float)corridorWaypoint.Airspeed;
                                mission.grid.isGrid = corridorWaypoint.isGrid;

                                foreach (PointLatLngAlt point in corridorWaypoint.Bounds)
                                {
                                    List<string> param = new List<string>();
                                    param.Add(point.Lat.ToString(CultureInfo.InvariantCulture));
                                    param.Add(point.Lng.ToString(CultureInfo.InvariantCulture));
                                    mission.polygon.Add(param);
                                }
                                mission.type = "ComplexItem";
                                fileToSave.mission.items.Add(mission);
                            }
                            break;
                        case (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY:
                            {
                                SurveyMissionItem surveyWaypoint = (item as SurveyMissionItem);

                                QGMissionItem mission = new QGMissionItem();
                                mission.autoContinue = true;
                                mission.command = item.Waypoint.id;
                                mission.frame = (int)MAVLink.MAV_FRAME.GLOBAL_RELATIVE_ALT;
                                mission.complexItemType = "survey";
                                mission.grid = new QGGrid();
                                mission.polygon = new List<List<string>>();
                                mission.camera = new QGCameraSetting();

                                mission.camera.focalLength = (int)surveyWaypoint.Camera.focalLength;
                                mission.camera.sensorHeight = surveyWaypoint.Camera.sensorHeight;
                                mission.camera.sensorWidth = surveyWaypoint.Camera.sensorWidth;
                                mission.grid.altitude = (float)surveyWaypoint.Altitude;
                                mission.grid.angle = (int)surveyWaypoint.Angle;
                                mission.grid.entryLocation = surveyWaypoint.GridStartPoint;
                                mission.cameraTriggerDistance = (float)surveyWaypoint.TrigDist;
                                mission.grid.spacing = (float)surveyWaypoint.Spacing;
                                mission.grid.turnAroundDistance = (int)surveyWaypoint.Overshoot;
                                mission.grid.airspeed = (float)surveyWaypoint.Airspeed;
                                mission.grid.laneSeparation = surveyWaypoint.LaneSeparation;

                                foreach (PointLatLngAlt point in surveyWaypoint.Bounds)
                                {
                                    List<string> param = new List<string>();
                                    param.Add(point.Lat.ToString(CultureInfo.InvariantCulture));
                                    param.Add(point.Lng.ToString(CultureInfo.InvariantCulture));
                                    mission.polygon.Add(param);
                                }

                                mission.type = "ComplexItem";
                                fileToSave.mission.items.Add(mission);
                            }
                            break;
                        default:
                            {
                                // A simple item stores p1 to p4, then latitude, longitude and
                                // altitude, all as invariant-culture text, so the decimal
                                // separator is always a point.
                                QGMissionItem mission = new QGMissionItem();
                                mission.autoContinue = true;
                                mission.command = item.Waypoint.id;
                                mission.frame = (int)MAVLink.MAV_FRAME.GLOBAL_RELATIVE_ALT;
                                mission._params = new List<string>();
                                mission._params.Add(item.Waypoint.p1.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.p2.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.p3.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.p4.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.lat.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.lng.ToString(CultureInfo.InvariantCulture));
                                mission._params.Add(item.Waypoint.alt.ToString(CultureInfo.InvariantCulture));
                                mission.type = "SimpleItem";
                                fileToSave.mission.items.Add(mission);
                            }
                            break;
                    }
                }

                // The home position is written as latitude, longitude and altitude.
                fileToSave.mission.plannedHomePosition = new List<string>();
                fileToSave.mission.plannedHomePosition.Add(HomePosition.lat.ToString(CultureInfo.InvariantCulture));
                fileToSave.mission.plannedHomePosition.Add(HomePosition.lng.ToString(CultureInfo.InvariantCulture));
                fileToSave.mission.plannedHomePosition.Add(HomePosition.alt.ToString(CultureInfo.InvariantCulture));

                File.WriteAllText(file, JsonConvert.SerializeObject(fileToSave, Newtonsoft.Json.Formatting.Indented));
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                MainView.log.Error("Mission: Save mission to file failed", ex);
            }
        }

        /// <summary>
        /// Insert text to a csv file stream
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="value"></param>
        private static void addCSVText(FileStream fs, string value)
        {
            // UTF8Encoding(true) affects only GetPreamble, and GetBytes returns no byte order
            // mark, so none is written. A null stream writes nothing.
            byte[] info = new UTF8Encoding(true).GetBytes(value);

            if (fs != null)
            {
                fs.Write(info, 0, info.Length);
            }
        }

        /// <summary>
        /// Save mission to CSV file
        /// </summary>
        /// <param name="file"></param>
        public void SaveToFile_CSV(string file)
        {
            // File.Create replaces any existing file at this path.
            FileStream fs = File.Create(file);

            // Fields are separated by semicolons, and each line ends with CR LF.
            addCSVText(fs, "Waypoint #;Lattitude;Longitude;AMSL(meter);AMSL(feets);\r\n"); /* Inserting header */

            // Exports the expanded mission, so group items appear as their generated waypoints and
            // the numbering follows that list, starting at 1.
            List<Locationwp> wps = GeneratePlainMission();

            int index = 0;

            foreach (Locationwp waypoint in wps)
            {             
                index++;

                string value = "";

                value += index.ToString() + ";";
                value += waypoint.lat.ToString(CultureInfo.InvariantCulture) + ";";
                value += waypoint.lng.ToString(CultureInfo.InvariantCulture) + ";";

                // Waypoint altitudes are treated as relative to home and turned into AMSL by
                // adding HomePosition.alt. Example: a home at 250 and a waypoint at 100 give 350
                // m, and 350 * 3.281 = 1148.35 ft.
                float val = (float)(this.HomePosition.alt + waypoint.alt);

                value += val.ToString(CultureInfo.InvariantCulture) + ";";
                value += (val * 3.281f).ToString(CultureInfo.InvariantCulture) + ";";

                value += "\r\n";

                addCSVText(fs, value);
            }



            fs.Close();
        }

    }
}
