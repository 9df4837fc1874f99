using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.QuantSetups
{
    /// <summary>
    /// The form to edit a QS
    /// </summary>
    public class QSeditform : LorsaNorForm
    {
        #region Variables

        /// <summary>
        /// The QS to edit
        /// </summary>
        private LADRlib.Analysis.QuantSetup QStoEdit;

        #endregion

        #region Public and Protected Function

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="WorkingProfile">The parent profile</param>
        /// <param name="WorkingProject">The parent project</param>
        /// <param name="_EditingTarget">Whether to add the QS to the Project or the Profile</param>
        /// <param name="_QStoEdit">The existing QS to edit or null to add a new one</param>
        public QSeditform(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, LADRlib.Misc.Target _EditingTarget, LADRlib.Analysis.QuantSetup _QStoEdit)
            : base()
        {
            InitializeComponent();

            //Recordkeeping
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);

            //Target
            this.EditingTarget = _EditingTarget;

            //Set the QS to edit:
            if (_QStoEdit != null) QStoEdit = this.TargetCollection.GetByName(_QStoEdit.UniqueName);

            //Set to update right away
            qSEditPanel1.WasEdited += new System.EventHandler(quantSetupPanel1_WasEdited);
        }

        /// <summary>
        /// Initializes the form (called before UpdateGUI)
        /// </summary>
        public override void InitForm()
        {
            // Skip re-initialising the panel once saving has begun.
            if (IsFormSavingAndClosing) return;

            qSEditPanel1.InitControl(this.FormProfile, this.FormProject, this.EditingTarget); //I know I'm NOT sending in the project quant setups!
        }

        /// <summary>
        /// updates the GUI, called automatically
        /// </summary>
        public override void UpdateGUI()
        {
            //Debug
            if (Tag == null) Tag = new Tuple<int, int>(0, 0);
            // Tag holds two debug counters: Item1 counts OnWasEdited calls and Item2 counts
            // UpdateGUI calls. After 3 edits and 5 refreshes it is (3, 5).
            int B = ((Tuple<int, int>)Tag).Item2;
            B++;
            Tag = new Tuple<int, int>(((Tuple<int, int>)Tag).Item1, B);
            UpdateDebugText();

            // The counter above is bumped even while closing. Only the refresh is skipped.
            if (IsFormSavingAndClosing) return;

            LayoutGUI();

            // Stop before touching the panel once the form is gone or being disposed.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            //Title
            if (ViewOnly) this.Text = "View QS"; else this.Text = "Edit QS";
            qSEditPanel1.ViewOnly = ViewOnly;
            qSEditPanel1.OnlyDisplayThisQS(QStoEdit);

            // In view-only mode Save and Revert are disabled, while Cancel and Help stay usable.
            toolStripButton2.Enabled = !ViewOnly;
            toolStripButton3.Enabled = !ViewOnly;
            //Nothing else presently!
        }

        //Indicate if the form only allowed to view, not edit:
        public bool ViewOnly;

        /// <summary>
        /// Signals the form to save and close
        /// </summary>
        public void FormSavingAndClosing()
        {
            // The flag must be set before UpdateObjects, so that no WasEdited event or refresh
            // fires during the save. The panel is told last.
            IsFormSavingAndClosing = true;
            UpdateObjects();
            qSEditPanel1.FormSavingAndClosing();
        }

        //if this form is going to close and save:
        private bool IsFormSavingAndClosing;

        /// <summary>
        /// Updates debug in form, if desired
        /// </summary>
        private void UpdateDebugText()
        {
        }

        /// <summary>
        /// Event for when the form is altered
        /// </summary>
        public event EventHandler WasEdited;

        //A quant setup setup has changed:
        void quantSetupPanel1_WasEdited(object sender, EventArgs e)
        {
            this.OnWasEdited();
        }

        /// <summary>
        /// Triggers the WasEdited event of the form
        /// </summary>
        public void OnWasEdited()
        {
            if (Tag == null) Tag = new Tuple<int, int>(0, 0);
            int A = ((Tuple<int, int>)Tag).Item1;
            A++;
            Tag = new Tuple<int, int>(A, ((Tuple<int, int>)Tag).Item2);
            UpdateDebugText();

            // The form refreshes itself here only when no handler is attached to WasEdited.
            if (this.WasEdited != null) this.WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        /// <summary>
        /// Makes the form edit from the internal copy to save later
        /// </summary>
        private void UpdateObjects()
        {
            // While saving and closing, no edit event is raised.
            if (!IsFormSavingAndClosing) OnWasEdited();
        }


        /// <summary>
        /// Handles the layout
        /// </summary>
        public void LayoutGUI()
        {
            //Nothing at the moment
        }

        #endregion

        #region Properties

        /// <summary>
        /// The quant setup collection being edited, depending on the editing target
        /// </summary>
        public LADRlib.Analysis.ProjectQuantSetups TargetCollection
        {
            get
            {
                switch (EditingTarget)
                {
                    case LADRlib.Misc.Target.Profile: return FormProfile.QuantificationSetups;
                    case LADRlib.Misc.Target.Project: return FormProject.QuantificationSetups;
                }
                // Any target other than Profile or Project throws.
                throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
            }
        }

        #endregion

        #region Form Events


        //Reverts the forms to their original settings:
        private void RevertForm_Click(object sender, EventArgs e)
        {
            RevertForm();
        }


        //Save the form and exit
        private void SaveForm_Click(object sender, EventArgs e)
        {
            // Validation and clearing of secondary corrections happen only for the Project target.
            // A Profile target saves straight away.
            if (EditingTarget == LADRlib.Misc.Target.Project)
            {
                bool errororwarning = false;
                string allproblems = "";
                // This loop checks the panel's collection, while the loop further down changes
                // FormProject's collection.
                foreach (LADRlib.Analysis.QuantSetup S in qSEditPanel1.TargetCollection.QuantSetups)
                {
                    LADRlib.Misc.ValidationResult vr = S.Validate(FormProfile, FormProject, out string msg);
                    // Both Warning and Invalid are collected, and any other result passes
                    // silently.
                    if (vr == LADRlib.Misc.ValidationResult.Warning | vr == LADRlib.Misc.ValidationResult.Error)
                    {
                        // Each entry adds two line breaks: the quoted name on one line, then the
                        // message.
                        allproblems += "\"" + S.UniqueName + "\"" + Environment.NewLine + msg + Environment.NewLine;
                        errororwarning = true;
                    }
                }

                //Prompt if there are problems:
                if (errororwarning)
                {
                    //Limit long lists:
                    if (allproblems.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Length > 20)
                    {
                        // Only the first 1000 characters are kept, and Math.Min keeps Substring in
                        // range for shorter text. For example, 10 problem setups with one-line
                        // messages add 20 line breaks and split into 21 pieces, so the list is
                        // cut. If it is only 800 characters long, it stays whole but still gets
                        // the suffix.
                        allproblems = allproblems.Substring(0, Math.Min(1000, allproblems.Length)) + "...extra entries removed.";
                    }
                    // Any answer other than Yes returns without saving, and the form stays open.
                    if (MessageBox.Show(this,
                        "There are problems with the QS(es) which may produce incorrect results:" + Environment.NewLine + Environment.NewLine +
                        allproblems.Trim() + Environment.NewLine + Environment.NewLine +
                        "Do you want to proceed?", "QS Problem", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
                }

                //Many-to-2nd check:
                foreach (LADRlib.Analysis.QuantSetup QS in FormProject.QuantificationSetups.QuantSetups)
                {
                    // This runs only once problems were accepted or none were found. Setups with
                    // zero secondary RMs get their corrections switched off.
                    if (QS.GetAllSecondaryRMs().Count <= 0)
                    {
                        QS.ApplySecondaryStandardCorrections = false;
                    }
                }

            }
            // FormSavingAndClosing runs before SaveForm, so the flag is set before SaveForm is
            // called.
            FormSavingAndClosing();
            SaveForm();
        }

        //same as last, similiar format here if you want to handle things first:
        private void CancelForm__Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        #endregion
        //Add this to EVERY form for consistency
        #region Form Edit Routines

        /// <summary>
        /// Displays the editor and returns true if the change was saved
        /// </summary>
        /// <param name="WorkingProfile">The parent profile</param>
        /// <param name="WorkingProject">The parent project</param>
        /// <param name="EditingTargetProc"></param>
        /// <param name="QSToEdit">The quant setup to edit or null for new</param>
        /// <param name="ViewOnlyProc">True = only view</param>
        /// <returns>True if the form was saved properly, false if cancelled</returns>
        public static bool EditQS(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, LADRlib.Misc.Target EditingTargetProc, LADRlib.Analysis.QuantSetup QSToEdit, bool ViewOnlyProc)
        {
            QSeditform f = new QSeditform(WorkingProfile, WorkingProject, EditingTargetProc, QSToEdit);
            f.ViewOnly = ViewOnlyProc;
            // Any result other than OK, including closing the window, counts as cancelled. A form
            // shown with ShowDialog is not disposed on close, so it is disposed in both branches.
            if (f.ShowDialog() != DialogResult.OK)
            {
                f.Dispose();
                return false;
            }
            else
            {
                f.Dispose();
                return true;
            }
        }

        #endregion

        #region Form Management

        /// <summary>
        /// Standard dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //A request to help.
        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            // Opens the manual at the page of the quantification setups chapter.
            LorsaNor.Help.Help.ShowPDF(
                        LorsaNor.Help.Help.GetFilePath_Manual(),
                        LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.QuantSetups));
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private QSeditpanel qSEditPanel1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbFormHelp;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.qSEditPanel1 = new LorsaNor.QuantSetups.QSeditpanel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator3,
            this.tsbFormHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = global::LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.CancelForm__Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = global::LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.SaveForm_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = global::LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.RevertForm_Click);
            // 
            // qSEditPanel1
            // 
            this.qSEditPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qSEditPanel1.Location = new System.Drawing.Point(0, 0);
            this.qSEditPanel1.Name = "qSEditPanel1";
            this.qSEditPanel1.Size = new System.Drawing.Size(784, 523);
            this.qSEditPanel1.TabIndex = 9;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Image = global::LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // QSeditform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.qSEditPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "QSeditform";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Quantification Setups";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion


    }
}
