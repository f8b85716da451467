/*
 * Builds a single combo box row that shows and sets the VTOL transition state stored in a
 * waypoint's first parameter. p1 is mapped to a label for display. A selection is written back
 * through the mission by adding the selected index to the multicopter state value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    public static class UI_VtolTransitionMode
    {
        public static Control[] GenerateControls(int WaypointID, Locationwp wp)

        {
            List<Control> con = new List<Control>();

            string modeString = "";
            if (wp.p1 == (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC)
            {
                modeString = "Copter mode";
            }
            else if (wp.p1 == (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_FW)
            {
                modeString = "Airplane mode";
            } else
            {
                // Any p1 that is neither state shows "Unknown mode", which is not one of the two
                // choices.
                modeString = "Unknown mode";
            }

            var transitionModeRow = new SingleRowComboBox("Mode:", modeString, new[] { "Copter mode", "Airplane mode" });
            transitionModeRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                // Index 0 gives VTOL_STATE_MC and index 1 gives VTOL_STATE_MC + 1, which is
                // VTOL_STATE_FW in MAVLink's numbering. This relies on the two choices keeping
                // their order.
                MainView.Mission.ModifyParam1(WaypointID, transitionModeRow.SelectedIndex + (int)MAVLink.MAV_VTOL_STATE.VTOL_STATE_MC);
            };
            con.Add(transitionModeRow);

            return con.ToArray();
        }
    }


}
