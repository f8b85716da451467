/*
 * Docked tool window that shows live vehicle telemetry: a row with armed, flight-mode and
 * VTOL-state labels above a resizable grid of TelemetryModule tiles, each bound by its Tag to a
 * property name on MainView.MavInterface.MAV.cs. RunThread starts a background loop that, while
 * the window has a parent, marshals onto the UI thread about every 50 ms to refresh the labels and
 * read each tile's property by reflection. Clicking a status label opens a menu that sends a mode
 * or VTOL command on the thread pool, and double-clicking a tile opens a picker that rebinds it.
 * Grid size and each tile's binding are stored in Settings under quickViewRows, quickViewCols and
 * the tile's Name, and the constructor restores them.
 */
using DarkUI.Forms;
using torsaFen.Forms.CustomControls;
using torsaFen.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms.Docking
{
	internal class DockTelemetry : DarkUI.Docking.DarkToolWindow
	{
		/// <summary>
		/// Background thread running mainloop; each RunThread replaces it, and a loop whose thread
		/// is no longer this one exits.
		/// </summary>
		private Thread UI_UpdateThread;
		/// <summary>
		/// RunThread sets it before starting the thread and StopThread clears it; while it is true
		/// RunThread returns at once, so only one loop is started at a time.
		/// </summary>
		private bool UI_UpdateThreadRun ;
		/// <summary>
		/// While true the loop keeps running and invoking, but the delegate skips every label and
		/// tile update.
		/// </summary>
		private bool UI_UpdateThreadSuspended;
		/// <summary>
		/// Set when the armed label switches to ARMED and cleared once the landed-waypoint reset is
		/// queued, so that reset happens once per arming.
		/// </summary>
		public bool MissionResetAsk = false;

		private IContainer components;
		private DarkUI.Controls.DarkContextMenu darkContextMenu1;
		private ToolStripMenuItem changeColumnRowCountToolStripMenuItem;
		private TelemetryModule TM1;
		private TelemetryModule TM8;
		private TelemetryModule TM7;
		private TelemetryModule TM6;
		private TelemetryModule TM5;
		private TelemetryModule TM4;
		private TelemetryModule TM3;
		private TelemetryModule TM2;
		private TelemetryModule TM9;
		public TableLayoutPanel TelemetryGrid;
		private TableLayoutPanel ModeStatusGrid;
		public Label isArmed_Label;
		private Label ModeStatus2;
		private Label ModeStatus1;
		private DarkUI.Controls.DarkContextMenu ChangeModeMenu;
		private DarkUI.Controls.DarkContextMenu ChangeVTOL_Mode;
		private ToolStripMenuItem multirotorToolStripMenuItem;
		private ToolStripMenuItem fixedWingToolStripMenuItem;

		public DockTelemetry()
		{
			this.InitializeComponent();

			// set some default values
			this.TM1.Description = "Battery voltage (V)";
			// Tag values are CurrentState property names that mainloop reads by reflection; a
			// binding saved in Settings replaces these further down.
			this.TM1.Tag = "VehicleBateryVoltage";
			this.TM2.Description = "Battery current (A)";
			this.TM2.Tag = "VehicleBatteryCurrent";
			this.TM3.Description = "Battery percentage (%)";
			this.TM3.Tag = "VehicleBatteryRemaining";
			this.TM4.Description = "Altitude (AMSL)";
			this.TM4.Tag = "VehicleAltitudeAMSL";
			this.TM5.Description = "Altitude (m)";
			this.TM5.Tag = "VehicleAltitude";
			this.TM6.Description = "AltitudeABS (m)";
			this.TM6.Tag = "VehicleAltitudeAbs";
			this.TM7.Description = "Wind direction (Deg)";
			this.TM7.Tag = "WindDirection";
			this.TM8.Description = "Wind velocity (m/s)";
			this.TM8.Tag = "WindSpeed";
			this.TM9.Description = "Airspeed (m/s)";
			this.TM9.Tag = "VehicleAirSpeed";

			this.isArmed_Label.Text = "DISARMED";
			this.isArmed_Label.BackColor = Color.Red;

			// Handlers go on the inner Value and Caption labels because TM_DoubleClick casts the
			// sender to Label and takes its Parent as the tile; tiles created later get the same
			// wiring in updateTelemetryGrid.
			foreach (TelemetryModule TM in this.TelemetryGrid.Controls)
			{
				TM.Value.DoubleClick += TM_DoubleClick;
				TM.Caption.DoubleClick += TM_DoubleClick;
			}

			// Forces a 3x3 layout first, replacing the designer's column and row styles and
			// ordering tiles by number, before any saved size is applied.
			this.updateTelemetryGrid(3, 3);

			//set default mode status
			this.ModeStatus1.Text = "MANUAL";
			this.ModeStatus2.Text = "COPTER";

			// The mode menu is rebuilt from Common.GetAvailableModes(), and each item's Text is
			// the mode string that changeModeMenuItem_Click sends.
			this.ChangeModeMenu.Items.Clear();
			foreach(string str in Common.GetAvailableModes())
			{
				ToolStripMenuItem listItem = new ToolStripMenuItem()
				{
					Text = str
				};
				listItem.Click += new EventHandler(this.changeModeMenuItem_Click);
				this.ChangeModeMenu.Items.Add(listItem);
			}
			this.ModeStatus1.Cursor = Cursors.Hand;
			this.ModeStatus2.Cursor = Cursors.Hand;
			this.ModeStatus1.Click += (object sender, EventArgs e) => 
			{
				Label label = (Label)sender;
				// The label's bottom-left corner, converted to screen coordinates, so the menu
				// drops down just under the label.
				Point pos = new Point(0, label.Height);
				pos = label.PointToScreen(pos);
				this.ChangeModeMenu.Show(pos);
			};
			this.ModeStatus2.Click += (object sender, EventArgs e) => 
			{
				Label label = (Label)sender;
				Point pos = new Point(0, label.Height);
				pos = label.PointToScreen(pos);
				this.ChangeVTOL_Mode.Show(pos);
			};
			
			// restore from settings
			if (Settings.Instance.ContainsKey("quickViewRows"))
			{
				// Only quickViewRows is checked, but both keys are read. A value that does not
				// parse leaves 0; with 0 columns the integer division in updateTelemetryGrid
				// throws after the tiles have been removed, and this catch logs it.
				try
				{
					int colCountTmp = 0;
					int rowCountTmp = 0;

					int.TryParse(Settings.Instance["quickViewCols"], out colCountTmp);
					int.TryParse(Settings.Instance["quickViewRows"], out rowCountTmp);

					this.updateTelemetryGrid(rowCountTmp, colCountTmp);
				}
				catch (Exception ex)
				{
					MainView.log.Error("DockTelemetry: restore from settings failed.", ex);
				}
			}

			// A Settings entry keyed by the tile Name (TM1, TM2, ...) holds the bound property
			// name, and from it the description, thresholds and decimals are looked up again
			// through the property's attribute.
			foreach (TelemetryModule TM in this.TelemetryGrid.Controls)
			{
				if (Settings.Instance.ContainsKey(TM.Name))
				{ 
					string propertyName = Settings.Instance[TM.Name];
					TM.Tag = propertyName;
					TM.Description = this.GetNameandUnit(propertyName);
					float tmpTresholdMin;
					float tmpTresholdMax;
					this.GetTresholds(propertyName, out tmpTresholdMin, out tmpTresholdMax);
					TM.TresholdMin = tmpTresholdMin;
					TM.TresholdMax = tmpTresholdMax;

					int tmpDecimals;
					this.GetDecimalPlaces(propertyName, out tmpDecimals);
					TM.Decimals = tmpDecimals;
				}

				// Every tile starts at 0.00, whether or not a binding was restored.
				TM.Number = "0.00";
			}
		}

		/// <summary>
		/// Puts the labels and tile values back to their disconnected defaults; StopThread calls
		/// it.
		/// </summary>
		public void ResetState()
		{
			this.isArmed_Label.Text = "DISARMED";
			this.isArmed_Label.BackColor = Color.Red;

			//set default mode status
			this.ModeStatus1.Text = "MANUAL";
			this.ModeStatus2.Text = "COPTER";

			//set default telemetry value
			foreach(TelemetryModule TM in this.TelemetryGrid.Controls)
			{
				TM.Number = "0.00";
			}
		}

		/// <summary>
		/// The thread is a background thread, so it does not keep the process alive on exit.
		/// </summary>
		public void RunThread()
		{
			if (UI_UpdateThreadRun)
			{
				return;
			}
			UI_UpdateThread = new System.Threading.Thread(mainloop);
			UI_UpdateThread.IsBackground = true;
			UI_UpdateThread.Priority =  System.Threading.ThreadPriority.Normal;
			UI_UpdateThread.Name = "Telemetry Thread";

			this.UI_UpdateThreadRun = true;
			UI_UpdateThread.Start();
		}

		/// <summary>
		/// Clears the flag so the loop ends after its current pass, then resets the display; it
		/// does not wait for the thread to finish.
		/// </summary>
		public void StopThread()
		{
			UI_UpdateThreadRun = false;
			this.ResetState();
		}

		public void SuspendThread()
		{
			if (!UI_UpdateThreadSuspended)
			{
				this.UI_UpdateThreadSuspended = true;
			}
		}
		public void RecoverThread()
		{
			if (UI_UpdateThreadSuspended)
			{
				this.UI_UpdateThreadSuspended = false;
			}
		}

		/// <summary>
		/// Polls until stopped or superseded by a newer thread. It sleeps 1 s while the window has
		/// no parent; otherwise it runs one update on the UI thread and sleeps 50 ms, which gives
		/// at most about 20 refreshes a second.
		/// </summary>
		private void mainloop()
		{
			while(this.UI_UpdateThreadRun && UI_UpdateThread == System.Threading.Thread.CurrentThread)
			{
				if(!this.IsOnDock)
				{
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					try
					{
						// Invoke blocks this thread until the UI thread has run the delegate, so
						// updates never overlap, and any exception thrown inside it comes back
						// here to the catch.
						this.Invoke((MethodInvoker)delegate {
							// Checked again inside the delegate because the window may have been
							// undocked or suspended while the call waited for the UI thread.
							if (!this.UI_UpdateThreadSuspended && this.IsOnDock)
							{
								// Armed Disarmed mode status
								if (MainView.MavInterface.MAV.cs.IsVehicleArmed && MainView.MavInterface.BaseStream.IsOpen )
								{ 
									// Acts only on the change to ARMED, not on every tick while
									// the vehicle stays armed.
									if (this.isArmed_Label.Text != "ARMED")
									{
										this.isArmed_Label.Text = "ARMED";
										this.isArmed_Label.BackColor = Color.Green;
										this.MissionResetAsk = true;

										/////////////////////Reset mission flight during arming/////////////
										MainView.MavInterface.MAV.cs.timeInAir = 0;
										MainView.MavInterface.MAV.cs.distTraveled = 0;
										MainView._dockWaypoints.activateMissionElement(-1);
									}
								}
								else
								{
									// The disarm change is taken only while the link is open, so a
									// closed link leaves the label as it was until ResetState
									// runs.
									if (this.isArmed_Label.Text != "DISARMED" && MainView.MavInterface.BaseStream.IsOpen)
									{
										this.isArmed_Label.Text = "DISARMED";
										this.isArmed_Label.BackColor = Color.Red;
										// Reads the total flight time off the UI thread after a 1
										// s delay, so the Invoke delegate stays short.
										ThreadPool.QueueUserWorkItem(delegate
										{
											System.Threading.Thread.Sleep(1000);
											MainView.MavInterface.getAPTotalFlightTime();
										});
									}

									// reset next waypoints after landed
									if (MainView.MavInterface.MAV.cs.IsVehicleLandet && this.MissionResetAsk && MainView.MavInterface.MAV.cs.NextWaypoint != 1)
									{
										this.MissionResetAsk = false; //安全阀，防止着陆时刻反复设置next waypoint
										// The waypoint command runs on the thread pool so the UI
										// thread does not wait on the link; both success and
										// failure add a timestamped line to cs.messages.
										ThreadPool.QueueUserWorkItem(delegate
										{
											try
											{
                                                MainView.MavInterface.setWPCurrent(0);
                                                MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[INFO]:" + "\t" + string.Format("Start waypoint is set to 1."));
                                            }
											catch (Exception ex)
											{
												MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[GCS]:" + "\t" + "Switch waypoint command failed");
												MainView.log.Error("DockTelemetry: reset next waypoint failed.", ex);
											}
										});
									}
									
								}

								//Mode Display
								this.ModeStatus1.Text = MainView.MavInterface.MAV.cs.VehicleFlightMode;
								// A LOITER report is shown as GUIDED while
								// MainView.isGuidedModeSet is true.
								if(MainView.MavInterface.MAV.cs.VehicleFlightMode == "LOITER" && MainView.isGuidedModeSet)
								{
									this.ModeStatus1.Text = "GUIDED";
								}
								// A VTOL status outside these five values leaves the previous text
								// in place.
								switch (MainView.MavInterface.MAV.cs.VehicleVTOL_Status)
								{
									case (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_UNDEFINED:
										ModeStatus2.Text = "UNKNOWN";
										break;
									case (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_TRANSITION_TO_FW:
										ModeStatus2.Text = "TRANSITION TO AIRPLANE";
										break;
									case (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_TRANSITION_TO_MC:
										ModeStatus2.Text = "TRANSITION TO COPTER";
										break;
									case (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC:
										ModeStatus2.Text = "COPTER";
										break;
									case (uint)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW:
										ModeStatus2.Text = "AIRPLANE";
										break;
								}

								foreach (TelemetryModule TM in this.TelemetryGrid.Controls)
								{
									// A tile added by updateTelemetryGrid has Tag "None".
									// GetProperty resolves that only if cs has such a property;
									// otherwise propInfo is null and the tile keeps its text.
									if (TM.Tag == null)
									{
										continue;
									}
									System.Reflection.PropertyInfo propInfo = MainView.MavInterface.MAV.cs.GetType().GetProperty(TM.Tag.ToString());

									if (propInfo != null)
									{
										// The type code comes from the boxed runtime value. A
										// property returning null throws on GetType, and through
										// Invoke that ends this tick's update for the remaining
										// tiles.
										TypeCode typeCode = Type.GetTypeCode(propInfo.GetValue(MainView.MavInterface.MAV.cs).GetType());
										if (typeCode == TypeCode.Int16 || typeCode == TypeCode.Int32)
										{
											// Prints an integer with no decimals, e.g. 1234.
											TM.Number = string.Format("{0:D}", propInfo.GetValue(MainView.MavInterface.MAV.cs));
											if (TM.Number.Contains("NaN"))
											{
												TM.Number = "unknown";
											}
										}
										else if (typeCode == TypeCode.Single || typeCode == TypeCode.Double)
										{
											// Builds a format such as "{0:F2}" from the tile's
											// Decimals, so 12.3456 with Decimals 2 becomes
											// "12.35", and replaces a culture's comma decimal
											// separator with a point.
											TM.Number = string.Format("{0:F" + TM.Decimals.ToString() + "}", propInfo.GetValue(MainView.MavInterface.MAV.cs)).Replace(',', '.');
											if (TM.Number.Contains("NaN"))
											{
												TM.Number = "unknown";
											}
										}
										else
										{
											// Other types, such as strings, bools or unsigned
											// integers, use their own ToString.
											TM.Number = propInfo.GetValue(MainView.MavInterface.MAV.cs).ToString();
											if (TM.Number.Contains("NaN"))
											{
												TM.Number = "unknown";
											}
										}
									}
								}
							}
						});
					}
					catch (Exception ex)
					{
						MainView.log.Error("DockTelemetry: mainloop invoke failed.", ex);
					}
					// The 50 ms pause is taken even when Invoke failed.
					System.Threading.Thread.Sleep(50);
				}		
			}
		}

		/// <summary>
		/// Counts the window as docked whenever it has any parent control.
		/// </summary>
		private bool IsOnDock
		{
			get
			{
				if(this.Parent != null)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Shows an error and sends nothing when the link is closed. The mode comparison is made on
		/// the UI thread before the work is queued. When the switch goes into LOITER from another
		/// mode, the map's hold location is first set to the vehicle's current latitude and
		/// longitude; failures on the pool thread are only logged.
		/// </summary>
		private void changeModeMenuItem_Click(object sender, EventArgs e)
		{
			if (!(MainView.MavInterface.BaseStream.IsOpen))
			{
				DarkMessageBox.ShowError("Please connect to UAV.", "UAV is not connected", DarkDialogButton.Close);
				return;
			}

			ToolStripMenuItem item = sender as ToolStripMenuItem;

			bool isModeChanged = false;
			
			if(MainView.MavInterface.MAV.cs.VehicleFlightMode != item.Text)
			{
				isModeChanged = true;
			}

			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					if (isModeChanged && item.Text == "LOITER")
					{
						MainView._dockMap.holdLocationModify(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude);
					}

					MainView.MavInterface.setFlightModeAndValidate(item.Text);
				}
				catch (Exception ex)
				{
					MainView.log.Error("DockTelemetry: change mode failed.", ex);
				}
				
			});
		}

		/// <summary>
		/// Orders tiles by the number after TM, so that TM10 follows TM9 instead of coming before
		/// it as plain string order would put it.
		/// </summary>
		private void SortControlsByName()
		{
			try
			{
				List<TelemetryModule> controlsSorted = this.TelemetryGrid.Controls.OfType<TelemetryModule>().ToList();
				controlsSorted.Sort(delegate (TelemetryModule c1, TelemetryModule c2)
				{
					string Name1 = c1.Name;
					string Name2 = c2.Name;

					if ((Name1.Contains("TM")) && (Name2.Contains("TM")))
					{
						Name1 = Name1.Remove(0, 2);
						Name2 = Name2.Remove(0, 2);
						// Example: TM10 and TM9 give 10 - 9 = 1, so TM9 comes first. A name that
						// contains TM with a non-numeric remainder makes int.Parse throw; the
						// catch logs it before Clear runs, so the tile order stays as it was.
						return int.Parse(Name1) - int.Parse(Name2);
					}
					return c1.Name.CompareTo(c2.Name);
				});

				this.TelemetryGrid.Controls.Clear();
				// Cell position (-1,-1) lets the panel place each tile in the next free cell, so
				// adding them back in list order lays them out row by row in name order.
				controlsSorted.ForEach(c => this.TelemetryGrid.SetCellPosition(c, new TableLayoutPanelCellPosition(-1, -1)));

				// put our results back into the control
				this.TelemetryGrid.Controls.AddRange(controlsSorted.ToArray());
			}
			catch(Exception ex)
			{
				MainView.log.Error("DockTelemetry: sort controls failed.", ex);
			}
		}

		/// <summary>
		/// Trims surplus tiles from the end, sets equal percentage columns and fixed 65 px rows,
		/// appends blank tiles, fixes the height and re-sorts. The constructor, the size menu and
		/// every Resize call it.
		/// </summary>
		private void updateTelemetryGrid(int rowCount, int colCount)
		{
			// disable unused TelemtryModules
			int newMaxControlCount = colCount * rowCount;
			
			// The last controls are removed first. SortControlsByName leaves the controls in
			// number order, so the highest numbers go: 3x3 to 2x2 drops TM9 down to TM5.
			while (TelemetryGrid.Controls.Count > newMaxControlCount)
			{
				this.TelemetryGrid.Controls.RemoveAt(this.TelemetryGrid.Controls.Count - 1);
			}
			this.TelemetryGrid.RowCount = rowCount;
			this.TelemetryGrid.ColumnCount = colCount;

			// Integer division: 3 columns give 33 each and 7 give 14.
			float neededPercent = 100 / TelemetryGrid.ColumnCount;

			// keep square
			this.TelemetryGrid.Height = (this.TelemetryGrid.Width / this.TelemetryGrid.ColumnCount) * this.TelemetryGrid.RowCount;

			for(int colStyleIdx = 0; colStyleIdx < this.TelemetryGrid.ColumnCount; colStyleIdx++)
			{ 
				if(this.TelemetryGrid.ColumnStyles.Count <= colStyleIdx)
				{
					this.TelemetryGrid.ColumnStyles.Add(new ColumnStyle());
				}
				this.TelemetryGrid.ColumnStyles[colStyleIdx].SizeType = SizeType.Percent;
				this.TelemetryGrid.ColumnStyles[colStyleIdx].Width = neededPercent;
			}

			for(int rowSize = 0; rowSize < this.TelemetryGrid.RowCount; rowSize++)
			{
				if(this.TelemetryGrid.RowStyles.Count <= rowSize)
				{
					this.TelemetryGrid.RowStyles.Add(new RowStyle());
				}
				this.TelemetryGrid.RowStyles[rowSize].SizeType = SizeType.Absolute;
				this.TelemetryGrid.RowStyles[rowSize].Height = 65;
			}

			// add new TelemtryModules
			while (newMaxControlCount != this.TelemetryGrid.Controls.Count)
			{
				TelemetryModule TM = new TelemetryModule
				{
					Name = "TM" + (this.TelemetryGrid.Controls.Count+1).ToString(),
					Dock = DockStyle.Fill,
					Number = "0.00",
					Description = "None",
					Decimals = 2,
					Tag = "None",
					BorderStyle = BorderStyle.FixedSingle,
				};

				TM.Value.DoubleClick += TM_DoubleClick;
				TM.Caption.DoubleClick += TM_DoubleClick;
				this.TelemetryGrid.Controls.Add(TM);

				TM.FitFontSize();
			}

			//update TelemetryGrid height
			this.TelemetryGrid.Height = this.TelemetryGrid.RowCount * 65;
			UpdateModeStatusGrid(3);
			
			this.SortControlsByName();
		}

		/// <summary>
		/// Gives the status row equal percentage columns; with the 3 passed from
		/// updateTelemetryGrid each gets 33, replacing the designer's 41.5/58.5/90 split.
		/// </summary>
		private void UpdateModeStatusGrid(int colCount)
		{
			this.ModeStatusGrid.ColumnCount = colCount;
			float neededPercent = 100 / this.ModeStatusGrid.ColumnCount;

			for (int colStyleIdx = 0; colStyleIdx < this.ModeStatusGrid.ColumnCount; colStyleIdx++)
			{
				if (this.ModeStatusGrid.ColumnStyles.Count <= colStyleIdx)
				{
					this.ModeStatusGrid.ColumnStyles.Add(new ColumnStyle());
				}
				this.ModeStatusGrid.ColumnStyles[colStyleIdx].SizeType = SizeType.Percent;
				this.ModeStatusGrid.ColumnStyles[colStyleIdx].Width = neededPercent;
			}
		}

		/// <summary>
		/// Asks for the column count, then the row count, with dialogs that start at the current
		/// counts and have a minimum of 1. Cancelling either one, or entering a non-integer, leaves
		/// the grid unchanged. The saved counts are read back from the grid after the update.
		/// </summary>
		private void changeColumnRowCountToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int rowCountTmp = this.TelemetryGrid.RowCount;
			int colCountTmp = this.TelemetryGrid.ColumnCount;

			// get new value from user
			ValueInputDialog VID_colCount = new ValueInputDialog("Enter columns count:", colCountTmp.ToString(), 1, float.MaxValue, true, false, "Confirm", "Cancel");

			if (VID_colCount.Result == DialogResult.OK && int.TryParse(VID_colCount.Value, out int newColCount))
			{
				colCountTmp = newColCount;
			}
			else
			{
				return;
			}
			
			ValueInputDialog VID_rowCount = new ValueInputDialog("Enter rows count:", rowCountTmp.ToString(), 1, float.MaxValue, true, false, "Confirm", "Cancel");

			if (VID_rowCount.Result == DialogResult.OK && int.TryParse(VID_rowCount.Value, out int newRowCount))
			{
				rowCountTmp = newRowCount;
			}
			else
			{
				return;
			}

			// update telemetry grid
			this.updateTelemetryGrid(rowCountTmp, colCountTmp);

			//save to settings
			Settings.Instance["quickViewRows"] = this.TelemetryGrid.RowCount.ToString();
			Settings.Instance["quickViewCols"] = this.TelemetryGrid.ColumnCount.ToString();
		}
		
		/// <summary>
		/// Opens a modal picker of CurrentState properties for the double-clicked tile. The sender
		/// is the tile's inner label, so its Parent is the tile.
		/// </summary>
		private void TM_DoubleClick(object sender, EventArgs e)
		{
			// create new window with all parameters inside
			TelemetryModule TM = (TelemetryModule)((Label)sender).Parent;
			Form window = new Form()
			{
				Name = "select",
				Width = 50,
				Height = 50,
				Text = "Display this",
				AutoSize = true,
				StartPosition = FormStartPosition.CenterParent,
				MaximizeBox = false,
				MinimizeBox = false,
				AutoScroll = true,
				FormBorderStyle = FormBorderStyle.FixedToolWindow,
				BackColor = DarkUI.Config.Colors.GreyBackground,
				ForeColor = DarkUI.Config.Colors.LightText
			};

			// get current state object
			object cs = MainView.MavInterface.MAV.cs;

			// get type of cs
			Type type = cs.GetType();

			// properties of cs
			System.Reflection.PropertyInfo[] props = type.GetProperties();

			// for width of new window
			int maxwidth = 0;

			// create label names list
			List<string> labelNames = new List<string>();

			// collect displayable properties
			foreach (System.Reflection.PropertyInfo propInfo in props)
			{
				// Only properties whose current value is non-null and a float, double, Int32,
				// UInt16 or string are candidates; the runtime value decides, so a property that
				// is null now is left out.
				object value = propInfo.GetValue(cs, null);

				if (value != null)
				{
					TypeCode typeCode = Type.GetTypeCode(value.GetType());
					if (typeCode == TypeCode.Single || typeCode == TypeCode.Double || typeCode == TypeCode.Int32 || typeCode == TypeCode.UInt16 || typeCode == TypeCode.String)
					{
						// Width is measured from every candidate's raw name, including the ones
						// filtered out next, and is widened by 15 below.
						maxwidth = Math.Max(maxwidth, TextRenderer.MeasureText(propInfo.Name, window.Font).Width);

						//when item's name and unit equals, dont display it
						if(GetNameandUnit(propInfo.Name) != propInfo.Name)
						{ 
							labelNames.Add(propInfo.Name);
						}
					}
				}
			}

			//some autoset
			maxwidth += 15;

			//sort
			labelNames.Sort();
			
			//getting best number for rows and columns
			int cols = 5;
			// Ceiling of count / 5: 23 names give 4 + 1 = 5 rows, so there are at most five
			// columns.
			int rows = ((labelNames.Count / cols) + ((labelNames.Count % cols)==0 ? 0 : 1));
			int ySpacing = 20;

			//create dictionary only for comparison between name and value with Unit
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			for(int i = 0; i < labelNames.Count; i ++)
			{
				//add name item from object as key and unit as a value
				dictionary.Add(i, GetNameandUnit(labelNames[i]));
			}
			// Keys are indexes into the alphabetical labelNames, reordered by display text. The
			// loop below reads Keys and Values at the same position and relies on the new
			// Dictionary enumerating in insertion order.
			dictionary = dictionary.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

			//create checkboxes and select the one that is already used
			for (int idx = 0; idx < labelNames.Count; idx++)
			{
				//use orginal sorted value sorted by unit name also for keys to write them down again properly
				string nameAndUnit = (dictionary.Values.ToArray())[idx];
				int key = (dictionary.Keys.ToArray())[idx];

				CheckBox chk_box = new CheckBox()
				{
					Checked = TM.Tag != null && TM.Tag.ToString() == labelNames[key],
					Text =  nameAndUnit,
					Name = labelNames[key],
					Tag = TM,
					Location = new Point(5 + ((idx / rows) * (maxwidth + 5)), 2 + (idx % rows) * ySpacing),
					Size = new Size(maxwidth, ySpacing)
				};

				// Subscribed after Checked is set, so pre-checking the current binding does not
				// rebind the tile.
				chk_box.CheckedChanged += chk_box_quickview_CheckedChanged;

				if (chk_box.Checked)
				{
					chk_box.BackColor = Color.Green;
				}

				window.Controls.Add(chk_box);
			}

			// Blocks until the form closes, either by the user or through
			// chk_box_quickview_CheckedChanged.
			window.ShowDialog(this);
			window.Dispose();

			return;

		}

		/// <summary>
		/// Rebinds the tile held in the checkbox Tag to the property named by the checkbox Name,
		/// saves that under the tile Name, refreshes the thresholds, decimals and description, and
		/// closes the picker. Unchecking does nothing, so clicking the already-bound entry keeps
		/// the binding.
		/// </summary>
		private void chk_box_quickview_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb = (CheckBox)sender;
			if (cb.Checked)
			{
				Settings.Instance[((TelemetryModule)cb.Tag).Name] = cb.Name;
				string tmpName = cb.Name;
			
				((TelemetryModule)cb.Tag).Tag = tmpName;
				float tmpTresholdMin;
				float tmpTresholdMax;
				this.GetTresholds(tmpName, out tmpTresholdMin, out tmpTresholdMax);
				((TelemetryModule)cb.Tag).TresholdMin = tmpTresholdMin;
				((TelemetryModule)cb.Tag).TresholdMax = tmpTresholdMax;

				int tmpDecimals;
				this.GetDecimalPlaces(tmpName, out tmpDecimals);
				((TelemetryModule)cb.Tag).Decimals = tmpDecimals;

				tmpName = this.GetNameandUnit(tmpName);
				((TelemetryModule)cb.Tag).Description = tmpName;

				((Form)cb.Parent).Close();	
			}
		}
		
		//reset column row count when window is changed
		private void DockTelemetry_Resize(object sender, EventArgs e)
		{
			// Reapplies the current counts so the tiles and height follow the new width.
			this.updateTelemetryGrid(this.TelemetryGrid.RowCount, this.TelemetryGrid.ColumnCount);
		}

		/// <summary>
		/// Reads the limits from the first custom attribute of the named CurrentState property,
		/// cast to Utilities.DisplayTextAttribute. An unknown name or a property with no attributes
		/// leaves both at NaN; a first attribute of another type throws in the cast, gets logged,
		/// and also leaves NaN.
		/// </summary>
		private void GetTresholds(string name, out float tresholdMin, out float tresholdMax)
		{
			tresholdMin = float.NaN;
			tresholdMax = float.NaN;

			try
			{ 
				System.Reflection.PropertyInfo propInfo = typeof(CurrentState).GetProperty(name);
				if (propInfo != null)
				{
					object[] attr = propInfo.GetCustomAttributes(false);

					if (attr.Length > 0)
					{
						tresholdMin = ((Utilities.DisplayTextAttribute)attr[0]).TresholdMin;
						tresholdMax = ((Utilities.DisplayTextAttribute)attr[0]).TresholdMax;
					}
				}
			}
			catch(Exception ex)
			{
				MainView.log.Error("DockTelemetry: get tresholds failed.", ex);
			}
		}

		/// <summary>
		/// Same lookup as GetTresholds, returning the attribute's Text and falling back to the name
		/// itself; TM_DoubleClick relies on that fallback.
		/// </summary>
		private string GetNameandUnit(string name)
		{
			string retVal = name;

			try
			{
				System.Reflection.PropertyInfo propInfo = typeof(CurrentState).GetProperty(name);
				if (propInfo != null)
				{
					object[] attr = propInfo.GetCustomAttributes(false);

					if (attr.Length > 0)
					{
						retVal = ((Utilities.DisplayTextAttribute)attr[0]).Text;
					}
				}
			}
			catch(Exception ex)
			{
				MainView.log.Error("DockTelemetry: get name and unit failed.", ex);
			}
			


			return retVal;
		}

		/// <summary>
		/// Same lookup for Decimals, which stays 2 when nothing is found.
		/// </summary>
		private void GetDecimalPlaces(string name, out int decimals)
		{
			decimals = 2;

			try
			{ 
				System.Reflection.PropertyInfo propInfo = typeof(CurrentState).GetProperty(name);
				if (propInfo != null)
				{
					object[] attr = propInfo.GetCustomAttributes(false);

					if (attr.Length > 0)
					{
						decimals = ((Utilities.DisplayTextAttribute)attr[0]).Decimals;
					}
				}
			}
			catch(Exception ex)
			{
				MainView.log.Error("DockTelemetry: get name and unit failed.", ex);
			}
		}

		/// <summary>
		/// Sends DO_VTOL_TRANSITION with the multicopter state on the thread pool. A false return
		/// is turned into an exception, so both failure paths add the same timestamped message.
		/// </summary>
		private void multirotorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				DarkMessageBox.ShowError("Please connect to UAV.", "UAV is not connected", DarkDialogButton.Close);
				return;
			}

			ThreadPool.QueueUserWorkItem(delegate
			{

				try
				{
					if (!MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_VTOL_TRANSITION, (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC, 0, 0, 0, 0, 0, 0, true))
						throw new Exception();
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[INFO]:" + "\t" + string.Format("VTOL mode switched to : COPTER"));
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[GCS]:" + "\t" + "Change VTOL mode command failed");
				}

			});
		}

		/// <summary>
		/// Same flow as multirotorToolStripMenuItem_Click, requesting the fixed-wing state.
		/// </summary>
		private void fixedWingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!MainView.MavInterface.BaseStream.IsOpen)
			{
				DarkMessageBox.ShowError("Please connect to UAV.", "UAV is not connected", DarkDialogButton.Close);
				return;
			}

			ThreadPool.QueueUserWorkItem(delegate
			{

				try
				{
					if (!MainView.MavInterface.doCommand(MAVLink.MAV_CMD.DO_VTOL_TRANSITION, (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW, 0, 0, 0, 0, 0, 0, true))
						throw new Exception();
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[INFO]:" + "\t" + string.Format("VTOL mode switched to : AIRPLANE"));
				}
				catch
				{
					MainView.MavInterface.MAV.cs.messages.Add(DateTime.Now.ToLongTimeString() + "\t" + "[GCS]:" + "\t" + "Change VTOL mode command failed");
				}
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid starts at 3 columns and 3 rows, with four column styles and tiles placed up to
		/// column 3. The constructor's updateTelemetryGrid and SortControlsByName then reset the
		/// styles and the tile positions.
		/// </summary>
		private void InitializeComponent()
		{
			this.TelemetryGrid = new TableLayoutPanel();
			this.darkContextMenu1 = new DarkUI.Controls.DarkContextMenu();
			this.changeColumnRowCountToolStripMenuItem = new ToolStripMenuItem();
			this.TM9 = new TelemetryModule();
			this.TM8 = new TelemetryModule();
			this.TM7 = new TelemetryModule();
			this.TM6 = new TelemetryModule();
			this.TM5 = new TelemetryModule();
			this.TM4 = new TelemetryModule();
			this.TM3 = new TelemetryModule();
			this.TM2 = new TelemetryModule();
			this.TM1 = new TelemetryModule();
			this.ModeStatusGrid = new TableLayoutPanel();
			this.isArmed_Label = new Label();
			this.ModeStatus2 = new Label();
			this.ModeStatus1 = new Label();
			this.ChangeModeMenu = new DarkUI.Controls.DarkContextMenu();
			this.ChangeVTOL_Mode = new DarkUI.Controls.DarkContextMenu();
			this.multirotorToolStripMenuItem = new ToolStripMenuItem();
			this.fixedWingToolStripMenuItem = new ToolStripMenuItem();
			this.TelemetryGrid.SuspendLayout();
			this.darkContextMenu1.SuspendLayout();
			this.ModeStatusGrid.SuspendLayout();
			this.ChangeVTOL_Mode.SuspendLayout();
			this.SuspendLayout();
			// 
			// TelemetryGrid
			// 
			this.TelemetryGrid.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.TelemetryGrid.ColumnCount = 3;
			this.TelemetryGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.TelemetryGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.TelemetryGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 96F));
			this.TelemetryGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94F));
			this.TelemetryGrid.ContextMenuStrip = this.darkContextMenu1;
			this.TelemetryGrid.Controls.Add(this.TM9, 0, 2);
			this.TelemetryGrid.Controls.Add(this.TM8, 3, 1);
			this.TelemetryGrid.Controls.Add(this.TM7, 2, 1);
			this.TelemetryGrid.Controls.Add(this.TM6, 1, 1);
			this.TelemetryGrid.Controls.Add(this.TM5, 0, 1);
			this.TelemetryGrid.Controls.Add(this.TM4, 3, 0);
			this.TelemetryGrid.Controls.Add(this.TM3, 2, 0);
			this.TelemetryGrid.Controls.Add(this.TM2, 1, 0);
			this.TelemetryGrid.Controls.Add(this.TM1, 0, 0);
			this.TelemetryGrid.Dock = DockStyle.Top;
			this.TelemetryGrid.Location = new Point(0, 50);
			this.TelemetryGrid.Name = "TelemetryGrid";
			this.TelemetryGrid.RowCount = 3;
			this.TelemetryGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 53.57143F));
			this.TelemetryGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 46.42857F));
			this.TelemetryGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 65F));
			this.TelemetryGrid.Size = new Size(306, 217);
			this.TelemetryGrid.TabIndex = 17;
			// 
			// darkContextMenu1
			// 
			this.darkContextMenu1.BackColor = Color.FromArgb(60, 63, 65);
			this.darkContextMenu1.ForeColor = Color.FromArgb(220, 220, 220);
			this.darkContextMenu1.Items.AddRange(new ToolStripItem[] {
			this.changeColumnRowCountToolStripMenuItem});
			this.darkContextMenu1.Name = "darkContextMenu1";
			this.darkContextMenu1.Size = new Size(226, 26);
			// 
			// changeColumnRowCountToolStripMenuItem
			// 
			this.changeColumnRowCountToolStripMenuItem.ForeColor = Color.FromArgb(220, 220, 220);
			this.changeColumnRowCountToolStripMenuItem.Name = "changeColumnRowCountToolStripMenuItem";
			this.changeColumnRowCountToolStripMenuItem.Size = new Size(225, 22);
			this.changeColumnRowCountToolStripMenuItem.Text = "Change Column/Row Count";
			this.changeColumnRowCountToolStripMenuItem.Click += new EventHandler(this.changeColumnRowCountToolStripMenuItem_Click);
			// 
			// TM9
			// 
			this.TM9.BorderStyle = BorderStyle.FixedSingle;
			this.TM9.Description = "Unnamed";
			this.TM9.Dock = DockStyle.Fill;
			this.TM9.Location = new Point(211, 152);
			this.TM9.Margin = new Padding(1);
			this.TM9.Name = "TM9";
			this.TM9.Number = "N/A";
			this.TM9.Padding = new Padding(2, 2, 2, 2);
			this.TM9.Size = new Size(94, 64);
			this.TM9.TabIndex = 8;
			this.TM9.TresholdMax = 0F;
			this.TM9.TresholdMin = 0F;
			// 
			// TM8
			// 
			this.TM8.BorderStyle = BorderStyle.FixedSingle;
			this.TM8.Description = "Unnamed";
			this.TM8.Dock = DockStyle.Fill;
			this.TM8.Location = new Point(106, 152);
			this.TM8.Margin = new Padding(1);
			this.TM8.Name = "TM8";
			this.TM8.Number = "N/A";
			this.TM8.Padding = new Padding(2, 2, 2, 2);
			this.TM8.Size = new Size(103, 64);
			this.TM8.TabIndex = 7;
			this.TM8.TresholdMax = 0F;
			this.TM8.TresholdMin = 0F;
			// 
			// TM7
			// 
			this.TM7.BorderStyle = BorderStyle.FixedSingle;
			this.TM7.Description = "Unnamed";
			this.TM7.Dock = DockStyle.Fill;
			this.TM7.Location = new Point(1, 152);
			this.TM7.Margin = new Padding(1);
			this.TM7.Name = "TM7";
			this.TM7.Number = "N/A";
			this.TM7.Padding = new Padding(2, 2, 2, 2);
			this.TM7.Size = new Size(103, 64);
			this.TM7.TabIndex = 6;
			this.TM7.TresholdMax = 0F;
			this.TM7.TresholdMin = 0F;
			// 
			// TM6
			// 
			this.TM6.BorderStyle = BorderStyle.FixedSingle;
			this.TM6.Description = "Unnamed";
			this.TM6.Dock = DockStyle.Fill;
			this.TM6.Location = new Point(211, 82);
			this.TM6.Margin = new Padding(1);
			this.TM6.Name = "TM6";
			this.TM6.Number = "N/A";
			this.TM6.Padding = new Padding(2, 2, 2, 2);
			this.TM6.Size = new Size(94, 68);
			this.TM6.TabIndex = 5;
			this.TM6.TresholdMax = 0F;
			this.TM6.TresholdMin = 0F;
			// 
			// TM5
			// 
			this.TM5.BorderStyle = BorderStyle.FixedSingle;
			this.TM5.Description = "Unnamed";
			this.TM5.Dock = DockStyle.Fill;
			this.TM5.Location = new Point(106, 82);
			this.TM5.Margin = new Padding(1);
			this.TM5.Name = "TM5";
			this.TM5.Number = "N/A";
			this.TM5.Padding = new Padding(2, 2, 2, 2);
			this.TM5.Size = new Size(103, 68);
			this.TM5.TabIndex = 4;
			this.TM5.TresholdMax = 0F;
			this.TM5.TresholdMin = 0F;
			// 
			// TM4
			// 
			this.TM4.BorderStyle = BorderStyle.FixedSingle;
			this.TM4.Description = "Unnamed";
			this.TM4.Dock = DockStyle.Fill;
			this.TM4.Location = new Point(1, 82);
			this.TM4.Margin = new Padding(1);
			this.TM4.Name = "TM4";
			this.TM4.Number = "N/A";
			this.TM4.Padding = new Padding(2, 2, 2, 2);
			this.TM4.Size = new Size(103, 68);
			this.TM4.TabIndex = 3;
			this.TM4.TresholdMax = 0F;
			this.TM4.TresholdMin = 0F;
			// 
			// TM3
			// 
			this.TM3.BorderStyle = BorderStyle.FixedSingle;
			this.TM3.Description = "Unnamed";
			this.TM3.Dock = DockStyle.Fill;
			this.TM3.Location = new Point(211, 1);
			this.TM3.Margin = new Padding(1);
			this.TM3.Name = "TM3";
			this.TM3.Number = "N/A";
			this.TM3.Padding = new Padding(2, 2, 2, 2);
			this.TM3.Size = new Size(94, 79);
			this.TM3.TabIndex = 2;
			this.TM3.TresholdMax = 0F;
			this.TM3.TresholdMin = 0F;
			// 
			// TM2
			// 
			this.TM2.BorderStyle = BorderStyle.FixedSingle;
			this.TM2.Description = "Unnamed";
			this.TM2.Dock = DockStyle.Fill;
			this.TM2.Location = new Point(106, 1);
			this.TM2.Margin = new Padding(1);
			this.TM2.Name = "TM2";
			this.TM2.Number = "N/A";
			this.TM2.Padding = new Padding(2, 2, 2, 2);
			this.TM2.Size = new Size(103, 79);
			this.TM2.TabIndex = 1;
			this.TM2.TresholdMax = 0F;
			this.TM2.TresholdMin = 0F;
			// 
			// TM1
			// 
			this.TM1.BorderStyle = BorderStyle.FixedSingle;
			this.TM1.Description = "Unnamed";
			this.TM1.Dock = DockStyle.Fill;
			this.TM1.Location = new Point(1, 1);
			this.TM1.Margin = new Padding(1);
			this.TM1.Name = "TM1";
			this.TM1.Number = "N/A";
			this.TM1.Padding = new Padding(2, 2, 2, 2);
			this.TM1.Size = new Size(103, 79);
			this.TM1.TabIndex = 0;
			this.TM1.TresholdMax = 0F;
			this.TM1.TresholdMin = 0F;
			// 
			// ModeStatusGrid
			// 
			this.ModeStatusGrid.ColumnCount = 3;
			this.ModeStatusGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.5F));
			this.ModeStatusGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58.5F));
			this.ModeStatusGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
			this.ModeStatusGrid.Controls.Add(this.isArmed_Label, 1, 0);
			this.ModeStatusGrid.Controls.Add(this.ModeStatus2, 2, 0);
			this.ModeStatusGrid.Controls.Add(this.ModeStatus1, 0, 0);
			this.ModeStatusGrid.Dock = DockStyle.Top;
			this.ModeStatusGrid.Location = new Point(0, 20);
			this.ModeStatusGrid.Name = "ModeStatusGrid";
			this.ModeStatusGrid.RowCount = 1;
			this.ModeStatusGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.ModeStatusGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.ModeStatusGrid.Size = new Size(306, 30);
			this.ModeStatusGrid.TabIndex = 20;
			// 
			// isArmed_Label
			// 
			this.isArmed_Label.BorderStyle = BorderStyle.FixedSingle;
			this.isArmed_Label.Dock = DockStyle.Fill;
			this.isArmed_Label.Font = new Font("Calibri", 11F, FontStyle.Bold);
			this.isArmed_Label.Location = new Point(90, 1);
			this.isArmed_Label.Margin = new Padding(1);
			this.isArmed_Label.Name = "isArmed_Label";
			this.isArmed_Label.Padding = new Padding(2, 2, 2, 2);
			this.isArmed_Label.Size = new Size(124, 28);
			this.isArmed_Label.TabIndex = 8;
			this.isArmed_Label.Text = "DISARMED";
			this.isArmed_Label.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// ModeStatus2
			// 
			this.ModeStatus2.AutoSize = true;
			this.ModeStatus2.BorderStyle = BorderStyle.FixedSingle;
			this.ModeStatus2.Dock = DockStyle.Fill;
			this.ModeStatus2.Font = new Font("Calibri", 11F, FontStyle.Bold);
			this.ModeStatus2.Location = new Point(216, 1);
			this.ModeStatus2.Margin = new Padding(1);
			this.ModeStatus2.Name = "ModeStatus2";
			this.ModeStatus2.Padding = new Padding(2, 2, 2, 2);
			this.ModeStatus2.Size = new Size(89, 28);
			this.ModeStatus2.TabIndex = 2;
			this.ModeStatus2.Text = "MODE";
			this.ModeStatus2.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// ModeStatus1
			// 
			this.ModeStatus1.AutoSize = true;
			this.ModeStatus1.BorderStyle = BorderStyle.FixedSingle;
			this.ModeStatus1.Dock = DockStyle.Fill;
			this.ModeStatus1.Font = new Font("Calibri", 11F, FontStyle.Bold);
			this.ModeStatus1.Location = new Point(1, 1);
			this.ModeStatus1.Margin = new Padding(1);
			this.ModeStatus1.Name = "ModeStatus1";
			this.ModeStatus1.Padding = new Padding(2);
			this.ModeStatus1.Size = new Size(87, 28);
			this.ModeStatus1.TabIndex = 0;
			this.ModeStatus1.Text = "MODE";
			this.ModeStatus1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// ChangeModeMenu
			// 
			this.ChangeModeMenu.BackColor = Color.FromArgb(60, 63, 65);
			this.ChangeModeMenu.ForeColor = Color.FromArgb(220, 220, 220);
			this.ChangeModeMenu.Name = "ChangeModeMenu";
			this.ChangeModeMenu.Size = new Size(61, 4);
			// 
			// ChangeVTOL_Mode
			// 
			this.ChangeVTOL_Mode.BackColor = Color.FromArgb(60, 63, 65);
			this.ChangeVTOL_Mode.ForeColor = Color.FromArgb(220, 220, 220);
			this.ChangeVTOL_Mode.Items.AddRange(new ToolStripItem[] {
			this.multirotorToolStripMenuItem,
			this.fixedWingToolStripMenuItem});
			this.ChangeVTOL_Mode.Name = "ChangeVTOL_Mode";
			this.ChangeVTOL_Mode.Size = new Size(129, 48);
			// 
			// multirotorToolStripMenuItem
			// 
			this.multirotorToolStripMenuItem.ForeColor = Color.FromArgb(220, 220, 220);
			this.multirotorToolStripMenuItem.Name = "multirotorToolStripMenuItem";
			this.multirotorToolStripMenuItem.Size = new Size(128, 22);
			this.multirotorToolStripMenuItem.Text = "COPTER";
			this.multirotorToolStripMenuItem.Click += new EventHandler(this.multirotorToolStripMenuItem_Click);
			// 
			// fixedWingToolStripMenuItem
			// 
			this.fixedWingToolStripMenuItem.ForeColor = Color.FromArgb(220, 220, 220);
			this.fixedWingToolStripMenuItem.Name = "fixedWingToolStripMenuItem";
			this.fixedWingToolStripMenuItem.Size = new Size(128, 22);
			this.fixedWingToolStripMenuItem.Text = "AIRPLANE";
			this.fixedWingToolStripMenuItem.Click += new EventHandler(this.fixedWingToolStripMenuItem_Click);
			// 
			// DockTelemetry
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = Color.FromArgb(60, 63, 65);
			this.Controls.Add(this.TelemetryGrid);
			this.Controls.Add(this.ModeStatusGrid);
			this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Left;
			this.DockText = "Telemetry";
			this.Name = "DockTelemetry";
			this.SerializationKey = "DockTelemetry";
			this.Size = new Size(306, 296);
			this.Tag = "Telemetry";
			this.Resize += new EventHandler(this.DockTelemetry_Resize);
			this.TelemetryGrid.ResumeLayout(false);
			this.darkContextMenu1.ResumeLayout(false);
			this.ModeStatusGrid.ResumeLayout(false);
			this.ModeStatusGrid.PerformLayout();
			this.ChangeVTOL_Mode.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
