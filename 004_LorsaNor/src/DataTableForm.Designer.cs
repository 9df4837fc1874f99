namespace LorsaNor
{
    partial class DataTableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BrightIdeasSoftware.ObjectListView olvDataTable;
        private BrightIdeasSoftware.OLVColumn olvColSweep;
        private BrightIdeasSoftware.OLVColumn olvColTime;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStrip toolStrip1;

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
            this.olvDataTable = new BrightIdeasSoftware.ObjectListView();
            this.olvColSweep = new BrightIdeasSoftware.OLVColumn();
            this.olvColTime = new BrightIdeasSoftware.OLVColumn();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip1.SuspendLayout();
            this.olvDataTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvDataTable
            // 
            this.olvDataTable.AllColumns.Add(this.olvColSweep);
            this.olvDataTable.AllColumns.Add(this.olvColTime);
            this.olvDataTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColSweep,
            this.olvColTime});
            this.olvDataTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvDataTable.FullRowSelect = true;
            this.olvDataTable.GridLines = true;
            this.olvDataTable.HideSelection = false;
            this.olvDataTable.Location = new System.Drawing.Point(0, 0);
            this.olvDataTable.Name = "olvDataTable";
            this.olvDataTable.ShowGroups = false;
            this.olvDataTable.Size = new System.Drawing.Size(784, 523);
            this.olvDataTable.TabIndex = 0;
            this.olvDataTable.UseCompatibleStateImageBehavior = false;
            this.olvDataTable.View = System.Windows.Forms.View.Details;
            // 
            // olvColSweep
            // 
            this.olvColSweep.AspectName = "ProjectSweepNumber";
            this.olvColSweep.IsEditable = false;
            this.olvColSweep.Text = "Sweep";
            this.olvColSweep.Width = 70;
            // 
            // olvColTime
            // 
            this.olvColTime.IsEditable = false;
            this.olvColTime.Text = "Time (s)";
            this.olvColTime.Width = 90;
            // 
            // tsbClose
            // 
            this.tsbClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbClose.AutoToolTip = false;
            this.tsbClose.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.tsbClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(70, 36);
            this.tsbClose.Text = "Close";
            this.tsbClose.Click += new System.EventHandler(this.ClickButtonClose);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // DataTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.olvDataTable);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "DataTableForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Table";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.olvDataTable.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
