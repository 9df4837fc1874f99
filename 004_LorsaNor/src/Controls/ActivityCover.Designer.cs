namespace LorsaNor.Controls
{
    partial class ActivityCover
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
            this.labelMessage = new System.Windows.Forms.Label();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerAnimate = new System.Windows.Forms.Timer(this.components);
            this.activityIndicator1 = new ActivityIndicator();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(291, 274);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(50, 13);
            this.labelMessage.TabIndex = 5;
            this.labelMessage.Text = "Message";
            this.labelMessage.UseWaitCursor = true;
            // 
            // timerUpdate
            // 
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 250;
            // 
            // timerAnimate
            // 
            this.timerAnimate.Interval = 40;
            // 
            // activityIndicator1
            // 
            this.activityIndicator1.Location = new System.Drawing.Point(161, 23);
            this.activityIndicator1.Name = "activityIndicator1";
            this.activityIndicator1.Size = new System.Drawing.Size(310, 194);
            this.activityIndicator1.TabIndex = 9;
            // 
            // ActivityCover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.activityIndicator1);
            this.Controls.Add(this.labelMessage);
            this.DoubleBuffered = true;
            this.Name = "ActivityCover";
            this.Size = new System.Drawing.Size(633, 426);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.Timer timerAnimate;
        private ActivityIndicator activityIndicator1;
    }
}
