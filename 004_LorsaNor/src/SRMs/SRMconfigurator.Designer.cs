namespace LorsaNor.SRMs
{
    partial class SRMconfigurator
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
            this.pnlHeader = new System.Windows.Forms.TableLayoutPanel();
            this.lblUniqueName = new System.Windows.Forms.Label();
            this.tbUniqueName = new System.Windows.Forms.TextBox();
            this.lblLongName = new System.Windows.Forms.Label();
            this.tbLongName = new System.Windows.Forms.TextBox();
            this.lblAliases = new System.Windows.Forms.Label();
            this.tbAliases = new System.Windows.Forms.TextBox();
            this.lblAge = new System.Windows.Forms.Label();
            this.tbAge = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.lblEdited = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpElements = new System.Windows.Forms.TabPage();
            this.periodicTableControl1 = new LorsaNor.PeriodicTableControl();
            this.tpCompositions = new System.Windows.Forms.TabPage();
            this.dgvCompositions = new System.Windows.Forms.DataGridView();
            this.colCompElement = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompError = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlUnits = new System.Windows.Forms.FlowLayoutPanel();
            this.lblUnits = new System.Windows.Forms.Label();
            this.cboUnits = new System.Windows.Forms.ComboBox();
            this.tpRatios = new System.Windows.Forms.TabPage();
            this.dgvRatios = new System.Windows.Forms.DataGridView();
            this.colRatioName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRatioValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRatioComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlRatios = new System.Windows.Forms.FlowLayoutPanel();
            this.tbNewRatio = new System.Windows.Forms.TextBox();
            this.btnAddRatio = new System.Windows.Forms.Button();
            this.btnDeleteRatio = new System.Windows.Forms.Button();
            this.tpSystems = new System.Windows.Forms.TabPage();
            this.dgvSystems = new System.Windows.Forms.DataGridView();
            this.colSysElement = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSysIsotope = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSysAbundance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSysRadiogenic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSystems = new System.Windows.Forms.Label();
            this.pnlSystems = new System.Windows.Forms.FlowLayoutPanel();
            this.cboNewSystem = new System.Windows.Forms.ComboBox();
            this.btnAddSystem = new System.Windows.Forms.Button();
            this.btnDeleteSystem = new System.Windows.Forms.Button();
            this.btnNormalise = new System.Windows.Forms.Button();
            this.pnlHeader.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpElements.SuspendLayout();
            this.tpCompositions.SuspendLayout();
            this.tpRatios.SuspendLayout();
            this.tpSystems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCompositions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRatios)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSystems)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.ColumnCount = 2;
            this.pnlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.pnlHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlHeader.Controls.Add(this.lblUniqueName, 0, 0);
            this.pnlHeader.Controls.Add(this.tbUniqueName, 1, 0);
            this.pnlHeader.Controls.Add(this.lblLongName, 0, 1);
            this.pnlHeader.Controls.Add(this.tbLongName, 1, 1);
            this.pnlHeader.Controls.Add(this.lblAliases, 0, 2);
            this.pnlHeader.Controls.Add(this.tbAliases, 1, 2);
            this.pnlHeader.Controls.Add(this.lblAge, 0, 3);
            this.pnlHeader.Controls.Add(this.tbAge, 1, 3);
            this.pnlHeader.Controls.Add(this.lblNote, 0, 4);
            this.pnlHeader.Controls.Add(this.tbNote, 1, 4);
            this.pnlHeader.Controls.Add(this.lblEdited, 1, 5);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.RowCount = 6;
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.pnlHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnlHeader.Size = new System.Drawing.Size(396, 176);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblUniqueName
            // 
            this.lblUniqueName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUniqueName.AutoSize = true;
            this.lblUniqueName.Name = "lblUniqueName";
            this.lblUniqueName.TabIndex = 0;
            this.lblUniqueName.Text = "Name:";
            // 
            // tbUniqueName
            // 
            this.tbUniqueName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbUniqueName.Name = "tbUniqueName";
            this.tbUniqueName.TabIndex = 1;
            this.tbUniqueName.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // lblLongName
            // 
            this.lblLongName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLongName.AutoSize = true;
            this.lblLongName.Name = "lblLongName";
            this.lblLongName.TabIndex = 2;
            this.lblLongName.Text = "Long name:";
            // 
            // tbLongName
            // 
            this.tbLongName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLongName.Name = "tbLongName";
            this.tbLongName.TabIndex = 3;
            this.tbLongName.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // lblAliases
            // 
            this.lblAliases.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAliases.AutoSize = true;
            this.lblAliases.Name = "lblAliases";
            this.lblAliases.TabIndex = 4;
            this.lblAliases.Text = "Aliases:";
            // 
            // tbAliases
            // 
            this.tbAliases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAliases.Name = "tbAliases";
            this.tbAliases.TabIndex = 5;
            this.tbAliases.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // lblAge
            // 
            this.lblAge.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAge.AutoSize = true;
            this.lblAge.Name = "lblAge";
            this.lblAge.TabIndex = 6;
            this.lblAge.Text = "Age (Ma):";
            // 
            // tbAge
            // 
            this.tbAge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAge.Name = "tbAge";
            this.tbAge.TabIndex = 7;
            this.tbAge.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // lblNote
            // 
            this.lblNote.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNote.AutoSize = true;
            this.lblNote.Name = "lblNote";
            this.lblNote.TabIndex = 8;
            this.lblNote.Text = "Note:";
            // 
            // tbNote
            // 
            this.tbNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNote.Multiline = true;
            this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNote.Name = "tbNote";
            this.tbNote.TabIndex = 9;
            this.tbNote.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // lblEdited
            // 
            this.lblEdited.AutoSize = true;
            this.lblEdited.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblEdited.Name = "lblEdited";
            this.lblEdited.TabIndex = 10;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpElements);
            this.tabControl1.Controls.Add(this.tpCompositions);
            this.tabControl1.Controls.Add(this.tpRatios);
            this.tabControl1.Controls.Add(this.tpSystems);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 176);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(396, 424);
            this.tabControl1.TabIndex = 1;
            // 
            // tpElements
            // 
            this.tpElements.AutoScroll = true;
            this.tpElements.Controls.Add(this.periodicTableControl1);
            this.tpElements.Name = "tpElements";
            this.tpElements.Padding = new System.Windows.Forms.Padding(3);
            this.tpElements.TabIndex = 0;
            this.tpElements.Text = "Elements";
            this.tpElements.UseVisualStyleBackColor = true;
            // 
            // periodicTableControl1
            // 
            this.periodicTableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.periodicTableControl1.MinimumSize = new System.Drawing.Size(340, 170);
            this.periodicTableControl1.Name = "periodicTableControl1";
            this.periodicTableControl1.TabIndex = 0;
            // 
            // tpCompositions
            // 
            this.tpCompositions.Controls.Add(this.dgvCompositions);
            this.tpCompositions.Controls.Add(this.pnlUnits);
            this.tpCompositions.Name = "tpCompositions";
            this.tpCompositions.Padding = new System.Windows.Forms.Padding(3);
            this.tpCompositions.TabIndex = 1;
            this.tpCompositions.Text = "Concentrations";
            this.tpCompositions.UseVisualStyleBackColor = true;
            // 
            // dgvCompositions
            // 
            this.dgvCompositions.AllowUserToAddRows = false;
            this.dgvCompositions.AllowUserToDeleteRows = false;
            this.dgvCompositions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCompositions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colCompElement, this.colCompValue, this.colCompError, this.colCompComment });
            this.dgvCompositions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCompositions.Name = "dgvCompositions";
            this.dgvCompositions.RowHeadersVisible = false;
            this.dgvCompositions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCompositions.TabIndex = 0;
            this.dgvCompositions.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCompositions_CellEndEdit);
            // 
            // colCompElement
            // 
            this.colCompElement.HeaderText = "Element";
            this.colCompElement.Name = "colCompElement";
            this.colCompElement.ReadOnly = true;
            this.colCompElement.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCompValue
            // 
            this.colCompValue.HeaderText = "Concentration";
            this.colCompValue.Name = "colCompValue";
            this.colCompValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCompError
            // 
            this.colCompError.HeaderText = "Uncertainty";
            this.colCompError.Name = "colCompError";
            this.colCompError.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCompComment
            // 
            this.colCompComment.HeaderText = "Comment";
            this.colCompComment.Name = "colCompComment";
            this.colCompComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlUnits
            // 
            this.pnlUnits.AutoSize = true;
            this.pnlUnits.Controls.Add(this.lblUnits);
            this.pnlUnits.Controls.Add(this.cboUnits);
            this.pnlUnits.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUnits.Name = "pnlUnits";
            this.pnlUnits.TabIndex = 1;
            // 
            // lblUnits
            // 
            this.lblUnits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUnits.AutoSize = true;
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.TabIndex = 0;
            this.lblUnits.Text = "Show as:";
            // 
            // cboUnits
            // 
            this.cboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnits.Name = "cboUnits";
            this.cboUnits.Size = new System.Drawing.Size(120, 21);
            this.cboUnits.TabIndex = 1;
            this.cboUnits.SelectedIndexChanged += new System.EventHandler(this.cboUnits_SelectedIndexChanged);
            // 
            // tpRatios
            // 
            this.tpRatios.Controls.Add(this.dgvRatios);
            this.tpRatios.Controls.Add(this.pnlRatios);
            this.tpRatios.Name = "tpRatios";
            this.tpRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios.TabIndex = 2;
            this.tpRatios.Text = "Ratios";
            this.tpRatios.UseVisualStyleBackColor = true;
            // 
            // dgvRatios
            // 
            this.dgvRatios.AllowUserToAddRows = false;
            this.dgvRatios.AllowUserToDeleteRows = false;
            this.dgvRatios.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRatios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colRatioName, this.colRatioValue, this.colRatioComment });
            this.dgvRatios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRatios.Name = "dgvRatios";
            this.dgvRatios.RowHeadersVisible = false;
            this.dgvRatios.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRatios.TabIndex = 0;
            this.dgvRatios.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRatios_CellEndEdit);
            // 
            // colRatioName
            // 
            this.colRatioName.HeaderText = "Ratio";
            this.colRatioName.Name = "colRatioName";
            this.colRatioName.ReadOnly = true;
            this.colRatioName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRatioValue
            // 
            this.colRatioValue.HeaderText = "Value ± uncertainty";
            this.colRatioValue.Name = "colRatioValue";
            this.colRatioValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRatioComment
            // 
            this.colRatioComment.HeaderText = "Comment";
            this.colRatioComment.Name = "colRatioComment";
            this.colRatioComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlRatios
            // 
            this.pnlRatios.AutoSize = true;
            this.pnlRatios.Controls.Add(this.tbNewRatio);
            this.pnlRatios.Controls.Add(this.btnAddRatio);
            this.pnlRatios.Controls.Add(this.btnDeleteRatio);
            this.pnlRatios.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRatios.Name = "pnlRatios";
            this.pnlRatios.TabIndex = 1;
            // 
            // tbNewRatio
            // 
            this.tbNewRatio.Name = "tbNewRatio";
            this.tbNewRatio.Size = new System.Drawing.Size(100, 20);
            this.tbNewRatio.TabIndex = 0;
            // 
            // btnAddRatio
            // 
            this.btnAddRatio.Name = "btnAddRatio";
            this.btnAddRatio.Size = new System.Drawing.Size(75, 23);
            this.btnAddRatio.TabIndex = 1;
            this.btnAddRatio.Text = "Add ratio";
            this.btnAddRatio.Click += new System.EventHandler(this.btnAddRatio_Click);
            // 
            // btnDeleteRatio
            // 
            this.btnDeleteRatio.Name = "btnDeleteRatio";
            this.btnDeleteRatio.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteRatio.TabIndex = 2;
            this.btnDeleteRatio.Text = "Delete";
            this.btnDeleteRatio.Click += new System.EventHandler(this.btnDeleteRatio_Click);
            // 
            // tpSystems
            // 
            this.tpSystems.Controls.Add(this.dgvSystems);
            this.tpSystems.Controls.Add(this.lblSystems);
            this.tpSystems.Controls.Add(this.pnlSystems);
            this.tpSystems.Name = "tpSystems";
            this.tpSystems.Padding = new System.Windows.Forms.Padding(3);
            this.tpSystems.TabIndex = 3;
            this.tpSystems.Text = "Isotope Systems";
            this.tpSystems.UseVisualStyleBackColor = true;
            // 
            // dgvSystems
            // 
            this.dgvSystems.AllowUserToAddRows = false;
            this.dgvSystems.AllowUserToDeleteRows = false;
            this.dgvSystems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSystems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colSysElement, this.colSysIsotope, this.colSysAbundance, this.colSysRadiogenic });
            this.dgvSystems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSystems.Name = "dgvSystems";
            this.dgvSystems.RowHeadersVisible = false;
            this.dgvSystems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSystems.TabIndex = 0;
            this.dgvSystems.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSystems_CellEndEdit);
            // 
            // colSysElement
            // 
            this.colSysElement.HeaderText = "System";
            this.colSysElement.Name = "colSysElement";
            this.colSysElement.ReadOnly = true;
            this.colSysElement.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSysIsotope
            // 
            this.colSysIsotope.HeaderText = "Isotope";
            this.colSysIsotope.Name = "colSysIsotope";
            this.colSysIsotope.ReadOnly = true;
            this.colSysIsotope.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSysAbundance
            // 
            this.colSysAbundance.HeaderText = "Atomic %";
            this.colSysAbundance.Name = "colSysAbundance";
            this.colSysAbundance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSysRadiogenic
            // 
            this.colSysRadiogenic.HeaderText = "Radiogenic";
            this.colSysRadiogenic.Name = "colSysRadiogenic";
            this.colSysRadiogenic.ReadOnly = true;
            this.colSysRadiogenic.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblSystems
            // 
            this.lblSystems.AutoSize = true;
            this.lblSystems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSystems.ForeColor = System.Drawing.Color.Red;
            this.lblSystems.Name = "lblSystems";
            this.lblSystems.TabIndex = 2;
            // 
            // pnlSystems
            // 
            this.pnlSystems.AutoSize = true;
            this.pnlSystems.Controls.Add(this.cboNewSystem);
            this.pnlSystems.Controls.Add(this.btnAddSystem);
            this.pnlSystems.Controls.Add(this.btnDeleteSystem);
            this.pnlSystems.Controls.Add(this.btnNormalise);
            this.pnlSystems.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSystems.Name = "pnlSystems";
            this.pnlSystems.TabIndex = 1;
            // 
            // cboNewSystem
            // 
            this.cboNewSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNewSystem.Name = "cboNewSystem";
            this.cboNewSystem.Size = new System.Drawing.Size(60, 21);
            this.cboNewSystem.TabIndex = 0;
            // 
            // btnAddSystem
            // 
            this.btnAddSystem.Name = "btnAddSystem";
            this.btnAddSystem.Size = new System.Drawing.Size(75, 23);
            this.btnAddSystem.TabIndex = 1;
            this.btnAddSystem.Text = "Add system";
            this.btnAddSystem.Click += new System.EventHandler(this.btnAddSystem_Click);
            // 
            // btnDeleteSystem
            // 
            this.btnDeleteSystem.Name = "btnDeleteSystem";
            this.btnDeleteSystem.Size = new System.Drawing.Size(90, 23);
            this.btnDeleteSystem.TabIndex = 2;
            this.btnDeleteSystem.Text = "Delete system";
            this.btnDeleteSystem.Click += new System.EventHandler(this.btnDeleteSystem_Click);
            // 
            // btnNormalise
            // 
            this.btnNormalise.Name = "btnNormalise";
            this.btnNormalise.Size = new System.Drawing.Size(75, 23);
            this.btnNormalise.TabIndex = 3;
            this.btnNormalise.Text = "To 100 %";
            this.btnNormalise.Click += new System.EventHandler(this.btnNormalise_Click);
            // 
            // SRMconfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlHeader);
            this.Name = "SRMconfigurator";
            this.Size = new System.Drawing.Size(396, 600);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCompositions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRatios)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSystems)).EndInit();
            this.tpElements.ResumeLayout(false);
            this.tpCompositions.ResumeLayout(false);
            this.tpCompositions.PerformLayout();
            this.tpRatios.ResumeLayout(false);
            this.tpRatios.PerformLayout();
            this.tpSystems.ResumeLayout(false);
            this.tpSystems.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel pnlHeader;
        private System.Windows.Forms.Label lblUniqueName;
        private System.Windows.Forms.TextBox tbUniqueName;
        private System.Windows.Forms.Label lblLongName;
        private System.Windows.Forms.TextBox tbLongName;
        private System.Windows.Forms.Label lblAliases;
        private System.Windows.Forms.TextBox tbAliases;
        private System.Windows.Forms.Label lblAge;
        private System.Windows.Forms.TextBox tbAge;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.Label lblEdited;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpElements;
        private LorsaNor.PeriodicTableControl periodicTableControl1;
        private System.Windows.Forms.TabPage tpCompositions;
        private System.Windows.Forms.DataGridView dgvCompositions;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompElement;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompError;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompComment;
        private System.Windows.Forms.FlowLayoutPanel pnlUnits;
        private System.Windows.Forms.Label lblUnits;
        private System.Windows.Forms.ComboBox cboUnits;
        private System.Windows.Forms.TabPage tpRatios;
        private System.Windows.Forms.DataGridView dgvRatios;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRatioName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRatioValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRatioComment;
        private System.Windows.Forms.FlowLayoutPanel pnlRatios;
        private System.Windows.Forms.TextBox tbNewRatio;
        private System.Windows.Forms.Button btnAddRatio;
        private System.Windows.Forms.Button btnDeleteRatio;
        private System.Windows.Forms.TabPage tpSystems;
        private System.Windows.Forms.DataGridView dgvSystems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSysElement;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSysIsotope;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSysAbundance;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSysRadiogenic;
        private System.Windows.Forms.Label lblSystems;
        private System.Windows.Forms.FlowLayoutPanel pnlSystems;
        private System.Windows.Forms.ComboBox cboNewSystem;
        private System.Windows.Forms.Button btnAddSystem;
        private System.Windows.Forms.Button btnDeleteSystem;
        private System.Windows.Forms.Button btnNormalise;
    }
}
