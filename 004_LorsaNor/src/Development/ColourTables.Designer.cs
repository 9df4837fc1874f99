using System;

namespace LorsaNor.Development {
    public partial class ColourTables : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.objectListView1 = new BrightIdeasSoftware.ObjectListView();
            this.olvcMass = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvcColourSoftware = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvcColourProfile = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvcColourProject = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.olvcMass);
            this.objectListView1.AllColumns.Add(this.olvcColourSoftware);
            this.objectListView1.AllColumns.Add(this.olvcColourProfile);
            this.objectListView1.AllColumns.Add(this.olvcColourProject);
            this.objectListView1.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.objectListView1.CellEditUseWholeCell = false;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcMass,
            this.olvcColourSoftware,
            this.olvcColourProfile,
            this.olvcColourProject});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HasCollapsibleGroups = false;
            this.objectListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.objectListView1.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.objectListView1.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.objectListView1.Location = new System.Drawing.Point(0, 0);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.ShowGroups = false;
            this.objectListView1.Size = new System.Drawing.Size(906, 702);
            this.objectListView1.TabIndex = 0;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseTranslucentSelection = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            // 
            // olvcMass
            // 
            this.olvcMass.IsEditable = false;
            this.olvcMass.Text = "Mass";
            this.olvcMass.Width = 80;
            // 
            // olvcColourSoftware
            // 
            this.olvcColourSoftware.Text = "Software Defaults";
            this.olvcColourSoftware.Width = 120;
            // 
            // olvcColourProfile
            // 
            this.olvcColourProfile.Text = "Current Profile";
            this.olvcColourProfile.Width = 120;
            // 
            // olvcColourProject
            // 
            this.olvcColourProject.Text = "Current Project";
            this.olvcColourProject.Width = 120;
            // 
            // ColourTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 702);
            this.Controls.Add(this.objectListView1);
            this.Name = "ColourTables";
            this.Text = "ColourTables";
            this.Load += new System.EventHandler(this.ColourTables_Load);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn olvcMass;
        private BrightIdeasSoftware.OLVColumn olvcColourSoftware;
        private BrightIdeasSoftware.OLVColumn olvcColourProfile;
        private BrightIdeasSoftware.OLVColumn olvcColourProject;
    }
}
