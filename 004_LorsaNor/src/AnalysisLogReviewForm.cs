/*
 * Hosts the analysis log review panel in a form with a bottom toolbar for Cancel, Save, Revert,
 * Help and a debug crash button. The constructor binds the working profile and project and starts
 * auto-save for the analysis log and spikes parts. InitForm then restores the single concordia
 * plot options from CustomFormFields and may pick a starting tab. ClickButtonSave writes those
 * same options back as strings under the same keys before saving. The panel's FormSavingAndClosing
 * is reached from Save, from Cancel and from the FormClosing event.
 */
using LADRlib;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace LorsaNor
{
    public partial class AnalysisLogReviewForm : LorsaNorForm
    {
        /// <summary>
        /// Only forwards to the panel. The three callers are the Save and Cancel handlers and the
        /// FormClosing handler.
        /// </summary>
        public void FormSavingAndClosing()
        {
            analysisLogReviewPanel1.FormSavingAndClosing();
        }

        public AnalysisLogReviewForm(Profile WorkingProfile, Project WorkingProject)
        {
            // Must run first, because the auto-save events and InitForm use controls that are
            // created here.
            InitializeComponent();
            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            // The flags are combined with a bitwise OR, so auto-save covers exactly these two
            // project parts.
            this.SetUpAutoSaveTimer(ProjectParts.AnalysisLog | ProjectParts.Spikes);
            // These two handlers show the "Saving Recovery File..." label while an auto-save runs
            // and hide it again afterwards.
            this.AutoSaveStarted += AnalysisLogReviewForm_AutoSaveStarted;
            this.AutoSaveEnded += AnalysisLogReviewForm_AutoSaveEnded;
        }

        private void AnalysisLogReviewForm_AutoSaveStarted(object sender, EventArgs e)
        {
            this.tslAutoSave.Visible = true;
        }

        private void AnalysisLogReviewForm_AutoSaveEnded(object sender, EventArgs e)
        {
            this.tslAutoSave.Visible = false;
        }


        public override void InitForm()
        {
            // Relies on FormProfile and FormProject, which the constructor sets through
            // EstablishProfileAndProject.
            this.analysisLogReviewPanel1.InitControl(this.FormProfile, this.FormProject);
            // The debug crash button is visible only when LADRlib reports a development version.
            toolStripButton5.Visible = LADRlibSystem.DEVELOPMENT_VERSION;

            int idata;

            // Each stored integer is parsed and then checked with Enum.IsDefined before the cast.
            // A missing or unparsable field, or an undefined value such as 99, leaves the
            // control's current setting unchanged.
            if (LADRlib.Misc.Parsing.TryParseInt(CustomFormFields.Get("SingleConPlot_ConcordiaType"), out idata))
            {
                if (Enum.IsDefined(typeof(AnalysisLog.AnalysisLogReview_UPbPanel.ConcordiaOptions), idata))
                {
                    AnalysisLog.AnalysisLogReview_UPbPanel.ConcordiaOptions concordiaOption = (AnalysisLog.AnalysisLogReview_UPbPanel.ConcordiaOptions)idata;
                    this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.CurrentConcordia = concordiaOption;
                }
            }

            if (LADRlib.Misc.Parsing.TryParseInt(CustomFormFields.Get("SingleConPlot_ErrorDisplayType"), out idata))
            {
                if (Enum.IsDefined(typeof(RadiogenicDating.ConcordiaPlot.ErrorDisplayType), idata))
                {
                    RadiogenicDating.ConcordiaPlot.ErrorDisplayType errorDisplay = (RadiogenicDating.ConcordiaPlot.ErrorDisplayType)idata;
                    this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorDisplay = errorDisplay;
                }
            }

            if (LADRlib.Misc.Parsing.TryParseInt(CustomFormFields.Get("SingleConPlot_ErrorCalcType"), out idata))
            {
                if (Enum.IsDefined(typeof(RadiogenicDating.ConcordiaPlot.ErrorCalcType), idata))
                {
                    RadiogenicDating.ConcordiaPlot.ErrorCalcType errorCalc = (RadiogenicDating.ConcordiaPlot.ErrorCalcType)idata;
                    this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorCalc = errorCalc;
                }
            }

            double ddata;//only used in the following lines

            // Unlike the enum settings, the multiplier has no range check and any parsed double
            // goes straight to the plot.
            if (LADRlib.Misc.Parsing.TryParseDouble(CustomFormFields.Get("SingleConPlot_ErrorMultiplier"), out ddata))
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorMultiplier = ddata;
            }

            // The comparison is an exact string match against "True" and "False", which is what
            // bool.ToString writes in ClickButtonSave. Any other text, such as "true", changes
            // nothing.
            if (CustomFormFields.Get("SingleConPlot_ShowGraduatedPalleteForSingleRatios") == bool.TrueString)
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowGraduatedPalleteForSingleRatios = true;
            }
            else if (CustomFormFields.Get("SingleConPlot_ShowGraduatedPalleteForSingleRatios") == bool.FalseString)
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowGraduatedPalleteForSingleRatios = false;
            }

            if (CustomFormFields.Get("SingleConPlot_ShowStdDevEllipseForBinnedRatios") == bool.TrueString)
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowStdDevEllipseForBinnedRatios = true;
            }
            else if (CustomFormFields.Get("SingleConPlot_ShowStdDevEllipseForBinnedRatios") == bool.FalseString)
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowStdDevEllipseForBinnedRatios = false;
            }

            // The bin count is applied as parsed, with no range check at this point.
            if (LADRlib.Misc.Parsing.TryParseInt(CustomFormFields.Get("SingleConPlot_NumRatioBins"), out idata))
            {
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.NumRatioBins = idata;
            }

            if (LADRlib.Misc.Parsing.TryParseInt(CustomFormFields.Get("SingleConPlot_ShowAgeStandards"), out idata))
            {
                if (Enum.IsDefined(typeof(RadiogenicDating.ConcordiaPlot.AgeStandardDisplay), idata))
                {
                    RadiogenicDating.ConcordiaPlot.AgeStandardDisplay showAgeStandards = (RadiogenicDating.ConcordiaPlot.AgeStandardDisplay)idata;
                    this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowAgeStandards = showAgeStandards;
                }
            }

            // This profile option can only switch ShowRhos on. A false value leaves the plot's
            // existing setting in place.
            if (this.FormProfile.Options.GetOption("Results.UPb.ShowRhos").BooleanValue)
                this.analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowRhos = true;


            //if this project lacks U-Pb results, default to open on the LA panel tab
            int targetTabIndex = -1;
            // The non-short-circuit & evaluates both checks. Tab 0 is chosen only when the project
            // has neither U-Pb dating nor quantification ratios.
            if (!this.FormProject.QuantificationSetups.AnyUPbDating() & !this.FormProject.QuantificationSetups.AnyQuantRatios())
            {
                targetTabIndex = 0;
            }

            if (targetTabIndex >= 0)
            {
                // Writes the target tab into this form's saved settings as the last tab and also
                // selects it now.
                Helpers.AllFormSettings saveSettings = Helpers.AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default);
                Helpers.FormRestoreHelper thisFormSettings = saveSettings.Get(this);
                thisFormSettings.ModifyLastTab(this.analysisLogReviewPanel1.tabControl1, targetTabIndex);
                this.analysisLogReviewPanel1.tabControl1.SelectedIndex = targetTabIndex;
            }
        }

        public override void UpdateGUI()
        {
            this.analysisLogReviewPanel1.UpdateGUI();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // The panel is handled first, then the plot options are stored, quantification results
            // are cleared, and SaveForm runs last.
            this.FormSavingAndClosing();

            int idata;

            // Enum options are stored as their integer values, which is the form InitForm parses
            // and validates on the next open.
            idata = (int)analysisLogReviewPanel1.analysisLogReview_UPbPanel1.CurrentConcordia;
            this.CustomFormFields.Set("SingleConPlot_ConcordiaType", idata.ToString());

            idata = (int)analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorDisplay;
            this.CustomFormFields.Set("SingleConPlot_ErrorDisplayType", idata.ToString());

            idata = (int)analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorCalc;
            this.CustomFormFields.Set("SingleConPlot_ErrorCalcType", idata.ToString());

            double ddata = analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ErrorMultiplier;
            // The "R" format with the invariant culture gives a round-trippable string with a '.'
            // decimal point in any locale, so 2.5 is stored as "2.5".
            this.CustomFormFields.Set("SingleConPlot_ErrorMultiplier", ddata.ToString("R", CultureInfo.InvariantCulture));

            bool bdata = analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowGraduatedPalleteForSingleRatios;
            // bool.ToString yields "True" or "False", matching the exact strings InitForm compares
            // against.
            this.CustomFormFields.Set("SingleConPlot_ShowGraduatedPalleteForSingleRatios", bdata.ToString());

            bdata = analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowStdDevEllipseForBinnedRatios;
            this.CustomFormFields.Set("SingleConPlot_ShowStdDevEllipseForBinnedRatios", bdata.ToString());

            idata = analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.NumRatioBins;
            this.CustomFormFields.Set("SingleConPlot_NumRatioBins", idata.ToString());

            idata = (int)analysisLogReviewPanel1.analysisLogReview_UPbPanel1.concordiaPlot1.ShowAgeStandards;
            this.CustomFormFields.Set("SingleConPlot_ShowAgeStandards", idata.ToString());


            // The project's quantification results are emptied before SaveForm, so the saved
            // project holds none of them.
            FormProject.QuantResults.Clear();

            this.SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            // Cancel also calls the panel's FormSavingAndClosing before CancelForm, but it stores
            // none of the plot options.
            this.FormSavingAndClosing();
            this.CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            // Unlike Save and Cancel, Revert does not call the panel's FormSavingAndClosing.
            this.RevertForm();
        }

        private void AnalysisLogReviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers closes that come from neither toolbar button, such as the window's close box.
            this.FormSavingAndClosing();
        }

        private void ForceCrash_Click(object sender, EventArgs e)
        {
            // Throws on purpose so failure handling can be exercised. The button is shown only in
            // development versions.
            throw new Exception("Debug: Forced form crash.");
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            // Opens the manual PDF at the page listed for the Analysis Log Review chapter.
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.AnalysisLogReview));
        }
    }
}
