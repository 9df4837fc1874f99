namespace LorsaNor
{
    partial class BackgroundConfigurator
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
            this.gbBackground = new System.Windows.Forms.GroupBox();
            this.panColourDisplay = new System.Windows.Forms.Panel();
            this.btnChangeColour = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.BGConfig_TimePeriods = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbSpecialOptions = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.gbRules = new System.Windows.Forms.GroupBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.RuleSetSummaryPanel = new System.Windows.Forms.Panel();
            this.gbBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BGConfig_TimePeriods)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.gbSpecialOptions.SuspendLayout();
            this.gbRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBackground
            // 
            this.gbBackground.Controls.Add(this.panColourDisplay);
            this.gbBackground.Controls.Add(this.btnChangeColour);
            this.gbBackground.Controls.Add(this.label3);
            this.gbBackground.Controls.Add(this.BGConfig_TimePeriods);
            this.gbBackground.Controls.Add(this.comboBox1);
            this.gbBackground.Controls.Add(this.label2);
            this.gbBackground.Controls.Add(this.textBox1);
            this.gbBackground.Controls.Add(this.label1);
            this.gbBackground.Location = new System.Drawing.Point(3, 3);
            this.gbBackground.Name = "gbBackground";
            this.gbBackground.Padding = new System.Windows.Forms.Padding(12);
            this.gbBackground.Size = new System.Drawing.Size(220, 280);
            this.gbBackground.TabIndex = 0;
            this.gbBackground.TabStop = false;
            this.gbBackground.Text = "Gas Blank";
            // 
            // panColourDisplay
            // 
            this.panColourDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panColourDisplay.Location = new System.Drawing.Point(147, 81);
            this.panColourDisplay.Name = "panColourDisplay";
            this.panColourDisplay.Size = new System.Drawing.Size(58, 23);
            this.panColourDisplay.TabIndex = 7;
            // 
            // btnChangeColour
            // 
            this.btnChangeColour.Location = new System.Drawing.Point(18, 81);
            this.btnChangeColour.Name = "btnChangeColour";
            this.btnChangeColour.Size = new System.Drawing.Size(123, 23);
            this.btnChangeColour.TabIndex = 6;
            this.btnChangeColour.Text = "Choose Colour";
            this.btnChangeColour.UseVisualStyleBackColor = true;
            this.btnChangeColour.Click += new System.EventHandler(this.btnChangeColour_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Derivative Ranges:";
            // 
            // BGConfig_TimePeriods
            // 
            this.BGConfig_TimePeriods.AllColumns.Add(this.olvColumn1);
            this.BGConfig_TimePeriods.AllColumns.Add(this.olvColumn2);
            this.BGConfig_TimePeriods.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.BGConfig_TimePeriods.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2});
            this.BGConfig_TimePeriods.ContextMenuStrip = this.contextMenuStrip1;
            this.BGConfig_TimePeriods.EmptyListMsg = "Click and drag on chart to add";
            this.BGConfig_TimePeriods.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BGConfig_TimePeriods.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BGConfig_TimePeriods.FullRowSelect = true;
            this.BGConfig_TimePeriods.GridLines = true;
            this.BGConfig_TimePeriods.HasCollapsibleGroups = false;
            this.BGConfig_TimePeriods.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.BGConfig_TimePeriods.Location = new System.Drawing.Point(18, 141);
            this.BGConfig_TimePeriods.MultiSelect = false;
            this.BGConfig_TimePeriods.Name = "BGConfig_TimePeriods";
            this.BGConfig_TimePeriods.SelectColumnsOnRightClick = false;
            this.BGConfig_TimePeriods.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.BGConfig_TimePeriods.ShowGroups = false;
            this.BGConfig_TimePeriods.ShowSortIndicators = false;
            this.BGConfig_TimePeriods.Size = new System.Drawing.Size(187, 124);
            this.BGConfig_TimePeriods.SortGroupItemsByPrimaryColumn = false;
            this.BGConfig_TimePeriods.TabIndex = 4;
            this.BGConfig_TimePeriods.UseAlternatingBackColors = true;
            this.BGConfig_TimePeriods.UseCompatibleStateImageBehavior = false;
            this.BGConfig_TimePeriods.UseTranslucentSelection = true;
            this.BGConfig_TimePeriods.View = System.Windows.Forms.View.Details;
            this.BGConfig_TimePeriods.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.TimeperiodList_CellEditFinishing);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "StartTime";
            this.olvColumn1.AspectToStringFormat = "";
            this.olvColumn1.Text = "Start (s)";
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "EndTime";
            this.olvColumn2.AspectToStringFormat = "";
            this.olvColumn2.Text = "End (s)";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(124, 42);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(123, 38);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Fixed",
            "Average",
            "Linear Fit"});
            this.comboBox1.Location = new System.Drawing.Point(59, 54);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(146, 21);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.GUIControlChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Type:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(59, 28);
            this.textBox1.MaxLength = 256;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(146, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.GUIControlChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // gbSpecialOptions
            // 
            this.gbSpecialOptions.Controls.Add(this.label4);
            this.gbSpecialOptions.Location = new System.Drawing.Point(3, 289);
            this.gbSpecialOptions.Name = "gbSpecialOptions";
            this.gbSpecialOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbSpecialOptions.Size = new System.Drawing.Size(220, 56);
            this.gbSpecialOptions.TabIndex = 1;
            this.gbSpecialOptions.TabStop = false;
            this.gbSpecialOptions.Text = "Special Options";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(61, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "No Special Options";
            // 
            // gbRules
            // 
            this.gbRules.Controls.Add(this.RuleSetSummaryPanel);
            this.gbRules.Location = new System.Drawing.Point(3, 351);
            this.gbRules.Name = "gbRules";
            this.gbRules.Padding = new System.Windows.Forms.Padding(12);
            this.gbRules.Size = new System.Drawing.Size(220, 202);
            this.gbRules.TabIndex = 2;
            this.gbRules.TabStop = false;
            this.gbRules.Text = "Rules";
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            // 
            // RuleSetSummaryPanel
            // 
            this.RuleSetSummaryPanel.AutoScroll = true;
            this.RuleSetSummaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RuleSetSummaryPanel.Location = new System.Drawing.Point(12, 25);
            this.RuleSetSummaryPanel.Name = "RuleSetSummaryPanel";
            this.RuleSetSummaryPanel.Size = new System.Drawing.Size(196, 165);
            this.RuleSetSummaryPanel.TabIndex = 0;
            // 
            // BackgroundConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.gbRules);
            this.Controls.Add(this.gbSpecialOptions);
            this.Controls.Add(this.gbBackground);
            this.Name = "BackgroundConfigurator";
            this.Size = new System.Drawing.Size(250, 556);
            this.gbBackground.ResumeLayout(false);
            this.gbBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BGConfig_TimePeriods)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.gbSpecialOptions.ResumeLayout(false);
            this.gbSpecialOptions.PerformLayout();
            this.gbRules.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbBackground;
        private System.Windows.Forms.GroupBox gbSpecialOptions;
        private System.Windows.Forms.GroupBox gbRules;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private BrightIdeasSoftware.ObjectListView BGConfig_TimePeriods;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panColourDisplay;
        private System.Windows.Forms.Button btnChangeColour;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Panel RuleSetSummaryPanel;
    }
}
