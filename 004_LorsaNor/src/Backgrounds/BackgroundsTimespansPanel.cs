/*
 * Lets the user view and edit the project's background time periods, as a list on the left and as
 * highlighted ranges on a chart on the right. Cell edits in the list, drag edits on the chart and
 * context-menu commands all change WorkingProject.Backgrounds.WorkingTimeSpans and then go through
 * TimeperiodsChanged. TimeperiodsChanged clears results that depend on backgrounds, sets the
 * edited flag and refreshes through UpdateGUI, which sorts the spans, rebinds the list and pushes
 * them to the chart. InitPanel must run before any getter, putter or handler, because they all
 * dereference WorkingProject. The spike toolbar commands run their work through the host form's
 * GenericAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LADRlib;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Processing.Spikes;
using LorsaNor.Helpers;


using BrightIdeasSoftware;

namespace LorsaNor.Backgrounds
{
    public partial class BackgroundsTimespansPanel : UserControl
    {
        /// <summary>
        /// Only handed on to the chart viewer in InitPanel.
        /// </summary>
        private Profile WorkingProfile;
        private Project WorkingProject;
        /// <summary>
        /// List index to scroll into view on the next UpdateGUI; -1 means none, and it is reset to
        /// -1 once used.
        /// </summary>
        private int ShowThisIndex = -1;

        /// <summary>
        /// Cleared by InitPanel and set true by every change made here, so code outside the panel
        /// can tell whether background periods were touched.
        /// </summary>
        public bool WorkingTimePeriodsEdited;

        public BackgroundsTimespansPanel()
        {
            InitializeComponent();

            // Shows the 1-based position of the containing sample in the log (the sample at index
            // 0 shows 1), or "--" when no sample contains the period or the sample is not in the
            // log.
            olvCol_LBNum.AspectGetter = delegate( object x )
            {
                TimePeriod TP = (TimePeriod)x;
                LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                if (Sample != null && WorkingProject.LogBookLedger.Log.Contains( Sample ))
                    return WorkingProject.LogBookLedger.Log.IndexOf( Sample ) + 1;

                return "--";
            };

            // Find sample that time period was set on
            olvColSampleName.AspectGetter = delegate(object x)
                {
                    TimePeriod TP = (TimePeriod)x;
                    LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                    if ( Sample != null )
                        return Sample.SampleName;

                    return "--";
                };

            // Returns an empty string when no sample contains the period; otherwise the icon for
            // that sample's entry type.
            olvColSampleName.ImageGetter = delegate( object x )
            {
                TimePeriod TP = ( TimePeriod )x;
                LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                if ( Sample == null )
                    return "";

                return GUIHelpers.GetComboIcon( Sample.LogBookEntryType );

            };

            // Start time relative to the containing sample's span; the getter returns a number or
            // "--", and only numbers are formatted by the column's "{0:0.00}" format.
            olvCol_LocalTime_Start.AspectGetter = delegate(object x)
            {
                TimePeriod TP = (TimePeriod)x;
                LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                if ( Sample != null )
                    return Sample.GetSampleSpanRelativeTimepoint( TP.StartTime );

                return "--";
            };

            olvCol_LocalTime_End.AspectGetter = delegate(object x)
            {
                TimePeriod TP = (TimePeriod)x;
                LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                if ( Sample != null )
                    return Sample.GetSampleSpanRelativeTimepoint( TP.EndTime );

                return "--";
            };

      
            

            // TimePeriod values are replaced rather than changed in place: a new period keeps the
            // old end, and UpdateWorkingTimePeriod swaps it in for the old one. Unparseable input
            // leaves the period unchanged.
            olvCol_Start.AspectPutter = delegate(object x, object NewValue)
                {
                    double NewStart;

                    // Double check that this was a valid string to be set as the value.
                    if ( !Parsing.TryParseDouble( NewValue.ToString(), out NewStart ) )
                        return;

                    // Get existing Time Period
                    TimePeriod TP = (TimePeriod)x;
                    if ( TP == null )
                        return;

                    // Replace with updated Time Prd 
                    TimePeriod NewTp = new TimePeriod( NewStart, TP.EndTime );
                    WorkingProject.Backgrounds.UpdateWorkingTimePeriod( TP, NewTp );
                    TimeperiodsChanged();
                };

            // Converts the typed sample-relative start back to absolute time; when no sample
            // contains the period, the edit is dropped without notice.
            olvCol_LocalTime_Start.AspectPutter = delegate(object x, object NewValue)
                {
                    double NewStart;
                    if ( !Parsing.TryParseDouble( NewValue.ToString(), out NewStart ) )
                        return;

                    TimePeriod TP = (TimePeriod)x;
                    if ( TP == null )
                        return;

                    LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                    if ( Sample != null )
                    {
                        TimePeriod NewTp = new TimePeriod( Sample.GetSampleSpanAbsoluteTimepoint( NewStart ), TP.EndTime );
                        WorkingProject.Backgrounds.UpdateWorkingTimePeriod( TP, NewTp );
                        TimeperiodsChanged();
                    }
                };


            olvCol_End.AspectPutter = delegate( object x, object NewValue )
            {
                double NewEnd;

                // Double check that this was a valid string to be set as the value.
                if ( !Parsing.TryParseDouble( NewValue.ToString(), out NewEnd ) )
                    return;

                // Get existing Time Period
                TimePeriod TP = ( TimePeriod )x;
                if ( TP == null )
                    return;

                // Replace with updated Time Prd 
                TimePeriod NewTp = new TimePeriod( TP.StartTime, NewEnd );
                WorkingProject.Backgrounds.UpdateWorkingTimePeriod( TP, NewTp );
                TimeperiodsChanged();
            };

            // Same as the local start putter but for the end: the relative value becomes absolute
            // and the start is kept.
            olvCol_LocalTime_End.AspectPutter = delegate( object x, object NewValue )
            {
                double NewEnd;
                if ( !Parsing.TryParseDouble( NewValue.ToString(), out NewEnd ) )
                    return;

                TimePeriod TP = ( TimePeriod )x;
                if ( TP == null )
                    return;

                LogBookEntry Sample = WorkingProject.LogBookLedger.GetContainingSample( TP );
                if ( Sample != null )
                {
                    double AbsEnd = Sample.GetSampleSpanAbsoluteTimepoint( NewEnd );
                    
                    TimePeriod NewTp = new TimePeriod( TP.StartTime, AbsEnd );
                    WorkingProject.Backgrounds.UpdateWorkingTimePeriod( TP, NewTp );
                    TimeperiodsChanged();
                }
            };

       

            // The new end is start plus the typed duration; e.g. start 100 with duration 30 gives
            // the period 100–130.
            olvCol_Duration.AspectPutter = delegate(object x, object NewValue)
                {
                    double NewDuration;

                    // Double check that this was a valid string to be set as the value.
                    if (!Parsing.TryParseDouble(NewValue.ToString(), out NewDuration))
                        return;

                    // Get existing Time Period
                    TimePeriod TP = (TimePeriod)x;
                    if (TP == null)
                        return;

                    // Replace with updated Time Prd 
                    TimePeriod NewTp = new TimePeriod(TP.StartTime, TP.StartTime + NewDuration);
                    WorkingProject.Backgrounds.UpdateWorkingTimePeriod(TP, NewTp);
                    TimeperiodsChanged();
                };

            // Only the global start, global end and duration columns get the shared time-column
            // setup; the two local columns do not.
            GUIHelpers.ConfigureTimeColumn(olvCol_Start);
            GUIHelpers.ConfigureTimeColumn(olvCol_End);

            GUIHelpers.ConfigureTimeColumn(olvCol_Duration);

            // Replaces the FileEntries viewer type set in InitializeComponent.
            dataChartViewer1.ControlState_ViewerType = DataChartViewerType.Samples;
            // Selections span X only, so a drag on the chart marks a time range; drags become new
            // highlight periods, which may not overlap existing ones.
            dataChartViewer1.dataChart1.simpleDataChart.SelectionType = ChartSelectionType.OnlyX;

            dataChartViewer1.dataChart1.simpleDataChart.SetShowHighlightTimeperiods(true);
            
            dataChartViewer1.dataChart1.simpleDataChart.CanEditHighlightTimeperiods = true;
            dataChartViewer1.dataChart1.simpleDataChart.AddSelectionAsNewHighlightTimeperiods = true;
            dataChartViewer1.dataChart1.simpleDataChart.AllowNewHighlightTimeperiodsToOverlap = false;

            // Symmetric-log Y axis, with grid and scale shown.
            dataChartViewer1.dataChart1.simpleDataChart.SetChartYAxisType(ChartAxisType.SymLog);
            dataChartViewer1.dataChart1.simpleDataChart.SetShowGrid( true );
            dataChartViewer1.dataChart1.simpleDataChart.SetShowScale( true );

            // Edits made on the chart reach the project only through this handler.
            dataChartViewer1.dataChart1.simpleDataChart.HighlightTimeperiodChanged += new GUIEvents.HighlightTimeperiodChangedEventHandler(simpleDataChart_HighlightTimeperiodChanged);
        }

        /// <summary>
        /// Binds the panel to a profile and project and resets the edited flag; must precede any
        /// UpdateGUI call.
        /// </summary>
        public void InitPanel(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            dataChartViewer1.InitControl(WorkingProfile, WorkingProject); 
            dataChartViewer1.SetNavigationTypes( WorkingProject.LogBookLedger.GetAllSampleTypes() );
            WorkingTimePeriodsEdited = false;

            
            // Fills the Spikes drop-down for this project through the GUI helper.
            GUIHelpers.SetUpSpikeDropDownBackgrounds( tsddbSpikeControl, WorkingProject );

        }

        /// <summary>
        /// Applies the chart's edit, delete or add to the project's list. The first UpdateGUI sorts
        /// the list so the index found below matches the list view; the UpdateGUI inside
        /// TimeperiodsChanged then scrolls to that index.
        /// </summary>
        void simpleDataChart_HighlightTimeperiodChanged(object sender, GUIEvents.HighlightTimeperiodChangedEventArgs e)
        {
            if (e.IsEditing)
            {
                WorkingProject.Backgrounds.UpdateWorkingTimePeriod(e.OldTimeperiodValue, e.NewTimeperiodValue);
            }
            else if (e.IsDeleting)
            {
                WorkingProject.Backgrounds.RemoveWorkingTimePeriod(e.OldTimeperiodValue);
            }
            else if (e.IsAdding)
            {
                WorkingProject.Backgrounds.AddWorkingTimePeriod(e.NewTimeperiodValue);


            }

            UpdateDefaultBackgrounds();
            UpdateGUI();

            if (e.IsAdding || e.IsEditing)
            {
                if (WorkingProject.Backgrounds.WorkingTimeSpans.Contains(e.NewTimeperiodValue))
                {
                    ShowThisIndex = WorkingProject.Backgrounds.WorkingTimeSpans.IndexOf(e.NewTimeperiodValue);
            }

            }

            TimeperiodsChanged();
        }

        /// <summary>
        /// Quant results, down-hole models and calibrations are cleared because they depend on the
        /// background periods.
        /// </summary>
        private void TimeperiodsChanged()
        {
            WorkingProject.QuantResults.Clear();
            WorkingProject.DownHoleFractModels.Models.Clear();
            WorkingProject.Calibrations.ClearAllCalibrations( "Timeperiods have been changed." );

            WorkingTimePeriodsEdited = true;

            UpdateGUI();
        }

        /// <summary>
        /// Sorting in place keeps list-view row indices equal to WorkingTimeSpans indices; the
        /// show, copy and update commands rely on this when they index WorkingTimeSpans with
        /// SelectedIndices.
        /// </summary>
        public void UpdateGUI()
        {
            WorkingProject.Backgrounds.WorkingTimeSpans.Sort();
            BGTimeSpans_TimeperiodList.SetObjects(WorkingProject.Backgrounds.WorkingTimeSpans);

            // Show the highlighted index in the list again.
            if (ShowThisIndex >= 0)
            {
                // The bounds check skips scrolling when the list is empty or the index is past its
                // end.
                if (BGTimeSpans_TimeperiodList.GetItemCount() > 0 && ShowThisIndex < BGTimeSpans_TimeperiodList.GetItemCount())
                    BGTimeSpans_TimeperiodList.EnsureVisible(ShowThisIndex);
                ShowThisIndex = -1;
            }

            // The chart receives the periods through SetHighlightTimeperiodsAsCopy; its own edits
            // reach the project only through the HighlightTimeperiodChanged handler.
            dataChartViewer1.dataChart1.simpleDataChart.SetHighlightTimeperiodsAsCopy(WorkingProject.Backgrounds.WorkingTimeSpans);

            dataChartViewer1.UpdateGUI();
        }



        /// <summary>
        /// Redraws the chart after a cell edit in the list.
        /// </summary>
        private void TimeperiodList_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            dataChartViewer1.dataChart1.simpleDataChart.RequestRedraw();
        }

        /// <summary>
        /// Removes every selected period, then clears dependent results and refreshes.
        /// </summary>
        private void deleteTimespanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (object PropOp in BGTimeSpans_TimeperiodList.SelectedObjects)
            {
                TimePeriod TP = PropOp as TimePeriod;
                WorkingProject.Backgrounds.RemoveWorkingTimePeriod(TP);
            }

            UpdateDefaultBackgrounds();
            TimeperiodsChanged();
        }

        /// <summary>
        /// With one selected period inside a sample, the chart jumps to that sample. With one
        /// period in no sample, or several selected, it zooms to the span covering them all, padded
        /// by 20 on each side; e.g. 100–130 and 400–450 give 80 to 470. A single period whose
        /// sample is not in the log does nothing.
        /// </summary>
        private void showOnChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool Handled = false;
            if (BGTimeSpans_TimeperiodList.SelectedObjects.Count == 1)
            {
                TimePeriod TP = (TimePeriod)BGTimeSpans_TimeperiodList.SelectedObject;

                LogBookEntry AssociatedSample = WorkingProject.LogBookLedger.GetContainingSample (TP);

                if ( AssociatedSample != null )
                {
                    int SampleIndex = WorkingProject.LogBookLedger.Log.IndexOf( AssociatedSample );

                    if ( SampleIndex >= 0 )
                        dataChartViewer1.SetItemByIndexAndUpdate( SampleIndex );
                }
                else
                {
                    Handled = true;
                }
            }

            if (Handled || BGTimeSpans_TimeperiodList.SelectedObjects.Count > 1 )
            {
                List<int> Idx = GeneralHelpers.ConvertToIntList(BGTimeSpans_TimeperiodList.SelectedIndices );

                double Start = Double.MaxValue;
                double Stop = Double.MinValue;

                foreach ( int I in Idx )
                {
                    if ( WorkingProject.Backgrounds.WorkingTimeSpans[I].StartTime < Start )
                        Start = WorkingProject.Backgrounds.WorkingTimeSpans[I].StartTime;

                    if ( WorkingProject.Backgrounds.WorkingTimeSpans[I].EndTime > Stop )
                        Stop = WorkingProject.Backgrounds.WorkingTimeSpans[I].EndTime;
                    
                }
                dataChartViewer1.dataChart1.simpleDataChart.SetZoomByRangeX( Start - 20, Stop + 20 );
            }

        }

        /// <summary>
        /// Needs exactly one selected period that lies in a sample. It is turned into a
        /// sample-relative period and placed at the same relative position in every other sample.
        /// Candidates are checked against the growing list, so they are also checked against ones
        /// added earlier in the loop, and any that intersect are skipped. Additions go straight
        /// into WorkingTimeSpans.
        /// </summary>
        private void copyToAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> Idx = GeneralHelpers.ConvertToIntList( BGTimeSpans_TimeperiodList.SelectedIndices );

            if (Idx.Count != 1)
                return;

            TimePeriod TP = WorkingProject.Backgrounds.WorkingTimeSpans[Idx[0]];
            LogBookEntry Examplar = WorkingProject.LogBookLedger.GetContainingSample(TP);

            if (Examplar == null)
                return;

            TimePeriod RelTP = Examplar.GetSampleSpanRelativeTimeperiod(TP);

            int Added = 0;
            int Overlapped = 0;
            foreach (LogBookEntry Sample in WorkingProject.LogBookLedger.Log)
            {
                if (Sample == Examplar)
                    continue;

                TimePeriod AbsTP = Sample.GetSampleSpanAbsoluteTimeperiod(RelTP);
                bool ValidInsert = true;
                foreach (TimePeriod Inserted in WorkingProject.Backgrounds.WorkingTimeSpans)
                {
                    if (Inserted.Intersects(AbsTP))
                    {
                        ValidInsert = false;
                        Overlapped++;
                        break;
                    }
                }

                if (ValidInsert)
                {
                    WorkingProject.Backgrounds.WorkingTimeSpans.Add(AbsTP);
                    Added++;
                }
            }

            UpdateDefaultBackgrounds();
            TimeperiodsChanged();

            // The warning appears only when nothing was added and at least one candidate
            // overlapped; with bool operands, & gives the same result as &&.
            if ( Overlapped > 0 & Added <= 0 )
                CrossThreadDialogManager.ShowPopUp( this.FindForm(), "No timespans were added because the new ones would have overlapped with existing ones.\n\nTry the \"update\" command instead.", "No Timespans Added", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

        }


        /// <summary>
        /// Only sets the edited flag.
        /// </summary>
        private void UpdateDefaultBackgrounds()
        {
            WorkingTimePeriodsEdited = true;
        }
       
        /// <summary>
        /// Keeps only the selected period, then copies it to all samples. After the Clear, index 0
        /// of WorkingTimeSpans is that period, so the copy step reads it even though the list view
        /// has not been rebound yet.
        /// </summary>
        private void updateAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> Idx = GeneralHelpers.ConvertToIntList( BGTimeSpans_TimeperiodList.SelectedIndices );

            if (Idx.Count != 1)
                return;

            TimePeriod TP = WorkingProject.Backgrounds.WorkingTimeSpans[Idx[0]];
            
            WorkingProject.Backgrounds.WorkingTimeSpans.Clear( );
            WorkingProject.Backgrounds.WorkingTimeSpans.Add( TP );
            BGTimeSpans_TimeperiodList.SelectedIndex = 0;
            copyToAllSamplesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Editable columns use double-click to start editing, so only a double-click on a
        /// read-only column jumps to the chart.
        /// </summary>
        private void BGTimeSpans_TimeperiodList_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.ClickCount == 2 && !e.Column.IsEditable)
            {
                showOnChartToolStripMenuItem_Click(sender, e);
            }

        }







        private void tsbSpikes_Undo_Click( object sender, EventArgs e )
        {
            UndoBackgroundSpikesAsync();
        }

        /// <summary>
        /// Casts the hosting form to LorsaNorForm and runs the undo through its GenericAsync, then
        /// sets the edited flag.
        /// </summary>
        private void UndoBackgroundSpikesAsync( )
        {
            ( ( LorsaNorForm )( this.FindForm() ) ).GenericAsync( "undoing spikes", delegate( )
                {
                    WorkingProject.UndoAndResetSpikesFromBackgrounds();
                    UpdateDefaultBackgrounds();
                } );
        }

        private void tsbSpikes_RemoveLvl1_Click( object sender, EventArgs e )
        {
            RemoveSpikesAtLevelAsync( SpikeRemovalLevel.Level1_InstrumentSpikesOnly );
        }

        private void tsbSpikes_RemoveLvl2_Click( object sender, EventArgs e )
        {
            RemoveSpikesAtLevelAsync( SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly );
        }

        /// <summary>
        /// Wired in InitializeComponent to the item tsbSpikes_RemoveLvl4, whose menu text is
        /// "Remove At Level 3".
        /// </summary>
        private void tsbSpikes_RemoveLvl3_Click( object sender, EventArgs e )
        {
            RemoveSpikesAtLevelAsync( SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes );
        }

        /// <summary>
        /// Runs spike detection and removal on the backgrounds at the given level through the host
        /// form's GenericAsync, then sets the edited flag.
        /// </summary>
        private void RemoveSpikesAtLevelAsync( SpikeRemovalLevel SpikeLevel )
        {
            ( ( LorsaNorForm )( this.FindForm() ) ).GenericAsync( "removing spikes", delegate( )
                { 
                    WorkingProject.DetectAndRemoveSpike_Backgrounds( SpikeLevel );
                    UpdateDefaultBackgrounds();
                } );
        }






    }
}
