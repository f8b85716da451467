/*
 * Builds the editing rows for one survey grid mission item and wires each one to write its value
 * back into the shared SurveyMissionItem. Most handlers then call sGrid.Update() and ask the map
 * dock to regenerate the flight route, so an edit shows on the map at once. The airspeed row is
 * the exception and only stores its value. The camera settings control and the preset combo box
 * work as a pair: a preset fills in the camera values, and a camera change refreshes the spacing
 * and trigger rows from the grid.
 */
using torsaFen.Forms.CustomControls.MissionElementUi;
using torsaFen.MissionStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    public static class UI_SurveyGrid
    {
        public static Control[] GenerateControls(int WaypointID, SurveyMissionItem sGrid)
        {
            List<Control> con = new List<Control>();


            // The handler copies the row's value into the grid, rebuilds the grid with Update, and
            // then regenerates the route.
            var surveyAngleRow = new SingleRowTextBox("Angle (deg):", (float)sGrid.Angle, 0, 359, 10, false);
            surveyAngleRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                sGrid.Angle = surveyAngleRow.Value;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            var surveySpacingRow = new SingleRowTextBox("Spacing (m):", (float)sGrid.Spacing, 1, 100000, 10, true);
            surveySpacingRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                // A spacing of zero or less is ignored, leaving the grid and route untouched; the
                // other rows apply their values without such a check.
                if (surveySpacingRow.Value > 0)
                {
                    sGrid.Spacing = surveySpacingRow.Value;
                    sGrid.Update();
                    MainView._dockMap.GenerateFlightRoute();
                }
            };


            var surveyTriggerDistanceRow = new SingleRowTextBox("Trigger distance (m):", (float)sGrid.TrigDist, 1, 100000, 10, true);
            surveyTriggerDistanceRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                sGrid.TrigDist = surveyTriggerDistanceRow.Value;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            var surveyTurnaroundDistanceRow = new SingleRowTextBox("Turnaround (m):", (float)sGrid.Overshoot, 1, 100000, 10, true);
            surveyTurnaroundDistanceRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                sGrid.Overshoot = surveyTurnaroundDistanceRow.Value;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            var surveyAirspeedRow = new SingleRowTextBox("Airspeed (m/s):", (float)sGrid.Airspeed, MainView.MissionMinAirspeed, 35, 1, true);
            surveyAirspeedRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                // Only the stored value changes here; neither the grid nor the flight route is
                // rebuilt.
                sGrid.Airspeed = surveyAirspeedRow.Value;
            };

            var surveySeparationRow = new SingleRowTextBox("Lane separation:", sGrid.LaneSeparation, 0, 30, 1, true);
            surveySeparationRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                // The float value is truncated by the cast, so 2.9 is stored as 2.
                sGrid.LaneSeparation = (int)surveySeparationRow.Value;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            // Seeded from the grid's current camera so the control opens with this item's own
            // values.
            var CameraSetting = new UI_CameraSettings(sGrid.Camera.focalLength, sGrid.Camera.sensorWidth, sGrid.Camera.sensorHeight);
            CameraSetting.ValuesChanged += (object sender, EventArgs e) =>
            {
                sGrid.Camera.focalLength = (sender as UI_CameraSettings).FocalLength;
                sGrid.Camera.sensorWidth = (sender as UI_CameraSettings).SensorWidth;
                sGrid.Camera.sensorHeight = (sender as UI_CameraSettings).SensorHeight;
                // Spacing and TrigDist are read back after UpdateCameraSettings, so the spacing
                // and trigger rows show whatever that call leaves in them.
                sGrid.UpdateCameraSettings();
                surveySpacingRow.Value = (float)sGrid.Spacing;
                surveyTriggerDistanceRow.Value = (float)sGrid.TrigDist;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

          
            // An empty preset name is shown as "Not Set". The list of choices comes from the same
            // XML file that the change handler reads.
            var CameraPreset = new SingleRowComboBox("Camera preset", sGrid.Camera.CameraPresetName.Length > 0 ? sGrid.Camera.CameraPresetName : "Not Set",
               SeldaTra.CameraPreset.getCameraPresets("xml_definitions\\CameraPresets.xml"));

            CameraPreset.OnValueChanged += (object sender, EventArgs e) =>
            {
                // The name is stored even if the lookup fails. The camera values change only when
                // none of the three preset values is NaN.
                sGrid.Camera.CameraPresetName = CameraPreset.SelectedValue;
                var CamParams = SeldaTra.CameraPreset.getPresetByName(CameraPreset.SelectedValue, "xml_definitions\\CameraPresets.xml");
                if (!(float.IsNaN(CamParams.Item1) ) && !(float.IsNaN(CamParams.Item2)) && !(float.IsNaN(CamParams.Item3)))
                {
                    //Update number boxes
                    CameraSetting.FocalLength = CamParams.Item1;
                    CameraSetting.SensorWidth = CamParams.Item2;
                    CameraSetting.SensorHeight = CamParams.Item3;
                }

            };

            var swapStartPointButton = new SingleRowButton("Swap start point", true);
            swapStartPointButton.OnPressed += (object sender, EventArgs e) =>
            {
                // The start point is switched before Update so that the rebuilt grid and route
                // begin from the new start point.
                sGrid.SwitchGridStartPoint();
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            var FootprintDrawRow = new SingleRowCheckBox("Helper: ", "Draw footprints", sGrid.CalculateFootPrints);
            FootprintDrawRow.OnValueChanged += (object sender, EventArgs e) =>
            {
                // The flag takes effect in the following Update, which is why the grid is rebuilt
                // here.
                sGrid.CalculateFootPrints = FootprintDrawRow.IsChecked;
                sGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            con.Add(CameraSetting);
            con.Add(CameraPreset);
            con.Add(FootprintDrawRow);
            con.Add(swapStartPointButton);
            con.Add(surveySeparationRow);
            con.Add(surveyAirspeedRow);
            con.Add(surveyTurnaroundDistanceRow);
            con.Add(surveyTriggerDistanceRow);
            con.Add(surveySpacingRow);
            con.Add(surveyAngleRow);

            return con.ToArray();
        }


    }
}
