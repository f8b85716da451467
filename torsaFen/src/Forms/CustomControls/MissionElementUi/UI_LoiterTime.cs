using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Loiter Time UI controls with access to UI updates.
    /// </summary>
    public static class UI_LoiterTime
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

            // Create a control for the loiter yaw
            SingleRowTextBox loiterYawRow = new SingleRowTextBox("8 shape yaw (deg):", (float.IsNaN(wp.p4) ? 0 : wp.p4), 0, 359, 10, false);
            // A NaN p4 means the 8 shape is off, and the yaw row then starts at 0.
            loiterYawRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam4(WaypointID, loiterYawRow.Value);
            };
            Controls.Add(loiterYawRow);

            SingleRowCheckBox useLoiterYaw = new SingleRowCheckBox("Loiter 8 shape:", "Enable", (float.IsNaN(wp.p4) ? false : true));
            useLoiterYaw.OnValueChanged += (sender, e) =>
            {
                // Turning the box off stores NaN in p4. Turning it on stores the yaw currently in
                // the row, so p4's NaN state is the only record of the enable flag.
                loiterYawRow.Visible = useLoiterYaw.IsChecked;
                MainView.Mission.ModifyParam4(WaypointID, useLoiterYaw.IsChecked ? loiterYawRow.Value : float.NaN);
            };
            // Add all the controls to the list of controls
            Controls.Add(useLoiterYaw);
            // The change handler runs only on edits, so the starting visibility has to be set
            // here.
            loiterYawRow.Visible = useLoiterYaw.IsChecked;

            // Create a control for the loiter radius
            SingleRowTextBox loiterRadiusRow = new SingleRowTextBox("Loiter radius (m):", (wp.p3==0?100:wp.p3), -1000, 1000, 10, false);
            // A stored p3 of 0 is shown as 100, and p3 is written only when the user edits the
            // row.
            loiterRadiusRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParams(WaypointID, float.NaN,float.NaN,loiterRadiusRow.Value);
            };

            // Create a control for the hold time
            SingleRowTextBox loiterTimeRow = new SingleRowTextBox("Hold (sec):", wp.p1, 0, 60000, 30, true);
            // Hold time is p1, from 0 to 60000 s in 30 s steps.
            loiterTimeRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParams(WaypointID, loiterTimeRow.Value);
            };

            // Add all the controls to the list of controls
            Controls.Add(loiterRadiusRow);
            Controls.Add(loiterTimeRow);
            return Controls.ToArray();
        }
    }
}
