namespace LorsaNor.RMs
{
    partial class RMmanager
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
            this.cmsProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmProfile_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProfile_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmProfile_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmProject_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProject_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmProject_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.olvProjectSRMs = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Project_UName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_LName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_NumElements = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_NumSystems = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_NumRatios = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_Age = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_LastEdited = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_Created = new BrightIdeasSoftware.OLVColumn();
            this.olvProfileSRMs = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Profile_UName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_LName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_NumElements = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_NumSystems = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_NumRatios = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_Age = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_LastEdit = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_Created = new BrightIdeasSoftware.OLVColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsSRMs = new System.Windows.Forms.ToolStrip();
            this.tsLabel_Profile = new System.Windows.Forms.ToolStripLabel();
            this.tsLabel_Project = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddSRM_Profile = new System.Windows.Forms.ToolStripButton();
            this.tsddbImport = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbImport_GeoRem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImport_Iolite = new System.Windows.Forms.ToolStripMenuItem();
            this.v2V3CSVFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.v4JSONFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImport_Glitter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImport_CSV = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImport_LADRprofile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImport_LADRproject = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEditSRM_Profile = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_Copy = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteSRM_Profile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteSRM_Project = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_Copy = new System.Windows.Forms.ToolStripButton();
            this.tsbViewSRM_Project = new System.Windows.Forms.ToolStripButton();
            this.btnEditSRM_Project = new System.Windows.Forms.ToolStripButton();
            this.tsbAddSRM_Project = new System.Windows.Forms.ToolStripButton();
            this.btnCompareSRMs = new System.Windows.Forms.Button();
            this.btnCopyToProfile = new System.Windows.Forms.Button();
            this.btnCopyToProject = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cmsProfile.SuspendLayout();
            this.cmsProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectSRMs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileSRMs)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tsSRMs.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsProfile
            // 
            this.cmsProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmProfile_Edit,
            this.tsmProfile_Copy,
            this.toolStripSeparator6,
            this.tsmProfile_Delete});
            this.cmsProfile.Name = "contextMenuStrip1";
            this.cmsProfile.Size = new System.Drawing.Size(145, 124);
            this.cmsProfile.Opening += new System.ComponentModel.CancelEventHandler(this.cmsProfile_Opening);
            // 
            // tsmProfile_Edit
            // 
            this.tsmProfile_Edit.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmProfile_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Edit.Name = "tsmProfile_Edit";
            this.tsmProfile_Edit.Size = new System.Drawing.Size(144, 38);
            this.tsmProfile_Edit.Text = "Edit RM";
            this.tsmProfile_Edit.Click += new System.EventHandler(this.btnEditSRM_Profile_Click);
            // 
            // tsmProfile_Copy
            // 
            this.tsmProfile_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProfile_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Copy.Name = "tsmProfile_Copy";
            this.tsmProfile_Copy.Size = new System.Drawing.Size(144, 38);
            this.tsmProfile_Copy.Text = "Copy RM";
            this.tsmProfile_Copy.Click += new System.EventHandler(this.tsbProfile_Copy_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(141, 6);
            // 
            // tsmProfile_Delete
            // 
            this.tsmProfile_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProfile_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Delete.Name = "tsmProfile_Delete";
            this.tsmProfile_Delete.Size = new System.Drawing.Size(144, 38);
            this.tsmProfile_Delete.Text = "Delete RM";
            this.tsmProfile_Delete.Click += new System.EventHandler(this.btnDeleteFromProfile_Click);
            // 
            // cmsProject
            // 
            this.cmsProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmProject_Edit,
            this.tsmProject_Copy,
            this.toolStripSeparator5,
            this.tsmProject_Delete});
            this.cmsProject.Name = "contextMenuStrip1";
            this.cmsProject.Size = new System.Drawing.Size(145, 124);
            // 
            // tsmProject_Edit
            // 
            this.tsmProject_Edit.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmProject_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Edit.Name = "tsmProject_Edit";
            this.tsmProject_Edit.Size = new System.Drawing.Size(144, 38);
            this.tsmProject_Edit.Text = "Edit RM";
            this.tsmProject_Edit.Click += new System.EventHandler(this.btnEditSRM_Project_Click);
            // 
            // tsmProject_Copy
            // 
            this.tsmProject_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProject_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Copy.Name = "tsmProject_Copy";
            this.tsmProject_Copy.Size = new System.Drawing.Size(144, 38);
            this.tsmProject_Copy.Text = "Copy RM";
            this.tsmProject_Copy.Click += new System.EventHandler(this.tsbProject_Copy_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(141, 6);
            // 
            // tsmProject_Delete
            // 
            this.tsmProject_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProject_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Delete.Name = "tsmProject_Delete";
            this.tsmProject_Delete.Size = new System.Drawing.Size(144, 38);
            this.tsmProject_Delete.Text = "Delete RM";
            this.tsmProject_Delete.Click += new System.EventHandler(this.tsbDeleteProjectSRMs_Click);
            // 
            // olvProjectSRMs
            // 
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_UName);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_LName);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_NumElements);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_NumSystems);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_NumRatios);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_Age);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_LastEdited);
            this.olvProjectSRMs.AllColumns.Add(this.olvCol_Project_Created);
            this.olvProjectSRMs.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProjectSRMs.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProjectSRMs.CellEditUseWholeCell = false;
            this.olvProjectSRMs.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProjectSRMs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Project_UName,
            this.olvCol_Project_LName,
            this.olvCol_Project_NumElements,
            this.olvCol_Project_NumSystems,
            this.olvCol_Project_NumRatios,
            this.olvCol_Project_Age,
            this.olvCol_Project_LastEdited,
            this.olvCol_Project_Created});
            this.olvProjectSRMs.ContextMenuStrip = this.cmsProject;
            this.olvProjectSRMs.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProjectSRMs.Dock = System.Windows.Forms.DockStyle.Right;
            this.olvProjectSRMs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProjectSRMs.FullRowSelect = true;
            this.olvProjectSRMs.GridLines = true;
            this.olvProjectSRMs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProjectSRMs.HideSelection = false;
            this.olvProjectSRMs.Location = new System.Drawing.Point(491, 39);
            this.olvProjectSRMs.Name = "olvProjectSRMs";
            this.olvProjectSRMs.ShowGroups = false;
            this.olvProjectSRMs.ShowImagesOnSubItems = true;
            this.olvProjectSRMs.ShowSortIndicators = false;
            this.olvProjectSRMs.Size = new System.Drawing.Size(293, 484);
            this.olvProjectSRMs.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProjectSRMs.TabIndex = 6;
            this.olvProjectSRMs.UseAlternatingBackColors = true;
            this.olvProjectSRMs.UseCompatibleStateImageBehavior = false;
            this.olvProjectSRMs.UseOverlays = false;
            this.olvProjectSRMs.UseTranslucentSelection = true;
            this.olvProjectSRMs.View = System.Windows.Forms.View.Details;
            // 
            // olvCol_Project_UName
            // 
            this.olvCol_Project_UName.AspectName = "UniqueName";
            this.olvCol_Project_UName.IsEditable = false;
            this.olvCol_Project_UName.Text = "Name";
            this.olvCol_Project_UName.Width = 100;
            // 
            // olvCol_Project_LName
            // 
            this.olvCol_Project_LName.AspectName = "LongName";
            this.olvCol_Project_LName.IsEditable = false;
            this.olvCol_Project_LName.Text = "Long Name";
            this.olvCol_Project_LName.Width = 100;
            // 
            // olvCol_Project_NumElements
            // 
            this.olvCol_Project_NumElements.AspectName = "Compositions.Count";
            this.olvCol_Project_NumElements.IsEditable = false;
            this.olvCol_Project_NumElements.Text = "# Elements";
            this.olvCol_Project_NumElements.Width = 80;
            // 
            // olvCol_Project_NumSystems
            // 
            this.olvCol_Project_NumSystems.AspectName = "IsotopeCompositions.Count";
            this.olvCol_Project_NumSystems.IsEditable = false;
            this.olvCol_Project_NumSystems.Text = "# Systems";
            // 
            // olvCol_Project_NumRatios
            // 
            this.olvCol_Project_NumRatios.AspectName = "Ratios.Count";
            this.olvCol_Project_NumRatios.IsEditable = false;
            this.olvCol_Project_NumRatios.Text = "# Ratios";
            // 
            // olvCol_Project_Age
            // 
            this.olvCol_Project_Age.IsEditable = false;
            this.olvCol_Project_Age.Text = "Age (Ma)";
            // 
            // olvCol_Project_LastEdited
            // 
            this.olvCol_Project_LastEdited.AspectName = "LastEdited.ToShortDateString";
            this.olvCol_Project_LastEdited.IsEditable = false;
            this.olvCol_Project_LastEdited.Text = "Last Edited";
            this.olvCol_Project_LastEdited.Width = 100;
            // 
            // olvCol_Project_Created
            // 
            this.olvCol_Project_Created.AspectName = "FirstCreated.ToShortDateString";
            this.olvCol_Project_Created.IsEditable = false;
            this.olvCol_Project_Created.Text = "Created";
            this.olvCol_Project_Created.Width = 100;
            // 
            // olvProfileSRMs
            // 
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_UName);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_LName);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_NumElements);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_NumSystems);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_NumRatios);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_Age);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_LastEdit);
            this.olvProfileSRMs.AllColumns.Add(this.olvCol_Profile_Created);
            this.olvProfileSRMs.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProfileSRMs.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProfileSRMs.CellEditUseWholeCell = false;
            this.olvProfileSRMs.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProfileSRMs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Profile_UName,
            this.olvCol_Profile_LName,
            this.olvCol_Profile_NumElements,
            this.olvCol_Profile_NumSystems,
            this.olvCol_Profile_NumRatios,
            this.olvCol_Profile_Age,
            this.olvCol_Profile_LastEdit,
            this.olvCol_Profile_Created});
            this.olvProfileSRMs.ContextMenuStrip = this.cmsProfile;
            this.olvProfileSRMs.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProfileSRMs.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvProfileSRMs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProfileSRMs.FullRowSelect = true;
            this.olvProfileSRMs.GridLines = true;
            this.olvProfileSRMs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProfileSRMs.HideSelection = false;
            this.olvProfileSRMs.Location = new System.Drawing.Point(0, 39);
            this.olvProfileSRMs.Name = "olvProfileSRMs";
            this.olvProfileSRMs.ShowGroups = false;
            this.olvProfileSRMs.ShowImagesOnSubItems = true;
            this.olvProfileSRMs.ShowSortIndicators = false;
            this.olvProfileSRMs.Size = new System.Drawing.Size(290, 484);
            this.olvProfileSRMs.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProfileSRMs.TabIndex = 5;
            this.olvProfileSRMs.UseAlternatingBackColors = true;
            this.olvProfileSRMs.UseCompatibleStateImageBehavior = false;
            this.olvProfileSRMs.UseOverlays = false;
            this.olvProfileSRMs.UseTranslucentSelection = true;
            this.olvProfileSRMs.View = System.Windows.Forms.View.Details;
            // 
            // olvCol_Profile_UName
            // 
            this.olvCol_Profile_UName.AspectName = "UniqueName";
            this.olvCol_Profile_UName.IsEditable = false;
            this.olvCol_Profile_UName.Text = "Name";
            this.olvCol_Profile_UName.Width = 100;
            // 
            // olvCol_Profile_LName
            // 
            this.olvCol_Profile_LName.AspectName = "LongName";
            this.olvCol_Profile_LName.IsEditable = false;
            this.olvCol_Profile_LName.Text = "Long Name";
            this.olvCol_Profile_LName.Width = 100;
            // 
            // olvCol_Profile_NumElements
            // 
            this.olvCol_Profile_NumElements.AspectName = "Compositions.Count";
            this.olvCol_Profile_NumElements.IsEditable = false;
            this.olvCol_Profile_NumElements.Text = "# Elements";
            this.olvCol_Profile_NumElements.Width = 80;
            // 
            // olvCol_Profile_NumSystems
            // 
            this.olvCol_Profile_NumSystems.AspectName = "IsotopeCompositions.Count";
            this.olvCol_Profile_NumSystems.IsEditable = false;
            this.olvCol_Profile_NumSystems.Text = "# Systems";
            // 
            // olvCol_Profile_NumRatios
            // 
            this.olvCol_Profile_NumRatios.AspectName = "Ratios.Count";
            this.olvCol_Profile_NumRatios.IsEditable = false;
            this.olvCol_Profile_NumRatios.Text = "# Ratios";
            // 
            // olvCol_Profile_Age
            // 
            this.olvCol_Profile_Age.IsEditable = false;
            this.olvCol_Profile_Age.Text = "Age (Ma)";
            // 
            // olvCol_Profile_LastEdit
            // 
            this.olvCol_Profile_LastEdit.AspectName = "LastEditedLocal.ToShortDateString";
            this.olvCol_Profile_LastEdit.IsEditable = false;
            this.olvCol_Profile_LastEdit.Text = "Last Edited";
            this.olvCol_Profile_LastEdit.Width = 100;
            // 
            // olvCol_Profile_Created
            // 
            this.olvCol_Profile_Created.AspectName = "FirstCreatedLocal.ToShortDateString";
            this.olvCol_Profile_Created.IsEditable = false;
            this.olvCol_Profile_Created.Text = "Created";
            this.olvCol_Profile_Created.Width = 100;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // tsSRMs
            // 
            this.tsSRMs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSRMs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLabel_Profile,
            this.tsLabel_Project,
            this.toolStripSeparator2,
            this.tsbAddSRM_Profile,
            this.tsddbImport,
            this.btnEditSRM_Profile,
            this.tsbProfile_Copy,
            this.btnDeleteSRM_Profile,
            this.toolStripSeparator3,
            this.btnDeleteSRM_Project,
            this.tsbProject_Copy,
            this.tsbViewSRM_Project,
            this.btnEditSRM_Project,
            this.tsbAddSRM_Project});
            this.tsSRMs.Location = new System.Drawing.Point(0, 0);
            this.tsSRMs.Name = "tsSRMs";
            this.tsSRMs.Size = new System.Drawing.Size(784, 39);
            this.tsSRMs.TabIndex = 9;
            this.tsSRMs.Text = "toolStrip2";
            // 
            // tsLabel_Profile
            // 
            this.tsLabel_Profile.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsLabel_Profile.Image = global::LorsaNor.LorsaNor_Icons_v1.Padlock_Locked_32;
            this.tsLabel_Profile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLabel_Profile.Name = "tsLabel_Profile";
            this.tsLabel_Profile.Size = new System.Drawing.Size(90, 36);
            this.tsLabel_Profile.Text = "Profile";
            // 
            // tsLabel_Project
            // 
            this.tsLabel_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsLabel_Project.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsLabel_Project.Image = global::LorsaNor.LorsaNor_Icons_v1.Padlock_Locked_32;
            this.tsLabel_Project.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLabel_Project.Name = "tsLabel_Project";
            this.tsLabel_Project.Size = new System.Drawing.Size(94, 36);
            this.tsLabel_Project.Text = "Project";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbAddSRM_Profile
            // 
            this.tsbAddSRM_Profile.AutoToolTip = false;
            this.tsbAddSRM_Profile.Image = global::LorsaNor.LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddSRM_Profile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddSRM_Profile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddSRM_Profile.Name = "tsbAddSRM_Profile";
            this.tsbAddSRM_Profile.Size = new System.Drawing.Size(67, 36);
            this.tsbAddSRM_Profile.Text = "New";
            this.tsbAddSRM_Profile.Click += new System.EventHandler(this.tsbAddSRM_Profile_Click);
            // 
            // tsddbImport
            // 
            this.tsddbImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbImport_GeoRem,
            this.tsbImport_Iolite,
            this.tsbImport_Glitter,
            this.tsbImport_CSV,
            this.tsbImport_LADRprofile,
            this.tsbImport_LADRproject});
            this.tsddbImport.Image = global::LorsaNor.LorsaNor_Icons_v1.Import_32;
            this.tsddbImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbImport.Name = "tsddbImport";
            this.tsddbImport.Size = new System.Drawing.Size(97, 36);
            this.tsddbImport.Text = "Import...";
            // 
            // tsbImport_GeoRem
            // 
            this.tsbImport_GeoRem.Image = global::LorsaNor.LorsaNor_Icons_v1.RMImport_MaxPlanck_32;
            this.tsbImport_GeoRem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_GeoRem.Name = "tsbImport_GeoRem";
            this.tsbImport_GeoRem.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_GeoRem.Text = "http://georem.mpch-mainz.gwdg.de/";
            this.tsbImport_GeoRem.Click += new System.EventHandler(this.tsbImportSRMs_Profile_Click);
            // 
            // tsbImport_Iolite
            // 
            this.tsbImport_Iolite.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.v2V3CSVFilesToolStripMenuItem,
            this.v4JSONFilesToolStripMenuItem});
            this.tsbImport_Iolite.Image = global::LorsaNor.LorsaNor_Icons_v1.RMImport_Iolite_32;
            this.tsbImport_Iolite.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_Iolite.Name = "tsbImport_Iolite";
            this.tsbImport_Iolite.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_Iolite.Text = "Iolite";
            // 
            // v2V3CSVFilesToolStripMenuItem
            // 
            this.v2V3CSVFilesToolStripMenuItem.Name = "v2V3CSVFilesToolStripMenuItem";
            this.v2V3CSVFilesToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.v2V3CSVFilesToolStripMenuItem.Text = "v2/v3 (TXT Files)";
            this.v2V3CSVFilesToolStripMenuItem.Click += new System.EventHandler(this.tsbImport_Iolite_Click);
            // 
            // v4JSONFilesToolStripMenuItem
            // 
            this.v4JSONFilesToolStripMenuItem.Name = "v4JSONFilesToolStripMenuItem";
            this.v4JSONFilesToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.v4JSONFilesToolStripMenuItem.Text = "v4 (JSON Files)";
            this.v4JSONFilesToolStripMenuItem.Click += new System.EventHandler(this.V4JSONFilesToolStripMenuItem_Click);
            // 
            // tsbImport_Glitter
            // 
            this.tsbImport_Glitter.Image = global::LorsaNor.LorsaNor_Icons_v1.RMImport_Glitter_32;
            this.tsbImport_Glitter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_Glitter.Name = "tsbImport_Glitter";
            this.tsbImport_Glitter.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_Glitter.Text = "Glitter";
            this.tsbImport_Glitter.Click += new System.EventHandler(this.tsbImport_Glitter_Click);
            // 
            // tsbImport_CSV
            // 
            this.tsbImport_CSV.Image = global::LorsaNor.LorsaNor_Icons_v1.FileTypeTXT_32;
            this.tsbImport_CSV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_CSV.Name = "tsbImport_CSV";
            this.tsbImport_CSV.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_CSV.Text = "Generic Text";
            this.tsbImport_CSV.Click += new System.EventHandler(this.tsbImport_CSV_Click);
            // 
            // tsbImport_LADRprofile
            // 
            this.tsbImport_LADRprofile.Image = global::LorsaNor.LorsaNor_Icons_v1.FileTypePFL_32;
            this.tsbImport_LADRprofile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_LADRprofile.Name = "tsbImport_LADRprofile";
            this.tsbImport_LADRprofile.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_LADRprofile.Text = "LADR Profile";
            this.tsbImport_LADRprofile.Click += new System.EventHandler(this.tsbImport_LADRprofile_Click);
            // 
            // tsbImport_LADRproject
            // 
            this.tsbImport_LADRproject.Image = global::LorsaNor.LorsaNor_Icons_v1.FileType_LA_32;
            this.tsbImport_LADRproject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbImport_LADRproject.Name = "tsbImport_LADRproject";
            this.tsbImport_LADRproject.Size = new System.Drawing.Size(291, 38);
            this.tsbImport_LADRproject.Text = "LADR Project";
            this.tsbImport_LADRproject.Click += new System.EventHandler(this.tsbImport_LADRproject_Click);
            // 
            // btnEditSRM_Profile
            // 
            this.btnEditSRM_Profile.AutoToolTip = false;
            this.btnEditSRM_Profile.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.btnEditSRM_Profile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditSRM_Profile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditSRM_Profile.Name = "btnEditSRM_Profile";
            this.btnEditSRM_Profile.Size = new System.Drawing.Size(63, 36);
            this.btnEditSRM_Profile.Text = "Edit";
            this.btnEditSRM_Profile.Click += new System.EventHandler(this.btnEditSRM_Profile_Click);
            // 
            // tsbProfile_Copy
            // 
            this.tsbProfile_Copy.AutoToolTip = false;
            this.tsbProfile_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbProfile_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_Copy.Name = "tsbProfile_Copy";
            this.tsbProfile_Copy.Size = new System.Drawing.Size(71, 36);
            this.tsbProfile_Copy.Text = "Copy";
            this.tsbProfile_Copy.Click += new System.EventHandler(this.tsbProfile_Copy_Click);
            // 
            // btnDeleteSRM_Profile
            // 
            this.btnDeleteSRM_Profile.AutoToolTip = false;
            this.btnDeleteSRM_Profile.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.btnDeleteSRM_Profile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDeleteSRM_Profile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteSRM_Profile.Name = "btnDeleteSRM_Profile";
            this.btnDeleteSRM_Profile.Size = new System.Drawing.Size(76, 36);
            this.btnDeleteSRM_Profile.Text = "Delete";
            this.btnDeleteSRM_Profile.ToolTipText = "Delete SRM from Profile";
            this.btnDeleteSRM_Profile.Click += new System.EventHandler(this.btnDeleteFromProfile_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDeleteSRM_Project
            // 
            this.btnDeleteSRM_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnDeleteSRM_Project.AutoToolTip = false;
            this.btnDeleteSRM_Project.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.btnDeleteSRM_Project.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDeleteSRM_Project.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteSRM_Project.Name = "btnDeleteSRM_Project";
            this.btnDeleteSRM_Project.Size = new System.Drawing.Size(76, 36);
            this.btnDeleteSRM_Project.Text = "Delete";
            this.btnDeleteSRM_Project.ToolTipText = "Delete SRM from Project";
            this.btnDeleteSRM_Project.Click += new System.EventHandler(this.tsbDeleteProjectSRMs_Click);
            // 
            // tsbProject_Copy
            // 
            this.tsbProject_Copy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbProject_Copy.AutoToolTip = false;
            this.tsbProject_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbProject_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_Copy.Name = "tsbProject_Copy";
            this.tsbProject_Copy.Size = new System.Drawing.Size(71, 36);
            this.tsbProject_Copy.Text = "Copy";
            this.tsbProject_Copy.Click += new System.EventHandler(this.tsbProject_Copy_Click);
            // 
            // tsbViewSRM_Project
            // 
            this.tsbViewSRM_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbViewSRM_Project.AutoToolTip = false;
            this.tsbViewSRM_Project.Image = global::LorsaNor.LorsaNor_Icons_v1.View_32;
            this.tsbViewSRM_Project.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewSRM_Project.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewSRM_Project.Name = "tsbViewSRM_Project";
            this.tsbViewSRM_Project.Size = new System.Drawing.Size(68, 36);
            this.tsbViewSRM_Project.Text = "View";
            this.tsbViewSRM_Project.Click += new System.EventHandler(this.tsbViewSRM_Project_Click);
            // 
            // btnEditSRM_Project
            // 
            this.btnEditSRM_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnEditSRM_Project.AutoToolTip = false;
            this.btnEditSRM_Project.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.btnEditSRM_Project.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditSRM_Project.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditSRM_Project.Name = "btnEditSRM_Project";
            this.btnEditSRM_Project.Size = new System.Drawing.Size(63, 36);
            this.btnEditSRM_Project.Text = "Edit";
            this.btnEditSRM_Project.Click += new System.EventHandler(this.btnEditSRM_Project_Click);
            // 
            // tsbAddSRM_Project
            // 
            this.tsbAddSRM_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAddSRM_Project.AutoToolTip = false;
            this.tsbAddSRM_Project.Image = global::LorsaNor.LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddSRM_Project.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddSRM_Project.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddSRM_Project.Name = "tsbAddSRM_Project";
            this.tsbAddSRM_Project.Size = new System.Drawing.Size(67, 36);
            this.tsbAddSRM_Project.Text = "New";
            this.tsbAddSRM_Project.Click += new System.EventHandler(this.tsbAddSRM_Project_Click);
            // 
            // btnCompareSRMs
            // 
            this.btnCompareSRMs.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCompareSRMs.Image = global::LorsaNor.LorsaNor_Icons_v1.AutomaticAction_32;
            this.btnCompareSRMs.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCompareSRMs.Location = new System.Drawing.Point(344, 406);
            this.btnCompareSRMs.Name = "btnCompareSRMs";
            this.btnCompareSRMs.Size = new System.Drawing.Size(91, 54);
            this.btnCompareSRMs.TabIndex = 12;
            this.btnCompareSRMs.Text = "Compare";
            this.btnCompareSRMs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCompareSRMs.UseVisualStyleBackColor = true;
            this.btnCompareSRMs.Click += new System.EventHandler(this.btnCompareSRMs_Click);
            // 
            // btnCopyToProfile
            // 
            this.btnCopyToProfile.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCopyToProfile.Image = global::LorsaNor.LorsaNor_Icons_v1.CopyToProfile_32;
            this.btnCopyToProfile.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCopyToProfile.Location = new System.Drawing.Point(344, 102);
            this.btnCopyToProfile.Name = "btnCopyToProfile";
            this.btnCopyToProfile.Size = new System.Drawing.Size(91, 54);
            this.btnCopyToProfile.TabIndex = 11;
            this.btnCopyToProfile.Text = "Copy to Profile";
            this.btnCopyToProfile.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCopyToProfile.UseVisualStyleBackColor = true;
            this.btnCopyToProfile.Click += new System.EventHandler(this.btnCopySRMtoProfile_Click);
            // 
            // btnCopyToProject
            // 
            this.btnCopyToProject.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCopyToProject.Image = global::LorsaNor.LorsaNor_Icons_v1.CopyFromProfile_32;
            this.btnCopyToProject.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCopyToProject.Location = new System.Drawing.Point(344, 42);
            this.btnCopyToProject.Name = "btnCopyToProject";
            this.btnCopyToProject.Size = new System.Drawing.Size(91, 54);
            this.btnCopyToProject.TabIndex = 10;
            this.btnCopyToProject.Text = "Copy to Project";
            this.btnCopyToProject.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCopyToProject.UseVisualStyleBackColor = true;
            this.btnCopyToProject.Click += new System.EventHandler(this.btnCopySRMtoProject_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFind.Image = global::LorsaNor.LorsaNor_Icons_v1.Search_32;
            this.btnFind.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFind.Location = new System.Drawing.Point(344, 466);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(91, 54);
            this.btnFind.TabIndex = 14;
            this.btnFind.Text = "Search";
            this.btnFind.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // RMmanager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnCompareSRMs);
            this.Controls.Add(this.btnCopyToProfile);
            this.Controls.Add(this.btnCopyToProject);
            this.Controls.Add(this.olvProjectSRMs);
            this.Controls.Add(this.olvProfileSRMs);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tsSRMs);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "RMmanager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reference Material Manager";
            this.Resize += new System.EventHandler(this.SRMmanager_Resize);
            this.cmsProfile.ResumeLayout(false);
            this.cmsProject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectSRMs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileSRMs)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tsSRMs.ResumeLayout(false);
            this.tsSRMs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvProfileSRMs;
        private BrightIdeasSoftware.ObjectListView olvProjectSRMs;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStrip tsSRMs;
        private System.Windows.Forms.ToolStripLabel tsLabel_Profile;
        private System.Windows.Forms.ToolStripLabel tsLabel_Project;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_UName;
        private System.Windows.Forms.Button btnCopyToProject;
        private System.Windows.Forms.Button btnCopyToProfile;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_LName;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_UName;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_LName;
        private System.Windows.Forms.ToolStripButton btnDeleteSRM_Profile;
        private System.Windows.Forms.ToolStripButton btnDeleteSRM_Project;
        private System.Windows.Forms.Button btnCompareSRMs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip cmsProfile;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Edit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Delete;
        private System.Windows.Forms.ToolStripButton btnEditSRM_Profile;
        private System.Windows.Forms.ToolStripButton btnEditSRM_Project;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_LastEdit;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_LastEdited;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Created;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Created;
        private System.Windows.Forms.ContextMenuStrip cmsProject;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Edit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Delete;
        private System.Windows.Forms.ToolStripButton tsbAddSRM_Profile;
        private System.Windows.Forms.ToolStripButton tsbAddSRM_Project;
        private System.Windows.Forms.ToolStripButton tsbProfile_Copy;
        private System.Windows.Forms.ToolStripButton tsbProject_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Copy;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumElements;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_NumElements;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumRatios;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_NumRatios;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Age;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Age;
        private System.Windows.Forms.ToolStripButton tsbViewSRM_Project;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumSystems;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_NumSystems;
        private System.Windows.Forms.ToolStripDropDownButton tsddbImport;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_GeoRem;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_Iolite;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_Glitter;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_CSV;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_LADRprofile;
        private System.Windows.Forms.ToolStripMenuItem tsbImport_LADRproject;
        private System.Windows.Forms.ToolStripMenuItem v2V3CSVFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem v4JSONFilesToolStripMenuItem;
        private System.Windows.Forms.Button btnFind;
    }
}
