using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Loiter Altitude UI controls with access to UI updates.
    /// </summary>
    public static class UI_LoiterAltitude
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

            // Create a control for the loiter radius
            SingleRowTextBox loiterRadiusRow = new SingleRowTextBox("Loiter radius (m):", (wp.p2==0?100:wp.p2), -1000, 1000, 10, false);
            // A stored p2 of 0 is shown as 100. Nothing is written until the user edits the row.
            // Negative values down to -1000 are accepted.
            loiterRadiusRow.OnValueChanged += (sender, e) =>
            {
                // The radius goes into the second parameter slot, p2, unlike the loiter-time rows,
                // which use p3.
                MainView.Mission.ModifyParams(WaypointID, float.NaN, loiterRadiusRow.Value);
            };

            // Add all the controls to the list of controls
            Controls.Add(loiterRadiusRow);
            return Controls.ToArray();
        }
    }
}
