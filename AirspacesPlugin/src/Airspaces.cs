/*
 * Adds an airspace overlay to the host map, with a top-menu dropdown to show or hide it, pick area
 * types, set an altitude limit and rebuild the airspace database. RunOnStart loads saved flags,
 * builds the menu, attaches the overlay and hooks map mouse-up and zoom changes to
 * UpdateAirspacesPolygons. UpdateAirspacesPolygons queries AirspacesProvider for records around
 * the visible map on a thread-pool thread, filters them by the type flags and MSL_LIMIT_METERS,
 * and refills the overlay. A database rebuild runs on a BackgroundWorker and sets
 * IsCollectionUpdating, which makes redraws return early until parsing ends. RunOnClose writes the
 * flags back to the settings file.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;

using Utilities;

using DarkUI.Docking;
using DarkUI.Forms;

using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

using torsaFen;
using torsaFen.Forms.Dialogs;
using AirspacesPlugin.Properties;

namespace AirspacesPlugin 
{
    /// <summary>
    /// All plugin state lives in instance fields; the menu items, overlay and map event handlers
    /// are created once in RunOnStart.
    /// </summary>
    public class Airspaces : FenvaRa.IPlugin // IMPORTANT: It not MP PlugIn. It is FenvaRa - specific class for torsaFen. This allow interact with host application.
    {
        public DarkToolWindow pluginUI { get; set; }
        public bool   isWidget => false;
        public string Name     => "Airspaces Overlay";     // Plugin Name. This will be displayed in GCS
        public string MenuPath => "Airspaces";             // Submenu for plugin
        public string gcsVersion => "1.4.1.x";             // Host Application version

        public bool isLicenseValidated { set; get; }       // For licensed PlugIns

        /// <summary>
        /// The only overlay this plugin draws on; each redraw clears and refills its polygons, and
        /// the worker thread also locks on it.
        /// </summary>
        private GMapOverlay RestrictedAreasOverlay = new GMapOverlay("RestrictedAreasOverlay");

        private ToolStripDropDownButton     tsButton;      // This button will be added to the top menu
        private ToolStripMenuItem           btnUpdate;     // This button will be added to tsButton Drop Down
        private ToolStripMenuItem           btnSetAltitudeLimit;     // This button will be added to tsButton Drop Down
        private ToolStripMenuItem           btnView;     // This button will be added to tsButton Drop Down
        private ToolStripMenuItem           btnToggleOverlay;     // This button will be added to tsButton Drop Down

        /// <summary>
        /// A relative name, so the file is read and written in the process's current working
        /// directory.
        /// </summary>
        private const string                SETTINGS_FILENAME = "AirspacesSettings.xml";
        /// <summary>
        /// int.MaxValue means no limit. SaveSettings does not write this value, so it returns to
        /// unlimited on every start.
        /// </summary>
        private int                         MSL_LIMIT_METERS = Int32.MaxValue;

        /// <summary>
        /// Defaults apply when no settings file exists: only R and CTR areas are shown.
        /// </summary>
        private bool DrawAreas_R = true;
        private bool DrawAreas_W;
        private bool DrawAreas_D;
        private bool DrawAreas_CTR = true;
        private bool DrawAreas_C;
        private bool DrawAreas_G;
        /// <summary>
        /// Starts false, so nothing is drawn until the user turns it on or the settings file
        /// enables it.
        /// </summary>
        private bool IsOverlayEnabled
        {
            get;
            set;
        } 

        /// <summary>
        /// True while the database is being parsed; UpdateAirspacesPolygons returns early in that
        /// state, and such redraw requests are dropped, not queued.
        /// </summary>
        private bool IsCollectionUpdating
        {
            get;
            set;
        }

        /// <summary>
        /// Overwrites the file with one root element holding seven child elements; bool.ToString
        /// gives "True" or "False", which bool.Parse in LoadSettings accepts.
        /// </summary>
        private void SaveSettings()
        {
            using (var writer = XmlWriter.Create(SETTINGS_FILENAME))
            {
                writer.WriteStartElement("airspaces_config");
                writer.WriteElementString("show_r", DrawAreas_R.ToString());
                writer.WriteElementString("show_w", DrawAreas_W.ToString());
                writer.WriteElementString("show_d", DrawAreas_D.ToString());
                writer.WriteElementString("show_ctr", DrawAreas_CTR.ToString());
                writer.WriteElementString("show_c", DrawAreas_C.ToString());
                writer.WriteElementString("show_g", DrawAreas_G.ToString());
                writer.WriteElementString("draw_overlay", IsOverlayEnabled.ToString());
                writer.WriteEndElement();
                writer.Flush();
            }
        }

        /// <summary>
        /// With no file, the field defaults stay. Element order does not matter and unknown
        /// elements are ignored. A value that is not a boolean makes bool.Parse throw out of this
        /// method and out of RunOnStart.
        /// </summary>
        private void LoadSettings()
        {
            if (!File.Exists(SETTINGS_FILENAME)) return;

            using (var reader = XmlReader.Create(SETTINGS_FILENAME))
            {
                while (reader.Read())
                {
                    // Skips end elements, text and whitespace so that only element starts are
                    // compared by name.
                    if (!reader.IsStartElement())
                    {
                        continue;
                    }
                    if (reader.Name.Equals("show_r"))
                    {
                        // Moves from the start tag to its text node, so Value holds e.g. "True"
                        // for <show_r>True</show_r>.
                        reader.Read();
                        DrawAreas_R = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("show_w"))
                    {
                        reader.Read();
                        DrawAreas_W = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("show_d"))
                    {
                        reader.Read();
                        DrawAreas_D = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("show_ctr"))
                    {
                        reader.Read();
                        DrawAreas_CTR = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("show_c"))
                    {
                        reader.Read();
                        DrawAreas_C = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("show_g"))
                    {
                        reader.Read();
                        DrawAreas_G = bool.Parse(reader.Value);
                    }
                    else if (reader.Name.Equals("draw_overlay"))
                    {
                        reader.Read();
                        IsOverlayEnabled = bool.Parse(reader.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The guards and the low-zoom clear run on the calling thread; everything else is queued
        /// to the thread pool, so the method returns before any polygon changes.
        /// </summary>
        private void UpdateAirspacesPolygons()
        {
            if (!IsOverlayEnabled) return;
            if (IsCollectionUpdating) return;

            // Unfortunately on zoom up restricted area not hiding and resides on same place Lat Lng
            // It means it should be redrawn to local coordinate match
            if (torsaFen.MainView._dockMap.MainMap.Zoom <= 7)
            {
                RestrictedAreasOverlay.Polygons.Clear();
                return;
            }

            // Draw/Update polygons of deployed sectors
            ThreadPool.QueueUserWorkItem((state) => {
                lock (RestrictedAreasOverlay)
                try
                {
                    float margin;

                    // Screen pixel (0,0) and the control's width and height give the geographic
                    // corners of the visible map.
                    PointLatLng leftTop = MainView._dockMap.GDMap.MapControl.FromLocalToLatLng(0, 0);
                    PointLatLng rightBottom = MainView._dockMap.GDMap.MapControl.FromLocalToLatLng(MainView._dockMap.MainMap.Width, MainView._dockMap.MainMap.Height);

                    float zoom = (float)(MainView._dockMap.MainMap.Zoom);
                    // The margin grows with zoom only above 10: zoom 10 gives 0, zoom 12 gives
                    // 0.75 and zoom 16 gives 1 degree.
                    margin = zoom > 10 ? zoom / 16 : 0f;

                    // The four bounds are passed as top latitude, bottom latitude, left longitude
                    // and right longitude, each offset by the margin.
                    var dataList = AirspacesProvider.Instance.ReadRecords((float)leftTop.Lat - margin, (float)rightBottom.Lat + margin, (float)leftTop.Lng - margin, (float)rightBottom.Lng + margin);

                    // The clear happens after the query returns, so the old polygons stay visible
                    // while the records are read.
                    RestrictedAreasOverlay.Polygons.Clear();
                    foreach (DataEntry data in dataList)
                    {
                        // Records with fewer than three points cannot form a polygon and are
                        // skipped.
                        if (data.PointCount > 2)
                        {
                            GMapPolygon area = new GMapPolygon(data.Points, data.AreaName);
                            area.ShowToolTip = true;

                            switch (data.AreaType)
                            {
                                case "R":
                                    // This continue applies to the foreach, so a disabled type is
                                    // skipped and never added to the overlay.
                                    if (!DrawAreas_R) continue;

                                    // Alpha 30 of 255 gives a faint fill over an opaque 2-pixel
                                    // outline.
                                    area.Fill = new SolidBrush(Color.FromArgb(30, Color.Red));
                                    area.Stroke = new Pen(Color.Red, 2);

                                    area.ToolTipFill = new SolidBrush(Color.Red);
                                    area.ToolTipText = "ED R\n"+data.AreaName;
                                    break;

                                case "W":
                                    if (!DrawAreas_W) continue;

                                    area.Fill = new SolidBrush(Color.FromArgb(30, Color.Blue));
                                    area.Stroke = new Pen(Color.Blue, 2);

                                    area.ToolTipFill = new SolidBrush(Color.Blue);
                                    area.ToolTipText = "ED W\n"+ data.AreaName;
                                    break;

                                case "D":
                                    if (!DrawAreas_D) continue;

                                    area.Fill = new SolidBrush(Color.FromArgb(30, Color.Orange));
                                    area.Stroke = new Pen(Color.Orange, 2);

                                    area.ToolTipFill = new SolidBrush(Color.Orange);
                                    area.ToolTipText = "ED D\n" + data.AreaName;
                                    break;

                                // CTR uses the same colours as D, so only the tooltip text tells
                                // them apart.
                                case "CTR":
                                    if (!DrawAreas_CTR) continue;

                                    area.Fill = new SolidBrush(Color.FromArgb(30, Color.Orange));
                                    area.Stroke = new Pen(Color.Orange, 2);

                                    area.ToolTipFill = new SolidBrush(Color.Orange);
                                    area.ToolTipText = "CTR\n"+ data.AreaName;
                                    break;
                                    
                                case "C":
                                    if (!DrawAreas_C) continue;

                                    // C areas get a transparent fill and are drawn as outlines
                                    // only.
                                    area.Fill = new SolidBrush(Color.Transparent);
                                    area.Stroke = new Pen(Color.Lime, 2);

                                    area.ToolTipFill = new SolidBrush(Color.Lime);
                                    area.ToolTipText = "ED C below FL100\n"+ data.AreaName;
                                    break;

                                case "G":
                                    if (!DrawAreas_G) continue;

                                    area.Fill = new SolidBrush(Color.FromArgb(30, Color.White));
                                    area.Stroke = new Pen(Color.White, 2);

                                    area.ToolTipFill = new SolidBrush(Color.White);
                                    area.ToolTipText = "ED G\n"+ data.AreaName;
                                    break;

                                // Any type other than these six is never drawn.
                                default:
                                    continue;
                            }

                            // Area altitudes
                            if (data.AreaHighest.Length > 0) area.ToolTipText += "\nAH:" + data.AreaHighest;
                            // The altitude strings are shown as stored, and only when they are not
                            // empty.
                            if (data.AreaLowest.Length > 0) area.ToolTipText += "\nAL:" + data.AreaLowest;

                            // If lowest altitude not ground - get local elevation and convert area heights to AMSL,
                            // then validate against our limit
                            if (!data.AreaLowest.Equals("GND"))
                            {
                                // Terrain elevation is sampled at the first vertex only and used
                                // for the whole area.
                                float localElevation = (float)srtm.getAltitude(data.Points[0].Lat, data.Points[0].Lng, 16).alt;

                                // Conversion is quite inaccurate since for SFC|F|G requires additional elevation recognition for area
                                // and not exact if FL units is chosen
                                float areaLowerConverted = AirspacesProvider.Instance.ConvertHeight(data.AreaLowest, localElevation); 
                                float areaUpperConverted = AirspacesProvider.Instance.ConvertHeight(data.AreaHighest, localElevation);

                                // Example: with a 500 m limit, an area whose lower bound converts
                                // to 600 is skipped and one at 400 is drawn; with the default
                                // int.MaxValue practically nothing is filtered.
                                if (areaLowerConverted > MSL_LIMIT_METERS) continue;
                            }

                            RestrictedAreasOverlay.Polygons.Add(area);
                        }
                    }

                    // Requests a repaint once the polygon list is complete.
                    MainView._dockMap.GDMap.MapControl.Invalidate();
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// LoadSettings must run first: the Checked states set below and in SetupViewTogglerButtons
        /// read the loaded flags.
        /// </summary>
        public void RunOnStart()
        {
            LoadSettings();

            MainView mainView = MainView.GetInstance();

            tsButton = new ToolStripDropDownButton()
            {
                Alignment = ToolStripItemAlignment.Right,
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Name = "Airspaces Overlay",
                ToolTipText = "Show/Hide overlay",
                Text = "Airspaces Overlay",
                Image = Resources.topMenuIcon,
                ImageScaling = ToolStripItemImageScaling.None,
                ImageTransparentColor = Color.Magenta,
                Visible = true,
                AutoSize = false,
                Width = 35,
                Height = 35
            };

            // Place the button right before the mission warning item if it exists
            int warningIndex = -1;
            // Searches by item Name; inserting at the found index puts the button just left of
            // that item in the strip.
            for (int i = 0; i < mainView.TopMenuToolStrip.Items.Count; i++)
            {
                if (mainView.TopMenuToolStrip.Items[i].Name == "MissionWarning")
                {
                    warningIndex = i;
                    break;
                }
            }

            if (warningIndex >= 0)
                mainView.TopMenuToolStrip.Items.Insert(warningIndex, tsButton);
            else
                mainView.TopMenuToolStrip.Items.Add(tsButton);

            IsCollectionUpdating = false;

            btnUpdate = new ToolStripMenuItem();
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Text = "Update collection";
            btnUpdate.Click += BtnUpdate_Click;

            btnSetAltitudeLimit = new ToolStripMenuItem();
            btnSetAltitudeLimit.Name = "btnSetLimits";
            btnSetAltitudeLimit.Text = "Set height limit";
            btnSetAltitudeLimit.Click += BtnSetAltitudeLimit_Click;

            btnToggleOverlay = new ToolStripMenuItem();
            btnToggleOverlay.Name = "btnToggleOverlay";
            btnToggleOverlay.Text = "Show Overlay";
            btnToggleOverlay.Click += BtnToggleOverlay_Click;
            // Shows the loaded overlay state; BtnToggleOverlay_Click keeps it in sync afterwards.
            btnToggleOverlay.Checked = IsOverlayEnabled;

            btnView = new ToolStripMenuItem();
            btnView.Name = "btnView";
            btnView.Text = "View";
            SetupViewTogglerButtons();

            tsButton.DropDownItems.AddRange(new ToolStripItem[] { btnToggleOverlay, btnView, btnSetAltitudeLimit, btnUpdate });

            // The Contains check keeps the overlay from being added twice if this method runs
            // again.
            if (!MainView._dockMap.GDMap.MapControl.Overlays.Contains(RestrictedAreasOverlay))
            {
                MainView._dockMap.GDMap.MapControl.Overlays.Add(RestrictedAreasOverlay);
            }

            // Redraws after a pan ends on mouse release and on every zoom change; the lambda
            // adapts the MouseUp signature to the parameterless method.
            MainView._dockMap.MainMap.MouseUp += (sender, e) => { UpdateAirspacesPolygons(); };
            MainView._dockMap.MainMap.OnMapZoomChanged += UpdateAirspacesPolygons;
        }

        /// <summary>
        /// An unlimited or negative limit is shown as 500 in the dialog instead of the raw value.
        /// </summary>
        private void BtnSetAltitudeLimit_Click(object sender, EventArgs e)
        {
            int currentLimit = MSL_LIMIT_METERS;
            if (currentLimit >= int.MaxValue || currentLimit < 0) currentLimit = 500;

            ValueInputDialog dialog = new ValueInputDialog("Enter max altitude limit MSL(m):", currentLimit.ToString(), 0f, int.MaxValue, true, false, "Apply", "Cancel");
            if (dialog.Result == DialogResult.OK)
            {
                try
                {
                    // With NumberStyles.Any and the invariant culture, "1,000" parses as 1000,
                    // while "1.5" or non-numeric text throws. The catch then shows an error and
                    // keeps the previous limit. No range check is done here beyond what the dialog
                    // applies.
                    int newLimit = int.Parse(dialog.Value, NumberStyles.Any, CultureInfo.InvariantCulture);
                    MSL_LIMIT_METERS = newLimit;
                    // Redraws at once so the new limit takes effect without panning.
                    UpdateAirspacesPolygons();
                }
                catch
                {
                    DarkMessageBox.ShowError("Unable to change MSL limit. Please enter valid number MSL in meters [0+].", "Value is not allowed", DarkDialogButton.Ok);
                }
            }
        }

        /// <summary>
        /// Builds six menu items. Each click handler captures its own item, flips one flag, updates
        /// that item's check mark and redraws. The flags are saved only when the plugin closes.
        /// </summary>
        private void SetupViewTogglerButtons()
        {
            ToolStripMenuItem btn_DrawAreas_R = new ToolStripMenuItem();
            btn_DrawAreas_R.Name = "btn_DrawAreas_R";
            btn_DrawAreas_R.Text = "Show R areas";
            btn_DrawAreas_R.Click += (sender, e) =>
            {
                DrawAreas_R = !DrawAreas_R;
                btn_DrawAreas_R.Checked = DrawAreas_R;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_R.Checked = DrawAreas_R;

            ToolStripMenuItem btn_DrawAreas_W = new ToolStripMenuItem();
            btn_DrawAreas_W.Name = "btn_DrawAreas_W";
            btn_DrawAreas_W.Text = "Show W areas";
            btn_DrawAreas_W.Click += (sender, e) =>
            {
                DrawAreas_W = !DrawAreas_W;
                btn_DrawAreas_W.Checked = DrawAreas_W;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_W.Checked = DrawAreas_W;

            ToolStripMenuItem btn_DrawAreas_D = new ToolStripMenuItem();
            btn_DrawAreas_D.Name = "btn_DrawAreas_D";
            btn_DrawAreas_D.Text = "Show D areas";
            btn_DrawAreas_D.Click += (sender, e) =>
            {
                DrawAreas_D = !DrawAreas_D;
                btn_DrawAreas_D.Checked = DrawAreas_D;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_D.Checked = DrawAreas_D;

            ToolStripMenuItem btn_DrawAreas_CTR = new ToolStripMenuItem();
            btn_DrawAreas_CTR.Name = "btn_DrawAreas_CTR";
            btn_DrawAreas_CTR.Text = "Show CTR areas";
            btn_DrawAreas_CTR.Click += (sender, e) =>
            {
                DrawAreas_CTR = !DrawAreas_CTR;
                btn_DrawAreas_CTR.Checked = DrawAreas_CTR;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_CTR.Checked = DrawAreas_CTR;

            ToolStripMenuItem btn_DrawAreas_C = new ToolStripMenuItem();
            btn_DrawAreas_C.Name = "btn_DrawAreas_C";
            btn_DrawAreas_C.Text = "Show C areas";
            btn_DrawAreas_C.Click += (sender, e) =>
            {
                DrawAreas_C = !DrawAreas_C;
                btn_DrawAreas_C.Checked = DrawAreas_C;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_C.Checked = DrawAreas_C;

            ToolStripMenuItem btn_DrawAreas_G = new ToolStripMenuItem();
            btn_DrawAreas_G.Name = "btn_DrawAreas_G";
            btn_DrawAreas_G.Text = "Show G areas";
            btn_DrawAreas_G.Click += (sender, e) =>
            {
                DrawAreas_G = !DrawAreas_G;
                btn_DrawAreas_G.Checked = DrawAreas_G;
                UpdateAirspacesPolygons();
            };
            btn_DrawAreas_G.Checked = DrawAreas_G;

            btnView.DropDownItems.AddRange(new ToolStripItem[] { btn_DrawAreas_R, btn_DrawAreas_W, btn_DrawAreas_D, btn_DrawAreas_CTR, btn_DrawAreas_C, btn_DrawAreas_G });
        }

        /// <summary>
        /// Turning the overlay off clears polygons at once. Turning it on asks for a redraw, which
        /// still returns early at zoom 7 or below or while the database is updating.
        /// </summary>
        private void BtnToggleOverlay_Click(object sender, EventArgs e)
        {
            IsOverlayEnabled = !IsOverlayEnabled;

            if (!IsOverlayEnabled)
                RestrictedAreasOverlay.Polygons.Clear();
            else
                UpdateAirspacesPolygons();

            btnToggleOverlay.Checked = IsOverlayEnabled;
        }

        /// <summary>
        /// The overwrite warning appears only when airspaces.db exists in the working directory;
        /// answering No cancels. Parsing starts only if RequestUpdate returns true.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            if (File.Exists("airspaces.db"))
            {
                if (DarkMessageBox.ShowWarning("This operation will overwrite your existing airspaces database and may take 10-20 minutes of time. Proceed?", "Database update", DarkDialogButton.YesNo) == DialogResult.No)
                    return;
            }

            if (AirspacesProvider.Instance.RequestUpdate())
            {
                // No completion handler is attached; the finally block in DataParsingAsync_DoWork
                // restores the state instead.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += DataParsingAsync_DoWork;
                worker.RunWorkerAsync();
            }
        }

        private void DataParsingAsync_DoWork(object sender, DoWorkEventArgs e)
        {
            // The icon is changed on the UI thread through the strip that owns the button, and
            // Invoke blocks the worker until that is done.
            tsButton.Owner.Invoke(new MethodInvoker(delegate { tsButton.Image = Resources.idle_circle; }));
            // Set after the icon swap; from here on, map redraws are skipped until parsing ends.
            IsCollectionUpdating = true;

            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                AirspacesProvider.Instance.ParseDataSetToDataBase(worker);
            }
            finally
            {
                IsCollectionUpdating = false;
                tsButton.Owner.Invoke(new MethodInvoker(delegate { tsButton.Image = Resources.topMenuIcon; }));
            }
        }

        public void Run()
        {
        }

        /// <summary>
        /// Saves the type flags and the overlay state for the next start.
        /// </summary>
        public void RunOnClose()
        {
            SaveSettings();
        }
    }
}
