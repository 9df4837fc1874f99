/*
 * A Windows Forms user control for reviewing a project's analysis log. It shows a list of analysis
 * log entries beside a navigator and three tabs: a traces chart, a U-Pb panel and a quant-ratio
 * panel. The shared state is the panel's own selection list. Each handler (list selection,
 * navigator, chart highlight edits, child panel edits and toolbar actions) rewrites that list and
 * then calls OnWasEdited, which either notifies the host or calls UpdateGUI. UpdateGUI pushes the
 * selection out to the chart, the list and the child panels, and detaches its own handlers while
 * it does so. InitControl must supply the profile and project first, and FormSavingAndClosing
 * switches most later calls into early returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Processing.Spikes;
using LorsaNor.Helpers;

namespace LorsaNor.AnalysisLog
{
    public class AnalysisLogReviewPanel : UserControl
    {
        /// <summary>
        /// Set only by InitControl. Most handlers dereference WorkingProject directly, so they
        /// assume InitControl has run; UpdateGUI alone checks it for null and hides the panel.
        /// </summary>
        private Profile WorkingProfile;
        private Project WorkingProject;
        /// <summary>
        /// Once set by FormSavingAndClosing, OnWasEdited, InitControl, UpdateGUI, the child-panel
        /// handler and the tab handler all return at once. Nothing in this class clears it again.
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        /// <summary>
        /// Starts from the profile option and is forced off when the project has no U-Pb dating
        /// setup. While on, each UpdateGUI with exactly one selected entry recomputes that entry's
        /// results.
        /// </summary>
        private bool ShowLiveResults = true;
        
        /// <summary>
        /// The panel's selection, kept apart from the list control. UpdateGUI copies it onto the
        /// list, not the other way round. Its order matters: the selection-change check compares it
        /// position by position, the last element is scrolled into view, and fill-down sorts it in
        /// place.
        /// </summary>
        private List<AnalysisLogEntry> PanelState_CurrentlySelectedObjects = new List<AnalysisLogEntry>();
        /// <summary>
        /// When true and exactly one entry is selected, a highlight drawn on the traces chart
        /// becomes an extra integration period of that entry instead of a new entry. UpdateGUI
        /// clears it whenever the selection count is not one, and most edit handlers clear it too.
        /// </summary>
        private bool PanelState_AddingMultipleTimeperiods = false;
        /// <summary>
        /// Created in the field initializer, which runs before the constructor body, so the
        /// constructor can already take its column definitions before InitControl is called.
        /// </summary>
        private AnalysisLogColumns AnalysisLogColumns = new AnalysisLogColumns();

        /// <summary>
        /// When the host subscribes, the panel leaves redrawing to the host and does not call
        /// UpdateGUI itself.
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Every state change ends here. With no subscriber, a change such as a new list selection
        /// goes straight into UpdateGUI; with a subscriber, only the event is raised.
        /// </summary>
        public void OnWasEdited()
        {
            if (IsFormSavingAndClosing)
                return;

            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }

        /// <summary>
        /// Sets the flag that makes later edits and refreshes return early. It then passes the
        /// shutdown call on to the navigator, the traces chart and both child panels.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();

            analysisLogNavigator1.FormSavingAndClosing();
            this.dcTraces.simpleDataChart.FormSavingAndClosing();
            this.analysisLogReview_UPbPanel1.FormSavingAndClosing();
            this.analysisLogReview_QuantRatioPanel1.FormSavingAndClosing();
        }

        /// <summary>
        /// Binds the panel to a profile and project and gives the same pair to every child control.
        /// It restores the last viewed analysis log entry as the selection, or else places the
        /// navigator on the last viewed logbook sample with nothing selected. It does not redraw.
        /// The list, navigator, chart and child-panel handlers are attached only at the end of
        /// UpdateGUI, so those events are ignored until UpdateGUI has run once past its visibility
        /// checks.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing)
                return;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            // Live results are a profile option, and the next check overrides it: a project with
            // no U-Pb dating setup never shows them.
            this.ShowLiveResults = WorkingProfile.Options.GetOption("Profile.LiveResults.Enabled").BooleanValue;
            if (!WorkingProject.QuantificationSetups.AnyUPbDating())
                this.ShowLiveResults = false;
            
            analysisLogNavigator1.InitControl(WorkingProfile, WorkingProject, null);
            dcTraces.InitControl(WorkingProfile, WorkingProject);
            // The chart is given the ledger's sample time periods as its allowed highlight
            // periods.
            dcTraces.simpleDataChart.AllowedHighlightTimeperiods = WorkingProject.LogBookLedger.GetSampleTimePeriods();
            analysisLogReview_UPbPanel1.InitControl(WorkingProfile, WorkingProject);
            analysisLogReview_QuantRatioPanel1.InitControl(WorkingProfile, WorkingProject);
            AnalysisLogColumns.InitControl(WorkingProfile, WorkingProject);


            // Cleared first so that calling InitControl again with another project keeps no
            // entries from the previous one.
            PanelState_CurrentlySelectedObjects.Clear();
            if (WorkingProject.AnalysisLog.LastViewedAnalysisLogEntry != null)
                PanelState_CurrentlySelectedObjects.Add(WorkingProject.AnalysisLog.LastViewedAnalysisLogEntry);
            else if (WorkingProject.LogBookLedger.LastViewedLogBookSample != null)
                this.analysisLogNavigator1.CurrentLogBookObject = WorkingProject.LogBookLedger.LastViewedLogBookSample;

            // The same helper prepares both spike drop-downs: one for whole-project actions and
            // one for actions on the selection.
            GUIHelpers.SetUpSpikeDropDownSignals(this.tsddbSpikeControl, WorkingProject);
            GUIHelpers.SetUpSpikeDropDownSignals(this.tsddbSpikeControl_Selection, WorkingProject);
        }

        /// <summary>
        /// Detaches first because UpdateGUI calls this on every refresh. Adding the handlers a
        /// second time would make each event run its handler twice.
        /// </summary>
        private void WireUpdateEventHandlers()
        {
            UnWireUpdateEventHandlers();
            folvAnalysisLog.SelectionChanged += folvAnalysisLog_SelectionChanged;
            analysisLogNavigator1.WasEdited += AnalysisLogNavigator1_WasEdited;
            dcTraces.simpleDataChart.HighlightTimeperiodChanged += dcTraces_HighlightTimeperiodChanged;
            analysisLogReview_UPbPanel1.WasEdited += AnalysisLogReview_ChildPanel_WasEdited;
            analysisLogReview_QuantRatioPanel1.WasEdited += AnalysisLogReview_ChildPanel_WasEdited;
        }

        /// <summary>
        /// Used at the start of UpdateGUI so that its own calls to SetObjects, SelectedObjects and
        /// the chart and child panels do not re-enter these handlers and loop back into
        /// OnWasEdited.
        /// </summary>
        private void UnWireUpdateEventHandlers()
        {
            folvAnalysisLog.SelectionChanged -= folvAnalysisLog_SelectionChanged;
            analysisLogNavigator1.WasEdited -= AnalysisLogNavigator1_WasEdited;
            dcTraces.simpleDataChart.HighlightTimeperiodChanged -= dcTraces_HighlightTimeperiodChanged;
            analysisLogReview_UPbPanel1.WasEdited -= AnalysisLogReview_ChildPanel_WasEdited;
            analysisLogReview_QuantRatioPanel1.WasEdited -= AnalysisLogReview_ChildPanel_WasEdited;
        }

        /// <summary>
        /// Rebuilds the whole panel from the selection: live results, toolbar state, navigator,
        /// active quant setup, chart highlights and zoom, list contents, tab states and child
        /// panels, then refreshes only the visible tab.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;

            LayoutGUI();

            // Nothing is refreshed unless the control sits on a form that is neither disposed nor
            // disposing.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            // The panel stays hidden until there is a project, it has logbook entries, and it has
            // at least one quant setup.
            if (WorkingProject == null)
            {
                this.Visible = false;
                return;
            }

            if (WorkingProject.LogBookLedger.Log.Count <= 0)
            {
                this.Visible = false;
                return;
            }

            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0)
            {
                this.Visible = false;
                return;
            }

            this.Visible = true;

            UnWireUpdateEventHandlers();

            // Set only for exactly one selected entry. With zero or several, live results, the
            // active quant setup and the child panels' current object are all left without an
            // entry.
            AnalysisLogEntry CurrentAnalysisObject = null;
            if (PanelState_CurrentlySelectedObjects.Count == 1)
                CurrentAnalysisObject = PanelState_CurrentlySelectedObjects[0];

            //Live Results
            if (ShowLiveResults && CurrentAnalysisObject != null)
            {
                // Results are reinitialised before the selected entry is computed. If computing
                // throws, they are reinitialised again so no partial results are shown, and the
                // exception goes no further.
                try
                {
                    WorkingProject.QuantResults.InitialiseResults(null, WorkingProject);
                    WorkingProject.ComputeAnalysisObject(CurrentAnalysisObject);
                }
                catch (Exception)
                {
                    WorkingProject.QuantResults.InitialiseResults(null, WorkingProject);
                }
            }

            //Spike Controls
            if (!LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.SignalsDisabled(WorkingProject))
                tsddbSpikeControl_Selection.Enabled = PanelState_CurrentlySelectedObjects.Count > 0;

            //Multi Integration
            if (PanelState_CurrentlySelectedObjects.Count != 1)
                PanelState_AddingMultipleTimeperiods = false;

            // The button's checked state and icon always follow the flag, which was already
            // cleared above for any selection that is not a single entry.
            if (PanelState_AddingMultipleTimeperiods)
            {
                tsbMultiIntegration.Checked = true;
                tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelect_32;
            }
            else
            {
                tsbMultiIntegration.Checked = false;
                tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelectDisabled_32;
            }

            //Navigator
            if (PanelState_CurrentlySelectedObjects.Count > 0)
                analysisLogNavigator1.CurrentAnalysisObject = PanelState_CurrentlySelectedObjects[0];
            // The navigator shows the first selected entry. With an empty selection it keeps its
            // current position, which the zoom step below then uses.
            analysisLogNavigator1.UpdateGUI();

            //Active Quant Setup
            if (CurrentAnalysisObject != null)
            {
                // An empty quant setup name leaves the chart's normalisation unchanged, but the
                // child panels still receive the empty name.
                if (!string.IsNullOrEmpty(CurrentAnalysisObject.QuantSetupName))
                    dcTraces.simpleDataChart.SetNormDataQS(CurrentAnalysisObject.QuantSetupName);
                analysisLogReview_UPbPanel1.SetActiveQS(CurrentAnalysisObject.QuantSetupName);
                analysisLogReview_QuantRatioPanel1.ActiveQSName = CurrentAnalysisObject.QuantSetupName;
            }

            //Traces Chart
            dcTraces.simpleDataChart.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
            // Only a single entry shows its integration periods as highlights on the chart; zero
            // or several entries clear them.
            if (PanelState_CurrentlySelectedObjects.Count == 1)
                dcTraces.simpleDataChart.SetHighlightTimeperiodsAsCopy(PanelState_CurrentlySelectedObjects[0].IntegrationPeriods);
            else
                dcTraces.simpleDataChart.ClearHighlightTimeperiods();

            // Zoom has four cases. With no selection, the chart zooms to the navigator's logbook
            // sample, and highlight editing is allowed only when that sample's type is not locked
            // at analysis log review.
            if (PanelState_CurrentlySelectedObjects.Count <= 0)
            {
                if (analysisLogNavigator1.CurrentLogBookObject != null)
                {
                    dcTraces.simpleDataChart.SetZoomByRangeX(analysisLogNavigator1.CurrentLogBookObject.SampleSpan.StartTime, analysisLogNavigator1.CurrentLogBookObject.SampleSpan.EndTime, true);
                    dcTraces.simpleDataChart.AutoScaleY(false);
                    dcTraces.simpleDataChart.CanEditHighlightTimeperiods = analysisLogNavigator1.CurrentLogBookObject != null && !analysisLogNavigator1.CurrentLogBookObject.LogBookEntryType.IsLockedAtAnalysisLogReview();
                }
            }
            else if (PanelState_CurrentlySelectedObjects.Count == 1 && dcTraces.simpleDataChart.ManualZoomInEffect)
            {
                // A single entry while a manual zoom is in effect. The chart re-zooms only when
                // the entry's sample differs from the sample now in view. For example, after
                // zooming inside sample S and selecting another entry of S, the manual zoom stays.
                AnalysisLogEntry ale = PanelState_CurrentlySelectedObjects[0];
                LogBookEntry sample = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                LogBookEntry viewedSample = WorkingProject.LogBookLedger.GetContainingSample(dcTraces.simpleDataChart.GetCurrentTimeperiod());
                dcTraces.simpleDataChart.CanEditHighlightTimeperiods = sample != null && !sample.LogBookEntryType.IsLockedAtAnalysisLogReview();
                if (sample != null && sample != viewedSample)
                {
                    dcTraces.simpleDataChart.SetZoomByRangeX(sample.SampleSpan.StartTime, sample.SampleSpan.EndTime, true);
                    dcTraces.simpleDataChart.AutoScaleY(false);
                }
            }
            else if (PanelState_CurrentlySelectedObjects.Count == 1)
            {
                // A single entry with no manual zoom: the chart always jumps to the sample that
                // contains the entry, when one exists.
                AnalysisLogEntry ale = PanelState_CurrentlySelectedObjects[0];
                LogBookEntry sample = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                dcTraces.simpleDataChart.CanEditHighlightTimeperiods = sample != null && !sample.LogBookEntryType.IsLockedAtAnalysisLogReview();
                if (sample != null)
                {
                    dcTraces.simpleDataChart.SetZoomByRangeX(sample.SampleSpan.StartTime, sample.SampleSpan.EndTime, true);
                    dcTraces.simpleDataChart.AutoScaleY(false);
                }
            }
            else
            {
                // Several entries: the zoom covers all their samples. Samples spanning 10–40 and
                // 100–130 give a zoom of 10 to 130. Entries with no containing sample are skipped;
                // if none has a sample, the bounds stay at double.MaxValue and double.MinValue.
                double MinTime = double.MaxValue;
                double MaxTime = double.MinValue;
                foreach (AnalysisLogEntry ale in PanelState_CurrentlySelectedObjects)
                {
                    LogBookEntry sample = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                    if (sample != null)
                    {
                        if (sample.SampleSpan.StartTime < MinTime)
                            MinTime = sample.SampleSpan.StartTime;
                        if (sample.SampleSpan.EndTime > MaxTime)
                            MaxTime = sample.SampleSpan.EndTime;
                    }
                }
                dcTraces.simpleDataChart.SetZoomByRangeX(MinTime, MaxTime, true);
                dcTraces.simpleDataChart.AutoScaleY(false);
            }

            //Analysis Log
            folvAnalysisLog.SetObjects(WorkingProject.AnalysisLog.AnalysisList);
            // Safe from feedback because the handlers are detached: setting the list's selection
            // here does not rewrite the panel's state.
            folvAnalysisLog.SelectedObjects = PanelState_CurrentlySelectedObjects;
            // Scrolls to the last selected entry, which is the most recently added one for
            // selections built by this class.
            if (PanelState_CurrentlySelectedObjects.Count > 0)
                folvAnalysisLog.EnsureModelVisible(PanelState_CurrentlySelectedObjects[PanelState_CurrentlySelectedObjects.Count - 1]);

            //Tabs
            tabControl1.Set(tpTraces, TabController.ResultMap(true, ValidationResult.OK), true);
            // The U-Pb and quant-ratio tabs take their state from whether the project has setups
            // of that kind; the traces tab is always set as valid.
            tabControl1.Set(tpUPb, TabController.ResultMap(WorkingProject.QuantificationSetups.AnyUPbDating(), ValidationResult.OK), true);
            tabControl1.Set(tpQuantRatios, TabController.ResultMap(WorkingProject.QuantificationSetups.AnyQuantRatios(), ValidationResult.OK), true);

            //Child Panels
            analysisLogReview_UPbPanel1.AddingMultipleTimeperiods = PanelState_AddingMultipleTimeperiods;
            // The child panels receive the chart span after the zoom above has been applied, so
            // they see the same time window as the traces chart.
            analysisLogReview_UPbPanel1.CurrentChartSpan = dcTraces.simpleDataChart.GetCurrentTimeperiod();
            analysisLogReview_UPbPanel1.CurrentSelectedObject = CurrentAnalysisObject;
            analysisLogReview_QuantRatioPanel1.AddingMultipleTimeperiods = PanelState_AddingMultipleTimeperiods;
            analysisLogReview_QuantRatioPanel1.CurrentChartSpan = dcTraces.simpleDataChart.GetCurrentTimeperiod();
            analysisLogReview_QuantRatioPanel1.CurrentSelectedObject = CurrentAnalysisObject;

            // Only the visible tab is redrawn. Switching tabs triggers UpdateGUI again through the
            // tab handler, so a hidden tab is brought up to date when it is shown.
            if (tabControl1.SelectedTab == tpTraces)
                dcTraces.simpleDataChart.UpdateGUI();
            else if (tabControl1.SelectedTab == tpUPb)
                analysisLogReview_UPbPanel1.UpdateGUI();
            else if (tabControl1.SelectedTab == tpQuantRatios)
                analysisLogReview_QuantRatioPanel1.UpdateGUI();

            // Handlers are re-attached last, after every change this refresh made to the controls.
            WireUpdateEventHandlers();
        }

        /// <summary>
        /// Forwards to OnWasEdited and does nothing else.
        /// </summary>
        private void UpdateObjects()
        {
            OnWasEdited();
        }

        public void LayoutGUI()
        {
        }

        /// <summary>
        /// Escape clears the list selection, and the list's SelectionChanged then empties the panel
        /// state. Delete removes the selected entries only when the system option allows it. Both
        /// keys are ignored while a cell is being edited, so they reach the editor instead.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape && folvAnalysisLog.Focused && folvAnalysisLog.SelectedObjects.Count > 0 && !folvAnalysisLog.IsCellEditing)
            {
                folvAnalysisLog.SelectedObjects = null;
                return true;
            }

            if (keyData == Keys.Delete && folvAnalysisLog.Focused && folvAnalysisLog.SelectedObjects.Count > 0 && !folvAnalysisLog.IsCellEditing && LADRlibSystem.SystemConfig.Options.GetOption("Program.AllowDeleteKeyToDeleteFromLists").BooleanValue)
            {
                DeleteSelectedEntries_Click(DeleteSelectedEntries, EventArgs.Empty);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// A child panel edit replaces the selection with that child's current object, or with
        /// nothing. The sender's type decides which child is read. Multi-period mode always ends
        /// here.
        /// </summary>
        private void AnalysisLogReview_ChildPanel_WasEdited(object sender, EventArgs e)
        {
            if (IsFormSavingAndClosing)
                return;
            
            PanelState_CurrentlySelectedObjects.Clear();

            if (sender is AnalysisLogReview_UPbPanel)
            {
                if (this.analysisLogReview_UPbPanel1.CurrentSelectedObject != null)
                    PanelState_CurrentlySelectedObjects.Add(this.analysisLogReview_UPbPanel1.CurrentSelectedObject);
            }
            else if (sender is AnalysisLogReview_QuantRatioPanel)
            {
                if (this.analysisLogReview_QuantRatioPanel1.CurrentSelectedObject != null)
                    PanelState_CurrentlySelectedObjects.Add(this.analysisLogReview_QuantRatioPanel1.CurrentSelectedObject);
            }

            PanelState_AddingMultipleTimeperiods = false;

            OnWasEdited();
        }

        /// <summary>
        /// The navigator's current entry becomes the only selection, or the selection is emptied.
        /// The multi-period flag is not touched here; UpdateGUI clears it if the count is not one.
        /// </summary>
        private void AnalysisLogNavigator1_WasEdited(object sender, EventArgs e)
        {
            PanelState_CurrentlySelectedObjects.Clear();
            if (analysisLogNavigator1.CurrentAnalysisObject != null)
                PanelState_CurrentlySelectedObjects.Add(analysisLogNavigator1.CurrentAnalysisObject);
            OnWasEdited();
        }
        
        /// <summary>
        /// Handles a drawn, deleted or moved highlight on the traces chart. The change is ignored
        /// unless both the old and the new period, where given, lie inside a logbook sample whose
        /// type is not locked at analysis log review.
        /// </summary>
        private void dcTraces_HighlightTimeperiodChanged(object sender, Helpers.GUIEvents.HighlightTimeperiodChangedEventArgs e)
        {
            AnalysisLogEntry CurrentAnalysisObject = null;
            if (PanelState_CurrentlySelectedObjects.Count == 1)
                CurrentAnalysisObject = PanelState_CurrentlySelectedObjects[0];
            
            if (e.OldTimeperiodValue != null)
            {
                LogBookEntry e1 = WorkingProject.LogBookLedger.GetContainingSample(e.OldTimeperiodValue);
                if(e1==null)
                    return;

                if (e1.LogBookEntryType.IsLockedAtAnalysisLogReview())
                    return;
            }

            if (e.NewTimeperiodValue != null)
            {
                LogBookEntry e1 = WorkingProject.LogBookLedger.GetContainingSample(e.NewTimeperiodValue);
                if (e1 == null)
                    return;

                if (e1.LogBookEntryType.IsLockedAtAnalysisLogReview())
                    return;
            }

            switch (e.Action)
            {
                case Helpers.GUIEvents.TimeperiodAction.Adding:
                    // Adding: in multi-period mode with one selected entry, the period joins that
                    // entry. Otherwise a new entry is created and becomes the only selection,
                    // provided creation reports success. The list is then sorted so its order
                    // matches time.
                    if (PanelState_AddingMultipleTimeperiods && CurrentAnalysisObject != null)
                        WorkingProject.ANLYS_AddIntegrationPeriodToAnalysisLogEntry(CurrentAnalysisObject, e.NewTimeperiodValue, false);
                    else
                    {
                        if (WorkingProject.ANLYS_CreateNewAnalysisLogEntry(e.NewTimeperiodValue, out CurrentAnalysisObject, false))
                        {
                            PanelState_CurrentlySelectedObjects.Clear();
                            PanelState_CurrentlySelectedObjects.Add(CurrentAnalysisObject);
                        }
                    }
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    break;
                case Helpers.GUIEvents.TimeperiodAction.Deleting:
                    // Deleting: the period is removed from the selected entry. If the entry has at
                    // most one period left, the selection is rebuilt from the sample that held the
                    // removed period, taking the first entry GetFromSample returns, or nothing.
                    if (CurrentAnalysisObject != null)
                    {
                        WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(CurrentAnalysisObject, e.OldTimeperiodValue, false);
                        if (CurrentAnalysisObject.IntegrationPeriods.Count <= 1)
                        {
                            PanelState_CurrentlySelectedObjects.Clear();
                            LogBookEntry sample = WorkingProject.LogBookLedger.GetContainingSample(e.OldTimeperiodValue);
                            List<AnalysisLogEntry> ale = WorkingProject.AnalysisLog.GetFromSample(sample);
                            if(ale.Count>0)
                                PanelState_CurrentlySelectedObjects.Add(ale[0]);
                        }
                    }
                    break;
                case Helpers.GUIEvents.TimeperiodAction.Editing:
                    // Editing: the period is moved in place and the list is sorted again, because
                    // the entry's start time may have changed.
                    if (CurrentAnalysisObject != null)
                    {
                        WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(CurrentAnalysisObject, e.OldTimeperiodValue, e.NewTimeperiodValue);
                        WorkingProject.AnalysisLog.AnalysisList.Sort();
                    }
                    break;
            }

            // Multi-period mode ends after every chart edit, so each further period needs the
            // toggle pressed again.
            PanelState_AddingMultipleTimeperiods = false;

            OnWasEdited();
        }

        /// <summary>
        /// Copies the list's selection and compares it with the panel state, first by count and
        /// then by reference at each position. [A,B] against [B,A] therefore counts as a change.
        /// Only a real change resets multi-period mode and triggers OnWasEdited.
        /// </summary>
        private void folvAnalysisLog_SelectionChanged(object sender, EventArgs e)
        {
            List<AnalysisLogEntry> SelectedObjects = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry ale in folvAnalysisLog.SelectedObjects)
                SelectedObjects.Add(ale);

            bool SelectionHasChanged = false;

            if (SelectedObjects.Count != PanelState_CurrentlySelectedObjects.Count)
                SelectionHasChanged = true;
            else
            {
                for (int i = 0; i < SelectedObjects.Count; i++)
                    if (PanelState_CurrentlySelectedObjects[i] != SelectedObjects[i])
                    {
                        SelectionHasChanged = true;
                        break;
                    }
            }

            if (SelectionHasChanged)
            {
                PanelState_CurrentlySelectedObjects.Clear();
                PanelState_CurrentlySelectedObjects.AddRange(SelectedObjects);
                PanelState_AddingMultipleTimeperiods = false;
                OnWasEdited();
            }
        }
        
        /// <summary>
        /// Flips the flag without checking the selection; UpdateGUI clears it again unless exactly
        /// one entry is selected.
        /// </summary>
        private void ToggleMultiTimeperiods()
        {
            PanelState_AddingMultipleTimeperiods = !PanelState_AddingMultipleTimeperiods;
            OnWasEdited();
        }

        private void tsbMultiIntegration_Click(object sender, EventArgs e)
        {
            ToggleMultiTimeperiods();
        }
        
        /// <summary>
        /// Copies the selected entry to calibration standards, secondary reference materials and
        /// interference standards; no other sample types are included.
        /// </summary>
        private void copyToAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToAllSamples(new List<SampleType>() { SampleType.CalibrationStandard, SampleType.SecondaryReferenceMaterial, SampleType.InterferenceStandard });
        }

        /// <summary>
        /// Wrong input is reported to the project's action log rather than thrown: an empty type
        /// list is logged as a critical error, and a selection other than one entry as a warning.
        /// </summary>
        private void CopyToAllSamples(List<SampleType> CopyToTypes)
        {
            if (CopyToTypes == null || CopyToTypes.Count <= 0)
            {
                WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv3_CriticalError, "CopyToAllSamples() must be passed a list of sample types to copy to.");
                return;
            }
            else if (PanelState_CurrentlySelectedObjects.Count != 1)
            {
                WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "A single analysis log entry must be selected.");
                return;
            }
            
            WorkingProject.ANLYS_CopyToAllSamples(PanelState_CurrentlySelectedObjects[0], CopyToTypes);
            OnWasEdited();
        }

        /// <summary>
        /// Opens the internal-standards dialog modally. A new project or profile it produces is
        /// handed to the host form's handler.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            using (InternalStandardsForm ISF = new InternalStandardsForm(WorkingProfile, WorkingProject))
            {
                ISF.NewProjectProfile += GENERAL_FORM_NewProjectProfile;
                ISF.ShowDialog();
            }
        }
        
        /// <summary>
        /// Assumes the hosting form is a LorsaNorForm and passes the sender and event arguments to
        /// it unchanged.
        /// </summary>
        private void GENERAL_FORM_NewProjectProfile(object sender, Helpers.GUIEvents.NewProjectProfileEventArgs e)
        {
            (this.FindForm() as LorsaNorForm).ReturnFromSubFormHandler(sender, e);
        }

        /// <summary>
        /// Removes only entries whose containing sample is not locked. Entries in locked samples,
        /// and entries outside every sample, stay in the log. The selection is cleared afterwards.
        /// </summary>
        private void DeleteAllEntries_Click(object sender, EventArgs e)
        {
            List<AnalysisLogEntry> Remove = new List<AnalysisLogEntry>();
            List<AnalysisLogEntry> AllowedS = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry ale in WorkingProject.AnalysisLog.AnalysisList)
            {
                LogBookEntry le_sample = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                if (le_sample != null)
                {
                    if (le_sample.LogBookEntryType.IsLockedAtAnalysisLogReview())
                        AllowedS.Add(ale);
                    else
                        Remove.Add(ale);
                }
            }

            WorkingProject.ANLYS_RemoveAnalysisLogEntries(Remove);
            PanelState_AddingMultipleTimeperiods = false;
            PanelState_CurrentlySelectedObjects.Clear();
            OnWasEdited();
        }

        /// <summary>
        /// Applies the same filter to the selection. Locked entries stay selected. For example,
        /// selecting A (unlocked sample), B (locked) and C (no sample) removes A, keeps C in the
        /// log and leaves [B] selected.
        /// </summary>
        private void DeleteSelectedEntries_Click(object sender, EventArgs e)
        {
            List<AnalysisLogEntry> Remove = new List<AnalysisLogEntry>();
            List<AnalysisLogEntry> AllowedS = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry ale in PanelState_CurrentlySelectedObjects)
            {
                LogBookEntry le_sample = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                if (le_sample != null)
                {
                    if (le_sample.LogBookEntryType.IsLockedAtAnalysisLogReview())
                        AllowedS.Add(ale);
                    else
                        Remove.Add(ale);
                }
            }

            WorkingProject.ANLYS_RemoveAnalysisLogEntries(Remove);
            PanelState_AddingMultipleTimeperiods = false;
            PanelState_CurrentlySelectedObjects.Clear();
            PanelState_CurrentlySelectedObjects.AddRange(AllowedS);
            OnWasEdited();
        }

        /// <summary>
        /// Linear search by column Name over all columns, including hidden ones. It returns null
        /// when nothing matches, so comparisons against an edited column are then simply false.
        /// </summary>
        public OLVColumn GetColumn(string Name)
        {
            foreach (OLVColumn olvc in folvAnalysisLog.AllColumns)
                if (olvc.Name == Name)
                    return olvc;
            return null;
        }

        /// <summary>
        /// Replaces the designer's columns with those from AnalysisLogColumns. It configures the
        /// traces chart so that an X-only drag becomes a new highlight period. New highlights may
        /// overlap existing ones but edited ones may not, and the Y axis is logarithmic.
        /// </summary>
        public AnalysisLogReviewPanel()
        {
            InitializeComponent();

            //Setup Columns
            folvAnalysisLog.AllColumns.Clear();
            folvAnalysisLog.AllColumns.AddRange(AnalysisLogColumns.GetAnalysisLogColumns());
            folvAnalysisLog.RebuildColumns();

            //Traces Chart Settings
            dcTraces.simpleDataChart.SelectionType = ChartSelectionType.OnlyX;
            dcTraces.simpleDataChart.SetShowHighlightTimeperiods(true);
            dcTraces.simpleDataChart.SetShowDownHoleWindow(true);
            dcTraces.simpleDataChart.CanEditHighlightTimeperiods = true;
            dcTraces.simpleDataChart.AddSelectionAsNewHighlightTimeperiods = true;
            dcTraces.simpleDataChart.AllowNewHighlightTimeperiodsToOverlap = true;
            dcTraces.simpleDataChart.AllowEditedHighlightTimeperiodsToOverlap = false;
            dcTraces.simpleDataChart.SetChartYAxisType(ChartAxisType.Log);
            dcTraces.simpleDataChart.SetShowGrid(true);
            dcTraces.simpleDataChart.SetShowScale(true);

            //Analysis Log Settings
            folvAnalysisLog.OwnerDraw = true;
            // Colours rows by provenance only when the row object is a LogBookEntry; any other row
            // gets the list's default fore colour. Provenance values not listed in the switch
            // leave the colour unchanged.
            folvAnalysisLog.RowFormatter = (olvi =>
            {
                if (olvi.RowObject is LogBookEntry)
                {
                    LogBookEntry lbe = (LogBookEntry)olvi.RowObject;
                    switch (lbe.Provenance)
                    {
                        case EntryProvenance.LogBookFile:
                            olvi.ForeColor = Color.Red;
                            break;
                        case EntryProvenance.ManualInput:
                            olvi.ForeColor = Color.Green;
                            break;
                        case EntryProvenance.DataFile:
                            olvi.ForeColor = Color.Blue;
                            break;
                    }
                }
                else
                    olvi.ForeColor = folvAnalysisLog.ForeColor;
            });

            //Auto Analysis Selection Settings
            tsbRunAAS.Text = "Auto Analysis Selection";
        }

        /// <summary>
        /// Each tab change triggers a full refresh, which is also how a tab that was hidden catches
        /// up.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsFormSavingAndClosing)
                return;

            UpdateGUI();
        }

        private void tsbSpikes_Undo_Click(object sender, EventArgs e)
        {
            UndoSpikesAsync();
        }
        /// <summary>
        /// Runs on the host form's GenericAsync. It undoes spike removal for the whole analysis but
        /// not for calibrations, judging by the call's name.
        /// </summary>
        private void UndoSpikesAsync()
        {
            ((LorsaNorForm)FindForm()).GenericAsync("undoing spikes (ALL)", delegate
            {
                WorkingProject.UndoAndResetSpikesFromAnalysisNotCalibrations();
            });
        }

        private void tsbSpikes_RemoveLvl1_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl2_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl3_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }
        /// <summary>
        /// Removes spikes at the chosen level across the whole analysis log, through the host
        /// form's async runner.
        /// </summary>
        private void RemoveSpikesAtLevelAsync(SpikeRemovalLevel SpikeLevel)
        {
            ((LorsaNorForm)FindForm()).GenericAsync("removing spikes (ALL)", delegate
            {
                WorkingProject.DetectAndRemoveSpikes_AnalysisLogReview(SpikeLevel);
            });
        }

        private void tsbSpikes_Undo_Selection_Click(object sender, EventArgs e)
        {
            UndoSpikes_SelectionAsync();
        }
        /// <summary>
        /// Gathers the integration periods of the selected entries that lie in unlocked samples. If
        /// none qualify, no background task is started.
        /// </summary>
        private void UndoSpikes_SelectionAsync()
        {
            List<TimePeriod> SelectedIntegrationPeriods = new List<TimePeriod>();

            foreach (AnalysisLogEntry ale in PanelState_CurrentlySelectedObjects)
            {
                LogBookEntry e1 = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                if (e1 != null && !e1.LogBookEntryType.IsLockedAtAnalysisLogReview())
                    SelectedIntegrationPeriods.AddRange(ale.IntegrationPeriods);
            }

            if (SelectedIntegrationPeriods.Count <= 0)
                return;

            ((LorsaNorForm)FindForm()).GenericAsync("undoing spikes", delegate
            {
                WorkingProject.UndoAndResetSpikes(SelectedIntegrationPeriods, null, Project.SpikeResetAction.UndoAndReset);
            });
        }

        private void tsbSpikes_RemoveLvl1_Selection_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl2_Selection_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl3_Selection_Click(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }
        /// <summary>
        /// Uses the same period filter as the selection undo above, then removes spikes at the
        /// chosen level only within those periods.
        /// </summary>
        private void RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel SpikeLevel)
        {
            List<TimePeriod> SelectedIntegrationPeriods = new List<TimePeriod>();

            foreach (AnalysisLogEntry ale in PanelState_CurrentlySelectedObjects)
            {
                LogBookEntry e1 = WorkingProject.LogBookLedger.GetContainingSample(ale.IntegrationPeriods);
                if (e1 != null && !e1.LogBookEntryType.IsLockedAtAnalysisLogReview())
                    SelectedIntegrationPeriods.AddRange(ale.IntegrationPeriods);
            }

            if (SelectedIntegrationPeriods.Count <= 0)
                return;

            ((LorsaNorForm)FindForm()).GenericAsync("removing spikes", delegate
            {
                WorkingProject.DetectAndRemoveSpikes(SelectedIntegrationPeriods, false, SpikeLevel);
            });
        }

        /// <summary>
        /// Works only with an empty selection and the navigator on a logbook sample. It marks the
        /// row before which that sample falls: the gap runs from the previous entry's end (or the
        /// project's minimum timepoint for the first row) to this entry's start. Entries 10–20 and
        /// 50–60 with a sample at 25–45 mark the second row. A sample after the last entry marks
        /// the final row. Row index stands for time order, which the sorts elsewhere keep.
        /// </summary>
        private void FolvAnalysisLog_FormatRow(object sender, FormatRowEventArgs e)
        {
            AnalysisLogEntry ale = e.Model as AnalysisLogEntry;
            if (ale == null)
                return;

            if (PanelState_CurrentlySelectedObjects.Count > 0)
                return;

            if(this.analysisLogNavigator1.CurrentLogBookObject==null)
                return;

            int idx = WorkingProject.AnalysisLog.AnalysisList.IndexOf(ale);
            if (idx < 0)
                return;

            TimePeriod between = null;
            if (idx == 0)
                between = new TimePeriod(WorkingProject.ProjectData.MinimumTimepoint, ale.GetTotalIntegrationSpan().StartTime);
            else
            {
                int prevIdx = idx - 1;
                between = new TimePeriod(WorkingProject.AnalysisLog.AnalysisList[prevIdx].GetTotalIntegrationSpan().EndTime, ale.GetTotalIntegrationSpan().StartTime);
            }

            if (between.Contains(this.analysisLogNavigator1.CurrentLogBookObject.SampleSpan))
            {
                e.Item.Decoration = new CellDecorations.InBetweenRowsCellDecoration();
                return;
            }

            if (idx >= (WorkingProject.AnalysisLog.AnalysisList.Count - 1) && this.analysisLogNavigator1.CurrentLogBookObject.SampleSpan.StartTime > ale.GetTotalIntegrationSpan().EndTime)
            {
                e.Item.Decoration = new CellDecorations.FinalRowCellDecoration();
                return;
            }
        }
        
        /// <summary>
        /// Copy-to-all needs exactly one selected entry, and fill-down needs at least two, matching
        /// the guards in the methods they call.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            copyToAllSamplesToolStripMenuItem.Enabled = PanelState_CurrentlySelectedObjects.Count == 1;
            fillDownToSelectedRowsToolStripMenuItem.Enabled = PanelState_CurrentlySelectedObjects.Count > 1;
        }
        
        /// <summary>
        /// Sorts the selection in place with the entries' own ordering and uses the first entry as
        /// the source. Only targets of SampleType.Unknown are passed. Fewer than two selected rows
        /// is logged as a critical error.
        /// </summary>
        public void FillDownAnalyisLog(Project.AnalysisFillDownTypes FillDownType)
        {
            if (PanelState_CurrentlySelectedObjects.Count <= 1)
            {
                WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv3_CriticalError, "FillDownAnalyisLog() only works with two or more selected rows.");
                return;
            }

            PanelState_CurrentlySelectedObjects.Sort();
            AnalysisLogEntry ale1 = PanelState_CurrentlySelectedObjects[0];
            WorkingProject.ANLYS_FillDown(FillDownType, ale1, PanelState_CurrentlySelectedObjects, new List<SampleType>() { SampleType.Unknown });
            OnWasEdited();
        }

        /// <summary>
        /// Each fill-down menu item passes its own fill-down type to FillDownAnalyisLog and does
        /// nothing else.
        /// </summary>
        private void everythingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.Everything);
        }

        private void iSCompositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.IS_Composition);
        }

        private void quantificationSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.QuantSetup);
        }

        private void analysisNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.AnalysisName);
        }

        private void relativeIntegrationPeriodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.IntegrationPeriods);
        }

        private void integrationDurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.IntegrationDuration);
        }

        private void CommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(Project.AnalysisFillDownTypes.Comment);
        }
        
        /// <summary>
        /// Only the quant setup column gets a custom editor. It is a drop-down list holding
        /// "*None*" and the name of each setup compatible with the project, starting at the entry's
        /// current setup name. Other columns use the list's default editor.
        /// </summary>
        private void olvAnalysisLog_CellEditStarting(object sender, CellEditEventArgs e)
        {
            AnalysisLogEntry ale = e.RowObject as AnalysisLogEntry;
            if (e.Column == GetColumn("olvcQS"))
            {
                ComboBox c = new ComboBox();
                c.Bounds = e.CellBounds;
                c.Font = ((ObjectListView)sender).Font;
                c.DropDownStyle = ComboBoxStyle.DropDownList;
                c.Items.Add("*None*");
                foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    string Reason;
                    if (WorkingProject.IsQuantSetupCompatibleWithProject(qs, out Reason))
                        c.Items.Add(qs.UniqueName);
                }

                if (c.Items.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }

                c.Text = ale.QuantSetupName;
                e.Control = c;
            }
        }

        /// <summary>
        /// "*None*" clears both the setup name and the calibration names. Any other name is applied
        /// only if it resolves to a compatible setup. Setting Cancel afterwards stops the list
        /// writing the combo text into the model itself, since the entry was already updated here;
        /// other columns return early and keep the default behaviour.
        /// </summary>
        private void olvAnalysisLog_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel)
                return;

            AnalysisLogEntry ale = e.RowObject as AnalysisLogEntry;
            if (ale == null)
                return;

            if (e.Column == GetColumn("olvcQS"))
            {
                string SelectedQSName = ((ComboBox)e.Control).Text;
                if (SelectedQSName == "*None*")
                {
                    ale.QuantSetupName = "";
                    ale.CalibrationNames.Clear();
                }
                else
                {
                    QuantSetup qss = WorkingProject.QuantificationSetups.GetByName(SelectedQSName);
                    string Reason;
                    if (qss != null && WorkingProject.IsQuantSetupCompatibleWithProject(qss, out Reason))
                        ale.SetQS(qss);
                }
            }
            else
            {
                return;
            }

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            e.Cancel = true;
        }

        /// <summary>
        /// Edits to any start, end or total time column sort the log again so row order stays
        /// chronological. Every finished edit ends in OnWasEdited.
        /// </summary>
        private void OlvAnalysisLog_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (e.Column == GetColumn("olvcStartTime") || e.Column == GetColumn("olvcStartTimeAbsolute") || e.Column == GetColumn("olvcEndTime") || e.Column == GetColumn("olvcEndTimeAbsolute") || e.Column == GetColumn("olvcTotalTime"))
                WorkingProject.AnalysisLog.AnalysisList.Sort();

            OnWasEdited();
        }

        /// <summary>
        /// The PNG menu items pass scale factors 2, 3 and 1; the vector item passes 0, which
        /// SaveAllCharts treats as vector output.
        /// </summary>
        private void x2LargerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                SaveAllCharts(2, saveFileDialog1.FileName);
        }

        private void x3LargerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                SaveAllCharts(3, saveFileDialog1.FileName);
        }

        private void screenResolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                SaveAllCharts(1, saveFileDialog1.FileName);
        }
        
        /// <summary>
        /// The traces chart is saved next to the chosen file with a "_Traces" suffix, so "run.png"
        /// at factor 2 gives "run_Traces.png" at double size. A factor of 0 or below writes vector
        /// files instead. The visible U-Pb charts and all quant-ratio charts follow, each named by
        /// MakeChartFilename.
        /// </summary>
        private void SaveAllCharts(double Upscalefactor, string FileName)
        {
            //Get Traces Chart
            string dir = System.IO.Path.GetDirectoryName(FileName);
            string fnWOex = System.IO.Path.GetFileNameWithoutExtension(FileName);
            string ext = System.IO.Path.GetExtension(FileName);
            string filepart = System.IO.Path.Combine(dir, fnWOex + "_Traces" + ext);

            //Save Chart
            if (Upscalefactor <= 0)
                GUIHelpers.SaveChartToVector(WorkingProject, this.dcTraces.simpleDataChart, filepart);
            else
                this.dcTraces.SaveBitmap(filepart, Upscalefactor);

            //Get Other Charts
            List<SimpleDataChart> Charts = new List<SimpleDataChart>();
            Charts.AddRange(analysisLogReview_UPbPanel1.GetVisibleCharts());
            Charts.AddRange(analysisLogReview_QuantRatioPanel1.Charts);

            //Save Charts
            foreach (SimpleDataChart sdc in Charts)
            {
                string chartfilep = GUIHelpers.MakeChartFilename(sdc, FileName);

                if (Upscalefactor <= 0)
                    GUIHelpers.SaveChartToVector(WorkingProject, sdc, chartfilep);
                else
                    GUIHelpers.SaveChartToBitmap(WorkingProject, sdc, chartfilep, Upscalefactor);
            }
        }

        private void vectorFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
                SaveAllCharts(0, saveFileDialog2.FileName);
        }
        

        /// <summary>
        /// The background step pauses the autosave timer and computes the quant analyses. The
        /// completion step opens the wizard unless the user aborted, and resumes autosave in either
        /// case. The abort step sets the shared abort flag and the captured local that the
        /// completion step reads.
        /// </summary>
        private void tsbRunAAS_Click(object sender, EventArgs e)
        {
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)FindForm();
            bool CalculationWasAborted = false;

            ThisAsLorsaNorForm.GenericAsync("preparing",
            delegate //This goes into the main generic async delegate
            {
                LADRlib.Util.TaskControl.Message = "waiting for autosave to finish";
                ThisAsLorsaNorForm.PauseAutoSaveTimer();

                string Message;
                WorkingProject.ComputeQuantAnalyses(null, out Message);
            },
            delegate //This goes in the completedAction of the generic async delegate.
            {
                if (!CalculationWasAborted) //Form appearance isn't changed if we quit.
                {
                    using (Processing.AAS.AASWizardForm AASF = new Processing.AAS.AASWizardForm(WorkingProfile, WorkingProject))
                    {
                        AASF.NewProjectProfile += GENERAL_FORM_NewProjectProfile;
                        AASF.ShowDialog();
                    }
                }

                ThisAsLorsaNorForm.ResumeAutoSaveTimer();
            },
            delegate //This goes into the abortAction -- if user presses abort, this is called on the dispatcher thread, which execution is halted while this is going on. Use it to communicate with the backgroundworker and prepare for halting the main generic async delegate as soon as possible, such as turning off options that are engaged and must be waited for.
            {
                LADRlib.Util.TaskControl.Abort = true;
                CalculationWasAborted = true;
            }
          );
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, before the
        /// base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It attaches the cell-edit, FormatRow, context-menu, tab and button
        /// handlers for the life of the control; the selection, navigator, chart-highlight and
        /// child-panel handlers are attached in UpdateGUI instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.folvAnalysisLog = new BrightIdeasSoftware.FastObjectListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillDownToSelectedRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.everythingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.iSCompositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quantificationSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relativeIntegrationPeriodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.integrationDurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.DeleteAllEntries = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteSelectedEntries = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMultiIntegration = new System.Windows.Forms.ToolStripButton();
            this.tsddbSpikeControl_Selection = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbSpikes_Undo_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSpikes_RemoveLvl1_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl2_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl3_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddbSpikeControl = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbSpikes_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSpikes_RemoveLvl1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRunAAS = new System.Windows.Forms.ToolStripButton();
            this.saveChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.screenResolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x2LargerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x3LargerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vectorFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpTraces = new System.Windows.Forms.TabPage();
            this.dcTraces = new DataChart();
            this.tpUPb = new System.Windows.Forms.TabPage();
            this.analysisLogReview_UPbPanel1 = new AnalysisLogReview_UPbPanel();
            this.tpQuantRatios = new System.Windows.Forms.TabPage();
            this.analysisLogReview_QuantRatioPanel1 = new AnalysisLogReview_QuantRatioPanel();
            this.analysisLogNavigator1 = new AnalysisLogNavigator();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.folvAnalysisLog)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpTraces.SuspendLayout();
            this.tpUPb.SuspendLayout();
            this.tpQuantRatios.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.folvAnalysisLog);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2.Controls.Add(this.analysisLogNavigator1);
            this.splitContainer1.Size = new System.Drawing.Size(1295, 784);
            this.splitContainer1.SplitterDistance = 977;
            this.splitContainer1.TabIndex = 0;
            // 
            // folvAnalysisLog
            // 
            this.folvAnalysisLog.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.folvAnalysisLog.CellEditUseWholeCell = false;
            this.folvAnalysisLog.ContextMenuStrip = this.contextMenuStrip1;
            this.folvAnalysisLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folvAnalysisLog.FullRowSelect = true;
            this.folvAnalysisLog.GridLines = true;
            this.folvAnalysisLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.folvAnalysisLog.HideSelection = false;
            this.folvAnalysisLog.Location = new System.Drawing.Point(0, 39);
            this.folvAnalysisLog.Name = "folvAnalysisLog";
            this.folvAnalysisLog.ShowGroups = false;
            this.folvAnalysisLog.ShowImagesOnSubItems = true;
            this.folvAnalysisLog.ShowItemToolTips = true;
            this.folvAnalysisLog.ShowSortIndicators = false;
            this.folvAnalysisLog.Size = new System.Drawing.Size(977, 745);
            this.folvAnalysisLog.SortGroupItemsByPrimaryColumn = false;
            this.folvAnalysisLog.TabIndex = 7;
            this.folvAnalysisLog.UseAlternatingBackColors = true;
            this.folvAnalysisLog.UseCompatibleStateImageBehavior = false;
            this.folvAnalysisLog.UseTranslucentSelection = true;
            this.folvAnalysisLog.View = System.Windows.Forms.View.Details;
            this.folvAnalysisLog.VirtualMode = true;
            this.folvAnalysisLog.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.OlvAnalysisLog_CellEditFinished);
            this.folvAnalysisLog.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditFinishing);
            this.folvAnalysisLog.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditStarting);
            this.folvAnalysisLog.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.FolvAnalysisLog_FormatRow);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToAllSamplesToolStripMenuItem,
            this.fillDownToSelectedRowsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(317, 80);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // copyToAllSamplesToolStripMenuItem
            // 
            this.copyToAllSamplesToolStripMenuItem.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.copyToAllSamplesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToAllSamplesToolStripMenuItem.Name = "copyToAllSamplesToolStripMenuItem";
            this.copyToAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.copyToAllSamplesToolStripMenuItem.Text = "Copy Time Period to All Samples In Project";
            this.copyToAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.copyToAllSamplesToolStripMenuItem_Click);
            // 
            // fillDownToSelectedRowsToolStripMenuItem
            // 
            this.fillDownToSelectedRowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.everythingToolStripMenuItem,
            this.toolStripSeparator1,
            this.iSCompositionToolStripMenuItem,
            this.quantificationSetupToolStripMenuItem,
            this.analysisNameToolStripMenuItem,
            this.relativeIntegrationPeriodToolStripMenuItem,
            this.integrationDurationToolStripMenuItem,
            this.commentToolStripMenuItem});
            this.fillDownToSelectedRowsToolStripMenuItem.Name = "fillDownToSelectedRowsToolStripMenuItem";
            this.fillDownToSelectedRowsToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.fillDownToSelectedRowsToolStripMenuItem.Text = "Fill Down To Selected Rows...";
            // 
            // everythingToolStripMenuItem
            // 
            this.everythingToolStripMenuItem.Name = "everythingToolStripMenuItem";
            this.everythingToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.everythingToolStripMenuItem.Text = "Everything";
            this.everythingToolStripMenuItem.Click += new System.EventHandler(this.everythingToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // iSCompositionToolStripMenuItem
            // 
            this.iSCompositionToolStripMenuItem.Name = "iSCompositionToolStripMenuItem";
            this.iSCompositionToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.iSCompositionToolStripMenuItem.Text = "I.S. Composition";
            this.iSCompositionToolStripMenuItem.Click += new System.EventHandler(this.iSCompositionToolStripMenuItem_Click);
            // 
            // quantificationSetupToolStripMenuItem
            // 
            this.quantificationSetupToolStripMenuItem.Name = "quantificationSetupToolStripMenuItem";
            this.quantificationSetupToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.quantificationSetupToolStripMenuItem.Text = "Quantification Setup";
            this.quantificationSetupToolStripMenuItem.Click += new System.EventHandler(this.quantificationSetupToolStripMenuItem_Click);
            // 
            // analysisNameToolStripMenuItem
            // 
            this.analysisNameToolStripMenuItem.Name = "analysisNameToolStripMenuItem";
            this.analysisNameToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.analysisNameToolStripMenuItem.Text = "Analysis Name";
            this.analysisNameToolStripMenuItem.Click += new System.EventHandler(this.analysisNameToolStripMenuItem_Click);
            // 
            // relativeIntegrationPeriodToolStripMenuItem
            // 
            this.relativeIntegrationPeriodToolStripMenuItem.Name = "relativeIntegrationPeriodToolStripMenuItem";
            this.relativeIntegrationPeriodToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.relativeIntegrationPeriodToolStripMenuItem.Text = "Integration Period(s)";
            this.relativeIntegrationPeriodToolStripMenuItem.Click += new System.EventHandler(this.relativeIntegrationPeriodToolStripMenuItem_Click);
            // 
            // integrationDurationToolStripMenuItem
            // 
            this.integrationDurationToolStripMenuItem.Name = "integrationDurationToolStripMenuItem";
            this.integrationDurationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.integrationDurationToolStripMenuItem.Text = "Integration Duration";
            this.integrationDurationToolStripMenuItem.Click += new System.EventHandler(this.integrationDurationToolStripMenuItem_Click);
            // 
            // commentToolStripMenuItem
            // 
            this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
            this.commentToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.commentToolStripMenuItem.Text = "Comment";
            this.commentToolStripMenuItem.Click += new System.EventHandler(this.CommentToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.DeleteAllEntries,
            this.toolStripSeparator4,
            this.DeleteSelectedEntries,
            this.toolStripSeparator6,
            this.tsbMultiIntegration,
            this.tsddbSpikeControl_Selection,
            this.tsddbSpikeControl,
            this.tsbRunAAS,
            this.saveChartToolStripMenuItem});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(977, 39);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.PeriodicTable_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(120, 36);
            this.toolStripButton1.Text = "Int. Std. Values";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // DeleteAllEntries
            // 
            this.DeleteAllEntries.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DeleteAllEntries.AutoToolTip = false;
            this.DeleteAllEntries.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.DeleteAllEntries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeleteAllEntries.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteAllEntries.Name = "DeleteAllEntries";
            this.DeleteAllEntries.Size = new System.Drawing.Size(57, 36);
            this.DeleteAllEntries.Text = "All";
            this.DeleteAllEntries.Click += new System.EventHandler(this.DeleteAllEntries_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // DeleteSelectedEntries
            // 
            this.DeleteSelectedEntries.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DeleteSelectedEntries.AutoToolTip = false;
            this.DeleteSelectedEntries.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteSelectedEntries.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.DeleteSelectedEntries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeleteSelectedEntries.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSelectedEntries.Name = "DeleteSelectedEntries";
            this.DeleteSelectedEntries.Size = new System.Drawing.Size(36, 36);
            this.DeleteSelectedEntries.Text = "Delete";
            this.DeleteSelectedEntries.Click += new System.EventHandler(this.DeleteSelectedEntries_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMultiIntegration
            // 
            this.tsbMultiIntegration.AutoToolTip = false;
            this.tsbMultiIntegration.Checked = true;
            this.tsbMultiIntegration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelect_32;
            this.tsbMultiIntegration.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMultiIntegration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMultiIntegration.Name = "tsbMultiIntegration";
            this.tsbMultiIntegration.Size = new System.Drawing.Size(132, 36);
            this.tsbMultiIntegration.Text = "Multi Integration";
            this.tsbMultiIntegration.Click += new System.EventHandler(this.tsbMultiIntegration_Click);
            // 
            // tsddbSpikeControl_Selection
            // 
            this.tsddbSpikeControl_Selection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpikes_Undo_Selection,
            this.toolStripSeparator9,
            this.tsbSpikes_RemoveLvl1_Selection,
            this.tsbSpikes_RemoveLvl2_Selection,
            this.tsbSpikes_RemoveLvl3_Selection});
            this.tsddbSpikeControl_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsddbSpikeControl_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSpikeControl_Selection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSpikeControl_Selection.Name = "tsddbSpikeControl_Selection";
            this.tsddbSpikeControl_Selection.Size = new System.Drawing.Size(144, 36);
            this.tsddbSpikeControl_Selection.Text = "Spikes (Selection)";
            // 
            // tsbSpikes_Undo_Selection
            // 
            this.tsbSpikes_Undo_Selection.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.tsbSpikes_Undo_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_Undo_Selection.Name = "tsbSpikes_Undo_Selection";
            this.tsbSpikes_Undo_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_Undo_Selection.Text = "Undo Spike Removal";
            this.tsbSpikes_Undo_Selection.Click += new System.EventHandler(this.tsbSpikes_Undo_Selection_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(196, 6);
            // 
            // tsbSpikes_RemoveLvl1_Selection
            // 
            this.tsbSpikes_RemoveLvl1_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl1_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl1_Selection.Name = "tsbSpikes_RemoveLvl1_Selection";
            this.tsbSpikes_RemoveLvl1_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl1_Selection.Text = "Remove At Level 1";
            this.tsbSpikes_RemoveLvl1_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl1_Selection_Click);
            // 
            // tsbSpikes_RemoveLvl2_Selection
            // 
            this.tsbSpikes_RemoveLvl2_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl2_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl2_Selection.Name = "tsbSpikes_RemoveLvl2_Selection";
            this.tsbSpikes_RemoveLvl2_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl2_Selection.Text = "Remove At Level 2";
            this.tsbSpikes_RemoveLvl2_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl2_Selection_Click);
            // 
            // tsbSpikes_RemoveLvl3_Selection
            // 
            this.tsbSpikes_RemoveLvl3_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl3_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl3_Selection.Name = "tsbSpikes_RemoveLvl3_Selection";
            this.tsbSpikes_RemoveLvl3_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl3_Selection.Text = "Remove At Level 3";
            this.tsbSpikes_RemoveLvl3_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl3_Selection_Click);
            // 
            // tsddbSpikeControl
            // 
            this.tsddbSpikeControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpikes_Undo,
            this.toolStripSeparator11,
            this.tsbSpikes_RemoveLvl1,
            this.tsbSpikes_RemoveLvl2,
            this.tsbSpikes_RemoveLvl3});
            this.tsddbSpikeControl.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsddbSpikeControl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSpikeControl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSpikeControl.Name = "tsddbSpikeControl";
            this.tsddbSpikeControl.Size = new System.Drawing.Size(116, 36);
            this.tsddbSpikeControl.Text = "Spikes (ALL)";
            // 
            // tsbSpikes_Undo
            // 
            this.tsbSpikes_Undo.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.tsbSpikes_Undo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_Undo.Name = "tsbSpikes_Undo";
            this.tsbSpikes_Undo.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_Undo.Text = "Undo Spike Removal";
            this.tsbSpikes_Undo.Click += new System.EventHandler(this.tsbSpikes_Undo_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(196, 6);
            // 
            // tsbSpikes_RemoveLvl1
            // 
            this.tsbSpikes_RemoveLvl1.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl1.Name = "tsbSpikes_RemoveLvl1";
            this.tsbSpikes_RemoveLvl1.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl1.Text = "Remove At Level 1";
            this.tsbSpikes_RemoveLvl1.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl1_Click);
            // 
            // tsbSpikes_RemoveLvl2
            // 
            this.tsbSpikes_RemoveLvl2.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl2.Name = "tsbSpikes_RemoveLvl2";
            this.tsbSpikes_RemoveLvl2.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl2.Text = "Remove At Level 2";
            this.tsbSpikes_RemoveLvl2.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl2_Click);
            // 
            // tsbSpikes_RemoveLvl3
            // 
            this.tsbSpikes_RemoveLvl3.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl3.Name = "tsbSpikes_RemoveLvl3";
            this.tsbSpikes_RemoveLvl3.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl3.Text = "Remove At Level 3";
            this.tsbSpikes_RemoveLvl3.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl3_Click);
            // 
            // tsbRunAAS
            // 
            this.tsbRunAAS.Image = LorsaNor_Icons_v1.AAS_32;
            this.tsbRunAAS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRunAAS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRunAAS.Name = "tsbRunAAS";
            this.tsbRunAAS.Size = new System.Drawing.Size(97, 36);
            this.tsbRunAAS.Text = "Auto Analysis Selection";
            this.tsbRunAAS.Click += new System.EventHandler(this.tsbRunAAS_Click);
            // 
            // saveChartToolStripMenuItem
            // 
            this.saveChartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.screenResolutionToolStripMenuItem,
            this.x2LargerToolStripMenuItem,
            this.x3LargerToolStripMenuItem,
            this.toolStripSeparator2,
            this.vectorFormatToolStripMenuItem});
            this.saveChartToolStripMenuItem.Image = LorsaNor_Icons_v1.FileSaveAs_32;
            this.saveChartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveChartToolStripMenuItem.Name = "saveChartToolStripMenuItem";
            this.saveChartToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.saveChartToolStripMenuItem.Size = new System.Drawing.Size(121, 39);
            this.saveChartToolStripMenuItem.Text = "Save Charts...";
            // 
            // screenResolutionToolStripMenuItem
            // 
            this.screenResolutionToolStripMenuItem.Name = "screenResolutionToolStripMenuItem";
            this.screenResolutionToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.screenResolutionToolStripMenuItem.Text = "Screen Resolution";
            this.screenResolutionToolStripMenuItem.Click += new System.EventHandler(this.screenResolutionToolStripMenuItem_Click);
            // 
            // x2LargerToolStripMenuItem
            // 
            this.x2LargerToolStripMenuItem.Name = "x2LargerToolStripMenuItem";
            this.x2LargerToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.x2LargerToolStripMenuItem.Text = "x2 Larger";
            this.x2LargerToolStripMenuItem.Click += new System.EventHandler(this.x2LargerToolStripMenuItem_Click);
            // 
            // x3LargerToolStripMenuItem
            // 
            this.x3LargerToolStripMenuItem.Name = "x3LargerToolStripMenuItem";
            this.x3LargerToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.x3LargerToolStripMenuItem.Text = "x3 Larger";
            this.x3LargerToolStripMenuItem.Click += new System.EventHandler(this.x3LargerToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
            // 
            // vectorFormatToolStripMenuItem
            // 
            this.vectorFormatToolStripMenuItem.Name = "vectorFormatToolStripMenuItem";
            this.vectorFormatToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.vectorFormatToolStripMenuItem.Text = "Vector Format";
            this.vectorFormatToolStripMenuItem.Click += new System.EventHandler(this.vectorFormatToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpTraces);
            this.tabControl1.Controls.Add(this.tpUPb);
            this.tabControl1.Controls.Add(this.tpQuantRatios);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 39);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(314, 745);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpTraces
            // 
            this.tpTraces.Controls.Add(this.dcTraces);
            this.tpTraces.Location = new System.Drawing.Point(4, 28);
            this.tpTraces.Name = "tpTraces";
            this.tpTraces.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraces.Size = new System.Drawing.Size(306, 713);
            this.tpTraces.TabIndex = 1;
            this.tpTraces.Text = "Traces";
            this.tpTraces.UseVisualStyleBackColor = true;
            // 
            // dcTraces
            // 
            this.dcTraces.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dcTraces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dcTraces.Location = new System.Drawing.Point(3, 3);
            this.dcTraces.Name = "dcTraces";
            this.dcTraces.Size = new System.Drawing.Size(300, 707);
            this.dcTraces.TabIndex = 0;
            // 
            // tpUPb
            // 
            this.tpUPb.Controls.Add(this.analysisLogReview_UPbPanel1);
            this.tpUPb.Location = new System.Drawing.Point(4, 28);
            this.tpUPb.Name = "tpUPb";
            this.tpUPb.Padding = new System.Windows.Forms.Padding(3);
            this.tpUPb.Size = new System.Drawing.Size(306, 713);
            this.tpUPb.TabIndex = 0;
            this.tpUPb.Text = "UPb Dating";
            this.tpUPb.UseVisualStyleBackColor = true;
            // 
            // analysisLogReview_UPbPanel1
            // 
            this.analysisLogReview_UPbPanel1.AutoScroll = true;
            this.analysisLogReview_UPbPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisLogReview_UPbPanel1.Location = new System.Drawing.Point(3, 3);
            this.analysisLogReview_UPbPanel1.Name = "analysisLogReview_UPbPanel1";
            this.analysisLogReview_UPbPanel1.Size = new System.Drawing.Size(300, 707);
            this.analysisLogReview_UPbPanel1.TabIndex = 0;
            // 
            // tpQuantRatios
            // 
            this.tpQuantRatios.Controls.Add(this.analysisLogReview_QuantRatioPanel1);
            this.tpQuantRatios.Location = new System.Drawing.Point(4, 28);
            this.tpQuantRatios.Name = "tpQuantRatios";
            this.tpQuantRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpQuantRatios.Size = new System.Drawing.Size(306, 713);
            this.tpQuantRatios.TabIndex = 2;
            this.tpQuantRatios.Text = "Quant Ratios";
            this.tpQuantRatios.UseVisualStyleBackColor = true;
            // 
            // analysisLogReview_QuantRatioPanel1
            // 
            this.analysisLogReview_QuantRatioPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisLogReview_QuantRatioPanel1.Location = new System.Drawing.Point(3, 3);
            this.analysisLogReview_QuantRatioPanel1.Name = "analysisLogReview_QuantRatioPanel1";
            this.analysisLogReview_QuantRatioPanel1.Size = new System.Drawing.Size(300, 707);
            this.analysisLogReview_QuantRatioPanel1.TabIndex = 0;
            // 
            // analysisLogNavigator1
            // 
            this.analysisLogNavigator1.AutomaticZoom = true;
            this.analysisLogNavigator1.ControlState_AnalysisLogIndex = -1;
            this.analysisLogNavigator1.ControlState_LogBookIndex = -1;
            this.analysisLogNavigator1.CurrentAnalysisObject = null;
            this.analysisLogNavigator1.CurrentLogBookObject = null;
            this.analysisLogNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.analysisLogNavigator1.Location = new System.Drawing.Point(0, 0);
            this.analysisLogNavigator1.Name = "analysisLogNavigator1";
            this.analysisLogNavigator1.Size = new System.Drawing.Size(314, 39);
            this.analysisLogNavigator1.TabIndex = 1;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "png";
            this.saveFileDialog1.Filter = "PNG Files|*.png";
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.Title = "Save Chart As Bitmap...";
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "emf";
            this.saveFileDialog2.Filter = "EMF Files|*.emf";
            this.saveFileDialog2.RestoreDirectory = true;
            this.saveFileDialog2.Title = "Save Chart As Vector...";
            // 
            // AnalysisLogReviewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "AnalysisLogReviewPanel";
            this.Size = new System.Drawing.Size(1295, 784);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.folvAnalysisLog)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpTraces.ResumeLayout(false);
            this.tpUPb.ResumeLayout(false);
            this.tpQuantRatios.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container for non-control components such as the context menu, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton DeleteAllEntries;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton DeleteSelectedEntries;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbMultiIntegration;
        private System.Windows.Forms.TabPage tpUPb;
        private System.Windows.Forms.TabPage tpTraces;
        /// <summary>
        /// Wrapper around the traces chart. The panel works mostly through its simpleDataChart, but
        /// saves its bitmap through the wrapper itself.
        /// </summary>
        private DataChart dcTraces;
        private System.Windows.Forms.TabPage tpQuantRatios;
        private AnalysisLogReview_QuantRatioPanel analysisLogReview_QuantRatioPanel1;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSpikeControl_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_Undo_Selection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl1_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl2_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl3_Selection;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSpikeControl;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_Undo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl1;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl2;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl3;
        private AnalysisLogNavigator analysisLogNavigator1;
        private BrightIdeasSoftware.FastObjectListView folvAnalysisLog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToAllSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fillDownToSelectedRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem everythingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem iSCompositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quantificationSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeIntegrationPeriodToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commentToolStripMenuItem;
        /// <summary>
        /// Public, unlike most controls here, so code outside the panel can reach the U-Pb panel
        /// directly.
        /// </summary>
        public AnalysisLogReview_UPbPanel analysisLogReview_UPbPanel1;
        private System.Windows.Forms.ToolStripMenuItem saveChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem screenResolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem x2LargerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem x3LargerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem vectorFormatToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem integrationDurationToolStripMenuItem;
        /// <summary>
        /// Public so code outside the panel can read or change the selected tab, which decides what
        /// UpdateGUI refreshes.
        /// </summary>
        public LorsaNor.Helpers.EnhancedTabControl tabControl1;
        private System.Windows.Forms.ToolStripButton tsbRunAAS;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
    }
}
