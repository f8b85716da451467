using Utilities;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Land Mode UI controls with access to UI updates.
    /// </summary>
    public static class UI_LandMode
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

            // The box is checked only when p1 is exactly 1. Any other stored value shows
            // unchecked, and an edit writes back only 0 or 1.
            SingleRowCheckBox landModeRow = new SingleRowCheckBox("Continue mission?","", (wp.p1 == 1) ? true : false);
            landModeRow.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam1(WaypointID, landModeRow.IsChecked ? (float)1 : (float)0);
            };
            // p2 follows the same rule: exactly 1 shows checked, and edits store only 0 or 1.
            SingleRowCheckBox landAtTakeoff = new SingleRowCheckBox("Land at Takeoff","", (wp.p2 == 1) ? true : false);
            landAtTakeoff.OnValueChanged += (sender, e) =>
            {
                MainView.Mission.ModifyParam2(WaypointID, landAtTakeoff.IsChecked ? (float)1 : (float)0);
            };
            SingleRowButton LandPositionhBtn = new SingleRowButton("Set at UAV position", true);
            LandPositionhBtn.OnPressed += (sender, e) =>
            {
                // The waypoint moves only if the link is open, the vehicle is disarmed and both
                // coordinates are nonzero. A zero latitude or longitude is taken as no position,
                // and the press then does nothing.
                if ((MainView.MavInterface.BaseStream.IsOpen == true) 
                    && (MainView.MavInterface.MAV.cs.IsVehicleArmed == false) 
                    && (MainView.MavInterface.MAV.cs.VehicleLatitude != 0.0d) 
                    && (MainView.MavInterface.MAV.cs.VehicleLongitude != 0.0d))
                {
                    // The horizontal position comes from the vehicle, but the altitude is kept
                    // from wp.alt.
                    MainView.Mission.ModifyPosition(WaypointID, new PointLatLngAlt(MainView.MavInterface.MAV.cs.VehicleLatitude, MainView.MavInterface.MAV.cs.VehicleLongitude, wp.alt), true);
                }
            };
            Controls.Add(LandPositionhBtn);           
            Controls.Add(landAtTakeoff);
            Controls.Add(landModeRow);
            return Controls.ToArray();
        }
    }
}
