namespace torsaFen.Forms
{
    partial class SafetyConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LowBatteryOption_4 = new DarkUI.Controls.DarkRadioButton();
            this.LowBatteryOption_3 = new DarkUI.Controls.DarkRadioButton();
            this.LowBatteryOption_2 = new DarkUI.Controls.DarkRadioButton();
            this.LowBatteryOption_1 = new DarkUI.Controls.DarkRadioButton();
            this.TB_BatteryEmergency = new DarkUI.Controls.DarkTextBox();
            this.TB_BatteryFailsafe = new DarkUI.Controls.DarkTextBox();
            this.TB_BatteryWarn = new DarkUI.Controls.DarkTextBox();
            this.darkLabel4 = new DarkUI.Controls.DarkLabel();
            this.darkLabel3 = new DarkUI.Controls.DarkLabel();
            this.darkLabel2 = new DarkUI.Controls.DarkLabel();
            this.ToolTipIcon_3 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_4 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_6 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_5 = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RCLossOption_4 = new DarkUI.Controls.DarkRadioButton();
            this.RCLossOption_3 = new DarkUI.Controls.DarkRadioButton();
            this.RCLossOption_2 = new DarkUI.Controls.DarkRadioButton();
            this.TB_RcLossTimeout = new DarkUI.Controls.DarkTextBox();
            this.darkLabel6 = new DarkUI.Controls.DarkLabel();
            this.RCLossOption_1 = new DarkUI.Controls.DarkRadioButton();
            this.ToolTipIcon_7 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_8 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_10 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_9 = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.TelemetryLossOption_4 = new DarkUI.Controls.DarkRadioButton();
            this.TelemetryLossOption_3 = new DarkUI.Controls.DarkRadioButton();
            this.TelemetryLossOption_2 = new DarkUI.Controls.DarkRadioButton();
            this.TelemetryLossOption_1 = new DarkUI.Controls.DarkRadioButton();
            this.ToolTipIcon_14 = new System.Windows.Forms.PictureBox();
            this.TB_DataLinkLossTimeout = new DarkUI.Controls.DarkTextBox();
            this.ToolTipIcon_13 = new System.Windows.Forms.PictureBox();
            this.darkLabel7 = new DarkUI.Controls.DarkLabel();
            this.ToolTipIcon_12 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_11 = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ToolTipIcon_19 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_20 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_18 = new System.Windows.Forms.PictureBox();
            this.darkLabel5 = new DarkUI.Controls.DarkLabel();
            this.ToolTipIcon_17 = new System.Windows.Forms.PictureBox();
            this.darkLabel1 = new DarkUI.Controls.DarkLabel();
            this.ToolTipIcon_16 = new System.Windows.Forms.PictureBox();
            this.GeoBreachOption_4 = new DarkUI.Controls.DarkRadioButton();
            this.ToolTipIcon_15 = new System.Windows.Forms.PictureBox();
            this.GeoBreachOption_3 = new DarkUI.Controls.DarkRadioButton();
            this.GeoBreachOption_2 = new DarkUI.Controls.DarkRadioButton();
            this.GeoBreachOption_1 = new DarkUI.Controls.DarkRadioButton();
            this.TB_GeofenceAltitude = new DarkUI.Controls.DarkTextBox();
            this.TB_GeofenceRadius = new DarkUI.Controls.DarkTextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.RTL_Type2 = new DarkUI.Controls.DarkRadioButton();
            this.RTL_Type1 = new DarkUI.Controls.DarkRadioButton();
            this.TB_RTL_LoiterAltitude = new DarkUI.Controls.DarkTextBox();
            this.darkLabel13 = new DarkUI.Controls.DarkLabel();
            this.TB_RTL_Altitude = new DarkUI.Controls.DarkTextBox();
            this.darkLabel10 = new DarkUI.Controls.DarkLabel();
            this.ToolTipIcon_1 = new System.Windows.Forms.PictureBox();
            this.ToolTipIcon_2 = new System.Windows.Forms.PictureBox();
            this.darkButton1 = new DarkUI.Controls.DarkButton();
            this.darkButton2 = new DarkUI.Controls.DarkButton();
            this.uiToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_5)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_9)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_11)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_15)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LowBatteryOption_4);
            this.groupBox1.Controls.Add(this.LowBatteryOption_3);
            this.groupBox1.Controls.Add(this.LowBatteryOption_2);
            this.groupBox1.Controls.Add(this.LowBatteryOption_1);
            this.groupBox1.Controls.Add(this.TB_BatteryEmergency);
            this.groupBox1.Controls.Add(this.TB_BatteryFailsafe);
            this.groupBox1.Controls.Add(this.TB_BatteryWarn);
            this.groupBox1.Controls.Add(this.darkLabel4);
            this.groupBox1.Controls.Add(this.darkLabel3);
            this.groupBox1.Controls.Add(this.darkLabel2);
            this.groupBox1.Controls.Add(this.ToolTipIcon_3);
            this.groupBox1.Controls.Add(this.ToolTipIcon_4);
            this.groupBox1.Controls.Add(this.ToolTipIcon_6);
            this.groupBox1.Controls.Add(this.ToolTipIcon_5);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(340, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(322, 207);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Low battery emergency actions";
            // 
            // LowBatteryOption_4
            // 
            this.LowBatteryOption_4.Location = new System.Drawing.Point(6, 102);
            this.LowBatteryOption_4.Name = "LowBatteryOption_4";
            this.LowBatteryOption_4.Size = new System.Drawing.Size(286, 21);
            this.LowBatteryOption_4.TabIndex = 12;
            this.LowBatteryOption_4.Text = "A combination of the above.";
            // 
            // LowBatteryOption_3
            // 
            this.LowBatteryOption_3.Location = new System.Drawing.Point(6, 74);
            this.LowBatteryOption_3.Name = "LowBatteryOption_3";
            this.LowBatteryOption_3.Size = new System.Drawing.Size(286, 21);
            this.LowBatteryOption_3.TabIndex = 11;
            this.LowBatteryOption_3.Text = "The 'Land' mode is activated.";
            // 
            // LowBatteryOption_2
            // 
            this.LowBatteryOption_2.Location = new System.Drawing.Point(6, 46);
            this.LowBatteryOption_2.Name = "LowBatteryOption_2";
            this.LowBatteryOption_2.Size = new System.Drawing.Size(286, 21);
            this.LowBatteryOption_2.TabIndex = 10;
            this.LowBatteryOption_2.Text = "The 'Return' mode is activated.";
            // 
            // LowBatteryOption_1
            // 
            this.LowBatteryOption_1.Checked = true;
            this.LowBatteryOption_1.Location = new System.Drawing.Point(6, 19);
            this.LowBatteryOption_1.Name = "LowBatteryOption_1";
            this.LowBatteryOption_1.Size = new System.Drawing.Size(286, 21);
            this.LowBatteryOption_1.TabIndex = 9;
            this.LowBatteryOption_1.TabStop = true;
            this.LowBatteryOption_1.Text = "Only display warning messages.";
            // 
            // TB_BatteryEmergency
            // 
            this.TB_BatteryEmergency.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_BatteryEmergency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_BatteryEmergency.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_BatteryEmergency.Location = new System.Drawing.Point(196, 181);
            this.TB_BatteryEmergency.Name = "TB_BatteryEmergency";
            this.TB_BatteryEmergency.Size = new System.Drawing.Size(121, 20);
            this.TB_BatteryEmergency.TabIndex = 7;
            // 
            // TB_BatteryFailsafe
            // 
            this.TB_BatteryFailsafe.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_BatteryFailsafe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_BatteryFailsafe.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_BatteryFailsafe.Location = new System.Drawing.Point(196, 155);
            this.TB_BatteryFailsafe.Name = "TB_BatteryFailsafe";
            this.TB_BatteryFailsafe.Size = new System.Drawing.Size(121, 20);
            this.TB_BatteryFailsafe.TabIndex = 6;
            // 
            // TB_BatteryWarn
            // 
            this.TB_BatteryWarn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_BatteryWarn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_BatteryWarn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_BatteryWarn.Location = new System.Drawing.Point(196, 129);
            this.TB_BatteryWarn.Name = "TB_BatteryWarn";
            this.TB_BatteryWarn.Size = new System.Drawing.Size(121, 20);
            this.TB_BatteryWarn.TabIndex = 5;
            // 
            // darkLabel4
            // 
            this.darkLabel4.AutoSize = true;
            this.darkLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel4.Location = new System.Drawing.Point(4, 183);
            this.darkLabel4.Name = "darkLabel4";
            this.darkLabel4.Size = new System.Drawing.Size(134, 13);
            this.darkLabel4.TabIndex = 3;
            this.darkLabel4.Text = "Battery emergency level %:";
            // 
            // darkLabel3
            // 
            this.darkLabel3.AutoSize = true;
            this.darkLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel3.Location = new System.Drawing.Point(4, 157);
            this.darkLabel3.Name = "darkLabel3";
            this.darkLabel3.Size = new System.Drawing.Size(111, 13);
            this.darkLabel3.TabIndex = 2;
            this.darkLabel3.Text = "Battery action level %:";
            // 
            // darkLabel2
            // 
            this.darkLabel2.AutoSize = true;
            this.darkLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel2.Location = new System.Drawing.Point(4, 131);
            this.darkLabel2.Name = "darkLabel2";
            this.darkLabel2.Size = new System.Drawing.Size(119, 13);
            this.darkLabel2.TabIndex = 1;
            this.darkLabel2.Text = "Battery warning level %:";
            // 
            // ToolTipIcon_3
            // 
            this.ToolTipIcon_3.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_3.Location = new System.Drawing.Point(300, 19);
            this.ToolTipIcon_3.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_3.Name = "ToolTipIcon_3";
            this.ToolTipIcon_3.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_3.TabIndex = 10;
            this.ToolTipIcon_3.TabStop = false;
            // 
            // ToolTipIcon_4
            // 
            this.ToolTipIcon_4.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_4.Location = new System.Drawing.Point(300, 46);
            this.ToolTipIcon_4.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_4.Name = "ToolTipIcon_4";
            this.ToolTipIcon_4.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_4.TabIndex = 11;
            this.ToolTipIcon_4.TabStop = false;
            // 
            // ToolTipIcon_6
            // 
            this.ToolTipIcon_6.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_6.Location = new System.Drawing.Point(300, 102);
            this.ToolTipIcon_6.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_6.Name = "ToolTipIcon_6";
            this.ToolTipIcon_6.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_6.TabIndex = 13;
            this.ToolTipIcon_6.TabStop = false;
            // 
            // ToolTipIcon_5
            // 
            this.ToolTipIcon_5.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_5.Location = new System.Drawing.Point(300, 74);
            this.ToolTipIcon_5.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_5.Name = "ToolTipIcon_5";
            this.ToolTipIcon_5.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_5.TabIndex = 12;
            this.ToolTipIcon_5.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RCLossOption_4);
            this.groupBox2.Controls.Add(this.RCLossOption_3);
            this.groupBox2.Controls.Add(this.RCLossOption_2);
            this.groupBox2.Controls.Add(this.TB_RcLossTimeout);
            this.groupBox2.Controls.Add(this.darkLabel6);
            this.groupBox2.Controls.Add(this.RCLossOption_1);
            this.groupBox2.Controls.Add(this.ToolTipIcon_7);
            this.groupBox2.Controls.Add(this.ToolTipIcon_8);
            this.groupBox2.Controls.Add(this.ToolTipIcon_10);
            this.groupBox2.Controls.Add(this.ToolTipIcon_9);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(10, 149);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(322, 158);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "RC loss action";
            // 
            // RCLossOption_4
            // 
            this.RCLossOption_4.Location = new System.Drawing.Point(6, 102);
            this.RCLossOption_4.Name = "RCLossOption_4";
            this.RCLossOption_4.Size = new System.Drawing.Size(286, 21);
            this.RCLossOption_4.TabIndex = 12;
            this.RCLossOption_4.Text = "The 'Land' mode is activated.";
            // 
            // RCLossOption_3
            // 
            this.RCLossOption_3.Location = new System.Drawing.Point(6, 74);
            this.RCLossOption_3.Name = "RCLossOption_3";
            this.RCLossOption_3.Size = new System.Drawing.Size(286, 21);
            this.RCLossOption_3.TabIndex = 11;
            this.RCLossOption_3.Text = "The 'Return' mode is activated.";
            // 
            // RCLossOption_2
            // 
            this.RCLossOption_2.Location = new System.Drawing.Point(6, 46);
            this.RCLossOption_2.Name = "RCLossOption_2";
            this.RCLossOption_2.Size = new System.Drawing.Size(286, 21);
            this.RCLossOption_2.TabIndex = 9;
            this.RCLossOption_2.TabStop = true;
            this.RCLossOption_2.Text = "Switch to 'Loiter' mode.";
            // 
            // TB_RcLossTimeout
            // 
            this.TB_RcLossTimeout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_RcLossTimeout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_RcLossTimeout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_RcLossTimeout.Location = new System.Drawing.Point(194, 132);
            this.TB_RcLossTimeout.Name = "TB_RcLossTimeout";
            this.TB_RcLossTimeout.Size = new System.Drawing.Size(121, 20);
            this.TB_RcLossTimeout.TabIndex = 8;
            // 
            // darkLabel6
            // 
            this.darkLabel6.AutoSize = true;
            this.darkLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel6.Location = new System.Drawing.Point(4, 133);
            this.darkLabel6.Name = "darkLabel6";
            this.darkLabel6.Size = new System.Drawing.Size(105, 13);
            this.darkLabel6.TabIndex = 7;
            this.darkLabel6.Text = "RC Loss Timeout (s):";
            // 
            // RCLossOption_1
            // 
            this.RCLossOption_1.Checked = true;
            this.RCLossOption_1.Location = new System.Drawing.Point(6, 19);
            this.RCLossOption_1.Name = "RCLossOption_1";
            this.RCLossOption_1.Size = new System.Drawing.Size(286, 21);
            this.RCLossOption_1.TabIndex = 8;
            this.RCLossOption_1.TabStop = true;
            this.RCLossOption_1.Text = "No Action, the current Flight mode is not changed.";
            // 
            // ToolTipIcon_7
            // 
            this.ToolTipIcon_7.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_7.Location = new System.Drawing.Point(297, 19);
            this.ToolTipIcon_7.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_7.Name = "ToolTipIcon_7";
            this.ToolTipIcon_7.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_7.TabIndex = 14;
            this.ToolTipIcon_7.TabStop = false;
            // 
            // ToolTipIcon_8
            // 
            this.ToolTipIcon_8.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_8.Location = new System.Drawing.Point(297, 46);
            this.ToolTipIcon_8.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_8.Name = "ToolTipIcon_8";
            this.ToolTipIcon_8.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_8.TabIndex = 15;
            this.ToolTipIcon_8.TabStop = false;
            // 
            // ToolTipIcon_10
            // 
            this.ToolTipIcon_10.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_10.Location = new System.Drawing.Point(297, 102);
            this.ToolTipIcon_10.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_10.Name = "ToolTipIcon_10";
            this.ToolTipIcon_10.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_10.TabIndex = 17;
            this.ToolTipIcon_10.TabStop = false;
            // 
            // ToolTipIcon_9
            // 
            this.ToolTipIcon_9.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_9.Location = new System.Drawing.Point(297, 74);
            this.ToolTipIcon_9.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_9.Name = "ToolTipIcon_9";
            this.ToolTipIcon_9.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_9.TabIndex = 16;
            this.ToolTipIcon_9.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.TelemetryLossOption_4);
            this.groupBox3.Controls.Add(this.TelemetryLossOption_3);
            this.groupBox3.Controls.Add(this.TelemetryLossOption_2);
            this.groupBox3.Controls.Add(this.TelemetryLossOption_1);
            this.groupBox3.Controls.Add(this.ToolTipIcon_14);
            this.groupBox3.Controls.Add(this.TB_DataLinkLossTimeout);
            this.groupBox3.Controls.Add(this.ToolTipIcon_13);
            this.groupBox3.Controls.Add(this.darkLabel7);
            this.groupBox3.Controls.Add(this.ToolTipIcon_12);
            this.groupBox3.Controls.Add(this.ToolTipIcon_11);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox3.Location = new System.Drawing.Point(10, 314);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(322, 157);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Telemetry loss action";
            // 
            // TelemetryLossOption_4
            // 
            this.TelemetryLossOption_4.Location = new System.Drawing.Point(6, 102);
            this.TelemetryLossOption_4.Name = "TelemetryLossOption_4";
            this.TelemetryLossOption_4.Size = new System.Drawing.Size(286, 21);
            this.TelemetryLossOption_4.TabIndex = 16;
            this.TelemetryLossOption_4.Text = "The 'Land' mode is activated.";
            // 
            // TelemetryLossOption_3
            // 
            this.TelemetryLossOption_3.Location = new System.Drawing.Point(6, 74);
            this.TelemetryLossOption_3.Name = "TelemetryLossOption_3";
            this.TelemetryLossOption_3.Size = new System.Drawing.Size(286, 21);
            this.TelemetryLossOption_3.TabIndex = 15;
            this.TelemetryLossOption_3.Text = "The 'Return' mode is activated.";
            // 
            // TelemetryLossOption_2
            // 
            this.TelemetryLossOption_2.Location = new System.Drawing.Point(6, 46);
            this.TelemetryLossOption_2.Name = "TelemetryLossOption_2";
            this.TelemetryLossOption_2.Size = new System.Drawing.Size(286, 21);
            this.TelemetryLossOption_2.TabIndex = 14;
            this.TelemetryLossOption_2.TabStop = true;
            this.TelemetryLossOption_2.Text = "Switch to 'Loiter' mode.";
            // 
            // TelemetryLossOption_1
            // 
            this.TelemetryLossOption_1.Checked = true;
            this.TelemetryLossOption_1.Location = new System.Drawing.Point(6, 19);
            this.TelemetryLossOption_1.Name = "TelemetryLossOption_1";
            this.TelemetryLossOption_1.Size = new System.Drawing.Size(286, 21);
            this.TelemetryLossOption_1.TabIndex = 13;
            this.TelemetryLossOption_1.TabStop = true;
            this.TelemetryLossOption_1.Text = "No Action, the current Flight mode is not changed.";
            // 
            // ToolTipIcon_14
            // 
            this.ToolTipIcon_14.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_14.Location = new System.Drawing.Point(298, 102);
            this.ToolTipIcon_14.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_14.Name = "ToolTipIcon_14";
            this.ToolTipIcon_14.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_14.TabIndex = 21;
            this.ToolTipIcon_14.TabStop = false;
            // 
            // TB_DataLinkLossTimeout
            // 
            this.TB_DataLinkLossTimeout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_DataLinkLossTimeout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_DataLinkLossTimeout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_DataLinkLossTimeout.Location = new System.Drawing.Point(194, 132);
            this.TB_DataLinkLossTimeout.Name = "TB_DataLinkLossTimeout";
            this.TB_DataLinkLossTimeout.Size = new System.Drawing.Size(121, 20);
            this.TB_DataLinkLossTimeout.TabIndex = 12;
            // 
            // ToolTipIcon_13
            // 
            this.ToolTipIcon_13.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_13.Location = new System.Drawing.Point(298, 74);
            this.ToolTipIcon_13.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_13.Name = "ToolTipIcon_13";
            this.ToolTipIcon_13.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_13.TabIndex = 20;
            this.ToolTipIcon_13.TabStop = false;
            // 
            // darkLabel7
            // 
            this.darkLabel7.AutoSize = true;
            this.darkLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel7.Location = new System.Drawing.Point(4, 133);
            this.darkLabel7.Name = "darkLabel7";
            this.darkLabel7.Size = new System.Drawing.Size(136, 13);
            this.darkLabel7.TabIndex = 11;
            this.darkLabel7.Text = "Data Link Loss Timeout (s):";
            // 
            // ToolTipIcon_12
            // 
            this.ToolTipIcon_12.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_12.Location = new System.Drawing.Point(298, 46);
            this.ToolTipIcon_12.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_12.Name = "ToolTipIcon_12";
            this.ToolTipIcon_12.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_12.TabIndex = 19;
            this.ToolTipIcon_12.TabStop = false;
            // 
            // ToolTipIcon_11
            // 
            this.ToolTipIcon_11.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_11.Location = new System.Drawing.Point(298, 19);
            this.ToolTipIcon_11.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_11.Name = "ToolTipIcon_11";
            this.ToolTipIcon_11.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_11.TabIndex = 18;
            this.ToolTipIcon_11.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ToolTipIcon_19);
            this.groupBox4.Controls.Add(this.ToolTipIcon_20);
            this.groupBox4.Controls.Add(this.ToolTipIcon_18);
            this.groupBox4.Controls.Add(this.darkLabel5);
            this.groupBox4.Controls.Add(this.ToolTipIcon_17);
            this.groupBox4.Controls.Add(this.darkLabel1);
            this.groupBox4.Controls.Add(this.ToolTipIcon_16);
            this.groupBox4.Controls.Add(this.GeoBreachOption_4);
            this.groupBox4.Controls.Add(this.ToolTipIcon_15);
            this.groupBox4.Controls.Add(this.GeoBreachOption_3);
            this.groupBox4.Controls.Add(this.GeoBreachOption_2);
            this.groupBox4.Controls.Add(this.GeoBreachOption_1);
            this.groupBox4.Controls.Add(this.TB_GeofenceAltitude);
            this.groupBox4.Controls.Add(this.TB_GeofenceRadius);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox4.Location = new System.Drawing.Point(340, 227);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(322, 179);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Geofence breach action";
            // 
            // ToolTipIcon_19
            // 
            this.ToolTipIcon_19.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_19.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_19.Location = new System.Drawing.Point(300, 130);
            this.ToolTipIcon_19.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_19.Name = "ToolTipIcon_19";
            this.ToolTipIcon_19.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_19.TabIndex = 27;
            this.ToolTipIcon_19.TabStop = false;
            // 
            // ToolTipIcon_20
            // 
            this.ToolTipIcon_20.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_20.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_20.Location = new System.Drawing.Point(300, 155);
            this.ToolTipIcon_20.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_20.Name = "ToolTipIcon_20";
            this.ToolTipIcon_20.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_20.TabIndex = 26;
            this.ToolTipIcon_20.TabStop = false;
            // 
            // ToolTipIcon_18
            // 
            this.ToolTipIcon_18.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_18.Location = new System.Drawing.Point(300, 102);
            this.ToolTipIcon_18.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_18.Name = "ToolTipIcon_18";
            this.ToolTipIcon_18.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_18.TabIndex = 25;
            this.ToolTipIcon_18.TabStop = false;
            // 
            // darkLabel5
            // 
            this.darkLabel5.AutoSize = true;
            this.darkLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel5.Location = new System.Drawing.Point(4, 155);
            this.darkLabel5.Name = "darkLabel5";
            this.darkLabel5.Size = new System.Drawing.Size(84, 13);
            this.darkLabel5.TabIndex = 22;
            this.darkLabel5.Text = "Max altitude (m):";
            // 
            // ToolTipIcon_17
            // 
            this.ToolTipIcon_17.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_17.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_17.Location = new System.Drawing.Point(300, 74);
            this.ToolTipIcon_17.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_17.Name = "ToolTipIcon_17";
            this.ToolTipIcon_17.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_17.TabIndex = 24;
            this.ToolTipIcon_17.TabStop = false;
            // 
            // darkLabel1
            // 
            this.darkLabel1.AutoSize = true;
            this.darkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel1.Location = new System.Drawing.Point(4, 130);
            this.darkLabel1.Name = "darkLabel1";
            this.darkLabel1.Size = new System.Drawing.Size(78, 13);
            this.darkLabel1.TabIndex = 21;
            this.darkLabel1.Text = "Max radius (m):";
            // 
            // ToolTipIcon_16
            // 
            this.ToolTipIcon_16.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_16.Location = new System.Drawing.Point(300, 46);
            this.ToolTipIcon_16.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_16.Name = "ToolTipIcon_16";
            this.ToolTipIcon_16.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_16.TabIndex = 23;
            this.ToolTipIcon_16.TabStop = false;
            // 
            // GeoBreachOption_4
            // 
            this.GeoBreachOption_4.Location = new System.Drawing.Point(6, 102);
            this.GeoBreachOption_4.Name = "GeoBreachOption_4";
            this.GeoBreachOption_4.Size = new System.Drawing.Size(286, 21);
            this.GeoBreachOption_4.TabIndex = 20;
            this.GeoBreachOption_4.Text = "The 'Return' mode is activated.";
            // 
            // ToolTipIcon_15
            // 
            this.ToolTipIcon_15.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_15.Location = new System.Drawing.Point(300, 19);
            this.ToolTipIcon_15.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_15.Name = "ToolTipIcon_15";
            this.ToolTipIcon_15.Size = new System.Drawing.Size(16, 16);
            this.ToolTipIcon_15.TabIndex = 22;
            this.ToolTipIcon_15.TabStop = false;
            // 
            // GeoBreachOption_3
            // 
            this.GeoBreachOption_3.Location = new System.Drawing.Point(6, 74);
            this.GeoBreachOption_3.Name = "GeoBreachOption_3";
            this.GeoBreachOption_3.Size = new System.Drawing.Size(286, 21);
            this.GeoBreachOption_3.TabIndex = 19;
            this.GeoBreachOption_3.TabStop = true;
            this.GeoBreachOption_3.Text = "Switch to 'Loiter' mode.";
            // 
            // GeoBreachOption_2
            // 
            this.GeoBreachOption_2.Location = new System.Drawing.Point(6, 46);
            this.GeoBreachOption_2.Name = "GeoBreachOption_2";
            this.GeoBreachOption_2.Size = new System.Drawing.Size(286, 21);
            this.GeoBreachOption_2.TabIndex = 18;
            this.GeoBreachOption_2.Text = "Only display warning messages.";
            // 
            // GeoBreachOption_1
            // 
            this.GeoBreachOption_1.Checked = true;
            this.GeoBreachOption_1.Location = new System.Drawing.Point(6, 19);
            this.GeoBreachOption_1.Name = "GeoBreachOption_1";
            this.GeoBreachOption_1.Size = new System.Drawing.Size(286, 21);
            this.GeoBreachOption_1.TabIndex = 17;
            this.GeoBreachOption_1.TabStop = true;
            this.GeoBreachOption_1.Text = "No Action, the current Flight mode is not changed.";
            // 
            // TB_GeofenceAltitude
            // 
            this.TB_GeofenceAltitude.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_GeofenceAltitude.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_GeofenceAltitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_GeofenceAltitude.Location = new System.Drawing.Point(196, 154);
            this.TB_GeofenceAltitude.Name = "TB_GeofenceAltitude";
            this.TB_GeofenceAltitude.Size = new System.Drawing.Size(96, 20);
            this.TB_GeofenceAltitude.TabIndex = 14;
            // 
            // TB_GeofenceRadius
            // 
            this.TB_GeofenceRadius.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_GeofenceRadius.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_GeofenceRadius.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_GeofenceRadius.Location = new System.Drawing.Point(196, 128);
            this.TB_GeofenceRadius.Name = "TB_GeofenceRadius";
            this.TB_GeofenceRadius.Size = new System.Drawing.Size(96, 20);
            this.TB_GeofenceRadius.TabIndex = 13;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.RTL_Type2);
            this.groupBox5.Controls.Add(this.RTL_Type1);
            this.groupBox5.Controls.Add(this.TB_RTL_LoiterAltitude);
            this.groupBox5.Controls.Add(this.darkLabel13);
            this.groupBox5.Controls.Add(this.TB_RTL_Altitude);
            this.groupBox5.Controls.Add(this.darkLabel10);
            this.groupBox5.Controls.Add(this.ToolTipIcon_1);
            this.groupBox5.Controls.Add(this.ToolTipIcon_2);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox5.Location = new System.Drawing.Point(10, 13);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(322, 129);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Return home settings";
            // 
            // RTL_Type2
            // 
            this.RTL_Type2.Location = new System.Drawing.Point(6, 46);
            this.RTL_Type2.Name = "RTL_Type2";
            this.RTL_Type2.Size = new System.Drawing.Size(286, 21);
            this.RTL_Type2.TabIndex = 25;
            this.RTL_Type2.TabStop = true;
            this.RTL_Type2.Text = "Return to a planned mission landing.";
            // 
            // RTL_Type1
            // 
            this.RTL_Type1.Checked = true;
            this.RTL_Type1.Location = new System.Drawing.Point(6, 19);
            this.RTL_Type1.Name = "RTL_Type1";
            this.RTL_Type1.Size = new System.Drawing.Size(286, 21);
            this.RTL_Type1.TabIndex = 24;
            this.RTL_Type1.TabStop = true;
            this.RTL_Type1.Text = "Return to arming position via direct path.";
            // 
            // TB_RTL_LoiterAltitude
            // 
            this.TB_RTL_LoiterAltitude.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_RTL_LoiterAltitude.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_RTL_LoiterAltitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_RTL_LoiterAltitude.Location = new System.Drawing.Point(194, 102);
            this.TB_RTL_LoiterAltitude.Name = "TB_RTL_LoiterAltitude";
            this.TB_RTL_LoiterAltitude.Size = new System.Drawing.Size(121, 20);
            this.TB_RTL_LoiterAltitude.TabIndex = 22;
            // 
            // darkLabel13
            // 
            this.darkLabel13.AutoSize = true;
            this.darkLabel13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel13.Location = new System.Drawing.Point(6, 104);
            this.darkLabel13.Name = "darkLabel13";
            this.darkLabel13.Size = new System.Drawing.Size(91, 13);
            this.darkLabel13.TabIndex = 21;
            this.darkLabel13.Text = "Loiter Altitude (m):";
            // 
            // TB_RTL_Altitude
            // 
            this.TB_RTL_Altitude.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_RTL_Altitude.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_RTL_Altitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_RTL_Altitude.Location = new System.Drawing.Point(194, 76);
            this.TB_RTL_Altitude.Name = "TB_RTL_Altitude";
            this.TB_RTL_Altitude.Size = new System.Drawing.Size(121, 20);
            this.TB_RTL_Altitude.TabIndex = 14;
            // 
            // darkLabel10
            // 
            this.darkLabel10.AutoSize = true;
            this.darkLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel10.Location = new System.Drawing.Point(6, 78);
            this.darkLabel10.Name = "darkLabel10";
            this.darkLabel10.Size = new System.Drawing.Size(125, 13);
            this.darkLabel10.TabIndex = 13;
            this.darkLabel10.Text = "Return home altitude (m):";
            // 
            // ToolTipIcon_1
            // 
            this.ToolTipIcon_1.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_1.Location = new System.Drawing.Point(300, 21);
            this.ToolTipIcon_1.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_1.Name = "ToolTipIcon_1";
            this.ToolTipIcon_1.Size = new System.Drawing.Size(15, 15);
            this.ToolTipIcon_1.TabIndex = 8;
            this.ToolTipIcon_1.TabStop = false;
            // 
            // ToolTipIcon_2
            // 
            this.ToolTipIcon_2.BackgroundImage = global::torsaFen.Properties.Resources.questionMark;
            this.ToolTipIcon_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolTipIcon_2.Location = new System.Drawing.Point(300, 46);
            this.ToolTipIcon_2.Margin = new System.Windows.Forms.Padding(2);
            this.ToolTipIcon_2.Name = "ToolTipIcon_2";
            this.ToolTipIcon_2.Size = new System.Drawing.Size(15, 15);
            this.ToolTipIcon_2.TabIndex = 9;
            this.ToolTipIcon_2.TabStop = false;
            // 
            // darkButton1
            // 
            this.darkButton1.Location = new System.Drawing.Point(224, 483);
            this.darkButton1.Name = "darkButton1";
            this.darkButton1.Padding = new System.Windows.Forms.Padding(5);
            this.darkButton1.Size = new System.Drawing.Size(102, 27);
            this.darkButton1.TabIndex = 5;
            this.darkButton1.Text = "Apply Settings";
            this.darkButton1.Click += new System.EventHandler(this.darkButton1_Click);
            // 
            // darkButton2
            // 
            this.darkButton2.Location = new System.Drawing.Point(344, 483);
            this.darkButton2.Name = "darkButton2";
            this.darkButton2.Padding = new System.Windows.Forms.Padding(5);
            this.darkButton2.Size = new System.Drawing.Size(102, 27);
            this.darkButton2.TabIndex = 6;
            this.darkButton2.Text = "Close";
            this.darkButton2.Click += new System.EventHandler(this.darkButton2_Click);
            // 
            // uiToolTip
            // 
            this.uiToolTip.AutomaticDelay = 32767;
            this.uiToolTip.AutoPopDelay = 32767;
            this.uiToolTip.InitialDelay = 500;
            this.uiToolTip.ReshowDelay = 100;
            // 
            // SafetyConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(671, 521);
            this.Controls.Add(this.darkButton1);
            this.Controls.Add(this.darkButton2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SafetyConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SafetyConfigTool";
            this.Text = "Emergency actions";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_5)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_9)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_11)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_15)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolTipIcon_2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private DarkUI.Controls.DarkTextBox TB_BatteryEmergency;
        private DarkUI.Controls.DarkTextBox TB_BatteryFailsafe;
        private DarkUI.Controls.DarkTextBox TB_BatteryWarn;
        private DarkUI.Controls.DarkLabel darkLabel4;
        private DarkUI.Controls.DarkLabel darkLabel3;
        private DarkUI.Controls.DarkLabel darkLabel2;
        private System.Windows.Forms.GroupBox groupBox2;
        private DarkUI.Controls.DarkTextBox TB_RcLossTimeout;
        private DarkUI.Controls.DarkLabel darkLabel6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private DarkUI.Controls.DarkTextBox TB_DataLinkLossTimeout;
        private DarkUI.Controls.DarkLabel darkLabel7;
        private DarkUI.Controls.DarkTextBox TB_GeofenceAltitude;
        private DarkUI.Controls.DarkTextBox TB_GeofenceRadius;
        private DarkUI.Controls.DarkTextBox TB_RTL_LoiterAltitude;
        private DarkUI.Controls.DarkLabel darkLabel13;
        private DarkUI.Controls.DarkTextBox TB_RTL_Altitude;
        private DarkUI.Controls.DarkLabel darkLabel10;
        private DarkUI.Controls.DarkButton darkButton1;
        private DarkUI.Controls.DarkButton darkButton2;
        private DarkUI.Controls.DarkRadioButton RTL_Type1;
        private DarkUI.Controls.DarkRadioButton RTL_Type2;
        private DarkUI.Controls.DarkRadioButton LowBatteryOption_2;
        private DarkUI.Controls.DarkRadioButton LowBatteryOption_1;
        private DarkUI.Controls.DarkRadioButton RCLossOption_1;
        private DarkUI.Controls.DarkRadioButton LowBatteryOption_3;
        private DarkUI.Controls.DarkRadioButton LowBatteryOption_4;
        private DarkUI.Controls.DarkRadioButton RCLossOption_4;
        private DarkUI.Controls.DarkRadioButton RCLossOption_3;
        private DarkUI.Controls.DarkRadioButton RCLossOption_2;
        private DarkUI.Controls.DarkRadioButton TelemetryLossOption_4;
        private DarkUI.Controls.DarkRadioButton TelemetryLossOption_3;
        private DarkUI.Controls.DarkRadioButton TelemetryLossOption_2;
        private DarkUI.Controls.DarkRadioButton TelemetryLossOption_1;
        private DarkUI.Controls.DarkRadioButton GeoBreachOption_4;
        private DarkUI.Controls.DarkRadioButton GeoBreachOption_3;
        private DarkUI.Controls.DarkRadioButton GeoBreachOption_2;
        private DarkUI.Controls.DarkRadioButton GeoBreachOption_1;
        private DarkUI.Controls.DarkLabel darkLabel5;
        private DarkUI.Controls.DarkLabel darkLabel1;
        private System.Windows.Forms.PictureBox ToolTipIcon_1;
        private System.Windows.Forms.PictureBox ToolTipIcon_2;
        private System.Windows.Forms.PictureBox ToolTipIcon_3;
        private System.Windows.Forms.PictureBox ToolTipIcon_4;
        private System.Windows.Forms.PictureBox ToolTipIcon_5;
        private System.Windows.Forms.PictureBox ToolTipIcon_6;
        private System.Windows.Forms.PictureBox ToolTipIcon_7;
        private System.Windows.Forms.PictureBox ToolTipIcon_8;
        private System.Windows.Forms.PictureBox ToolTipIcon_9;
        private System.Windows.Forms.PictureBox ToolTipIcon_10;
        private System.Windows.Forms.PictureBox ToolTipIcon_11;
        private System.Windows.Forms.PictureBox ToolTipIcon_12;
        private System.Windows.Forms.PictureBox ToolTipIcon_13;
        private System.Windows.Forms.PictureBox ToolTipIcon_14;
        private System.Windows.Forms.PictureBox ToolTipIcon_15;
        private System.Windows.Forms.PictureBox ToolTipIcon_16;
        private System.Windows.Forms.PictureBox ToolTipIcon_17;
        private System.Windows.Forms.PictureBox ToolTipIcon_18;
        private System.Windows.Forms.ToolTip uiToolTip;
        private System.Windows.Forms.PictureBox ToolTipIcon_19;
        private System.Windows.Forms.PictureBox ToolTipIcon_20;
    }
}
