using LorsaNor.QuantSetups;

namespace LorsaNor.QuantSetups
{
    partial class QSeditpanel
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
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.olvQuantSetupTable = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_QS_Name = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_Min = new BrightIdeasSoftware.OLVColumn();
            this.olvcNumMasses = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_CalSRMs = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_SecSRMs = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_IS = new BrightIdeasSoftware.OLVColumn();
            this.cmsQS_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCopyToTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCopyFromTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tslProfileQSsAreAvailable = new System.Windows.Forms.ToolStripLabel();
            this.quantSetupConfigurator1 = new LorsaNor.QuantSetups.QSconfigurator();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQuantSetupTable)).BeginInit();
            this.cmsQS_ContextMenu.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.olvQuantSetupTable);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.quantSetupConfigurator1);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(12);
            this.splitContainer1.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 0;
            // 
            // olvQuantSetupTable
            // 
            this.olvQuantSetupTable.AllColumns.Add(this.olvCol_QS_Name);
            this.olvQuantSetupTable.AllColumns.Add(this.olvCol_QS_Min);
            this.olvQuantSetupTable.AllColumns.Add(this.olvcNumMasses);
            this.olvQuantSetupTable.AllColumns.Add(this.olvCol_QS_CalSRMs);
            this.olvQuantSetupTable.AllColumns.Add(this.olvCol_QS_SecSRMs);
            this.olvQuantSetupTable.AllColumns.Add(this.olvCol_QS_IS);
            this.olvQuantSetupTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQuantSetupTable.CellEditUseWholeCell = false;
            this.olvQuantSetupTable.CheckedAspectName = "";
            this.olvQuantSetupTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_QS_Name,
            this.olvCol_QS_Min,
            this.olvcNumMasses,
            this.olvCol_QS_CalSRMs,
            this.olvCol_QS_SecSRMs,
            this.olvCol_QS_IS});
            this.olvQuantSetupTable.ContextMenuStrip = this.cmsQS_ContextMenu;
            this.olvQuantSetupTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQuantSetupTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvQuantSetupTable.EmptyListMsg = "Add a Quantification Setup using the \"+\" button";
            this.olvQuantSetupTable.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.olvQuantSetupTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvQuantSetupTable.FullRowSelect = true;
            this.olvQuantSetupTable.GridLines = true;
            this.olvQuantSetupTable.HasCollapsibleGroups = false;
            this.olvQuantSetupTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQuantSetupTable.HideSelection = false;
            this.olvQuantSetupTable.Location = new System.Drawing.Point(0, 39);
            this.olvQuantSetupTable.Name = "olvQuantSetupTable";
            this.olvQuantSetupTable.ShowGroups = false;
            this.olvQuantSetupTable.ShowImagesOnSubItems = true;
            this.olvQuantSetupTable.ShowSortIndicators = false;
            this.olvQuantSetupTable.Size = new System.Drawing.Size(400, 561);
            this.olvQuantSetupTable.TabIndex = 14;
            this.olvQuantSetupTable.UseAlternatingBackColors = true;
            this.olvQuantSetupTable.UseCompatibleStateImageBehavior = false;
            this.olvQuantSetupTable.UseSubItemCheckBoxes = true;
            this.olvQuantSetupTable.UseTranslucentSelection = true;
            this.olvQuantSetupTable.View = System.Windows.Forms.View.Details;
            this.olvQuantSetupTable.SelectionChanged += new System.EventHandler(this.olvQuantSetupTable_SelectionChanged);
            // 
            // olvCol_QS_Name
            // 
            this.olvCol_QS_Name.AspectName = "UniqueName";
            this.olvCol_QS_Name.IsEditable = false;
            this.olvCol_QS_Name.Text = "Name";
            this.olvCol_QS_Name.Width = 80;
            // 
            // olvCol_QS_Min
            // 
            this.olvCol_QS_Min.AspectName = "MineralName";
            this.olvCol_QS_Min.IsEditable = false;
            this.olvCol_QS_Min.Text = "Mineral";
            this.olvCol_QS_Min.Width = 80;
            // 
            // olvcNumMasses
            // 
            this.olvcNumMasses.AspectName = "GetNumberOfMasses";
            this.olvcNumMasses.IsEditable = false;
            this.olvcNumMasses.Text = "# Masses";
            this.olvcNumMasses.Width = 80;
            // 
            // olvCol_QS_CalSRMs
            // 
            this.olvCol_QS_CalSRMs.AspectName = "GetCalibrationSRMList";
            this.olvCol_QS_CalSRMs.IsEditable = false;
            this.olvCol_QS_CalSRMs.Text = "Cal. RMs";
            this.olvCol_QS_CalSRMs.Width = 80;
            // 
            // olvCol_QS_SecSRMs
            // 
            this.olvCol_QS_SecSRMs.AspectName = "GetSecondarySRMList";
            this.olvCol_QS_SecSRMs.IsEditable = false;
            this.olvCol_QS_SecSRMs.Text = "Sec. RMs";
            this.olvCol_QS_SecSRMs.Width = 80;
            // 
            // olvCol_QS_IS
            // 
            this.olvCol_QS_IS.AspectName = "GetISList";
            this.olvCol_QS_IS.IsEditable = false;
            this.olvCol_QS_IS.Text = "Int. Stds.";
            this.olvCol_QS_IS.Width = 80;
            // 
            // cmsQS_ContextMenu
            // 
            this.cmsQS_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopyToTarget,
            this.toolStripSeparator1,
            this.btnCopyFromTarget});
            this.cmsQS_ContextMenu.Name = "contextMenuStrip1";
            this.cmsQS_ContextMenu.Size = new System.Drawing.Size(272, 86);
            this.cmsQS_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsQSes_ContextDropDown_Opening);
            // 
            // btnCopyToTarget
            // 
            this.btnCopyToTarget.Image = global::LorsaNor_Icons_v1.CopyFromProfile_32;
            this.btnCopyToTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopyToTarget.Name = "btnCopyToTarget";
            this.btnCopyToTarget.Size = new System.Drawing.Size(271, 38);
            this.btnCopyToTarget.Text = "Copy to Target";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(268, 6);
            // 
            // btnCopyFromTarget
            // 
            this.btnCopyFromTarget.Image = global::LorsaNor_Icons_v1.CopyToProfile_32;
            this.btnCopyFromTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopyFromTarget.Name = "btnCopyFromTarget";
            this.btnCopyFromTarget.Size = new System.Drawing.Size(271, 38);
            this.btnCopyFromTarget.Text = "Copy from Target (Selected Items)";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator8,
            this.btnAdd,
            this.tsbCopy,
            this.btnDelete,
            this.tslProfileQSsAreAvailable});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(400, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.Image = global::LorsaNor_Icons_v1.Padlock_Locked_32;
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
            // btnAdd
            // 
            this.btnAdd.Image = global::LorsaNor_Icons_v1.ListAdd_32;
            this.btnAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(65, 36);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.Image = global::LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(71, 36);
            this.tsbCopy.Text = "Copy";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnDelete.Image = global::LorsaNor_Icons_v1.ListRemove_32;
            this.btnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(76, 36);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tslProfileQSsAreAvailable
            // 
            this.tslProfileQSsAreAvailable.Name = "tslProfileQSsAreAvailable";
            this.tslProfileQSsAreAvailable.Size = new System.Drawing.Size(174, 36);
            this.tslProfileQSsAreAvailable.Text = "Profile Quant Setup(s) Available";
            // 
            // quantSetupConfigurator1
            // 
            this.quantSetupConfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quantSetupConfigurator1.Location = new System.Drawing.Point(12, 12);
            this.quantSetupConfigurator1.Name = "quantSetupConfigurator1";
            this.quantSetupConfigurator1.Padding = new System.Windows.Forms.Padding(12);
            this.quantSetupConfigurator1.Size = new System.Drawing.Size(372, 576);
            this.quantSetupConfigurator1.TabIndex = 0;
            // 
            // QSeditpanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "QSeditpanel";
            this.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvQuantSetupTable)).EndInit();
            this.cmsQS_ContextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private BrightIdeasSoftware.ObjectListView olvQuantSetupTable;
        private BrightIdeasSoftware.OLVColumn olvCol_QS_Name;
        private BrightIdeasSoftware.OLVColumn olvCol_QS_Min;
        private BrightIdeasSoftware.OLVColumn olvCol_QS_CalSRMs;
        private BrightIdeasSoftware.OLVColumn olvCol_QS_IS;
        private System.Windows.Forms.ContextMenuStrip cmsQS_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem btnCopyToTarget;
        private System.Windows.Forms.ToolStripMenuItem btnCopyFromTarget;
        private BrightIdeasSoftware.OLVColumn olvcNumMasses;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripLabel tslProfileQSsAreAvailable;
        public QSconfigurator quantSetupConfigurator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private BrightIdeasSoftware.OLVColumn olvCol_QS_SecSRMs;
        private System.Windows.Forms.ToolStripButton tsbCopy;
    }
}
