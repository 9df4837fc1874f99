/*
 * Shows a project's gas-blank backgrounds in three tabs (time intervals, statistics, models) and
 * keeps only the selected tab's control live. On opening, and again on every tab switch, the
 * selected tab's control is initialized and then refreshed through UpdateGUI. A tab switch also
 * saves the review panel's view and, if working time periods were edited, clears every background
 * model before the new tab loads. The bottom tool strip sends Save, Revert and Cancel to the base
 * form's methods and opens the manual at the gas-blank chapter.
 */
using System;
using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.Backgrounds
{
    public partial class BackgroundsForm : LorsaNorForm
    {
        public BackgroundsForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            // This has to run before the background count check below, because that check reads
            // FormProject.
            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            // display the time intervals tab initially if there is no background model loaded
            if (this.FormProject.Backgrounds.BackgroundList.Count <= 0)
            {
                int iTime = this.BF_tabControl1.TabPages.IndexOf(tpTimeIntervals);
                // IndexOf returns -1 if the page is not in the control, so this bounds check keeps
                // an invalid index out of the saved last-tab setting.
                if (iTime >= 0 && iTime <= (this.BF_tabControl1.TabCount - 1))
                    AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this).ModifyLastTab(this.BF_tabControl1, iTime);
            }
        }


        #region INITIALIZATION


        public override void InitForm()
        {
            // Tab indices follow the order the designer adds the pages: 0 is Time Intervals and 2
            // is Gas Blank Models. For example, with no working time spans the form opens on Time
            // Intervals. With spans present but BackgroundsOK false it opens on Gas Blank Models,
            // and -1 keeps whatever tab was restored.
            int jCase = -1;

            if (this.FormProject.Backgrounds.WorkingTimeSpans.Count <= 0)
            {
                jCase = 0;
            }
            else
            {
                string strError;
                if (!(this.FormProject.BackgroundsOK(out strError)))
                {
                    //user has not run the models yet
                    jCase = 2;
                }
            }

            if (jCase >= 0)
            {
                // The choice is written to the saved settings as well as applied, so the forced
                // tab is remembered the next time the form opens.
                AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this).ModifyLastTab(this.BF_tabControl1, jCase);
                this.BF_tabControl1.SelectedIndex = jCase;
            }

            this.InitTabPage();
        }

        private void InitTabPage()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return; //This gets around an oddity where the tab control doesn't show all the
            //available tabs the first time this is called in this subroutine, but all the tabs
            //show if user opens the form a second time.  Ignoring it saves memory.

            this.backgroundReviewPanel1.SaveView();
            // Only the visible tab's control is initialized here; the other tabs are initialized
            // when they are selected.
            if (this.BF_tabControl1.SelectedTab == this.tpTimeIntervals)
            {
                this.backgroundsPanelTimespans1.InitPanel(this.FormProfile, this.FormProject);
            }
            else if (this.BF_tabControl1.SelectedTab == this.tpStatisticsTable)
            {
                this.backgroundStatisticsTable1.InitControl(this.FormProfile, this.FormProject);
            }
            else if (this.BF_tabControl1.SelectedTab == this.tpGasBlankModels)
            {
                this.backgroundReviewPanel1.InitControl(this.FormProfile, this.FormProject);
            }
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.backgroundReviewPanel1.SaveView();

            // The flag is reset after clearing so that one edit clears the backgrounds only once,
            // and not on every later tab switch.
            if (this.backgroundsPanelTimespans1.WorkingTimePeriodsEdited)
            {
                this.FormProject.Backgrounds.ClearAllBackgrounds("Working timeperiods were changed. Automatic gas blank models require regeneration.");
                this.backgroundsPanelTimespans1.WorkingTimePeriodsEdited = false;
            }


            // The new tab is recorded first, then initialized, and only after that refreshed,
            // because UpdateGUI works on controls that InitTabPage has already set up.
            AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this).ModifyLastTab(this.BF_tabControl1, this.BF_tabControl1.SelectedIndex);
            this.InitTabPage();
            this.UpdateGUI();
        }

        #region UPDATEGUI
        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            if (this.BF_tabControl1.SelectedTab == this.tpTimeIntervals)
            {
                this.backgroundsPanelTimespans1.UpdateGUI();
            }
            else if (this.BF_tabControl1.SelectedTab == this.tpStatisticsTable)
            {
                // The statistics tab has no update method of its own, so its tables are rebuilt
                // from scratch each time.
                this.backgroundStatisticsTable1.BuildTables();
            }
            else if (this.BF_tabControl1.SelectedTab == this.tpGasBlankModels)
            {
                this.backgroundReviewPanel1.UpdateGUI();
            }
        }

        #endregion

        /// <summary>
        /// Wired to the Save button.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.SaveForm();
        }

        /// <summary>
        /// Wired to the Revert button.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.RevertForm();
        }

        /// <summary>
        /// Wired to the Cancel button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.CancelForm();
        }

        private void BackgroundsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the review panel's view on close, as a tab switch does.
            this.backgroundReviewPanel1.SaveView();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.GasBlanks));
        }
    }
}
