using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Geofence Mode UI controls with access to UI updates.
    /// </summary>
    public static class UI_GeofenceMode
    {
        /// <summary>
        /// Generates UI controls for the given waypoint with access to UI updates.
        /// </summary>
        /// <param name="WaypointID">The ID of the waypoint.</param>
        /// <param name="wp">The location waypoint object.</param>
        /// <returns>An array of controls.</returns>
        public static Control[] GenerateControls(int WaypointID, Locationwp wp)
        {
            // Create a list to store the controls
            List<Control> Controls = new List<Control>();

            // Create a control for the geofence mode
            SingleRowCheckBox geofenceModeRow = new SingleRowCheckBox("Fence rule:", "EXCLUSION", (wp.id == (ushort)MAVLink.MAV_CMD.FENCE_POLYGON_VERTEX_EXCLUSION || wp.id == (ushort)MAVLink.MAV_CMD.FENCE_CIRCLE_EXCLUSION) ? true : false);
            // The box starts checked only for the two exclusion commands, polygon vertex and
            // circle. Any other command id starts unchecked.
            geofenceModeRow.OnValueChanged += (sender, e) =>
            {
                // The mission receives a flag, not a command id.
                MainView.Mission.ModifyFence(WaypointID, geofenceModeRow.IsChecked);
            };

            // Add all the controls to the list of controls
            Controls.Add(geofenceModeRow);
            return Controls.ToArray();
        }
    }
}
