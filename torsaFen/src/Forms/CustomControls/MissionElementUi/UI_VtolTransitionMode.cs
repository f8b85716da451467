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
            if (wp.p1 == 3)
            {
                modeString = "Copter mode";
            }
            else if (wp.p1 == 4)
            {
                modeString = "Airplane mode";
            } else
            {
                modeString = "Unknown mode";
            }

            var transitionModeRow = new SingleRowComboBox("Mode:", modeString, new[] { "Copter mode", "Airplane mode" });
            transitionModeRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                MainView.Mission.ModifyParam1(WaypointID, transitionModeRow.SelectedIndex + 3);
            };
            con.Add(transitionModeRow);

            return con.ToArray();
        }
    }


}
