namespace LorsaNor.SRMs
{
	partial class SRMeditpanel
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
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.olvSRMlist = new BrightIdeasSoftware.ObjectListView();
			this.olvCol_SRM_UniqueName = new BrightIdeasSoftware.OLVColumn();
			this.olvCol_SRM_LongName = new BrightIdeasSoftware.OLVColumn();
			this.olvCol_SRM_NumElements = new BrightIdeasSoftware.OLVColumn();
			this.olvCol_SRM_NumIsotopeSystems = new BrightIdeasSoftware.OLVColumn();
			this.olvCol_SRM_NumRatios = new BrightIdeasSoftware.OLVColumn();
			this.olvCol_SRM_Age = new BrightIdeasSoftware.OLVColumn();
			this.tsSRMs = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAddSRM = new System.Windows.Forms.ToolStripButton();
			this.tsbDeleteSRM = new System.Windows.Forms.ToolStripButton();
			this.srMconfigurator1 = new LorsaNor.SRMs.SRMconfigurator();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvSRMlist)).BeginInit();
			this.tsSRMs.SuspendLayout();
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
			this.splitContainer1.Panel1.Controls.Add(this.olvSRMlist);
			this.splitContainer1.Panel1.Controls.Add(this.tsSRMs);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.srMconfigurator1);
			this.splitContainer1.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.SplitterDistance = 400;
			this.splitContainer1.TabIndex = 0;
			// 
			// olvSRMlist
			// 
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_UniqueName);
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_LongName);
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_NumElements);
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_NumIsotopeSystems);
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_NumRatios);
			this.olvSRMlist.AllColumns.Add(this.olvCol_SRM_Age);
			this.olvSRMlist.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			this.olvSRMlist.CellEditUseWholeCell = false;
			this.olvSRMlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_SRM_UniqueName,
            this.olvCol_SRM_LongName,
            this.olvCol_SRM_NumElements,
            this.olvCol_SRM_NumIsotopeSystems,
            this.olvCol_SRM_NumRatios,
            this.olvCol_SRM_Age});
			this.olvSRMlist.Cursor = System.Windows.Forms.Cursors.Default;
			this.olvSRMlist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.olvSRMlist.EmptyListMsg = "Add reference materials using the controls above.";
			this.olvSRMlist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.olvSRMlist.FullRowSelect = true;
			this.olvSRMlist.GridLines = true;
			this.olvSRMlist.HasCollapsibleGroups = false;
			this.olvSRMlist.HideSelection = false;
			this.olvSRMlist.Location = new System.Drawing.Point(0, 39);
			this.olvSRMlist.Name = "olvSRMlist";
			this.olvSRMlist.ShowGroups = false;
			this.olvSRMlist.Size = new System.Drawing.Size(400, 561);
			this.olvSRMlist.TabIndex = 3;
			this.olvSRMlist.UseAlternatingBackColors = true;
			this.olvSRMlist.UseCompatibleStateImageBehavior = false;
			this.olvSRMlist.UseHotItem = true;
			this.olvSRMlist.UseOverlays = false;
			this.olvSRMlist.UseTranslucentHotItem = true;
			this.olvSRMlist.UseTranslucentSelection = true;
			this.olvSRMlist.View = System.Windows.Forms.View.Details;
			this.olvSRMlist.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvSRMlist_CellEditFinishing);
			// 
			// olvCol_SRM_UniqueName
			// 
			this.olvCol_SRM_UniqueName.AspectName = "UniqueName";
			this.olvCol_SRM_UniqueName.Text = "Short Name";
			this.olvCol_SRM_UniqueName.Width = 80;
			// 
			// olvCol_SRM_LongName
			// 
			this.olvCol_SRM_LongName.AspectName = "LongName";
			this.olvCol_SRM_LongName.Text = "Long Name";
			this.olvCol_SRM_LongName.Width = 80;
			// 
			// olvCol_SRM_NumElements
			// 
			this.olvCol_SRM_NumElements.AspectName = "Compositions.Count";
			this.olvCol_SRM_NumElements.IsEditable = false;
			this.olvCol_SRM_NumElements.Text = "# Elements";
			this.olvCol_SRM_NumElements.Width = 80;
			// 
			// olvCol_SRM_NumIsotopeSystems
			// 
			this.olvCol_SRM_NumIsotopeSystems.AspectName = "IsotopeCompositions.Count";
			this.olvCol_SRM_NumIsotopeSystems.DisplayIndex = 4;
			this.olvCol_SRM_NumIsotopeSystems.IsEditable = false;
			this.olvCol_SRM_NumIsotopeSystems.Text = "# Systems";
			// 
			// olvCol_SRM_NumRatios
			// 
			this.olvCol_SRM_NumRatios.AspectName = "Ratios.Count";
			this.olvCol_SRM_NumRatios.DisplayIndex = 3;
			this.olvCol_SRM_NumRatios.IsEditable = false;
			this.olvCol_SRM_NumRatios.Text = "# Ratios";
			// 
			// olvCol_SRM_Age
			// 
			this.olvCol_SRM_Age.IsEditable = false;
			this.olvCol_SRM_Age.Text = "Age (Ma)";
			// 
			// tsSRMs
			// 
			this.tsSRMs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripSeparator1,
            this.tsbAddSRM,
            this.tsbDeleteSRM});
			this.tsSRMs.Location = new System.Drawing.Point(0, 0);
			this.tsSRMs.Name = "tsSRMs";
			this.tsSRMs.Size = new System.Drawing.Size(400, 39);
			this.tsSRMs.TabIndex = 2;
			this.tsSRMs.Text = "toolStrip2";
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripLabel3.Image = LorsaNor_Icons_v1.Padlock_Locked_32;
			this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(90, 36);
			this.toolStripLabel3.Text = "Profile";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
			// 
			// tsbAddSRM
			// 
			this.tsbAddSRM.Image = LorsaNor_Icons_v1.ListAdd_32;
			this.tsbAddSRM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbAddSRM.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddSRM.Name = "tsbAddSRM";
			this.tsbAddSRM.Size = new System.Drawing.Size(65, 36);
			this.tsbAddSRM.Text = "Add";
			this.tsbAddSRM.Click += new System.EventHandler(this.tsbAddSRM_Click);
			// 
			// tsbDeleteSRM
			// 
			this.tsbDeleteSRM.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbDeleteSRM.Image = LorsaNor_Icons_v1.ListRemove_32;
			this.tsbDeleteSRM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbDeleteSRM.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDeleteSRM.Name = "tsbDeleteSRM";
			this.tsbDeleteSRM.Size = new System.Drawing.Size(76, 36);
			this.tsbDeleteSRM.Text = "Delete";
			this.tsbDeleteSRM.Click += new System.EventHandler(this.tsbDeleteSRM_Click);
			// 
			// srMconfigurator1
			// 
			this.srMconfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.srMconfigurator1.Location = new System.Drawing.Point(0, 0);
			this.srMconfigurator1.Name = "srMconfigurator1";
			this.srMconfigurator1.Padding = new System.Windows.Forms.Padding(12);
			this.srMconfigurator1.Size = new System.Drawing.Size(396, 600);
			this.srMconfigurator1.TabIndex = 0;
			// 
			// SRMeditpanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "SRMeditpanel";
			this.Size = new System.Drawing.Size(800, 600);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.olvSRMlist)).EndInit();
			this.tsSRMs.ResumeLayout(false);
			this.tsSRMs.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private BrightIdeasSoftware.ObjectListView olvSRMlist;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_UniqueName;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_LongName;
		private System.Windows.Forms.ToolStrip tsSRMs;
		private System.Windows.Forms.ToolStripButton tsbAddSRM;
		private System.Windows.Forms.ToolStripButton tsbDeleteSRM;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_NumElements;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_NumRatios;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_Age;
		private BrightIdeasSoftware.OLVColumn olvCol_SRM_NumIsotopeSystems;
		public SRMconfigurator srMconfigurator1;
	}
}
