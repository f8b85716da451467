namespace torsaFen.Forms.Docking
{
    partial class DockSpeedPlot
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
            this.speedPlotOxy = new OxyPlot.WindowsForms.PlotView();
            this.SuspendLayout();
            // 
            // speedPlotOxy
            // 
            this.speedPlotOxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.speedPlotOxy.Location = new System.Drawing.Point(0, 25);
            this.speedPlotOxy.Name = "speedPlotOxy";
            this.speedPlotOxy.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.speedPlotOxy.Size = new System.Drawing.Size(653, 145);
            this.speedPlotOxy.TabIndex = 0;
            this.speedPlotOxy.Text = "plotView1";
            this.speedPlotOxy.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.speedPlotOxy.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.speedPlotOxy.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // DockSpeedPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.speedPlotOxy);
            this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Bottom;
            this.DockText = "Air- Ground speed Plot";
            this.Name = "DockSpeedPlot";
            this.SerializationKey = "DockSpeedPlot";
            this.Size = new System.Drawing.Size(653, 170);
            this.ResumeLayout(false);
        }

        private OxyPlot.WindowsForms.PlotView speedPlotOxy;
    }
}
