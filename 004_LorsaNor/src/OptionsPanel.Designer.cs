namespace LorsaNor
{
    partial class OptionsPanel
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
            this.olvOptionsTable = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn7 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_LockableInProject = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn6 = new BrightIdeasSoftware.OLVColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tslViewOnly = new System.Windows.Forms.ToolStripLabel();
            this.tslLockedToProfile = new System.Windows.Forms.ToolStripLabel();
            this.tspViewOnly = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tstbNameFilter = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.olvOptionsTable)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvOptionsTable
            // 
            this.olvOptionsTable.AllColumns.Add(this.olvColumn7);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn1);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn2);
            this.olvOptionsTable.AllColumns.Add(this.olvCol_LockableInProject);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn3);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn4);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn5);
            this.olvOptionsTable.AllColumns.Add(this.olvColumn6);
            this.olvOptionsTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvOptionsTable.CellEditUseWholeCell = false;
            this.olvOptionsTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn7,
            this.olvColumn1,
            this.olvColumn2,
            this.olvCol_LockableInProject,
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5,
            this.olvColumn6});
            this.olvOptionsTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvOptionsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvOptionsTable.FullRowSelect = true;
            this.olvOptionsTable.GridLines = true;
            this.olvOptionsTable.HasCollapsibleGroups = false;
            this.olvOptionsTable.Location = new System.Drawing.Point(0, 39);
            this.olvOptionsTable.Name = "olvOptionsTable";
            this.olvOptionsTable.ShowGroups = false;
            this.olvOptionsTable.Size = new System.Drawing.Size(837, 315);
            this.olvOptionsTable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvOptionsTable.TabIndex = 0;
            this.olvOptionsTable.UseAlternatingBackColors = true;
            this.olvOptionsTable.UseCompatibleStateImageBehavior = false;
            this.olvOptionsTable.View = System.Windows.Forms.View.Details;
            this.olvOptionsTable.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvOptionsTable_CellEditFinished);
            this.olvOptionsTable.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvOptionsTable_CellEditFinishing);
            this.olvOptionsTable.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvOptionsTable_CellEditStarting);
            this.olvOptionsTable.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvOptionsTable_FormatRow);
            // 
            // olvColumn7
            // 
            this.olvColumn7.AspectName = "Status";
            this.olvColumn7.IsEditable = false;
            this.olvColumn7.Text = "Status";
            this.olvColumn7.Width = 80;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Behaviour";
            this.olvColumn1.IsEditable = false;
            this.olvColumn1.MinimumWidth = 60;
            this.olvColumn1.Text = "Behaviour";
            this.olvColumn1.Width = 80;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Name";
            this.olvColumn2.IsEditable = false;
            this.olvColumn2.MinimumWidth = 60;
            this.olvColumn2.Text = "Name";
            this.olvColumn2.Width = 300;
            // 
            // olvCol_LockableInProject
            // 
            this.olvCol_LockableInProject.AspectName = "LockableInProject";
            this.olvCol_LockableInProject.IsEditable = false;
            this.olvCol_LockableInProject.Text = "LockableInProject";
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "TypeOfOption";
            this.olvColumn3.IsEditable = false;
            this.olvColumn3.MinimumWidth = 60;
            this.olvColumn3.Text = "Type";
            this.olvColumn3.Width = 80;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "";
            this.olvColumn4.CellEditUseWholeCell = true;
            this.olvColumn4.MinimumWidth = 60;
            this.olvColumn4.Text = "Value";
            this.olvColumn4.Width = 80;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "Guidance";
            this.olvColumn5.IsEditable = false;
            this.olvColumn5.MinimumWidth = 60;
            this.olvColumn5.Text = "Guidance";
            this.olvColumn5.Width = 150;
            // 
            // olvColumn6
            // 
            this.olvColumn6.AspectName = "Description";
            this.olvColumn6.IsEditable = false;
            this.olvColumn6.MinimumWidth = 60;
            this.olvColumn6.Text = "Notes";
            this.olvColumn6.Width = 300;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslViewOnly,
            this.tslLockedToProfile,
            this.tspViewOnly,
            this.toolStripLabel1,
            this.tstbNameFilter,
            this.toolStripButton3,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(837, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tslViewOnly
            // 
            this.tslViewOnly.Image = global::LorsaNor_Icons_v1.Padlock_Locked_32;
            this.tslViewOnly.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tslViewOnly.Name = "tslViewOnly";
            this.tslViewOnly.Size = new System.Drawing.Size(90, 36);
            this.tslViewOnly.Text = "Protected";
            // 
            // tslLockedToProfile
            // 
            this.tslLockedToProfile.Image = global::LorsaNor_Icons_v1.LinkedToProfile_32;
            this.tslLockedToProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tslLockedToProfile.Name = "tslLockedToProfile";
            this.tslLockedToProfile.Size = new System.Drawing.Size(128, 36);
            this.tslLockedToProfile.Text = "Locked to Profile";
            // 
            // tspViewOnly
            // 
            this.tspViewOnly.Name = "tspViewOnly";
            this.tspViewOnly.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(36, 36);
            this.toolStripLabel1.Text = "Filter:";
            // 
            // tstbNameFilter
            // 
            this.tstbNameFilter.Name = "tstbNameFilter";
            this.tstbNameFilter.Size = new System.Drawing.Size(200, 39);
            this.tstbNameFilter.TextChanged += new System.EventHandler(this.tstbNameFilter_TextChanged);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton3.Image = global::LorsaNor_Icons_v1.FileOpen_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(132, 36);
            this.toolStripButton3.Text = "Load All Defaults";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::LorsaNor_Icons_v1.FilterRemove_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton1.Text = "Remove Filter";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // OptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.olvOptionsTable);
            this.Controls.Add(this.toolStrip1);
            this.Name = "OptionsPanel";
            this.Size = new System.Drawing.Size(837, 354);
            ((System.ComponentModel.ISupportInitialize)(this.olvOptionsTable)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvOptionsTable;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox tstbNameFilter;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private BrightIdeasSoftware.OLVColumn olvColumn6;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private BrightIdeasSoftware.OLVColumn olvColumn7;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private BrightIdeasSoftware.OLVColumn olvCol_LockableInProject;
        private System.Windows.Forms.ToolStripLabel tslViewOnly;
        private System.Windows.Forms.ToolStripSeparator tspViewOnly;
        private System.Windows.Forms.ToolStripLabel tslLockedToProfile;
    }
}
