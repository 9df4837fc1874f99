namespace LorsaNor
{
    partial class InterferenceEstimates
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BrightIdeasSoftware.ObjectListView olvInterferences;
        private BrightIdeasSoftware.OLVColumn olvColA;
        private BrightIdeasSoftware.OLVColumn olvColIsobaric;
        private BrightIdeasSoftware.OLVColumn olvColPolyAtomic;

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
            this.olvInterferences = new BrightIdeasSoftware.ObjectListView();
            this.olvColA = new BrightIdeasSoftware.OLVColumn();
            this.olvColIsobaric = new BrightIdeasSoftware.OLVColumn();
            this.olvColPolyAtomic = new BrightIdeasSoftware.OLVColumn();
            this.olvInterferences.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvInterferences
            // 
            this.olvInterferences.AllColumns.Add(this.olvColA);
            this.olvInterferences.AllColumns.Add(this.olvColIsobaric);
            this.olvInterferences.AllColumns.Add(this.olvColPolyAtomic);
            this.olvInterferences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColA,
            this.olvColIsobaric,
            this.olvColPolyAtomic});
            this.olvInterferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvInterferences.FullRowSelect = true;
            this.olvInterferences.HideSelection = false;
            this.olvInterferences.Location = new System.Drawing.Point(0, 0);
            this.olvInterferences.Name = "olvInterferences";
            this.olvInterferences.ShowGroups = false;
            this.olvInterferences.Size = new System.Drawing.Size(784, 562);
            this.olvInterferences.TabIndex = 0;
            this.olvInterferences.UseCompatibleStateImageBehavior = false;
            this.olvInterferences.View = System.Windows.Forms.View.Details;
            // 
            // olvColA
            // 
            this.olvColA.AspectName = "A";
            this.olvColA.IsEditable = false;
            this.olvColA.Text = "Mass (A)";
            this.olvColA.Width = 70;
            // 
            // olvColIsobaric
            // 
            this.olvColIsobaric.AspectName = "AspectIsobaric";
            this.olvColIsobaric.IsEditable = false;
            this.olvColIsobaric.Text = "Isobaric Interferences";
            this.olvColIsobaric.Width = 250;
            // 
            // olvColPolyAtomic
            // 
            this.olvColPolyAtomic.AspectName = "AspectPolyAtomic";
            this.olvColPolyAtomic.IsEditable = false;
            this.olvColPolyAtomic.Text = "Oxide Interferences";
            this.olvColPolyAtomic.Width = 420;
            // 
            // InterferenceEstimates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.olvInterferences);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "InterferenceEstimates";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interference Estimates";
            this.olvInterferences.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
