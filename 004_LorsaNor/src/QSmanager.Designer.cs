namespace LorsaNor
{
    partial class QSmanager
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
            this.tsmProfile_View = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProfile_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmProfile_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmProject_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProject_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmProject_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.olvProjectQSes = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Project_UName = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_Mineral = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_NumMasses = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_SRMs = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_SecSRMs = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_IS = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_LastEdited = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Project_Created = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvProfileQSes = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Profile_UName = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_Mineral = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_NumMasses = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_SRMs = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_SecSRMs = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_IS = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_LastEdit = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Profile_Created = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsSRMs = new System.Windows.Forms.ToolStrip();
            this.tsLabel_Profile = new System.Windows.Forms.ToolStripLabel();
            this.tsLabel_Project = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProfile_New = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_View = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_Copy = new System.Windows.Forms.ToolStripButton();
            this.tsbProfile_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProject_Delete = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_Copy = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_Edit = new System.Windows.Forms.ToolStripButton();
            this.tsbProject_New = new System.Windows.Forms.ToolStripButton();
            this.btnCompareQSs = new System.Windows.Forms.Button();
            this.btnCopyToProfile = new System.Windows.Forms.Button();
            this.btnCopyToProject = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cmsProfile.SuspendLayout();
            this.cmsProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectQSes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileQSes)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tsSRMs.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsProfile
            // 
            this.cmsProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmProfile_View,
            this.tsmProfile_Copy,
            this.toolStripSeparator6,
            this.tsmProfile_Delete});
            this.cmsProfile.Name = "contextMenuStrip1";
            this.cmsProfile.Size = new System.Drawing.Size(142, 124);
            this.cmsProfile.Opening += new System.ComponentModel.CancelEventHandler(this.cmsProfile_Opening);
            // 
            // tsmProfile_View
            // 
            this.tsmProfile_View.Image = global::LorsaNor.LorsaNor_Icons_v1.View_32;
            this.tsmProfile_View.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_View.Name = "tsmProfile_View";
            this.tsmProfile_View.Size = new System.Drawing.Size(141, 38);
            this.tsmProfile_View.Text = "View QS";
            this.tsmProfile_View.Click += new System.EventHandler(this.btnViewQS_Profile_Click);
            // 
            // tsmProfile_Copy
            // 
            this.tsmProfile_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProfile_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Copy.Name = "tsmProfile_Copy";
            this.tsmProfile_Copy.Size = new System.Drawing.Size(141, 38);
            this.tsmProfile_Copy.Text = "Copy QS";
            this.tsmProfile_Copy.Click += new System.EventHandler(this.tsbProfile_Copy_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmProfile_Delete
            // 
            this.tsmProfile_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProfile_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProfile_Delete.Name = "tsmProfile_Delete";
            this.tsmProfile_Delete.Size = new System.Drawing.Size(141, 38);
            this.tsmProfile_Delete.Text = "Delete QS";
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
            this.cmsProject.Size = new System.Drawing.Size(142, 124);
            // 
            // tsmProject_Edit
            // 
            this.tsmProject_Edit.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmProject_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Edit.Name = "tsmProject_Edit";
            this.tsmProject_Edit.Size = new System.Drawing.Size(141, 38);
            this.tsmProject_Edit.Text = "Edit QS";
            this.tsmProject_Edit.Click += new System.EventHandler(this.btnEditQS_Project_Click);
            // 
            // tsmProject_Copy
            // 
            this.tsmProject_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
            this.tsmProject_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Copy.Name = "tsmProject_Copy";
            this.tsmProject_Copy.Size = new System.Drawing.Size(141, 38);
            this.tsmProject_Copy.Text = "Copy QS";
            this.tsmProject_Copy.Click += new System.EventHandler(this.tsbProject_Copy_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmProject_Delete
            // 
            this.tsmProject_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
            this.tsmProject_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmProject_Delete.Name = "tsmProject_Delete";
            this.tsmProject_Delete.Size = new System.Drawing.Size(141, 38);
            this.tsmProject_Delete.Text = "Delete QS";
            this.tsmProject_Delete.Click += new System.EventHandler(this.tsbDeleteProjectQSes_Click);
            // 
            // olvProjectQSes
            // 
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_UName);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_Mineral);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_NumMasses);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_SRMs);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_SecSRMs);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_IS);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_LastEdited);
            this.olvProjectQSes.AllColumns.Add(this.olvCol_Project_Created);
            this.olvProjectQSes.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProjectQSes.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProjectQSes.CellEditUseWholeCell = false;
            this.olvProjectQSes.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProjectQSes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Project_UName,
            this.olvCol_Project_Mineral,
            this.olvCol_Project_NumMasses,
            this.olvCol_Project_SRMs,
            this.olvCol_Project_SecSRMs,
            this.olvCol_Project_IS,
            this.olvCol_Project_LastEdited,
            this.olvCol_Project_Created});
            this.olvProjectQSes.ContextMenuStrip = this.cmsProject;
            this.olvProjectQSes.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProjectQSes.Dock = System.Windows.Forms.DockStyle.Right;
            this.olvProjectQSes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProjectQSes.FullRowSelect = true;
            this.olvProjectQSes.GridLines = true;
            this.olvProjectQSes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProjectQSes.HideSelection = false;
            this.olvProjectQSes.Location = new System.Drawing.Point(491, 39);
            this.olvProjectQSes.Name = "olvProjectQSes";
            this.olvProjectQSes.ShowGroups = false;
            this.olvProjectQSes.ShowImagesOnSubItems = true;
            this.olvProjectQSes.ShowSortIndicators = false;
            this.olvProjectQSes.Size = new System.Drawing.Size(293, 484);
            this.olvProjectQSes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProjectQSes.TabIndex = 6;
            this.olvProjectQSes.UseAlternatingBackColors = true;
            this.olvProjectQSes.UseCellFormatEvents = true;
            this.olvProjectQSes.UseCompatibleStateImageBehavior = false;
            this.olvProjectQSes.UseOverlays = false;
            this.olvProjectQSes.UseTranslucentSelection = true;
            this.olvProjectQSes.View = System.Windows.Forms.View.Details;
            this.olvProjectQSes.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvProjectQSes_FormatCell);
            this.olvProjectQSes.SelectionChanged += new System.EventHandler(this.TablesSelectionChanged);
            // 
            // olvCol_Project_UName
            // 
            this.olvCol_Project_UName.AspectName = "UniqueName";
            this.olvCol_Project_UName.IsEditable = false;
            this.olvCol_Project_UName.Text = "Name";
            this.olvCol_Project_UName.Width = 80;
            // 
            // olvCol_Project_Mineral
            // 
            this.olvCol_Project_Mineral.AspectName = "MineralName";
            this.olvCol_Project_Mineral.IsEditable = false;
            this.olvCol_Project_Mineral.Text = "Mineral";
            this.olvCol_Project_Mineral.Width = 80;
            // 
            // olvCol_Project_NumMasses
            // 
            this.olvCol_Project_NumMasses.AspectName = "GetNumberOfMasses";
            this.olvCol_Project_NumMasses.IsEditable = false;
            this.olvCol_Project_NumMasses.Text = "# Masses";
            this.olvCol_Project_NumMasses.Width = 80;
            // 
            // olvCol_Project_SRMs
            // 
            this.olvCol_Project_SRMs.AspectName = "GetCalibrationSRMList";
            this.olvCol_Project_SRMs.IsEditable = false;
            this.olvCol_Project_SRMs.Text = "Cal. SRMs";
            this.olvCol_Project_SRMs.Width = 80;
            // 
            // olvCol_Project_SecSRMs
            // 
            this.olvCol_Project_SecSRMs.AspectName = "GetSecondarySRMList";
            this.olvCol_Project_SecSRMs.Text = "Sec. SRMs";
            // 
            // olvCol_Project_IS
            // 
            this.olvCol_Project_IS.AspectName = "GetISList";
            this.olvCol_Project_IS.IsEditable = false;
            this.olvCol_Project_IS.Text = "Int. Stds.";
            this.olvCol_Project_IS.Width = 80;
            // 
            // olvCol_Project_LastEdited
            // 
            this.olvCol_Project_LastEdited.AspectName = "LastEdited.ToShortDateString";
            this.olvCol_Project_LastEdited.IsEditable = false;
            this.olvCol_Project_LastEdited.Text = "Last Edited";
            this.olvCol_Project_LastEdited.Width = 80;
            // 
            // olvCol_Project_Created
            // 
            this.olvCol_Project_Created.AspectName = "FirstCreated.ToShortDateString";
            this.olvCol_Project_Created.IsEditable = false;
            this.olvCol_Project_Created.Text = "Created";
            this.olvCol_Project_Created.Width = 80;
            // 
            // olvProfileQSes
            // 
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_UName);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_Mineral);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_NumMasses);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_SRMs);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_SecSRMs);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_IS);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_LastEdit);
            this.olvProfileQSes.AllColumns.Add(this.olvCol_Profile_Created);
            this.olvProfileQSes.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvProfileQSes.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvProfileQSes.CellEditUseWholeCell = false;
            this.olvProfileQSes.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.olvProfileQSes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Profile_UName,
            this.olvCol_Profile_Mineral,
            this.olvCol_Profile_NumMasses,
            this.olvCol_Profile_SRMs,
            this.olvCol_Profile_SecSRMs,
            this.olvCol_Profile_IS,
            this.olvCol_Profile_LastEdit,
            this.olvCol_Profile_Created});
            this.olvProfileQSes.ContextMenuStrip = this.cmsProfile;
            this.olvProfileQSes.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvProfileQSes.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvProfileQSes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvProfileQSes.FullRowSelect = true;
            this.olvProfileQSes.GridLines = true;
            this.olvProfileQSes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvProfileQSes.HideSelection = false;
            this.olvProfileQSes.Location = new System.Drawing.Point(0, 39);
            this.olvProfileQSes.Name = "olvProfileQSes";
            this.olvProfileQSes.ShowGroups = false;
            this.olvProfileQSes.ShowImagesOnSubItems = true;
            this.olvProfileQSes.ShowSortIndicators = false;
            this.olvProfileQSes.Size = new System.Drawing.Size(290, 484);
            this.olvProfileQSes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvProfileQSes.TabIndex = 5;
            this.olvProfileQSes.UseAlternatingBackColors = true;
            this.olvProfileQSes.UseCellFormatEvents = true;
            this.olvProfileQSes.UseCompatibleStateImageBehavior = false;
            this.olvProfileQSes.UseOverlays = false;
            this.olvProfileQSes.UseTranslucentSelection = true;
            this.olvProfileQSes.View = System.Windows.Forms.View.Details;
            this.olvProfileQSes.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvProfileQSes_FormatCell);
            this.olvProfileQSes.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvProfileQSes_FormatRow);
            this.olvProfileQSes.SelectionChanged += new System.EventHandler(this.TablesSelectionChanged);
            // 
            // olvCol_Profile_UName
            // 
            this.olvCol_Profile_UName.AspectName = "UniqueName";
            this.olvCol_Profile_UName.IsEditable = false;
            this.olvCol_Profile_UName.Text = "Name";
            this.olvCol_Profile_UName.Width = 80;
            // 
            // olvCol_Profile_Mineral
            // 
            this.olvCol_Profile_Mineral.AspectName = "MineralName";
            this.olvCol_Profile_Mineral.IsEditable = false;
            this.olvCol_Profile_Mineral.Text = "Mineral";
            this.olvCol_Profile_Mineral.Width = 80;
            // 
            // olvCol_Profile_NumMasses
            // 
            this.olvCol_Profile_NumMasses.AspectName = "GetNumberOfMasses";
            this.olvCol_Profile_NumMasses.IsEditable = false;
            this.olvCol_Profile_NumMasses.Text = "# Masses";
            this.olvCol_Profile_NumMasses.Width = 80;
            // 
            // olvCol_Profile_SRMs
            // 
            this.olvCol_Profile_SRMs.AspectName = "GetCalibrationSRMList";
            this.olvCol_Profile_SRMs.IsEditable = false;
            this.olvCol_Profile_SRMs.Text = "Cal. SRMs";
            this.olvCol_Profile_SRMs.Width = 80;
            // 
            // olvCol_Profile_SecSRMs
            // 
            this.olvCol_Profile_SecSRMs.AspectName = "GetSecondarySRMList";
            this.olvCol_Profile_SecSRMs.IsEditable = false;
            this.olvCol_Profile_SecSRMs.Text = "Sec. SRMs";
            // 
            // olvCol_Profile_IS
            // 
            this.olvCol_Profile_IS.AspectName = "GetISList";
            this.olvCol_Profile_IS.IsEditable = false;
            this.olvCol_Profile_IS.Text = "Int. Stds.";
            this.olvCol_Profile_IS.Width = 80;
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
            this.tsbProfile_New,
            this.tsbProfile_View,
            this.tsbProfile_Copy,
            this.tsbProfile_Delete,
            this.toolStripSeparator3,
            this.tsbProject_Delete,
            this.tsbProject_Copy,
            this.tsbProject_Edit,
            this.tsbProject_New});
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
            // tsbProfile_New
            // 
            this.tsbProfile_New.AutoToolTip = false;
            this.tsbProfile_New.Image = global::LorsaNor.LorsaNor_Icons_v1.ListAdd_32;
            this.tsbProfile_New.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_New.Name = "tsbProfile_New";
            this.tsbProfile_New.Size = new System.Drawing.Size(67, 36);
            this.tsbProfile_New.Text = "New";
            this.tsbProfile_New.Click += new System.EventHandler(this.tsbAddQS_Profile_Click);
            // 
            // tsbProfile_View
            // 
            this.tsbProfile_View.AutoToolTip = false;
            this.tsbProfile_View.Image = global::LorsaNor.LorsaNor_Icons_v1.View_32;
            this.tsbProfile_View.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProfile_View.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfile_View.Name = "tsbProfile_View";
            this.tsbProfile_View.Size = new System.Drawing.Size(68, 36);
            this.tsbProfile_View.Text = "View";
            this.tsbProfile_View.Click += new System.EventHandler(this.btnViewQS_Profile_Click);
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
            // tsbProfile_Delete
            // 
            this.tsbProfile_Delete.AutoToolTip = false;
            this.tsbProfile_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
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
            this.tsbProject_Delete.Image = global::LorsaNor.LorsaNor_Icons_v1.ListRemove_32;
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
            this.tsbProject_Copy.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionCopy_32;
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
            this.tsbProject_Edit.Image = global::LorsaNor.LorsaNor_Icons_v1.ActionEdit_32;
            this.tsbProject_Edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_Edit.Name = "tsbProject_Edit";
            this.tsbProject_Edit.Size = new System.Drawing.Size(63, 36);
            this.tsbProject_Edit.Text = "Edit";
            this.tsbProject_Edit.Click += new System.EventHandler(this.btnEditQS_Project_Click);
            // 
            // tsbProject_New
            // 
            this.tsbProject_New.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbProject_New.AutoToolTip = false;
            this.tsbProject_New.Image = global::LorsaNor.LorsaNor_Icons_v1.ListAdd_32;
            this.tsbProject_New.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProject_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProject_New.Name = "tsbProject_New";
            this.tsbProject_New.Size = new System.Drawing.Size(67, 36);
            this.tsbProject_New.Text = "New";
            this.tsbProject_New.Click += new System.EventHandler(this.tsbAddQS_Project_Click);
            // 
            // btnCompareQSs
            // 
            this.btnCompareQSs.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCompareQSs.Image = global::LorsaNor.LorsaNor_Icons_v1.AutomaticAction_32;
            this.btnCompareQSs.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCompareQSs.Location = new System.Drawing.Point(344, 406);
            this.btnCompareQSs.Name = "btnCompareQSs";
            this.btnCompareQSs.Size = new System.Drawing.Size(91, 54);
            this.btnCompareQSs.TabIndex = 12;
            this.btnCompareQSs.Text = "Compare";
            this.btnCompareQSs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCompareQSs.UseVisualStyleBackColor = true;
            this.btnCompareQSs.Click += new System.EventHandler(this.btnCompareQSs_Click);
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
            this.btnCopyToProfile.Click += new System.EventHandler(this.btnCopyQStoProfile_Click);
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
            this.btnCopyToProject.Click += new System.EventHandler(this.btnCopyQStoProject_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFind.Image = global::LorsaNor.LorsaNor_Icons_v1.Search_32;
            this.btnFind.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFind.Location = new System.Drawing.Point(344, 466);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(91, 54);
            this.btnFind.TabIndex = 13;
            this.btnFind.Text = "Search";
            this.btnFind.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // QSmanager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnCompareQSs);
            this.Controls.Add(this.btnCopyToProfile);
            this.Controls.Add(this.btnCopyToProject);
            this.Controls.Add(this.olvProjectQSes);
            this.Controls.Add(this.olvProfileQSes);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tsSRMs);
            this.MinimumSize = new System.Drawing.Size(700, 300);
            this.Name = "QSmanager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quantification Setups Manager";
            this.Resize += new System.EventHandler(this.SRMmanager_Resize);
            this.cmsProfile.ResumeLayout(false);
            this.cmsProject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvProjectQSes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvProfileQSes)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tsSRMs.ResumeLayout(false);
            this.tsSRMs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvProfileQSes;
        private BrightIdeasSoftware.ObjectListView olvProjectQSes;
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
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Mineral;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_UName;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Mineral;
        private System.Windows.Forms.ToolStripButton tsbProfile_Delete;
        private System.Windows.Forms.ToolStripButton tsbProject_Delete;
        private System.Windows.Forms.Button btnCompareQSs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip cmsProfile;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_View;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Delete;
        private System.Windows.Forms.ToolStripButton tsbProfile_View;
        private System.Windows.Forms.ToolStripButton tsbProject_Edit;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_LastEdit;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_LastEdited;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_Created;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_Created;
        private System.Windows.Forms.ContextMenuStrip cmsProject;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Edit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Delete;
        private System.Windows.Forms.ToolStripButton tsbProfile_New;
        private System.Windows.Forms.ToolStripButton tsbProject_New;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_NumMasses;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_SRMs;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_IS;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_NumMasses;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_SRMs;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_IS;
        private System.Windows.Forms.ToolStripButton tsbProject_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProfile_Copy;
        private System.Windows.Forms.ToolStripMenuItem tsmProject_Copy;
        private System.Windows.Forms.ToolStripButton tsbProfile_Copy;
        private BrightIdeasSoftware.OLVColumn olvCol_Project_SecSRMs;
        private BrightIdeasSoftware.OLVColumn olvCol_Profile_SecSRMs;
        private System.Windows.Forms.Button btnFind;
    }
}
