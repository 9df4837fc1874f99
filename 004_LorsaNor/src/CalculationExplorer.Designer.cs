namespace LorsaNor
{
    partial class CalculationExplorer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationExplorer));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CalcExplorer_olvStatsList = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.customTreeView1 = new LorsaNor.Controls.CustomTreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CalcExplorer_olvStatsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CalcExplorer_olvStatsList);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(12);
            this.groupBox2.Size = new System.Drawing.Size(397, 499);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Calculation";
            // 
            // CalcExplorer_olvStatsList
            // 
            this.CalcExplorer_olvStatsList.AllColumns.Add(this.olvColumn1);
            this.CalcExplorer_olvStatsList.AllColumns.Add(this.olvColumn2);
            this.CalcExplorer_olvStatsList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.CalcExplorer_olvStatsList.CellEditUseWholeCell = false;
            this.CalcExplorer_olvStatsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2});
            this.CalcExplorer_olvStatsList.Cursor = System.Windows.Forms.Cursors.Default;
            this.CalcExplorer_olvStatsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalcExplorer_olvStatsList.EmptyListMsg = "";
            this.CalcExplorer_olvStatsList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalcExplorer_olvStatsList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalcExplorer_olvStatsList.FullRowSelect = true;
            this.CalcExplorer_olvStatsList.GridLines = true;
            this.CalcExplorer_olvStatsList.HasCollapsibleGroups = false;
            this.CalcExplorer_olvStatsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.CalcExplorer_olvStatsList.HideSelection = false;
            this.CalcExplorer_olvStatsList.Location = new System.Drawing.Point(12, 25);
            this.CalcExplorer_olvStatsList.Name = "CalcExplorer_olvStatsList";
            this.CalcExplorer_olvStatsList.SelectColumnsOnRightClick = false;
            this.CalcExplorer_olvStatsList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.CalcExplorer_olvStatsList.ShowGroups = false;
            this.CalcExplorer_olvStatsList.ShowSortIndicators = false;
            this.CalcExplorer_olvStatsList.Size = new System.Drawing.Size(373, 462);
            this.CalcExplorer_olvStatsList.SortGroupItemsByPrimaryColumn = false;
            this.CalcExplorer_olvStatsList.TabIndex = 8;
            this.CalcExplorer_olvStatsList.UseAlternatingBackColors = true;
            this.CalcExplorer_olvStatsList.UseCompatibleStateImageBehavior = false;
            this.CalcExplorer_olvStatsList.UseOverlays = false;
            this.CalcExplorer_olvStatsList.UseTranslucentSelection = true;
            this.CalcExplorer_olvStatsList.View = System.Windows.Forms.View.Details;
            this.CalcExplorer_olvStatsList.SelectionChanged += new System.EventHandler(this.CalcExplorer_olvStatsList_SelectedIndexChanged);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Statistic";
            this.olvColumn1.IsEditable = false;
            this.olvColumn1.MinimumWidth = 80;
            this.olvColumn1.Text = "Statistic";
            this.olvColumn1.Width = 150;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Value";
            this.olvColumn2.IsEditable = false;
            this.olvColumn2.Text = "Value";
            this.olvColumn2.Width = 150;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(12, 51);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.customTreeView1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(760, 499);
            this.splitContainer1.SplitterDistance = 397;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 11;
            // 
            // customTreeView1
            // 
            this.customTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTreeView1.Location = new System.Drawing.Point(0, 0);
            this.customTreeView1.Name = "customTreeView1";
            this.customTreeView1.Size = new System.Drawing.Size(357, 499);
            this.customTreeView1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(12, 12);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(760, 39);
            this.toolStrip1.TabIndex = 12;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(130, 36);
            this.toolStripButton1.Text = "Uncertainty Tree";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // CalculationExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "CalculationExplorer";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calculation Explorer";
            this.Load += new System.EventHandler(this.CalculationExplorer_Load);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CalcExplorer_olvStatsList)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private BrightIdeasSoftware.ObjectListView CalcExplorer_olvStatsList;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private LorsaNor.Controls.CustomTreeView customTreeView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
