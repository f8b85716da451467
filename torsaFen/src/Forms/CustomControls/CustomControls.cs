/*
 * Two custom WinForms controls. InteractiveTextBox starts by showing an action button. Clicking
 * it, or stepping the value, swaps in a numeric text box flanked by decrease, increase and
 * optional reset buttons, and leaving the control swaps the button back. Every text change goes
 * through ValidateInput, which checks the characters, parses the text, matches it against a list
 * of allowed ranges and recolors the box; the same check gates every public event. SignalQuality
 * is a tool strip button that paints four signal bars from an RSSI reading scaled from 0..255, or
 * a red cross when no bar lights.
 */
namespace torsaFen.Forms.CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using System.Collections.Generic;
    using System.Linq;
        using DarkUI.Controls;
    using System.Globalization;

    public class InteractiveTextBox : UserControl
    {
        /// <summary>
        /// An inclusive interval; ValidateInput accepts a number if it lies inside at least one
        /// Range of the list.
        /// </summary>
        public struct Range { public float minValue; public float maxValue; }

        private bool _isInputActive = false; //activation state
        /// <summary>
        /// Must not be null, since ValidateInput enumerates it; an empty list makes every number
        /// fail the range check, while the exact text "NaN" still passes.
        /// </summary>
        private List<Range> _allowedRange;
        /// <summary>
        /// When set, stepping wraps the value around 0..360 instead of leaving it unbounded.
        /// </summary>
        private bool _isDegreesValue;
        private bool _useResetFunction;

        public List<Range> AllowedRange { get { return _allowedRange; } set { _allowedRange = value; } }
        /// <summary>
        /// ToggleAction runs only when the state actually changes, so assigning the same value
        /// again does not refocus the text box.
        /// </summary>
        public bool IsInputActive { get { return _isInputActive; } set { if (_isInputActive != value) { _isInputActive = value; ToggleAction(); } } }
        public bool IsDegreesValue { get { return _isDegreesValue; } set { _isDegreesValue = value; } }

        [Description("ActionText"), Category("Data")]
        public string ActionText { get { return BTN_Action.Text; } set { BTN_Action.Text = value; } }

        [Description("Increment"), Category("Data")]
        public float Increment { get { return _increment; } set { _increment = value; } }

        [Description("Value"), Category("Data")]
        public string Value { get { return TB_ValueInput.Text; } set { if (ValidateInput(value)) TB_ValueInput.Text = value; } }

        /// <summary>
        /// UpdateLayout reserves the reset button's width only while it is visible.
        /// </summary>
        public bool UseResetFunction { get { return _useResetFunction; } set { if (_useResetFunction != value) { _useResetFunction = value; BTN_ResetValue.Visible = _useResetFunction; } } }

        //events
        public event EventHandler OnValueChanged;
        /// <summary>
        /// Each raiser below re-validates the current text and stays silent when it fails, so
        /// subscribers only see text that passed ValidateInput at the moment of raising.
        /// </summary>
        protected void onValueChanged(EventArgs e) { if (ValidateInput(TB_ValueInput.Text)) OnValueChanged?.Invoke(this, e); }

        public event EventHandler OnMainButtonClicked;
        protected void onMainButtonClicked(EventArgs e) { if (ValidateInput(TB_ValueInput.Text)) OnMainButtonClicked?.Invoke(this, e); }

        public event EventHandler OnIncreaseClicked;
        protected void onIncreaseClicked(EventArgs e) { if (ValidateInput(TB_ValueInput.Text)) OnIncreaseClicked?.Invoke(this, e); }

        public event EventHandler OnDecreaseClicked;
        protected void onDecreaseClicked(EventArgs e) { if (ValidateInput(TB_ValueInput.Text)) OnDecreaseClicked?.Invoke(this, e); }

        public InteractiveTextBox()
        {
            // InitializeComponent must run first because HookEvents and ToggleAction use the child
            // controls it creates; ToggleAction then shows the action button, since input starts
            // inactive.
            InitializeComponent();
            HookEvents();
            ToggleAction();
            // The default single range spans every finite float, so only the character and parse
            // checks limit input until AllowedRange is replaced.
            _allowedRange = new List<Range>() { new Range() { minValue = float.MinValue, maxValue = float.MaxValue } };
        }
        /// <summary>
        /// Step used by both the increase and the decrease button.
        /// </summary>
        private float _increment = 5.0f;
        /// <summary>
        /// NaN means no default; reset then writes the literal "NaN", which ValidateInput accepts
        /// without further checks.
        /// </summary>
        public float DefaultValue = float.NaN;

        private void HookEvents()
        {
            // Layout is recomputed on every paint so the buttons follow the control's current
            // height.
            Paint += (object sender, PaintEventArgs e) => { UpdateLayout(); };
            // The text box is swapped in before the event is raised.
            BTN_Action.Click += (object sender, EventArgs e) => { IsInputActive = true; onMainButtonClicked(EventArgs.Empty); };
            Leave += (object sender, EventArgs e) => { IsInputActive = false; };
            // The result is ignored; the call is made for its recoloring side effect.
            TB_ValueInput.TextChanged += (object sender, EventArgs e) => { ValidateInput(TB_ValueInput.Text); };
            TB_ValueInput.KeyPress += new KeyPressEventHandler(this.InputField_KeyPress);
            BTN_DecreaseValue.Click += (object sender, EventArgs e) => { DecreaseValue(); };
            BTN_IncreaseValue.Click += (object sender, EventArgs e) => { IncreaseValue(); };
            BTN_ResetValue.Click += (object sender, EventArgs e) => {
                // Invariant culture keeps the dot separator that the parsers here expect.
                TB_ValueInput.Text = float.IsNaN(DefaultValue)?"NaN":DefaultValue.ToString(CultureInfo.InvariantCulture);
                onValueChanged(EventArgs.Empty);
            };
        }
        private void UpdateLayout()
        {
            // The three icon buttons are made square at the control's height.
            BTN_DecreaseValue.Width = this.Height;
            BTN_IncreaseValue.Width = this.Height;
            BTN_ResetValue.Width = this.Height;
            int resetWidth = BTN_ResetValue.Visible ? BTN_ResetValue.Width : 0;
            BTN_Action.Location = new Point(BTN_DecreaseValue.Width, 0);
            // The middle slot takes what remains, e.g. a 226x28 control with reset hidden gives
            // 226 - 28 - 28 = 170, or 142 with reset visible; button and text box share it since
            // only one is visible at a time.
            BTN_Action.Size = new Size(this.Width - BTN_DecreaseValue.Width - BTN_IncreaseValue.Width - resetWidth, this.Height);
            TB_ValueInput.Size = new Size(this.Width - BTN_DecreaseValue.Width - BTN_IncreaseValue.Width - resetWidth, this.Height);
            // Centers the text box vertically: a 28-high control and a 21-high box give (28 - 21)
            // * 0.5 = 3.5, truncated to 3.
            int paddingY = (int)((this.Height - TB_ValueInput.Height) * 0.5f );
            TB_ValueInput.Location = new Point(BTN_DecreaseValue.Width, paddingY);
        }

        public void SwitchIcons(bool isDayMode = false) {
            if (isDayMode) {
                BTN_IncreaseValue.BackgroundImage = Properties.Resources.plus_b;
                BTN_DecreaseValue.BackgroundImage = Properties.Resources.minus_b;
                BTN_ResetValue.BackgroundImage = Properties.Resources.reset_b;
            }
            else {
                BTN_IncreaseValue.BackgroundImage = Properties.Resources.plus;
                BTN_DecreaseValue.BackgroundImage = Properties.Resources.minus;
                BTN_ResetValue.BackgroundImage = Properties.Resources.reset;
            }
        }

        /// <summary>
        /// Exactly one of the action button and the text box is visible; focus moves to the box so
        /// typing can start at once.
        /// </summary>
        private void ToggleAction()
        {
            BTN_Action.Visible = !_isInputActive;
            TB_ValueInput.Visible = _isInputActive;
            if(TB_ValueInput.Visible) TB_ValueInput.Focus();
        }
        private void DecreaseValue()
        {
            try
            {
                // Commas become dots first; if parsing still fails, val is left at 0, so stepping
                // starts from zero.
                float.TryParse(TB_ValueInput.Text.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out float val);
                val -= _increment;
                // Wraps once below zero, e.g. 2 - 5 = -3 becomes 357.
                if (_isDegreesValue && val < 0.0f) val = 360.0f + val;
                TB_ValueInput.Text = val.ToString(CultureInfo.InvariantCulture);
                // The event fires only if the new text validates, but the text box is shown either
                // way.
                onDecreaseClicked(EventArgs.Empty);
                IsInputActive = true;
            }
            catch (Exception e)
            {
                MainView.log.Error("InteractiveTextBox: Decrease Action", e);
            }

        }
        private void IncreaseValue()
        {
            try
            {
                float.TryParse(TB_ValueInput.Text.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out float val);
                val += _increment;
                // Wraps once at or above 360, e.g. 358 + 5 = 363 becomes 3.
                if (_isDegreesValue && val >= 360.0f) val -= 360.0f;
                TB_ValueInput.Text = val.ToString(CultureInfo.InvariantCulture);
                onIncreaseClicked(EventArgs.Empty);
                IsInputActive = true;
            }
            catch (Exception e)
            {
                MainView.log.Error("InteractiveTextBox: Increase Action", e);
            }
        }
        private bool RegexCheck(string value)
        {
            bool result = false;
            // Counts characters other than digits, comma, dot and minus.
            int errs = Regex.Matches(value, @"[^0-9,.,.-]").Count;
            value = value.Replace(",", ".");
            // After commas become dots, more than two parts means more than one separator, e.g.
            // "1,2.3" splits into three and fails.
            int pts = value.Split('.').Length;
            if ((errs == 0) && (pts <= 2))
            {
                result = true;
            }
            return result;
        }
        private bool ValidateInput(string value)
        {
            // The length check makes this an exact match for "NaN".
            if (value.Contains("NaN") && value.Length == 3) return true; //NaN has been specifically set as default value, no need for verification
            if (!RegexCheck(value)) return false;  //characters not allowed

            float val;
            if (!float.TryParse(value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) return false;  //not a number
            // The earlier returns leave the colors untouched, so text with bad characters keeps
            // the box's last colors.
            int rcheck = 0;

            // The value passes if any range contains it, bounds included; e.g. ranges 0..10 and
            // 20..30 accept 25 but reject 15.
            foreach(Range r in _allowedRange)
            {
                if (val >= r.minValue && val <= r.maxValue) rcheck++;
            }

            if (rcheck == 0)
            {
                //#FF0000
                TB_ValueInput.BackColor = Color.Red;
                TB_ValueInput.ForeColor = Color.White;
                return false;   //Parameters are not in alloed range
            }
            else
            {
                TB_ValueInput.BackColor = Color.White;
                TB_ValueInput.ForeColor = Color.Black;
                return true;    //Input in range.. ready to use
            }
        }
        /// <summary>
        /// Filters typing only: digits, control keys, one dot and one leading minus pass; commas
        /// are rejected here even though the checks accept them in assigned text.
        /// </summary>
        private void InputField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // only allow one decimal point or minus
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.') && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
            if ((e.KeyChar == '.') && ((sender as TextBox).Text.IndexOf('.') > -1))
            {
                e.Handled = true;
            }
            if ((e.KeyChar == '-') && ((sender as TextBox).Text.IndexOf('-') > -1))
            {
                e.Handled = true;
            }
            // A minus is accepted only with the caret at the first position.
            if ((e.KeyChar == '-') && ((sender as TextBox).SelectionStart != 0))
            {
                e.Handled = true;
            }
            // Enter commits: it raises OnValueChanged if the text validates and is swallowed so it
            // is not typed into the box.
            if (e.KeyChar == '\r')
            {
                onValueChanged(EventArgs.Empty);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resource loads below are wrapped so that a missing image is only logged and the button
        /// is still created.
        /// </summary>
        private void InitializeComponent()
        {
            TB_ValueInput = new DarkTextBox();
            BTN_DecreaseValue = new Button();
            BTN_IncreaseValue = new Button();
            BTN_ResetValue = new Button();
            BTN_Action = new Button();
            SuspendLayout();
            // 
            // TB_ValueInput
            // 
            TB_ValueInput.BackColor = System.Drawing.Color.FromArgb(69, 73, 74);
            TB_ValueInput.BorderStyle = BorderStyle.FixedSingle;
            TB_ValueInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TB_ValueInput.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            TB_ValueInput.Location = new Point(52, 2);
            TB_ValueInput.Name = "TB_ValueInput";
            TB_ValueInput.Size = new Size(50, 21);
            TB_ValueInput.TabIndex = 4;
            TB_ValueInput.Text = "<value>";
            TB_ValueInput.TextAlign = HorizontalAlignment.Center;
            // 
            // BTN_DecreaseValue
            // 
            try { BTN_DecreaseValue.BackgroundImage = global::torsaFen.Properties.Resources.minus; }
            catch (Exception e) { MainView.log.Error("InteractiveTextBox: bad resources", e); }
            BTN_DecreaseValue.BackgroundImageLayout = ImageLayout.Stretch;
            BTN_DecreaseValue.Dock = DockStyle.Left;
            BTN_DecreaseValue.FlatAppearance.BorderSize = 0;
            BTN_DecreaseValue.FlatStyle = FlatStyle.Flat;
            BTN_DecreaseValue.Location = new Point(0, 0);
            BTN_DecreaseValue.Name = "BTN_DecreaseValue";
            BTN_DecreaseValue.Padding = new Padding(5);
            BTN_DecreaseValue.Size = new Size(28, 28);
            BTN_DecreaseValue.TabIndex = 6;
            // 
            // BTN_IncreaseValue
            // 
            try { BTN_IncreaseValue.BackgroundImage = global::torsaFen.Properties.Resources.plus; } catch (Exception e) { MainView.log.Error("InteractiveTextBox: bad resources", e); }
            BTN_IncreaseValue.BackgroundImageLayout = ImageLayout.Stretch;
            BTN_IncreaseValue.Dock = DockStyle.Right;
            BTN_IncreaseValue.FlatAppearance.BorderSize = 0;
            BTN_IncreaseValue.FlatStyle = FlatStyle.Flat;
            BTN_IncreaseValue.Location = new Point(192, 0);
            BTN_IncreaseValue.Name = "BTN_IncreaseValue";
            BTN_IncreaseValue.Padding = new Padding(5);
            BTN_IncreaseValue.Size = new Size(28, 28);
            BTN_IncreaseValue.TabIndex = 7;
            BTN_IncreaseValue.TextImageRelation = TextImageRelation.ImageAboveText;
            // 
            // BTN_ResetValue
            //
            try { BTN_ResetValue.BackgroundImage = global::torsaFen.Properties.Resources.reset; } catch (Exception e) { MainView.log.Error("InteractiveTextBox: bad resources", e); }
            BTN_ResetValue.BackgroundImageLayout = ImageLayout.Center;
            BTN_ResetValue.Dock = DockStyle.Right;
            BTN_ResetValue.FlatAppearance.BorderSize = 0;
            BTN_ResetValue.FlatStyle = FlatStyle.Flat;
            BTN_ResetValue.Location = new Point(192, 0);
            BTN_ResetValue.Name = "BTN_ResetValue";
            BTN_ResetValue.Padding = new Padding(5);
            BTN_ResetValue.Size = new Size(28, 28);
            BTN_ResetValue.TabIndex = 7;
            BTN_ResetValue.Visible = false;
            BTN_ResetValue.TextImageRelation = TextImageRelation.ImageAboveText;
            //
            // BTN_Action
            //
            BTN_Action.FlatAppearance.BorderSize = 0;
            BTN_Action.FlatStyle = FlatStyle.Flat;
            BTN_Action.Location = new Point(108, 2);
            BTN_Action.Name = "BTN_Action";
            BTN_Action.Size = new Size(90, 24);
            BTN_Action.TabIndex = 8;
            BTN_Action.Text = "<action>";
            BTN_Action.UseVisualStyleBackColor = true;
            // 
            // InteractiveTextBox
            // 
            Controls.Add(BTN_Action);
            Controls.Add(BTN_ResetValue);
            Controls.Add(BTN_IncreaseValue);
            Controls.Add(BTN_DecreaseValue);
            Controls.Add(TB_ValueInput);
            Name = "InteractiveTextBox";
            Size = new Size(226, 28);
            ResumeLayout(false);
            PerformLayout();
        }
        private DarkTextBox TB_ValueInput;
        private Button BTN_Action;
        private Button BTN_DecreaseValue;
        private Button BTN_IncreaseValue;
        private Button BTN_ResetValue;
    }

    public class SignalQuality : ToolStripButton
    {
        /// <summary>
        /// Raw signal strength; OnPaint reads it on a 0..255 scale.
        /// </summary>
        private int _RSSI;
        public int RSSI
        {
            get { return this._RSSI; }
            // Assigning does not repaint; the new value shows at the next paint.
            set { if (value != this._RSSI) { this._RSSI = value; } }
        }

        public int RssiPercent { get; set; }
        public int RemoteRssiPercent { get; set; }

        public SignalQuality()
        {
            this._RSSI = 0;
            RssiPercent = 0;
            RemoteRssiPercent = 0;
        }

        /// <summary>
        /// Draws four bars in a 22-pixel square centred in the button; bars with an index below
        /// treshold are lime and the rest gray, and their heights are 20, 40, 60 and 80 percent of
        /// the rectangle's Height.
        /// </summary>
        private void DrawIndicator(Graphics g, int treshold)
        {
            int paddingX = (int)Math.Floor(Math.Abs(this.Width - 22) * 0.5f);
            int paddingY = (int)Math.Floor(Math.Abs(this.Height - 22) * 0.5f);
            // Width and Height here hold 22 plus the padding and serve as the right and bottom
            // coordinates, e.g. a 30x30 button gives padding 4 and bars based at y = 26.
            Rectangle size = new Rectangle(paddingX, paddingY, 22 + paddingX, 22 + paddingY);
            Pen pen_default = new Pen(Color.Gray, 4f);
            Pen pen_active = new Pen(Color.Lime, 4f);
            for (int i = 0; i < 4; i++)
            {
                int rx = ((int)Math.Round(size.Width * 0.25f * i)) + 2;
                if (i < treshold)
                    g.DrawLine(pen_active, rx + size.X, size.Height, rx + size.X, size.Height - (size.Height * 0.2f) * (i + 1));
                else
                    g.DrawLine(pen_default, rx + size.X, size.Height, rx + size.X, size.Height - (size.Height * 0.2f) * (i + 1));
            }
            pen_default.Dispose();
            pen_active.Dispose();

            // With no lit bar, a red cross is drawn over the indicator, inset by 5 pixels.
            if (treshold <= 0)
            {
                int margin = 5;
                Pen pen_cross = new Pen(Color.Red, 2f);
                g.DrawLine(pen_cross, size.X + margin, size.Y + margin, size.Width - margin, size.Height - margin);
                g.DrawLine(pen_cross, size.Width - margin, size.Y + margin, size.X + margin, size.Height - margin);
                pen_cross.Dispose();
            }
        }
        /// <summary>
        /// Writes two lines of white text at x = 30, at y = 2 and y = 14.
        /// </summary>
        private void DrawTextInfo(Graphics g, string textLine1, string textLine2)
        {
            Font font = new Font("Arial", 7.5f);
            g.DrawString(textLine1, font, new SolidBrush(Color.White), 30, 2);
            g.DrawString(textLine2, font, new SolidBrush(Color.White), 30, 14);
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Scales RSSI to a whole percent, then to quarters: 128 gives 50% and 2 bars, 30 gives
            // 12% and 0 bars (the cross), 255 gives 4; values outside 0..255 give counts below 0
            // or above 4, which draw the cross or all four bars.
            int treshold = ((int)Math.Round((((int)Math.Round((double)(this._RSSI / 255f) * 100) / 25f))));
            this.DrawIndicator(g, treshold);
        }
    }
}
