/*
 * Builds the property rows for an unlimited loiter waypoint and hooks each row to write edits back
 * through MainView.Mission. The yaw row and its checkbox share wp.p4, where NaN means the 8-shape
 * option is off.
 */
using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    public static class UI_LoiterUnlim
    {
        public static Control[] GenerateControls(int WaypointID, Locationwp wp)
        {
            List<Control> Controls = new List<Control>();

            SingleRowTextBox loiterYawRow = new SingleRowTextBox("8 shape yaw (deg):", (float.IsNaN(wp.p4) ? 0 : wp.p4), 0, 359, 10, false);
            loiterYawRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam4(WaypointID, loiterYawRow.Value);
            };
            Controls.Add(loiterYawRow);

            SingleRowCheckBox useLoiterYaw = new SingleRowCheckBox("Loiter 8 shape:", "Enable", (float.IsNaN(wp.p4) ? false : true));
            useLoiterYaw.OnValueChanged += (sender, e) =>
                {
                    loiterYawRow.Visible = useLoiterYaw.IsChecked;
                    // Unchecking stores NaN in param 4, so the next rebuild starts with the box
                    // cleared and the yaw row hidden.
                    MainView.Mission.ModifyParam4(WaypointID, useLoiterYaw.IsChecked ? loiterYawRow.Value : float.NaN);
                };

            Controls.Add(useLoiterYaw);
            // Initial visibility is set here because the checkbox handler runs only on a change.
            loiterYawRow.Visible = useLoiterYaw.IsChecked;

            // A stored radius of 0 is shown as 100; negative values are accepted since
            // onlyPositive is false.
            SingleRowTextBox loiterRadiusRow = new SingleRowTextBox("Loiter radius (m):", (wp.p3==0?100:wp.p3), -1000, 1000, 10, false);
            loiterRadiusRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParams(WaypointID, float.NaN, float.NaN, loiterRadiusRow.Value);
            };

            Controls.Add(loiterRadiusRow);

            return Controls.ToArray();
        }
    }
}
