using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;


namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate "do_change_speed" UI controls with access to UI updates.
    /// </summary>
    public static class UI_DoChangeSpeed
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

            // Create a control for the airspeed
            SingleRowTextBox changeAirspeedRow = new SingleRowTextBox("Airspeed (m/s):", wp.p2, MainView.MissionMinAirspeed, 35, 1, true);
            // MissionMinAirspeed is read once, when the row is built. Changing it later does not
            // move this row's lower bound.
            changeAirspeedRow.OnValueChanged += (sender, e) =>
            {
                // p1 is written as 0 on every edit, so whatever value p1 held before is replaced.
                MainView.Mission.ModifyParams(WaypointID, 0, changeAirspeedRow.Value); // p1 es el tipo atributo a cambiar: 0:Airspeed, 1:GroundSpeed
            };

            // Add all the controls to the list of controls
            Controls.Add(changeAirspeedRow);

            return Controls.ToArray();
        }
    }
}
