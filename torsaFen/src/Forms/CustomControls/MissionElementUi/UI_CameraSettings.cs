using System;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// UserControl representing the camera settings.
    /// </summary>
    public class UI_CameraSettings : UserControl
    {
        private float _focalLength; // Can be lens focal length / gimbal focal length
        private float _sensorWidth; // Camera sensor width
        private float _sensorHeight; // Camera sensor height
        private SingleRowTextBox focalLengthRow;
        private SingleRowTextBox sensorWidthRow;
        private SingleRowTextBox sensorHeightRow;
        /// <summary>
        /// Event triggered when the values of the camera settings are changed.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Event triggering method for ValuesChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void onValuesChanged(EventArgs e)
        {
            // Copying to a local means a subscriber removed between the null check and the call
            // cannot cause a null reference.
            EventHandler handler = ValuesChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Gets or sets the focal length of the camera.
        /// </summary>
        public float FocalLength
        {
            get { return _focalLength; }
            set
            {
                // The row handlers write back into these properties, and the setters write into
                // the rows. This equality check ends that round trip once both hold the same
                // value.
                if (this._focalLength != value)
                {
                    _focalLength = value;
                    focalLengthRow.Value = value;
                    onValuesChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sensor width of the camera.
        /// </summary>
        public float SensorWidth
        {
            get { return _sensorWidth; }
            set
            {
                if (this._sensorWidth != value)
                {
                    _sensorWidth = value;
                    sensorWidthRow.Value = value;
                    onValuesChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sensor height of the camera.
        /// </summary>
        public float SensorHeight
        {
            get { return _sensorHeight; }
            set
            {
                if (this._sensorHeight != value)
                {
                    _sensorHeight = value;
                    sensorHeightRow.Value = value;
                    onValuesChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// UserControl representing the camera settings.
        /// </summary>
        public UI_CameraSettings(float focalLength = 5, float sensorWidth = 6.16f, float sensorHeight = 4.62f)
        {
            // Fields are assigned directly, not through the properties, because the rows do not
            // exist yet. The setters would dereference null rows and raise ValuesChanged during
            // construction.
            InitializeComponent();
            this._focalLength = focalLength;
            this._sensorWidth = sensorWidth;
            this._sensorHeight = sensorHeight;
            // Must run after the fields are set so each row starts with the constructor values,
            // e.g. 5, 6.16 and 4.62 by default.
            BuildInterface();
        }

        /// <summary>
        /// Builds the interface.
        /// </summary>
        private void BuildInterface()
        {
            // If rows were already added, a second build would duplicate them, so it returns
            // early.
            if (this.Controls.Count > 0)
                return;

            this.Width = 270;
            this.Dock = DockStyle.Top;

            focalLengthRow = new SingleRowTextBox("Focal length (mm):", _focalLength, 1, 10000, 1, true);
            focalLengthRow.OnValueChanged += (sender, e) =>
            {
                // Typing in a row goes through the property, so ValuesChanged fires for UI edits
                // as well as code edits.
                FocalLength = focalLengthRow.Value;
            };

            sensorWidthRow = new SingleRowTextBox("Sensor width (mm):", _sensorWidth, 1, 100, 1, true);
            sensorWidthRow.OnValueChanged += (sender, e) =>
            {
                SensorWidth = sensorWidthRow.Value;
            };

            sensorHeightRow = new SingleRowTextBox("Sensor height (mm):", _sensorHeight, 1, 100, 1, true);
            sensorHeightRow.OnValueChanged += (sender, e) =>
            {
                SensorHeight = sensorHeightRow.Value;
            };

            this.Controls.Add(sensorHeightRow);
            this.Controls.Add(sensorWidthRow);
            this.Controls.Add(focalLengthRow);

            // The control is sized to fit its rows exactly, e.g. three 30 px rows give a height of
            // 90.
            this.Height = 0;
            foreach (Control c in this.Controls)
                this.Height += c.Height;
        }
        
        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UI_CameraSettings
            // 
            this.Name = "CameraSettingsUi";
            this.Size = new System.Drawing.Size(221, 144);
            this.ResumeLayout(false);

        }
    }
}
