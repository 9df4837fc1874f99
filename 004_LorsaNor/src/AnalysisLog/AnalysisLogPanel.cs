/*
 * Hosts the analysis log editor: a list of analysis log entries beside a data chart and navigator,
 * kept in step through one shared selection list, PanelState_CurrentlySelectedObjects. User
 * actions from the list, chart highlights, navigator, toolbar and context menu change the project
 * through WorkingProject's ANLYS_ methods or change the selection list, then end in OnWasEdited,
 * which either raises WasEdited or redraws with UpdateGUI. UpdateGUI unhooks the list, navigator
 * and chart handlers while it pushes panel state into those controls, then rehooks them, so its
 * own writes do not come back as new edits. InitControl must run before any handler that uses
 * WorkingProject, and after FormSavingAndClosing both InitControl and UpdateGUI return at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LADRlib;
using LADRlib.LogBook;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Plotting;
using LADRlib.ActionLog;
using LADRlib.Processing.AutoTimePeriods;
using BrightIdeasSoftware;
using System.Runtime.InteropServices;
using LorsaNor.Helpers;
using LorsaNor.LogBook;
using static LorsaNor.Helpers.GUIEvents;
using static LADRlib.LADRlibSystem;
using LADRlib.Processing.Spikes;
using static LADRlib.Processing.Spikes.SpikeProcessing;



namespace LorsaNor.AnalysisLog
{
    public partial class AnalysisLogPanel : UserControl
    {
        /// <summary>
        /// Set only in InitControl; nearly every handler below dereferences WorkingProject, so none
        /// of them can run before the panel is bound to a project.
        /// </summary>
        private LADRlib.Project WorkingProject;
        private LADRlib.Profile WorkingProfile;
        /// <summary>
        /// Latched to true by FormSavingAndClosing and never cleared here; while set, InitControl
        /// and UpdateGUI return immediately and UpdateObjects raises no edit notification.
        /// </summary>
        private bool IsFormSavingAndClosing;

        /// <summary>
        /// Raised by OnWasEdited. When any handler is attached, the panel leaves redrawing to that
        /// chain; with none attached it calls UpdateGUI itself.
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Every edit path in this class finishes here, so this is the one place where the project
        /// learns of a change and the display is refreshed.
        /// </summary>
        public void OnWasEdited()
        {
            // Each edit discards the project's analysis list backup; the null check covers an edit
            // arriving before InitControl has supplied a project.
            if (WorkingProject != null)
            {
                //This may be overkill, but I guess it's safe. We don't track changes to the analysislog, I don't think this will break anything.
                WorkingProject.ThrowAwayAnalysisListBackup();
            }

            // Exactly one of the two happens: subscribers are told, or the panel redraws itself,
            // never both from here.
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }

        // Overrides

        public void FormSavingAndClosing()
        {
            // The flag is set before UpdateObjects, so UpdateObjects raises no WasEdited during
            // closing, and any later UpdateGUI or InitControl call becomes a no-op.
            IsFormSavingAndClosing = true;
            UpdateObjects();
            // The closing state is forwarded to the navigator and then to the chart inside
            // dataChart1, so the child controls stop in the same pass.
            analysisLogNavigator1.FormSavingAndClosing();
            dataChart1.simpleDataChart.FormSavingAndClosing();
        }
        /// <summary>
        /// Binds the panel and its children to a profile and project, resets the selection, and
        /// restores where the user last was: the last viewed analysis entry if there is one,
        /// otherwise only the last viewed sample in the navigator.
        /// </summary>
        public void InitControl(LADRlib.Profile _WorkingProfile, LADRlib.Project _WorkingProject)
        {
            // Once closing has begun, rebinding is ignored so a late call cannot rebuild controls
            // for a form being torn down.
            if (IsFormSavingAndClosing)
                return;
            
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            // The column helper, whose columns were installed in the constructor, only receives
            // the project here, so column getters that need the project work only after this call.
            AnalysisLogColumns.InitControl(WorkingProfile, WorkingProject);
            dataChart1.InitControl(WorkingProfile, WorkingProject);
            analysisLogNavigator1.InitControl(WorkingProfile, WorkingProject, null);
            // The old selection is dropped first; the last viewed entry takes precedence, and the
            // last viewed sample is used only when no entry was recorded.
            PanelState_CurrentlySelectedObjects.Clear();
            if (WorkingProject.AnalysisLog.LastViewedAnalysisLogEntry != null)
                PanelState_CurrentlySelectedObjects.Add(WorkingProject.AnalysisLog.LastViewedAnalysisLogEntry);
            else if (WorkingProject.LogBookLedger.LastViewedLogBookSample != null)
                analysisLogNavigator1.CurrentLogBookObject = WorkingProject.LogBookLedger.LastViewedLogBookSample;

            //Setup magic methods for spike event auto-handling
            LorsaNor.Helpers.GUIHelpers.SetUpSpikeDropDownSignals(tsddbSpikeControl, WorkingProject);
            // Both spike drop-downs get the same setup: one acts on every entry, the other only on
            // the selected entries.
            LorsaNor.Helpers.GUIHelpers.SetUpSpikeDropDownSignals(tsddbSpikeControl_Selection, WorkingProject);
        }
        
        /// <summary>
        /// Unwiring first means repeated calls never attach a handler twice; C# events would
        /// otherwise call a doubly added handler twice per event.
        /// </summary>
        private void WireUpdateEventHandlers()
        {
            UnWireUpdateEventHandlers();
            this.folvAnalysisLog.SelectionChanged += folvAnalysisLog_SelectionChanged;
            analysisLogNavigator1.WasEdited += AnalysisLogNavigator1_WasEdited;
            dataChart1.simpleDataChart.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so this is safe to call before the
        /// first wiring.
        /// </summary>
        private void UnWireUpdateEventHandlers()
        {
            this.folvAnalysisLog.SelectionChanged -= folvAnalysisLog_SelectionChanged;
            analysisLogNavigator1.WasEdited -= AnalysisLogNavigator1_WasEdited;
            dataChart1.simpleDataChart.HighlightTimeperiodChanged -= simpleDataChart_HighlightTimeperiodChanged;
        }

        /// <summary>
        /// Writes the panel state into every child control in a fixed order: spike and
        /// multi-integration buttons, navigator, chart markers and highlights, chart zoom, then
        /// list contents and list selection.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;

            LayoutGUI();

            //The rest of the method writes to the project, if the 
            //form has been hidden because of a save and close, then return now
            if (this.FindForm() is null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            // Handlers stay off for the rest of this method so that setting the list selection and
            // chart highlights below does not re-enter folvAnalysisLog_SelectionChanged or
            // simpleDataChart_HighlightTimeperiodChanged.
            UnWireUpdateEventHandlers();


            // The selection spike drop-down is enabled only while something is selected; when
            // OptionHelper reports signals disabled for the project its state is left as it is.
            if (!OptionHelper.SignalsDisabled(WorkingProject))
                this.tsddbSpikeControl_Selection.Enabled = PanelState_CurrentlySelectedObjects.Count > 0;

            //If the user has unselected an item, unset this control.
            if (PanelState_CurrentlySelectedObjects.Count != 1)
                PanelState_AddingMultipleTimeperiods = false;



            // The toolbar button's check mark and icon are reset from the flag on every redraw, so
            // the flag is the only state that matters.
            if (PanelState_AddingMultipleTimeperiods)
            {
                this.tsbMultiIntegration.Checked = true;
                this.tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelect_32;
            }
            else
            {
                this.tsbMultiIntegration.Checked = false;
                this.tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelectDisabled_32;
            }

            // With a selection, the navigator follows the first selected entry.
            if (PanelState_CurrentlySelectedObjects.Count > 0)
                analysisLogNavigator1.CurrentAnalysisObject = PanelState_CurrentlySelectedObjects[0];

            analysisLogNavigator1.UpdateGUI();

            // Markers show every integration period in the log; highlights, which the user can
            // drag on the chart, show only a single selected entry's periods, because chart edits
            // are applied to one entry in simpleDataChart_HighlightTimeperiodChanged.
            dataChart1.simpleDataChart.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();

            if (PanelState_CurrentlySelectedObjects.Count == 1)
                dataChart1.simpleDataChart.SetHighlightTimeperiodsAsCopy(PanelState_CurrentlySelectedObjects[0].IntegrationPeriods);
            else
                dataChart1.simpleDataChart.ClearHighlightTimeperiods();

            // Chart zoom is chosen from four cases: nothing selected, one selected while the user
            // is manually zoomed, one selected otherwise, or several selected.
            if (PanelState_CurrentlySelectedObjects.Count <= 0)
            {
                if (analysisLogNavigator1.CurrentLogBookObject is null)
                    dataChart1.UpdateGUI();
                else
                    dataChart1.SetTimeRange(analysisLogNavigator1.CurrentLogBookObject.SampleSpan, analysisLogNavigator1.AutomaticZoom);
            }
            else if (PanelState_CurrentlySelectedObjects.Count == 1 & dataChart1.simpleDataChart.ManualZoomInEffect)
            {
                //If the analysis object has been selected AND we are already manually zooming, then only go to the new 
                //location if the chart is zoomed such that the analysis log selection isn't currently visible, this allows free scrolling
                //of the zoon OR automatically zoom to relevant location 
                //(can happen with sample selection, or automatic zoom feature, need to check conditions later).

                AnalysisLogEntry AnalysisObjectSelected = PanelState_CurrentlySelectedObjects[0];
                //Which sample does the analysis object occur within
                LogBookEntry SampleContainingAnalyis = WorkingProject.LogBookLedger.GetContainingSample(AnalysisObjectSelected.IntegrationPeriods);
                //Which sample is the current zoom window within
                LogBookEntry SampleContainingCurrentVisibleWindow = WorkingProject.LogBookLedger.GetContainingSample(dataChart1.simpleDataChart.GetCurrentTimeperiod());

                // Samples are compared by reference; when neither the entry nor the visible window
                // lies inside any sample both are null and compare equal, so the current zoom is
                // kept as well.
                if (SampleContainingAnalyis == SampleContainingCurrentVisibleWindow)
                    //If both of these set of data are from the same sample, keep the current manual zoom level
                    // (could be set for this particular segment, but that's not important right now)
                    dataChart1.UpdateGUI();
                else if (SampleContainingAnalyis is not null)
                    //otherwise move to the sample we are considering now.
                    dataChart1.SetTimeRange(SampleContainingAnalyis.SampleSpan, analysisLogNavigator1.AutomaticZoom);
            }
            else if (PanelState_CurrentlySelectedObjects.Count == 1)
            {
                //Else, if there is one selected item, zoom to that sample,
                AnalysisLogEntry AnalysisObjectSelected = PanelState_CurrentlySelectedObjects[0];
                //Which sample does the analysis object occur within
                LogBookEntry SampleContainingAnalyis = WorkingProject.LogBookLedger.GetContainingSample(AnalysisObjectSelected.IntegrationPeriods);

                // An entry lying outside every sample leaves the zoom as it was.
                if (SampleContainingAnalyis is not null)
                    dataChart1.SetTimeRange(SampleContainingAnalyis.SampleSpan, analysisLogNavigator1.AutomaticZoom);

            }
            else
            {
                //Else several items.
                //Bundle them into one scrolled window covering all of their samples.
                double MinMinCalTime = double.MaxValue;
                // Sentinels start inverted so the first sample found replaces both. Example:
                // entries lying in samples spanning 10–20 and 35–50 give a zoom range of 10 to 50.
                double MaxMaxCalTime = double.MinValue;

                int SampleIndex = WorkingProject.LogBookLedger.Log.IndexOf(WorkingProject.LogBookLedger.GetContainingSample(PanelState_CurrentlySelectedObjects[0].IntegrationPeriods));

                foreach (AnalysisLogEntry LogEntry in PanelState_CurrentlySelectedObjects)
                {
                    LogBookEntry sample = WorkingProject.LogBookLedger.GetContainingSample(LogEntry.IntegrationPeriods);
                    // Entries outside every sample add nothing to the zoom range.
                    if (sample is not null)
                    {
                        if (sample.SampleSpan.StartTime < MinMinCalTime)
                            MinMinCalTime = sample.SampleSpan.StartTime;

                        if (sample.SampleSpan.EndTime > MaxMaxCalTime)
                            MaxMaxCalTime = sample.SampleSpan.EndTime;
                    }

                    if (WorkingProject.LogBookLedger.Log.IndexOf(sample) != SampleIndex)
                        SampleIndex = -1;
                }
                dataChart1.simpleDataChart.SetZoomByRangeX(MinMinCalTime, MaxMaxCalTime, false);
            }
            // The list is refilled from the project's list on every redraw and the panel's
            // selection is pushed back onto it afterwards, so the panel state, not the list
            // control, decides what is selected.
            this.folvAnalysisLog.SetObjects(WorkingProject.AnalysisLog.AnalysisList);
            this.folvAnalysisLog.SelectedObjects = PanelState_CurrentlySelectedObjects;

            // Scrolls to the last selected entry so a newly added or moved selection is in view.
            if (PanelState_CurrentlySelectedObjects.Count > 0)
                this.folvAnalysisLog.EnsureModelVisible(PanelState_CurrentlySelectedObjects [PanelState_CurrentlySelectedObjects.Count - 1]);

            // Handlers come back only after every control has been written.
            WireUpdateEventHandlers();
        }
        /// <summary>
        /// Routes an edit to OnWasEdited unless the form is closing.
        /// </summary>
        private void UpdateObjects()
        {
            if (!IsFormSavingAndClosing)
                OnWasEdited();
        }

        public void LayoutGUI()
        {

        }

        // End of Overrides

        #region GUI Event handling

        private void AnalysisLogNavigator1_WasEdited(object sender, EventArgs e)
        {
            // The navigator's current entry becomes the sole selection; when it has none, the
            // selection ends up empty.
            PanelState_CurrentlySelectedObjects.Clear();

            if (analysisLogNavigator1.CurrentAnalysisObject is not null)
                PanelState_CurrentlySelectedObjects.Add(analysisLogNavigator1.CurrentAnalysisObject);

            OnWasEdited();
        }

        /// <summary>
        /// Applies a chart highlight change (add, delete or edit of a time period) to the project,
        /// then ends multi-integration mode and notifies.
        /// </summary>
        private void simpleDataChart_HighlightTimeperiodChanged(object sender, HighlightTimeperiodChangedEventArgs e)
        {
            //Get selected analysisLogEntry if there is only one, most functions will only work with one.
            AnalysisLogEntry selectedEntry = null;
            // With zero or several selected entries, selectedEntry stays null, so Deleting and
            // Editing do nothing and Adding always creates a new entry.
            if (PanelState_CurrentlySelectedObjects.Count == 1)
                selectedEntry = PanelState_CurrentlySelectedObjects[0];

            switch (e.Action)
            {
                #region Adding
                case TimeperiodAction.Adding:
                    // In multi-integration mode the new period joins the single selected entry;
                    // otherwise a new entry is created and becomes the only selection, and if
                    // creation fails the selection is left unchanged.
                    if (this.PanelState_AddingMultipleTimeperiods && selectedEntry is not null)
                    {
                        WorkingProject.ANLYS_AddIntegrationPeriodToAnalysisLogEntry(selectedEntry, 
                                                                                    e.NewTimeperiodValue, false);
                    }
                    else
                    {
                        if (WorkingProject.ANLYS_CreateNewAnalysisLogEntry(e.NewTimeperiodValue, out selectedEntry, false))
                        {
                            PanelState_CurrentlySelectedObjects.Clear();
                            PanelState_CurrentlySelectedObjects.Add(selectedEntry);
                        }

                    }
                    // Re-sorting keeps AnalysisList in the order that FormatRow's previous-entry
                    // lookup and the index-based menu actions depend on.
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    break;
                #endregion
                #region Deleting
                case TimeperiodAction.Deleting:
                    // Example of the check below: an entry with three periods losing one keeps two
                    // and stays selected; an entry left with one period or none hands the
                    // selection to the first entry of the sample that held the removed period, or
                    // to nothing if that sample has no entries.
                    if (selectedEntry is not null)
                    {
                        //Remove this integration period from the selected entry
                        WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(selectedEntry, e.OldTimeperiodValue, false);

                        //if there are no more periods in the current selected object, then remove it
                        if (selectedEntry.IntegrationPeriods.Count <= 1)
                        {
                            // Clearing first means that when the sample has no remaining entries,
                            // the selection ends up empty.
                            PanelState_CurrentlySelectedObjects.Clear();
                            //Move to next analysis log entry in remaining set.
                            LogBookEntry relevantSample = WorkingProject.LogBookLedger.GetContainingSample(e.OldTimeperiodValue);
                            List<AnalysisLogEntry> list = WorkingProject.AnalysisLog.GetFromSample(relevantSample);
                            if (list.Count > 0)
                                PanelState_CurrentlySelectedObjects.Add(list[0]);
                        }
                    }
                    break;
                #endregion
                #region Editing
                // The old period is swapped for the new one on the selected entry, and the list is
                // re-sorted because the entry's start time may have moved.
                case TimeperiodAction.Editing:
                    if (selectedEntry is not null)
                    {
                        WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(selectedEntry, e.OldTimeperiodValue, e.NewTimeperiodValue);
                        WorkingProject.AnalysisLog.AnalysisList.Sort();
                    }
                    break;
                    #endregion
            }

            // Every chart action turns multi-integration mode off, so after one added period the
            // next added period creates a new entry unless the user toggles the mode on again.
            this.PanelState_AddingMultipleTimeperiods = false;
            OnWasEdited();
        }

        /// <summary>
        /// Escape clears the list selection and Delete removes the selected entries, each only
        /// while the list has focus, holds a selection, and is not editing a cell; every other key
        /// goes to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape & folvAnalysisLog.Focused & folvAnalysisLog.SelectedObjects.Count > 0 & !folvAnalysisLog.IsCellEditing)
            {
                folvAnalysisLog.SelectedObjects = null;
                return true;
            }
            else if (keyData == Keys.Delete & folvAnalysisLog.Focused & folvAnalysisLog.SelectedObjects.Count > 0 & !folvAnalysisLog.IsCellEditing)
            {
                // With the option off, Delete is not consumed and falls through to the base
                // handling.
                if (LADRlib.LADRlibSystem.SystemConfig.Options.GetOption("Program.AllowDeleteKeyToDeleteFromLists").BooleanValue)
                {
                    this.DeleteSelectedEntries_Click(DeleteSelectedEntries, EventArgs.Empty);
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Adopts the list control's selection into the panel state only when it really differs, so
        /// selection echoes caused by redraws do not trigger another edit cycle.
        /// </summary>
        private void folvAnalysisLog_SelectionChanged(object sender, EventArgs e)
        {
            //If they are the same, don't update anything, this method just needs to take care of the control state 
            //supporting removing the chart marker selection borders.
            List<AnalysisLogEntry> SelectedAsList = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry LogEntry in folvAnalysisLog.SelectedObjects)
                SelectedAsList.Add(LogEntry);
         
            // The comparison is by position: list selection [A, B] against panel state [B, A]
            // counts as different, and the panel state is replaced.
            bool DifferentSelection = false;
            if (SelectedAsList.Count != PanelState_CurrentlySelectedObjects.Count)
                DifferentSelection = true;
            else
            {
                for (int i = 0; i < SelectedAsList.Count; i++)
                {
                    if (PanelState_CurrentlySelectedObjects[i] != SelectedAsList[i])
                    {
                        DifferentSelection = true;
                        break;
                    }
                }
            }

            //Only update if there was a full selection refresh (not auto triggered by chart updates)
            if (DifferentSelection)
            {
                // The shared list is refilled rather than reassigned; a changed selection also
                // ends multi-integration mode.
                PanelState_CurrentlySelectedObjects.Clear();
                PanelState_CurrentlySelectedObjects.AddRange(SelectedAsList);

                PanelState_AddingMultipleTimeperiods = false;

                OnWasEdited();
            }
        }

        /// <summary>
        /// Instance field initializers run before the constructor body, so this helper already
        /// exists when the constructor asks it for columns.
        /// </summary>
        private AnalysisLogColumns AnalysisLogColumns = new AnalysisLogColumns();
        /// <summary>
        /// The panel's record of which entries are selected; UpdateGUI pushes it into the list
        /// control and most handlers read it instead of the control's own selection.
        /// </summary>
        private List<AnalysisLogEntry> PanelState_CurrentlySelectedObjects = new List<AnalysisLogEntry>();

        #endregion


        /// <summary>
        /// This sets whether normal singular timeperiods are replaced with additional timeperiods when the user selects a new time.
        /// Only valid if one analysis entry is selected, but you could pass all the periods from a multiple select into one.
        /// </summary>
        private bool PanelState_AddingMultipleTimeperiods = false;
        
        /// <summary>
        /// Builds the designer controls, swaps in the analysis log columns, installs the tooltip
        /// getter and configures the chart for editing integration periods along the time axis.
        /// </summary>
        public AnalysisLogPanel()
        {
            InitializeComponent();

            // Assignment of columns to be used
            this.folvAnalysisLog.AllColumns.Clear();
            // GetColumn searches this set by name, so every column name used in this class, such
            // as olvcQS, must come from AnalysisLogColumns.
            this.folvAnalysisLog.AllColumns.AddRange(AnalysisLogColumns.GetAnalysisLogColumns());
            this.folvAnalysisLog.RebuildColumns();

            //Assignment of delegate that shows tooltip 
            this.folvAnalysisLog.ShowItemToolTips = true;

            // Tooltips are computed on request: the number column shows the entry's validation
            // message, the period count column lists each period relative to its containing
            // sample, and other columns get null.
            this.folvAnalysisLog.CellToolTipGetter = delegate(OLVColumn col, object x)
            {
                if (col == GetColumn("olvcALNum"))
                {
                    AnalysisLogEntry logEntry = (AnalysisLogEntry)x;
                    // The message is returned whatever the validation outcome, so a valid entry
                    // shows whatever message the validation produces.
                    this.WorkingProject.ValidateAnalysisLogEntry(logEntry, out string message);
                    return message;
                }
                else if (col == GetColumn("olvcNumPeriods"))
                {
                    AnalysisLogEntry A = x as AnalysisLogEntry;
                    LogBookEntry containingSample = WorkingProject.LogBookLedger.GetContainingSample(A.IntegrationPeriods);
                    // Entries that lie outside every sample get an empty tooltip.
                    if (containingSample is null)
                        return "";

                    string Message = "";
                    foreach (TimePeriod tp in A.IntegrationPeriods)
                    {
                        if (containingSample is null)
                            Message += tp.ToString("0.000") + Environment.NewLine;
                        else
                        {
                            // Each period is converted by the containing sample and written with
                            // three decimals, one period per line.
                            TimePeriod ContainedTP = containingSample.GetSampleSpanRelativeTimeperiod(tp);
                            Message += ContainedTP.ToString("0.000") + Environment.NewLine;
                        }
                    }
                    // Trim drops the newline left after the last period.
                    return Message.Trim();
                }


                return null;
            };

            // Selections on the chart run only along X and become new highlight periods that can
            // overlap and be edited, which is what feeds HighlightTimeperiodChanged.
            dataChart1.simpleDataChart.SelectionType = ChartSelectionType.OnlyX;
            dataChart1.simpleDataChart.SetShowHighlightTimeperiods(true);
            dataChart1.simpleDataChart.CanEditHighlightTimeperiods = true;
            dataChart1.simpleDataChart.AddSelectionAsNewHighlightTimeperiods = true;
            dataChart1.simpleDataChart.AllowNewHighlightTimeperiodsToOverlap = true;
            dataChart1.simpleDataChart.SetChartYAxisType(ChartAxisType.SymLog);
            dataChart1.simpleDataChart.SetShowGrid(true);
            dataChart1.simpleDataChart.SetShowScale(true);

            this.folvAnalysisLog.OwnerDraw = true;
        }

        //Multi select
        private void enableMultipleIntegrationPeriodsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleMultiTimeperiods();
        }

        private void copyToAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies to every sample type that LogBookTypeHelper lists.
            CopyToAllSamples(LogBookTypeHelper.AllLogBookTypes());
        }

        private void CopyToAllSamples(List<SampleType> CopyToTypes)
        {
            // Problems are logged to the project's action log instead of thrown: an empty type
            // list is an error, and any selection other than exactly one entry is a warning.
            if (CopyToTypes is null || CopyToTypes.Count <= 0)
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "CopyToAllSamples() must be passed a list of sample types to copy to.");
            else if (PanelState_CurrentlySelectedObjects.Count != 1)
                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "A single analysis log entry must be selected.");
            else
            {
                AnalysisLogEntry EntryToCopy = PanelState_CurrentlySelectedObjects[0];
                WorkingProject.ANLYS_CopyToAllSamples(EntryToCopy, CopyToTypes);
                OnWasEdited();
            }
        }
        
        public void FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes FillDownType)
        {
            // With fewer than two selected rows there is nothing to fill, so an error is logged
            // and nothing changes.
            if (PanelState_CurrentlySelectedObjects.Count <= 1)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "FillDownAnalyisLog() only works with two or more selected rows.");
                return;
            }
            else
            {
                // Sorting mutates the shared selection list itself; the earliest entry becomes the
                // template and the whole sorted selection, template included, is passed on.
                PanelState_CurrentlySelectedObjects.Sort(); //order by time, ascending
                AnalysisLogEntry template = PanelState_CurrentlySelectedObjects[0]; //Use the first one
                WorkingProject.ANLYS_FillDown(FillDownType, template, PanelState_CurrentlySelectedObjects, null);
                OnWasEdited();
            }
        }

        /// <summary>
        /// These seven Fill Down submenu handlers differ only in the AnalysisFillDownTypes value
        /// they pass.
        /// </summary>
        private void everythingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.Everything);
        }
        private void iSCompositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.IS_Composition);
        }
        private void quantificationSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.QuantSetup);
        }
        private void analysisNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.AnalysisName);
        }
        private void relativeIntegrationPeriodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.IntegrationPeriods);
        }
        private void integrationDurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.IntegrationDuration);
        }
        private void CommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDownAnalyisLog(LADRlib.Project.AnalysisFillDownTypes.Comment);
        }

        //IS Report
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The internal standards form is modal and is disposed when the using block ends.
            using (InternalStandardsForm GENERAL_FORM = new InternalStandardsForm(WorkingProfile, WorkingProject))
            {
                // A new project or profile chosen in the dialog is passed on to the host form,
                // which must be a LorsaNorForm.
                GENERAL_FORM.NewProjectProfile += GENERAL_FORM_NewProjectProfile;
                // Blocks until the dialog closes; any project or profile it offers is handled
                // through the handler attached just above.
                GENERAL_FORM.ShowDialog();
            }
        }
        private void GENERAL_FORM_NewProjectProfile(object sender, NewProjectProfileEventArgs e)
        {
            (FindForm() as LorsaNorForm).ReturnFromSubFormHandler(sender, e);
        }

        //Delete All
        private void DeleteAllEntries_Click(object sender, EventArgs e)
        {
            // A separate list is handed over so the removal call is not given the same
            // AnalysisList it removes from.
            List<AnalysisLogEntry> A = new List<AnalysisLogEntry>(WorkingProject.AnalysisLog.AnalysisList);
            WorkingProject.ANLYS_RemoveAnalysisLogEntries(A);
            // Selection and multi-integration mode are reset because the entries they referred to
            // are gone.
            PanelState_AddingMultipleTimeperiods = false;
            PanelState_CurrentlySelectedObjects.Clear();
            OnWasEdited();
        }

        //Delete Selected
        private void DeleteSelectedEntries_Click(object sender, EventArgs e)
        {
            // The shared selection list itself is passed for removal and cleared only afterwards.
            WorkingProject.ANLYS_RemoveAnalysisLogEntries(PanelState_CurrentlySelectedObjects);
            PanelState_AddingMultipleTimeperiods = false;
            PanelState_CurrentlySelectedObjects.Clear();

            OnWasEdited();
        }

        private void olvAnalysisLog_CellClick(object sender, CellClickEventArgs e)
        {
            if (e is null)
                return;
            else if (e.Column is null)
                return;
            else
            {
                if (e.ClickCount == 2)
                {
                    bool EditingEnabled = e.Column.IsEditable;
                }
            }
        }
        private void tsbMultiIntegration_Click(object sender, EventArgs e)
        {
            ToggleMultiTimeperiods();
        }
        /// <summary>
        /// UpdateGUI forces the flag back to false unless exactly one entry is selected, so
        /// toggling with zero or several selected leaves the mode off.
        /// </summary>
        private void ToggleMultiTimeperiods()
        {
            PanelState_AddingMultipleTimeperiods = !PanelState_AddingMultipleTimeperiods;

            UpdateGUI();
        }

        /// <summary>
        /// Only the quantification setup column gets a custom editor: a drop-down list holding
        /// "*None*" plus every setup compatible with the project, preset to the entry's current
        /// setup name.
        /// </summary>
        private void olvAnalysisLog_CellEditStarting(object sender, CellEditEventArgs e)
        {
            AnalysisLogEntry Entry = e.RowObject as AnalysisLogEntry;

            if (e.Column == GetColumn("olvcQS"))
            {
                // The combo box is placed over the cell, uses the list's font, and allows no free
                // text, so only listed names can be chosen.
                e.Control = new ComboBox();
                (e.Control as ComboBox).Bounds = e.CellBounds; // setup combo bounds
                (e.Control as ComboBox).Font = (sender as ObjectListView).Font; //Make sure that the font matches
                (e.Control as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;

                //Add default blank
                (e.Control as ComboBox).Items.Add("*None*");

                //Add items
                foreach (QuantSetup QS in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    // Setups the project rejects are not offered, so the editor cannot assign an
                    // incompatible one.
                    if (WorkingProject.IsQuantSetupCompatibleWithProject(QS, out _))
                        (e.Control as ComboBox).Items.Add(QS.UniqueName);
                }

                //If there are no items, don't let them edit it.
                if ((e.Control as ComboBox).Items.Count == 0)
                    e.Cancel = true;
                else
                    (e.Control as ComboBox).Text = Entry.QuantSetupName;
            }
        }

        /// <summary>
        /// Writes the quantification setup choice to the entry directly; edits on other columns
        /// return early and are applied by the list view as usual.
        /// </summary>
        private void olvAnalysisLog_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel)
                return;

            // Rows whose model is not an analysis log entry are left alone.
            AnalysisLogEntry Entry = e.RowObject as AnalysisLogEntry;
            if (Entry is null)
                return;

            if (e.Column == GetColumn("olvcQS"))
            {
                // This must match the "*None*" text added in olvAnalysisLog_CellEditStarting,
                // which stands for clearing the setup.
                string QSString = (e.Control as ComboBox).Text;

                if (QSString == "*None*")
                    Entry.ClearQS();
                else
                {
                    // An unknown or incompatible name leaves the entry's setup unchanged.
                    QuantSetup QS = WorkingProject.QuantificationSetups.GetByName(QSString);
                    if (QS is not null && WorkingProject.IsQuantSetupCompatibleWithProject(QS, out _))
                        Entry.SetQS(QS);
                }
            }
            else
                return;

            ((ObjectListView)sender).RefreshItem(e.ListViewItem);

            //Mark the edit as cancelled because we want to do it ourselves, not let the listview do it for us.
            e.Cancel = true;
        }

        /// <summary>
        /// Returns a column by name, useful for re-ordering and configuring columns from the outside.
        /// </summary>
        public OLVColumn GetColumn(string Name)
        {
            // A linear search by Name over all columns, visible or not; an unknown name returns
            // null, which then simply fails every column comparison in the handlers.
            foreach (OLVColumn c in this.folvAnalysisLog.AllColumns)
            {
                if (c.Name == Name)
                    return c;
            }

            return null;
        }
        /// <summary>
        /// Runs the automatic time period search through the host form's GenericAsync; the host
        /// form must be a LorsaNorForm here and in every other async action below.
        /// </summary>
        private void automaticTimePeriodsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutomaticTimeperiodsAsync();
        }
        private void AutomaticTimeperiodsAsync()
        {
            (this.FindForm() as LorsaNorForm).GenericAsync("automatic time periods", () =>
            {
                AutoTimePeriods.FindAutoTimePeriods(WorkingProject, true, true);
            });
        }

        #region Spike dropdown (all)
        /// <summary>
        /// The "(ALL)" drop-down acts on the whole analysis log rather than the selection.
        /// </summary>
        private void tsbSpikes_Undo_Click(object sender, EventArgs e)
        {
            UndoSpikesAsync();
        }

        private void UndoSpikesAsync()
        {
            (this.FindForm() as LorsaNorForm).GenericAsync("undoing spikes (ALL)", () =>
            {
                WorkingProject.UndoAndResetSpikesFromAnalysis();
            });
        }

        private void tsbSpikes_RemoveLvl1_Click(object sender, EventArgs e)
        {
            // The three level handlers differ only in the SpikeRemovalLevel they pass.
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl2_Click(object sender, EventArgs e)
        {
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl3_Click(object sender, EventArgs e)
        {
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }

        /// <summary>
        /// The chosen level is captured by the lambda and applied to the project's whole analysis
        /// log.
        /// </summary>
        private void RemoveSpikesAtLevelAsync(SpikeRemovalLevel SpikeLevel)
        {
            (this.FindForm() as LorsaNorForm).GenericAsync("removing spikes (ALL)", () =>
            {
                WorkingProject.DetectAndRemoveSpikes_AnalysisLog(SpikeLevel);
            });
        }
        #endregion

        #region Spike dropdown selection
        /// <summary>
        /// The "(Selection)" drop-down acts only on the integration periods of the selected
        /// entries.
        /// </summary>
        private void tsbSpikes_Undo_Click_Selection(object sender, EventArgs e)
        {
            UndoSpikes_SelectionAsync();
        }
        /// <summary>
        /// The periods are collected into a local list before GenericAsync is called, and the
        /// lambda captures that list, not the shared selection. Example: two selected entries with
        /// two periods and one period give three periods.
        /// </summary>
        private void UndoSpikes_SelectionAsync()
        {
            //Build ranges
            var SelectedIntegrationPeriods = new List<TimePeriod>();

            foreach (AnalysisLogEntry EntryToRemove in PanelState_CurrentlySelectedObjects)
                SelectedIntegrationPeriods.AddRange(EntryToRemove.IntegrationPeriods);

            // Nothing starts when there is no selection or the selected entries have no periods.
            if (SelectedIntegrationPeriods.Count <= 0)
                return;


            //And undo a range of spikes.

            (this.FindForm() as LorsaNorForm).GenericAsync("undoing spikes", () =>
            {
                WorkingProject.UndoAndResetSpikes(SelectedIntegrationPeriods, null, LADRlib.Project.SpikeResetAction.UndoAndReset);
            });
        }
        private void tsbSpikes_RemoveLvl1_Click_Selection(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl2_Click_Selection(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl3_Click_Selection(object sender, EventArgs e)
        {
            RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }

        /// <summary>
        /// Collects every integration period of the selected entries and runs spike removal at the
        /// chosen level only over those ranges.
        /// </summary>
        private void RemoveSpikesAtLevel_SelectionAsync(SpikeRemovalLevel SpikeLevel)
        {
            //Build ranges
            var SelectedIntegrationPeriods = new List<TimePeriod>();

            foreach (AnalysisLogEntry EntryToRemove in PanelState_CurrentlySelectedObjects)
                SelectedIntegrationPeriods.AddRange(EntryToRemove.IntegrationPeriods);

            // An empty selection, or selected entries without periods, starts no work.
            if (SelectedIntegrationPeriods.Count <= 0)
                return;

            //And remove a range of spikes.
            (this.FindForm() as LorsaNorForm).GenericAsync("removing spikes", () =>
            {
                WorkingProject.DetectAndRemoveSpikes(SelectedIntegrationPeriods, false, SpikeLevel);
            });

        }
        #endregion



        /// <summary>
        /// Runs after the list view has stored a cell edit; a change to any start, end or total
        /// time column can move the entry, so the list is re-sorted before notifying. The
        /// non-short-circuit | evaluates every GetColumn lookup.
        /// </summary>
        private void olvAnalysisLog_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if ((e.Column == GetColumn("olvcStartTime")) | (e.Column == GetColumn("olvcStartTimeAbsolute")) | (e.Column == GetColumn("olvcEndTime")) | (e.Column == GetColumn("olvcEndTimeAbsolute")) | (e.Column == GetColumn("olvcTotalTime")))
            {
                WorkingProject.AnalysisLog.AnalysisList.Sort();
            }

            this.OnWasEdited();
        }

        /// <summary>
        /// Decorates a row to show where the navigator's current sample sits among the entries, but
        /// only when no entry is selected and a sample is current.
        /// </summary>
        private void folvAnalysisLog_FormatRow(object sender, FormatRowEventArgs e)
        {
            AnalysisLogEntry X = e.Model as AnalysisLogEntry;
            if (X is null)
                return;

            if (this.PanelState_CurrentlySelectedObjects.Count > 0)
                return;

            if (this.analysisLogNavigator1.CurrentLogBookObject is null)
                return;

            // A linear IndexOf runs for every row formatted; the row must belong to the project's
            // list, otherwise it is skipped.
            int Index = WorkingProject.AnalysisLog.AnalysisList.IndexOf(X);

            if (Index < 0)
                return;

            TimePeriod inBetween = null;

            // The gap before the first entry starts at the project's minimum time point; for later
            // entries it starts at the end of the previous entry's span, which assumes the list is
            // sorted.
            if (Index == 0)
                inBetween = new TimePeriod(WorkingProject.ProjectData.MinimumTimepoint, X.GetTotalIntegrationSpan().StartTime);
            else
            {
                int PreviousIndex = Index - 1;
                inBetween = new TimePeriod(WorkingProject.AnalysisLog.AnalysisList[PreviousIndex].GetTotalIntegrationSpan().EndTime, X.GetTotalIntegrationSpan().StartTime);
            }

            // Example: an entry ending at 50 followed by one starting at 80, with the current
            // sample at 55–75, marks the second row as the place between rows where the sample
            // falls.
            if (inBetween.Contains(this.analysisLogNavigator1.CurrentLogBookObject.SampleSpan))
            {
                e.Item.Decoration = new LorsaNor.AnalysisLog.CellDecorations.InBetweenRowsCellDecoration();
            }
            else if ((Index >= WorkingProject.AnalysisLog.AnalysisList.Count - 1) && this.analysisLogNavigator1.CurrentLogBookObject.SampleSpan.StartTime > X.GetTotalIntegrationSpan().EndTime)
            {
                // The last row is marked instead when the current sample starts after that entry's
                // span ends, meaning the sample lies beyond every entry.
                e.Item.Decoration = new LorsaNor.AnalysisLog.CellDecorations.FinalRowCellDecoration();
            }
        }

        /// <summary>
        /// Menu states are recomputed each time the menu opens. Copy and Fill Down read the panel's
        /// selection, while Edit, Repeat and the Modify items read the list control's selected
        /// indices.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Automatic Time Periods and its separator show only in development builds.
            automaticTimePeriodsToolStripMenuItem.Visible = LADRlibSystem.DEVELOPMENT_VERSION;
            toolStripSeparator8.Visible = automaticTimePeriodsToolStripMenuItem.Visible;


            copyToAllSamplesToolStripMenuItem.Enabled = this.PanelState_CurrentlySelectedObjects.Count == 1;
            fillDownToSelectedRowsToolStripMenuItem.Enabled = this.PanelState_CurrentlySelectedObjects.Count > 1;
            // Importing is offered only into an empty log, exporting only from a non-empty one.
            importFromFileToolStripMenuItem.Enabled = this.WorkingProject.AnalysisLog.AnalysisList.Count <= 0;
            exportToFileToolStripMenuItem.Enabled = this.WorkingProject.AnalysisLog.AnalysisList.Count > 0;
            editToolStripMenuItem.Enabled = this.folvAnalysisLog.SelectedIndices.Count == 1;
            modifySelectionToolStripMenuItem.Enabled = this.folvAnalysisLog.SelectedIndices.Count > 0;
            repeatToolStripMenuItem.Enabled = this.folvAnalysisLog.SelectedIndices.Count == 1;
            truncateExtendToolStripMenuItem.Enabled = this.folvAnalysisLog.SelectedIndices.Count > 0;
        }

        private void importFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing the name stops the previous choice being prefilled.
            openImportFileDialog.FileName = "";
            openImportFileDialog.InitialDirectory = SystemConfig.PrevPaths.GetLastLogBookFolder(); //Start in the same folder that the user last saved/loaded a LogBook list from  //C:\Xcalibur\sequence\*.csv

            if (openImportFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen file's path is stored as the shared last LogBook folder, so the next
                // LogBook or analysis list dialog starts near it.
                SystemConfig.PrevPaths.SetLastLogBookFolder(openImportFileDialog.FileName);

                // A failed import is reported to the error collator, and OnWasEdited runs whether
                // or not the import succeeded.
                if (!WorkingProject.ImportAnalysisListFromFile(openImportFileDialog.FileName, out string errormsg))
                    WorkingProject.ErrorCollator.Add(ErrorLevel.Lv2_Error, errormsg);

                this.OnWasEdited();
            }
        }

        private void exportToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.FileName = "";
            saveFileDialog1.InitialDirectory = SystemConfig.PrevPaths.GetLastLogBookFolder(); //Start in the same folder that the user last saved/loaded a LogBook list from  //C:\Xcalibur\sequence\*.csv            

            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                SystemConfig.PrevPaths.SetLastLogBookFolder(saveFileDialog1.FileName);

                // Success and failure are both reported to the error collator; no edit
                // notification is raised because exporting leaves the log unchanged.
                if (!WorkingProject.ExportAnalysisListToFile(saveFileDialog1.FileName, out string errormsg))
                    WorkingProject.ErrorCollator.Add(ErrorLevel.Lv2_Error, errormsg);
                else
                    WorkingProject.ErrorCollator.Add(ErrorLevel.Lv0_Info, "Analysis Log exported to file \"" + saveFileDialog1.FileName + "\".");
            }
        }

        /// <summary>
        /// This currently doesn't support modular type operations
        /// </summary>
        private void timeShiftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var Form = new ModifyTimeShiftForm(WorkingProject, FindForm()))
            {
                Form.ShowDialog(this);

                // A cancelled dialog or a shift of zero changes nothing; & evaluates both sides.
                if (!Form.Cancelled & Form.TimeShiftValue != 0)
                {
                    // Selected rows are processed from the last index to the first, and the list
                    // is re-sorted only after all of them are done.
                    var indices = GeneralHelpers.ConvertToIntList(this.folvAnalysisLog.SelectedIndices);
                    indices.Sort();
                    indices.Reverse();

                    foreach (int index in indices)
                    {
                        AnalysisLogEntry aEntry = WorkingProject.AnalysisLog.AnalysisList[index];
                        // The containing sample is found from the periods before any shift, and
                        // shifted periods are kept within that sample.
                        LogBookEntry PriorSample = WorkingProject.LogBookLedger.GetContainingSample(aEntry.IntegrationPeriods);

                        // Periods are walked from last to first because one may be removed from
                        // IntegrationPeriods inside the loop, and going backwards keeps the
                        // remaining lower indices valid.
                        for (int sindex = aEntry.IntegrationPeriods.Count - 1; sindex >= 0; sindex--)
                        {
                            TimePeriod prevIP = aEntry.IntegrationPeriods[sindex];
                            TimePeriod newIP = new TimePeriod(prevIP.StartTime + (double)Form.TimeShiftValue, prevIP.EndTime + (double)Form.TimeShiftValue);

                            // Example of the clamping below: in a sample spanning 100–200, period
                            // 180–195 shifted by 10 becomes 190–205 and is cut back to 190–200.
                            // Without a containing sample the period is shifted unclamped.
                            if (PriorSample is not null && !newIP.Intersects(PriorSample.SampleSpan))
                                //Remove the IP if the new time isn't inside the sample.
                                WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(aEntry, prevIP, false);
                            else if (PriorSample is not null)
                            {
                                //Restrain the IP to start and end inside the sample.
                                if (newIP.EndTime > PriorSample.SampleSpan.EndTime)
                                    newIP.EndTime = PriorSample.SampleSpan.EndTime;

                                if (newIP.StartTime < PriorSample.SampleSpan.StartTime)
                                    newIP.StartTime = PriorSample.SampleSpan.StartTime;
                            }

                            WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(aEntry, prevIP, newIP);
                        }
                    }



                    // Shifts can reorder entries, so the list is sorted once after all updates.
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Editing is offered only for exactly one selected row whose entry has exactly one
        /// integration period; other selections return silently.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.folvAnalysisLog.SelectedObjects.Count != 1)
                return;

            var A = (AnalysisLogEntry)this.folvAnalysisLog.SelectedObject;

            if (A.IntegrationPeriods.Count != 1)
                return;

            var IP = A.IntegrationPeriods[0];
            LogBookEntry smal = WorkingProject.LogBookLedger.GetContainingSample(A.IntegrationPeriods);

            using (var Form = new ModifyEditForm(WorkingProject, FindForm(), IP, ModifyEditForm.EditingStyle.AnalysisLog))
            {
                Form.ShowDialog(this);

                // A new period that does not fit inside the entry's containing sample is dropped
                // without a message.
                if (!Form.Cancelled && smal.SampleSpan.Contains(Form.NewTimeperiod))
                {
                    WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(A, IP, Form.NewTimeperiod);
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Creates copies of a single-period entry placed one after another with a gap, named after
        /// the original with a running suffix and given its setup name and comment.
        /// </summary>
        private void repeatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int count = 0;

            if (this.folvAnalysisLog.SelectedObjects.Count != 1)
                return;

            var A = (AnalysisLogEntry)this.folvAnalysisLog.SelectedObject;

            if (A.IntegrationPeriods.Count != 1)
                return;

            LogBookEntry smal = WorkingProject.LogBookLedger.GetContainingSample(A.IntegrationPeriods);

            using (var Form = new ModifyRepeatForm(WorkingProject, FindForm(), ModifyRepeatForm.EditingStyle.AnalysisLog))
            {
                Form.ShowDialog(this);

                if (!Form.Cancelled)
                {
                    double Gap = (double)Form.GapValue;
                    var IP = A.IntegrationPeriods[0];
                    // Each copy moves by its own length plus the gap. Example: period 10–15 with
                    // gap 2 becomes 17–22, then 24–29.
                    TimePeriod IPnext = IP.Shift(IP.TotalTimeSpan + Gap);

                    switch (Form.StyleOfRepeat)
                    {
                        case ModifyRepeatForm.RepeatStyle.EndOfSample:
                            // Copies continue while they fit fully inside the sample, so the last
                            // copy is the one before the first that would cross its end.
                            while (smal.SampleSpan.Contains(IPnext))
                            {
                                if (WorkingProject.ANLYS_CreateNewAnalysisLogEntry(IPnext, out AnalysisLogEntry Anew, false))
                                {
                                    count++;
                                    // count rises only when creation succeeds, so suffixes number
                                    // the copies actually made, such as _1 and _2.
                                    Anew.Name = A.Name + "_" + count.ToString();
                                    Anew.QuantSetupName = A.QuantSetupName;
                                    Anew.AnalysisComment = A.AnalysisComment;
                                }

                                IPnext = IPnext.Shift(IPnext.TotalTimeSpan + Gap);
                            }

                            break;
                        case ModifyRepeatForm.RepeatStyle.NumberOfTimes:
                            // Stops after NumRepeats copies or when the next copy leaves the
                            // sample, whichever comes first.
                            for (int i = 0; i < Form.NumRepeats && smal.SampleSpan.Contains(IPnext); i++)
                            {
                                if (WorkingProject.ANLYS_CreateNewAnalysisLogEntry(IPnext, out AnalysisLogEntry Anew, false))
                                {
                                    count++;
                                    Anew.Name = A.Name + "_" + count.ToString();
                                    Anew.QuantSetupName = A.QuantSetupName;
                                    Anew.AnalysisComment = A.AnalysisComment;
                                }

                                IPnext = IPnext.Shift(IPnext.TotalTimeSpan + Gap);
                            }
                            break;
                    }
                }
            }

            // Sorting and notification happen only if at least one copy was created.
            if (count > 0)
            {
                WorkingProject.AnalysisLog.AnalysisList.Sort();
                this.OnWasEdited();
            }
        }

        /// <summary>
        /// Moves the start and end of every selected entry's single period by separate amounts; if
        /// any selected entry has other than exactly one period, the whole action is abandoned
        /// before the dialog opens.
        /// </summary>
        private void truncateExtendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Selected = GeneralHelpers.ConvertToIntList(this.folvAnalysisLog.SelectedIndices);

            if (Selected.Count <= 0)
                return;

            // Starts as the widest possible span so the first selected period replaces it; the
            // form is then given the shortest selected period.
            TimePeriod MinPeriod = new TimePeriod(double.MinValue, double.MaxValue);
            foreach (int index in Selected)
            {
                if (WorkingProject.AnalysisLog.AnalysisList[index].IntegrationPeriods.Count != 1)
                    return;
                else if (WorkingProject.AnalysisLog.AnalysisList[index].IntegrationPeriods[0].TotalTimeSpan < MinPeriod.TotalTimeSpan)
                    MinPeriod = WorkingProject.AnalysisLog.AnalysisList[index].IntegrationPeriods[0].Clone();
            }

            using (var Form = new ModifyTruncateExtendForm(WorkingProject, FindForm(), MinPeriod))
            {
                Form.ShowDialog(this);

                // Nothing changes on cancel or when both offsets are zero. Example: period 10–20
                // with start offset 2 and end offset -3 becomes 12–17.
                if (!Form.Cancelled & (Form.StartTimeValue != 0 | Form.EndTimeValue != 0))
                {
                    foreach (int index in Selected)
                    {
                        AnalysisLogEntry aEntry = WorkingProject.AnalysisLog.AnalysisList[index];
                        var prevIP = aEntry.IntegrationPeriods[0];
                        var newIP = new TimePeriod(prevIP.StartTime + (double)Form.StartTimeValue, prevIP.EndTime + (double)Form.EndTimeValue);
                        WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(aEntry, prevIP, newIP);
                    }

                    // Changed start times can reorder entries, so the list is re-sorted before
                    // notifying.
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    this.OnWasEdited();
                }
            }
        }
    }
}
