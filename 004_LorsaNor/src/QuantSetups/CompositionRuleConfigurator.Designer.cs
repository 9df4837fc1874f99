namespace LorsaNor.QuantSetups
{
    partial class CompositionRuleConfigurator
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
            this.components = new System.ComponentModel.Container();
            this.olvApp_ExclusiveRules = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_App_Negative_Component = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Negative_RuleType = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Negative_LowerLimit = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Negative_UpperLimit = new BrightIdeasSoftware.OLVColumn();
            this.olvApp_InclusiveRules = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_App_Positive_Species = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Positive_RuleType = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Positive_LowerLimit = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_App_Positive_UpperLimit = new BrightIdeasSoftware.OLVColumn();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsApp_InclusiveRules = new System.Windows.Forms.ToolStripButton();
            this.tsApp_NegativeRules = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddFormula_Positive = new System.Windows.Forms.ToolStripButton();
            this.tsbAddRule_Positive = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteRule_Positive = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDeleteRule_Negative = new System.Windows.Forms.ToolStripButton();
            this.tsbAddRule_Negative = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addFromFormulaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.nudTolerance = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddFormula_CatAtPc = new System.Windows.Forms.Button();
            this.btnAddFormula_AtPc = new System.Windows.Forms.Button();
            this.btnAddFormula_WtPc = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panFormulaAdd = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.olvApp_ExclusiveRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvApp_InclusiveRules)).BeginInit();
            this.tsMain.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTolerance)).BeginInit();
            this.panFormulaAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvApp_ExclusiveRules
            // 
            this.olvApp_ExclusiveRules.AllColumns.Add(this.olvCol_App_Negative_Component);
            this.olvApp_ExclusiveRules.AllColumns.Add(this.olvCol_App_Negative_RuleType);
            this.olvApp_ExclusiveRules.AllColumns.Add(this.olvCol_App_Negative_LowerLimit);
            this.olvApp_ExclusiveRules.AllColumns.Add(this.olvCol_App_Negative_UpperLimit);
            this.olvApp_ExclusiveRules.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvApp_ExclusiveRules.CellEditUseWholeCell = false;
            this.olvApp_ExclusiveRules.CheckedAspectName = "";
            this.olvApp_ExclusiveRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_App_Negative_Component,
            this.olvCol_App_Negative_RuleType,
            this.olvCol_App_Negative_LowerLimit,
            this.olvCol_App_Negative_UpperLimit});
            this.olvApp_ExclusiveRules.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvApp_ExclusiveRules.Dock = System.Windows.Forms.DockStyle.Right;
            this.olvApp_ExclusiveRules.EmptyListMsg = "Add rule using \"+\" button...";
            this.olvApp_ExclusiveRules.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvApp_ExclusiveRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvApp_ExclusiveRules.FullRowSelect = true;
            this.olvApp_ExclusiveRules.GridLines = true;
            this.olvApp_ExclusiveRules.HasCollapsibleGroups = false;
            this.olvApp_ExclusiveRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvApp_ExclusiveRules.HideSelection = false;
            this.olvApp_ExclusiveRules.Location = new System.Drawing.Point(593, 39);
            this.olvApp_ExclusiveRules.Name = "olvApp_NegativeRules";
            this.olvApp_ExclusiveRules.ShowGroups = false;
            this.olvApp_ExclusiveRules.ShowImagesOnSubItems = true;
            this.olvApp_ExclusiveRules.ShowSortIndicators = false;
            this.olvApp_ExclusiveRules.Size = new System.Drawing.Size(437, 656);
            this.olvApp_ExclusiveRules.TabIndex = 18;
            this.olvApp_ExclusiveRules.UseAlternatingBackColors = true;
            this.olvApp_ExclusiveRules.UseCompatibleStateImageBehavior = false;
            this.olvApp_ExclusiveRules.UseSubItemCheckBoxes = true;
            this.olvApp_ExclusiveRules.UseTranslucentSelection = true;
            this.olvApp_ExclusiveRules.View = System.Windows.Forms.View.Details;
            this.olvApp_ExclusiveRules.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvApp_PositiveRules_CellEditFinished);
            this.olvApp_ExclusiveRules.SelectionChanged += new System.EventHandler(this.olvApp_PositiveRules_SelectionChanged);
            // 
            // olvCol_App_Negative_Component
            // 
            this.olvCol_App_Negative_Component.AspectName = "AspectComponents";
            this.olvCol_App_Negative_Component.Text = "Component";
            this.olvCol_App_Negative_Component.Width = 100;
            // 
            // olvCol_App_Negative_RuleType
            // 
            this.olvCol_App_Negative_RuleType.AspectName = "RuleType";
            this.olvCol_App_Negative_RuleType.Text = "Type";
            this.olvCol_App_Negative_RuleType.Width = 100;
            // 
            // olvCol_App_Negative_LowerLimit
            // 
            this.olvCol_App_Negative_LowerLimit.AspectName = "LowerLimit";
            this.olvCol_App_Negative_LowerLimit.AspectToStringFormat = "{0:0.0000}";
            this.olvCol_App_Negative_LowerLimit.Text = "Lower Limit (%)";
            this.olvCol_App_Negative_LowerLimit.Width = 100;
            // 
            // olvCol_App_Negative_UpperLimit
            // 
            this.olvCol_App_Negative_UpperLimit.AspectName = "UpperLimit";
            this.olvCol_App_Negative_UpperLimit.AspectToStringFormat = "{0:0.0000}";
            this.olvCol_App_Negative_UpperLimit.Text = "Upper Limit (%)";
            this.olvCol_App_Negative_UpperLimit.Width = 100;
            // 
            // olvApp_InclusiveRules
            // 
            this.olvApp_InclusiveRules.AllColumns.Add(this.olvCol_App_Positive_Species);
            this.olvApp_InclusiveRules.AllColumns.Add(this.olvCol_App_Positive_RuleType);
            this.olvApp_InclusiveRules.AllColumns.Add(this.olvCol_App_Positive_LowerLimit);
            this.olvApp_InclusiveRules.AllColumns.Add(this.olvCol_App_Positive_UpperLimit);
            this.olvApp_InclusiveRules.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvApp_InclusiveRules.CellEditUseWholeCell = false;
            this.olvApp_InclusiveRules.CheckedAspectName = "";
            this.olvApp_InclusiveRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_App_Positive_Species,
            this.olvCol_App_Positive_RuleType,
            this.olvCol_App_Positive_LowerLimit,
            this.olvCol_App_Positive_UpperLimit});
            this.olvApp_InclusiveRules.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvApp_InclusiveRules.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvApp_InclusiveRules.EmptyListMsg = "Add rule using \"+\" button...";
            this.olvApp_InclusiveRules.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvApp_InclusiveRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvApp_InclusiveRules.FullRowSelect = true;
            this.olvApp_InclusiveRules.GridLines = true;
            this.olvApp_InclusiveRules.HasCollapsibleGroups = false;
            this.olvApp_InclusiveRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvApp_InclusiveRules.HideSelection = false;
            this.olvApp_InclusiveRules.Location = new System.Drawing.Point(0, 39);
            this.olvApp_InclusiveRules.Name = "olvApp_PositiveRules";
            this.olvApp_InclusiveRules.ShowGroups = false;
            this.olvApp_InclusiveRules.ShowImagesOnSubItems = true;
            this.olvApp_InclusiveRules.ShowSortIndicators = false;
            this.olvApp_InclusiveRules.Size = new System.Drawing.Size(448, 656);
            this.olvApp_InclusiveRules.TabIndex = 17;
            this.olvApp_InclusiveRules.UseAlternatingBackColors = true;
            this.olvApp_InclusiveRules.UseCompatibleStateImageBehavior = false;
            this.olvApp_InclusiveRules.UseSubItemCheckBoxes = true;
            this.olvApp_InclusiveRules.UseTranslucentSelection = true;
            this.olvApp_InclusiveRules.View = System.Windows.Forms.View.Details;
            this.olvApp_InclusiveRules.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvApp_PositiveRules_CellEditFinished);
            this.olvApp_InclusiveRules.SelectionChanged += new System.EventHandler(this.olvApp_PositiveRules_SelectionChanged);
            // 
            // olvCol_App_Positive_Species
            // 
            this.olvCol_App_Positive_Species.AspectName = "AspectComponents";
            this.olvCol_App_Positive_Species.Text = "Component";
            this.olvCol_App_Positive_Species.Width = 100;
            // 
            // olvCol_App_Positive_RuleType
            // 
            this.olvCol_App_Positive_RuleType.AspectName = "RuleType";
            this.olvCol_App_Positive_RuleType.Text = "Type";
            this.olvCol_App_Positive_RuleType.Width = 100;
            // 
            // olvCol_App_Positive_LowerLimit
            // 
            this.olvCol_App_Positive_LowerLimit.AspectName = "LowerLimit";
            this.olvCol_App_Positive_LowerLimit.AspectToStringFormat = "{0:0.0000}";
            this.olvCol_App_Positive_LowerLimit.Text = "Lower Limit (%)";
            this.olvCol_App_Positive_LowerLimit.Width = 100;
            // 
            // olvCol_App_Positive_UpperLimit
            // 
            this.olvCol_App_Positive_UpperLimit.AspectName = "UpperLimit";
            this.olvCol_App_Positive_UpperLimit.AspectToStringFormat = "{0:0.0000}";
            this.olvCol_App_Positive_UpperLimit.Text = "Upper Limit (%)";
            this.olvCol_App_Positive_UpperLimit.Width = 100;
            // 
            // tsMain
            // 
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsApp_InclusiveRules,
            this.tsApp_NegativeRules,
            this.toolStripSeparator11,
            this.tsbAddFormula_Positive,
            this.tsbAddRule_Positive,
            this.tsbDeleteRule_Positive,
            this.toolStripSeparator12,
            this.tsbDeleteRule_Negative,
            this.tsbAddRule_Negative});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(1030, 39);
            this.tsMain.TabIndex = 19;
            this.tsMain.Text = "toolStrip2";
            // 
            // tsApp_InclusiveRules
            // 
            this.tsApp_InclusiveRules.AutoToolTip = false;
            this.tsApp_InclusiveRules.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsApp_InclusiveRules.Image = LorsaNor_Icons_v1.CheckTrue_32;
            this.tsApp_InclusiveRules.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsApp_InclusiveRules.Name = "tsApp_InclusiveRules";
            this.tsApp_InclusiveRules.Size = new System.Drawing.Size(152, 36);
            this.tsApp_InclusiveRules.Text = "Inclusive Rules";
            this.tsApp_InclusiveRules.Click += new System.EventHandler(this.tsApp_PositiveRules_Click);
            // 
            // tsApp_NegativeRules
            // 
            this.tsApp_NegativeRules.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsApp_NegativeRules.AutoToolTip = false;
            this.tsApp_NegativeRules.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsApp_NegativeRules.Image = LorsaNor_Icons_v1.CheckTrue_32;
            this.tsApp_NegativeRules.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsApp_NegativeRules.Name = "tsApp_NegativeRules";
            this.tsApp_NegativeRules.Size = new System.Drawing.Size(154, 36);
            this.tsApp_NegativeRules.Text = "Exclusive Rules";
            this.tsApp_NegativeRules.Click += new System.EventHandler(this.tsApp_NegativeRules_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbAddFormula_Positive
            // 
            this.tsbAddFormula_Positive.AutoToolTip = false;
            this.tsbAddFormula_Positive.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddFormula_Positive.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddFormula_Positive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddFormula_Positive.Name = "tsbAddFormula_Positive";
            this.tsbAddFormula_Positive.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbAddFormula_Positive.Size = new System.Drawing.Size(96, 36);
            this.tsbAddFormula_Positive.Text = "Formula...";
            this.tsbAddFormula_Positive.Click += new System.EventHandler(this.tsbAddFormula_Positive_Click);
            // 
            // tsbAddRule_Positive
            // 
            this.tsbAddRule_Positive.AutoToolTip = false;
            this.tsbAddRule_Positive.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddRule_Positive.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddRule_Positive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddRule_Positive.Name = "tsbAddRule_Positive";
            this.tsbAddRule_Positive.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbAddRule_Positive.Size = new System.Drawing.Size(67, 36);
            this.tsbAddRule_Positive.Text = "New";
            this.tsbAddRule_Positive.Click += new System.EventHandler(this.tsbAddRule_Positive_Click);
            // 
            // tsbDeleteRule_Positive
            // 
            this.tsbDeleteRule_Positive.AutoToolTip = false;
            this.tsbDeleteRule_Positive.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsbDeleteRule_Positive.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDeleteRule_Positive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteRule_Positive.Name = "tsbDeleteRule_Positive";
            this.tsbDeleteRule_Positive.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbDeleteRule_Positive.Size = new System.Drawing.Size(76, 36);
            this.tsbDeleteRule_Positive.Text = "Delete";
            this.tsbDeleteRule_Positive.ToolTipText = "Delete SRM from Profile";
            this.tsbDeleteRule_Positive.Click += new System.EventHandler(this.tsbDeleteRule_Positive_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbDeleteRule_Negative
            // 
            this.tsbDeleteRule_Negative.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbDeleteRule_Negative.AutoToolTip = false;
            this.tsbDeleteRule_Negative.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsbDeleteRule_Negative.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDeleteRule_Negative.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteRule_Negative.Name = "tsbDeleteRule_Negative";
            this.tsbDeleteRule_Negative.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbDeleteRule_Negative.Size = new System.Drawing.Size(76, 36);
            this.tsbDeleteRule_Negative.Text = "Delete";
            this.tsbDeleteRule_Negative.ToolTipText = "Delete SRM from Project";
            this.tsbDeleteRule_Negative.Click += new System.EventHandler(this.tsbDeleteRule_Negative_Click);
            // 
            // tsbAddRule_Negative
            // 
            this.tsbAddRule_Negative.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAddRule_Negative.AutoToolTip = false;
            this.tsbAddRule_Negative.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddRule_Negative.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddRule_Negative.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddRule_Negative.Name = "tsbAddRule_Negative";
            this.tsbAddRule_Negative.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbAddRule_Negative.Size = new System.Drawing.Size(67, 36);
            this.tsbAddRule_Negative.Text = "New";
            this.tsbAddRule_Negative.Click += new System.EventHandler(this.tsbAddRule_Negative_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enabledToolStripMenuItem,
            this.toolStripSeparator2,
            this.addFromFormulaToolStripMenuItem,
            this.addNewToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem,
            this.deleteAllToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(200, 206);
            // 
            // enabledToolStripMenuItem
            // 
            this.enabledToolStripMenuItem.Image = LorsaNor_Icons_v1.CheckTrue_32;
            this.enabledToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.enabledToolStripMenuItem.Name = "enabledToolStripMenuItem";
            this.enabledToolStripMenuItem.Size = new System.Drawing.Size(199, 38);
            this.enabledToolStripMenuItem.Text = "Enabled";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
            // 
            // addFromFormulaToolStripMenuItem
            // 
            this.addFromFormulaToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addFromFormulaToolStripMenuItem.Name = "addFromFormulaToolStripMenuItem";
            this.addFromFormulaToolStripMenuItem.Size = new System.Drawing.Size(199, 38);
            this.addFromFormulaToolStripMenuItem.Text = "Add From Formula...";
            // 
            // addNewToolStripMenuItem
            // 
            this.addNewToolStripMenuItem.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.addNewToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            this.addNewToolStripMenuItem.Size = new System.Drawing.Size(199, 38);
            this.addNewToolStripMenuItem.Text = "Add New";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(199, 38);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // deleteAllToolStripMenuItem
            // 
            this.deleteAllToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.deleteAllToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            this.deleteAllToolStripMenuItem.Size = new System.Drawing.Size(199, 38);
            this.deleteAllToolStripMenuItem.Text = "Delete All";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.nudTolerance);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnAddFormula_CatAtPc);
            this.groupBox1.Controls.Add(this.btnAddFormula_AtPc);
            this.groupBox1.Controls.Add(this.btnAddFormula_WtPc);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(12);
            this.groupBox1.Size = new System.Drawing.Size(537, 208);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Define Rules by Mineral Formula";
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(18, 93);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(504, 17);
            this.listBox1.TabIndex = 7;
            this.listBox1.Visible = false;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
            // 
            // nudTolerance
            // 
            this.nudTolerance.DecimalPlaces = 2;
            this.nudTolerance.Location = new System.Drawing.Point(96, 67);
            this.nudTolerance.Name = "nudTolerance";
            this.nudTolerance.Size = new System.Drawing.Size(95, 20);
            this.nudTolerance.TabIndex = 11;
            this.nudTolerance.ValueChanged += new System.EventHandler(this.nudTolerance_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Tolerance (%):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(394, 26);
            this.label2.TabIndex = 9;
            this.label2.Text = "Available rule types will depend on how the QS is quantified as well as the formula.\r\nSee manual for complete details.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(330, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Enter formula [e.g. (Zr,Hf,REE)SiO4] or type mineral name for lookup:";
            // 
            // btnAddFormula_CatAtPc
            // 
            this.btnAddFormula_CatAtPc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFormula_CatAtPc.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.btnAddFormula_CatAtPc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddFormula_CatAtPc.Location = new System.Drawing.Point(399, 154);
            this.btnAddFormula_CatAtPc.Name = "btnAddFormula_CatAtPc";
            this.btnAddFormula_CatAtPc.Size = new System.Drawing.Size(123, 39);
            this.btnAddFormula_CatAtPc.TabIndex = 6;
            this.btnAddFormula_CatAtPc.Text = "Cation Atomic\r\nPercent";
            this.btnAddFormula_CatAtPc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddFormula_CatAtPc.UseVisualStyleBackColor = true;
            this.btnAddFormula_CatAtPc.Click += new System.EventHandler(this.btnAddFormula_CatAtPc_Click);
            // 
            // btnAddFormula_AtPc
            // 
            this.btnAddFormula_AtPc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFormula_AtPc.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.btnAddFormula_AtPc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddFormula_AtPc.Location = new System.Drawing.Point(291, 154);
            this.btnAddFormula_AtPc.Name = "btnAddFormula_AtPc";
            this.btnAddFormula_AtPc.Size = new System.Drawing.Size(102, 39);
            this.btnAddFormula_AtPc.TabIndex = 5;
            this.btnAddFormula_AtPc.Text = "Atomic\r\nPercent";
            this.btnAddFormula_AtPc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddFormula_AtPc.UseVisualStyleBackColor = true;
            this.btnAddFormula_AtPc.Click += new System.EventHandler(this.btnAddFormula_AtPc_Click);
            // 
            // btnAddFormula_WtPc
            // 
            this.btnAddFormula_WtPc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFormula_WtPc.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.btnAddFormula_WtPc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddFormula_WtPc.Location = new System.Drawing.Point(183, 154);
            this.btnAddFormula_WtPc.Name = "btnAddFormula_WtPc";
            this.btnAddFormula_WtPc.Size = new System.Drawing.Size(102, 39);
            this.btnAddFormula_WtPc.TabIndex = 4;
            this.btnAddFormula_WtPc.Text = "Weight\r\nPercent";
            this.btnAddFormula_WtPc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddFormula_WtPc.UseVisualStyleBackColor = true;
            this.btnAddFormula_WtPc.Click += new System.EventHandler(this.btnAddFormula_WtPc_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(15, 154);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 39);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(15, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(507, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // panFormulaAdd
            // 
            this.panFormulaAdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panFormulaAdd.Controls.Add(this.groupBox1);
            this.panFormulaAdd.Location = new System.Drawing.Point(244, 79);
            this.panFormulaAdd.Name = "panFormulaAdd";
            this.panFormulaAdd.Padding = new System.Windows.Forms.Padding(12);
            this.panFormulaAdd.Size = new System.Drawing.Size(563, 234);
            this.panFormulaAdd.TabIndex = 22;
            this.panFormulaAdd.Visible = false;
            // 
            // CompositionRuleConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panFormulaAdd);
            this.Controls.Add(this.olvApp_ExclusiveRules);
            this.Controls.Add(this.olvApp_InclusiveRules);
            this.Controls.Add(this.tsMain);
            this.Name = "CompositionRuleConfigurator";
            this.Size = new System.Drawing.Size(1030, 695);
            this.SizeChanged += new System.EventHandler(this.CompositionRuleConfigurator_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.olvApp_ExclusiveRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvApp_InclusiveRules)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTolerance)).EndInit();
            this.panFormulaAdd.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olvApp_ExclusiveRules;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Negative_Component;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Negative_LowerLimit;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Negative_UpperLimit;
        private BrightIdeasSoftware.ObjectListView olvApp_InclusiveRules;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Positive_Species;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Positive_LowerLimit;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Positive_UpperLimit;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsApp_InclusiveRules;
        private System.Windows.Forms.ToolStripButton tsApp_NegativeRules;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton tsbAddRule_Positive;
        private System.Windows.Forms.ToolStripButton tsbDeleteRule_Positive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton tsbDeleteRule_Negative;
        private System.Windows.Forms.ToolStripButton tsbAddRule_Negative;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Negative_RuleType;
        private BrightIdeasSoftware.OLVColumn olvCol_App_Positive_RuleType;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem enabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem addFromFormulaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbAddFormula_Positive;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnAddFormula_CatAtPc;
        private System.Windows.Forms.Button btnAddFormula_AtPc;
        private System.Windows.Forms.Button btnAddFormula_WtPc;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panFormulaAdd;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudTolerance;
        private System.Windows.Forms.Label label3;
    }
}
