using DarkUI.Docking;
using torsaFen.Forms.CustomControls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.Docking
{
	/// <summary>
	/// The mission list: one MissionElementEx card per waypoint, then one per geofence. The active card is expanded
	/// with its parameters; clicking a collapsed card activates it.
	/// </summary>
	public class DockWaypoints : DarkToolWindow
	{
		private Panel ItemsPanel;
		private readonly List<MissionElementEx> _cards = new List<MissionElementEx>();

		public DockWaypoints()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds the cards from MainView.Mission.
		/// </summary>
		public void updateMissionItemsList()
		{
			// Callers may be off the UI thread, so the call is replayed on it synchronously.
			if (InvokeRequired) { Invoke((MethodInvoker)updateMissionItemsList); return; }

			clearPlannedMission();
			for (int i = 0; i < MainView.Mission.WPcount; i++)
			{
				_cards.Add(newCard(i, MainView.Mission.Waypoints[i].Waypoint.id, false));
			}
			for (int i = 0; i < MainView.Mission.GeoFences.Count; i++)
			{
				_cards.Add(newCard(i, MainView.Mission.GeoFences[i].Waypoint.id, true));
			}
			// docked to the top, the last added control is the topmost
			MissionElementEx[] reversed = _cards.ToArray();
			Array.Reverse(reversed);
			ItemsPanel.Controls.AddRange(reversed);
		}

		/// <summary>
		/// Removes every card.
		/// </summary>
		public void clearPlannedMission()
		{
			if (InvokeRequired) { Invoke((MethodInvoker)clearPlannedMission); return; }

			ItemsPanel.Controls.Clear();
			MissionElementEx[] old = _cards.ToArray();
			_cards.Clear();
			// a card may be removing itself from one of its own menu handlers: dispose once that has returned
			if (IsHandleCreated) { BeginInvoke((MethodInvoker)delegate { foreach (var card in old) card.Dispose(); }); }
			else { foreach (var card in old) card.Dispose(); }
		}

		/// <summary>
		/// Expands the card at index (waypoints first, then geofences), collapses the others; -1 collapses all.
		/// </summary>
		public void activateMissionElement(int index)
		{
			if (InvokeRequired) { Invoke((MethodInvoker)delegate { activateMissionElement(index); }); return; }

			for (int i = 0; i < _cards.Count; i++)
			{
				// Only the target card and the card that was active are touched, so at most two
				// cards are laid out again. An index of -1 matches no card and just collapses the
				// active one.
				if (i == index || _cards[i].isActive)
				{
					_cards[i].isActive = i == index;
					_cards[i].UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Renumbers the cards after items moved or changed command, without rebuilding them.
		/// </summary>
		public void updateIndexesOnly()
		{
			if (InvokeRequired) { Invoke((MethodInvoker)updateIndexesOnly); return; }

			// A changed item count can't be patched in place, so the cards are rebuilt. Only
			// waypoint cards are renumbered below; geofence cards keep their values.
			if (_cards.Count != MainView.Mission.WPcount + MainView.Mission.GeoFences.Count)
			{
				updateMissionItemsList();
				return;
			}
			for (int i = 0; i < MainView.Mission.WPcount; i++)
			{
				setCard(_cards[i], i, MainView.Mission.Waypoints[i].Waypoint.id, false);
			}
		}

		private MissionElementEx newCard(int index, ushort id, bool geofence)
		{
			var card = new MissionElementEx();
			setCard(card, index, id, geofence);
			card.LayoutSwitched += (sender, e) => { if (card.isActive) ItemsPanel.ScrollControlIntoView(card); };
			EventHandler select = (sender, e) =>
			{
				if (card.isActive) return;
				// A geofence card's WaypointID is its index among the geofences, not a waypoint
				// index, so it must not move currentWaypoint.
				if (!card.isGeoFence) MainView.Mission.currentWaypoint = card.WaypointID;
				// The position in _cards is looked up at click time. For a geofence it is WPcount
				// plus its fence index, which the index passed to newCard does not give.
				activateMissionElement(_cards.IndexOf(card));
			};
			card.Click += select;
			// Clicks on the label do not reach the card, so both raise the same handler.
			card.LBL_Command.Click += select;
			return card;
		}

		private static void setCard(MissionElementEx card, int index, ushort id, bool geofence)
		{
			// WaypointID holds the list index; the command id goes in CommandID.
			card.WaypointID = (ushort)index;
			card.CommandID = id;
			card.isGeoFence = geofence;
			// Geofences are numbered from one and waypoints from zero: fence index 0 shows F1,
			// waypoint index 0 shows 0.
			card.ID = geofence ? "F" + (index + 1) : index.ToString();
			card.Command = commandKey(id);
			card.UpdateUI();
		}

		// Titles of the items the command menu does not offer (MissionElementEx shows Command when it is no menu key).
		private static readonly Dictionary<ushort, string> PlannerItems = new Dictionary<ushort, string>
		{
			{ (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_INCLUSION, "Polygon fence" }, { (ushort)ArduPilot.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION, "Polygon fence" },
			{ (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_INCLUSION, "Circle fence" }, { (ushort)ArduPilot.MAV_CMD.FENCE_CIRCLE_EXCLUSION, "Circle fence" },
			{ (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_SURVEY, "Survey" }, { (ushort)ArduPilot.MAV_CMD.CUSTOM_GROUP_CORRIDOR, "Corridor scan" }
		};

		/// <summary>
		/// Key of the command in Mission.cmdParamNames (a MAVLink.MAV_CMD name), else the item's title or enum name.
		/// </summary>
		private static string commandKey(ushort id)
		{
			foreach (string key in MainView.Mission.cmdParamNames.Keys)
			{
				// Every key must be a MAVLink.MAV_CMD member name, or Enum.Parse throws.
				if (Convert.ToUInt16(Enum.Parse(typeof(MAVLink.MAV_CMD), key)) == id) return key;
			}
			string title;
			return PlannerItems.TryGetValue(id, out title) ? title : Enum.GetName(typeof(MAVLink.MAV_CMD), id) ?? id.ToString();
		}

		private void InitializeComponent()
		{
			ItemsPanel = new Panel();
			SuspendLayout();
			// 
			// ItemsPanel
			// 
			ItemsPanel.AutoScroll = true;
			ItemsPanel.Dock = DockStyle.Fill;
			ItemsPanel.Name = "ItemsPanel";
			// 
			// DockWaypoints
			// 
			Controls.Add(ItemsPanel);
			DefaultDockArea = DarkDockArea.Right;
			DockText = "Mission Waypoints";
			Name = "DockWaypoints";
			SerializationKey = "DockWaypoints";
			Size = new System.Drawing.Size(245, 400);
			ResumeLayout(false);
		}
	}
}
