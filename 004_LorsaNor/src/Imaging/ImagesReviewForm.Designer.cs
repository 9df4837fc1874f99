namespace LorsaNor.Imaging
{
    partial class ImagesReviewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private BrightIdeasSoftware.OLVColumn logBookColumn_Type;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_Background;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_InterferenceStandard;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_Map;
        private BrightIdeasSoftware.OLVColumn logBookColumn_FileTimeStart;
        private BrightIdeasSoftware.OLVColumn logBookColumn_FileTimeEnd;
        private BrightIdeasSoftware.OLVColumn logBookColumn_SampleTimeStart;
        private BrightIdeasSoftware.OLVColumn logBookColumn_SampleTimeEnd;
        private BrightIdeasSoftware.OLVColumn logBookCol_EntryOrigin;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbFormHelp;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private BrightIdeasSoftware.ObjectListView olvImages;
        private BrightIdeasSoftware.OLVColumn olvColImage;
        private BrightIdeasSoftware.OLVColumn olvColRows;
        private System.Windows.Forms.ToolStrip toolStripShow;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tscbShow;
        private SimpleImageViewer simpleImageViewer1;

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
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.olvCol_Type_InterferenceStandard = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_Background = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_Map = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_SampleTimeStart = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_SampleTimeEnd = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_FileTimeStart = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_FileTimeEnd = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_EntryOrigin = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Type = new BrightIdeasSoftware.OLVColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.olvImages = new BrightIdeasSoftware.ObjectListView();
            this.olvColImage = new BrightIdeasSoftware.OLVColumn();
            this.olvColRows = new BrightIdeasSoftware.OLVColumn();
            this.toolStripShow = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscbShow = new System.Windows.Forms.ToolStripComboBox();
            this.simpleImageViewer1 = new LorsaNor.Imaging.SimpleImageViewer();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvImages)).BeginInit();
            this.toolStripShow.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = global::LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.ClickButtonCancel);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = global::LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.ClickButtonRevert);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = global::LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.ClickButtonSave);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Enabled = false;
            this.tsbFormHelp.Image = global::LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton2,
            this.toolStripSeparator10,
            this.toolStripSeparator3,
            this.tsbFormHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // olvCol_Type_InterferenceStandard
            // 
            this.olvCol_Type_InterferenceStandard.AspectName = "AspectTypeInterferenceStandard";
            this.olvCol_Type_InterferenceStandard.CellEditUseWholeCell = true;
            this.olvCol_Type_InterferenceStandard.CheckBoxes = true;
            this.olvCol_Type_InterferenceStandard.Groupable = false;
            this.olvCol_Type_InterferenceStandard.IsVisible = false;
            this.olvCol_Type_InterferenceStandard.MaximumWidth = 40;
            this.olvCol_Type_InterferenceStandard.MinimumWidth = 10;
            this.olvCol_Type_InterferenceStandard.Searchable = false;
            this.olvCol_Type_InterferenceStandard.ShowTextInHeader = false;
            this.olvCol_Type_InterferenceStandard.Sortable = false;
            this.olvCol_Type_InterferenceStandard.Text = "I";
            this.olvCol_Type_InterferenceStandard.Width = 40;
            // 
            // olvCol_Type_Background
            // 
            this.olvCol_Type_Background.AspectName = "AspectTypeBackground";
            this.olvCol_Type_Background.CellEditUseWholeCell = true;
            this.olvCol_Type_Background.CheckBoxes = true;
            this.olvCol_Type_Background.Groupable = false;
            this.olvCol_Type_Background.IsVisible = false;
            this.olvCol_Type_Background.MaximumWidth = 40;
            this.olvCol_Type_Background.MinimumWidth = 10;
            this.olvCol_Type_Background.Searchable = false;
            this.olvCol_Type_Background.ShowTextInHeader = false;
            this.olvCol_Type_Background.Sortable = false;
            this.olvCol_Type_Background.Text = "G";
            this.olvCol_Type_Background.Width = 40;
            // 
            // olvCol_Type_Map
            // 
            this.olvCol_Type_Map.AspectName = "AspectTypeMap";
            this.olvCol_Type_Map.CellEditUseWholeCell = true;
            this.olvCol_Type_Map.CheckBoxes = true;
            this.olvCol_Type_Map.Groupable = false;
            this.olvCol_Type_Map.IsVisible = false;
            this.olvCol_Type_Map.MaximumWidth = 40;
            this.olvCol_Type_Map.MinimumWidth = 10;
            this.olvCol_Type_Map.Searchable = false;
            this.olvCol_Type_Map.ShowTextInHeader = false;
            this.olvCol_Type_Map.Sortable = false;
            this.olvCol_Type_Map.Text = "M";
            this.olvCol_Type_Map.Width = 40;
            // 
            // LogBookColumn_SampleTimeStart
            // 
            this.logBookColumn_SampleTimeStart.AspectName = "SampleSpan.StartTime";
            this.logBookColumn_SampleTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeStart.Groupable = false;
            this.logBookColumn_SampleTimeStart.IsVisible = false;
            this.logBookColumn_SampleTimeStart.MinimumWidth = 10;
            this.logBookColumn_SampleTimeStart.Sortable = false;
            this.logBookColumn_SampleTimeStart.Text = "Sample Start (s)";
            this.logBookColumn_SampleTimeStart.UseFiltering = false;
            this.logBookColumn_SampleTimeStart.Width = 100;
            // 
            // LogBookColumn_SampleTimeEnd
            // 
            this.logBookColumn_SampleTimeEnd.AspectName = "SampleSpan.EndTime";
            this.logBookColumn_SampleTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeEnd.Groupable = false;
            this.logBookColumn_SampleTimeEnd.IsVisible = false;
            this.logBookColumn_SampleTimeEnd.MinimumWidth = 10;
            this.logBookColumn_SampleTimeEnd.Sortable = false;
            this.logBookColumn_SampleTimeEnd.Text = "Sample End (s)";
            this.logBookColumn_SampleTimeEnd.UseFiltering = false;
            this.logBookColumn_SampleTimeEnd.Width = 100;
            // 
            // LogBookColumn_FileTimeStart
            // 
            this.logBookColumn_FileTimeStart.AspectName = "SourceFileSpan.StartTime";
            this.logBookColumn_FileTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeStart.Groupable = false;
            this.logBookColumn_FileTimeStart.IsEditable = false;
            this.logBookColumn_FileTimeStart.IsVisible = false;
            this.logBookColumn_FileTimeStart.MinimumWidth = 10;
            this.logBookColumn_FileTimeStart.Sortable = false;
            this.logBookColumn_FileTimeStart.Text = "File Start (s)";
            this.logBookColumn_FileTimeStart.UseFiltering = false;
            this.logBookColumn_FileTimeStart.Width = 100;
            // 
            // LogBookColumn_FileTimeEnd
            // 
            this.logBookColumn_FileTimeEnd.AspectName = "SourceFileSpan.EndTime";
            this.logBookColumn_FileTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeEnd.Groupable = false;
            this.logBookColumn_FileTimeEnd.IsEditable = false;
            this.logBookColumn_FileTimeEnd.IsVisible = false;
            this.logBookColumn_FileTimeEnd.MinimumWidth = 10;
            this.logBookColumn_FileTimeEnd.Sortable = false;
            this.logBookColumn_FileTimeEnd.Text = "File End (s)";
            this.logBookColumn_FileTimeEnd.UseFiltering = false;
            this.logBookColumn_FileTimeEnd.Width = 100;
            // 
            // LogBookCol_EntryOrigin
            // 
            this.logBookCol_EntryOrigin.IsEditable = false;
            this.logBookCol_EntryOrigin.IsVisible = false;
            this.logBookCol_EntryOrigin.MinimumWidth = 10;
            this.logBookCol_EntryOrigin.Text = "Entry Origin";
            this.logBookCol_EntryOrigin.Width = 80;
            // 
            // logBookColumn_Type
            // 
            this.logBookColumn_Type.AspectName = "MasterLogBookEntryType";
            this.logBookColumn_Type.CellEditUseWholeCell = true;
            this.logBookColumn_Type.Groupable = false;
            this.logBookColumn_Type.ImageAspectName = "AspectLogBookTypeIndex";
            this.logBookColumn_Type.IsVisible = false;
            this.logBookColumn_Type.MinimumWidth = 10;
            this.logBookColumn_Type.Sortable = false;
            this.logBookColumn_Type.Text = "Type";
            this.logBookColumn_Type.UseFiltering = false;
            this.logBookColumn_Type.Width = 100;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.olvImages);
            this.splitContainer1.Panel2.Controls.Add(this.simpleImageViewer1);
            this.splitContainer1.Panel2.Controls.Add(this.toolStripShow);
            this.splitContainer1.Size = new System.Drawing.Size(784, 523);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 8;
            // 
            // olvImages
            // 
            this.olvImages.AllColumns.Add(this.olvColImage);
            this.olvImages.AllColumns.Add(this.olvColRows);
            this.olvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColImage,
            this.olvColRows});
            this.olvImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvImages.EmptyListMsg = "No images: make them in the Images step.";
            this.olvImages.FullRowSelect = true;
            this.olvImages.GridLines = true;
            this.olvImages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvImages.HideSelection = false;
            this.olvImages.MultiSelect = false;
            this.olvImages.Name = "olvImages";
            this.olvImages.ShowGroups = false;
            this.olvImages.TabIndex = 0;
            this.olvImages.UseAlternatingBackColors = true;
            this.olvImages.UseCompatibleStateImageBehavior = false;
            this.olvImages.View = System.Windows.Forms.View.Details;
            this.olvImages.SelectionChanged += new System.EventHandler(this.SubControl_WasEdited);
            // 
            // olvColImage
            // 
            this.olvColImage.AspectName = "Name";
            this.olvColImage.IsEditable = false;
            this.olvColImage.Text = "Image";
            this.olvColImage.Width = 120;
            // 
            // olvColRows
            // 
            this.olvColRows.AspectName = "AspectNumRows";
            this.olvColRows.IsEditable = false;
            this.olvColRows.Text = "# Rows";
            // 
            // toolStripShow
            // 
            this.toolStripShow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tscbShow});
            this.toolStripShow.Name = "toolStripShow";
            this.toolStripShow.TabIndex = 0;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Show:";
            // 
            // tscbShow
            // 
            this.tscbShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbShow.Name = "tscbShow";
            this.tscbShow.Size = new System.Drawing.Size(121, 25);
            this.tscbShow.SelectedIndexChanged += new System.EventHandler(this.SubControl_WasEdited);
            // 
            // simpleImageViewer1
            // 
            this.simpleImageViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleImageViewer1.Name = "simpleImageViewer1";
            this.simpleImageViewer1.TabIndex = 1;
            // 
            // ImagesReviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "ImagesReviewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Images Review";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripShow.ResumeLayout(false);
            this.toolStripShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvImages)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
