namespace LorsaNor.Calibrations
{
    partial class CalibrationDriftSubPanel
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
            this.olvDriftTable = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_CalibrationName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_SRM = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_IS = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_laserConditions = new BrightIdeasSoftware.OLVColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.calibrationDriftChart1 = new LorsaNor.Calibrations.CalibrationDriftChart();
            ((System.ComponentModel.ISupportInitialize)(this.olvDriftTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvDriftTable
            // 
            this.olvDriftTable.AllColumns.Add(this.olvCol_CalibrationName);
            this.olvDriftTable.AllColumns.Add(this.olvCol_SRM);
            this.olvDriftTable.AllColumns.Add(this.olvCol_IS);
            this.olvDriftTable.AllColumns.Add(this.olvCol_laserConditions);
            this.olvDriftTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.olvDriftTable.CellEditUseWholeCell = false;
            this.olvDriftTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_CalibrationName,
            this.olvCol_SRM,
            this.olvCol_IS,
            this.olvCol_laserConditions});
            this.olvDriftTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvDriftTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvDriftTable.EmptyListMsg = "No calibrations in project.";
            this.olvDriftTable.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.olvDriftTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvDriftTable.FullRowSelect = true;
            this.olvDriftTable.GridLines = true;
            this.olvDriftTable.HasCollapsibleGroups = false;
            this.olvDriftTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvDriftTable.Location = new System.Drawing.Point(0, 0);
            this.olvDriftTable.Name = "olvDriftTable";
            this.olvDriftTable.SelectColumnsOnRightClick = false;
            this.olvDriftTable.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.olvDriftTable.ShowGroups = false;
            this.olvDriftTable.ShowImagesOnSubItems = true;
            this.olvDriftTable.ShowSortIndicators = false;
            this.olvDriftTable.Size = new System.Drawing.Size(640, 200);
            this.olvDriftTable.SortGroupItemsByPrimaryColumn = false;
            this.olvDriftTable.TabIndex = 9;
            this.olvDriftTable.UseAlternatingBackColors = true;
            this.olvDriftTable.UseCellFormatEvents = true;
            this.olvDriftTable.UseCompatibleStateImageBehavior = false;
            this.olvDriftTable.UseTranslucentSelection = true;
            this.olvDriftTable.View = System.Windows.Forms.View.Details;
            this.olvDriftTable.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvDriftTable_FormatCell);
            this.olvDriftTable.SelectionChanged += new System.EventHandler(this.olvDriftTable_SelectionChanged);
            // 
            // olvCol_CalibrationName
            // 
            this.olvCol_CalibrationName.AspectName = "QS";
            this.olvCol_CalibrationName.IsEditable = false;
            this.olvCol_CalibrationName.MinimumWidth = 50;
            this.olvCol_CalibrationName.Text = "Quant Setup";
            this.olvCol_CalibrationName.Width = 100;
            // 
            // olvCol_SRM
            // 
            this.olvCol_SRM.AspectName = "SRM";
            this.olvCol_SRM.IsEditable = false;
            this.olvCol_SRM.Text = "SRM";
            this.olvCol_SRM.Width = 100;
            // 
            // olvCol_IS
            // 
            this.olvCol_IS.AspectName = "IS";
            this.olvCol_IS.IsEditable = false;
            this.olvCol_IS.Text = "IS";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.olvDriftTable);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.calibrationDriftChart1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(640, 480);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 10;
            // 
            // calibrationDriftChart1
            // 
            this.calibrationDriftChart1.BackColor = System.Drawing.SystemColors.Window;
            this.calibrationDriftChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationDriftChart1.Location = new System.Drawing.Point(0, 0);
            this.calibrationDriftChart1.Name = "calibrationDriftChart1";
            this.calibrationDriftChart1.Size = new System.Drawing.Size(640, 276);
            this.calibrationDriftChart1.TabIndex = 0;
            // 
            // olvCol_laserConditions
            // 
            this.olvCol_laserConditions.AspectName = "LaserConditions";
            this.olvCol_laserConditions.Text = "Laser Conditions";
            this.olvCol_laserConditions.Width = 180;
            // 
            // CalibrationDriftSubPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CalibrationDriftSubPanel";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.olvDriftTable)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvDriftTable;
        private BrightIdeasSoftware.OLVColumn olvCol_CalibrationName;
        private BrightIdeasSoftware.OLVColumn olvCol_SRM;
        private BrightIdeasSoftware.OLVColumn olvCol_IS;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private CalibrationDriftChart calibrationDriftChart1;
        private BrightIdeasSoftware.OLVColumn olvCol_laserConditions;
    }
}
