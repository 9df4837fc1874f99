namespace LorsaNor.Results
{
    partial class UncertaintyExplorer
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
            this.uncertaintyExplorerPanel1 = new LorsaNor.Results.UncertaintyExplorerPanel();
            this.SuspendLayout();
            // 
            // uncertaintyExplorerPanel1
            // 
            this.uncertaintyExplorerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uncertaintyExplorerPanel1.Location = new System.Drawing.Point(0, 0);
            this.uncertaintyExplorerPanel1.Name = "uncertaintyExplorerPanel1";
            this.uncertaintyExplorerPanel1.Size = new System.Drawing.Size(784, 562);
            this.uncertaintyExplorerPanel1.TabIndex = 0;
            // 
            // UncertaintyExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.uncertaintyExplorerPanel1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "UncertaintyExplorer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UncertaintyExplorer";
            this.ResumeLayout(false);

        }

        #endregion

        private UncertaintyExplorerPanel uncertaintyExplorerPanel1;
    }
}
