namespace LorsaNor
{
    partial class ActivityIndicator
    {
        private System.ComponentModel.IContainer components = null;
        private LorsaNor.Controls.ActivityIndicator spinner;
        private System.Windows.Forms.Label labelMessage;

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
            this.spinner = new LorsaNor.Controls.ActivityIndicator();
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // spinner
            // 
            this.spinner.BackColor = System.Drawing.Color.White;
            this.spinner.Location = new System.Drawing.Point(95, 12);
            this.spinner.Name = "spinner";
            this.spinner.Size = new System.Drawing.Size(110, 70);
            this.spinner.TabIndex = 0;
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new System.Drawing.Point(12, 88);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(276, 40);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "Working...";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ActivityIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 136);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.spinner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ActivityIndicator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Working";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ActivityIndicator_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActivityIndicator_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
