namespace torsaFen.Forms.CustomControls
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using DarkUI.Controls;

    /// <summary>
    /// Numeric text box with − and + buttons. The typed value is taken on Enter or when the box is left; values are
    /// kept within MinValue..MaxValue (and ≥ 0 with OnlyPositive). OnValueChanged reports the user's changes only.
    /// </summary>
    public class CustomTextBox : UserControl
    {
        /// <summary>
        /// Last accepted text; invalid entries fall back to it.
        /// </summary>
        private string _committed = "0";

        public float MinValue { get; set; } = float.MinValue;
        public float MaxValue { get; set; } = float.MaxValue;
        public float Increment { get; set; } = 1;
        public bool OnlyPositive { get; set; }

        public string Value
        {
            get { return TB_Value.Text; }
            // Setting Value from code also updates the committed text and raises no event.
            set { TB_Value.Text = value; _committed = value; }
        }

        public event EventHandler OnValueChanged;

        public Button BTN_Decrease;
        public Button BTN_Increase;
        private DarkTextBox TB_Value;

        public CustomTextBox()
        {
            InitializeComponent();
            // If the text does not parse, the step is dropped and the committed value is used
            // instead. For example, "abc" with "3" committed stays 3.
            BTN_Decrease.Click += (sender, e) => Commit(Parse(TB_Value.Text) - Increment);
            BTN_Increase.Click += (sender, e) => Commit(Parse(TB_Value.Text) + Increment);
            TB_Value.KeyPress += InputField_KeyPress;
            // Only changed text is committed, so tabbing through raises no event.
            TB_Value.Leave += (sender, e) => { if (TB_Value.Text != _committed) CommitText(); };
        }

        private float Parse(string text)
        {
            float value;
            return float.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.NaN;
        }

        private void CommitText()
        {
            float value = Parse(TB_Value.Text);
            if (float.IsNaN(value))
            {
                TB_Value.Text = _committed; // not a number: back to the last value
                return;
            }
            Commit(value);
        }

        private void Commit(float value)
        {
            if (float.IsNaN(value))
            {
                value = Parse(_committed);
            }
            // OnlyPositive lifts the lower bound to at least 0; for example, a MinValue of -10
            // becomes 0.
            value = Math.Min(MaxValue, Math.Max(OnlyPositive ? Math.Max(0, MinValue) : MinValue, value));
            Value = value.ToString(CultureInfo.InvariantCulture);
            // The event is raised on every commit, even when clamping leaves the value unchanged.
            OnValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void InputField_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                CommitText();
                e.Handled = true;
                return;
            }
            // A minus is allowed only at the start, only once, and never with OnlyPositive.
            bool minus = e.KeyChar == '-' && !OnlyPositive && TB_Value.SelectionStart == 0 && TB_Value.Text.IndexOf('-') < 0;
            bool point = e.KeyChar == '.' && TB_Value.Text.IndexOf('.') < 0;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !minus && !point)
            {
                e.Handled = true;
            }
        }

        private void InitializeComponent()
        {
            TB_Value = new DarkTextBox();
            BTN_Decrease = new Button();
            BTN_Increase = new Button();
            SuspendLayout();
            // 
            // TB_Value
            // 
            TB_Value.BackColor = System.Drawing.Color.FromArgb(69, 73, 74);
            TB_Value.BorderStyle = BorderStyle.FixedSingle;
            TB_Value.Dock = DockStyle.Fill;
            TB_Value.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            TB_Value.Name = "TB_Value";
            TB_Value.Text = "0";
            TB_Value.TextAlign = HorizontalAlignment.Center;
            // 
            // BTN_Decrease
            // 
            BTN_Decrease.BackgroundImage = global::torsaFen.Properties.Resources.minus;
            BTN_Decrease.BackgroundImageLayout = ImageLayout.Zoom;
            BTN_Decrease.Dock = DockStyle.Left;
            BTN_Decrease.FlatAppearance.BorderSize = 0;
            BTN_Decrease.FlatStyle = FlatStyle.Flat;
            BTN_Decrease.Name = "BTN_Decrease";
            BTN_Decrease.Size = new System.Drawing.Size(21, 21);
            // 
            // BTN_Increase
            // 
            BTN_Increase.BackgroundImage = global::torsaFen.Properties.Resources.plus;
            BTN_Increase.BackgroundImageLayout = ImageLayout.Zoom;
            BTN_Increase.Dock = DockStyle.Right;
            BTN_Increase.FlatAppearance.BorderSize = 0;
            BTN_Increase.FlatStyle = FlatStyle.Flat;
            BTN_Increase.Name = "BTN_Increase";
            BTN_Increase.Size = new System.Drawing.Size(21, 21);
            // 
            // CustomTextBox
            // 
            Controls.Add(TB_Value);
            Controls.Add(BTN_Increase);
            Controls.Add(BTN_Decrease);
            Name = "CustomTextBox";
            Size = new System.Drawing.Size(110, 21);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
