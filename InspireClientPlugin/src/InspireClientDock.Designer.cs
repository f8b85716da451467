namespace InspireClientPlugin
{
    partial class InspireClientDock
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BottomStatusStrip = new DarkUI.Controls.DarkStatusStrip();
            this.LBL_StatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.BTN_StartInspireClient = new DarkUI.Controls.DarkButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.darkLabel1 = new DarkUI.Controls.DarkLabel();
            this.TB_BearerToken = new DarkUI.Controls.DarkTextBox();
            this.darkLabel2 = new DarkUI.Controls.DarkLabel();
            this.TB_UavId = new DarkUI.Controls.DarkTextBox();
            this.TB_RefreshUavIds = new DarkUI.Controls.DarkButton();
            this.TB_Messages = new DarkUI.Controls.DarkTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CM_UavId = new DarkUI.Controls.DarkContextMenu();
            this.darkLabel3 = new DarkUI.Controls.DarkLabel();
            this.TaskTray = new System.Windows.Forms.Panel();
            this.BottomStatusStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomStatusStrip
            // 
            this.BottomStatusStrip.AutoSize = false;
            this.BottomStatusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.BottomStatusStrip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.BottomStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LBL_StatusText});
            this.BottomStatusStrip.Location = new System.Drawing.Point(0, 404);
            this.BottomStatusStrip.Name = "BottomStatusStrip";
            this.BottomStatusStrip.Padding = new System.Windows.Forms.Padding(0, 5, 0, 3);
            this.BottomStatusStrip.Size = new System.Drawing.Size(242, 29);
            this.BottomStatusStrip.SizingGrip = false;
            this.BottomStatusStrip.TabIndex = 0;
            this.BottomStatusStrip.Text = "darkStatusStrip1";
            // 
            // LBL_StatusText
            // 
            this.LBL_StatusText.Name = "LBL_StatusText";
            this.LBL_StatusText.Size = new System.Drawing.Size(48, 16);
            this.LBL_StatusText.Text = "Inactive";
            // 
            // BTN_StartInspireClient
            // 
            this.BTN_StartInspireClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_StartInspireClient.Location = new System.Drawing.Point(158, 4);
            this.BTN_StartInspireClient.Name = "BTN_StartInspireClient";
            this.BTN_StartInspireClient.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_StartInspireClient.Size = new System.Drawing.Size(80, 22);
            this.BTN_StartInspireClient.TabIndex = 1;
            this.BTN_StartInspireClient.Text = "Start client";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.70732F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.29269F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel1.Controls.Add(this.darkLabel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTN_StartInspireClient, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.TB_BearerToken, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.darkLabel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TB_UavId, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.TB_RefreshUavIds, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 25);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(242, 56);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // darkLabel1
            // 
            this.darkLabel1.AutoSize = true;
            this.darkLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.darkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel1.Location = new System.Drawing.Point(4, 32);
            this.darkLabel1.Margin = new System.Windows.Forms.Padding(3);
            this.darkLabel1.Name = "darkLabel1";
            this.darkLabel1.Size = new System.Drawing.Size(43, 22);
            this.darkLabel1.TabIndex = 6;
            this.darkLabel1.Text = "UAV ID:";
            this.darkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TB_BearerToken
            // 
            this.TB_BearerToken.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_BearerToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_BearerToken.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_BearerToken.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_BearerToken.Location = new System.Drawing.Point(53, 4);
            this.TB_BearerToken.Name = "TB_BearerToken";
            this.TB_BearerToken.PasswordChar = '*';
            this.TB_BearerToken.Size = new System.Drawing.Size(99, 20);
            this.TB_BearerToken.TabIndex = 5;
            this.TB_BearerToken.Text = "None";
            // 
            // darkLabel2
            // 
            this.darkLabel2.AutoSize = true;
            this.darkLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.darkLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel2.Location = new System.Drawing.Point(4, 4);
            this.darkLabel2.Margin = new System.Windows.Forms.Padding(3);
            this.darkLabel2.Name = "darkLabel2";
            this.darkLabel2.Size = new System.Drawing.Size(43, 22);
            this.darkLabel2.TabIndex = 4;
            this.darkLabel2.Text = "Bearer:";
            this.darkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TB_UavId
            // 
            this.TB_UavId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_UavId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_UavId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_UavId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_UavId.Location = new System.Drawing.Point(53, 32);
            this.TB_UavId.Name = "TB_UavId";
            this.TB_UavId.ReadOnly = true;
            this.TB_UavId.Size = new System.Drawing.Size(99, 20);
            this.TB_UavId.TabIndex = 7;
            this.TB_UavId.Text = "None";
            // 
            // TB_RefreshUavIds
            // 
            this.TB_RefreshUavIds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_RefreshUavIds.Location = new System.Drawing.Point(158, 32);
            this.TB_RefreshUavIds.Name = "TB_RefreshUavIds";
            this.TB_RefreshUavIds.Padding = new System.Windows.Forms.Padding(5);
            this.TB_RefreshUavIds.Size = new System.Drawing.Size(80, 22);
            this.TB_RefreshUavIds.TabIndex = 8;
            this.TB_RefreshUavIds.Text = "Refresh";
            // 
            // TB_Messages
            // 
            this.TB_Messages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.TB_Messages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_Messages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_Messages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.TB_Messages.Location = new System.Drawing.Point(5, 5);
            this.TB_Messages.Multiline = true;
            this.TB_Messages.Name = "TB_Messages";
            this.TB_Messages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TB_Messages.Size = new System.Drawing.Size(232, 242);
            this.TB_Messages.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 81);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(242, 10);
            this.panel1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.TB_Messages);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 152);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(242, 252);
            this.panel2.TabIndex = 6;
            // 
            // CM_UavId
            // 
            this.CM_UavId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(63)))), ((int)(((byte)(65)))));
            this.CM_UavId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.CM_UavId.Name = "CM_UavId";
            this.CM_UavId.Size = new System.Drawing.Size(61, 4);
            // 
            // darkLabel3
            // 
            this.darkLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.darkLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.darkLabel3.Location = new System.Drawing.Point(0, 91);
            this.darkLabel3.Name = "darkLabel3";
            this.darkLabel3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.darkLabel3.Size = new System.Drawing.Size(242, 21);
            this.darkLabel3.TabIndex = 7;
            this.darkLabel3.Text = "Inspire commands:";
            this.darkLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TaskTray
            // 
            this.TaskTray.Dock = System.Windows.Forms.DockStyle.Top;
            this.TaskTray.Location = new System.Drawing.Point(0, 112);
            this.TaskTray.Name = "TaskTray";
            this.TaskTray.Padding = new System.Windows.Forms.Padding(5);
            this.TaskTray.Size = new System.Drawing.Size(242, 40);
            this.TaskTray.TabIndex = 9;
            // 
            // InspireClientDock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.TaskTray);
            this.Controls.Add(this.darkLabel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.BottomStatusStrip);
            this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Right;
            this.DockText = "Inspire Client";
            this.Name = "InspireClientDock";
            this.SerializationKey = "InspireClientDock";
            this.Size = new System.Drawing.Size(242, 433);
            this.BottomStatusStrip.ResumeLayout(false);
            this.BottomStatusStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private DarkUI.Controls.DarkStatusStrip BottomStatusStrip;
        private DarkUI.Controls.DarkButton BTN_StartInspireClient;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripStatusLabel LBL_StatusText;
        private DarkUI.Controls.DarkTextBox TB_BearerToken;
        private DarkUI.Controls.DarkLabel darkLabel2;
        private DarkUI.Controls.DarkTextBox TB_Messages;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DarkUI.Controls.DarkLabel darkLabel1;
        private DarkUI.Controls.DarkTextBox TB_UavId;
        private DarkUI.Controls.DarkContextMenu CM_UavId;
        private DarkUI.Controls.DarkButton TB_RefreshUavIds;
        private DarkUI.Controls.DarkLabel darkLabel3;
        private System.Windows.Forms.Panel TaskTray;
    }
}
