namespace LorsaNor.Calibrations
{
    partial class CalibrationDriftPanel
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpTraceElements = new System.Windows.Forms.TabPage();
            this.driftSubPanelTraceElements = new LorsaNor.Calibrations.CalibrationDriftSubPanel();
            this.tpUPb = new System.Windows.Forms.TabPage();
            this.driftSubPanelUPb = new LorsaNor.Calibrations.CalibrationDriftSubPanel();
            this.tpRatios = new System.Windows.Forms.TabPage();
            this.driftSubPanelRatios = new LorsaNor.Calibrations.CalibrationDriftSubPanel();
            this.tabControl1.SuspendLayout();
            this.tpTraceElements.SuspendLayout();
            this.tpUPb.SuspendLayout();
            this.tpRatios.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpTraceElements);
            this.tabControl1.Controls.Add(this.tpUPb);
            this.tabControl1.Controls.Add(this.tpRatios);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(770, 485);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpTraceElements
            // 
            this.tpTraceElements.Controls.Add(this.driftSubPanelTraceElements);
            this.tpTraceElements.Location = new System.Drawing.Point(4, 22);
            this.tpTraceElements.Name = "tpTraceElements";
            this.tpTraceElements.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraceElements.Size = new System.Drawing.Size(762, 459);
            this.tpTraceElements.TabIndex = 0;
            this.tpTraceElements.Text = "Trace Elements";
            this.tpTraceElements.UseVisualStyleBackColor = true;
            // 
            // driftSubPanelTraceElements
            // 
            this.driftSubPanelTraceElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driftSubPanelTraceElements.Location = new System.Drawing.Point(3, 3);
            this.driftSubPanelTraceElements.Name = "driftSubPanelTraceElements";
            this.driftSubPanelTraceElements.Size = new System.Drawing.Size(756, 453);
            this.driftSubPanelTraceElements.TabIndex = 0;
            // 
            // tpUPb
            // 
            this.tpUPb.Controls.Add(this.driftSubPanelUPb);
            this.tpUPb.Location = new System.Drawing.Point(4, 22);
            this.tpUPb.Name = "tpUPb";
            this.tpUPb.Padding = new System.Windows.Forms.Padding(3);
            this.tpUPb.Size = new System.Drawing.Size(762, 459);
            this.tpUPb.TabIndex = 1;
            this.tpUPb.Text = "U-Pb Dating";
            this.tpUPb.UseVisualStyleBackColor = true;
            // 
            // driftSubPanelUPb
            // 
            this.driftSubPanelUPb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driftSubPanelUPb.Location = new System.Drawing.Point(3, 3);
            this.driftSubPanelUPb.Name = "driftSubPanelUPb";
            this.driftSubPanelUPb.Size = new System.Drawing.Size(756, 453);
            this.driftSubPanelUPb.TabIndex = 0;
            // 
            // tpRatios
            // 
            this.tpRatios.Controls.Add(this.driftSubPanelRatios);
            this.tpRatios.Location = new System.Drawing.Point(4, 22);
            this.tpRatios.Name = "tpRatios";
            this.tpRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios.Size = new System.Drawing.Size(762, 459);
            this.tpRatios.TabIndex = 2;
            this.tpRatios.Text = "Quantified Ratios";
            this.tpRatios.UseVisualStyleBackColor = true;
            // 
            // driftSubPanelRatios
            // 
            this.driftSubPanelRatios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driftSubPanelRatios.Location = new System.Drawing.Point(3, 3);
            this.driftSubPanelRatios.Name = "driftSubPanelRatios";
            this.driftSubPanelRatios.Size = new System.Drawing.Size(756, 453);
            this.driftSubPanelRatios.TabIndex = 0;
            // 
            // CalibrationDriftPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "CalibrationDriftPanel";
            this.Size = new System.Drawing.Size(770, 485);
            this.tabControl1.ResumeLayout(false);
            this.tpTraceElements.ResumeLayout(false);
            this.tpUPb.ResumeLayout(false);
            this.tpRatios.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpTraceElements;
        private LorsaNor.Calibrations.CalibrationDriftSubPanel driftSubPanelTraceElements;
        private System.Windows.Forms.TabPage tpUPb;
        private LorsaNor.Calibrations.CalibrationDriftSubPanel driftSubPanelUPb;
        private System.Windows.Forms.TabPage tpRatios;
        private LorsaNor.Calibrations.CalibrationDriftSubPanel driftSubPanelRatios;
    }
}
