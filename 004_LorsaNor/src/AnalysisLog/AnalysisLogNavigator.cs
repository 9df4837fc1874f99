/*
 * Lets the user step through a project's log book samples (upper navigator) and its analysis log
 * entries (lower navigator) from one toolbar. The position is held as two indices, which the
 * property setters clamp and also write back to the project as the last viewed positions; setting
 * the current log book sample also moves the analysis index to that sample's first analysis, and
 * setting the current analysis moves the log book index to the sample that contains it. Every
 * navigation handler changes these indices and then calls OnWasEdited, which raises WasEdited or,
 * with no subscriber, redraws through UpdateGUI. InitControl must run first, because most members
 * do nothing or fail without a project, and the toolbar handlers are attached only once UpdateGUI
 * has run. Each sample type has a drop-down whose items are built once when the control is set up
 * and are re-targeted each time that drop-down opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.AnalysisLog
{
    public partial class AnalysisLogNavigator : UserControl
    {
        private bool IsFormSavingAndClosing;

        /// <summary>
        /// Raised after each navigation step. When anyone subscribes, OnWasEdited no longer calls
        /// UpdateGUI itself, so the subscriber has to call it for the labels and button states to
        /// follow the new position.
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Central notification used by every handler below: it hands off to the WasEdited
        /// subscribers if there are any, and otherwise refreshes the toolbar directly.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
                   WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
        }

        /// <summary>
        /// Mirrors the checked state of the Automatic item under the split button; that item has
        /// CheckOnClick set, so a click toggles it without any code here.
        /// </summary>
        public bool AutomaticZoom
        {
            get 
            {
                return automaticToolStripMenuItem.Checked;
            }
            set 
            {
                automaticToolStripMenuItem.Checked = value;
            }
        }

        /// <summary>
        /// -1 means no analysis is selected; the getter of CurrentAnalysisObject returns null for
        /// it.
        /// </summary>
        private int _ControlState_AnalysisLogIndex = -1;
        /// <summary>
        /// The setter clamps only from above: with 5 analyses, 9 becomes 4, while -1 is stored
        /// unchanged and means no analysis is selected. With an empty list any value of 0 or more
        /// becomes -1.
        /// </summary>
        public int ControlState_AnalysisLogIndex
        {
            get { return _ControlState_AnalysisLogIndex; }
            set
            {

                // Without a project the assignment is dropped and the old index is kept.
                if (WorkingProject == null)
                    return;
 
                if (value > (WorkingProject.AnalysisLog.AnalysisList.Count - 1))
                    value = (WorkingProject.AnalysisLog.AnalysisList.Count - 1);

                _ControlState_AnalysisLogIndex = value;
                // Stored in the project as well, so InitControl can restore it the next time the
                // control is set up on this project.
                WorkingProject.AnalysisLog.LastViewedAnalysisLogIndex = value;
            }
        }

        /// <summary>
        /// Returns the analysis at the stored index, or null when there is no project, the index is
        /// negative or the list has since become shorter than the index.
        /// </summary>
        public LADRlib.Analysis.AnalysisLogEntry CurrentAnalysisObject
        {
            get
            {
                if (WorkingProject == null)
                    return null;
                if (ControlState_AnalysisLogIndex < 0)
                    return null;
                if (ControlState_AnalysisLogIndex < WorkingProject.AnalysisLog.AnalysisList.Count)
                    return WorkingProject.AnalysisLog.AnalysisList[ControlState_AnalysisLogIndex];
                else
                    return null;
            }
            // Null clears the analysis selection only and leaves the log book index as it is. Any
            // other value also moves the log book index to the sample that contains this analysis.
            set
            {
                if (WorkingProject == null)
                    return;
                if (value == null)
                {
                    ControlState_AnalysisLogIndex = -1;
                    return;
                }
                ControlState_AnalysisLogIndex = WorkingProject.AnalysisLog.AnalysisList.IndexOf(value);
                // Not found by reference, so fall back to the first entry with the same
                // AnalysisHashCode; this lets an equal entry that is another instance still map to
                // its place in the list. If neither matches, the index stays -1.
                if (ControlState_AnalysisLogIndex < 0)
                {
                    foreach (LADRlib.Analysis.AnalysisLogEntry e in WorkingProject.AnalysisLog.AnalysisList)
                    {
                        if (e.AnalysisHashCode == value.AnalysisHashCode)
                        {
                            ControlState_AnalysisLogIndex = WorkingProject.AnalysisLog.AnalysisList.IndexOf(e);
                            break;
                        }
                    }
                }
                // The log book index follows the analysis; a -1 from IndexOf is turned into 0 by
                // the ControlState_LogBookIndex setter.
                ControlState_LogBookIndex = WorkingProject.LogBookLedger.Log.IndexOf(WorkingProject.LogBookLedger.GetContainingSample(value.IntegrationPeriods));
            }
        }

        private int _ControlState_LogBookIndex = -1;
        /// <summary>
        /// Unlike the analysis index, this setter clamps into the range 0 to Count-1. With 8
        /// entries, 12 becomes 7 and -3 becomes 0, and an empty log stores 0, which the
        /// CurrentLogBookObject getter still turns into null because 0 is not below Count.
        /// </summary>
        public int ControlState_LogBookIndex
        {
            get { return _ControlState_LogBookIndex; }
            set
            {
                if (WorkingProject == null)
                    return;

                if (WorkingProject.LogBookLedger.Log.Count <= 0)
                    value = 0;
                else if (value > (WorkingProject.LogBookLedger.Log.Count - 1))
                    value = (WorkingProject.LogBookLedger.Log.Count - 1);
                else if (value < 0)
                    value = 0;

                _ControlState_LogBookIndex = value;
                // Kept in the project as the last viewed sample; InitControl does not read it
                // back.
                WorkingProject.LogBookLedger.LastViewedLogBookSampleIndex = value;
            }
        }

        /// <summary>
        /// Sample types the user may move between. The first, previous, next and last buttons and
        /// the jump search skip any entry whose type is not in this list, and
        /// SetUpSampleTypeNavigationButtons shows only the drop-downs of these types.
        /// </summary>
        private List<LADRlib.LogBook.SampleType> ControlState_NavigationTypes = new List<LADRlib.LogBook.SampleType>();

        public AnalysisLogNavigator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws on a null or empty list, so the navigation list never ends up empty through this
        /// path; the items are copied into the existing list, so later changes to NavTypes do not
        /// affect it.
        /// </summary>
        public void SetNavigationTypes(List<LADRlib.LogBook.SampleType> NavTypes)
        {
            if (NavTypes == null || NavTypes.Count <= 0)
                throw new Exception("Navigation types for AnalysisLogNavigator cannot be null or empty.");
            ControlState_NavigationTypes.Clear();
            ControlState_NavigationTypes.AddRange(NavTypes);
        }

        /// <summary>
        /// Needs WorkingProject to be set already, since it reads the sample types present in the
        /// log book.
        /// </summary>
        public void SetNavigationToTypesInProject()
        {
            ControlState_NavigationTypes.Clear();
            ControlState_NavigationTypes.AddRange(WorkingProject.LogBookLedger.GetAllSampleTypes()); // All types.
        }

        /// <summary>
        /// Both are assigned only in InitControl; until then every setter returns early and
        /// UpdateGUI does nothing.
        /// </summary>
        LADRlib.Profile WorkingProfile;
        LADRlib.Project WorkingProject;
        /// <summary>
        /// Returns the log book entry at the stored index, or null when there is no project, the
        /// index is negative or it is past the end of the log.
        /// </summary>
        public LADRlib.LogBook.LogBookEntry CurrentLogBookObject
        {
            get
            {
                if (WorkingProject == null)
                    return null;
                if (ControlState_LogBookIndex < 0)
                    return null;
                if (ControlState_LogBookIndex < WorkingProject.LogBookLedger.Log.Count)
                    return WorkingProject.LogBookLedger.Log[ControlState_LogBookIndex];
                else
                    return null;
            }
            // Besides selecting the sample, this resets the analysis position to the sample's
            // first analysis as returned by GetFromSample, or to -1 when the sample has none.
            set
            {   
                if (WorkingProject == null)
                    return;
                if (value == null)
                {
                    // The log book setter clamps -1 to 0, so passing null selects the first log
                    // entry instead of leaving no sample selected.
                    ControlState_LogBookIndex = -1;
                    return;
                }
                // A value that is not in the log gives -1 here, which is also clamped to 0.
                ControlState_LogBookIndex = WorkingProject.LogBookLedger.Log.IndexOf(value);
                // The analysis lookup uses value itself rather than the entry now at the stored
                // index, so the two can differ when value is not in the log.
                List<LADRlib.Analysis.AnalysisLogEntry> LogEntries = WorkingProject.AnalysisLog.GetFromSample(value);
                if (LogEntries.Count > 0)
                    ControlState_AnalysisLogIndex = WorkingProject.AnalysisLog.AnalysisList.IndexOf(LogEntries[0]);
                else
                    ControlState_AnalysisLogIndex = -1;
            }
        }

        /// <summary>
        /// Setup order matters: the project is stored before the analysis index is restored,
        /// because that setter returns early without a project, and the navigation types are set
        /// before SetUpSampleTypeNavigationButtons reads them. Only the analysis index is restored;
        /// the log book index keeps its old value, -1 on a new control. UpdateGUI is not called
        /// here, so the navigation buttons do nothing until the first UpdateGUI call wires their
        /// handlers.
        /// </summary>
        public void InitControl(LADRlib.Profile _WorkingProfile, LADRlib.Project _WorkingProject, List<LADRlib.LogBook.SampleType> NavigationSampleTypes)
        {
            WorkingProfile = _WorkingProfile;

            WorkingProject = _WorkingProject;
            // The setter clamps the saved index, so a log that has shrunk since it was saved
            // cannot leave an index past its end.
            ControlState_AnalysisLogIndex = WorkingProject.AnalysisLog.LastViewedAnalysisLogIndex;
 
            /* The upper navigation is able to navigate the whole log book and all analyses */
            if (NavigationSampleTypes == null)
                SetNavigationToTypesInProject();
            else
                SetNavigationTypes(NavigationSampleTypes);
            /* Set up the menu for navigation for specific sample types */

            SetUpSampleTypeNavigationButtons();
        }

 
        // Occurs when ControlState changes.
        public void UpdateGUI()
        {
            // Handlers are removed while labels and Enabled states are set, then all are attached
            // again at the end, so every UpdateGUI call leaves exactly one copy of each handler in
            // place.
            if (WorkingProject == null)
                return;

            UnwireAllEvents();

            /* Sample navigator at top */
            int CurrentIndex = WorkingProject.LogBookLedger.Log.IndexOf(CurrentLogBookObject);
            LADRlib.LogBook.LogBookEntry LE = CurrentLogBookObject;
            if (CurrentLogBookObject != null)
            {
                // Shown one-based: with 10 entries and index 2 the text reads "Log Book: 3/10 - "
                // followed by the sample name.
                tsbNav_Samples_SampleLabel.Text = "Log Book: " + (CurrentIndex + 1).ToString() + "/" + WorkingProject.LogBookLedger.Log.Count.ToString() + " - " + LE.SampleName;
                tsbNav_Samples_SampleLabel.Image = LorsaNor.Helpers.GUIHelpers.GetSampleTypeImage(LE.MasterLogBookEntryType);
            }
            else
            {
                tsbNav_Samples_SampleLabel.Text = "Log Book: --";
                tsbNav_Samples_SampleLabel.Image = null;
            }
            tsbNav_Samples_SampleLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tsbNav_Samples_SampleLabel.ImageScaling = ToolStripItemImageScaling.None;
 
            // First and Previous are enabled when the current position lies past the first entry
            // of a navigable type. For example, with the first navigable entry at 4 and the
            // current index at 6 both are enabled; at 4 neither is. Last and Next follow the same
            // rule against the last navigable entry.
            tsbNav_Samples_FirstItem.Enabled = CurrentIndex > WorkingProject.LogBookLedger.GetFirstEntry(ControlState_NavigationTypes);
            tsbNav_Samples_PrevItem.Enabled = tsbNav_Samples_FirstItem.Enabled;

            tsbNav_Samples_LastItem.Enabled = CurrentIndex < WorkingProject.LogBookLedger.GetLastEntry(ControlState_NavigationTypes);
            tsbNav_Samples_NextItem.Enabled = tsbNav_Samples_LastItem.Enabled;
 
            // Keeps the jump button in step with the search box, since TextChanged is not wired
            // while the handlers are detached.
            UpdateJumpButton();

            /* Analysis log navigator at bottom */
            if (CurrentAnalysisObject != null)
            {
                // Same one-based form as the sample label, using the analysis name.
                tsbNav_Analyses_AnalysisLabel.Text = "Analysis: " + (ControlState_AnalysisLogIndex + 1).ToString() + "/" + WorkingProject.AnalysisLog.AnalysisList.Count.ToString() + " - " + CurrentAnalysisObject.Name;

                // Ordinary bounds: Top and Previous need an index above 0, and Bottom and Next
                // need an index below the last one.
                tsbNav_AnalysisList_Top.Enabled = ControlState_AnalysisLogIndex > 0;
                tsbNav_AnalysisList_Prev.Enabled = tsbNav_AnalysisList_Top.Enabled;
                tsbNav_AnalysisList_Bottom.Enabled = ControlState_AnalysisLogIndex < WorkingProject.AnalysisLog.AnalysisList.Count - 1;
                tsbNav_AnalysisList_Next.Enabled = tsbNav_AnalysisList_Bottom.Enabled;
            }
            else
            {
                tsbNav_Analyses_AnalysisLabel.Text = "Analysis: --";
                
                // With no analysis selected, all four buttons are enabled whenever the list has
                // entries, so the user can enter the list from the "--" state; Previous and Next
                // then search by the current sample's time span.
                tsbNav_AnalysisList_Top.Enabled = WorkingProject.AnalysisLog.AnalysisList.Count > 0;
                tsbNav_AnalysisList_Prev.Enabled = tsbNav_AnalysisList_Top.Enabled;
                tsbNav_AnalysisList_Bottom.Enabled = WorkingProject.AnalysisLog.AnalysisList.Count > 0;
                tsbNav_AnalysisList_Next.Enabled = tsbNav_AnalysisList_Bottom.Enabled;

            }
 
            WireAllEvents();
        }

        /// <summary>
        /// Removes first, so calling this twice never attaches a handler twice; removing a delegate
        /// that is not attached is a no-op in C#.
        /// </summary>
        public void WireAllEvents()
        {
            UnwireAllEvents();
 
            tsbNav_Samples_FirstItem.Click += new EventHandler(TsbNav_Samples_FirstItem_Click);
            tsbNav_Samples_PrevItem.Click += new EventHandler(TsbNav_Samples_PrevItem_Click);
            tsbNav_Samples_NextItem.Click += new EventHandler(TsbNav_Samples_NextItem_Click);
            tsbNav_Samples_LastItem.Click += new EventHandler(TsbNav_Samples_LastItem_Click);

            tsddNav_CalibStandard.DropDownOpening += new EventHandler(tsddNav_CalibStandard_DropDownOpening);
            tsddNav_SecStandards.DropDownOpening += new EventHandler(tsddNav_SecStandards_DropDownOpening);
            tsddNav_InterferStandards.DropDownOpening += new EventHandler(tsddNav_InterferStandards_DropDownOpening);
            tsddNav_Unknowns.DropDownOpening += new EventHandler(tsddNav_Unknowns_DropDownOpening);
            tsddNav_Map.DropDownOpening += new EventHandler(tsddNav_Maps_DropDownOpening);
            tsddNav_GasBlank.DropDownOpening += new EventHandler(tsddNav_GasBlanks_DropDownOpening);

            btnJumpTo.Click += new EventHandler(btnJumpTo_Click);
            tsbJumpToInput.KeyDown += new KeyEventHandler(tsbJumpToInput_KeyDown);
            tsbJumpToInput.TextChanged += new EventHandler(tsbJumpToInput_TextChanged);

            tsbNav_AnalysisList_Top.Click += new EventHandler(TsbNav_AnalysisList_Top_Click);
            tsbNav_AnalysisList_Prev.Click += new EventHandler(TsbNav_AnalysisList_Prev_Click);
            tsbNav_AnalysisList_Next.Click += new EventHandler(TsbNav_AnalysisList_Next_Click);
            tsbNav_AnalysisList_Bottom.Click += new EventHandler(TsbNav_AnalysisList_Bottom_Click);
            
            // The split button's main part raises ButtonClick; the Automatic item inside it only
            // toggles its check.
            toolStripSplitButton1.ButtonClick += new EventHandler(tsbZoomToCurrent_Click);
        }

        public void UnwireAllEvents()
        {
            // A new delegate over the same method and target compares equal to the attached one,
            // so -= detaches it.
            tsbNav_Samples_FirstItem.Click -= new EventHandler(TsbNav_Samples_FirstItem_Click);
            tsbNav_Samples_PrevItem.Click -= new EventHandler(TsbNav_Samples_PrevItem_Click);
            tsbNav_Samples_NextItem.Click -= new EventHandler(TsbNav_Samples_NextItem_Click);
            tsbNav_Samples_LastItem.Click -= new EventHandler(TsbNav_Samples_LastItem_Click);

            tsddNav_CalibStandard.DropDownOpening -= new EventHandler(tsddNav_CalibStandard_DropDownOpening);
            tsddNav_SecStandards.DropDownOpening -= new EventHandler(tsddNav_SecStandards_DropDownOpening);
            tsddNav_InterferStandards.DropDownOpening -= new EventHandler(tsddNav_InterferStandards_DropDownOpening);
            tsddNav_Unknowns.DropDownOpening -= new EventHandler(tsddNav_Unknowns_DropDownOpening);
            tsddNav_GasBlank.DropDownOpening -= new EventHandler(tsddNav_GasBlanks_DropDownOpening);
            tsddNav_Map.DropDownOpening -= new EventHandler(tsddNav_Maps_DropDownOpening);

            btnJumpTo.Click -= new EventHandler(btnJumpTo_Click);
            tsbJumpToInput.KeyDown -= new KeyEventHandler(tsbJumpToInput_KeyDown);
            tsbJumpToInput.TextChanged -= new EventHandler(tsbJumpToInput_TextChanged);
 
            tsbNav_AnalysisList_Top.Click -= new EventHandler(TsbNav_AnalysisList_Top_Click);
            tsbNav_AnalysisList_Prev.Click -= new EventHandler(TsbNav_AnalysisList_Prev_Click);
            tsbNav_AnalysisList_Next.Click -= new EventHandler(TsbNav_AnalysisList_Next_Click);
            tsbNav_AnalysisList_Bottom.Click -= new EventHandler(TsbNav_AnalysisList_Bottom_Click);

            toolStripSplitButton1.ButtonClick -= new EventHandler(tsbZoomToCurrent_Click);
        }

        /// <summary>
        /// The current index is ignored and the first analysis is selected; on an empty list
        /// nothing changes, but OnWasEdited still runs.
        /// </summary>
        private void TsbNav_AnalysisList_Top_Click(object sender, EventArgs e)
        {
            if (WorkingProject.AnalysisLog.AnalysisList.Count > 0)
                ControlState_AnalysisLogIndex = 0;

            OnWasEdited();
        }

        /// <summary>
        /// From a selected analysis this steps back one; from index 0 it gives -1, since that
        /// setter allows negatives, though UpdateGUI disables the button at 0.
        /// </summary>
        private void TsbNav_AnalysisList_Prev_Click(object sender, EventArgs e)
        {
            if (ControlState_AnalysisLogIndex >= 0)
            {
                ControlState_AnalysisLogIndex--;
            }
            else if (WorkingProject.AnalysisLog.AnalysisList.Count > 0 && CurrentLogBookObject != null)
            {
                // With no analysis selected, pick the last analysis that starts at or before the
                // end of the current sample, found as the one before the first analysis that
                // starts after it. Example: starts at 10, 20 and 30 with the sample ending at 25
                // stops at i = 2 and selects index 1. The loop starts at 1 so i - 1 is never
                // negative; if no analysis starts after the sample end, the selection stays empty.
                LADRlib.MathLib.TimePeriod SampleSpan = CurrentLogBookObject.SampleSpan;
                for (int i = 1; i < WorkingProject.AnalysisLog.AnalysisList.Count; i++)
                {
                    if (WorkingProject.AnalysisLog.AnalysisList[i].GetTotalIntegrationSpan().StartTime > SampleSpan.EndTime)
                    {
                        ControlState_AnalysisLogIndex = i - 1;
                        break;
                    }
                }
            }
            OnWasEdited();
        }

        private void TsbNav_AnalysisList_Next_Click(object sender, EventArgs e)
        {
            // Steps forward one; the setter clamps at the last entry, so this never runs past the
            // end.
            if (ControlState_AnalysisLogIndex >= 0)
            {
                ControlState_AnalysisLogIndex++;
            }
            else if (WorkingProject.AnalysisLog.AnalysisList.Count > 0 && CurrentLogBookObject != null)
            {
                // With no analysis selected, pick the first analysis that starts after the end of
                // the current sample. With the same starts 10, 20 and 30 and end 25 this selects
                // index 2; if none starts later, nothing is selected.
                LADRlib.MathLib.TimePeriod SampleSpan = CurrentLogBookObject.SampleSpan;
                for (int i = 0; i < WorkingProject.AnalysisLog.AnalysisList.Count; i++)
                {
                    if (WorkingProject.AnalysisLog.AnalysisList[i].GetTotalIntegrationSpan().StartTime > SampleSpan.EndTime)
                    {
                        ControlState_AnalysisLogIndex = i;
                        break;
                    }
                }
            }

            OnWasEdited();
        }

        /// <summary>
        /// Selects the last analysis; an empty list leaves the index unchanged.
        /// </summary>
        private void TsbNav_AnalysisList_Bottom_Click(object sender, EventArgs e)
        {

            if (WorkingProject.AnalysisLog.AnalysisList.Count > 0)
                ControlState_AnalysisLogIndex = WorkingProject.AnalysisLog.AnalysisList.Count - 1;

            OnWasEdited();
        }

        private void TsbNav_Samples_FirstItem_Click(object sender, EventArgs e)
        {
            // A negative result means the log holds no entry of a navigable type, and then nothing
            // changes and no notification is raised. Setting CurrentLogBookObject also moves the
            // analysis index to this sample's first analysis.
            int NewIndex = WorkingProject.LogBookLedger.GetFirstEntry(ControlState_NavigationTypes);
            if (NewIndex >= 0)
            {
                CurrentLogBookObject = WorkingProject.LogBookLedger.Log[NewIndex];
                OnWasEdited();
            }
        }

        private void TsbNav_Samples_PrevItem_Click(object sender, EventArgs e)
        {
            // Searches from the current position; CurrentIndex is -1 when no sample is current.
            int CurrentIndex = WorkingProject.LogBookLedger.Log.IndexOf(CurrentLogBookObject);
            int NewIndex = WorkingProject.LogBookLedger.GetPrevEntry(CurrentIndex, ControlState_NavigationTypes);
            
            if (NewIndex >= 0)
            {
                CurrentLogBookObject = WorkingProject.LogBookLedger.Log[NewIndex];
                OnWasEdited();
            }
        }

        private void TsbNav_Samples_NextItem_Click(object sender, EventArgs e)
        {
            int CurrentIndex = WorkingProject.LogBookLedger.Log.IndexOf(CurrentLogBookObject);
            int NewIndex = WorkingProject.LogBookLedger.GetNextEntry(CurrentIndex, ControlState_NavigationTypes);

            if (NewIndex >= 0)
            {
                CurrentLogBookObject = WorkingProject.LogBookLedger.Log[NewIndex];
                OnWasEdited();
            }
        }

        private void TsbNav_Samples_LastItem_Click(object sender, EventArgs e)
        {
            int NewIndex = WorkingProject.LogBookLedger.GetLastEntry(ControlState_NavigationTypes);
            if (NewIndex >= 0)
            {
                CurrentLogBookObject = WorkingProject.LogBookLedger.Log[NewIndex];
                OnWasEdited();
            }
        }

        // Only show those parts of toolbar that contain sample types in the navigation types.
        private void SetUpSampleTypeNavigationButtons()
        {
            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.CalibrationStandard))
            {
                tsddNav_CalibStandard.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.CalibrationStandard, tsddNav_CalibStandard.DropDown);
            }
            else
            {
                tsddNav_CalibStandard.Visible = false;
            }
            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.SecondaryReferenceMaterial))
            {
                tsddNav_SecStandards.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.SecondaryReferenceMaterial, tsddNav_SecStandards.DropDown);
            }
            else
            {
                tsddNav_SecStandards.Visible = false;
            }

            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.InterferenceStandard))
            {
                tsddNav_InterferStandards.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.InterferenceStandard, tsddNav_InterferStandards.DropDown);
            }
            else
            {
                tsddNav_InterferStandards.Visible = false;
            }
            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.Unknown))
            {
                tsddNav_Unknowns.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.Unknown, tsddNav_Unknowns.DropDown);
            }
            else
            {
                tsddNav_Unknowns.Visible = false;
            }
            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.Background))
            {
                tsddNav_GasBlank.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.Background, tsddNav_GasBlank.DropDown);
            }
            else
            {
                tsddNav_GasBlank.Visible = false;
            }

            if (ControlState_NavigationTypes.Contains(LADRlib.LogBook.SampleType.Map))
            {
                tsddNav_Map.Visible = true;
                SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType.Map, tsddNav_Map.DropDown);
            }
            else
            {
                tsddNav_Map.Visible = false;
            }
        }

        // Handle the DropDownItems for a sample type button
        private void SetUpSampleNavigatorMenu(LADRlib.LogBook.SampleType Type, ToolStripDropDown DD)
        {
            // Expects the designer's layout of exactly six items: First, Previous, Next, Last, a
            // separator, and the Sample... item with its own sub-menu. The indices below depend on
            // that order.
            if (DD.Items.Count != 6)
                throw new Exception("ActivateSampleNavigatorMenu not passed appropriate drop down.");

            // Attach click handlers to the first, previous, next and last items.
            DD.Items[0].Click += new EventHandler(ChooseSampleClick);
            // Items 0 to 3 share ChooseSampleClick; their target index is written into Tag by
            // UpdateSampleNavigatorMenu each time the menu opens, and until then Tag is null and
            // the handler ignores the click.
            DD.Items[1].Click += new EventHandler(ChooseSampleClick);
            DD.Items[2].Click += new EventHandler(ChooseSampleClick);
            DD.Items[3].Click += new EventHandler(ChooseSampleClick);

            // Reset list of samples.
            ToolStripMenuItem tsi_All = (ToolStripMenuItem)DD.Items[5];
            // Rebuilt from scratch so that running this again does not duplicate sample entries.
            tsi_All.DropDown.Items.Clear();

            int MaxSamples = 50; // Only show/create the first so many samples.  Others would just slow down the computer
            // The first pass only counts the entries of this type, for the "Showing ... of ..."
            // note below.
            int NumberOfSamplesOfThisType = 0;
            for (int i = 0;  i < WorkingProject.LogBookLedger.Log.Count; i++)
            {
                if (WorkingProject.LogBookLedger.Log[i].LogBookEntryType.IsA(Type))
                    NumberOfSamplesOfThisType++;
            }
             
            for (int i = 0; i < WorkingProject.LogBookLedger.Log.Count; i++)
            {
                if (WorkingProject.LogBookLedger.Log[i].LogBookEntryType.IsA(Type))
                {
                    // The text is one-based, while Tag keeps the zero-based log index that
                    // ChooseSampleClick reads.
                    ToolStripMenuItem tsi = new ToolStripMenuItem((i + 1).ToString() + " - " + WorkingProject.LogBookLedger.Log[i].SampleName);
                    tsi.Tag = i;
                    tsi.Click += new EventHandler(ChooseSampleClick);
                    tsi.ImageScaling = ToolStripItemImageScaling.None;
                    tsi.Image = LorsaNor.Helpers.GUIHelpers.GetSampleTypeImage(WorkingProject.LogBookLedger.Log[i].MasterLogBookEntryType);
                    // Marks the sample current when the menu is built; UpdateSampleNavigatorMenu
                    // moves the check each time the drop-down opens.
                    if (i == ControlState_LogBookIndex)
                        tsi.Checked = true;

                    tsi_All.DropDown.Items.Add(tsi);
                    // Once 50 entries are listed, a separator and a greyed italic note are added
                    // and the loop stops. With 120 matching samples the note reads "Showing 50 of
                    // 120 samples..."; the note has no Tag, so clicking it does nothing.
                    if (tsi_All.DropDown.Items.Count >= MaxSamples)
                    {
                        tsi_All.DropDown.Items.Add(new ToolStripSeparator());
                        ToolStripMenuItem tsi2 = new ToolStripMenuItem("Showing " + MaxSamples.ToString() + " of " + NumberOfSamplesOfThisType.ToString() + " samples...");
                        tsi2.Font = new Font(tsi2.Font, FontStyle.Italic);
                        tsi2.ForeColor = SystemColors.ControlDark;
                        tsi_All.DropDown.Items.Add(tsi2);
                        break;
                    }
                }
            }
        }

        // Upon clicking one of them, set ControlState_LogBookIndex
        private void ChooseSampleClick(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            ToolStripItem TSI = sender as ToolStripItem;
            if (TSI == null)
                return;
            // Null Tags (items never prepared, notes) are skipped, and a Tag of -1 set on disabled
            // items fails the range check below.
            if (TSI.Tag == null)
                return;
            int Index = (int)TSI.Tag;

            // Guards against a Tag that points past a log that has since shrunk.
            if (Index >= 0 && Index < WorkingProject.LogBookLedger.Log.Count)
            {
                CurrentLogBookObject = WorkingProject.LogBookLedger.Log[Index];
                OnWasEdited();
            }
        }

        /// <summary>
        /// Each drop-down refreshes its targets just before opening, so they reflect the current
        /// sample rather than the one current at setup time.
        /// </summary>
        private void tsddNav_CalibStandard_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.CalibrationStandard, tsddNav_CalibStandard.DropDown);
        }
        private void tsddNav_SecStandards_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.SecondaryReferenceMaterial, tsddNav_SecStandards.DropDown);
        }
        private void tsddNav_InterferStandards_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.InterferenceStandard, tsddNav_InterferStandards.DropDown);
        }
        private void tsddNav_Unknowns_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.Unknown, tsddNav_Unknowns.DropDown);
        }
        private void tsddNav_Maps_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.Map, tsddNav_Map.DropDown);
        }

        private void tsddNav_GasBlanks_DropDownOpening(object sender, EventArgs e)
        {
            UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType.Background, tsddNav_GasBlank.DropDown);
        }

        /// <summary>
        /// Recomputes where First, Previous, Next and Last of a single sample type lead from the
        /// current sample, and stores each target index in the item's Tag for ChooseSampleClick.
        /// </summary>
        private void UpdateSampleNavigatorMenu(LADRlib.LogBook.SampleType Type, ToolStripDropDown DD)
        {
            if (DD.Items.Count != 6)
                throw new Exception("ActivateSampleNavigatorMenu not passed appropriate drop down.");

            // Reset tags to nothing and disable menus.
            for (int i = 0; i < DD.Items.Count; i++)
            {
                // All six items start disabled with Tag -1, the Sample... item included; an item
                // is enabled again only when it has a target.
                DD.Items[i].Tag = -1;
                DD.Items[i].Enabled = false;
            }

            int CurrentIndex = WorkingProject.LogBookLedger.Log.IndexOf(CurrentLogBookObject);
            int FirstIndex = WorkingProject.LogBookLedger.GetFirstEntry(new List<LADRlib.LogBook.SampleType>() { Type});

            // CurrentIndex could be -1 for not found, or CurrentLogBookObject could be null
            // FirstIndex could also be -1


            // If the first index is -1, there are NO samples of this type
            if (FirstIndex < 0)
                return;

            // Each search is limited to this one type, not to the full navigation list.
            int PrevIndex = WorkingProject.LogBookLedger.GetPrevEntry(CurrentIndex, new List<LADRlib.LogBook.SampleType>() { Type });
            int NextIndex = WorkingProject.LogBookLedger.GetNextEntry(CurrentIndex, new List<LADRlib.LogBook.SampleType>() { Type });
            int LastIndex = WorkingProject.LogBookLedger.GetLastEntry(new List<LADRlib.LogBook.SampleType>() { Type });

            // An item is enabled only when it leads somewhere other than the current sample.
            // Example: entries of this type at 2, 5 and 9 with the current index 5 give First and
            // Previous tag 2 and Next and Last tag 9, and all four are enabled; with the current
            // index 2, First is disabled.
            if (FirstIndex >= 0 & ! (CurrentIndex == FirstIndex))
            {
                DD.Items[0].Enabled = true;
                DD.Items[0].Tag = FirstIndex;
            }
            if (PrevIndex >= 0 & ! (CurrentIndex == PrevIndex))
            {
                DD.Items[1].Enabled = true;
                DD.Items[1].Tag = PrevIndex;
            }
            if (NextIndex >= 0 & ! (CurrentIndex == NextIndex))
            {
                DD.Items[2].Enabled = true;
                DD.Items[2].Tag = NextIndex;
            }
            if (LastIndex >= 0 & ! (CurrentIndex == LastIndex))
            {
                DD.Items[3].Enabled = true;
                DD.Items[3].Tag = LastIndex;
            }

            //Set up the sample list
            ToolStripMenuItem tsi_All = (ToolStripMenuItem)DD.Items[5];
            // Moves the check mark to the listed sample that is now current; the separator and the
            // note item have no Tag and are skipped.
            foreach (ToolStripItem tsi in tsi_All.DropDown.Items)
            {
                if (tsi.Tag != null && tsi is ToolStripMenuItem)
                    (tsi as ToolStripMenuItem).Checked = ((int)(tsi as ToolStripMenuItem).Tag == CurrentIndex);
            }

            // The sub-menu list is not rebuilt here, so it shows the samples that existed when
            // SetUpSampleNavigatorMenu last ran.
            tsi_All.Enabled = tsi_All.DropDown.Items.Count > 0;

        }

        private void tsbJumpToInput_TextChanged(object sender, EventArgs e)
        {
            UpdateJumpButton();
        }
        public void UpdateJumpButton()
        {
            // The button is usable only while the box holds text other than whitespace.
            btnJumpTo.Enabled = tsbJumpToInput.Text.Trim().Length > 0;
        }
        /// <summary>
        /// Tries, in this order: a one-based sample number, sample names, analysis names, analysis
        /// comments, then a relative +n or -n jump; the first hit moves the position and returns,
        /// and if nothing matches a warning goes to the project's action log. Matching is
        /// case-insensitive because both sides are lowercased.
        /// </summary>
        private void btnJumpTo_Click(object sender, EventArgs e)
        {
            string txt = tsbJumpToInput.Text.Trim().ToLowerInvariant();
            if (txt.Length <= 0)
                return;

            /* Try to find the specified sample in the log book ( if it is of the correct type) */
           

            int LogBookSampleIndex;
            if (LADRlib.Misc.Parsing.TryParseInt(txt, out LogBookSampleIndex))
            {
                // Example: "7" selects the log entry at index 6.
                LogBookSampleIndex -= 1;//LogBookSampleIndex is entered as 1 based, convert to zero

                // A number outside the log is not an error; it falls through to the text searches,
                // where it may still match a name.
                if (LogBookSampleIndex >= 0 & LogBookSampleIndex <= WorkingProject.LogBookLedger.Log.Count - 1)
                {
                    if (WorkingProject.LogBookLedger.Log[LogBookSampleIndex].LogBookEntryType.IsA(ControlState_NavigationTypes))
                    {
                        CurrentLogBookObject = WorkingProject.LogBookLedger.Log[LogBookSampleIndex];
                        OnWasEdited();
                        return;
                    }
                    else
                    {
                        // A valid number of a type outside the navigation list stops the search
                        // with this warning instead of trying the text searches.
                        WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "The sample number \"" + txt + "\" is not of a navigable type.");
                        return;
                    }
                }
            }
            

            // When the current sample already matches, the search resumes after it, so pressing
            // Enter again moves to the next match. Example: current index 3 named "std a" and text
            // "std" scan from index 4 onward. The scan does not wrap to the start; with no later
            // match it goes on to the analysis searches.
            bool StartAfterCurrent = false;
            if (CurrentLogBookObject != null && CurrentLogBookObject.SampleName.ToLowerInvariant().Contains(txt))
                StartAfterCurrent = true;
            foreach (LADRlib.LogBook.LogBookEntry LE in WorkingProject.LogBookLedger.Log)
            {
                if (StartAfterCurrent == false || 
                    WorkingProject.LogBookLedger.Log.IndexOf(LE) > ControlState_LogBookIndex)
                {
                    if (LE.LogBookEntryType.IsA(ControlState_NavigationTypes) && 
                        !string.IsNullOrEmpty(LE.SampleName) && LE.SampleName.ToLowerInvariant().Contains(txt))  
                    {
                            CurrentLogBookObject = LE;
                            OnWasEdited();
                            return;
                    }
                }
            }


            /* Try to find analysis entries that would be included in sample types currently filtered*/

            StartAfterCurrent = false;
            if (CurrentAnalysisObject != null && CurrentAnalysisObject.Name.ToLowerInvariant().Contains(txt))
                StartAfterCurrent = true;
           
            foreach (LADRlib.Analysis.AnalysisLogEntry LE2 in WorkingProject.AnalysisLog.AnalysisList)
            {
                if (StartAfterCurrent == false ||
                    WorkingProject.AnalysisLog.AnalysisList.IndexOf(LE2) > ControlState_AnalysisLogIndex)
                {
                    // If the analysis is within an interval of a nav type sample
                    if (!string.IsNullOrEmpty(LE2.Name))
                    {
                        LADRlib.LogBook.LogBookEntry LBE = WorkingProject.LogBookLedger.GetContainingSample(LE2.GetTotalIntegrationSpan());
                        // An analysis that lies in no log book sample is still searchable; one
                        // inside a sample counts only if that sample's type is navigable.
                        if (LBE == null || LBE.LogBookEntryType.IsA(ControlState_NavigationTypes))
                        {
                            if (LE2.Name.ToLowerInvariant().Contains(txt))
                            {
                                // Selecting an analysis this way also moves the log book index to
                                // its containing sample.
                                CurrentAnalysisObject = LE2;

                                OnWasEdited();
                                return;
                            }
                        }
                    }
                }
            }

            // Same forward-resume rule, now matched against analysis comments.
            StartAfterCurrent = false;
            if (CurrentAnalysisObject != null && CurrentAnalysisObject.AnalysisComment.ToLowerInvariant().Contains(txt))
                StartAfterCurrent = true;

            foreach (LADRlib.Analysis.AnalysisLogEntry LE2 in WorkingProject.AnalysisLog.AnalysisList)
            {
                if (StartAfterCurrent == false ||
                    WorkingProject.AnalysisLog.AnalysisList.IndexOf(LE2) > ControlState_AnalysisLogIndex)
                {
                    // If the analysis is within an interval of a nav type sample
                    if (!string.IsNullOrEmpty(LE2.AnalysisComment))
                    {
                        LADRlib.LogBook.LogBookEntry LBE = WorkingProject.LogBookLedger.GetContainingSample(LE2.GetTotalIntegrationSpan());
                        if (LBE == null || LBE.LogBookEntryType.IsA(ControlState_NavigationTypes))
                        {
                            if (LE2.AnalysisComment.ToLowerInvariant().Contains(txt))
                            {
                                CurrentAnalysisObject = LE2;

                                OnWasEdited();
                                return;
                            }
                        }
                    }
                }
            }
                

            /* Jump relative to current based on +/- */
            int Delta;
            // Tried only while an analysis is selected, even though the jump moves the log book
            // position.
            if ((txt.StartsWith("+") | txt.StartsWith("-")) && ControlState_AnalysisLogIndex >= 0
                &&   LADRlib.Misc.Parsing.TryParseInt(txt.Substring(1), out Delta) )
            {
                    int NewIndex = ControlState_LogBookIndex;
                    if (txt.StartsWith("+"))
                        NewIndex += Delta;
                    if (txt.StartsWith("-"))
                        NewIndex -= Delta;
                
                    // Wraps around the log both ways; C# % keeps the sign of the left operand,
                    // hence the fix-up below. With 10 entries, current 8 and "+5": 13 % 10 = 3.
                    // With current 2 and "-5": -3 % 10 = -3, plus 10 gives 7.
                    NewIndex = NewIndex % WorkingProject.LogBookLedger.Log.Count;
                    if (NewIndex < 0)
                        NewIndex += WorkingProject.LogBookLedger.Log.Count;

                    // A target of a type outside the navigation list is not moved to; the search
                    // then ends with the not-found warning.
                    if (WorkingProject.LogBookLedger.Log[NewIndex].LogBookEntryType.IsA(ControlState_NavigationTypes))
                    {
                        CurrentLogBookObject = WorkingProject.LogBookLedger.Log[NewIndex];
                        OnWasEdited();
                        return;
                    }
 
            }

            // Not found if it hasn't returned yet.
            WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "The search term \"" + txt +"\" was not found in any sample log entry.");

        }

        /// <summary>
        /// Enter runs the same search as the button; Escape clears the box, which also disables the
        /// button through TextChanged.
        /// </summary>
        private void tsbJumpToInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing enter jumps just as if you click the button.
            if (e.KeyData == Keys.Return)
                btnJumpTo_Click(null, EventArgs.Empty);
            // Pressing escape emtpies
            if (e.KeyData == Keys.Escape)
                tsbJumpToInput.Text = "";
        }


        /// <summary>
        /// Changes no index; it only raises the same notification as a navigation step, so whoever
        /// handles WasEdited is told to refresh.
        /// </summary>
        private void tsbZoomToCurrent_Click(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        /// <summary>
        /// Nothing to do here: CheckOnClick toggles the check itself, and the setting is read
        /// through AutomaticZoom.
        /// </summary>
        private void automaticToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
 
    }
}
