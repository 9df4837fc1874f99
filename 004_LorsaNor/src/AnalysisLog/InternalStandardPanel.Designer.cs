namespace LorsaNor.AnalysisLog
{
    partial class InternalStandardPanel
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscbDisplayType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbToggleErrorColumns = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDecreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnIncreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnFitCols = new System.Windows.Forms.ToolStripButton();
            this.tsbAllOK = new System.Windows.Forms.ToolStripLabel();
            this.olvAnalysisLog = new LorsaNor.Helpers.ObjectListViewWithTracker();
            this.olvCol_LBNum = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_ALNum = new BrightIdeasSoftware.OLVColumn();
            this.olvcFileName = new BrightIdeasSoftware.OLVColumn();
            this.olvcSampleName = new BrightIdeasSoftware.OLVColumn();
            this.olvcName = new BrightIdeasSoftware.OLVColumn();
            this.olvcComplete = new BrightIdeasSoftware.OLVColumn();
            this.olvcQS = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_StoichNormTotal = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvAnalysisLog)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fillDownToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(133, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // fillDownToolStripMenuItem
            // 
            this.fillDownToolStripMenuItem.Name = "fillDownToolStripMenuItem";
            this.fillDownToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.fillDownToolStripMenuItem.Text = "Fill Down...";
            this.fillDownToolStripMenuItem.Click += new System.EventHandler(this.fillDownToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tscbDisplayType,
            this.toolStripSeparator1,
            this.tsbToggleErrorColumns,
            this.toolStripSeparator2,
            this.btnDecreasePrecision,
            this.btnIncreasePrecision,
            this.btnFitCols,
            this.tsbAllOK});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(592, 39);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(37, 36);
            this.toolStripLabel1.Text = "Units:";
            // 
            // tscbDisplayType
            // 
            this.tscbDisplayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbDisplayType.Name = "tscbDisplayType";
            this.tscbDisplayType.Size = new System.Drawing.Size(190, 39);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbToggleErrorColumns
            // 
            this.tsbToggleErrorColumns.Image = global::LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.tsbToggleErrorColumns.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbToggleErrorColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbToggleErrorColumns.Name = "tsbToggleErrorColumns";
            this.tsbToggleErrorColumns.Size = new System.Drawing.Size(119, 36);
            this.tsbToggleErrorColumns.Text = "Error Columns";
            this.tsbToggleErrorColumns.Click += new System.EventHandler(this.tsbToggleErrorColumns_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDecreasePrecision
            // 
            this.btnDecreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDecreasePrecision.Image = global::LorsaNor.LorsaNor_Icons_v1.DecimalsDecrease_32;
            this.btnDecreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDecreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDecreasePrecision.Name = "btnDecreasePrecision";
            this.btnDecreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnDecreasePrecision.Text = "Reduce Precision";
            this.btnDecreasePrecision.Click += new System.EventHandler(this.btnDecreasePrecision_Click);
            // 
            // btnIncreasePrecision
            // 
            this.btnIncreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnIncreasePrecision.Image = global::LorsaNor.LorsaNor_Icons_v1.DecimalsIncrease_32;
            this.btnIncreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnIncreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnIncreasePrecision.Name = "btnIncreasePrecision";
            this.btnIncreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnIncreasePrecision.Text = "Increase Precision";
            this.btnIncreasePrecision.Click += new System.EventHandler(this.btnIncreasePrecision_Click);
            // 
            // btnFitCols
            // 
            this.btnFitCols.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFitCols.Image = global::LorsaNor.LorsaNor_Icons_v1.AutoSizeColumns_32;
            this.btnFitCols.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFitCols.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFitCols.Name = "btnFitCols";
            this.btnFitCols.Size = new System.Drawing.Size(36, 36);
            this.btnFitCols.Text = "Fit Columns";
            this.btnFitCols.Click += new System.EventHandler(this.btnFitCols_Click);
            // 
            // tsbAllOK
            // 
            this.tsbAllOK.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAllOK.Image = global::LorsaNor.LorsaNor_Icons_v1.StatusBad_16;
            this.tsbAllOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbAllOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAllOK.Name = "tsbAllOK";
            this.tsbAllOK.Size = new System.Drawing.Size(39, 36);
            this.tsbAllOK.Text = "OK";
            this.tsbAllOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // olvAnalysisLog
            // 
            this.olvAnalysisLog.AllColumns.Add(this.olvCol_LBNum);
            this.olvAnalysisLog.AllColumns.Add(this.olvCol_ALNum);
            this.olvAnalysisLog.AllColumns.Add(this.olvcFileName);
            this.olvAnalysisLog.AllColumns.Add(this.olvcSampleName);
            this.olvAnalysisLog.AllColumns.Add(this.olvcName);
            this.olvAnalysisLog.AllColumns.Add(this.olvcComplete);
            this.olvAnalysisLog.AllColumns.Add(this.olvcQS);
            this.olvAnalysisLog.AllColumns.Add(this.olvCol_StoichNormTotal);
            this.olvAnalysisLog.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvAnalysisLog.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.olvAnalysisLog.CellEditEnterChangesRows = true;
            this.olvAnalysisLog.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvAnalysisLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_LBNum,
            this.olvCol_ALNum,
            this.olvcFileName,
            this.olvcSampleName,
            this.olvcName,
            this.olvcComplete,
            this.olvcQS,
            this.olvCol_StoichNormTotal});
            this.olvAnalysisLog.ContextMenuStrip = this.contextMenuStrip1;
            this.olvAnalysisLog.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvAnalysisLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvAnalysisLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvAnalysisLog.GridLines = true;
            this.olvAnalysisLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvAnalysisLog.HideSelection = false;
            this.olvAnalysisLog.Location = new System.Drawing.Point(0, 39);
            this.olvAnalysisLog.MultiSelect = false;
            this.olvAnalysisLog.Name = "olvAnalysisLog";
            this.olvAnalysisLog.PersistentCheckBoxes = false;
            this.olvAnalysisLog.SelectAllOnControlA = false;
            this.olvAnalysisLog.SelectColumnsOnRightClick = false;
            this.olvAnalysisLog.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.olvAnalysisLog.ShowFilterMenuOnRightClick = false;
            this.olvAnalysisLog.ShowGroups = false;
            this.olvAnalysisLog.ShowImagesOnSubItems = true;
            this.olvAnalysisLog.ShowSortIndicators = false;
            this.olvAnalysisLog.Size = new System.Drawing.Size(592, 367);
            this.olvAnalysisLog.TabIndex = 5;
            this.olvAnalysisLog.UseAlternatingBackColors = true;
            this.olvAnalysisLog.UseCellFormatEvents = true;
            this.olvAnalysisLog.UseCompatibleStateImageBehavior = false;
            this.olvAnalysisLog.UseOverlays = false;
            this.olvAnalysisLog.View = System.Windows.Forms.View.Details;
            this.olvAnalysisLog.VirtualMode = true;
            this.olvAnalysisLog.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditStarting);
            this.olvAnalysisLog.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvAnalysisLog_FormatCell);
            // 
            // olvCol_LBNum
            // 
            this.olvCol_LBNum.AspectName = "";
            this.olvCol_LBNum.IsEditable = false;
            this.olvCol_LBNum.Text = "LB#";
            this.olvCol_LBNum.Width = 40;
            // 
            // olvCol_ALNum
            // 
            this.olvCol_ALNum.IsEditable = false;
            this.olvCol_ALNum.Text = "AL#";
            this.olvCol_ALNum.Width = 40;
            // 
            // olvcFileName
            // 
            this.olvcFileName.IsEditable = false;
            this.olvcFileName.Text = "Filename";
            this.olvcFileName.Width = 100;
            // 
            // olvcSampleName
            // 
            this.olvcSampleName.IsEditable = false;
            this.olvcSampleName.Searchable = false;
            this.olvcSampleName.Sortable = false;
            this.olvcSampleName.Text = "Sample Name";
            this.olvcSampleName.Width = 100;
            // 
            // olvcName
            // 
            this.olvcName.AspectName = "Name";
            this.olvcName.IsEditable = false;
            this.olvcName.Searchable = false;
            this.olvcName.Sortable = false;
            this.olvcName.Text = "Name";
            this.olvcName.Width = 100;
            // 
            // olvcComplete
            // 
            this.olvcComplete.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvcComplete.IsEditable = false;
            this.olvcComplete.Text = "Complete";
            this.olvcComplete.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvcComplete.Width = 80;
            // 
            // olvcQS
            // 
            this.olvcQS.AspectName = "QuantSetupName";
            this.olvcQS.IsEditable = false;
            this.olvcQS.Searchable = false;
            this.olvcQS.Sortable = false;
            this.olvcQS.Text = "Q.S.";
            this.olvcQS.Width = 120;
            // 
            // olvCol_StoichNormTotal
            // 
            this.olvCol_StoichNormTotal.AspectName = "";
            this.olvCol_StoichNormTotal.Text = "Total % (w / w)";
            this.olvCol_StoichNormTotal.Width = 100;
            // 
            // InternalStandardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.olvAnalysisLog);
            this.Controls.Add(this.toolStrip1);
            this.Name = "InternalStandardPanel";
            this.Size = new System.Drawing.Size(592, 406);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvAnalysisLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Helpers.ObjectListViewWithTracker olvAnalysisLog;
        private BrightIdeasSoftware.OLVColumn olvcSampleName;
        private BrightIdeasSoftware.OLVColumn olvcName;
        private BrightIdeasSoftware.OLVColumn olvcQS;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox tscbDisplayType;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbToggleErrorColumns;
        private BrightIdeasSoftware.OLVColumn olvcComplete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDecreasePrecision;
        private System.Windows.Forms.ToolStripButton btnIncreasePrecision;
        private System.Windows.Forms.ToolStripButton btnFitCols;
        private System.Windows.Forms.ToolStripLabel tsbAllOK;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fillDownToolStripMenuItem;
        private BrightIdeasSoftware.OLVColumn olvCol_StoichNormTotal;
        private BrightIdeasSoftware.OLVColumn olvcFileName;
        private BrightIdeasSoftware.OLVColumn olvCol_LBNum;
        private BrightIdeasSoftware.OLVColumn olvCol_ALNum;
    }
}
