using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Do Jump UI controls with access to UI updates.
    /// </summary>
    public static class UI_DoJump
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

            // Create a control for the waypoint ID
            SingleRowTextBox waypointIdRow = new SingleRowTextBox("Jump to waypoint #:", wp.p1 + 1, 1, MainView.Mission.Waypoints.Count - 1, 1, true);
            // p1 holds a zero-based waypoint index but is shown one-based, e.g. stored 3 shows as
            // 4. The maximum is fixed from the waypoint count at creation.
            waypointIdRow.OnValueChanged += (sender, e) =>
            {
                // Subtracting 1 converts the shown number back to the zero-based index stored in
                // p1.
                MainView.Mission.ModifyParams(WaypointID, waypointIdRow.Value - 1);
            };

            // Create a control for the repeat amount
            SingleRowTextBox repeatRow = new SingleRowTextBox("Repeat times:", wp.p2, 1, 100, 1, true);
            repeatRow.OnValueChanged += (sender, e) =>
            {
                // The repeat count travels in the second parameter slot.
                MainView.Mission.ModifyParams(WaypointID, float.NaN,repeatRow.Value);
            };

            // Add all the controls to the list of controls
            Controls.Add(repeatRow);
            Controls.Add(waypointIdRow);
            return Controls.ToArray();
        }
    }
}
