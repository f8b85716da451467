using System;
using System.Globalization;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// UserControl representing a single row with a numeric textbox.
    /// </summary>
    public class SingleRowTextBox : UserControl
    {
        private string _labelText;
        private float _value;
        private float _minValue;
        private float _maxValue;
        private float _increment;
        private bool _onlyPositive;
        private CustomTextBox inputTextBox;

        /// <summary>
        /// Event triggered when the value of the textbox is changed.
        /// </summary>
        public event EventHandler OnValueChanged;

        /// <summary>
        /// Event triggering method for OnValueChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void onValueChanged(EventArgs e)
        {
            // Copying to a local keeps the call valid if the last handler unsubscribes between the
            // null check and the call.
            EventHandler handler = OnValueChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Gets or sets the label text.
        /// </summary>
        public string LabelText
        {
            get { return _labelText; }
            set 
            {
                if (_labelText != value)
                {
                    _labelText = value;
                    // A rebuild creates a new CustomTextBox, so only handlers on this control's
                    // OnValueChanged survive a label change.
                    BuildInterface();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public float Value
        {
            get { return _value; }
            set 
            {
                // This setter updates the box but never raises OnValueChanged itself.
                if (_value != value)
                {
                    _value = value;
                    if (inputTextBox != null)
                    {
                        // The invariant culture matches the parse in BuildInterface, so 2.5 is
                        // written and read back as "2.5" whatever the user's locale.
                        inputTextBox.Value = _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public float MinValue
        {
            get { return _minValue; }
            set 
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    if (inputTextBox != null)
                    {
                        inputTextBox.MinValue = _minValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public float MaxValue
        {
            get { return _maxValue; }
            set 
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    if (inputTextBox != null)
                    {
                        inputTextBox.MaxValue = _maxValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the increment value.
        /// </summary>
        public float Increment
        {
            get { return _increment; }
            set 
            {
                if (_increment != value)
                {
                    _increment = value;
                    if (inputTextBox != null)
                    {
                        inputTextBox.Increment = _increment;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether only positive values are allowed.
        /// </summary>
        public bool OnlyPositive
        {
            get { return _onlyPositive; }
            set 
            {
                if (_onlyPositive != value)
                {
                    _onlyPositive = value;
                    if (inputTextBox != null)
                    {
                        inputTextBox.OnlyPositive = _onlyPositive;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the SingleRowTextBox class with the specified parameters.
        /// </summary>
        /// <param name="labelText">Text for the label.</param>
        /// <param name="value">Value for the textbox.</param>
        /// <param name="minValue">Minimum value for the textbox.</param>
        /// <param name="maxValue">Maximum value for the textbox.</param>
        /// <param name="increment">Increment value for the textbox.</param>
        /// <param name="onlyPositive">Flag indicating whether only positive values are allowed or not.</param>
        public SingleRowTextBox(string labelText, int value, int minValue, int maxValue, int increment = 1, bool onlyPositive = false)
        {
            // The int overload widens its arguments, so value 3 becomes 3f.
            InitializeComponent();

            this._labelText = labelText;
            this._value = value;
            this._minValue = minValue;
            this._maxValue = maxValue;
            this._increment = increment;
            this._onlyPositive = onlyPositive;
            BuildInterface();
        }
        public SingleRowTextBox(string labelText, float value, float minValue, float maxValue, float increment = 1, bool onlyPositive = false)
        {
            InitializeComponent();

            this._labelText = labelText;
            this._value = value;
            this._minValue = minValue;
            this._maxValue = maxValue;
            this._increment = increment;
            this._onlyPositive = onlyPositive;
            BuildInterface();
        }

        /// <summary>
        /// Builds the interface.
        /// </summary>
        private void BuildInterface()
        {
            // Clearing drops the previous row, so a rebuild never stacks a second panel.
            if (this.Controls.Count > 0)
            {
                this.Controls.Clear();
            }

            this.Width = 270;
            this.Dock = DockStyle.Top;

            Panel pn = new Panel() { Dock = DockStyle.Top, Height = 27, Padding = new Padding(3) };
            pn.Controls.Add(
                new Label()
                {
                    Text = _labelText,
                    AutoSize = true,
                    Location = new System.Drawing.Point(6, 7)
                });

            inputTextBox = new CustomTextBox()
            {
                MinValue = this._minValue,
                MaxValue = this._maxValue,
                Increment = this._increment,
                Dock = DockStyle.Right,
                Width = 110,
                OnlyPositive = this._onlyPositive,
                Value = _value.ToString(System.Globalization.CultureInfo.InvariantCulture)
            };
            inputTextBox.OnValueChanged += (sender, e) =>
            {
                // NumberStyles.Any also takes separators and exponents, so "1,000" gives 1000.
                // Unparsable text gives 0 and still raises the event.
                float.TryParse(inputTextBox.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out float value);
                // The field is set directly rather than through Value, so the text box is not
                // rewritten while the user edits it.
                _value = value;
                onValueChanged(EventArgs.Empty);
            };

            pn.Controls.Add(inputTextBox);

            this.Controls.Add(pn);
            this.Height = pn.Height;

        }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SingleRowControl
            // 
            this.Name = "SingleRowControl";
            this.Size = new System.Drawing.Size(195, 49);
            this.ResumeLayout(false);

        }

    }
}
