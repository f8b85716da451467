namespace torsaFen.Forms.Docking
{
    partial class DockMessages
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            MessagesBox = new DarkUI.Controls.DarkTextBox();
            DockMessagesMenu = new DarkUI.Controls.DarkContextMenu();
            clearMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DockMessagesMenu.SuspendLayout();
            SuspendLayout();
            // 
            // MessagesBox
            // 
            MessagesBox.BackColor = System.Drawing.Color.FromArgb(69, 73, 74);
            MessagesBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            MessagesBox.ContextMenuStrip = DockMessagesMenu;
            MessagesBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            MessagesBox.Dock = System.Windows.Forms.DockStyle.Fill;
            MessagesBox.Font = new System.Drawing.Font("Microsoft YaHei UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            MessagesBox.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            MessagesBox.Location = new System.Drawing.Point(0, 25);
            MessagesBox.Multiline = true;
            MessagesBox.Name = "MessagesBox";
            MessagesBox.ReadOnly = true;
            MessagesBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            MessagesBox.Size = new System.Drawing.Size(294, 276);
            MessagesBox.TabIndex = 4;
            // 
            // DockMessagesMenu
            // 
            DockMessagesMenu.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
            DockMessagesMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            DockMessagesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { clearMessagesToolStripMenuItem });
            DockMessagesMenu.Name = "DockMessagesMenu";
            DockMessagesMenu.Size = new System.Drawing.Size(181, 48);
            // 
            // clearMessagesToolStripMenuItem
            // 
            clearMessagesToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            clearMessagesToolStripMenuItem.Name = "clearMessagesToolStripMenuItem";
            clearMessagesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            clearMessagesToolStripMenuItem.Text = "Clear messages";
            clearMessagesToolStripMenuItem.Click += clearMessagesToolStripMenuItem_Click;
            // 
            // DockMessages
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(MessagesBox);
            DefaultDockArea = DarkUI.Docking.DarkDockArea.Left;
            DockText = "Messages";
            Name = "DockMessages";
            SerializationKey = "DockMessages";
            Size = new System.Drawing.Size(294, 301);
            DockMessagesMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public DarkUI.Controls.DarkTextBox MessagesBox;
        private DarkUI.Controls.DarkContextMenu DockMessagesMenu;
        private System.Windows.Forms.ToolStripMenuItem clearMessagesToolStripMenuItem;
    }
}
