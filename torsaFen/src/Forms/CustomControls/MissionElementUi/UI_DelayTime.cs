using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Delay Time UI controls with access to UI updates.
    /// </summary>
    public static class UI_DelayTime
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

            // Create a control for the hold time
            SingleRowTextBox holdParam1Row = new SingleRowTextBox("Hold (sec):", wp.p1, 0, 3600, 5, true);
            // Each edit is written straight to the mission's p1; this class keeps no state of its
            // own.
            holdParam1Row.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam1(WaypointID, holdParam1Row.Value);
            };

            // Create a control for the hour
            SingleRowTextBox holdParam2Row = new SingleRowTextBox("Hour (UTC):", wp.p2, 0, 23, 1, true);
            // p2 to p4 hold a UTC time of day; e.g. 14, 30 and 0 mean 14:30:00.
            holdParam2Row.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam2(WaypointID, holdParam2Row.Value);
            };

            // Create a control for the minute
            SingleRowTextBox holdParam3Row = new SingleRowTextBox("Minute(UTC):", wp.p3, 0, 59, 5, true);
            holdParam3Row.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam3(WaypointID, holdParam3Row.Value);
            };

            // Create a control for the second
            SingleRowTextBox holdParam4Row = new SingleRowTextBox("Second (UTC):", wp.p4, 0, 59, 30, true);
            holdParam4Row.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam4(WaypointID, holdParam4Row.Value);
            };

            // Add all the controls to the list of controls
            Controls.Add(holdParam4Row);
            // Rows are added from p4 back to p1, following the reversed order used by the other
            // generators.
            Controls.Add(holdParam3Row);
            Controls.Add(holdParam2Row);
            Controls.Add(holdParam1Row);
            return Controls.ToArray();
        }
    }
}
