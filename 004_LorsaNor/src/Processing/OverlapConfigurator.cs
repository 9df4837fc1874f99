/*
 * A WinForms control that edits one OverlapOperation: its target mass, source mass, operator and
 * multiplier, chosen from the project's mass list. InitControl must run first, because it fills
 * the boxes from ListOfMasses. SetOverlapOperation then binds an operation, and UpdateGUI copies
 * its fields into the controls. User changes pass through one shared handler to UpdateObjects,
 * which writes the selections back onto that same operation object and raises WasEdited.
 * FormSavingAndClosing freezes later refreshes and does one last write-back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib.Chem;
using LADRlib.Processing.Overlaps;

namespace LorsaNor.Processing
{
    public class OverlapConfigurator : UserControl
    {
        LADRlib.Profile CurrentProfile;
        LADRlib.Project CurrentProject;

        /// <summary>
        /// The operation being edited, changed in place by UpdateObjects. While it is null,
        /// UpdateGUI hides the control.
        /// </summary>
        OverlapOperation CurrentOperation;

        /// <summary>
        /// If nothing is subscribed, OnWasEdited refreshes this control itself instead.
        /// </summary>
        public event EventHandler WasEdited;
        public void OnWasEdited()
        {
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }


        /// <summary>
        /// Once true, InitControl and UpdateGUI return at once and UpdateObjects stops raising
        /// WasEdited. Nothing in this class sets it back to false.
        /// </summary>
        bool IsFormSavingAndClosing = false;
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            // The final write-back runs after the flag is set, so it updates the operation without
            // raising WasEdited.
            UpdateObjects();
        }

        /// <summary>
        /// CurrentProject must not be null, because ListOfMasses is read from it. The mass list
        /// must also be non-empty, or setting SelectedIndex to 0 on the source and target boxes
        /// throws. The operation is cleared, so the control ends up hidden.
        /// </summary>
        public void InitControl(LADRlib.Profile _CurrentProfile, LADRlib.Project _CurrentProject)
        {
            if (IsFormSavingAndClosing)
                return;

            CurrentProfile = _CurrentProfile;
            CurrentProject = _CurrentProject;
            CurrentOperation = null;

            // This item order must match both switch statements: 0 None, 1 Add, 2 Subtract, 3
            // Multiply, 4 Divide.
            this.cbOperator.Items.Clear();
            this.cbOperator.Items.Add("None");
            this.cbOperator.Items.Add("+");
            this.cbOperator.Items.Add("−");
            this.cbOperator.Items.Add("×");
            this.cbOperator.Items.Add("÷");
            // Because "None" comes first here, each mass in this box sits one position after the
            // same mass in the other two boxes.
            this.cbTargetMass2.Items.Clear();
            this.cbTargetMass2.Items.Add("None");
            this.cbSourceMass.Items.Clear();
            this.cbTargetMass.Items.Clear();

            foreach (var mass in CurrentProject.ProjectData.ListOfMasses)
            {
                this.cbTargetMass2.Items.Add(mass.ToString());
                this.cbSourceMass.Items.Add(mass.ToString());
                this.cbTargetMass.Items.Add(mass.ToString());
            }

            // If handlers are still attached from an earlier binding, these assignments reach
            // UpdateObjects. It finds CurrentOperation null and only refreshes.
            this.cbTargetMass2.SelectedIndex = 0;
            this.cbSourceMass.SelectedIndex = 0;
            this.cbTargetMass.SelectedIndex = 0;
            this.nudMultiplier.Value = 1M;
            this.cbOperator.SelectedIndex = 0;
            UpdateGUI();
        }

        public void SetOverlapOperation(OverlapOperation NewOperation)
        {
            this.CurrentOperation = NewOperation;
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;

            LayoutGUI();

            // Stop when the control is not in a form, or when that form is being disposed.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            if (CurrentOperation == null || CurrentProject == null)
            {
                this.Visible = false;
                return;
            }

            this.Visible = true;
            // Handlers are detached so that the assignments below do not call UpdateObjects and
            // write half-copied values back onto the operation.
            cbSourceMass.SelectedIndexChanged -= cbTargetMass_SelectedIndexChanged;
            cbOperator.SelectedIndexChanged -= cbTargetMass_SelectedIndexChanged;
            cbTargetMass.SelectedIndexChanged -= cbTargetMass_SelectedIndexChanged;
            nudMultiplier.ValueChanged -= cbTargetMass_SelectedIndexChanged;
            cbTargetMass2.SelectedIndexChanged -= cbTargetMass_SelectedIndexChanged;

            // On a DropDownList box, setting Text selects the item with matching text. This works
            // because mass ToString returns the same strings that InitControl added.
            this.cbTargetMass.Text = CurrentOperation.TargetMass.ToString();
            this.cbTargetMass2.Text = CurrentOperation.TargetMass.ToString();


            this.cbSourceMass.Text = CurrentOperation.SourceMass.ToString();

            switch (CurrentOperation.Operation)
            {
                case Operator.None:
                    this.cbOperator.SelectedIndex = 0;
                    break;
                case Operator.Add:
                    this.cbOperator.SelectedIndex = 1;
                    break;
                case Operator.Subtract:
                    this.cbOperator.SelectedIndex = 2;
                    break;
                case Operator.Multiply:
                    this.cbOperator.SelectedIndex = 3;
                    break;
                case Operator.Divide:
                    this.cbOperator.SelectedIndex = 4;
                    break;
            }

            // NumericUpDown throws if the value lies outside its Minimum and Maximum range.
            this.nudMultiplier.Value = (decimal)CurrentOperation.Multiplier.Number;

            // These handlers are attached only here. User edits have no effect until an operation
            // has been displayed.
            cbSourceMass.SelectedIndexChanged += cbTargetMass_SelectedIndexChanged;
            cbOperator.SelectedIndexChanged += cbTargetMass_SelectedIndexChanged;
            cbTargetMass.SelectedIndexChanged += cbTargetMass_SelectedIndexChanged;
            nudMultiplier.ValueChanged += cbTargetMass_SelectedIndexChanged;
            cbTargetMass2.SelectedIndexChanged += cbTargetMass_SelectedIndexChanged;
        }

        /// <summary>
        /// All five editing controls share this one handler.
        /// </summary>
        private void cbTargetMass_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateObjects();
        }

        /// <summary>
        /// The source and target boxes hold ListOfMasses in order, so an index maps straight to a
        /// mass. For example, picking the third source entry sets SourceMass to ListOfMasses[2].
        /// </summary>
        private void UpdateObjects()
        {
            if (CurrentOperation == null || CurrentProject == null)
            {
                UpdateGUI();
                return;
            }

            this.CurrentOperation.TargetMass = CurrentProject.ProjectData.ListOfMasses[cbTargetMass.SelectedIndex];
            this.CurrentOperation.SourceMass = CurrentProject.ProjectData.ListOfMasses[cbSourceMass.SelectedIndex];

            switch (cbOperator.SelectedIndex)
            {
                case 0:
                    this.CurrentOperation.Operation = Operator.None;
                    break;
                case 1:
                    this.CurrentOperation.Operation = Operator.Add;
                    break;
                case 2:
                    this.CurrentOperation.Operation = Operator.Subtract;
                    break;
                case 3:
                    this.CurrentOperation.Operation = Operator.Multiply;
                    break;
                case 4:
                    this.CurrentOperation.Operation = Operator.Divide;
                    break;
            }

            // A new Value is built from the box's decimal value. For example, 0.5 becomes
            // Value(0.5).
            this.CurrentOperation.Multiplier = new LADRlib.MathLib.Value((double)nudMultiplier.Value);
            if (!IsFormSavingAndClosing)
                OnWasEdited();
        }

        public OverlapConfigurator()
        {
            InitializeComponent();
        }

        public void LayoutGUI()
        {
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "CPS" and "Counts" items added here are cleared and replaced by InitControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.cbSourceMass = new System.Windows.Forms.ComboBox();
            this.cbOperator = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTargetMass = new System.Windows.Forms.ComboBox();
            this.nudMultiplier = new System.Windows.Forms.NumericUpDown();
            this.cbTargetMass2 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudMultiplier)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(74, 133);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "×";
            // 
            // cbSourceMass
            // 
            this.cbSourceMass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSourceMass.FormattingEnabled = true;
            this.cbSourceMass.Items.AddRange(new object[] {
            "CPS",
            "Counts"});
            this.cbSourceMass.Location = new System.Drawing.Point(3, 164);
            this.cbSourceMass.Name = "cbMass2";
            this.cbSourceMass.Size = new System.Drawing.Size(81, 21);
            this.cbSourceMass.TabIndex = 28;
            // 
            // cbOperator
            // 
            this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(12, 97);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(63, 21);
            this.cbOperator.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 26;
            this.label1.Text = "=";
            // 
            // cbTargetMass
            // 
            this.cbTargetMass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetMass.FormattingEnabled = true;
            this.cbTargetMass.Items.AddRange(new object[] {
            "CPS",
            "Counts"});
            this.cbTargetMass.Location = new System.Drawing.Point(3, 3);
            this.cbTargetMass.Name = "cbTargetMass";
            this.cbTargetMass.Size = new System.Drawing.Size(81, 21);
            this.cbTargetMass.TabIndex = 25;
            // 
            // nudMultiplier
            // 
            this.nudMultiplier.DecimalPlaces = 6;
            this.nudMultiplier.Location = new System.Drawing.Point(3, 131);
            this.nudMultiplier.Maximum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            0});
            this.nudMultiplier.Minimum = new decimal(new int[] {
            1661992960,
            1808227885,
            5,
            -2147483648});
            this.nudMultiplier.Name = "nudMultiplier";
            this.nudMultiplier.Size = new System.Drawing.Size(65, 20);
            this.nudMultiplier.TabIndex = 22;
            // 
            // cbTargetMass2
            // 
            this.cbTargetMass2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetMass2.FormattingEnabled = true;
            this.cbTargetMass2.Items.AddRange(new object[] {
            "CPS",
            "Counts"});
            this.cbTargetMass2.Location = new System.Drawing.Point(3, 63);
            this.cbTargetMass2.Name = "cbMass1";
            this.cbTargetMass2.Size = new System.Drawing.Size(81, 21);
            this.cbTargetMass2.TabIndex = 30;
            // 
            // OverlapConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbTargetMass2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbSourceMass);
            this.Controls.Add(this.cbOperator);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTargetMass);
            this.Controls.Add(this.nudMultiplier);
            this.Name = "OverlapConfigurator";
            this.Size = new System.Drawing.Size(93, 200);
            ((System.ComponentModel.ISupportInitialize)(this.nudMultiplier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbSourceMass;
        private System.Windows.Forms.ComboBox cbOperator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbTargetMass;
        private System.Windows.Forms.NumericUpDown nudMultiplier;
        private System.Windows.Forms.ComboBox cbTargetMass2;
    }
}
