/*
 * Hosts the log book editing panel in a dialog with Cancel, Revert, Save and Help buttons along
 * the bottom. The constructor binds the form to a profile and project, then routes the panel's
 * WasEdited event to UpdateGUI so every edit refreshes the panel. The AutoScaleChart flag makes
 * the first UpdateGUI after opening, and the first after a revert, also rescale the panel's chart
 * once. Saving checks the log book against the project data, then clears cached results and hands
 * off to SaveForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib;
using BrightIdeasSoftware;
using LorsaNor.LogBook;
using LADRlib.ActionLog;

namespace LorsaNor
{
    public class LogBookForm : LorsaNorForm
    {
        private System.ComponentModel.IContainer components = null;
        private OLVColumn logBookColumn_Type;
        private OLVColumn olvCol_Type_Background;
        private OLVColumn olvCol_Type_InterferenceStandard;
        private OLVColumn olvCol_Type_Map;
        private OLVColumn logBookColumn_FileTimeStart;
        private OLVColumn logBookColumn_FileTimeEnd;
        private OLVColumn logBookColumn_SampleTimeStart;
        private OLVColumn logBookColumn_SampleTimeEnd;
        private OLVColumn logBookCol_EntryOrigin;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbFormHelp;
        private ToolStrip toolStrip1;
        private LogBookPanel logBookPanel1;

        /// <summary>
        /// Starts true so the first refresh rescales the chart; UpdateGUI clears it after one use,
        /// and Revert sets it again.
        /// </summary>
        private bool AutoScaleChart = true;

        public LogBookForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);

            // This form subscribes to a the logbookpanel1 control with the 
            // WasEdited event so that it sees when the graph changes, and updates
            // the programming based on the graph edits.

            logBookPanel1.WasEdited += SubControl_WasEdited;
        }

        void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            // InitControl is skipped while saved appearance is being restored, and UpdateGUI has
            // the same guard.
            if (LorsaNor.Helpers.AllFormSettingsBootstrap.RestoringAppearance)
                return;

            logBookPanel1.InitControl(FormProfile, FormProject);
        }

        public override void UpdateGUI()
        {
            if (LorsaNor.Helpers.AllFormSettingsBootstrap.RestoringAppearance)
                return;

            logBookPanel1.UpdateGUI();

            if (AutoScaleChart)
            {
                logBookPanel1.AutoScaleChart();
                // Cleared so that later refreshes raised through WasEdited update the panel
                // without rescaling again.
                AutoScaleChart = false;
            }
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // With no data points loaded, both checks are skipped and the save goes straight to
            // clearing caches.
            if (FormProject.ProjectData.NumDataPoints > 0)
            {
                // A false result triggers a warning that entries lie outside the source files'
                // time range. Entries are truncated only after a Yes answer, and any other answer
                // returns without saving.
                if (!FormProject.UpdateLogBookFlags())
                {
                    if (MessageBox.Show(this, "Some Log Book entries fall outside the time range of the source data files."
                        + System.Environment.NewLine + System.Environment.NewLine + "They will be automatically truncated, or removed, if you proceed."
                        + System.Environment.NewLine + System.Environment.NewLine + "Do you want to proceed?", "Log Book Problem",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return;

                    FormProject.TruncateLogBookEntriesToFileEntries();
                }

                // An invalid ledger is reported to the action log as an error, and the method
                // returns before SaveForm.
                if (!FormProject.LogBookLedger.IsLogbookValid())
                {
                    FormProject.AddToActionLog(ErrorLevel.Lv2_Error, "Log book is not valid."
                         + "\n\n" + "Must contain at least one entry, and one calibration standard.");
                    return;
                }
            }


            // Runs whether or not the checks ran, clearing the ledger caches and summed data
            // before SaveForm.
            FormProject.LogBookLedger.ClearCaches();
            FormProject.ClearSummedData();

            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            // Set before RevertForm so that the next UpdateGUI call rescales the chart.
            AutoScaleChart = true;
            RevertForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.LogBook));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the toolbar to the bottom and lets the panel fill the rest, with an 800 by 600
        /// minimum size, centred over the parent and hidden from the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.olvCol_Type_InterferenceStandard = new OLVColumn();
            this.olvCol_Type_Background = new OLVColumn();
            this.olvCol_Type_Map = new OLVColumn();
            this.logBookColumn_SampleTimeStart = new OLVColumn();
            this.logBookColumn_SampleTimeEnd = new OLVColumn();
            this.logBookColumn_FileTimeStart = new OLVColumn();
            this.logBookColumn_FileTimeEnd = new OLVColumn();
            this.logBookCol_EntryOrigin = new OLVColumn();
            this.logBookColumn_Type = new OLVColumn();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbFormHelp = new ToolStripButton();
            this.toolStrip1 = new ToolStrip();
            this.logBookPanel1 = new LogBookPanel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvCol_Type_InterferenceStandard
            // 
            this.olvCol_Type_InterferenceStandard.AspectName = "AspectTypeInterferenceStandard";
            this.olvCol_Type_InterferenceStandard.CellEditUseWholeCell = true;
            this.olvCol_Type_InterferenceStandard.CheckBoxes = true;
            this.olvCol_Type_InterferenceStandard.Groupable = false;
            this.olvCol_Type_InterferenceStandard.IsVisible = false;
            this.olvCol_Type_InterferenceStandard.MaximumWidth = 40;
            this.olvCol_Type_InterferenceStandard.MinimumWidth = 10;
            this.olvCol_Type_InterferenceStandard.Searchable = false;
            this.olvCol_Type_InterferenceStandard.ShowTextInHeader = false;
            this.olvCol_Type_InterferenceStandard.Sortable = false;
            this.olvCol_Type_InterferenceStandard.Text = "I";
            this.olvCol_Type_InterferenceStandard.Width = 40;
            // 
            // olvCol_Type_Background
            // 
            this.olvCol_Type_Background.AspectName = "AspectTypeBackground";
            this.olvCol_Type_Background.CellEditUseWholeCell = true;
            this.olvCol_Type_Background.CheckBoxes = true;
            this.olvCol_Type_Background.Groupable = false;
            this.olvCol_Type_Background.IsVisible = false;
            this.olvCol_Type_Background.MaximumWidth = 40;
            this.olvCol_Type_Background.MinimumWidth = 10;
            this.olvCol_Type_Background.Searchable = false;
            this.olvCol_Type_Background.ShowTextInHeader = false;
            this.olvCol_Type_Background.Sortable = false;
            this.olvCol_Type_Background.Text = "G";
            this.olvCol_Type_Background.Width = 40;
            // 
            // olvCol_Type_Map
            // 
            this.olvCol_Type_Map.AspectName = "AspectTypeMap";
            this.olvCol_Type_Map.CellEditUseWholeCell = true;
            this.olvCol_Type_Map.CheckBoxes = true;
            this.olvCol_Type_Map.Groupable = false;
            this.olvCol_Type_Map.IsVisible = false;
            this.olvCol_Type_Map.MaximumWidth = 40;
            this.olvCol_Type_Map.MinimumWidth = 10;
            this.olvCol_Type_Map.Searchable = false;
            this.olvCol_Type_Map.ShowTextInHeader = false;
            this.olvCol_Type_Map.Sortable = false;
            this.olvCol_Type_Map.Text = "M";
            this.olvCol_Type_Map.Width = 40;
            // 
            // logBookColumn_SampleTimeStart
            // 
            this.logBookColumn_SampleTimeStart.AspectName = "SampleSpan.StartTime";
            this.logBookColumn_SampleTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeStart.Groupable = false;
            this.logBookColumn_SampleTimeStart.IsVisible = false;
            this.logBookColumn_SampleTimeStart.MinimumWidth = 10;
            this.logBookColumn_SampleTimeStart.Sortable = false;
            this.logBookColumn_SampleTimeStart.Text = "Sample Start (s)";
            this.logBookColumn_SampleTimeStart.UseFiltering = false;
            this.logBookColumn_SampleTimeStart.Width = 100;
            // 
            // logBookColumn_SampleTimeEnd
            // 
            this.logBookColumn_SampleTimeEnd.AspectName = "SampleSpan.EndTime";
            this.logBookColumn_SampleTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeEnd.Groupable = false;
            this.logBookColumn_SampleTimeEnd.IsVisible = false;
            this.logBookColumn_SampleTimeEnd.MinimumWidth = 10;
            this.logBookColumn_SampleTimeEnd.Sortable = false;
            this.logBookColumn_SampleTimeEnd.Text = "Sample End (s)";
            this.logBookColumn_SampleTimeEnd.UseFiltering = false;
            this.logBookColumn_SampleTimeEnd.Width = 100;
            // 
            // logBookColumn_FileTimeStart
            // 
            this.logBookColumn_FileTimeStart.AspectName = "SourceFileSpan.StartTime";
            this.logBookColumn_FileTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeStart.Groupable = false;
            this.logBookColumn_FileTimeStart.IsEditable = false;
            this.logBookColumn_FileTimeStart.IsVisible = false;
            this.logBookColumn_FileTimeStart.MinimumWidth = 10;
            this.logBookColumn_FileTimeStart.Sortable = false;
            this.logBookColumn_FileTimeStart.Text = "File Start (s)";
            this.logBookColumn_FileTimeStart.UseFiltering = false;
            this.logBookColumn_FileTimeStart.Width = 100;
            // 
            // logBookColumn_FileTimeEnd
            // 
            this.logBookColumn_FileTimeEnd.AspectName = "SourceFileSpan.EndTime";
            this.logBookColumn_FileTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeEnd.Groupable = false;
            this.logBookColumn_FileTimeEnd.IsEditable = false;
            this.logBookColumn_FileTimeEnd.IsVisible = false;
            this.logBookColumn_FileTimeEnd.MinimumWidth = 10;
            this.logBookColumn_FileTimeEnd.Sortable = false;
            this.logBookColumn_FileTimeEnd.Text = "File End (s)";
            this.logBookColumn_FileTimeEnd.UseFiltering = false;
            this.logBookColumn_FileTimeEnd.Width = 100;
            // 
            // logBookCol_EntryOrigin
            // 
            this.logBookCol_EntryOrigin.IsEditable = false;
            this.logBookCol_EntryOrigin.IsVisible = false;
            this.logBookCol_EntryOrigin.MinimumWidth = 10;
            this.logBookCol_EntryOrigin.Text = "Entry Origin";
            this.logBookCol_EntryOrigin.Width = 80;
            // 
            // logBookColumn_Type
            // 
            this.logBookColumn_Type.AspectName = "MasterLogBookEntryType";
            this.logBookColumn_Type.CellEditUseWholeCell = true;
            this.logBookColumn_Type.Groupable = false;
            this.logBookColumn_Type.ImageAspectName = "AspectLogBookTypeIndex";
            this.logBookColumn_Type.IsVisible = false;
            this.logBookColumn_Type.MinimumWidth = 10;
            this.logBookColumn_Type.Sortable = false;
            this.logBookColumn_Type.Text = "Type";
            this.logBookColumn_Type.UseFiltering = false;
            this.logBookColumn_Type.Width = 100;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.ClickButtonCancel);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.ClickButtonRevert);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.ClickButtonSave);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Alignment = ToolStripItemAlignment.Right;
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Image = LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton2,
            this.toolStripSeparator10,
            this.toolStripSeparator3,
            this.tsbFormHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // logBookPanel1
            // 
            this.logBookPanel1.Dock = DockStyle.Fill;
            this.logBookPanel1.Location = new System.Drawing.Point(0, 0);
            this.logBookPanel1.Name = "logBookPanel1";
            this.logBookPanel1.Size = new System.Drawing.Size(784, 523);
            this.logBookPanel1.TabIndex = 8;
            // 
            // LogBookForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.logBookPanel1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "LogBookForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Log Book";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
