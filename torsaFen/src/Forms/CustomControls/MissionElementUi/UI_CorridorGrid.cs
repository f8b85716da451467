using torsaFen.SeldaTra;
using torsaFen.MissionStorage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// Static class to generate Corridor Grid UI controls with access to UI updates.
    /// </summary>
    public static class UI_CorridorGrid
    {
        /// <summary>
        /// Generates UI controls for the given corridor grid with access to UI updates.
        /// </summary>
        /// <param name="WaypointID">The ID of the waypoint.</param>
        /// <param name="cGrid">The corridor grid object.</param>
        /// <returns>An array of controls.</returns>
        public static Control[] GenerateControls(int WaypointID, CorridorMissionItem cGrid)
        {
            // Crear una lista para almacenar los controles
            List<Control> Controls = new List<Control>();

            // Crear un control para el espaciado del corredor
            SingleRowTextBox corridorSpacingRow = new SingleRowTextBox("Spacing (m):", (float)cGrid.Spacing, 1, 100000, 10, true);
            // An unparsable entry arrives as 0; the > 0 check keeps spacing from ever becoming 0.
            corridorSpacingRow.OnValueChanged += (sender, e) =>
            {
                if (corridorSpacingRow.Value > 0)
                {
                    cGrid.Spacing = corridorSpacingRow.Value;
                    cGrid.Update();
                    MainView._dockMap.GenerateFlightRoute();
                }
            };

            // Crear un control para la distancia de activación del corredor
            SingleRowTextBox corridorTriggerDistanceRow = new SingleRowTextBox("Trigger distance (m):", (float)cGrid.TrigDist, 1, 100000, 10, true);
            corridorTriggerDistanceRow.OnValueChanged += (sender, e) =>
            {
                cGrid.TrigDist = corridorTriggerDistanceRow.Value;
                cGrid.Update();
            };

            // Crear un control para el ancho del corredor
            SingleRowTextBox corridorWidthRow = new SingleRowTextBox("Width (m):", (float)cGrid.Width, 1, 100000, 10, true);
            corridorWidthRow.OnValueChanged += (sender, e) =>
            {
                cGrid.Width = corridorWidthRow.Value;
                cGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            // Crear un control para la distancia de giro del corredor
            SingleRowTextBox corridorTurnaroundRow = new SingleRowTextBox("Turnaround (m):", (float)cGrid.Overshoot, 0, 100000, 10, true);
            corridorTurnaroundRow.OnValueChanged += (sender, e) =>
            {
                cGrid.Overshoot = corridorTurnaroundRow.Value;
                cGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            // Crear un control para la velocidad del aire del corredor
            SingleRowTextBox corridorAirspeedRow = new SingleRowTextBox("Airspeed (m/s):", (float) cGrid.Airspeed, MainView.MissionMinAirspeed, 35, 1, true);
            corridorAirspeedRow.OnValueChanged += (sender, e) =>
            {
                cGrid.Airspeed = corridorAirspeedRow.Value;
            };

            // Crear un control para la configuración de la cámara
            UI_CameraSettings CameraSetting = new UI_CameraSettings(cGrid.Camera.focalLength, cGrid.Camera.sensorWidth, cGrid.Camera.sensorHeight);
            // Spacing and TrigDist are read back after UpdateCameraSettings, so the rows show the
            // values it leaves.
            CameraSetting.ValuesChanged += (sender, e) =>
            {
                cGrid.Camera.focalLength = ((UI_CameraSettings)sender).FocalLength;
                cGrid.Camera.sensorWidth = ((UI_CameraSettings)sender).SensorWidth;
                cGrid.Camera.sensorHeight = ((UI_CameraSettings)sender).SensorHeight;
                cGrid.UpdateCameraSettings();
                // Setting Value here only updates the box and raises no OnValueChanged, so these
                // two handlers do not run again.
                corridorSpacingRow.Value = (float)cGrid.Spacing;
                corridorTriggerDistanceRow.Value = (float)cGrid.TrigDist;
                cGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            // Set the camera preset parameter.
            SingleRowComboBox CameraPreset = new SingleRowComboBox(
                "Camera preset",
                cGrid.Camera.CameraPresetName.Length > 0 ? cGrid.Camera.CameraPresetName : "Not Set",
                torsaFen.SeldaTra.CameraPreset.getCameraPresets("xml_definitions\\CameraPresets.xml")
            );
            // An empty preset name is shown as "Not Set", which is not a preset item, so the box
            // starts with no selection.
            CameraPreset.OnValueChanged += (sender, e) =>
            {
                
                // The picked name is stored even when the lookup below yields no numbers.
                cGrid.Camera.CameraPresetName = CameraPreset.SelectedValue;
                Tuple<float, float, float> presetValues = torsaFen.SeldaTra.CameraPreset.getPresetByName(CameraPreset.SelectedValue, "xml_definitions\\CameraPresets.xml");
                // The camera values change only when all three preset values are numbers; a NaN in
                // any of them leaves them as they are.
                if (!float.IsNaN(presetValues.Item1) && !float.IsNaN(presetValues.Item2) && !float.IsNaN(presetValues.Item3))
                {
                    CameraSetting.FocalLength = presetValues.Item1;
                    CameraSetting.SensorWidth = presetValues.Item2;
                    CameraSetting.SensorHeight = presetValues.Item3;
                }
            };

            // Crear un control para seleccionar el tipo de corredor (grid/line)
            Panel corridorTypePanel = new Panel() { Dock = DockStyle.Top, Height = 27, Padding = new Padding(3) };
            // This row is built by hand with the same 27 px layout as SingleRowButton.BuildRow.
            corridorTypePanel.Controls.Add(
                new Label()
                {
                    Text = "Corridor type:",
                    AutoSize = true,
                    Location = new Point(6, 7)
                });
            CheckBox CorridorTypeCB = new CheckBox()
            {
                Checked = cGrid.isGrid,
                Dock = DockStyle.Right,
                Width = 110,
                Text = "Grid Mode"
            };
            corridorTypePanel.Controls.Add(CorridorTypeCB);
            CorridorTypeCB.CheckedChanged += (sender, e) =>
            {
                cGrid.isGrid = ((CheckBox)sender).Checked;
                cGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
                // Spacing can only be edited in grid mode.
                corridorSpacingRow.Enabled = CorridorTypeCB.Checked; // Habilitar/deshabilitar el espaciado en función del tipo de corredor
            };
            // CheckedChanged does not fire for the initial value, so the starting state is set
            // here.
            corridorSpacingRow.Enabled = CorridorTypeCB.Checked;

            // Montar un control para crear el botón "Swap start point"
            SingleRowButton corridorSwapStartPoint = new SingleRowButton("Swap start point",true);
            corridorSwapStartPoint.OnPressed += (sender, e) =>
            {
                cGrid.SwitchGridStartPoint();
                cGrid.Update();
                MainView._dockMap.GenerateFlightRoute();
            };

            // Agregar todos los controles a la lista de controles

            Controls.Add(CameraSetting);
            // The last control docked Top to a container sits highest, so if the caller adds them
            // in this order, spacing ends up first on screen.
            Controls.Add(CameraPreset);
            Controls.Add(corridorSwapStartPoint);

            Controls.Add(corridorTypePanel);
            Controls.Add(corridorAirspeedRow);
            Controls.Add(corridorTurnaroundRow);
            Controls.Add(corridorWidthRow);
            Controls.Add(corridorTriggerDistanceRow);
            Controls.Add(corridorSpacingRow);
            return Controls.ToArray();
        }
    }
}
