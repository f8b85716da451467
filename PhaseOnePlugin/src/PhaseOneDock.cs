/*
 * Shows a docked panel that polls the MAVLink link once a second for named debug-vector packets
 * and shows their components in a two-column label table. It also has buttons and a focus box that
 * send camera and payload commands. Each timer tick reads up to five packets and writes their x, y
 * and z into ReportFields and into the matching value labels through UpdateValue. The table is
 * rebuilt from ReportFields on every resize, so the list is where the labels get their values when
 * they are redrawn. Connection, docking and close events turn the timer on and off, and commands
 * run on thread-pool threads so the UI thread does not wait on the link.
 */
using System;
using DarkUI.Docking;
using MAVLink;
using System.Windows.Forms;
using System.Timers;
using torsaFen.Forms.CustomControls;
using System.Collections.Generic;
using PhaseOnePlugin.Properties;
using System.Drawing;
using System.Threading;
using torsaFen;
using System.IO.Ports;
using DarkUI.Controls;

namespace PhaseOnePlugin
{
    public class PhaseOneDock : DarkToolWindow
    {
        #region Controls Init
        PictureBox LogoPicture;
        InteractiveTextBox setFocusControl;

        /// <summary>
        /// Each entry is (field ID, label text, current value text); the ID picks the row and gives
        /// the names name{ID} and value{ID} of that row's labels.
        /// </summary>
        List<Tuple<int, string, string>> ReportFields;
        TableLayoutPanel ReporterTable;

        Panel MiddlePanelDivider;
        Panel TopPanelDivider;
        Panel MiddlePanelSpacer;

        TableLayoutPanel ActionButtonsGrid;
        DarkButton BTN_TriggerCamera;
        DarkButton BTN_FormatSdCard;
        DarkButton BTN_TurnPayloadOn;
        DarkButton BTN_TurnPayloadOff;

        /// <summary>
        /// Ticks raise Elapsed on a thread-pool thread, which is why label writes go through
        /// Invoke.
        /// </summary>
        System.Timers.Timer updateTimer;

        // Data containers
        MAVLink.mavlink_debug_vect_t PH1_CAP;
        MAVLink.mavlink_debug_vect_t PH1_ASI;
        /// <summary>
        /// Holds the last decoded focus packet; its x is also copied into the focus box when the
        /// box's main button is clicked.
        /// </summary>
        MAVLink.mavlink_debug_vect_t PH1_FOCUS;
        MAVLink.mavlink_debug_vect_t PH1_CL_ID;
        MAVLink.mavlink_debug_vect_t PH1_STORE;

        #endregion

        #region Init methods
        /// <summary>
        /// Constructor
        /// </summary>
        public PhaseOneDock()
        {
            // Must run first: HookEvents subscribes to the buttons and focus box, and CreateGrid
            // fills ReporterTable, and all of these are created here.
            this.InitializeComponent();

            ReportFields = new List<Tuple<int, string, string>>();

            // Created before HookEvents, which sets Enabled from the link state and attaches
            // Elapsed.
            updateTimer = new System.Timers.Timer();
            updateTimer.Interval = 1000;
            updateTimer.Enabled = false;

            HookEvents();
            // InitFields must come before CreateGrid so the grid has one row per field to build.
            InitFields();
            CreateGrid();
        }

        /// <summary>
        /// Init all the labels and values
        /// </summary>
        private void InitFields()
        {
            // IDs run from 0 to 15 in list order; OnReportRequest fills IDs 1 to 15 from packets,
            // and ID 0 has no packet mapped here, so it keeps "0".
            ReportFields.Add(new Tuple<int, string, string>(0, "System status:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(1, "Remaining captures:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(2, "Successful captures:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(3, "Missed captures:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(4, "Aperture:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(5, "Shutter speed:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(6, "ISO value:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(7, "Camera model ID:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(8, "Lens brand ID:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(9, "Lens focal length:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(10, "Images capacity:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(11, "Storage capacity(Mb):", "0"));
            ReportFields.Add(new Tuple<int, string, string>(12, "Storage status:", "0"));
            ReportFields.Add(new Tuple<int, string, string>(13, "Focus distance(m):", "0"));
            ReportFields.Add(new Tuple<int, string, string>(14, "Focus distance min(m):", "0"));
            ReportFields.Add(new Tuple<int, string, string>(15, "Focus distance max(m):", "0"));
        }

        /// <summary>
        /// Reset all the labels and values
        /// </summary>
        private void ResetFields()
        {
            for (int i = 0; i < ReportFields.Count; i++)
            {
                // Uses the int overload, so every value becomes the text "0" in both the list and
                // the table.
                UpdateValue(ReportFields[i].Item1, 0);
            }
        }

        /// <summary>
        /// On report requested, request all the packets
        /// </summary>
        private void OnReportRequest()
        {
            // If the link is closed the tick does nothing and the labels keep their last values.
            if (MainView.MavInterface.BaseStream.IsOpen)
            {
                // Any exception ends this tick's update without a message; the next tick, one
                // second later, starts again from the first packet.
                try
                {
                    // Get the PH1_CAP message
                    MAVLinkMessage message = MainView.MavInterface.MAV.getDebugPacket("PH1_CAP");
                    // A missing packet leaves rows 1 to 3 unchanged; each block below works the
                    // same way.
                    if (message != null)
                    {
                        PH1_CAP = message.ToStructure<MAVLink.mavlink_debug_vect_t>();

                        // The cast truncates toward zero, e.g. a component of 12.9 shows as 12.
                        UpdateValue(1, (int)PH1_CAP.x);
                        UpdateValue(2, (int)PH1_CAP.y);
                        UpdateValue(3, (int)PH1_CAP.z);

                        // The packet is cleared by name once its values have been shown.
                        MainView.MavInterface.MAV.clearDebugPacket("PH1_CAP");
                    }

                    // Get the PH1_ASI message
                    message = MainView.MavInterface.MAV.getDebugPacket("PH1_ASI");
                    if (message != null)
                    {
                        PH1_ASI = message.ToStructure<MAVLink.mavlink_debug_vect_t>();

                        UpdateValue(4, (int)PH1_ASI.x);
                        UpdateValue(5, (int)PH1_ASI.y);
                        UpdateValue(6, (int)PH1_ASI.z);

                        MainView.MavInterface.MAV.clearDebugPacket("PH1_ASI");
                    }

                    // Get the PH1_CL_ID message
                    message = MainView.MavInterface.MAV.getDebugPacket("PH1_CL_ID");
                    if (message != null)
                    {
                        PH1_CL_ID = message.ToStructure<MAVLink.mavlink_debug_vect_t>();

                        UpdateValue(7, (int)PH1_CL_ID.x);
                        UpdateValue(8, (int)PH1_CL_ID.y);
                        UpdateValue(9, (int)PH1_CL_ID.z);

                        MainView.MavInterface.MAV.clearDebugPacket("PH1_CL_ID");
                    }

                    // Get the PH1_STORE message
                    message = MainView.MavInterface.MAV.getDebugPacket("PH1_STORE");
                    if (message != null)
                    {
                        PH1_STORE = message.ToStructure<MAVLink.mavlink_debug_vect_t>();

                        UpdateValue(10, (int)PH1_STORE.x);
                        UpdateValue(11, (int)PH1_STORE.y);
                        UpdateValue(12, (int)PH1_STORE.z);

                        MainView.MavInterface.MAV.clearDebugPacket("PH1_STORE");
                    }

                    // Get the PH1_FOCUS message
                    message = MainView.MavInterface.MAV.getDebugPacket("PH1_FOCUS");
                    if (message != null)
                    {
                        PH1_FOCUS = message.ToStructure<MAVLink.mavlink_debug_vect_t>();

                        // The float overload keeps two decimals, e.g. 3.456 shows as 3.46.
                        UpdateValue(13, PH1_FOCUS.x);
                        UpdateValue(14, PH1_FOCUS.y);
                        UpdateValue(15, PH1_FOCUS.z);

                        MainView.MavInterface.MAV.clearDebugPacket("PH1_FOCUS");
                    }


                }
                catch { }
            }

        }

        /// <summary>
        /// Activated when the button to trigger the camera is clicked
        /// </summary>
        private void BTN_TriggerCamera_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            // Queued on the thread pool so the UI thread does not wait on the command;
            // DoTriggerCamera adds a message to the list if the command throws.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                IX_Protocol.DoTriggerCamera(MainView.MavInterface);
            });
        }

        private void BTN_FormatSdCard_Click(object sender, EventArgs e)
        {
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            // DoFormatSdCard adds a message to the list when the command throws or returns false.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                IX_Protocol.DoFormatSdCard(MainView.MavInterface);
            });
        }

        private bool UpdateValue(int id, float value)
        {
            // Formats with two decimals in the current culture, then turns a decimal comma into a
            // point, e.g. 2.5 formatted as "2,50" becomes "2.50".
            return UpdateValue(id, string.Format("{0:F}", value).Replace(',', '.'));
        }

        private bool UpdateValue(int id, int value)
        {
            return UpdateValue(id, value.ToString());
        }

        private bool UpdateValue(int id, string value)
        {
            // The && short-circuits: if the ID is not in ReportFields, the table label is not
            // touched and false is returned.
            return (ChangeValueByID(id, value) && ChangeTableValueByID(id, value));
        }

        private bool ChangeTableValueByID(int id, string value)
        {
            // Update the table value
            var valueControl = ReporterTable.Controls.Find(string.Format("value{0}", id), false);
            if (valueControl.Length == 1)
            {
                // Invoke runs the write on the UI thread and waits for it, because callers include
                // the timer's thread-pool thread.
                this.Invoke((MethodInvoker)delegate
                {
                    (valueControl[0] as Label).Text = value;
                });
            }
            else { return false; }
            return true;
        }

        private bool ChangeValueByID(int id, string value)
        {
            // Find and update the data value
            int i = ReportFields.FindIndex(s => s.Item1 == id);
            if (i >= 0)
            {
                string name = ReportFields[i].Item2;
                // Tuples are immutable, so the entry is replaced with a new one that keeps the ID
                // and label; CreateGrid reads this value when it rebuilds the labels.
                ReportFields[i] = Tuple.Create(id, name, value);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create the Report table grid
        /// </summary>
        private void CreateGrid()
        {
            // Clear the data
            ReporterTable.Controls.Clear();
            // Rebuilding from scratch on each resize throws away the old labels, so current values
            // must come from ReportFields and not from the previous controls.
            ReporterTable.ColumnStyles.Clear();
            ReporterTable.RowStyles.Clear();
            ReporterTable.RowCount = 0;
            // The two column styles added next replace the layout code's 50/50 split with 70% for
            // labels and 30% for values.
            ReporterTable.ColumnCount = 2;

            // Left column width adjust
            ReporterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70f));
            ReporterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));

            // Add the labels and data
            for (int i = 0; i < ReportFields.Count; i++)
            {
                Tuple<int, string, string> f = ReportFields[i];

                // RowCount is raised before the labels are added, so RowCount - 1 is the new row's
                // index; e.g. the fifth field (ID 4) goes into row 4.
                ReporterTable.RowCount++;
                ReporterTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));

                ReporterTable.Controls.Add(new Label()
                { Text = f.Item2, Name = string.Format("name{0}", f.Item1), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleRight },
                0, ReporterTable.RowCount - 1); // Add in the target cell

                // The name value{ID} given here is what ChangeTableValueByID looks up.
                ReporterTable.Controls.Add(new Label()
                { Text = f.Item3, Name = string.Format("value{0}", f.Item1), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter },
                1, ReporterTable.RowCount - 1);
            }

            // Each row is a fixed 20 pixels, so 16 fields give a height of 320.
            ReporterTable.Height = ReporterTable.RowCount * 20;

        }
        #endregion

        #region Event Hooking

        /// <summary>
        /// Hook the events for this Plugin
        /// </summary>
        private void HookEvents()
        {
            // Load/unload telemetry stream events
            MainView.Connected += (sender, e) => { OnConnectEventHandle(); };
            // Connecting starts polling; disconnecting stops it and resets every value to "0".
            MainView.Disconnected += (sender, e) => { OnDisconnectEventHandle(); };

            // Update the timer
            if (MainView.MavInterface.BaseStream.IsOpen)
                updateTimer.Enabled = true;
            else
                updateTimer.Enabled = false;


            // Some docking events to reset the grid and close events
            updateTimer.Elapsed += (sender, e) => { this.OnReportRequest(); };
            // Each resize rebuilds the whole table from ReportFields.
            this.Resize += (sender, e) =>
            {
                this.CreateGrid();
            };
            this.WindowClosed += (sender, e) =>
            {
                updateTimer.Enabled = false;
            };
            // Checked again on every parent change: polling runs only while the window has a
            // parent and the link is open, so undocking stops it and docking again restarts it.
            this.ParentChanged += (sender, e) => { updateTimer.Enabled = Parent != null && MainView.MavInterface.BaseStream.IsOpen; };   // docked again
            BTN_TurnPayloadOn.Click += TurnPayload_On;
            BTN_TurnPayloadOff.Click += TurnPayload_Off;
            setFocusControl.OnValueChanged += SetFocusEvent;
            setFocusControl.OnIncreaseClicked += SetFocusEvent;
            setFocusControl.OnDecreaseClicked += SetFocusEvent;
            // Copies the last received focus x into the box in invariant culture, so
            // SetFocusEvent's invariant parse can read it back; before any packet arrives, the
            // default struct gives "0".
            setFocusControl.OnMainButtonClicked += (s, e) =>
            {
                (s as InteractiveTextBox).Value = this.PH1_FOCUS.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            };
        }

        private void SetFocusEvent(object sender, EventArgs e)
        {
            InteractiveTextBox setFocusControl = sender as InteractiveTextBox;
            float newDistance;
            // Only invariant number text is accepted: "2.5" parses, but "2,5" fails because
            // NumberStyles.Float does not allow thousands separators, and then the event is
            // ignored.
            if (setFocusControl == null || !float.TryParse(setFocusControl.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out newDistance)) return;

            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                // The try covers only the queuing; inside the work item, DoSetCameraFocus adds a
                // success or failure message itself.
                ThreadPool.QueueUserWorkItem((state) =>
                {
                    IX_Protocol.DoSetCameraFocus(MainView.MavInterface, newDistance);
                });
            }
            catch { return; }

        }

        /// <summary>
        /// UI on connection status change
        /// </summary>
        private void OnConnectEventHandle()
        {
            updateTimer.Enabled = true;
        }

        private void OnDisconnectEventHandle()
        {
            updateTimer.Enabled = false;
            // The timer is stopped first so no new tick writes packet values over the reset.
            ResetFields();
        }

        private void TurnPayload_On(object sender, EventArgs e)
        {
            // Shortcircuit if the port isnt open or not connected
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                ThreadPool.QueueUserWorkItem((state) =>
                {
                    // A first parameter of 1 requests power on; the command's result is not
                    // checked.
                    MainView.MavInterface.doCommand(MAV_CMD.PAYLOAD_POWER, 1, 0, 0, 0, 0, 0, 0, false);
                });

            }
            catch { return; }
        }
        private void TurnPayload_Off(object sender, EventArgs e)
        {
            // Shortcircuit if the port isnt open or not connected
            if (!MainView.MavInterface.BaseStream.IsOpen) return;
            try
            {
                ThreadPool.QueueUserWorkItem((state) =>
                {
                    // The same command with 0 as the first parameter requests power off.
                    MainView.MavInterface.doCommand(MAV_CMD.PAYLOAD_POWER, 0, 0, 0, 0, 0, 0, 0, false);
                });

            }
            catch { return; }
        }

        #endregion

        #region Visual Studio Code

        /// <summary>
        /// The panels stack by docking order: with DockStyle.Top, the control added last is placed
        /// at the top, so TopPanelDivider, added last, sits above the logo and ActionButtonsGrid,
        /// added first, sits lowest.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogoPicture = new System.Windows.Forms.PictureBox();
            this.setFocusControl = new InteractiveTextBox();
            this.ReporterTable = new System.Windows.Forms.TableLayoutPanel();
            this.MiddlePanelDivider = new System.Windows.Forms.Panel();
            this.TopPanelDivider = new System.Windows.Forms.Panel();
            this.MiddlePanelSpacer = new System.Windows.Forms.Panel();
            this.ActionButtonsGrid = new System.Windows.Forms.TableLayoutPanel();
            this.BTN_TriggerCamera = new DarkUI.Controls.DarkButton();
            this.BTN_FormatSdCard = new DarkUI.Controls.DarkButton();
            this.BTN_TurnPayloadOn = new DarkUI.Controls.DarkButton();
            this.BTN_TurnPayloadOff = new DarkUI.Controls.DarkButton();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).BeginInit();
            this.ActionButtonsGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogoPicture
            // 
            this.LogoPicture.BackgroundImage = global::PhaseOnePlugin.Properties.Resources.Phase_one_logo;
            this.LogoPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.LogoPicture.Dock = System.Windows.Forms.DockStyle.Top;
            this.LogoPicture.Location = new System.Drawing.Point(0, 35);
            this.LogoPicture.Name = "LogoPicture";
            this.LogoPicture.Size = new System.Drawing.Size(233, 22);
            this.LogoPicture.TabIndex = 0;
            this.LogoPicture.TabStop = false;
            // 
            // setFocusControl
            // 
            this.setFocusControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setFocusControl.ActionText = "Set focus distance(m)";
            this.setFocusControl.Name = "ITB_SetFocus";
            this.setFocusControl.Value = "0";
            this.setFocusControl.Increment = 1f;
            // 
            // ReporterTable
            // 
            this.ReporterTable.ColumnCount = 2;
            this.ReporterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ReporterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ReporterTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.ReporterTable.Location = new System.Drawing.Point(0, 72);
            this.ReporterTable.Name = "ReporterTable";
            this.ReporterTable.RowCount = 2;
            this.ReporterTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ReporterTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ReporterTable.Size = new System.Drawing.Size(233, 189);
            this.ReporterTable.TabIndex = 1;
            // 
            // MiddlePanelDivider
            // 
            this.MiddlePanelDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.MiddlePanelDivider.Location = new System.Drawing.Point(0, 57);
            this.MiddlePanelDivider.Name = "MiddlePanelDivider";
            this.MiddlePanelDivider.Size = new System.Drawing.Size(233, 15);
            this.MiddlePanelDivider.TabIndex = 2;
            // 
            // TopPanelDivider
            // 
            this.TopPanelDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanelDivider.Location = new System.Drawing.Point(0, 25);
            this.TopPanelDivider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.TopPanelDivider.Name = "TopPanelDivider";
            this.TopPanelDivider.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.TopPanelDivider.Size = new System.Drawing.Size(233, 10);
            this.TopPanelDivider.TabIndex = 3;
            // 
            // MiddlePanelSpacer
            // 
            this.MiddlePanelSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.MiddlePanelSpacer.Location = new System.Drawing.Point(0, 261);
            this.MiddlePanelSpacer.Name = "MiddlePanelSpacer";
            this.MiddlePanelSpacer.Size = new System.Drawing.Size(233, 15);
            this.MiddlePanelSpacer.TabIndex = 4;
            // 
            // ActionButtonsGrid
            // 
            this.ActionButtonsGrid.ColumnCount = 2;
            this.ActionButtonsGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ActionButtonsGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ActionButtonsGrid.Controls.Add(this.BTN_TriggerCamera, 0, 0);
            this.ActionButtonsGrid.Controls.Add(this.BTN_FormatSdCard, 1, 0);
            this.ActionButtonsGrid.Controls.Add(this.BTN_TurnPayloadOn, 0, 1);
            this.ActionButtonsGrid.Controls.Add(this.BTN_TurnPayloadOff, 1, 1);
            this.ActionButtonsGrid.Controls.Add(this.setFocusControl, 0, 2);
            this.ActionButtonsGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.ActionButtonsGrid.Location = new System.Drawing.Point(0, 276);
            this.ActionButtonsGrid.Margin = new System.Windows.Forms.Padding(2);
            this.ActionButtonsGrid.Name = "ActionButtonsGrid";
            this.ActionButtonsGrid.RowCount = 3;
            this.ActionButtonsGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.ActionButtonsGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.ActionButtonsGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.ActionButtonsGrid.Size = new System.Drawing.Size(233, 81);
            this.ActionButtonsGrid.TabIndex = 5;
            // 
            // BTN_TriggerCamera
            // 
            this.BTN_TriggerCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_TriggerCamera.Location = new System.Drawing.Point(2, 2);
            this.BTN_TriggerCamera.Margin = new System.Windows.Forms.Padding(2);
            this.BTN_TriggerCamera.Name = "BTN_TriggerCamera";
            this.BTN_TriggerCamera.Padding = new System.Windows.Forms.Padding(4);
            this.BTN_TriggerCamera.Size = new System.Drawing.Size(112, 23);
            this.BTN_TriggerCamera.TabIndex = 0;
            this.BTN_TriggerCamera.Text = "Trigger Test";
            this.BTN_TriggerCamera.Click += new System.EventHandler(this.BTN_TriggerCamera_Click);
            // 
            // BTN_FormatSdCard
            // 
            this.BTN_FormatSdCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_FormatSdCard.Location = new System.Drawing.Point(118, 2);
            this.BTN_FormatSdCard.Margin = new System.Windows.Forms.Padding(2);
            this.BTN_FormatSdCard.Name = "BTN_FormatSdCard";
            this.BTN_FormatSdCard.Padding = new System.Windows.Forms.Padding(4);
            this.BTN_FormatSdCard.Size = new System.Drawing.Size(113, 23);
            this.BTN_FormatSdCard.TabIndex = 1;
            this.BTN_FormatSdCard.Text = "Format SD Card";
            this.BTN_FormatSdCard.Click += new System.EventHandler(this.BTN_FormatSdCard_Click);
            // 
            // BTN_TurnPayloadOn
            // 
            this.BTN_TurnPayloadOn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_TurnPayloadOn.Location = new System.Drawing.Point(3, 30);
            this.BTN_TurnPayloadOn.Name = "BTN_TurnPayloadOn";
            this.BTN_TurnPayloadOn.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_TurnPayloadOn.Size = new System.Drawing.Size(110, 21);
            this.BTN_TurnPayloadOn.TabIndex = 2;
            this.BTN_TurnPayloadOn.Text = "Turn power on";
            // 
            // BTN_TurnPayloadOff
            // 
            this.BTN_TurnPayloadOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_TurnPayloadOff.Location = new System.Drawing.Point(119, 30);
            this.BTN_TurnPayloadOff.Name = "BTN_TurnPayloadOff";
            this.BTN_TurnPayloadOff.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_TurnPayloadOff.Size = new System.Drawing.Size(111, 21);
            this.BTN_TurnPayloadOff.TabIndex = 3;
            this.BTN_TurnPayloadOff.Text = "Turn power off";
            // 
            // PhaseOneDock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.ActionButtonsGrid);
            this.Controls.Add(this.MiddlePanelSpacer);
            this.Controls.Add(this.ReporterTable);
            this.Controls.Add(this.MiddlePanelDivider);
            this.Controls.Add(this.LogoPicture);
            this.Controls.Add(this.TopPanelDivider);
            this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Right;
            this.DockText = "PhaseOne Reporter";
            this.Name = "PhaseOneDock";
            this.SerializationKey = "PhaseOneDock";
            this.Size = new System.Drawing.Size(233, 362);
            this.Tag = "PhaseOneDock";
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).EndInit();
            this.ActionButtonsGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
