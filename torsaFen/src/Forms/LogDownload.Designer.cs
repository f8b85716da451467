using DarkUI.Controls;
using DarkUI.Docking;
using DarkUI.Forms;

namespace torsaFen.Forms
{
    partial class LogDownload : DarkForm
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
            this.BTN_Refresh = new DarkUI.Controls.DarkButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LogsDataTable = new System.Windows.Forms.DataGridView();
            this.BTN_Download = new DarkUI.Controls.DarkButton();
            this.BTN_DownloadAll = new DarkUI.Controls.DarkButton();
            this.StatusLabel = new DarkUI.Controls.DarkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogsDataTable)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // BTN_Refresh
            // 
            this.BTN_Refresh.Location = new System.Drawing.Point(10, 11);
            this.BTN_Refresh.Name = "BTN_Refresh";
            this.BTN_Refresh.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Refresh.Size = new System.Drawing.Size(118, 23);
            this.BTN_Refresh.TabIndex = 0;
            this.BTN_Refresh.Text = "Refresh";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.LogsDataTable);
            this.panel1.Location = new System.Drawing.Point(10, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 336);
            this.panel1.TabIndex = 3;
            // 
            // LogsDataTable
            // 
            this.LogsDataTable.AllowUserToAddRows = false;
            this.LogsDataTable.AllowUserToDeleteRows = false;
            this.LogsDataTable.AllowUserToResizeRows = false;
            this.LogsDataTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.LogsDataTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LogsDataTable.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.LogsDataTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LogsDataTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogsDataTable.Location = new System.Drawing.Point(0, 0);
            this.LogsDataTable.Name = "LogsDataTable";
            this.LogsDataTable.RowHeadersVisible = false;
            this.LogsDataTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogsDataTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.LogsDataTable.Size = new System.Drawing.Size(445, 334);
            this.LogsDataTable.TabIndex = 7;
            // 
            // BTN_Download
            // 
            this.BTN_Download.Location = new System.Drawing.Point(10, 40);
            this.BTN_Download.Name = "BTN_Download";
            this.BTN_Download.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Download.Size = new System.Drawing.Size(118, 23);
            this.BTN_Download.TabIndex = 4;
            this.BTN_Download.Text = "Download selected";
            // 
            // BTN_DownloadAll
            // 
            this.BTN_DownloadAll.Location = new System.Drawing.Point(10, 69);
            this.BTN_DownloadAll.Name = "BTN_DownloadAll";
            this.BTN_DownloadAll.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_DownloadAll.Size = new System.Drawing.Size(118, 23);
            this.BTN_DownloadAll.TabIndex = 5;
            this.BTN_DownloadAll.Text = "Download all";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.StatusLabel.Location = new System.Drawing.Point(0, 349);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.StatusLabel.Size = new System.Drawing.Size(602, 19);
            this.StatusLabel.TabIndex = 6;
            this.StatusLabel.Text = "Status: Ready";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BTN_Download);
            this.panel2.Controls.Add(this.BTN_Refresh);
            this.panel2.Controls.Add(this.BTN_DownloadAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(463, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(139, 349);
            this.panel2.TabIndex = 8;
            // 
            // LogDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 368);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "LogDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "LogDownloadTool";
            this.Text = "Remote log download manager";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogsDataTable)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DarkUI.Controls.DarkButton BTN_Refresh;
        private System.Windows.Forms.Panel panel1;
        private DarkUI.Controls.DarkButton BTN_Download;
        private DarkUI.Controls.DarkButton BTN_DownloadAll;
        private DarkUI.Controls.DarkLabel StatusLabel;
        private System.Windows.Forms.DataGridView LogsDataTable;
        private System.Windows.Forms.Panel panel2;
    }
}
