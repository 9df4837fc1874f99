namespace LorsaNor
{
    partial class TTmanager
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
            this.olvProjectTTs = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Project_Format = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_UName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_NumAllocated = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_NumMasses = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_SweepTime = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_LastEdited = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Project_Created = new BrightIdeasSoftware.OLVColumn();
            this.olvProfileTTs = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Profile_Format = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_UName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_NumMasses = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Profile_SweepTime = new BrightIdeasSoftware.OLVColumn();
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
            this.tsbProfile_Edit = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_Copy = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProject_Delete = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_Copy = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_Edit = new System.Windows.Forms.ToolStripButton();
            this.btnCompareQSs = new System.Windows.Forms.Button();
            this.btnCopyToProfile = new System.Windows.Forms.Button();
            this.btnCopyToProject = new System.Windows.Forms.Button();
            this.cmsProfile.SuspendLayout();
            this.cmsProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectTTs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileTTs)).BeginInit();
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
            this.cmsProfile.Size = new System.Drawing.Size(141, 124);
            this.cmsProfile.Opening += new System.ComponentModel.CancelEventHandler(this.cmsProfile_Opening);
            // 
            // tsmProfile_Edit
            // 
            this.tsmProfile_Edit.Image = LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmProfile_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Edit.Name = "tsmProfile_Edit";
            this.tsmProfile_Edit.Size = new System.Drawing.Size(140, 38);
            this.tsmProfile_Edit.Text = "Edit TT";
            this.tsmProfile_Edit.Click += new System.EventHandler(this.btnEditQS_Profile_Click);
            // 
            // tsmProfile_Copy
            // 
            this.tsmProfile_Copy.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProfile_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Copy.Name = "tsmProfile_Copy";
            this.tsmProfile_Copy.Size = new System.Drawing.Size(140, 38);
            this.tsmProfile_Copy.Text = "Copy TT";
            this.tsmProfile_Copy.Click += new System.EventHandler(this.tsbProfile_Copy_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(137, 6);
            // 
            // tsmProfile_Delete
            // 
            this.tsmProfile_Delete.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProfile_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Delete.Name = "tsmProfile_Delete";
            this.tsmProfile_Delete.Size = new System.Drawing.Size(140, 38);
            this.tsmProfile_Delete.Text = "Delete TT";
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
            this.cmsProject.Size = new System.Drawing.Size(141, 124);
            // 
            // tsmProject_Edit
            // 
            this.tsmProject_Edit.Image = LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmProject_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Edit.Name = "tsmProject_Edit";
            this.tsmProject_Edit.Size = new System.Drawing.Size(140, 38);
            this.tsmProject_Edit.Text = "Edit TT";
            this.tsmProject_Edit.Click += new System.EventHandler(this.btnEditQS_Project_Click);
            // 
            // tsmProject_Copy
            // 
            this.tsmProject_Copy.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProject_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Copy.Name = "tsmProject_Copy";
            this.tsmProject_Copy.Size = new System.Drawing.Size(140, 38);
            this.tsmProject_Copy.Text = "Copy TT";
            this.tsmProject_Copy.Click += new System.EventHandler(this.tsbProject_Copy_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(137, 6);
            // 
            // tsmProject_Delete
            // 
            this.tsmProject_Delete.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProject_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Delete.Name = "tsmProject_Delete";
            this.tsmProject_Delete.Size = new System.Drawing.Size(140, 38);
            this.tsmProject_Delete.Text = "Delete TT";
            this.tsmProject_Delete.Click += new System.EventHandler(this.tsbDeleteProjectQSes_Click);
            // 
            // olvProjectTTs
            // 
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_Format);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_UName);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_NumAllocated);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_NumMasses);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_SweepTime);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_LastEdited);
            this.olvProjectTTs.AllColumns.Add(this.olvCol_Project_Created);
            this.olvProjectTTs.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProjectTTs.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProjectTTs.CellEditUseWholeCell = false;
            this.olvProjectTTs.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProjectTTs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Project_Format,
            this.olvCol_Project_UName,
            this.olvCol_Project_NumAllocated,
            this.olvCol_Project_NumMasses,
            this.olvCol_Project_SweepTime,
            this.olvCol_Project_LastEdited,
            this.olvCol_Project_Created});
            this.olvProjectTTs.ContextMenuStrip = this.cmsProject;
            this.olvProjectTTs.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProjectTTs.Dock = System.Windows.Forms.DockStyle.Right;
            this.olvProjectTTs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProjectTTs.FullRowSelect = true;
            this.olvProjectTTs.GridLines = true;
            this.olvProjectTTs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProjectTTs.HideSelection = false;
            this.olvProjectTTs.Location = new System.Drawing.Point(491, 39);
            this.olvProjectTTs.Name = "olvProjectTTs";
            this.olvProjectTTs.ShowGroups = false;
            this.olvProjectTTs.ShowImagesOnSubItems = true;
            this.olvProjectTTs.ShowSortIndicators = false;
            this.olvProjectTTs.Size = new System.Drawing.Size(293, 484);
            this.olvProjectTTs.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProjectTTs.TabIndex = 6;
            this.olvProjectTTs.UseAlternatingBackColors = true;
            this.olvProjectTTs.UseCompatibleStateImageBehavior = false;
            this.olvProjectTTs.UseOverlays = false;
            this.olvProjectTTs.UseTranslucentSelection = true;
            this.olvProjectTTs.View = System.Windows.Forms.View.Details;
            this.olvProjectTTs.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvProjectTTs_FormatRow);
            this.olvProjectTTs.SelectionChanged += new System.EventHandler(this.TablesSelectionChanged);
            // 
            // olvCol_Project_Format
            // 
            this.olvCol_Project_Format.AspectName = "SourceFormat";
            this.olvCol_Project_Format.IsEditable = false;
            this.olvCol_Project_Format.Text = "Format";
            this.olvCol_Project_Format.Width = 80;
            // 
            // olvCol_Project_UName
            // 
            this.olvCol_Project_UName.AspectName = "UniqueName";
            this.olvCol_Project_UName.IsEditable = false;
            this.olvCol_Project_UName.Text = "Name";
            this.olvCol_Project_UName.Width = 80;
            // 
            // olvCol_Project_NumAllocated
            // 
            this.olvCol_Project_NumAllocated.Text = "# Allocated";
            this.olvCol_Project_NumAllocated.Width = 80;
            // 
            // olvCol_Project_NumMasses
            // 
            this.olvCol_Project_NumMasses.AspectName = "GetNumberOfMasses";
            this.olvCol_Project_NumMasses.IsEditable = false;
            this.olvCol_Project_NumMasses.Text = "# Masses";
            this.olvCol_Project_NumMasses.Width = 80;
            // 
            // olvCol_Project_SweepTime
            // 
            this.olvCol_Project_SweepTime.AspectName = "SweepTime";
            this.olvCol_Project_SweepTime.AspectToStringFormat = "{0:0.000000}";
            this.olvCol_Project_SweepTime.IsEditable = false;
            this.olvCol_Project_SweepTime.Text = "Sweep (s)";
            this.olvCol_Project_SweepTime.Width = 80;
            // 
            // olvCol_Project_LastEdited
            // 
            this.olvCol_Project_LastEdited.AspectName = "LastEditedLocal.ToShortDateString";
            this.olvCol_Project_LastEdited.IsEditable = false;
            this.olvCol_Project_LastEdited.Text = "Last Edited";
            this.olvCol_Project_LastEdited.Width = 80;
            // 
            // olvCol_Project_Created
            // 
            this.olvCol_Project_Created.AspectName = "FirstCreatedLocal.ToShortDateString";
            this.olvCol_Project_Created.IsEditable = false;
            this.olvCol_Project_Created.Text = "Created";
            this.olvCol_Project_Created.Width = 80;
            // 
            // olvProfileTTs
            // 
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_Format);
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_UName);
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_NumMasses);
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_SweepTime);
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_LastEdit);
            this.olvProfileTTs.AllColumns.Add(this.olvCol_Profile_Created);
            this.olvProfileTTs.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProfileTTs.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProfileTTs.CellEditUseWholeCell = false;
            this.olvProfileTTs.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProfileTTs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Profile_Format,
            this.olvCol_Profile_UName,
            this.olvCol_Profile_NumMasses,
            this.olvCol_Profile_SweepTime,
            this.olvCol_Profile_LastEdit,
            this.olvCol_Profile_Created});
            this.olvProfileTTs.ContextMenuStrip = this.cmsProfile;
            this.olvProfileTTs.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProfileTTs.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvProfileTTs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProfileTTs.FullRowSelect = true;
            this.olvProfileTTs.GridLines = true;
            this.olvProfileTTs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProfileTTs.HideSelection = false;
            this.olvProfileTTs.Location = new System.Drawing.Point(0, 39);
            this.olvProfileTTs.Name = "olvProfileTTs";
            this.olvProfileTTs.ShowGroups = false;
            this.olvProfileTTs.ShowImagesOnSubItems = true;
            this.olvProfileTTs.ShowSortIndicators = false;
            this.olvProfileTTs.Size = new System.Drawing.Size(290, 484);
            this.olvProfileTTs.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProfileTTs.TabIndex = 5;
            this.olvProfileTTs.UseAlternatingBackColors = true;
            this.olvProfileTTs.UseCellFormatEvents = true;
            this.olvProfileTTs.UseCompatibleStateImageBehavior = false;
            this.olvProfileTTs.UseOverlays = false;
            this.olvProfileTTs.UseTranslucentSelection = true;
            this.olvProfileTTs.View = System.Windows.Forms.View.Details;
            this.olvProfileTTs.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvProfileQSes_FormatCell);
            this.olvProfileTTs.SelectionChanged += new System.EventHandler(this.TablesSelectionChanged);
            // 
            // olvCol_Profile_Format
            // 
            this.olvCol_Profile_Format.AspectName = "SourceFormat";
            this.olvCol_Profile_Format.IsEditable = false;
            this.olvCol_Profile_Format.Text = "Format";
            this.olvCol_Profile_Format.Width = 80;
            // 
            // olvCol_Profile_UName
            // 
            this.olvCol_Profile_UName.AspectName = "UniqueName";
            this.olvCol_Profile_UName.IsEditable = false;
            this.olvCol_Profile_UName.Text = "Name";
            this.olvCol_Profile_UName.Width = 80;
            // 
            // olvCol_Profile_NumMasses
            // 
            this.olvCol_Profile_NumMasses.AspectName = "GetNumberOfMasses";
            this.olvCol_Profile_NumMasses.IsEditable = false;
            this.olvCol_Profile_NumMasses.Text = "# Masses";
            this.olvCol_Profile_NumMasses.Width = 80;
            // 
            // olvCol_Profile_SweepTime
            // 
            this.olvCol_Profile_SweepTime.AspectName = "SweepTime";
            this.olvCol_Profile_SweepTime.AspectToStringFormat = "{0:0.000000}";
            this.olvCol_Profile_SweepTime.IsEditable = false;
            this.olvCol_Profile_SweepTime.Text = "Sweep (s)";
            this.olvCol_Profile_SweepTime.Width = 80;
            // 
            // olvCol_Profile_LastEdit
            // 
            this.olvCol_Profile_LastEdit.AspectName = "LastEditedLocal.ToShortDateString";
            this.olvCol_Profile_LastEdit.IsEditable = false;
            this.olvCol_Profile_LastEdit.Text = "Last Edited";
            this.olvCol_Profile_LastEdit.Width = 80;
            // 
            // olvCol_Profile_Created
            // 
            this.olvCol_Profile_Created.AspectName = "FirstCreatedLocal.ToShortDateString";
            this.olvCol_Profile_Created.IsEditable = false;
            this.olvCol_Profile_Created.Text = "Created";
            this.olvCol_Profile_Created.Width = 80;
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
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ActionCancel_32;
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
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionConfirm_32;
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
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ActionRevert_32;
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
            this.tsbProfile_Edit,
            this.tsbProfile_Copy,
            this.tsbProfile_Delete,
            this.toolStripSeparator3,
            this.tsbProject_Delete,
            this.tsbProject_Copy,
            this.tsbProject_Edit});
            this.tsSRMs.Location = new System.Drawing.Point(0, 0);
            this.tsSRMs.Name = "tsSRMs";
            this.tsSRMs.Size = new System.Drawing.Size(784, 39);
            this.tsSRMs.TabIndex = 9;
            this.tsSRMs.Text = "toolStrip2";
            // 
            // tsLabel_Profile
            // 
            this.tsLabel_Profile.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsLabel_Profile.Image = LorsaNor_Icons_v1.Padlock_Locked_32;
            this.tsLabel_Profile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLabel_Profile.Name = "tsLabel_Profile";
            this.tsLabel_Profile.Size = new System.Drawing.Size(90, 36);
            this.tsLabel_Profile.Text = "Profile";
            // 
            // tsLabel_Project
            // 
            this.tsLabel_Project.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsLabel_Project.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsLabel_Project.Image = LorsaNor_Icons_v1.Padlock_Locked_32;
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
            // tsbProfile_Edit
            // 
            this.tsbProfile_Edit.AutoToolTip = false;
            this.tsbProfile_Edit.Image = LorsaNor_Icons_v1.ActionEdit_32;
            this.tsbProfile_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_Edit.Name = "tsbProfile_Edit";
            this.tsbProfile_Edit.Size = new System.Drawing.Size(63, 36);
            this.tsbProfile_Edit.Text = "Edit";
            this.tsbProfile_Edit.Click += new System.EventHandler(this.btnEditQS_Profile_Click);
            // 
            // tsbProfile_Copy
            // 
            this.tsbProfile_Copy.AutoToolTip = false;
            this.tsbProfile_Copy.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbProfile_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_Copy.Name = "tsbProfile_Copy";
            this.tsbProfile_Copy.Size = new System.Drawing.Size(71, 36);
            this.tsbProfile_Copy.Text = "Copy";
            this.tsbProfile_Copy.Click += new System.EventHandler(this.tsbProfile_Copy_Click);
            // 
            // tsbProfile_Delete
            // 
            this.tsbProfile_Delete.AutoToolTip = false;
            this.tsbProfile_Delete.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsbProfile_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_Delete.Name = "tsbProfile_Delete";
            this.tsbProfile_Delete.Size = new System.Drawing.Size(76, 36);
            this.tsbProfile_Delete.Text = "Delete";
            this.tsbProfile_Delete.ToolTipText = "Delete SRM from Profile";
            this.tsbProfile_Delete.Click += new System.EventHandler(this.btnDeleteFromProfile_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbProject_Delete
            // 
            this.tsbProject_Delete.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbProject_Delete.AutoToolTip = false;
            this.tsbProject_Delete.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsbProject_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_Delete.Name = "tsbProject_Delete";
            this.tsbProject_Delete.Size = new System.Drawing.Size(76, 36);
            this.tsbProject_Delete.Text = "Delete";
            this.tsbProject_Delete.ToolTipText = "Delete SRM from Project";
            this.tsbProject_Delete.Click += new System.EventHandler(this.tsbDeleteProjectQSes_Click);
            // 
            // tsbProject_Copy
            // 
            this.tsbProject_Copy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbProject_Copy.AutoToolTip = false;
            this.tsbProject_Copy.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.tsbProject_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_Copy.Name = "tsbProject_Copy";
            this.tsbProject_Copy.Size = new System.Drawing.Size(71, 36);
            this.tsbProject_Copy.Text = "Copy";
            this.tsbProject_Copy.Click += new System.EventHandler(this.tsbProject_Copy_Click);
            // 
            // tsbProject_Edit
            // 
            this.tsbProject_Edit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbProject_Edit.AutoToolTip = false;
            this.tsbProject_Edit.Image = LorsaNor_Icons_v1.ActionEdit_32;
            this.tsbProject_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_Edit.Name = "tsbProject_Edit";
            this.tsbProject_Edit.Size = new System.Drawing.Size(63, 36);
            this.tsbProject_Edit.Text = "Edit";
            this.tsbProject_Edit.Click += new System.EventHandler(this.btnEditQS_Project_Click);
            // 
            // btnCompareQSs
            // 
            this.btnCompareQSs.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCompareQSs.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.btnCompareQSs.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCompareQSs.Location = new System.Drawing.Point(345, 466);
            this.btnCompareQSs.Name = "btnCompareQSs";
            this.btnCompareQSs.Size = new System.Drawing.Size(91, 54);
            this.btnCompareQSs.TabIndex = 12;
            this.btnCompareQSs.Text = "Compare";
            this.btnCompareQSs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCompareQSs.UseVisualStyleBackColor = true;
            this.btnCompareQSs.Click += new System.EventHandler(this.btnCompareSRMs_Click);
            // 
            // btnCopyToProfile
            // 
            this.btnCopyToProfile.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCopyToProfile.Image = LorsaNor_Icons_v1.CopyToProfile_32;
            this.btnCopyToProfile.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCopyToProfile.Location = new System.Drawing.Point(344, 102);
            this.btnCopyToProfile.Name = "btnCopyToProfile";
            this.btnCopyToProfile.Size = new System.Drawing.Size(91, 54);
            this.btnCopyToProfile.TabIndex = 11;
            this.btnCopyToProfile.Text = "Copy to Profile";
            this.btnCopyToProfile.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCopyToProfile.UseVisualStyleBackColor = true;
            this.btnCopyToProfile.Click += new System.EventHandler(this.btnCopyQStoProfile_Click);
            // 
            // btnCopyToProject
            // 
            this.btnCopyToProject.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCopyToProject.Image = LorsaNor_Icons_v1.CopyFromProfile_32;
            this.btnCopyToProject.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCopyToProject.Location = new System.Drawing.Point(344, 42);
            this.btnCopyToProject.Name = "btnCopyToProject";
            this.btnCopyToProject.Size = new System.Drawing.Size(91, 54);
            this.btnCopyToProject.TabIndex = 10;
            this.btnCopyToProject.Text = "Copy to Project";
            this.btnCopyToProject.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCopyToProject.UseVisualStyleBackColor = true;
            this.btnCopyToProject.Click += new System.EventHandler(this.btnCopyQStoProject_Click);
            // 
            // TTmanager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.btnCompareQSs);
            this.Controls.Add(this.btnCopyToProfile);
            this.Controls.Add(this.btnCopyToProject);
            this.Controls.Add(this.olvProjectTTs);
            this.Controls.Add(this.olvProfileTTs);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tsSRMs);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "TTmanager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Timing Templates Manager";
            this.Resize += new System.EventHandler(this.SRMmanager_Resize);
            this.cmsProfile.ResumeLayout(false);
            this.cmsProject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectTTs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileTTs)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tsSRMs.ResumeLayout(false);
            this.tsSRMs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private BrightIdeasSoftware.ObjectListView olvProfileTTs;
        private BrightIdeasSoftware.ObjectListView olvProjectTTs;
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
        private BrightIdeasSoftware.OLVColumn olvCol_Project_UName;
        private System.Windows.Forms.ToolStripButton tsbProfile_Delete;
        private System.Windows.Forms.ToolStripButton tsbProject_Delete;
        private System.Windows.Forms.Button btnCompareQSs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip cmsProfile;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Edit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Delete;
        private System.Windows.Forms.ToolStripButton tsbProfile_Edit;
        private System.Windows.Forms.ToolStripButton tsbProject_Edit;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_LastEdit;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_LastEdited;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Created;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Created;
        private System.Windows.Forms.ContextMenuStrip cmsProject;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Edit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Delete;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_NumMasses;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumMasses;
        private System.Windows.Forms.ToolStripButton tsbProject_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Copy;
        private System.Windows.Forms.ToolStripButton tsbProfile_Copy;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Format;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_SweepTime;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Format;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_SweepTime;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumAllocated;
    }
}
