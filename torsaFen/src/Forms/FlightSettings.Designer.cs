namespace torsaFen.Forms
{
    partial class FlightSettings
    {
        private System.Windows.Forms.GroupBox groupBox6;
        private DarkUI.Controls.DarkTextBox TB_CruiseAirspeed;
        private DarkUI.Controls.DarkButton BTN_Apply;
        private DarkUI.Controls.DarkButton BTN_Close;
        private DarkUI.Controls.DarkLabel darkLabel8;

        private void InitializeComponent()
        {
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.TB_CruiseAirspeed = new DarkUI.Controls.DarkTextBox();
            this.darkLabel8 = new DarkUI.Controls.DarkLabel();
            this.BTN_Apply = new DarkUI.Controls.DarkButton();
            this.BTN_Close = new DarkUI.Controls.DarkButton();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.TB_CruiseAirspeed);
            this.groupBox6.Controls.Add(this.darkLabel8);
            this.groupBox6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox6.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox6.Location = new System.Drawing.Point(12, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(322, 58);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Default airspeed settings";
            // 
            // TB_CruiseAirspeed
            // 
            this.TB_CruiseAirspeed.BackColor = System.Drawing.Color.FromArgb(69, 73, 74);
            this.TB_CruiseAirspeed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_CruiseAirspeed.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.TB_CruiseAirspeed.Location = new System.Drawing.Point(196, 24);
            this.TB_CruiseAirspeed.Name = "TB_CruiseAirspeed";
            this.TB_CruiseAirspeed.Size = new System.Drawing.Size(121, 20);
            this.TB_CruiseAirspeed.TabIndex = 23;
            // 
            // darkLabel8
            // 
            this.darkLabel8.AutoSize = true;
            this.darkLabel8.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.darkLabel8.Location = new System.Drawing.Point(6, 26);
            this.darkLabel8.Name = "darkLabel8";
            this.darkLabel8.Size = new System.Drawing.Size(149, 13);
            this.darkLabel8.TabIndex = 22;
            this.darkLabel8.Text = "Mission cruise airspeed  (m/s):";
            // 
            // BTN_Apply
            // 
            this.BTN_Apply.Location = new System.Drawing.Point(58, 88);
            this.BTN_Apply.Name = "BTN_Apply";
            this.BTN_Apply.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Apply.Size = new System.Drawing.Size(102, 27);
            this.BTN_Apply.TabIndex = 9;
            this.BTN_Apply.Text = "Apply Settings";
            // 
            // BTN_Close
            // 
            this.BTN_Close.Location = new System.Drawing.Point(178, 88);
            this.BTN_Close.Name = "BTN_Close";
            this.BTN_Close.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Close.Size = new System.Drawing.Size(102, 27);
            this.BTN_Close.TabIndex = 10;
            this.BTN_Close.Text = "Close";
            // 
            // FlightSettings
            // 
            this.ClientSize = new System.Drawing.Size(349, 119);
            this.Controls.Add(this.BTN_Apply);
            this.Controls.Add(this.BTN_Close);
            this.Controls.Add(this.groupBox6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FlightSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "FlightSettings";
            this.Text = "Flight settings";
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
