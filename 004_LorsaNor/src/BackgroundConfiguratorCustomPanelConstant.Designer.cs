namespace LorsaNor
{
    partial class BackgroundConfiguratorCustomPanelConstant
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support.</summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.olvConstantBackgroundTable = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeAllManualEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.olvConstantBackgroundTable)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvConstantBackgroundTable
            // 
            this.olvConstantBackgroundTable.AllColumns.Add(this.olvColumn1);
            this.olvConstantBackgroundTable.AllColumns.Add(this.olvColumn3);
            this.olvConstantBackgroundTable.AllColumns.Add(this.olvColumn2);
            this.olvConstantBackgroundTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvConstantBackgroundTable.CheckBoxes = true;
            this.olvConstantBackgroundTable.CheckedAspectName = "ManualOverride";
            this.olvConstantBackgroundTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn3,
            this.olvColumn2});
            this.olvConstantBackgroundTable.ContextMenuStrip = this.contextMenuStrip1;
            this.olvConstantBackgroundTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvConstantBackgroundTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvConstantBackgroundTable.FullRowSelect = true;
            this.olvConstantBackgroundTable.GridLines = true;
            this.olvConstantBackgroundTable.Location = new System.Drawing.Point(0, 0);
            this.olvConstantBackgroundTable.Name = "olvConstantBackgroundTable";
            this.olvConstantBackgroundTable.ShowGroups = false;
            this.olvConstantBackgroundTable.ShowSortIndicators = false;
            this.olvConstantBackgroundTable.Size = new System.Drawing.Size(218, 332);
            this.olvConstantBackgroundTable.TabIndex = 0;
            this.olvConstantBackgroundTable.UseAlternatingBackColors = true;
            this.olvConstantBackgroundTable.UseCompatibleStateImageBehavior = false;
            this.olvConstantBackgroundTable.View = System.Windows.Forms.View.Details;
            this.olvConstantBackgroundTable.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvConstantBackgroundTable_CellEditFinishing);
            this.olvConstantBackgroundTable.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.olvConstantBackgroundTable_ItemChecked);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "AspectMass";
            this.olvColumn1.IsEditable = false;
            this.olvColumn1.Text = "Mass";
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "AspectZ";
            this.olvColumn3.IsEditable = false;
            this.olvColumn3.Text = "Z";
            this.olvColumn3.Width = 40;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "AspectValue";
            this.olvColumn2.Text = "Gas Blank";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeAllManualEntriesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(232, 42);
            // 
            // removeAllManualEntriesToolStripMenuItem
            // 
            this.removeAllManualEntriesToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.removeAllManualEntriesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.removeAllManualEntriesToolStripMenuItem.Name = "removeAllManualEntriesToolStripMenuItem";
            this.removeAllManualEntriesToolStripMenuItem.Size = new System.Drawing.Size(231, 38);
            this.removeAllManualEntriesToolStripMenuItem.Text = "Remove All Manual Entries";
            this.removeAllManualEntriesToolStripMenuItem.Click += new System.EventHandler(this.removeAllManualEntriesToolStripMenuItem_Click);
            // 
            // BackgroundConfiguratorCustomPanelConstant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.olvConstantBackgroundTable);
            this.Name = "BackgroundConfiguratorCustomPanelConstant";
            this.Size = new System.Drawing.Size(218, 332);
            ((System.ComponentModel.ISupportInitialize)(this.olvConstantBackgroundTable)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvConstantBackgroundTable;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem removeAllManualEntriesToolStripMenuItem;
    }
}
