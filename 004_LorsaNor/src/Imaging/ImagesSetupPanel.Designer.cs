namespace LorsaNor.Imaging
{
    partial class ImagesSetupPanel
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAutoSingle = new System.Windows.Forms.ToolStripButton();
            this.tsbAutoSamples = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscbPreviewMass = new System.Windows.Forms.ToolStripComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.olvImageList = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.imageConfigurator1 = new LorsaNor.Imaging.ImageConfigurator();
            this.tsbExportAll = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvImageList)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddImage,
            this.toolStripSeparator1,
            this.tsbAutoSingle,
            this.tsbAutoSamples,
            this.tsbDeleteImage,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.tscbPreviewMass,
            this.tsbExportAll});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1037, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddImage
            // 
            this.tsbAddImage.Image = global::LorsaNor.LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddImage.Name = "tsbAddImage";
            this.tsbAddImage.Size = new System.Drawing.Size(101, 36);
            this.tsbAddImage.Text = "Add Image";
            this.tsbAddImage.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbAutoSingle
            // 
            this.tsbAutoSingle.Image = global::LorsaNor.LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbAutoSingle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAutoSingle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoSingle.Name = "tsbAutoSingle";
            this.tsbAutoSingle.Size = new System.Drawing.Size(111, 36);
            this.tsbAutoSingle.Text = "Single Image";
            this.tsbAutoSingle.Click += new System.EventHandler(this.tsbAutoSingle_Click);
            // 
            // tsbAutoSamples
            // 
            this.tsbAutoSamples.Image = global::LorsaNor.LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbAutoSamples.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAutoSamples.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoSamples.Name = "tsbAutoSamples";
            this.tsbAutoSamples.Size = new System.Drawing.Size(140, 36);
            this.tsbAutoSamples.Text = "Automatic Images";
            this.tsbAutoSamples.Click += new System.EventHandler(this.tsbAutoSamples_Click);
            // 
            // tsbDeleteImage
            // 
            this.tsbDeleteImage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbDeleteImage.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.tsbDeleteImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDeleteImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteImage.Name = "tsbDeleteImage";
            this.tsbDeleteImage.Size = new System.Drawing.Size(76, 36);
            this.tsbDeleteImage.Text = "Delete";
            this.tsbDeleteImage.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(51, 36);
            this.toolStripLabel1.Text = "Preview:";
            // 
            // tscbPreviewMass
            // 
            this.tscbPreviewMass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbPreviewMass.Name = "tscbPreviewMass";
            this.tscbPreviewMass.Size = new System.Drawing.Size(121, 39);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.olvImageList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.imageConfigurator1);
            this.splitContainer1.Size = new System.Drawing.Size(1037, 603);
            this.splitContainer1.SplitterDistance = 341;
            this.splitContainer1.TabIndex = 1;
            // 
            // olvImageList
            // 
            this.olvImageList.AllColumns.Add(this.olvColumn1);
            this.olvImageList.AllColumns.Add(this.olvColumn2);
            this.olvImageList.AllColumns.Add(this.olvColumn3);
            this.olvImageList.AllColumns.Add(this.olvColumn4);
            this.olvImageList.CellEditUseWholeCell = false;
            this.olvImageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3,
            this.olvColumn4});
            this.olvImageList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvImageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvImageList.EmptyListMsg = "Add an Image to get started...";
            this.olvImageList.FullRowSelect = true;
            this.olvImageList.GridLines = true;
            this.olvImageList.HasCollapsibleGroups = false;
            this.olvImageList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvImageList.HideSelection = false;
            this.olvImageList.IncludeColumnHeadersInCopy = true;
            this.olvImageList.Location = new System.Drawing.Point(0, 0);
            this.olvImageList.Name = "olvImageList";
            this.olvImageList.ShowGroups = false;
            this.olvImageList.ShowImagesOnSubItems = true;
            this.olvImageList.Size = new System.Drawing.Size(341, 603);
            this.olvImageList.TabIndex = 0;
            this.olvImageList.UseAlternatingBackColors = true;
            this.olvImageList.UseCompatibleStateImageBehavior = false;
            this.olvImageList.UseTranslucentSelection = true;
            this.olvImageList.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Name";
            this.olvColumn1.IsEditable = false;
            this.olvColumn1.Text = "Image";
            this.olvColumn1.Width = 100;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "AspectNumRows";
            this.olvColumn2.IsEditable = false;
            this.olvColumn2.Text = "# Rows";
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "AspectNumQSs";
            this.olvColumn3.IsEditable = false;
            this.olvColumn3.Text = "# QSs";
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "AspectQSs";
            this.olvColumn4.IsEditable = false;
            this.olvColumn4.Text = "QSs";
            this.olvColumn4.Width = 200;
            // 
            // imageConfigurator1
            // 
            this.imageConfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageConfigurator1.Location = new System.Drawing.Point(0, 0);
            this.imageConfigurator1.Name = "imageConfigurator1";
            this.imageConfigurator1.Size = new System.Drawing.Size(692, 603);
            this.imageConfigurator1.TabIndex = 0;
            // 
            // tsbExportAll
            // 
            this.tsbExportAll.Image = global::LorsaNor.LorsaNor_Icons_v1.FileSave_32;
            this.tsbExportAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbExportAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportAll.Name = "tsbExportAll";
            this.tsbExportAll.Size = new System.Drawing.Size(84, 36);
            this.tsbExportAll.Text = "Save All";
            this.tsbExportAll.Click += new System.EventHandler(this.tsbExportAll_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "Save Here";
            this.saveFileDialog1.Title = "Choose Folder To Save To";
            // 
            // ImagesSetupPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ImagesSetupPanel";
            this.Size = new System.Drawing.Size(1037, 642);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvImageList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private BrightIdeasSoftware.ObjectListView olvImageList;
        private ImageConfigurator imageConfigurator1;
        private System.Windows.Forms.ToolStripButton tsbAutoSingle;
        private System.Windows.Forms.ToolStripButton tsbAutoSamples;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbAddImage;
        private System.Windows.Forms.ToolStripButton tsbDeleteImage;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tscbPreviewMass;
        private System.Windows.Forms.ToolStripButton tsbExportAll;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
