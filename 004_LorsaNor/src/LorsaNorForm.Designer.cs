namespace LorsaNor
{
    partial class LorsaNorForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer AutoSaveTimer;
        private System.Windows.Forms.Timer AutoSaveWatchTimer;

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
            this.AutoSaveTimer = new System.Windows.Forms.Timer(this.components);
            this.AutoSaveWatchTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // AutoSaveTimer
            // 
            this.AutoSaveTimer.Tick += new System.EventHandler(this.AutoSaveTimer_Tick);
            // 
            // AutoSaveWatchTimer
            // 
            this.AutoSaveWatchTimer.Interval = 250;
            this.AutoSaveWatchTimer.Tick += new System.EventHandler(this.AutoSaveWatchTimer_Tick);
            // 
            // LorsaNorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LorsaNorForm";
            this.ResumeLayout(false);
        }
    }
}
