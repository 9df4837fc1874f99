/*
 * Shows a white overlay over a whole form while a background task runs, polling the static
 * TaskControl every 250 ms for its message, active flag and progress, and showing the seconds
 * since it was created. ShowAndAnimate adds it at zero height and grows it on a 40 ms timer before
 * starting the activity graphic. JustShow adds it at full size at once, and Hide removes it. Pause
 * and Resume hide and restore every child, and the Abort button runs the callback given to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Controls;

namespace LorsaNor.Controls
{
    public class ProgressIndicator : UserControl
    {
        /// <summary>
        /// Run by the Abort button; when null, UpdateGUI keeps the button hidden.
        /// </summary>
        private readonly Action RunToAbort;
        /// <summary>
        /// Set by Hide so that the next grow-animation tick stops instead of resizing a control
        /// already removed from the form.
        /// </summary>
        public bool Closing = false;
        /// <summary>
        /// Height at which the grow animation stops; only ShowAndAnimate assigns it.
        /// </summary>
        private int TargetHeight;
        private bool AnimateGraphicOnShow;
        private bool Paused = false;
        private DateTime TimeCreated = DateTime.Now;

        private IContainer components;
        private ProgressBar progressBar1;
        private Label lblTimer;
        private Label labelMessage;
        private Button button1;
        private Timer timerUpdate;
        private Timer timerAnimate;
        private ActivityIndicator activityIndicator1;

        public ProgressIndicator(Action _RunToAbort)
        {
            InitializeComponent();
            RunToAbort = _RunToAbort;
        }

        public void ShowAndAnimate(Form ParentForm)
        {
            // Starts at zero height so timerAnimate can grow it, and the four-side anchor keeps it
            // matched to the form when the form is resized later.
            this.Size = new Size(ParentForm.Width, 0);
            this.Location = new Point(0, 0);
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ParentForm.Controls.Add(this);
            this.BringToFront();
            this.TargetHeight = ParentForm.Height;
            this.AnimateGraphicOnShow = true;
            this.timerAnimate.Enabled = true;
        }

        public void JustShow(Form ParentForm)
        {
            this.AnimateGraphicOnShow = false;

            this.Size = new Size(ParentForm.Width, ParentForm.Height);
            this.Location = new Point(0, 0);
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ParentForm.Controls.Add(this);
            this.BringToFront();
        }


        public new void Hide(Form ParentForm)
        {
            Closing = true;
            this.timerAnimate.Enabled = false;
            ParentForm.Controls.Remove(this);
        }

        public void ResetTimer()
        {
            TimeCreated = DateTime.Now;
            UpdateGUI();
        }

        public void Pause()
        {
            Paused = true;
            UpdateGUI();
        }

        public void Resume()
        {
            Paused = false;
            UpdateGUI();
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            if (!Paused)
                UpdateGUI();
        }

        private void UpdateGUI()
        {
            // While paused every child is hidden, the button included, leaving only the blank
            // white background.
            if (Paused)
            {
                activityIndicator1.Visible = false;
                labelMessage.Visible = false;
                lblTimer.Visible = false;
                progressBar1.Visible = false;
                button1.Visible = false;
            }
            else
            {
                activityIndicator1.Visible = true;
                labelMessage.Visible = true;
                lblTimer.Visible = true;

                // The label is only reassigned when the text changed, so a repeated poll leaves it
                // alone.
                var NewMessage = TaskControl.Message;
                if (labelMessage.Text != NewMessage)
                    labelMessage.Text = NewMessage;

                var t = DateTime.Now - TimeCreated;
                // Rounded to whole seconds with halves going up, so 2.5 seconds after TimeCreated
                // shows as 3s.
                lblTimer.Text = Math.Round(t.TotalSeconds, 0, MidpointRounding.AwayFromZero) + "s";

                progressBar1.Visible = TaskControl.IsActive;
                if (TaskControl.IsActive)
                    progressBar1.Value = TaskControl.Progress;

                button1.Visible = (RunToAbort != null);
            }

            // Runs in both branches, so each child stays horizontally centred after any resize,
            // even while hidden.
            foreach (Control c in this.Controls)
                CenterControl(c);
        }

        private void CenterControl(Control aControl)
        {
            // Keeps Y and centres on X. At the designer width of 633, a 261-wide bar lands at 316
            // - 130 = 186.
            aControl.Location = new Point(this.Width / 2 - (aControl.Width / 2),
                                          aControl.Location.Y);
        }

        private void ProgressIndicator_Load(object sender, EventArgs e)
        {
            UpdateGUI();

            this.timerAnimate.Enabled = true;
        }

        private void ProgressIndicator_SizeChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (RunToAbort != null)
            {
                // Disabled before the callback runs so a second click can't invoke it again;
                // nothing in this class enables it again.
                this.button1.Enabled = false;
                this.button1.Text = "Aborting...";
                RunToAbort.Invoke();
            }
        }

        private void timerAnimate_Tick(object sender, EventArgs e)
        {
            // Stops at the target height or after Hide. The activity graphic only starts animating
            // when ShowAndAnimate was the entry point.
            if (this.Height >= TargetHeight || Closing)
            {
                if (AnimateGraphicOnShow)
                    this.activityIndicator1.StartAnimation();
                this.timerAnimate.Enabled = false;
                return;
            }

            // Grows by a twelfth of the target per tick, at least one pixel. A 600-pixel form
            // gives 50-pixel steps and reaches full height after 12 ticks, about half a second.
            var Step = TargetHeight / 12;
            if (Step < 1) Step = 1;

            var NewHeight = this.Height + Step;
            if (NewHeight > TargetHeight)
                NewHeight = TargetHeight;
            this.Height = NewHeight;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.progressBar1 = new ProgressBar();
            this.lblTimer = new Label();
            this.labelMessage = new Label();
            this.button1 = new Button();
            this.timerUpdate = new Timer(this.components);
            this.timerAnimate = new Timer(this.components);
            this.activityIndicator1 = new ActivityIndicator();
            this.SuspendLayout();

            this.progressBar1.Location = new Point(186, 315);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(261, 10);
            this.progressBar1.TabIndex = 7;
            this.progressBar1.UseWaitCursor = true;

            this.lblTimer.AutoSize = true;
            this.lblTimer.ForeColor = SystemColors.ControlDark;
            this.lblTimer.Location = new Point(307, 296);
            this.lblTimer.Name = "lblTimer";
            this.lblTimer.Size = new Size(18, 13);
            this.lblTimer.TabIndex = 6;
            this.lblTimer.Text = "0s";
            this.lblTimer.UseWaitCursor = true;

            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new Point(291, 274);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(50, 13);
            this.labelMessage.TabIndex = 5;
            this.labelMessage.Text = "Message";
            this.labelMessage.UseWaitCursor = true;

            this.button1.Image = LorsaNor_Icons_v1.ActionCancel_24;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(266, 331);
            this.button1.Name = "button1";
            this.button1.Size = new Size(101, 30);
            this.button1.TabIndex = 8;
            this.button1.Text = "Abort";
            this.button1.TextAlign = ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += button1_Click;

            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 250;
            this.timerUpdate.Tick += timerUpdate_Tick;

            this.timerAnimate.Interval = 40;
            this.timerAnimate.Tick += timerAnimate_Tick;

            this.activityIndicator1.Location = new Point(161, 23);
            this.activityIndicator1.Name = "activityIndicator1";
            this.activityIndicator1.Size = new Size(310, 194);
            this.activityIndicator1.TabIndex = 9;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.activityIndicator1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblTimer);
            this.Controls.Add(this.labelMessage);
            this.DoubleBuffered = true;
            this.Name = "ProgressIndicator";
            this.Size = new Size(633, 426);
            this.Load += ProgressIndicator_Load;
            this.SizeChanged += ProgressIndicator_SizeChanged;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
