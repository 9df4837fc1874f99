/*
 * Lets the user edit the calibration time periods of the working project, shown as a list on the
 * left and as highlight periods on a chart on the right. `InitControl` must supply the profile and
 * project before anything else runs, because every column getter and handler reads
 * `WorkingProject`. Edits from the chart, from list cells, from context-menu items and from spike
 * removal all change the project's `Calibrations.WorkingTimeSpans` and then go through
 * `TimeperiodsChanged`. That method clears the derived results and ends in `OnWasEdited`, which
 * either raises `WasEdited` or redraws the list and chart through `UpdateGUI`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BrightIdeasSoftware;

using LADRlib;
using LADRlib.MathLib;
using LADRlib.LogBook;
using LADRlib.Misc;

using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Helpers;
using LADRlib.Processing.Spikes;

namespace LorsaNor.Calibrations
{
    public partial class CalibrationsTimespansPanel : UserControl
    {
        Profile WorkingProfile;
        Project WorkingProject;

        public event EventHandler WasEdited;
        /// <summary>
        /// When any handler is attached to `WasEdited`, this method only raises the event and does
        /// not refresh the panel itself; with no handler it refreshes the list and chart directly.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                UpdateGUI();
            }
        }

        /// <summary>
        /// Row to scroll into view on the next `UpdateGUI`; -1 means none. It is set by the chart
        /// handler and reset to -1 after one use, whether or not it was in range.
        /// </summary>
        int ShowThisIndex = -1;

        public CalibrationsTimespansPanel()
        {
            InitializeComponent();

            //ever changing chart works better if these are just assigned from here:
            dataChartViewer1.dataChart1.simpleDataChart.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;

            // Supplies the icons that `olvColSampleName.ImageGetter` picks by the index it returns
            // for each entry type.
            this.CalTimeSpans_TimeperiodList.SmallImageList = GUIHelpers.SampleTypeImageList();

            // Shows the 1-based position of the containing logbook entry, so an entry at `Log`
            // index 0 shows as 1. It shows "--" when no entry contains the period or the entry is
            // not in `Log`.
            this.olvCol_LBNum.AspectGetter = (x) =>
            {
                TimePeriod tp = (TimePeriod)x;
                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbEntry != null && WorkingProject.LogBookLedger.Log.Contains(lbEntry))
                {
                    return WorkingProject.LogBookLedger.Log.IndexOf(lbEntry) + 1;
                }
                else
                {
                    return "--";
                }
            };

            this.olvColSampleName.AspectGetter = (x) =>
            {
                TimePeriod tp = (TimePeriod)x;
                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbEntry != null)
                {
                    return lbEntry.SampleName;
                }
                else
                {
                    return "--";
                }
            };

            this.olvColSampleName.ImageGetter = (x) =>
            {
                TimePeriod tp = (TimePeriod)x;
                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbEntry != null)
                {
                    return LogBookTypeHelper.LogBookTypeToIndex(lbEntry.MasterLogBookEntryType);
                }
                else
                {
                    // -1 means the row is drawn without an icon.
                    return -1;
                }
            };

            this.olvCol_LocalTime_Start.AspectGetter = (x) =>
            {
                //local sample time, only valid relatient to a samples start
                TimePeriod tp = (TimePeriod)x;

                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbEntry != null)
                {
                    return lbEntry.GetSampleSpanRelativeTimepoint(tp.StartTime);
                }
                else
                {
                    return "--";
                }
            };

            this.olvCol_LocalTime_End.AspectGetter = (x) =>
            {
                //local sample time, only valid relatient to a samples start
                TimePeriod tp = (TimePeriod)x;
                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbEntry != null)
                {
                    return lbEntry.GetSampleSpanRelativeTimepoint(tp.EndTime);
                }
                else
                {
                    return "--";
                }
            };

            // Edits the absolute start and keeps the old end. Text that fails to parse, or a null
            // row, leaves the project unchanged.
            this.olvCol_Start.AspectPutter = (x, NewValue) =>
            {
                double newDB;
                if (!Parsing.TryParseDouble(NewValue.ToString(), out newDB))
                {
                    return; //bail.
                }
                TimePeriod oldtp = (TimePeriod)x;
                if (oldtp == null)
                {
                    return; //bail.
                }

                // The old period is replaced through the project rather than changed in place, so
                // the chart and list are rebuilt from the project's list.
                TimePeriod newtp = new TimePeriod(newDB, oldtp.EndTime);
                WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(oldtp, newtp);
                TimeperiodsChanged();
            };

            // The typed value is relative to the containing sample and is turned into an absolute
            // time before the update. If no sample contains the period, the edit is dropped
            // without any message and `TimeperiodsChanged` is not called here.
            this.olvCol_LocalTime_Start.AspectPutter = (x, NewValue) =>
            {
                double newDB;
                if (!Parsing.TryParseDouble(NewValue.ToString(), out newDB))
                {
                    return; //bail.
                }
                TimePeriod oldtp = (TimePeriod)x;
                if (oldtp == null)
                {
                    return; //bail.
                }

                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(oldtp);
                
                if (lbEntry != null)
                {
                    double Local_newDB = lbEntry.GetSampleSpanAbsoluteTimepoint(newDB);

                    TimePeriod newtp = new TimePeriod(Local_newDB, oldtp.EndTime);
                    WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(oldtp, newtp);
                    TimeperiodsChanged();
                }
            };

            this.olvCol_End.AspectPutter = (x, NewValue) =>
            {
                double newDB;
                if (!Parsing.TryParseDouble(NewValue.ToString(), out newDB))
                {
                    return; //bail.
                }
                TimePeriod oldtp = (TimePeriod)x;
                if (oldtp == null)
                {
                    return; //bail.
                }

                TimePeriod newtp = new TimePeriod(oldtp.StartTime, newDB);
                WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(oldtp, newtp); 
                TimeperiodsChanged();
            };

            // Works like the local start putter, but keeps the old start and replaces the end.
            this.olvCol_LocalTime_End.AspectPutter = (x, NewValue) =>
            {
                double newDB;
                if (!Parsing.TryParseDouble(NewValue.ToString(), out newDB))
                {
                    return; //bail.
                }
                TimePeriod oldtp = (TimePeriod)x;
                if (oldtp == null)
                {
                    return; //bail.
                }

                LogBookEntry lbEntry = WorkingProject.LogBookLedger.GetContainingSample(oldtp);
                if (lbEntry != null)
                {
                    double Local_newDB = lbEntry.GetSampleSpanAbsoluteTimepoint(newDB);
                    TimePeriod newtp = new TimePeriod(oldtp.StartTime, Local_newDB);
                    WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(oldtp, newtp);
                    TimeperiodsChanged();
                }
            };

            // Keeps the start and moves the end to start plus the typed duration. For example,
            // start 100 with 30 typed gives a new period from 100 to 130.
            this.olvCol_Duration.AspectPutter = (x, NewValue) =>
            {
                double newDB;
                if (!Parsing.TryParseDouble(NewValue.ToString(), out newDB))
                {
                    return; //bail.
                }
                TimePeriod oldtp = (TimePeriod)x;
                if (oldtp == null)
                {
                    return; //bail.
                }

                TimePeriod newtp = new TimePeriod(oldtp.StartTime, oldtp.StartTime + newDB);
                WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(oldtp, newtp);
                TimeperiodsChanged();
            };
        }

        /// <summary>
        /// Must run before `UpdateGUI` or any user action, because the getters, putters and
        /// handlers dereference `WorkingProject`.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            this.WorkingProfile = _WorkingProfile;
            this.WorkingProject = _WorkingProject;

            // Replaces the `FileEntries` viewer type set by the designer, and is set before the
            // viewer's own `InitControl` runs.
            this.dataChartViewer1.ControlState_ViewerType = DataChartViewerType.Samples;
            
            this.dataChartViewer1.InitControl(WorkingProfile, WorkingProject);

            this.dataChartViewer1.SetNavigationType(SampleType.CalibrationStandard);
            // The chart is set up so that an X-only drag becomes a new, editable highlight period
            // that may not overlap existing ones. Each such change comes back through
            // `simpleDataChart_HighlightTimeperiodChanged`.
            this.dataChartViewer1.dataChart1.simpleDataChart.SelectionType = ChartSelectionType.OnlyX;

            this.dataChartViewer1.dataChart1.simpleDataChart.SetShowHighlightTimeperiods(true);

            this.dataChartViewer1.dataChart1.simpleDataChart.CanEditHighlightTimeperiods = true;
            this.dataChartViewer1.dataChart1.simpleDataChart.AddSelectionAsNewHighlightTimeperiods = true;
            this.dataChartViewer1.dataChart1.simpleDataChart.AllowNewHighlightTimeperiodsToOverlap = false;

            this.dataChartViewer1.dataChart1.simpleDataChart.SetChartYAxisType(ChartAxisType.Linear);
            this.dataChartViewer1.dataChart1.simpleDataChart.SetShowGrid(true);
            this.dataChartViewer1.dataChart1.simpleDataChart.SetShowScale(true);

            GUIHelpers.ConfigureTimeColumn(olvCol_Start);
            GUIHelpers.ConfigureTimeColumn(olvCol_End);
            GUIHelpers.ConfigureTimeColumn(olvCol_Duration);
            // Placed after `WorkingProject` is assigned, since the spike drop-down is wired to
            // that project.
            GUIHelpers.SetUpSpikeDropDownSignals(this.tsddbSpikeControl, this.WorkingProject);
        }

        public void UpdateGUI()
        {
            // Sorts the project's list in place, so list rows line up with `WorkingTimeSpans`
            // indices; `showOnChartToolStripMenuItem_Click` relies on this. The second
            // `SetObjects` argument keeps the list's selection and scroll state across the
            // refresh.
            WorkingProject.Calibrations.WorkingTimeSpans.Sort();
            CalTimeSpans_TimeperiodList.SetObjects(WorkingProject.Calibrations.WorkingTimeSpans, true);

            if (ShowThisIndex >= 0)
            {
                // This guard skips an index that no longer fits, for example after a delete has
                // shortened the list.
                if (CalTimeSpans_TimeperiodList.GetItemCount() > 0 && ShowThisIndex < CalTimeSpans_TimeperiodList.GetItemCount())
                {
                    CalTimeSpans_TimeperiodList.EnsureVisible(ShowThisIndex);
                }
                ShowThisIndex = -1;
            }

            //the chart is "ever changing" so we can just update it, no need to use onwasedited here:
            dataChartViewer1.dataChart1.simpleDataChart.SetHighlightTimeperiodsAsCopy(WorkingProject.Calibrations.WorkingTimeSpans);
            dataChartViewer1.UpdateGUI();
        }

        /// <summary>
        /// Turns a chart edit into the matching project call. Adding and editing are handled in
        /// separate branches from deleting, and a change that is none of these still ends in
        /// `TimeperiodsChanged`.
        /// </summary>
        private void simpleDataChart_HighlightTimeperiodChanged(object sender, HighlightTimeperiodChangedEventArgs e)
        {
            if (e.IsAdding)
            {
                WorkingProject.CAL_AddCalibrationWorkingTimeperiod(e.NewTimeperiodValue, false);
            }
            else
            {
                if (e.IsEditing)
                {
                    WorkingProject.CAL_UpdateCalibrationWorkingTimeperiod(e.OldTimeperiodValue, e.NewTimeperiodValue);
                }
                else if (e.IsDeleting)
                {
                    WorkingProject.CAL_RemoveCalibrationWorkingTimeperiod(e.OldTimeperiodValue);
                }
            }

            if (e.IsAdding || e.IsEditing)
            {
                // The new value is looked up rather than assumed present, so a period the project
                // did not keep leaves `ShowThisIndex` unchanged.
                if (WorkingProject.Calibrations.WorkingTimeSpans.Contains(e.NewTimeperiodValue))
                {
                    //it's there!
                    ShowThisIndex = WorkingProject.Calibrations.WorkingTimeSpans.IndexOf(e.NewTimeperiodValue);
                }
            }
            TimeperiodsChanged();
        }

        /// <summary>
        /// Runs for any finished edit in the five time columns without checking `e.Cancel`. So
        /// derived results are cleared here even when the putter bails on bad text.
        /// </summary>
        private void TimeperiodList_CellEditFinishing(object sender, CellEditEventArgs e)
        {

            if (e.Column == olvCol_LocalTime_Start
                || e.Column == olvCol_LocalTime_End
                || e.Column == olvCol_Start
                || e.Column == olvCol_End
                || e.Column == olvCol_Duration)
            {
                TimeperiodsChanged(); //always do a check when timespans change.
            }
        }

        private void deleteTimespanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Delete selected timeperiods:
            //list needs to be copied because deleting will invalidate the indexes in the selectedindicides list!
            List<TimePeriod> ToDelete = new List<TimePeriod>();
            foreach (var item in this.CalTimeSpans_TimeperiodList.SelectedObjects)
            {
                ToDelete.Add((TimePeriod)item);
            }

            // Each removal goes to the project one at a time, followed by a single
            // `TimeperiodsChanged`. With nothing selected, the results are still cleared.
            foreach (var item in ToDelete)
            {
                WorkingProject.CAL_RemoveCalibrationWorkingTimeperiod(item);
            }

            TimeperiodsChanged();
        }

        /// <summary>
        /// Works only from the single `SelectedObject`; with no selection, or a row that is not a
        /// `TimePeriod`, nothing happens. This handler serves the "Update Time Period" menu item.
        /// </summary>
        private void UpdateTimeperiodToCalStandard_click(object sender, EventArgs e)
        {
            if (CalTimeSpans_TimeperiodList.SelectedObject == null) { return; }

            TimePeriod cTP = CalTimeSpans_TimeperiodList.SelectedObject as TimePeriod;
            if (cTP == null) { return; }

            WorkingProject.CAL_UpdateTimePeriodToCalibrationStandards(cTP);
            TimeperiodsChanged();
        }

        private void CopyTimeperiodToCalStandard_click(object sender, EventArgs e)
        {
            if (CalTimeSpans_TimeperiodList.SelectedObject == null) { return; }

            TimePeriod cTP = CalTimeSpans_TimeperiodList.SelectedObject as TimePeriod;
            if (cTP == null) { return; }

            WorkingProject.CAL_CopyTimePeriodToCalibrationStandards(cTP);
            TimeperiodsChanged();
        }

        /// <summary>
        /// Every change of periods in this panel ends here. It clears common lead, data views,
        /// down-hole fractionation models, calibrations (with the given reason) and quant results
        /// before notifying or refreshing.
        /// </summary>
        private void TimeperiodsChanged()
        {
            WorkingProject.CommonLead.Clear();
            WorkingProject.ProjectData.ClearDataViews();
            WorkingProject.DownHoleFractModels.ClearAllModels();
            WorkingProject.Calibrations.ClearAllCalibrations("Timeperiods have been changed.");
            WorkingProject.QuantResults.Clear();
            OnWasEdited();
        }

        /// <summary>
        /// With one selected row that lies inside a logbook sample, the chart moves to that sample.
        /// Otherwise the chart zooms to cover all selected rows; with no selection, nothing
        /// happens.
        /// </summary>
        private void showOnChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool UseFullView = false;
            //individual selection:
            if (this.CalTimeSpans_TimeperiodList.SelectedObjects.Count == 1)
            {
                TimePeriod tp = (TimePeriod)this.CalTimeSpans_TimeperiodList.SelectedObject;
                LogBookEntry lbe = WorkingProject.LogBookLedger.GetContainingSample(tp);
                if (lbe != null)
                {
                    int index = WorkingProject.LogBookLedger.Log.IndexOf(lbe);
                    if (index >= 0)
                    {
                        dataChartViewer1.SetItemByIndexAndUpdate(index);
                    }
                }
                else
                {
                    UseFullView = true;
                }
            }

            if (UseFullView || this.CalTimeSpans_TimeperiodList.SelectedObjects.Count > 1)
            {
                // `SelectedIndices` are used as positions in `WorkingTimeSpans`. This holds
                // because `UpdateGUI` shows that sorted list itself and the headers cannot be
                // clicked to re-sort.
                List<int> SelectedInts = this.CalTimeSpans_TimeperiodList.SelectedIndices.ConvertToIntList();
                //range selection
                double minS = double.MaxValue;
                double maxS = double.MinValue;
                foreach (int i in SelectedInts)
                {
                    if (WorkingProject.Calibrations.WorkingTimeSpans[i].StartTime < minS)
                    {
                        minS = WorkingProject.Calibrations.WorkingTimeSpans[i].StartTime;
                    }
                    if (WorkingProject.Calibrations.WorkingTimeSpans[i].EndTime > maxS)
                    {
                        maxS = WorkingProject.Calibrations.WorkingTimeSpans[i].EndTime;
                    }
                }

                // Pads the range by 20 on each side. For rows 100–130 and 200–260, minS is 100 and
                // maxS is 260, so the zoom runs from 80 to 280.
                dataChartViewer1.dataChart1.simpleDataChart.SetZoomByRangeX(minS - 20, maxS + 20);
            }
        }

        /// <summary>
        /// Only non-editable columns, LB# and Sample, zoom on double-click. On the other columns a
        /// double-click starts a cell edit, because `CellEditActivation` is `DoubleClick`.
        /// </summary>
        private void BGTimeSpans_TimeperiodList_CellClick(object sender, CellClickEventArgs e)
        {
            //zoom into clicked item
            if (e.ClickCount == 2 && (!e.Column.IsEditable))
            {
                showOnChartToolStripMenuItem_Click(sender, e);
            }
        }

        private void tsbSpikes_Undo_Click(object sender, EventArgs e)
        {
            //undo removal
            UndoSpikeAsync();
        }

        private void UndoSpikeAsync()
        {
            // The panel must sit on a LorsaNorForm; the cast throws on any other form, and a
            // panel on no form makes the next call fail on null.
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            // The project work runs inside `GenericAsync`. The follow-up is sent through the
            // form's `Invoke`, so `TimeperiodsChanged` and the refresh it triggers run on the
            // form's thread.
            ThisAsLorsaNorForm.GenericAsync("undoing spikes", () =>
            {
                WorkingProject.UndoAndResetSpikesFromCalibrations();
                ThisAsLorsaNorForm.Invoke(new Action(() =>
                {
                    TimeperiodsChanged();
                }));
            });
        }

        private void tsbSpikes_RemoveLvl1_Click(object sender, EventArgs e)
        {
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
        }

        private void tsbSpikes_RemoveLvl2_Click(object sender, EventArgs e)
        {
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
        }

        /// <summary>
        /// The menu item named Lvl4 carries the text "Remove At Level 3" and maps to
        /// `Level3_ImproveNoisySignal_AllSpikes`.
        /// </summary>
        private void tsbSpikes_RemoveLvl4_Click(object sender, EventArgs e)
        {
            this.RemoveSpikesAtLevelAsync(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }

        /// <summary>
        /// Shares the form requirement stated on `UndoSpikeAsync`: the cast fails unless the panel
        /// sits on a `LorsaNorForm`.
        /// </summary>
        private void RemoveSpikesAtLevelAsync(SpikeRemovalLevel SpikeLevel)
        {
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            ThisAsLorsaNorForm.GenericAsync("removing spikes", () =>
            {
                WorkingProject.DetectAndRemoveSpikes_Calibrations(SpikeLevel);
                ThisAsLorsaNorForm.Invoke(new Action(() =>
                {
                    TimeperiodsChanged();
                }));
            });
        }
    }
}
