namespace torsaFen.Forms.Docking
{
    partial class DockBatteryPlot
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
            this.LivePlotOxy = new OxyPlot.WindowsForms.PlotView();
            this.SuspendLayout();
            // 
            // LivePlotOxy
            // 
            this.LivePlotOxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LivePlotOxy.Location = new System.Drawing.Point(0, 25);
            this.LivePlotOxy.Name = "LivePlotOxy";
            this.LivePlotOxy.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.LivePlotOxy.Size = new System.Drawing.Size(542, 150);
            this.LivePlotOxy.TabIndex = 1;
            this.LivePlotOxy.Text = "plotView1";
            this.LivePlotOxy.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.LivePlotOxy.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.LivePlotOxy.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // DockBatteryPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LivePlotOxy);
            this.DefaultDockArea = DarkUI.Docking.DarkDockArea.Bottom;
            this.DockText = "Battery Plot";
            this.Name = "DockBatteryPlot";
            this.SerializationKey = "DockBatteryPlot";
            this.Size = new System.Drawing.Size(542, 175);
            this.Tag = "";
            this.ResumeLayout(false);
        }

        private OxyPlot.WindowsForms.PlotView LivePlotOxy;
    }
}
