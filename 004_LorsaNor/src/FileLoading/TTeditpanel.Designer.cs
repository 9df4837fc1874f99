namespace LorsaNor.FileLoading {
    partial class TTeditpanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.olvTimingTemplateTable = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Format = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Name = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_NumAssigned = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_NumMasses = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_SweepTime = new BrightIdeasSoftware.OLVColumn();
            this.cmsTT_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCopyToTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCopyFromTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tslProfileTTsAreAvailable = new System.Windows.Forms.ToolStripLabel();
            this.tTconfigurator1 = new TTconfigurator();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplateTable)).BeginInit();
            this.cmsTT_ContextMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.olvTimingTemplateTable);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tTconfigurator1);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(12);
            this.splitContainer1.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // olvTimingTemplateTable
            // 
            this.olvTimingTemplateTable.AllColumns.Add(this.olvCol_Format);
            this.olvTimingTemplateTable.AllColumns.Add(this.olvCol_Name);
            this.olvTimingTemplateTable.AllColumns.Add(this.olvCol_NumAssigned);
            this.olvTimingTemplateTable.AllColumns.Add(this.olvCol_NumMasses);
            this.olvTimingTemplateTable.AllColumns.Add(this.olvCol_SweepTime);
            this.olvTimingTemplateTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvTimingTemplateTable.CellEditUseWholeCell = false;
            this.olvTimingTemplateTable.CheckedAspectName = "";
            this.olvTimingTemplateTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Format,
            this.olvCol_Name,
            this.olvCol_NumAssigned,
            this.olvCol_NumMasses,
            this.olvCol_SweepTime});
            this.olvTimingTemplateTable.ContextMenuStrip = this.cmsTT_ContextMenu;
            this.olvTimingTemplateTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvTimingTemplateTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvTimingTemplateTable.EmptyListMsg = "No Timing Templates";
            this.olvTimingTemplateTable.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.olvTimingTemplateTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvTimingTemplateTable.FullRowSelect = true;
            this.olvTimingTemplateTable.GridLines = true;
            this.olvTimingTemplateTable.HasCollapsibleGroups = false;
            this.olvTimingTemplateTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvTimingTemplateTable.HideSelection = false;
            this.olvTimingTemplateTable.Location = new System.Drawing.Point(0, 39);
            this.olvTimingTemplateTable.Name = "olvTimingTemplateTable";
            this.olvTimingTemplateTable.ShowGroups = false;
            this.olvTimingTemplateTable.ShowImagesOnSubItems = true;
            this.olvTimingTemplateTable.ShowSortIndicators = false;
            this.olvTimingTemplateTable.Size = new System.Drawing.Size(400, 561);
            this.olvTimingTemplateTable.TabIndex = 14;
            this.olvTimingTemplateTable.UseAlternatingBackColors = true;
            this.olvTimingTemplateTable.UseCompatibleStateImageBehavior = false;
            this.olvTimingTemplateTable.UseSubItemCheckBoxes = true;
            this.olvTimingTemplateTable.UseTranslucentSelection = true;
            this.olvTimingTemplateTable.View = System.Windows.Forms.View.Details;
            this.olvTimingTemplateTable.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvTimingTemplateTable_FormatRow);
            this.olvTimingTemplateTable.SelectionChanged += new System.EventHandler(this.olvTimingTemplateTable_SelectionChanged);
            // 
            // olvCol_Format
            // 
            this.olvCol_Format.AspectName = "SourceFormat";
            this.olvCol_Format.IsEditable = false;
            this.olvCol_Format.Text = "Format";
            this.olvCol_Format.Width = 80;
            // 
            // olvCol_Name
            // 
            this.olvCol_Name.AspectName = "UniqueName";
            this.olvCol_Name.IsEditable = false;
            this.olvCol_Name.Text = "Name";
            this.olvCol_Name.Width = 80;
            // 
            // olvCol_NumAssigned
            // 
            this.olvCol_NumAssigned.IsEditable = false;
            this.olvCol_NumAssigned.Text = "# Assigned";
            this.olvCol_NumAssigned.Width = 80;
            // 
            // olvCol_NumMasses
            // 
            this.olvCol_NumMasses.AspectName = "GetNumberOfMasses";
            this.olvCol_NumMasses.IsEditable = false;
            this.olvCol_NumMasses.Text = "# Masses";
            this.olvCol_NumMasses.Width = 80;
            // 
            // olvCol_SweepTime
            // 
            this.olvCol_SweepTime.AspectName = "SweepTime";
            this.olvCol_SweepTime.AspectToStringFormat = "{0:0.000000}";
            this.olvCol_SweepTime.IsEditable = false;
            this.olvCol_SweepTime.Text = "Sweep (s)";
            this.olvCol_SweepTime.Width = 80;
            // 
            // cmsTT_ContextMenu
            // 
            this.cmsTT_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopyToTarget,
            this.toolStripSeparator1,
            this.btnCopyFromTarget});
            this.cmsTT_ContextMenu.Name = "contextMenuStrip1";
            this.cmsTT_ContextMenu.Size = new System.Drawing.Size(173, 86);
            this.cmsTT_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTTs_ContextDropDown_Opening);
            // 
            // btnCopyToTarget
            // 
            this.btnCopyToTarget.Image = LorsaNor_Icons_v1.CopyFromProfile_32;
            this.btnCopyToTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopyToTarget.Name = "btnCopyToTarget";
            this.btnCopyToTarget.Size = new System.Drawing.Size(172, 38);
            this.btnCopyToTarget.Text = "Copy to Project";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // btnCopyFromTarget
            // 
            this.btnCopyFromTarget.Image = LorsaNor_Icons_v1.CopyToProfile_32;
            this.btnCopyFromTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopyFromTarget.Name = "btnCopyFromTarget";
            this.btnCopyFromTarget.Size = new System.Drawing.Size(172, 38);
            this.btnCopyFromTarget.Text = "Copy to Profile";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator8,
            this.tsbCopy,
            this.btnDelete,
            this.tslProfileTTsAreAvailable});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(400, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.toolStripLabel1.Image = LorsaNor_Icons_v1.Padlock_Locked_32;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(90, 36);
            this.toolStripLabel1.Text = "Profile";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbCopy
            // 
            this.tsbCopy.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(71, 36);
            this.tsbCopy.Text = "Copy";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.btnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(76, 36);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tslProfileTTsAreAvailable
            // 
            this.tslProfileTTsAreAvailable.Name = "tslProfileTTsAreAvailable";
            this.tslProfileTTsAreAvailable.Size = new System.Drawing.Size(204, 15);
            this.tslProfileTTsAreAvailable.Text = "Profile Timing Templates(s) Available";
            // 
            // tTconfigurator1
            // 
            this.tTconfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tTconfigurator1.Location = new System.Drawing.Point(12, 12);
            this.tTconfigurator1.MinimumSize = new System.Drawing.Size(520, 300);
            this.tTconfigurator1.Name = "tTconfigurator1";
            this.tTconfigurator1.Padding = new System.Windows.Forms.Padding(12);
            this.tTconfigurator1.Size = new System.Drawing.Size(520, 576);
            this.tTconfigurator1.TabIndex = 0;
            // 
            // TTeditpanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TTeditpanel";
            this.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplateTable)).EndInit();
            this.cmsTT_ContextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private BrightIdeasSoftware.ObjectListView olvTimingTemplateTable;
        private BrightIdeasSoftware.OLVColumn olvCol_Name;
        private BrightIdeasSoftware.OLVColumn olvCol_NumMasses;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private TTconfigurator tTconfigurator1;
        private System.Windows.Forms.ToolStripLabel tslProfileTTsAreAvailable;
        private BrightIdeasSoftware.OLVColumn olvCol_SweepTime;
        private BrightIdeasSoftware.OLVColumn olvCol_Format;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.ContextMenuStrip cmsTT_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem btnCopyToTarget;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem btnCopyFromTarget;
        private BrightIdeasSoftware.OLVColumn olvCol_NumAssigned;
    }
}
