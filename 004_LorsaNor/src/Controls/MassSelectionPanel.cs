/*
 * Provides two WinForms controls. MassSelectionPanel shows one toggle-style CheckBox for each
 * isotope in a project's mass list. It lets callers read or set which masses are selected or
 * disabled, either as Isotope lists or as strings converted by IsotopeHelper. User edits are
 * reported through WasEdited, while programmatic changes are kept silent by detaching the
 * CheckedChanged handler around them. ActivityIndicator is a busy spinner. A self-restarting timer
 * advances a rotation angle at a variable speed, and each paint draws three translucent
 * quadrilaterals whose alpha follows a fitted polynomial of that angle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.Processing.AAS;

namespace LorsaNor.Controls
{
    public class MassSelectionPanel : UserControl
    {
        /// <summary>
        /// Set by InitControl. UpdateGUI checks the project to decide whether the panel is shown at
        /// all.
        /// </summary>
        private Project WorkingProject = null;
        private Profile WorkingProfile = null;
        /// <summary>
        /// Once set by FormSavingAndClosing, it is never cleared. InitControl, UpdateGUI and
        /// OnWasEdited all return immediately from then on.
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;

        public event EventHandler WasEdited;
        /// <summary>
        /// If nothing subscribes to WasEdited, the panel refreshes itself through UpdateGUI instead
        /// of notifying anyone.
        /// </summary>
        public void OnWasEdited() { if (IsFormSavingAndClosing) return; if (WasEdited != null) { WasEdited(this, EventArgs.Empty); } else { UpdateGUI(); } }

        /// <summary>
        /// The flag is set before UpdateObjects runs, so the OnWasEdited call inside it returns at
        /// once without raising the event.
        /// </summary>
        public void FormSavingAndClosing() { IsFormSavingAndClosing = true; UpdateObjects(); }

        /// <summary>
        /// Adds buttons without removing existing ones, so each call appends another full set.
        /// WorkingProject must be non-null, because its mass list is read directly.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            foreach (Isotope Mass in WorkingProject.ProjectData.ListOfMasses)
            {
                CheckBox NewBtn = new CheckBox();
                NewBtn.Appearance = Appearance.Button;
                NewBtn.Text = Mass.ToString();
                NewBtn.AutoSize = true;
                // The Tag carries the Isotope. Every getter and setter below reads it back from
                // the Tag, and lookups use List.Contains, which depends on Isotope equality.
                NewBtn.Tag = Mass;
                NewBtn.Margin = new Padding(3);
                NewBtn.CheckedChanged += NewBtn_CheckedChanged;
                flowLayoutPanel1.Controls.Add(NewBtn);
            }
        }

        private void NewBtn_CheckedChanged(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            // The panel stays hidden unless it is on a live form and the project has log entries,
            // quantification setups, and at least one setup returned by
            // AAS.GetAvailableQSsInPriorityOrder.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) { return; }
            if (WorkingProject == null) { this.Visible = false; return; }
            if (WorkingProject.LogBookLedger.Log.Count <= 0) { this.Visible = false; return; }
            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0) { this.Visible = false; return; }
            if (AAS.GetAvailableQSsInPriorityOrder(WorkingProject).Count <= 0) { this.Visible = false; return; }
            this.Visible = true;
            LayoutGUI();
            this.Invalidate();
        }
        private void UpdateObjects()
        {
            OnWasEdited();
        }

        public void LayoutGUI()
        {
        }

        public MassSelectionPanel()
        {
            InitializeComponent();
        }

        public void SetSelectedMasses(string strMassList)
        {
            SetSelectedMasses(IsotopeHelper.StringToMassList(strMassList));
        }
        /// <summary>
        /// Checks each button whose Isotope is in the list and unchecks the rest. Disabled buttons
        /// always end up unchecked, and WasEdited is not raised.
        /// </summary>
        public void SetSelectedMasses(List<Isotope> MassList)
        {
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                CheckBox CB = C as CheckBox;
                Isotope Ref = (Isotope)CB.Tag;
                SetCheckbox(CB, MassList.Contains(Ref));
            }
        }
        public string GetSelectedMassesAsString()
        {
            return IsotopeHelper.MassListToString(GetSelectedMasses());
        }
        /// <summary>
        /// Results come back in button order, which is the order of the project's mass list, not
        /// the order they were selected.
        /// </summary>
        public List<Isotope> GetSelectedMasses()
        {
            List<Isotope> Ret = new List<Isotope>();
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                CheckBox CB = C as CheckBox;
                if (CB.Checked)
                {
                    Isotope Ref = (Isotope)CB.Tag;
                    Ret.Add(Ref);
                }
            }
            return Ret;
        }
        public void SetDisabledMasses(string strMassList)
        {
            SetDisabledMasses(IsotopeHelper.StringToMassList(strMassList));
        }
        /// <summary>
        /// A mass in the list disables its button and forces it unchecked. Any mass not in the list
        /// becomes enabled, but it is not re-checked.
        /// </summary>
        public void SetDisabledMasses(List<Isotope> MassList)
        {
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                CheckBox CB = C as CheckBox;
                Isotope Ref = (Isotope)CB.Tag;
                EnabledDisableCheckbox(CB, !MassList.Contains(Ref));
            }
        }
        public string GetDisabledMassesAsString()
        {
            return IsotopeHelper.MassListToString(GetDisabledMasses());
        }
        public List<Isotope> GetDisabledMasses()
        {
            List<Isotope> Ret = new List<Isotope>();
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                CheckBox CB = C as CheckBox;
                if (!CB.Enabled)
                {
                    Isotope Ref = (Isotope)CB.Tag;
                    Ret.Add(Ref);
                }
            }
            return Ret;
        }
        /// <summary>
        /// None and All change every button silently and then raise a single edit notification
        /// after the loop.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                SetCheckbox(C as CheckBox, false);
            }
            OnWasEdited();
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            foreach (Control C in flowLayoutPanel1.Controls)
            {
                SetCheckbox(C as CheckBox, true);
            }
            OnWasEdited();
        }
        /// <summary>
        /// Detaching the handler keeps this programmatic change from triggering OnWasEdited once
        /// per button.
        /// </summary>
        private void SetCheckbox(CheckBox CB, bool NewValue)
        {
            if (CB == null) return;
            CB.CheckedChanged -= NewBtn_CheckedChanged;
            // A disabled button can never hold a checked state, so GetSelectedMasses never returns
            // a disabled mass.
            if (CB.Enabled)
            {
                CB.Checked = NewValue;
            }
            else
            {
                CB.Checked = false;
            }
            CB.CheckedChanged += NewBtn_CheckedChanged;
        }
        /// <summary>
        /// Does nothing when the state already matches, so re-applying the same disabled list keeps
        /// the current check marks.
        /// </summary>
        private void EnabledDisableCheckbox(CheckBox CB, bool NewState)
        {
            if (CB == null) return;
            if (CB.Enabled != NewState)
            {
                CB.Enabled = NewState;
                if (!NewState)
                {
                    SetCheckbox(CB, false);
                }
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MassSelectionPanel));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 25);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(493, 359);
            this.flowLayoutPanel1.TabIndex = 12;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(493, 25);
            this.toolStrip1.TabIndex = 13;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(25, 22);
            this.toolStripButton1.Text = "All";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(40, 22);
            this.toolStripButton2.Text = "None";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // MassSelectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MassSelectionPanel";
            this.Size = new System.Drawing.Size(493, 384);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Busy spinner whose look is driven entirely by CurrentAngleRadians. The timer advances the
    /// angle and invalidates the control, and Render rebuilds the geometry from the angle on each
    /// paint.
    /// </summary>
    public class ActivityIndicator : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// StartAnimation restarts from angle 0, while ResumeAnimation continues from the current
        /// angle.
        /// </summary>
        public void StartAnimation()
        {
            CurrentAngleRadians = 0;
            Animate = true;
            AnimateTimer.Start();
        }
        public void ResumeAnimation()
        {
            Animate = true;
            AnimateTimer.Start();
        }
        public void StopAnimation()
        {
            Animate = false;
            AnimateTimer.Stop();
        }
        private bool Animate = false;
        private System.Timers.Timer AnimateTimer;
        /// <summary>
        /// Render uses this starting angle until StartAnimation resets it to zero.
        /// </summary>
        public double CurrentAngleRadians = 3 * Math.PI / 4;
        public double Speed = 1.5;
        /// <summary>
        /// Read only in the constructor, where 30 gives a timer interval of about 33.3 ms. Changing
        /// it later does not change the interval.
        /// </summary>
        public double FPS = 30;
        /// <summary>
        /// Degree-8 polynomial evaluated on the current angle in Render. The result sets the fill
        /// alpha of all three shapes.
        /// </summary>
        private LADRlib.MathLib.PolyFitEquation TransFit = new LADRlib.MathLib.PolyFitEquation(new double[] { 0, 0.198958, -0.882455, 2.51429, -2.78824, 1.29413, -9.8971 / 100, -8.56128 / 100, 1.68021 / 100 }, 8);

        public ActivityIndicator()
        {
            InitializeComponent();
            DoubleBuffered = true;
            AnimateTimer = new System.Timers.Timer();
            // Marshals Elapsed onto the control's UI thread, so changing the angle and calling
            // Invalidate happen on the thread that paints.
            AnimateTimer.SynchronizingObject = this;
            // Each tick fires once and is restarted at the end of the handler, so ticks never
            // overlap even when painting is slow.
            AnimateTimer.AutoReset = false;
            AnimateTimer.Interval = 1000.0 / FPS;
            AnimateTimer.Elapsed += AnimateTimer_Elapsed;
        }
        
        /// <summary>
        /// The step is fastest near π/4 and slowest near 3π/4. With Speed 1.5, at π/4 it is π/1000
        /// + 0.015π ≈ 0.050 rad. At 3π/4 the cosine is 0, leaving only π/1000 ≈ 0.0031 rad.
        /// </summary>
        private double GetStep()
        {
            double XOffset = Math.PI / 4;
            double Coef1 = Math.Abs(Math.Cos(CurrentAngleRadians - XOffset));
            return (3.141592653589793 / 1000) + (3.141592653589793 / 100) * Speed * Coef1;
        }

        private void AnimateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!Animate) return;
            CurrentAngleRadians += GetStep();
            // Once the angle passes π it restarts at 0, so the angle stays between 0 and just over
            // π.
            if (CurrentAngleRadians > Math.PI)
            {
                CurrentAngleRadians = 0;
            }
            this.Invalidate();
            // Restarted manually because AutoReset is false. A StopAnimation call in between is
            // caught by the Animate check at the top.
            AnimateTimer.Start();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            Render(e.Graphics);
        }

        /// <summary>
        /// Builds two bars of half-length Height/7, centred at a quarter and three quarters of the
        /// height. Both are rotated by the current angle, then a side panel is extended from each
        /// bar, with the two panels pointing in opposite directions.
        /// </summary>
        public void Render(Graphics g)//Should draw center in the center of the window. (surrounds it)
        {
            PointF Center_1 = new Point(this.Width / 2, this.Height / 4);
            PointF Center_2 = new Point(this.Width / 2, this.Height / 4 * 3);
            int Offset = this.Height / 7;

            PointF PnStartDot_1 = new PointF(Center_1.X, Center_1.Y - Offset);
            PointF PnEndDot_1 = new PointF(Center_1.X, Center_1.Y + Offset);

            PnStartDot_1 = RotateAround(PnStartDot_1, Center_1, CurrentAngleRadians);
            PnEndDot_1 = RotateAround(PnEndDot_1, Center_1, CurrentAngleRadians);

            PointF PnStartDot_2 = new PointF(Center_2.X, Center_2.Y - Offset);
            PointF PnEndDot_2 = new PointF(Center_2.X, Center_2.Y + Offset);

            PnStartDot_2 = RotateAround(PnStartDot_2, Center_2, CurrentAngleRadians);
            PnEndDot_2 = RotateAround(PnEndDot_2, Center_2, CurrentAngleRadians);

            // Distance between the two bar centres, about Height/2. It is used as the length of
            // the side panels.
            float YOffset = (float)Math.Abs(Center_2.Y - Center_1.Y);

            // After the rotation, (sin, −cos) of this angle is perpendicular to the bars. At angle
            // 0 the bars are vertical and the first panel reaches Height/2 to the right of the
            // upper bar.
            double angle_1 = CurrentAngleRadians + Math.PI / 2;
            PointF PnStartDot_2_1 = new PointF(PnStartDot_1.X + (float)(Math.Sin(angle_1) * YOffset), PnStartDot_1.Y - (float)(Math.Cos(angle_1) * YOffset));
            PointF PnEndDot_2_1 = new PointF(PnEndDot_1.X + (float)(Math.Sin(angle_1) * YOffset), PnEndDot_1.Y - (float)(Math.Cos(angle_1) * YOffset));

            double angle_2 = CurrentAngleRadians + Math.PI / 2;
            // Same direction as above with the signs reversed, so the lower panel extends to the
            // opposite side.
            PointF PnStartDot_2_2 = new PointF(PnStartDot_2.X - (float)(Math.Sin(angle_2) * YOffset), PnStartDot_2.Y + (float)(Math.Cos(angle_2) * YOffset));
            PointF PnEndDot_2_2 = new PointF(PnEndDot_2.X - (float)(Math.Sin(angle_2) * YOffset), PnEndDot_2.Y + (float)(Math.Cos(angle_2) * YOffset));



            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            using (Pen p = new Pen(Color.FromArgb(64, Color.Black), 1))
            {
            }
            //Transparency fix - Use transparency instead of gray for value 0->255 to make a smoothish line accross the entire spinner..
            double Value = TransFit.Compute(CurrentAngleRadians);
            // Negative polynomial values are clamped to zero. The value is then multiplied by 32
            // to give the alpha channel.
            if (Value < 0) Value = 0;
            int OutVal = (int)(Value * ((32)));

            using (SolidBrush B = new SolidBrush(Color.FromArgb(OutVal, Color.Black)))
            using (GraphicsPath br = new GraphicsPath())
            {
                // Joins the ends of the two rotated bars into one quadrilateral.
                PointF[] points = new PointF[4];
                points[0] = PnEndDot_1;
                points[1] = PnEndDot_2;
                points[2] = PnStartDot_2;
                points[3] = PnStartDot_1;
                br.AddPolygon(points);
                br.CloseFigure();
                g.FillPath(B, br);
            }
            using (SolidBrush B = new SolidBrush(Color.FromArgb(OutVal, Color.Black)))
            using (GraphicsPath br = new GraphicsPath())
            {
                // Upper bar plus its two offset points, which form the upper side panel.
                PointF[] points = new PointF[4];
                points[0] = PnStartDot_1;
                points[1] = PnEndDot_1;
                points[2] = PnEndDot_2_1;
                points[3] = PnStartDot_2_1;
                br.AddPolygon(points);
                br.CloseFigure();
                g.FillPath(B, br);
            }
            using (SolidBrush B = new SolidBrush(Color.FromArgb(OutVal, Color.Black)))
            using (GraphicsPath br = new GraphicsPath())
            {
                // Lower bar plus its two offset points, which form the lower side panel.
                PointF[] points = new PointF[4];
                points[0] = PnStartDot_2;
                points[1] = PnEndDot_2;
                points[2] = PnEndDot_2_2;
                points[3] = PnStartDot_2_2;
                br.AddPolygon(points);
                br.CloseFigure();
                g.FillPath(B, br);
            }

        }
        /// <summary>
        /// Standard 2-D rotation about CenterPoint. Because screen Y points down, a positive angle
        /// turns clockwise on screen. For example, an offset of (1,0) rotated by π/2 becomes (0,1),
        /// directly below the centre.
        /// </summary>
        public static PointF RotateAround(PointF SrcPoint, PointF CenterPoint, double RadAngle)
        {
            PointF Result = new PointF()
            {
                X = CenterPoint.X + (float)Math.Cos(RadAngle) * (SrcPoint.X - CenterPoint.X) - (float)Math.Sin(RadAngle) * (SrcPoint.Y - CenterPoint.Y),
                Y = CenterPoint.Y + (float)Math.Sin(RadAngle) * (SrcPoint.X - CenterPoint.X) + (float)Math.Cos(RadAngle) * (SrcPoint.Y - CenterPoint.Y),
            };
            return Result;
        }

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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
