using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Do Set Camera Trigger UI controls with access to UI updates.
    /// </summary>
    public static class UI_DoSetCameraTrigger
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

            // Create a control for the trigger distance
            SingleRowTextBox triggerDistanceRow = new SingleRowTextBox("Distance (m):", wp.p1, 0, 1000, 1, true);
            // Only the first parameter is passed, so this row writes the trigger distance into p1
            // alone. It ranges from 0 to 1000 m in 1 m steps.
            triggerDistanceRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParams(WaypointID, triggerDistanceRow.Value);
            };

            // Add all the controls to the list of controls
            Controls.Add(triggerDistanceRow);
            return Controls.ToArray();
        }
    }
}
