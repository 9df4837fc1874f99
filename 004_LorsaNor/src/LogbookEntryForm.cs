/*
 * A dialog that edits one logbook entry's sample type and reference material (RM) name. The
 * constructor stores the project and entry, fills the RM combo, picks an initial RM and records
 * the entry's original type and RM name. The six toggle buttons change only a pending type field
 * and redraw through UpdateGUI. Save writes the pending type and combo choice back to the entry;
 * Cancel writes the recorded originals back. Both then close the form, and when only one RM can
 * apply the form saves itself on Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LorsaNor.Helpers;

namespace LorsaNor
{
    public class LogbookEntryForm : Form
    {
        /// <summary>
        /// Set to true only on the cancel path, which also runs on Escape. It stays false when the
        /// form closes through Save or auto-save.
        /// </summary>
        public bool Cancelled = false;
        /// <summary>
        /// Snapshot of the entry's type taken in the constructor. The cancel path writes it back.
        /// </summary>
        LADRlib.LogBook.SampleType OriginalSampleType;
        /// <summary>
        /// The pending choice, seeded from the constructor's _NewSampleType rather than from the
        /// entry. It reaches the entry only through btnSave_Click.
        /// </summary>
        LADRlib.LogBook.SampleType CurrentlySelectedSampleType;
        LADRlib.LogBook.LogBookEntry WorkingRowSample;
        LADRlib.Project WorkingProject;
        /// <summary>
        /// Set only in the constructor's single-RM branch, and read on Load.
        /// </summary>
        bool AutoSave;
        string OriginalSRMName = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboSRM;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox btnCalStd;
        private System.Windows.Forms.CheckBox btnSecStd;
        private System.Windows.Forms.CheckBox btnUnk;
        private System.Windows.Forms.CheckBox btnInt;
        private System.Windows.Forms.CheckBox btnBkg;
        private System.Windows.Forms.CheckBox btnMap;

        #region Form Events

        /// <summary>
        /// InitializeComponent must run first, because centering and combo setup use the controls
        /// it creates. UpdateGUI runs last, so the toggles and the Save state match the combo that
        /// was just set.
        /// </summary>
        public LogbookEntryForm(LADRlib.Project _WorkingProject, LADRlib.LogBook.LogBookEntry _WorkingRowSample, LADRlib.LogBook.SampleType _NewSampleType, System.Windows.Forms.Form Parent)
        {
            this.WorkingProject = _WorkingProject;
            this.WorkingRowSample = _WorkingRowSample;
            this.InitializeComponent();

            //center on calling form
            LorsaNor.Helpers.GUIHelpers.CenterFormOnParent(this, Parent);
            CurrentlySelectedSampleType = _NewSampleType;
            
            GUIHelpers.InitSRMCombo(this.cboSRM, _WorkingProject.StandardReferenceMaterials);

            // For example, an entry with no RM name in a project with exactly one RM gets that RM
            // preselected and AutoSave turned on. With zero or two or more RMs, the entry's own
            // name, possibly empty, is passed to the combo instead.
            if (String.IsNullOrEmpty(WorkingRowSample.SRMName) && (_WorkingProject.StandardReferenceMaterials.StandardReferenceMaterials.Count == 1))
            {
                GUIHelpers.SetSRMComboFromSRM(this.cboSRM, _WorkingProject.StandardReferenceMaterials.StandardReferenceMaterials[0].UniqueName, _WorkingProject.StandardReferenceMaterials);
                this.AutoSave = true;
            }
            else
            {
                GUIHelpers.SetSRMComboFromSRM(this.cboSRM, WorkingRowSample.SRMName, _WorkingProject.StandardReferenceMaterials);
            }

            OriginalSampleType = WorkingRowSample.MasterLogBookEntryType;
            OriginalSRMName = WorkingRowSample.SRMName;
            UpdateGUI();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Writes the snapshots from the constructor back to the entry before closing.
            WorkingRowSample.MasterLogBookEntryType = OriginalSampleType;
            WorkingRowSample.SRMName= OriginalSRMName;
            UpdateGUI();
            this.Refresh();
            this.Cancelled = true;
            this.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.WorkingRowSample != null)
            {
                // The RM name is read from the combo even for types whose combo UpdateGUI
                // disables.
                this.WorkingRowSample.MasterLogBookEntryType = CurrentlySelectedSampleType;
                this.WorkingRowSample.SRMName = GUIHelpers.GetSRMFromCombo(this.cboSRM, WorkingProject.StandardReferenceMaterials);

                // A null or empty sample name falls back to the RM name just written, which may
                // itself be empty.
                if ((this.WorkingRowSample.SampleName == null) | (this.WorkingRowSample.SampleName == ""))
                {
                    this.WorkingRowSample.SampleName = this.WorkingRowSample.SRMName;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Wired to cboSRM's SelectedIndexChanged, so choosing an RM re-checks whether Save may be
        /// enabled.
        /// </summary>
        private void cboSample_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        #endregion

        #region Functions

        private void SelectButton(CheckBox TheButton)
        {
            TheButton.Checked = true;
            TheButton.CheckState = CheckState.Checked;
        }

        private void DeselectButton(CheckBox TheButton)
        {
            TheButton.Checked = false;
            TheButton.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Clears all six toggles and then checks the one matching the pending type. A value not
        /// listed in the switch leaves none checked.
        /// </summary>
        public void UpdateGUI()
        {
            DeselectButton(btnUnk);
            DeselectButton(btnMap);
            DeselectButton(btnBkg);
            DeselectButton(btnCalStd);
            DeselectButton(btnInt);
            DeselectButton(btnSecStd);

            switch (CurrentlySelectedSampleType)
            {
                case LADRlib.LogBook.SampleType.Unknown:
                    SelectButton(btnUnk);
                    break;

                case LADRlib.LogBook.SampleType.Map:
                    SelectButton(btnMap);
                    break;

                case LADRlib.LogBook.SampleType.Background:
                    SelectButton(btnBkg);
                    break;

                case LADRlib.LogBook.SampleType.CalibrationStandard:
                    SelectButton(btnCalStd);
                    break;

                case LADRlib.LogBook.SampleType.InterferenceStandard:
                    SelectButton(btnInt);
                    break;

                case LADRlib.LogBook.SampleType.SecondaryReferenceMaterial:
                    SelectButton(btnSecStd);
                    break;
            }

            // The three standard types need an RM, so Save stays disabled while the combo text is
            // empty. Every other type disables the combo and always allows Save.
            switch (this.CurrentlySelectedSampleType)
            {
                case LADRlib.LogBook.SampleType.SecondaryReferenceMaterial:
                case LADRlib.LogBook.SampleType.InterferenceStandard:
                case LADRlib.LogBook.SampleType.CalibrationStandard:
                    this.cboSRM.Enabled = true;
                    if (String.IsNullOrEmpty(this.cboSRM.Text))
                    {
                        this.tsbSave.Enabled = false;
                    }
                    else
                    {
                        this.tsbSave.Enabled = true;
                    }
                    break;

                case LADRlib.LogBook.SampleType.Unknown:
                case LADRlib.LogBook.SampleType.Background:
                case LADRlib.LogBook.SampleType.Map:
                default:
                    this.cboSRM.Enabled = false;
                    this.tsbSave.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Escape always cancels. Enter saves only while Save is enabled; otherwise it falls
        /// through to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                btnCancel_Click(null, EventArgs.Empty);
                return true;
            }
            if (keyData == Keys.Return)
            {
                if (this.tsbSave.Enabled)
                {
                    btnSave_Click(null, EventArgs.Empty);
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        #endregion

        /// <summary>
        /// Load runs after the constructor has decided AutoSave. The entry is therefore written and
        /// Close is called before the user can change anything.
        /// </summary>
        private void LogbookEntryForm_Load(object sender, EventArgs e)
        {
            if (this.AutoSave)
            {
                btnSave_Click(null,EventArgs.Empty);
            }
        }

        /// <summary>
        /// A CheckBox with button appearance flips its own Checked state before Click fires.
        /// UpdateGUI then restores it, so clicking the already selected toggle leaves it checked.
        /// The five handlers below follow the same pattern.
        /// </summary>
        private void btnCalStd_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.CalibrationStandard;
            UpdateGUI();
        }

        private void btnSecStd_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.SecondaryReferenceMaterial;
            UpdateGUI();
        }

        private void btnUnk_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.Unknown;
            UpdateGUI();
        }

        private void btnInt_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.InterferenceStandard;
            UpdateGUI();
        }

        private void btnBkg_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.Background;
            UpdateGUI();
        }

        private void btnMap_Click(object sender, EventArgs e)
        {
            CurrentlySelectedSampleType = LADRlib.LogBook.SampleType.Map;
            UpdateGUI();
        }

        #region Designer

        /// <summary>
        /// Disposing the components container also disposes toolTip1, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cboSRM is a DropDownList, so its Text is either empty or one of its items. ControlBox is
        /// false, so the form has no close box; Cancel, Save, Escape and Enter are the ways to
        /// close it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.cboSRM = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCalStd = new System.Windows.Forms.CheckBox();
            this.btnSecStd = new System.Windows.Forms.CheckBox();
            this.btnUnk = new System.Windows.Forms.CheckBox();
            this.btnInt = new System.Windows.Forms.CheckBox();
            this.btnBkg = new System.Windows.Forms.CheckBox();
            this.btnMap = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sample Type:";
            // 
            // cboSRM
            // 
            this.cboSRM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSRM.FormattingEnabled = true;
            this.cboSRM.Location = new System.Drawing.Point(100, 45);
            this.cboSRM.Name = "cboSRM";
            this.cboSRM.Size = new System.Drawing.Size(198, 21);
            this.cboSRM.TabIndex = 3;
            this.cboSRM.SelectedIndexChanged += new System.EventHandler(this.cboSample_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "RM:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCancel,
            this.toolStripSeparator1,
            this.tsbSave,
            this.toolStripSeparator10});
            this.toolStrip1.Location = new System.Drawing.Point(0, 111);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(314, 39);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbCancel
            // 
            this.tsbCancel.AutoToolTip = false;
            this.tsbCancel.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.tsbCancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.Size = new System.Drawing.Size(79, 36);
            this.tsbCancel.Text = "Cancel";
            this.tsbCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbSave
            // 
            this.tsbSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbSave.AutoToolTip = false;
            this.tsbSave.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.tsbSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(67, 36);
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // btnCalStd
            // 
            this.btnCalStd.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnCalStd.Image = LorsaNor_Icons_v1.SampleType_CalibrationStandard_16;
            this.btnCalStd.Location = new System.Drawing.Point(100, 13);
            this.btnCalStd.Name = "btnCalStd";
            this.btnCalStd.Size = new System.Drawing.Size(28, 23);
            this.btnCalStd.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btnCalStd, "Calibration Standard");
            this.btnCalStd.UseVisualStyleBackColor = true;
            this.btnCalStd.Click += new System.EventHandler(this.btnCalStd_Click);
            // 
            // btnSecStd
            // 
            this.btnSecStd.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnSecStd.Image = LorsaNor_Icons_v1.SampleType_SecondaryStandard_16;
            this.btnSecStd.Location = new System.Drawing.Point(134, 13);
            this.btnSecStd.Name = "btnSecStd";
            this.btnSecStd.Size = new System.Drawing.Size(28, 23);
            this.btnSecStd.TabIndex = 10;
            this.toolTip1.SetToolTip(this.btnSecStd, "Secondary Standard");
            this.btnSecStd.UseVisualStyleBackColor = true;
            this.btnSecStd.Click += new System.EventHandler(this.btnSecStd_Click);
            // 
            // btnUnk
            // 
            this.btnUnk.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnUnk.Image = LorsaNor_Icons_v1.SampleType_Unknown_16;
            this.btnUnk.Location = new System.Drawing.Point(168, 13);
            this.btnUnk.Name = "btnUnk";
            this.btnUnk.Size = new System.Drawing.Size(28, 23);
            this.btnUnk.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btnUnk, "Unknown");
            this.btnUnk.UseVisualStyleBackColor = true;
            this.btnUnk.Click += new System.EventHandler(this.btnUnk_Click);
            // 
            // btnInt
            // 
            this.btnInt.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnInt.Image = LorsaNor_Icons_v1.SampleType_InterferenceStandard_16;
            this.btnInt.Location = new System.Drawing.Point(202, 13);
            this.btnInt.Name = "btnInt";
            this.btnInt.Size = new System.Drawing.Size(28, 23);
            this.btnInt.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btnInt, "Interference Standard");
            this.btnInt.UseVisualStyleBackColor = true;
            this.btnInt.Click += new System.EventHandler(this.btnInt_Click);
            // 
            // btnBkg
            // 
            this.btnBkg.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnBkg.Image = LorsaNor_Icons_v1.SampleType_Background_16;
            this.btnBkg.Location = new System.Drawing.Point(236, 13);
            this.btnBkg.Name = "btnBkg";
            this.btnBkg.Size = new System.Drawing.Size(28, 23);
            this.btnBkg.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnBkg, "Gas Blank");
            this.btnBkg.UseVisualStyleBackColor = true;
            this.btnBkg.Click += new System.EventHandler(this.btnBkg_Click);
            // 
            // btnMap
            // 
            this.btnMap.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnMap.Image = LorsaNor_Icons_v1.SampleType_Map_16;
            this.btnMap.Location = new System.Drawing.Point(270, 13);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new System.Drawing.Size(28, 23);
            this.btnMap.TabIndex = 14;
            this.toolTip1.SetToolTip(this.btnMap, "Map");
            this.btnMap.UseVisualStyleBackColor = true;
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // LogbookEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 150);
            this.ControlBox = false;
            this.Controls.Add(this.btnMap);
            this.Controls.Add(this.btnBkg);
            this.Controls.Add(this.btnInt);
            this.Controls.Add(this.btnUnk);
            this.Controls.Add(this.btnSecStd);
            this.Controls.Add(this.btnCalStd);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.cboSRM);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximumSize = new System.Drawing.Size(330, 188);
            this.MinimumSize = new System.Drawing.Size(330, 188);
            this.Name = "LogbookEntryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logbook Entry";
            this.Load += new System.EventHandler(this.LogbookEntryForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
