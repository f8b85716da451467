/*
 * Holds one GMap.NET map control and a set of named overlays, and offers helpers that place
 * mission markers on them. InitializeMap must run first: it stores the control, centres and zooms
 * it, styles the plane track, attaches all seven overlay fields and loads the airport list.
 * PointTo and RegeneratePolygon depend on that setup, and the marker helpers add to overlays it
 * attaches. Waypoint, region-of-interest, command, loiter, takeoff, land, survey, fence and
 * corridor markers go to objectsoverlay, guided targets to guidedoverlay and camera markers to
 * cameraoverlay. RegeneratePolygon redraws the path through a point list as a route on
 * objectsoverlay, and MapCleanup empties that overlay's routes and markers.
 */
using torsaFen.Maps;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace torsaFen.Maps
{
    public class GMapClass
    {
        //Setup Map stuff
        public bool isMouseDown;
        public bool isMouseDraging;
        public bool isMouseClickOffMenu;

        public GMapMarkerRect CurrentRectMarker;
        public GMapMarkerFence CurrentFenceMarker;
        public GMapMarkerFenceCircle CurrentFenceMarkerCircle;
        public GMapMarkerLoiter CurrentLoiterMarker;
        public GMapMarkerSurvey CurrentSurveyMarker;
        public GMapMarkerCoridor CurrentCoridorMarker;

        public GMapMarker currentMarker;
        public PointLatLng MouseDownStart;
        public PointLatLng MouseDownEnd;
        GMapControl m_mapControl;

        /// <summary>
        /// Exposes the same field that InitializeMap sets; assigning here swaps the reference only,
        /// without attaching overlays, zooming or repositioning the new control.
        /// </summary>
        public GMapControl MapControl
        {
            get
            {
                return m_mapControl;
            }
            set
            {
                if (value != m_mapControl)
                {
                    m_mapControl = value;
                }
            }
        }

        public int selectedPoint = -1;

        public List<int> groupmarkers = new List<int>();

        /// <summary>
        /// Becomes a red two-pixel spline in InitializeMap; RegeneratePolygon clears its points
        /// while the mission is locked.
        /// </summary>
        public GMapRoute planetrack = new GMapRoute("planetrack");

        public GMapOverlay routes = new GMapOverlay("routes");

        public GMapOverlay guidedoverlay = new GMapOverlay("guided");

        public GMapOverlay planeoverlay = new GMapOverlay("plane");
        public GMapOverlay objectsoverlay = new GMapOverlay("objects");

        public GMapOverlay infooverlay = new GMapOverlay("infooverlay");

        public GMapOverlay radaroverlay = new GMapOverlay("adsb");

        public GMapOverlay cameraoverlay = new GMapOverlay("camera");

        public GMapClass()
        {

        }

        public void InitializeMap(GMapControl mapControl)
        {
            // PointTo and the currentMarker setup below read this field, so InitializeMap has to
            // run before them.
            m_mapControl = mapControl;

            m_mapControl.SetPositionByKeywords("Berlin, Germany");

            m_mapControl.Dock = DockStyle.Fill;
            m_mapControl.Zoom = 10;

            planetrack.Stroke = new Pen(Color.Red, 2);

            planetrack.RenderAsSpline = true;

            // Overlays are appended in this order, so planeoverlay ends up last in the control's
            // overlay collection; only objectsoverlay, guidedoverlay and cameraoverlay receive
            // markers from this class.
            m_mapControl.Overlays.Add(guidedoverlay);
            m_mapControl.Overlays.Add(infooverlay);
            m_mapControl.Overlays.Add(objectsoverlay);
            m_mapControl.Overlays.Add(radaroverlay);
            m_mapControl.Overlays.Add(routes);
            m_mapControl.Overlays.Add(cameraoverlay);
            m_mapControl.Overlays.Add(planeoverlay);

            // The cross marker is built at the position just set by the keyword lookup; it is not
            // added to any overlay here.
            currentMarker = new GMarkerCross(m_mapControl.Position);

            loadMapDependencies();
        }

        //Center Map
        public void PointTo(PointLatLng point)
        {
            m_mapControl.Position = point;
        }

        private void loadMapDependencies()
        {
            // Reads the airport CSV from the xml_definitions folder under the running directory;
            // checkdups is switched on only after this first read.
            Airports.ReadOurairports(Utilities.Settings.GetRunningDirectory() + "xml_definitions//airports.csv");

            Airports.checkdups = true;
        }

        //Add Waypoint Marker Function
        public void addWaypointMarker(int waypointId, string toolTip, double lng, double lat, Color? color, bool dynamic = true, bool drawButtons = false)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                // The visible label is the id plus one, so waypoint id 0 shows as "1", while Tag
                // keeps the raw id as a string.
                GMapMarkerWP m = new GMapMarkerWP(point, waypointId, (waypointId + 1).ToString(), color);
                m.drawButtons = drawButtons;
                m.Tag = waypointId.ToString();
                objectsoverlay.Markers.Add(m);
                // With dynamic set, a radius-24 GMapMarkerRect is laid over the same point with
                // the waypoint as InnerMarker and carries the tooltip; without it this method
                // gives the waypoint no tooltip.
                if (dynamic)
                {
                    GMapMarkerRect mBorders = new GMapMarkerRect(point);
                    {
                        mBorders.InnerMarker = m;
                        mBorders.Tag = waypointId.ToString();
                        mBorders.wprad = 24;
                        mBorders.Color = Color.LimeGreen;
                        mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                        mBorders.ToolTipText = toolTip;
                    }
                    this.objectsoverlay.Markers.Add(mBorders);
                }
            }
            catch (Exception)
            {
            }
        }
        
        public void addROIMarker(string tag, string toolTip, double lng, double lat)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                // add id
                string displaytag = tag;
                // The pattern counts characters other than digits, commas, dots and hyphens, so
                // zero matches means the tag looks numeric. A tag of "4" then displays as "5";
                // "1.5" or an empty tag also match zero times but fail int.Parse, and the inner
                // catch keeps the original text.
                if (System.Text.RegularExpressions.Regex.Matches(displaytag, @"[^0-9,.,.-]").Count == 0)
                {
                    // its a number
                    try
                    {
                        displaytag = ((int.Parse(displaytag) + 1).ToString());
                    }
                    catch { }
                }
                // The marker gets both the raw tag and the display text; the light-grey rect added
                // after it carries the tooltip.
                GMapMarkerROI m = new GMapMarkerROI(point, tag, displaytag);

                m.Tag = tag;

                objectsoverlay.Markers.Add(m);

                // add hit rect
                GMapMarkerRect mBorders = new GMapMarkerRect(point);
                mBorders.InnerMarker = m;
                mBorders.Tag = tag;
                mBorders.wprad = 24;
                mBorders.Color = Color.LightGray;
                mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mBorders.ToolTipText = toolTip;

                objectsoverlay.Markers.Add(mBorders);
            }
            catch { }
        }
        
        public void addCommandMarker(string tag, string toolTip, double lng, double lat, int shift)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                string displaytag = tag;
                // Same numeric test as in addROIMarker: "2" becomes "3", and anything int.Parse
                // rejects stays as given.
                if (System.Text.RegularExpressions.Regex.Matches(displaytag, @"[^0-9,.,.-]").Count == 0)
                {
                    // its a number
                    try
                    {
                        displaytag = ((int.Parse(displaytag) + 1).ToString());
                    }
                    catch { }
                }
                // add command icon
                GMapMarkerCommand m = new GMapMarkerCommand(point, tag, displaytag, shift);

                // Command markers get no hit rect, so the tooltip sits on the icon itself and is
                // set only when text is supplied; an empty toolTip leaves the marker's default
                // tooltip mode.
                if (!String.IsNullOrEmpty(toolTip))
                {
                    m.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                    m.ToolTipText = toolTip;
                }

                m.Tag = tag;

                objectsoverlay.Markers.Add(m);
            } catch (Exception)
            {
            }
        }

        public void addLoiterMarker(int waypointId, string toolTip, double lng, double lat, Color? color, int loiterRadius, float loiterYaw = 0.0f)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                // add marker
                GMapMarkerLoiter m = new GMapMarkerLoiter(point, loiterRadius, waypointId, (waypointId + 1).ToString(), loiterYaw, true);
                m.Tag = waypointId.ToString();

                // add hit rect
                GMapMarkerRect mBorders = new GMapMarkerRect(point);
                mBorders.InnerMarker = m;
                mBorders.Tag = waypointId.ToString();
                mBorders.wprad = 24;
                // A null color falls back to orange for the hit rect; the loiter marker itself
                // carries the radius, the id-plus-one label and the yaw, and is added to the
                // overlay before its rect.
                mBorders.Color = color.HasValue ? color.Value : Color.Orange;
                mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mBorders.ToolTipText = toolTip;

                this.objectsoverlay.Markers.Add(m);
                this.objectsoverlay.Markers.Add(mBorders);
            }
            catch (Exception)
            {
            }
        }

        public void addGotoHereMarker(int tag, double lng, double lat, double loiterRadius, double loiterYaw = 0.0, string toolTipText = "")
        {
            // A point at exactly 0,0 is treated as no target and nothing is drawn; a zero in only
            // one coordinate still draws.
            if (lng == 0 && lat == 0)
                return;
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                // add marker
                GMapMarkerLoiter m = new GMapMarkerLoiter(point, loiterRadius, tag, "G", (float)loiterYaw, false);
                m.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                m.Size = new Size(24,24);
                m.ToolTipText = toolTipText;
                m.Tag = tag.ToString();

                // Guided targets live on guidedoverlay, labelled "G" at 24x24, so MapCleanup,
                // which empties only objectsoverlay, leaves them on the map.
                guidedoverlay.Markers.Add(m);
            }
            catch (Exception)
            {
            }
        }

        public void addCameraPTCMarker(double lng, double lat, Color color)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                GMapMarkerPTC m = new GMapMarkerPTC(point, color);
                // Camera markers never show a tooltip and sit on their own overlay, which
                // MapCleanup does not touch.
                m.ToolTipMode = MarkerTooltipMode.Never;

                cameraoverlay.Markers.Add(m);
            }
            catch (Exception)
            {
            }
        }

        public void addTakeoffMarker(int waypointId, string toolTip, double lng, double lat, Color? color)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                // Takeoff and land markers reuse GMapMarkerWP with the fixed labels "T" and "L"
                // instead of id plus one, each with a lime radius-24 hit rect carrying the
                // tooltip.
                GMapMarkerWP m = new GMapMarkerWP(point, waypointId, "T", color);
                m.Tag = waypointId.ToString();

                GMapMarkerRect mBorders = new GMapMarkerRect(point);
                mBorders.InnerMarker = m;
                mBorders.Tag = waypointId.ToString();
                mBorders.wprad = 24;
                mBorders.Color = Color.Lime;
                mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mBorders.ToolTipText = toolTip;

                this.objectsoverlay.Markers.Add(m);
                // add hit rect
                this.objectsoverlay.Markers.Add(mBorders);
            }
            catch (Exception)
            {
            }
        }

        public void addLandMarker(int waypointId, string toolTip, double lng, double lat)
        {
            try
            {
                PointLatLng point = new PointLatLng(lat, lng);

                GMapMarkerWP m = new GMapMarkerWP(point, waypointId, "L", null);
                m.Tag = waypointId.ToString();

                GMapMarkerRect mBorders = new GMapMarkerRect(point);
                mBorders.InnerMarker = m;
                mBorders.Tag = waypointId.ToString();
                mBorders.wprad = 24;
                mBorders.Color = Color.Lime;
                mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mBorders.ToolTipText = toolTip;

                this.objectsoverlay.Markers.Add(m);
                // add hit rect
                this.objectsoverlay.Markers.Add(mBorders);
            }
            catch (Exception)
            {
            }
        }

        public void addSurveyGridMarker(string tag, List<PointLatLngAlt> bounds, PointLatLngAlt point)
        {
            try
            {
                GMapMarkerSurvey m;
                // The survey marker is handed the bounds list itself; the tag doubles as tooltip
                // text, but the mode is Never and no hit rect is added.
                m = new GMapMarkerSurvey(bounds, point, tag);
                {
                    m.ToolTipMode = MarkerTooltipMode.Never;
                    m.ToolTipText = tag;
                    m.Tag = tag;
                }

                objectsoverlay.Markers.Add(m);
            }
            catch
            {
            }
        }

        public void addGeoFenceMarker(string tag, List<PointLatLngAlt> bounds, int gf_type)
        {
            try
            {
                GMapMarkerFence m;
                // gf_type is passed through unchanged to the fence marker; like the survey grid,
                // it gets no hit rect.
                m = new GMapMarkerFence(bounds, tag, gf_type);
                {
                    m.ToolTipMode = MarkerTooltipMode.Never;
                    m.ToolTipText = tag;
                    m.Tag = tag;
                }

                objectsoverlay.Markers.Add(m);
            }
            catch
            {

            }
        }
        public void addGeoFenceCircleMarker(string tag, double lng, double lat, double radius, int gf_type)
        {
            try
            {
                GMapMarkerFenceCircle m;
                // The circle fence does get a light-blue hit rect, but with radius 10 instead of
                // 24 and no tooltip text, while the circle's own tooltip is never shown.
                m = new GMapMarkerFenceCircle(new PointLatLng(lat,lng), radius, gf_type);
                {
                    m.ToolTipMode = MarkerTooltipMode.Never;
                    m.ToolTipText = tag;
                    m.Tag = tag;
                }

                // add hit rect
                GMapMarkerRect mBorders = new GMapMarkerRect(new PointLatLng(lat, lng));
                mBorders.InnerMarker = m;
                mBorders.Tag = tag;
                mBorders.wprad = 10;
                mBorders.Color = Color.LightBlue;
                mBorders.ToolTipMode = MarkerTooltipMode.OnMouseOver;

                objectsoverlay.Markers.Add(m);
                objectsoverlay.Markers.Add(mBorders);
            }
            catch
            {

            }
        }

        public void addCoridorGridMarker(string tag, List<PointLatLngAlt> bounds, PointLatLngAlt point)
        {
            try
            {
                GMapMarkerCoridor m;
                // Corridor markers are added the same way as survey grids: no hit rect and tooltip
                // mode Never.
                m = new GMapMarkerCoridor(bounds, point, tag);
                {
                    m.ToolTipMode = MarkerTooltipMode.Never;
                    m.ToolTipText = tag;
                    m.Tag = tag;
                }

                objectsoverlay.Markers.Add(m);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Compute path distance
        /// </summary>
        /// <param name="wps"></param>
        /// <returns></returns>
        public int getMissionDistance(List<PointLatLngAlt> wps)
        {
            // Sums the distance from each point to the one before it, truncating every leg to int
            // before adding: legs of 10.7 and 20.9 give 30, not 31. An empty list or a single
            // point gives 0.
            int count = 0;
            int dist = 0;
            foreach (var point in wps)
            {
                if (count > 0)
                {
                    dist += (int)wps[count - 1].GetDistance(point);
                }
                count++;
            }
            return dist;
        }
        /// <summary>
        /// updates the map display with new icons positions colouts - clears all
        /// </summary>
        /// <param name="wps">A list of commands</param>
        /// <param name="renderDistances">should we draw the next wp leg distance</param>
        /// <param name="routeNoDrawIndex">which route leg is not to be rendered as it is alt only</param>
        public void RegeneratePolygon(List<PointLatLngAlt> wps, bool renderDistances, int routeNoDrawIndex = -1, bool doVisualize = true)
        {
            // While the mission is locked, the plane track is emptied on every call.
            if (MainView.MissionLocked)
            {
                planetrack.Points.Clear();
            }

            // Routes are cleared before the count check, so passing fewer than two points just
            // removes the old path.
            objectsoverlay.Routes.Clear();

            if (wps.Count < 2)
                return;

            GMapRoute homeroute = new GMapRoute("wp path");
            homeroute.RenderDistances = renderDistances;
            homeroute.RouteNoDrawIndex = routeNoDrawIndex;

            // Orange marks a locked mission, lime green an editable one.
            homeroute.Stroke = MainView.MissionLocked
                ? new Pen(Color.Orange, 2)
                : new Pen(Color.LimeGreen, 2);

            homeroute.Stroke.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

            // Only latitude and longitude go into the route; altitudes are dropped.
            foreach (var item in wps)
            {
                homeroute.Points.Add(new PointLatLng(item.Lat, item.Lng));
            }


            // With doVisualize false, the route is built but discarded, so the call only clears
            // the previous path (and the plane track when locked).
            if (doVisualize)
            {
                objectsoverlay.Routes.Add(homeroute);
            }
        }

        /// <summary>
        /// Clears all overlaps including Fence and grids
        /// </summary>
        public void MapCleanup()
        {
            // Only objectsoverlay is emptied; the guided, camera, plane, radar, info and routes
            // overlays keep their content, and planetrack keeps its points.
            objectsoverlay.Routes.Clear();
            objectsoverlay.Markers.Clear();
            System.GC.Collect();
        }
    }
}
