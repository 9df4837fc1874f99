/*
 * Hosts the log book editor: a table of LogBookEntry rows from WorkingProject.LogBookLedger.Log,
 * shown beside a chart whose highlighted periods are the sample spans of those same entries. Menus
 * load, save, reformat and remove log book and laser log files. InitControl must run first; it
 * binds the profile and project and builds one weight-percent column per composition element.
 * Edits from the table, the chart, the context menu or the file menus change the ledger directly
 * and then call OnWasEdited, which raises WasEdited or, with no subscriber, calls UpdateGUI.
 * UpdateGUI recomputes the log status, reloads the table and chart from the ledger, and resets
 * menu text, checks and icons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib;
using LADRlib.LogBook;
using LorsaNor.Helpers;
using BrightIdeasSoftware;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace LorsaNor.LogBook
{
    public partial class LogBookPanel : UserControl
    {
        /// <summary>
        /// Raised after each change the panel makes to the project; when nobody subscribes, the
        /// panel refreshes itself instead.
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Single exit point for the edit handlers below. Global drag is switched off before
        /// anything else, so any edit, including a global drag move itself, ends drag mode. The
        /// button's check follows at the next UpdateGUI.
        /// </summary>
        public void OnWasEdited()
        {
            WorkingDataChart.AllowGlobalDrag = false;
            // A subscriber takes over the refresh; only with no subscriber does the panel call
            // UpdateGUI itself.
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        /// <summary>
        /// Both are set only by InitControl. Most handlers use WorkingProject without a null check,
        /// so they assume InitControl has already run.
        /// </summary>
        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// Set once by FormSavingAndClosing and never cleared in this class. After that,
        /// InitControl and UpdateGUI return at once and UpdateObjects stops notifying.
        /// </summary>
        bool IsFormSavingAndClosing = false;
        /// <summary>
        /// True only while InitControl runs, which makes UpdateGUI return early during column
        /// rebuilding.
        /// </summary>
        bool ControlBeingInitialized = false;

        /// <summary>
        /// Shortcut to the chart inside dataChartViewer1 that draws the sample spans; used for
        /// setup, highlights, zoom and global drag.
        /// </summary>
        private SimpleDataChart WorkingDataChart { get { return dataChartViewer1.dataChart1.simpleDataChart; } }

        /// <summary>
        /// Called while the host form closes. The flag is set before anything else, so later
        /// UpdateGUI and InitControl calls do nothing against a closing form. The chart viewer and
        /// any open cell editor are then wound down.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;

            UpdateObjects();
            dataChartViewer1.FormSavingAndClosing();
            this.fastObjectListView1.FinishCellEdit(false);
        }

        /// <summary>
        /// Holds the columns InitControl adds for composition elements. The next InitControl uses
        /// this list to remove exactly those columns from AllColumns and leave the designer columns
        /// in place.
        /// </summary>
        List<OLVColumn> InternalStandardColumns = new List<OLVColumn>();

        /// <summary>
        /// Binds the panel to a profile and project and rebuilds the composition columns. Calling
        /// it again with another project replaces the old element columns, so the set matches the
        /// elements found in the new ledger.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;

            ControlBeingInitialized = true;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            // The chart viewer gets the same profile and project before the table columns are
            // rebuilt.
            dataChartViewer1.InitControl(WorkingProfile, WorkingProject);

            //Remove the old composition columns, then add new ones
            foreach (OLVColumn oC in InternalStandardColumns)
            {
                // Removing through the tracked list means designer columns such as Sample Name or
                // Comment are never removed.
                fastObjectListView1.AllColumns.Remove(oC);
            }
            InternalStandardColumns.Clear();
            // The elements are sorted, so their columns appear in the order Isotope's comparison
            // gives, not the order the ledger returns them.
            List<LADRlib.Chem.Isotope> IsotopeList = WorkingProject.LogBookLedger.GetAllCompositionElements();
            IsotopeList.Sort();

            // New columns get display positions after every existing column. For example, with 25
            // designer columns the first element column gets DisplayIndex 25 and the next gets 26.
            int aIndex = fastObjectListView1.AllColumns.Count;
            foreach (LADRlib.Chem.Isotope aMass in IsotopeList)
            {
                OLVColumn aColumn = new OLVColumn();
                aColumn.Text = aMass.Symbol.ToString() + " (Wt%)";
                aColumn.DisplayIndex = aIndex;
                // The Isotope is kept in Tag, so code holding the column can tell which element it
                // shows.
                aColumn.Tag = aMass;
                // Composition cells have no setter here; in this panel compositions change by
                // copying between entries through Fill Down or Fill Out.
                aColumn.IsEditable = false;
                // Each delegate captures its own aMass, because a foreach variable is fresh on
                // each iteration, so every column reads its own element. An entry that lacks that
                // element shows an empty cell rather than zero.
                aColumn.AspectGetter = delegate (object x)
                {
                    LADRlib.LogBook.LogBookEntry aEntry = (LADRlib.LogBook.LogBookEntry)x;
                    if (aEntry == null) return "";
                    LADRlib.SRM.Composition aComp = aEntry.GetComposition(aMass);
                    if (aComp == null) return "";
                    // Formatted by the project's ToString(4, true) extension on the weight
                    // percent.
                    return aComp.WeightPercent.ToString(4, true);
                };

                fastObjectListView1.AllColumns.Add(aColumn);
                InternalStandardColumns.Add(aColumn);
                aIndex++;
            }

            // RebuildColumns applies the AllColumns changes to the visible list in one step, after
            // all removals and additions.
            fastObjectListView1.RebuildColumns();
            ControlBeingInitialized = false;
        }

        /// <summary>
        /// Keys under which the constructor adds the good and bad status icons to the table's image
        /// list; logBookCol_OK's ImageGetter returns these names.
        /// </summary>
        string ImageKeyOK = "IMAGE_KEY_OK";
        string ImageKeyNotOK = "IMAGE_KEY_NOTOK";

        /// <summary>
        /// Sets up what the designer does not: the image list, header icons, row number and status
        /// getters, time column formatting and chart behaviour. It does not use a project, which
        /// InitControl supplies later; the getters that read WorkingProject check it for null.
        /// </summary>
        public LogBookPanel()
        {
            InitializeComponent();

            //Imaging
            fastObjectListView1.SmallImageList = GUIHelpers.SampleTypeImageList();
            // The status icons are added to the same image list that holds the sample type icons,
            // so one list serves the type headers, the name icons and the OK column.
            fastObjectListView1.SmallImageList.Images.Add(ImageKeyOK, LorsaNor_Icons_v1.StatusGood_16);
            fastObjectListView1.SmallImageList.Images.Add(ImageKeyNotOK, LorsaNor_Icons_v1.StatusBad_16);

            // Header icons are found by the string each SampleType maps to, so these keys have to
            // match the names in the list from SampleTypeImageList.
            olvCol_Type_CalibrationStandard.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.CalibrationStandard);
            olvCol_Type_Background.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.Background);
            olvCol_Type_Unknown.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.Unknown);
            olvCol_Type_InterferenceStandard.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.InterferenceStandard);
            olvCol_Type_Map.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.Map);
            olvCol_Type_SecondaryReferenceMaterial.HeaderImageKey = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToString(LADRlib.LogBook.SampleType.SecondaryReferenceMaterial);

            fastObjectListView1.OwnerDraw = true;
            // Sample Name cells carry an icon for the entry's type combination, taken from
            // GUIHelpers.GetComboIcon; rows that are not entries get none.
            logBookColumn_Name.ImageGetter = delegate (object rowObject)
            {
                LADRlib.LogBook.LogBookEntry aEntry = rowObject as LADRlib.LogBook.LogBookEntry;
                if (aEntry == null) return null;
                return GUIHelpers.GetComboIcon(aEntry.LogBookEntryType);
            };
            // The LB# column shows the entry's 1-based position in the ledger, so the first entry
            // in Log shows "1". IndexOf searches Log for each row drawn, and the number follows
            // Log order.
            olvcSampleNum.AspectGetter = delegate (object x)
            {
                LADRlib.LogBook.LogBookEntry aEntry = x as LADRlib.LogBook.LogBookEntry;
                if (aEntry == null) return "";
                if (WorkingProject == null) return "";
                return ((WorkingProject.LogBookLedger.Log.IndexOf(aEntry) + 1).ToString());
            };
            // Text for the hidden Entry Origin column. Provenance values not listed, including
            // LaserLogFile, show blank.
            logBookCol_EntryOrigin.AspectGetter = delegate (object x)
            {
                LADRlib.LogBook.LogBookEntry aEntry = x as LADRlib.LogBook.LogBookEntry;
                if (aEntry == null) return "";
                if (WorkingProject == null) return "";
                switch (aEntry.Provenance)
                {
                    default: return "";
                    case EntryProvenance.LogBookFile: return ("Log Book File");
                    case EntryProvenance.DataFile: return ("Data File");
                    case EntryProvenance.ManualInput: return ("Manual");
                }

            };

            // Returns ImageKeyOK when the entry's LogBookEntryOKFlag is set, otherwise
            // ImageKeyNotOK. The column starts hidden, and UpdateGUI shows it once the whole log
            // fails its check.
            logBookCol_OK.ImageGetter = (row) =>
            {
                var aEntry = row as LADRlib.LogBook.LogBookEntry;
                if (aEntry == null) return "";
                if (aEntry.LogBookEntryOKFlag) return ImageKeyOK;
                return ImageKeyNotOK;
            };

            // The four span columns get the shared time formatting from GUIHelpers.
            Helpers.GUIHelpers.ConfigureTimeColumn(logBookColumn_FileTimeStart);
            Helpers.GUIHelpers.ConfigureTimeColumn(logBookColumn_FileTimeEnd);
            Helpers.GUIHelpers.ConfigureTimeColumn(logBookColumn_SampleTimeStart);
            Helpers.GUIHelpers.ConfigureTimeColumn(logBookColumn_SampleTimeEnd);

            // In file-entry mode, the handlers below treat the viewer's current index as a
            // position in GetAllFileEntryMetaDataEntries.
            dataChartViewer1.ControlState_ViewerType = DataChartViewerType.FileEntries;

            // Makes the chart a second editor of sample spans. An X-only drag selection becomes a
            // new highlight period, existing periods can be edited, and new ones may not overlap.
            // Each such change comes back through simpleDataChart_HighlightTimeperiodChanged.
            WorkingDataChart.SelectionType = ChartSelectionType.OnlyX;
            WorkingDataChart.SetShowHighlightTimeperiods(true);
            WorkingDataChart.CanEditHighlightTimeperiods = true;
            WorkingDataChart.AddSelectionAsNewHighlightTimeperiods = true;
            WorkingDataChart.AllowNewHighlightTimeperiodsToOverlap = false;
            WorkingDataChart.SetShowGuidelines(true);
            WorkingDataChart.SetChartYAxisType(ChartAxisType.Linear);
            WorkingDataChart.SetShowGrid(true);
            WorkingDataChart.SetShowTicks(true);
            WorkingDataChart.SetShowScale(true);
            WorkingDataChart.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
            WorkingDataChart.GlobalDrag += SimpleDataChart_GlobalDrag;

            // When the viewer steps to another data file, the table selection follows to an entry
            // inside that file.
            dataChartViewer1.FileSampleNavigation += DataChartViewer1_FileSampleNavigation;

            this.fastObjectListView1.OwnerDraw = true;
            this.fastObjectListView1.RowFormatter = delegate (OLVListItem olvi)
            {
            };
        }

        /// <summary>
        /// Selects the first entry in Log order whose sample span lies wholly within the file at
        /// the viewer's current index, and scrolls it into view. If no entry fits, the selection
        /// stays as it was.
        /// </summary>
        private void DataChartViewer1_FileSampleNavigation(object sender, EventArgs e)
        {
            int aSampleNum = dataChartViewer1.ControlState_CurrentIndex;
            // The designer starts the index at -1, meaning no file; that and any index past the
            // end of the file list are ignored.
            if (aSampleNum < 0) return;
            var aFilesList = WorkingProject.GetAllFileEntryMetaDataEntries();
            if (aSampleNum >= aFilesList.Count) return;
            LADRlib.Data.FileEntryMetaData aFileEntry = aFilesList[aSampleNum];
            //Find a logbook entry that has a sample span which is inside the range of the file.
            foreach(var aEntry in WorkingProject.LogBookLedger.Log)
            {
                // Only an entry fully inside the file counts; one that starts in this file and
                // ends in the next is passed over.
                if (aFileEntry.Span.Contains(aEntry.SampleSpan))
                {
                    fastObjectListView1.SelectedObject = aEntry;
                    fastObjectListView1.EnsureModelVisible(aEntry);
                    return;
                }
            }
        }

        //Publics

        public void AutoScaleChart()
        {
            dataChartViewer1.UpdateGUI(true);
        }

        /// <summary>
        /// Rebuilds every visible part of the panel from WorkingProject. The guards return early
        /// while initializing or closing, when the panel is not on a live form, or before a project
        /// is bound, because the steps below read the project and the form.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            if (ControlBeingInitialized) return;
            LayoutGUI();

            if (this.FindForm() == null) return;
            if (this.FindForm().IsDisposed) return;
            if (this.FindForm().Disposing) return;
            if (WorkingProject == null) return;
            if (this.Disposing || this.IsDisposed || this == null) return;

            // Mirrors the chart's global drag state, which tsbGlobalDrag_Click toggles and
            // OnWasEdited clears.
            tsbGlobalDrag.Checked = dataChartViewer1.dataChart1.simpleDataChart.AllowGlobalDrag;

            // Called before RefreshTable, so the rows redrawn below show whatever flags this call
            // leaves; the returned value sets the status label.
            var aLogBookOk = WorkingProject.UpdateLogBookFlags();
            if (aLogBookOk)
            {
                tslAllOK.Text = "OK";
                tslAllOK.ToolTipText = ":)";
                tslAllOK.Image = LorsaNor_Icons_v1.StatusGood_24;
            }
            else
            {
                tslAllOK.Text = "Not OK";
                tslAllOK.ToolTipText = ":(";
                tslAllOK.Image = LorsaNor_Icons_v1.StatusBad_24;
                // The OK column is shown the first time the log is not OK, and nothing in this
                // class hides it again. Once a problem has appeared, per-row status stays visible.
                if (logBookCol_OK.IsVisible == false)
                {
                    logBookCol_OK.IsVisible = true;
                    fastObjectListView1.RebuildColumns();
                }
            }

            // Table and chart are rebuilt on every call, so any ledger change shows once UpdateGUI
            // runs.
            RefreshTable();
            RefreshDataChart();

            //Update Log Status

            if (WorkingProject.LogBookDataFile != null)
            {
                // With a file loaded, the Choose item names that file and the reload, save and
                // remove items are enabled. Without one they are disabled, because their handlers
                // read LogBookDataFile.
                toolStripDropDownButton1.Image = LorsaNor_Icons_v1.LogbookUniversal_32;
                chooseNewReplaceToolStripMenuItem.Text = "Replace Log Book File: \"" + Path.GetFileName(WorkingProject.LogBookDataFile.Filename) + "\"";
                reloadLogBookFileToolStripMenuItem.Enabled = true;
                saveLogBookFileToolStripMenuItem.Enabled = true;
                removeLogBookFileToolStripMenuItem.Enabled = true;
            }
            else
            {
                toolStripDropDownButton1.Image = LorsaNor_Icons_v1.LogBook_32;
                chooseNewReplaceToolStripMenuItem.Text = "Choose Log Book File";
                reloadLogBookFileToolStripMenuItem.Enabled = false;
                saveLogBookFileToolStripMenuItem.Enabled = false;
                removeLogBookFileToolStripMenuItem.Enabled = false;
            }

            universalLogBookFormatToolStripMenuItem.Checked = false;
            cODESLogBookFormatToolStripMenuItem.Checked = false;

            // Exactly one format item ends up checked; any format value other than CODES is shown
            // as Universal.
            switch (WorkingProject.ExpectedLogBookType)
            {
                case LogBookFormatType.CODES:
                    cODESLogBookFormatToolStripMenuItem.Checked = true;
                    changeFormatToolStripMenuItem.Image = LorsaNor_Icons_v1.LogBookCODES_32;
                    break;
                case LogBookFormatType.Universal:
                default:
                    universalLogBookFormatToolStripMenuItem.Checked = true;
                    changeFormatToolStripMenuItem.Image = LorsaNor_Icons_v1.LogbookUniversal_32;
                    break;
            }

            //Update Laser Log File Status
            if (WorkingProject.LaserLogFileDataFile != null)
            {
                toolStripDropDownButton2.Image = LorsaNor_Icons_v1.LaserLogFiles_32;
                llfChooseNewReplaceLaserLogFile.Text = "Replace Laser Log File: \"" + Path.GetFileName(WorkingProject.LaserLogFileDataFile.Filename) + "\"";
                llfReloadLaserLogFile.Enabled = true;
                llfSaveLaserLogFile.Enabled = true;
                llfRemoveLaserLogFile.Enabled = true;
            }
            else
            {
                toolStripDropDownButton2.Image = LorsaNor_Icons_v1.LogBook_32;
                llfChooseNewReplaceLaserLogFile.Text = "Choose Laser Log File";
                llfReloadLaserLogFile.Enabled = false;
                llfSaveLaserLogFile.Enabled = false;
                llfRemoveLaserLogFile.Enabled = false;
            }

            llfChooseFormat_GeostarVerbose.Checked = false;
            llfChooseFormat_GeostarCSV.Checked = false;
            llfChooseFormat_ESIActiveView2.Checked = false;
            llfChooseFormat_TeledyneChromium.Checked = false;
            // A format value not named here is shown as GeoStar CSV, through the default label
            // placed with that case.
            switch (WorkingProject.ExpectedLaserLogFileType)
            {
                case LaserLogFileFormat.GeoStar_Verbose_v1:
                    llfChooseFormat_GeostarVerbose.Checked = true;
                    llfChangeFormat.Image = LorsaNor_Icons_v1.GeoStar_32;
                    break;
                default:
                case LaserLogFileFormat.Geostar_CSV_v1:
                    llfChooseFormat_GeostarCSV.Checked = true;
                    llfChangeFormat.Image = LorsaNor_Icons_v1.GeoStar_32;
                    break;
                case LaserLogFileFormat.ESI_v1:
                    llfChooseFormat_ESIActiveView2.Checked = true;
                    llfChangeFormat.Image = LorsaNor_Icons_v1.ESI_32;
                    break;
                case LaserLogFileFormat.Teledyne_v1:
                    llfChooseFormat_TeledyneChromium.Checked = true;
                    llfChangeFormat.Image = LorsaNor_Icons_v1.Teledyne_32;
                    break;
            }
        }

        //FastObjectlistview Methods

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape clears the table selection and Delete removes the selected entries. Each key
            // acts only while the table has focus, has a selection and is not editing a cell, so
            // both keys still work normally inside a cell editor. Delete also needs the
            // Program.AllowDeleteKeyToDeleteFromLists system option.
            if ((keyData == Keys.Escape) &&
                (fastObjectListView1.Focused) &&
                (fastObjectListView1.SelectedObjects.Count > 0) &&
                (!fastObjectListView1.IsCellEditing))
            {
                fastObjectListView1.SelectedObjects = null;
                // Returning true marks the key as handled, so the base class does not process it
                // as well.
                return true;
            }
            else if ((keyData == Keys.Delete) &&
                (fastObjectListView1.Focused) &&
                (fastObjectListView1.SelectedObjects.Count > 0) &&
                (!fastObjectListView1.IsCellEditing) && 
                (LADRlibSystem.SystemConfig.Options.GetOption("Program.AllowDeleteKeyToDeleteFromLists").BooleanValue))
            {
                // Reuses the context menu handler, so the key and the menu item delete in the same
                // way.
                deleteLogbookEntriesToolStripMenuItem_Click(deleteLogbookEntriesToolStripMenuItem, EventArgs.Empty);
                return true;
            }

            // The Form will process all other keys normally.
            return base.ProcessDialogKey(keyData);
        }

        //Internal Methods
        private void UpdateObjects()
        {
            // Notifies about edits only while the panel is not closing.
            if (IsFormSavingAndClosing == false)
            {
                OnWasEdited();
            }
        }

        public void LayoutGUI()
        {
            if ((this.Disposing || this.IsDisposed))
            {
                return;
            }
        }

        private void RefreshDataChart()
        {
            if ((this.Disposing || this.IsDisposed || this == null))
            {
                return;
            }
            // The chart highlights come from the sample periods of the ledger's entries, and the
            // guidelines are built by GUIHelpers from the same ledger.
            WorkingDataChart.SetHighlightTimeperiodsAsCopy(WorkingProject.LogBookLedger.GetSampleTimePeriods());
            WorkingDataChart.SetGuidelines(GUIHelpers.GetGuideLinesForChart(WorkingProject.LogBookLedger));
            // Limits where highlight periods may be drawn to the periods of the project's data
            // files.
            WorkingDataChart.AllowedHighlightTimeperiods = WorkingProject.GetAllFileEntryTimeperiods();
            WorkingDataChart.UpdateGUI();
        }

        /// <summary>
        /// Applies a chart highlight change to the ledger. An edit finds the entry by its old span,
        /// moves it and reattaches it to the data file it now falls in. An add creates a manual
        /// Unknown entry named "New Sample" unless it would overlap an existing sample. A delete
        /// removes the first entry with the old span.
        /// </summary>
        private void simpleDataChart_HighlightTimeperiodChanged(object sender, Helpers.GUIEvents.HighlightTimeperiodChangedEventArgs e)
        {
            if (e.IsEditing)
            {
                for (int aIndex = 0; aIndex < WorkingProject.LogBookLedger.Log.Count; aIndex++)
                {
                    // Entries are matched by span value; if two entries had the same span, only
                    // the first is changed.
                    if (WorkingProject.LogBookLedger.Log[aIndex].SampleSpan.Equals(e.OldTimeperiodValue))
                    {
                        WorkingProject.LogBookLedger.Log[aIndex].UpdateSampleSpan(e.NewTimeperiodValue);
                        WorkingProject.LogBookLedger.Log[aIndex].UpdateSourceFile(WorkingProject);
                        break;
                    }
                }
            }
            else if (e.IsAdding)
            {
                // A refused overlapping add still reaches OnWasEdited. When UpdateGUI runs, the
                // chart's highlights are rebuilt from the ledger, so the refused period is not
                // kept.
                if (WorkingProject.LogBookLedger.IntersectsAnySample(e.NewTimeperiodValue) == false)
                {
                    LADRlib.LogBook.LogBookEntry aEntry = new LADRlib.LogBook.LogBookEntry(EntryProvenance.ManualInput);
                    aEntry.SampleName = "New Sample";
                    aEntry.SampleSpan = e.NewTimeperiodValue;
                    aEntry.MasterLogBookEntryType = LADRlib.LogBook.SampleType.Unknown;
                    // The source file name and file span come from the data file the project
                    // matches to the new sample span.
                    aEntry.SourceFilename = WorkingProject.GetMetaDataByTimespan(aEntry.SampleSpan).FileName;
                    aEntry.SourceFileSpan = WorkingProject.GetMetaDataByTimespan(aEntry.SampleSpan).Span;
                    WorkingProject.LogBookLedger.Log.Add(aEntry);
                    // Sorting keeps Log in order for the row numbers and for the handlers that use
                    // table indices as Log indices.
                    WorkingProject.LogBookLedger.Log.Sort();
                }
            }
            else if (e.IsDeleting)
            {
                for (int aIndex = 0; aIndex < WorkingProject.LogBookLedger.Log.Count; aIndex++)
                {
                    if (WorkingProject.LogBookLedger.Log[aIndex].SampleSpan == e.OldTimeperiodValue)
                    {
                        WorkingProject.LogBookLedger.Log.RemoveAt(aIndex);
                        break;
                    }
                }
            }
            // Runs for every kind of change, including an add that was refused.
            OnWasEdited();
        }

        private void RefreshTable()
        {
            if ((this.Disposing || this.IsDisposed || this == null))
            {
                return;
            }
            // Passes Log itself to the list; the true argument asks ObjectListView to keep the
            // current selection and view state where it can.
            fastObjectListView1.SetObjects(WorkingProject.LogBookLedger.Log, true);
        }

        /// <summary>
        /// Maps a type checkbox column to its SampleType. Any other column, such as Sample Name,
        /// gives Unknown, which is why olvLogBook_SubItemChecking checks IsSampleTypeColumn first.
        /// </summary>
        LADRlib.LogBook.SampleType ColumnToSampleType(OLVColumn c)
        {
            if (c == olvCol_Type_SecondaryReferenceMaterial) return (LADRlib.LogBook.SampleType.SecondaryReferenceMaterial);
            else if (c == olvCol_Type_Background) return (LADRlib.LogBook.SampleType.Background);
            else if (c == olvCol_Type_CalibrationStandard) return (LADRlib.LogBook.SampleType.CalibrationStandard);
            else if (c == olvCol_Type_InterferenceStandard) return LADRlib.LogBook.SampleType.InterferenceStandard;
            else if (c == olvCol_Type_Map) return LADRlib.LogBook.SampleType.Map;
            else if (c == olvCol_Type_Unknown) return LADRlib.LogBook.SampleType.Unknown;
            else return LADRlib.LogBook.SampleType.Unknown;
        }

        /// <summary>
        /// True for the six type checkbox columns, three of which the designer hides.
        /// </summary>
        bool IsSampleTypeColumn(OLVColumn c)
        {
            if (c == olvCol_Type_SecondaryReferenceMaterial) return true;
            else if (c == olvCol_Type_Background) return true;
            else if (c == olvCol_Type_CalibrationStandard) return true;
            else if (c == olvCol_Type_InterferenceStandard) return true;
            else if (c == olvCol_Type_Map) return true;
            else if (c == olvCol_Type_Unknown) return true;
            else return false;
        }

        /// <summary>
        /// Only the Calibration Standard and Secondary Reference Material columns count as
        /// standards here; checking one of them may first require choosing a reference material.
        /// </summary>
        bool IsStandardColumn(OLVColumn c)
        {
            if (c == olvCol_Type_SecondaryReferenceMaterial) return true;
            else if (c == olvCol_Type_CalibrationStandard) return true;
            else return false;
        }

        /// <summary>
        /// Runs before a type checkbox changes. Checking C or S on an entry with no SRM name opens
        /// LogbookEntryForm for that type. Cancelling the form cancels the check, and accepting
        /// sets the type. Each change not cancelled refreshes the row and notifies.
        /// </summary>
        private void olvLogBook_SubItemChecking(object sender, SubItemCheckingEventArgs e)
        {
            // A change already cancelled elsewhere is left alone.
            if (e.Canceled) return;
            LADRlib.LogBook.LogBookEntry aEntry = e.RowObject as LADRlib.LogBook.LogBookEntry;
            if (IsSampleTypeColumn(e.Column))
            {
                bool aWasStandard = aEntry.LogBookEntryType.IsAStandard();
                // For example, ticking S on a sample whose SRMName is "" opens the form. Ticking S
                // when an SRM name exists, or unticking any box, skips the form.
                if ((IsStandardColumn(e.Column) & (e.NewValue == CheckState.Checked)) && ((aEntry.SRMName == null) | (aEntry.SRMName == "")) )
                {
                    using (LogbookEntryForm aSRMEntry = new LogbookEntryForm(WorkingProject, aEntry, ColumnToSampleType(e.Column), FindForm()))
                    {
                        aSRMEntry.ShowDialog();
                        if (aSRMEntry.Cancelled)
                        {
                            e.Canceled = true;
                            return;
                        } 
                        aEntry.SetType(ColumnToSampleType(e.Column));
                    }
                }
            }
            fastObjectListView1.RefreshObject(aEntry);
            OnWasEdited();
        }

        /// <summary>
        /// Double-clicking a read-only cell, such as LB#, File or an element column, shows the
        /// entry's data file on the chart. Double-clicking an editable cell starts editing instead,
        /// because the designer sets edits to start on double click.
        /// </summary>
        private void olvLogBook_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                //Double Clicks
                if (e.Column.IsEditable == false)
                {
                    showOnChartToolStripMenuItem_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Acts only with exactly one row selected. It finds the data file holding the entry's
        /// source span and shows it in the viewer by its position in the file list. Missing
        /// metadata or a missing file index leaves the chart alone.
        /// </summary>
        private void showOnChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fastObjectListView1.SelectedObjects.Count == 1)
            {
                LADRlib.LogBook.LogBookEntry aEntry = (LADRlib.LogBook.LogBookEntry)fastObjectListView1.SelectedObject;
                if (aEntry != null)
                {
                    LADRlib.Data.FileEntryMetaData aMeta = WorkingProject.GetMetaDataByTimespan(aEntry.SourceFileSpan);
                    if (aMeta != null)
                    {
                        int aIndex = WorkingProject.GetAllFileEntryMetaDataEntries().IndexOf(aMeta);
                        if (aIndex >= 0)
                        {
                            dataChartViewer1.SetItemByIndexAndUpdate(aIndex);
                        }
                    }
                }
            }
        }

        private void olvLogBook_CellEditStarting(object sender, CellEditEventArgs e)
        {
            LADRlib.LogBook.LogBookEntry aEntry = e.RowObject as LADRlib.LogBook.LogBookEntry;
            // Only the Sample Name column gets a custom editor; other columns keep the list's
            // default editor.
            if (e.Column == logBookColumn_Name)
            {
                // For a standard, a drop-down list of the project's reference materials replaces
                // the text box, preset to the current SRMName, so the name can only be one of the
                // loaded materials.
                if (aEntry.LogBookEntryType.IsAStandard())
                {
                    ComboBox aCombo = new ComboBox();
                    aCombo.Bounds = e.CellBounds;
                    aCombo.Font = ((ObjectListView)sender).Font;
                    aCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                    GUIHelpers.InitSRMCombo(aCombo, WorkingProject.StandardReferenceMaterials);
                    GUIHelpers.SetSRMComboFromSRM(aCombo, aEntry.SRMName, WorkingProject.StandardReferenceMaterials);
                    e.Control = aCombo;
                }
                else
                {
                    //Will default to a standard textbox
                }
            }
        }

        /// <summary>
        /// Stores the edit for the Sample Name column only. For standards the combo text becomes
        /// SRMName, otherwise the typed text becomes SampleName. Other columns return before this
        /// point, leaving the list to write their values through the column aspects, and raise no
        /// WasEdited here.
        /// </summary>
        private void olvLogBook_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel) return;
            LADRlib.LogBook.LogBookEntry aEntry = e.RowObject as LADRlib.LogBook.LogBookEntry;
            if (e.Column == logBookColumn_Name)
            {
                if (aEntry.LogBookEntryType.IsAStandard())
                {
                    ComboBox aCombo = e.Control as ComboBox;
                    aEntry.SRMName = aCombo.Text;
                }
                else
                {
                    aEntry.SampleName = (String)e.NewValue;
                }
            }
            else return;
            ((ObjectListView)sender).RefreshItem(e.ListViewItem);
            // Setting Cancel after the write stops ObjectListView from also putting the editor
            // value into the column's SampleName aspect; for a standard, that would overwrite the
            // sample name with the combo text.
            e.Cancel = true;
            OnWasEdited();
        }

        /// <summary>
        /// Opens the reference material manager modally with this profile and project. A new
        /// project or profile it raises is passed on to the main form.
        /// </summary>
        private void manageSRMsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (LorsaNor.RMs.RMmanager aManageSRMsForm = new LorsaNor.RMs.RMmanager(WorkingProfile, WorkingProject, true))
            {
                aManageSRMsForm.NewProjectProfile += GENERAL_FORM_NewProjectProfile;
                aManageSRMsForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Forwards the manager's NewProjectProfile event to ReturnFromSubFormHandler on the
        /// LorsaNorForm that hosts this panel.
        /// </summary>
        private void GENERAL_FORM_NewProjectProfile(object sender, GUIEvents.NewProjectProfileEventArgs e)
        {
            (this.FindForm() as LorsaNor.LorsaNorForm).ReturnFromSubFormHandler(sender, e);
        }

        private void newEmptyLogBookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resets the ledger, then notifies so the table and chart redraw empty of its old
            // entries.
            WorkingProject.LogBookLedger.Reset();
            OnWasEdited();
        }

        private void allocateFromSourceFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Regenerates the entries through LogBookAutoPopulation, the same fallback used when a
            // loaded file is removed or a log book fails to reload.
            WorkingProject.LogBookAutoPopulation();
            OnWasEdited();
        }

        /// <summary>
        /// Replaces the project's log book file. It asks first only when a file is already loaded.
        /// The file is read in the selected format, ExpectedLogBookType, and the project then
        /// reloads from it; each of the two failures gets its own message.
        /// </summary>
        private void chooseNewReplaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkingProject.LogBookDataFile != null)
            {
                if (CrossThreadDialogManager.ShowPopUp(FindForm(), "You are about to replace the LogBook file for this Project.\n\nDo you want to continue?", "Replace LogBook File?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            LorsaNorForm aMainForm = FindForm() as LorsaNorForm;

            //Refresh the OLFileDialog
            openLogBookOrLaserLogFileDialog.FileName = "";
            // The start folder and filter come from saved settings, and both are written back
            // after OK, even if the chosen file then fails to import.
            openLogBookOrLaserLogFileDialog.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastLogBookFolder();
            GUIHelpers.SetUpOpenLogBookDialog(openLogBookOrLaserLogFileDialog, WorkingProject, aMainForm);
            DialogResult aResult = openLogBookOrLaserLogFileDialog.ShowDialog(this);
            if (aResult == DialogResult.OK)
            {
                LADRlibSystem.SystemConfig.PrevPaths.SetLastLogBookFolder(openLogBookOrLaserLogFileDialog.FileName);
                GUIHelpers.SaveLogBookFilter(openLogBookOrLaserLogFileDialog, aMainForm);
                // If the file is missing when the dialog closes, nothing is changed and nobody is
                // notified.
                if (File.Exists(openLogBookOrLaserLogFileDialog.FileName))
                {
                    string aErrorMessage;
                    if (WorkingProject.SetLogBookSourceFile(WorkingProject.ExpectedLogBookType, openLogBookOrLaserLogFileDialog.FileName, WorkingProfile, out aErrorMessage, false) == false)
                    {
                        CrossThreadDialogManager.ShowPopUp(aMainForm, "That logbook file could not be imported.\n\nThe error message was: \n\n" + aErrorMessage, "LogBook Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        if (WorkingProject.ReloadAlreadyLoadedLogBookFile(WorkingProfile, out aErrorMessage) == false)
                        {
                            CrossThreadDialogManager.ShowPopUp(aMainForm, "That logbook file could not be loaded.\n\nThe error message was: \n\n" + aErrorMessage, "LogBook Loading Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Notifies even after a failure, so the table and status show whatever state
                    // the project is left in.
                    OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Choosing a different format drops the loaded log book file, so a new one must be chosen
        /// and read in that format. The choice is also stored as the profile's DefaultLogBookType.
        /// Choosing the format already active does nothing.
        /// </summary>
        private void universalLogBookFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLogBookType == LogBookFormatType.Universal) return;
            WorkingProject.ExpectedLogBookType = LogBookFormatType.Universal;
            WorkingProfile.DefaultLogBookType = WorkingProject.ExpectedLogBookType;
            WorkingProject.LogBookDataFile = null;
            OnWasEdited();
        }

        /// <summary>
        /// Same steps as the Universal handler, for the CODES format.
        /// </summary>
        private void cODESLogBookFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLogBookType == LogBookFormatType.CODES) return;
            WorkingProject.ExpectedLogBookType = LogBookFormatType.CODES;
            WorkingProfile.DefaultLogBookType = WorkingProject.ExpectedLogBookType;
            WorkingProject.LogBookDataFile = null;
            OnWasEdited();
        }

        /// <summary>
        /// Re-reads the stored file contents; nothing happens when no file is held or its contents
        /// are empty. On failure the user is told, and the entries are regenerated from the source
        /// files before the refresh.
        /// </summary>
        private void reloadLogBookFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkingProject.LogBookDataFile != null)
            {
                if (WorkingProject.LogBookDataFile.FileContentsLength > 0)
                {
                    string aErrorMessage;
                    if (WorkingProject.ReloadAlreadyLoadedLogBookFile(WorkingProfile, out aErrorMessage) == false)
                    {
                        CrossThreadDialogManager.ShowPopUp(FindForm(), "That logbook file could not be reloaded.\n\nThe error message was: \n\n" + aErrorMessage+"\n\nThe logbook will be allocated from source files.", "LogBook Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        WorkingProject.LogBookAutoPopulation();
                    }
                    OnWasEdited();
                }
            }
        }

        private void saveLogBookFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exports whatever LogBookDataFile.GetFileContents returns, written byte for byte; the
            // menu item is enabled only while a file is loaded.
            GUIHelpers.SetUpSaveLogBookDialog(saveLogBookOrLaserLogFileDialog, WorkingProject);
            DialogResult aSaveResult = saveLogBookOrLaserLogFileDialog.ShowDialog(this);
            if (aSaveResult == DialogResult.OK)
            {
                LADRlibSystem.SystemConfig.PrevPaths.SetLastLogBookFolder(saveLogBookOrLaserLogFileDialog.FileName);
                try
                {
                    // A write error is shown to the user as a message instead of propagating.
                    File.WriteAllBytes(saveLogBookOrLaserLogFileDialog.FileName, WorkingProject.LogBookDataFile.GetFileContents());
                }
                catch (Exception aErr)
                { CrossThreadDialogManager.ShowPopUp(FindForm(), "That log book file could not be exported.\n\nThe error message was: \n\n" + aErr.Message, "LogBook Export Problem", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }

        /// <summary>
        /// Drops the log book file. If every entry came from that file, which includes an empty
        /// log, the entries are regenerated from the source files. A log that holds any manual,
        /// data file or other entries keeps them as they are.
        /// </summary>
        private void removeLogBookFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool aWasAllFromLogBookFile = true;
            foreach (var aEntry in WorkingProject.LogBookLedger.Log)
            {
                if (aEntry.Provenance != EntryProvenance.LogBookFile)
                {
                    aWasAllFromLogBookFile = false;
                    break;
                }
            }
            WorkingProject.LogBookDataFile = null;
            if (aWasAllFromLogBookFile == true)
            {
                //Have to do this since we changed the logbook entries that were all created from the logbook file.
                WorkingProject.LogBookAutoPopulation();
            }
            OnWasEdited();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Each item is enabled for the selection size it needs: exactly one row for zoom to
            // file, fill out, edit and repeat; at least two for fill down; at least one for the
            // rest.
            zoomToDataFileToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count == 1);
            zoomToSelectionToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count > 0);
            fillDownToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count > 1);
            fillOutToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count == 1);
            editToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count == 1);
            modifySelectionToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count > 0);
            repeatToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count == 1);
            truncateExtendToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count > 0);
            deleteLogbookEntriesToolStripMenuItem.Enabled = (fastObjectListView1.SelectedIndices.Count > 0);
        }

        private void zoomToDataFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same lookup as showOnChartToolStripMenuItem_Click: the selected entry's data file is
            // shown by its position in the file list.
            if (fastObjectListView1.SelectedObjects.Count == 1)
            {
                LADRlib.LogBook.LogBookEntry aEntry = (LADRlib.LogBook.LogBookEntry)fastObjectListView1.SelectedObject;
                if (aEntry != null)
                {
                    LADRlib.Data.FileEntryMetaData aMeta = WorkingProject.GetMetaDataByTimespan(aEntry.SourceFileSpan);
                    if (aMeta != null)
                    {
                        int aIndex = WorkingProject.GetAllFileEntryMetaDataEntries().IndexOf(aMeta);
                        if (aIndex >= 0)
                        {
                            dataChartViewer1.SetItemByIndexAndUpdate(aIndex);
                        }
                    }
                }
            }
        }

        void ZoomToStartofLog()
        {
            // With more than two entries, selects the first two and zooms the chart to them; with
            // one or two entries it leaves the chart alone. ReloadLaserLogFile calls it after each
            // load.
            if (WorkingProject.LogBookLedger.Log.Count <= 0) return;
            if (WorkingProject.LogBookLedger.Log.Count > 2)
            {
                fastObjectListView1.SelectedObjects.Clear();
                fastObjectListView1.SelectedObjects.Add(WorkingProject.LogBookLedger.Log[0]);
                if (WorkingProject.LogBookLedger.Log.Count >= 2)
                {
                    fastObjectListView1.SelectedObjects.Add(WorkingProject.LogBookLedger.Log[1]);
                }
                zoomToSelectionToolStripMenuItem_Click(null, EventArgs.Empty);
            }
        }

        private void zoomToSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selected table indices are used as Log indices. This matches because the table is
            // filled with Log in order and its header cannot be clicked to sort.
            var aSelectedIndices = fastObjectListView1.SelectedIndices.ConvertToIntList();
            if (aSelectedIndices.Count <= 0) return; ;
            double aXmin = Double.MaxValue;
            double aXmax = Double.MinValue;
            foreach (int aIndex in aSelectedIndices)
            {
                if (WorkingProject.LogBookLedger.Log[aIndex].SampleSpan.StartTime < aXmin) aXmin = WorkingProject.LogBookLedger.Log[aIndex].SampleSpan.StartTime;
                if (WorkingProject.LogBookLedger.Log[aIndex].SampleSpan.EndTime > aXmax) aXmax = WorkingProject.LogBookLedger.Log[aIndex].SampleSpan.EndTime;
            }
            // Zooms to the union of the selected sample spans plus 15% of its width on each side.
            // For example, spans of 10–20 s and 30–40 s give 10–40 s, a width of 30 and padding of
            // 4.5, so the chart shows 5.5–44.5 s.
            WorkingDataChart.SetZoomByRangeX((aXmin - (aXmax - aXmin) * 0.15), (aXmax + (aXmax - aXmin) * 0.15));
        }

        private void everythingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Everything item passes all five flags; each other fill item passes exactly one.
            FillDown(true, true, true, true, true);
        }

        private void entryTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDown(true, false, false, false, false);
        }

        private void entryNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDown(false, true, false, false, false);
        }

        private void quantificationSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDown(false, false, true, false, false);
        }

        private void spotSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDown(false, false, false, true, false);
        }

        private void compositionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillDown(false, false, false, false, true);
        }

        private void fillOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillOut(true, true, true, true, true);
        }

        private void sampleTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillOut(true, false, false, false, false);
        }

        private void sampleNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillOut(false, true, false, false, false);
        }

        private void quantNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillOut(false, false, true, false, false);
        }

        private void laserConditionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillOut(false, false, false, true, false);
        }

        private void compositionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            FillOut(false, false, false, false, true);
        }

        /// <summary>
        /// Fill down from the first selected row to any other selected rows.
        /// </summary>
        void FillDown(bool FillSampleType, bool FillSampleName, bool FillQuantSetup, bool FillLaserConditions, bool FillCompositions)
        {
            // A call with every flag false throws. The source is the first entry in
            // SelectedObjects, and each other selected entry receives the chosen fields, so with
            // three rows selected two are overwritten.
            if( (! FillSampleType) && (! FillSampleName) && (! FillQuantSetup) && (! FillLaserConditions) && (! FillCompositions) ) throw new Exception("Invalid options passed to FillDown() method.");
            if (fastObjectListView1.SelectedObjects.Count < 2) return;
            LADRlib.LogBook.LogBookEntry aSourceEntry = fastObjectListView1.SelectedObjects[0] as LADRlib.LogBook.LogBookEntry;
            for (int aIndex = 1; aIndex < fastObjectListView1.SelectedObjects.Count; aIndex++)
            {
                LADRlib.LogBook.LogBookEntry aEntry = fastObjectListView1.SelectedObjects[aIndex] as LADRlib.LogBook.LogBookEntry;
                CopyLogBookEntryToEntry(aSourceEntry, aEntry, FillSampleType, FillSampleName, FillQuantSetup, FillLaserConditions, FillCompositions);
            }
            OnWasEdited();
        }

        /// <summary>
        /// Fill out from the selected item to anywhere with matching the conditions. Overwrites the items if its a standard.
        /// </summary>
        void FillOut(bool FillSampleType, bool FillSampleName, bool FillQuantSetup, bool FillSpotSize, bool FillCompositions)
        {
            // Acts only with exactly one row selected. The profile option
            // Profile.LogBookMatchForRMs chooses Strict or Loose matching; any other value throws
            // as soon as there is another entry to test.
            if (fastObjectListView1.SelectedObjects.Count != 1) return;
            var aStringMatchType = WorkingProfile.Options.GetOption("Profile.LogBookMatchForRMs").StringValue;
            LADRlib.LogBook.LogBookEntry aCurrentEntry = fastObjectListView1.SelectedObjects[0] as LADRlib.LogBook.LogBookEntry;
            LADRlib.SRM.SRM aStandard = null;
            // For a standard, its reference material record is looked up by SRM name, so that
            // record's label matcher can test the other entries' sample names.
            if (aCurrentEntry.LogBookEntryType.IsAStandard())
            {
                aStandard = WorkingProject.StandardReferenceMaterials.GetByName(aCurrentEntry.SRMName);
            }
            bool aDidActAtLeastOnce = false;
            for (int aCheckIndex = 0; aCheckIndex < WorkingProject.LogBookLedger.Log.Count; aCheckIndex++)
            {
                LADRlib.LogBook.LogBookEntry aEntry = WorkingProject.LogBookLedger.Log[aCheckIndex];
                // An entry matches if any one test passes: both are standards with the same SRM
                // name; its sample name fits the standard's label in the chosen mode; or the
                // SampleEntryName values agree.
                if (aEntry != aCurrentEntry)
                {
                    bool aDoAct = false;
                    if (aEntry.LogBookEntryType.IsAStandard() && aCurrentEntry.LogBookEntryType.IsAStandard())
                    {
                        if (aEntry.SRMName == aCurrentEntry.SRMName)
                        {
                            aDoAct = aDoAct || true;
                        }
                    }
                    if (aStandard != null)
                    {
                        switch (aStringMatchType)
                        {
                            case "Strict":
                                aDoAct = aDoAct || aStandard.MatchesLabelStrictly(aEntry.SampleName);
                                break;
                            case "Loose":
                                aDoAct = aDoAct || aStandard.MatchesLabelLoosly(aEntry.SampleName);
                                break;
                            default:
                                throw new Exception("Unknown string matching value.");
                        }
                    }
                    switch (aStringMatchType)
                    {
                        case "Strict":
                            // Strict means equal names ignoring case; Loose means the other name
                            // contains this one ignoring case. For example, loose matching from
                            // "Zircon" reaches "zircon_02", but strict matching does not.
                            aDoAct = aDoAct || aEntry.SampleEntryName.Equals(aCurrentEntry.SampleEntryName, StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case "Loose":
                            aDoAct = aDoAct || aEntry.SampleEntryName.ToLowerInvariant().Contains(aCurrentEntry.SampleEntryName.ToLowerInvariant());
                            break;
                        default:
                            throw new Exception("Unknown string matching value.");
                    }
                    if (aDoAct)
                    {
                        CopyLogBookEntryToEntry(aCurrentEntry, aEntry, FillSampleType, FillSampleName, FillQuantSetup, FillSpotSize, FillCompositions);
                        aDidActAtLeastOnce = true;
                    }
                }
            }
            // Notifies only when at least one entry was changed.
            if (aDidActAtLeastOnce) OnWasEdited();
        }

        /// <summary>
        /// Actual function that does the copying of attributes from one entry to another.
        /// </summary>
        void CopyLogBookEntryToEntry(LADRlib.LogBook.LogBookEntry SourceEntry, LADRlib.LogBook.LogBookEntry DestEntry, bool FillSampleType, bool FillSampleName, bool FillQuantSetup, bool FillLaserConditions, bool FillCompositions)
        {
            // The same all-false guard as FillDown, since FillOut also calls this method.
            if ((!FillSampleType) && (!FillSampleName) && (!FillQuantSetup) && (!FillLaserConditions) && (!FillCompositions)) throw new Exception("Invalid options passed to CopyTo() method.");
            if (FillSampleType)
            {
                // The whole list of sample types is replaced and the SRM name goes with it, so the
                // copied type and its reference material stay paired.
                DestEntry.LogBookEntryType.SampleTypes.Clear();
                DestEntry.LogBookEntryType.SampleTypes.AddRange(SourceEntry.LogBookEntryType.SampleTypes);
                DestEntry.SRMName = SourceEntry.SRMName;
            }
            if (FillSampleName)
            {
                DestEntry.SampleName = SourceEntry.SampleName;
            }
            if (FillQuantSetup)
            {
                // Quant Name and QS name are copied together as one setup.
                DestEntry.QSName = SourceEntry.QSName;
                DestEntry.MineralName = SourceEntry.MineralName;
            }
            if (FillLaserConditions)
            {
                // The destination gets the result of Clone() rather than the source's own
                // LaserParameters object; compositions below are handled the same way, one item at
                // a time.
                DestEntry.LaserParameters = SourceEntry.LaserParameters.Clone();
            }
            if (FillCompositions)
            {
                DestEntry.Compositions.Clear();
                foreach (var aComp in SourceEntry.Compositions)
                {
                    DestEntry.Compositions.Add(aComp.Clone());
                }
            }
        }

        /// <summary>
        /// Edits one entry's span in ModifyEditForm, starting from its current span, then
        /// reattaches the entry to the data file the new span falls in.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fastObjectListView1.SelectedObjects.Count != 1) return;
            LADRlib.LogBook.LogBookEntry aCurrentEntry = (LADRlib.LogBook.LogBookEntry)fastObjectListView1.SelectedObject;
            using (LorsaNor.LogBook.ModifyEditForm specialForm = new ModifyEditForm(WorkingProject, this.FindForm(), aCurrentEntry.SampleSpan, ModifyEditForm.EditingStyle.LogBook))
            {
                specialForm.ShowDialog(this);
                if (specialForm.Cancelled == false)
                {
                    aCurrentEntry.UpdateSampleSpan(specialForm.NewTimeperiod);
                    aCurrentEntry.UpdateSourceFile(WorkingProject);
                    OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Shifts every selected entry by the same amount. For example, 2.5 s moves 10–20 s to
        /// 12.5–22.5 s, which may fall in a different data file, hence UpdateSourceFile. A zero
        /// shift changes nothing and does not notify.
        /// </summary>
        private void timeShiftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ModifyTimeShiftForm aShiftForm = new ModifyTimeShiftForm(WorkingProject, FindForm()))
            {
                aShiftForm.ShowDialog(this);
                if (aShiftForm.Cancelled == false)
                {
                    if (aShiftForm.TimeShiftValue != 0m)
                    {
                        foreach (int aSelectedIndex in fastObjectListView1.SelectedIndices.ConvertToIntList())
                        {
                            var aRow = WorkingProject.LogBookLedger.Log[aSelectedIndex];
                            aRow.UpdateSampleSpan(new LADRlib.MathLib.TimePeriod(aRow.SampleSpan.StartTime + ((double)aShiftForm.TimeShiftValue), aRow.SampleSpan.EndTime + ((double)aShiftForm.TimeShiftValue)));
                            aRow.UpdateSourceFile(WorkingProject);
                        }
                        OnWasEdited();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected entry forward in time. Each candidate period is offset from the
        /// previous one by the offset given to Shift, the candidate's length plus the gap; a
        /// 100–130 s entry with a 5 s gap gives 35 s per step. Candidates that would overlap an
        /// existing sample are skipped, not moved.
        /// </summary>
        private void repeatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool aDidChange = false;
            if (fastObjectListView1.SelectedObjects.Count != 1) return;
            LADRlib.LogBook.LogBookEntry aCurrentEntry = (LADRlib.LogBook.LogBookEntry)fastObjectListView1.SelectedObject;
            using (ModifyRepeatForm specialForm = new ModifyRepeatForm(WorkingProject, FindForm(), ModifyRepeatForm.EditingStyle.LogBook))
            {
                specialForm.ShowDialog(this);
                if (specialForm.Cancelled == false)
                {
                    double aGap = (double)specialForm.GapValue;
                    LADRlib.MathLib.TimePeriod aFirstNewOffsetTimeperiod = aCurrentEntry.SampleSpan;
                    LADRlib.MathLib.TimePeriod aCurrentTimeperiodToCheck = aFirstNewOffsetTimeperiod.Shift(aFirstNewOffsetTimeperiod.TotalTimeSpan + aGap);

                    switch (specialForm.StyleOfRepeat)
                    {
                        // End-of-file mode continues while the candidate still lies inside the
                        // entry's data file; with no matching file it adds nothing.
                        case ModifyRepeatForm.RepeatStyle.EndOfFile:
                            {
                                var aFileMeta = WorkingProject.GetMetaDataByTimespan(aCurrentEntry.SourceFileSpan);
                                if (aFileMeta == null) break;
                                while (aFileMeta.Span.Contains(aCurrentTimeperiodToCheck))
                                {
                                    if (WorkingProject.LogBookLedger.IntersectsAnySample(aCurrentTimeperiodToCheck) == false)
                                    {
                                        LADRlib.LogBook.LogBookEntry aNewEntry = aCurrentEntry.Clone();
                                        aNewEntry.SampleSpan = aCurrentTimeperiodToCheck;
                                        aNewEntry.UpdateSourceFile(WorkingProject);
                                        WorkingProject.LogBookLedger.Log.Add(aNewEntry);
                                        aDidChange = true;
                                    }
                                    //Increment some stuff
                                    aCurrentTimeperiodToCheck = aCurrentTimeperiodToCheck.Shift(aCurrentTimeperiodToCheck.TotalTimeSpan + aGap);
                                }
                                break;
                            }
                        // Count mode tries NumRepeats candidates. It stops early past the
                        // project's last timepoint and logs a warning for each skipped collision;
                        // skipped repeats still count toward the total.
                        case ModifyRepeatForm.RepeatStyle.NumberOfTimes:
                            {
                                for (int aFirstIndex = 0; aFirstIndex < specialForm.NumRepeats; aFirstIndex++)
                                {
                                    if (aCurrentTimeperiodToCheck.StartTime > WorkingProject.ProjectData.MaximumTimepoint)
                                    {
                                        WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv0_Info, "Modify Log Book: Stopping on repeat " + (aFirstIndex + 1).ToString() + " due to reaching end of project data.");
                                        break;
                                    }
                                    if (WorkingProject.LogBookLedger.IntersectsAnySample(aCurrentTimeperiodToCheck) == false)
                                    {
                                        LADRlib.LogBook.LogBookEntry aNewEntry = aCurrentEntry.Clone();
                                        aNewEntry.SampleSpan = aCurrentTimeperiodToCheck;
                                        aNewEntry.UpdateSourceFile(WorkingProject);
                                        WorkingProject.LogBookLedger.Log.Add(aNewEntry);
                                        aDidChange = true;
                                    }
                                    else
                                    {
                                        WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Modify Log Book: Skipping repeat " + (aFirstIndex + 1).ToString() + " due to collision with existing log book entry.");
                                    }
                                    //Increment some stuff
                                    aCurrentTimeperiodToCheck = aCurrentTimeperiodToCheck.Shift(aCurrentTimeperiodToCheck.TotalTimeSpan + aGap);
                                }
                                break;
                            }
                    }
                }
            }

            // New entries are appended, so Log is sorted once at the end, before notifying.
            if (aDidChange)
            {
                WorkingProject.LogBookLedger.Log.Sort();
                OnWasEdited();
            }
        }

        /// <summary>
        /// Moves the start and end of every selected entry by separate amounts. For example, start
        /// −1 and end +3 turn 10–20 s into 9–23 s. The shortest selected span is passed to the
        /// form, and two zero values change nothing.
        /// </summary>
        private void truncateExtendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var aSelectedIndicesList = fastObjectListView1.SelectedIndices.ConvertToIntList();
            if (aSelectedIndicesList.Count <= 0) return;
            // Seeded with a period covering the whole double range, so the first row's span always
            // replaces it.
            LADRlib.MathLib.TimePeriod aMinimumTimeperiodAllowed = new LADRlib.MathLib.TimePeriod(double.MinValue, double.MaxValue);
            foreach (int aSelectedIndex in aSelectedIndicesList)
            {
                var aRow = WorkingProject.LogBookLedger.Log[aSelectedIndex];
                if (aRow.SampleSpan.TotalTimeSpan < aMinimumTimeperiodAllowed.TotalTimeSpan) aMinimumTimeperiodAllowed = aRow.SampleSpan.Clone();
            }

            using (ModifyTruncateExtendForm aTruncateExtendForm = new ModifyTruncateExtendForm(WorkingProject, FindForm(), aMinimumTimeperiodAllowed))
            {
                aTruncateExtendForm.ShowDialog(this);
                if (aTruncateExtendForm.Cancelled == false)
                {
                    if ((aTruncateExtendForm.StartTimeValue != 0m) | (aTruncateExtendForm.EndTimeValue != 0m))
                    {
                        foreach (int aSelectedIndex in aSelectedIndicesList)
                        {
                            var aRow = WorkingProject.LogBookLedger.Log[aSelectedIndex];
                            aRow.UpdateSampleSpan(new LADRlib.MathLib.TimePeriod(aRow.SampleSpan.StartTime + (double)aTruncateExtendForm.StartTimeValue, aRow.SampleSpan.EndTime + (double)aTruncateExtendForm.EndTimeValue));
                            aRow.UpdateSourceFile(WorkingProject);
                        }
                        OnWasEdited();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every selected entry, working from the last index in the list back to the first.
        /// With ascending indices such as 2 and 5, row 5 is removed first, so index 2 still points
        /// at the intended entry.
        /// </summary>
        private void deleteLogbookEntriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool aWasAtLeastOne = false;
            var aSelectedIndicesList = fastObjectListView1.SelectedIndices.ConvertToIntList();
            for (int aSelectedIndex = aSelectedIndicesList.Count - 1; (aSelectedIndex >= 0); aSelectedIndex--)
            {
                WorkingProject.LogBookLedger.Log.RemoveAt(aSelectedIndicesList[aSelectedIndex]);
                aWasAtLeastOne = true;
            }

            if (aWasAtLeastOne)
            {
                // The selection is cleared after removal and before the refresh.
                fastObjectListView1.SelectedObjects = null;
                OnWasEdited();
            }
        }

        private void tsbGlobalDrag_Click(object sender, EventArgs e)
        {
            // Toggles global drag on the chart; the UpdateGUI call then sets the button's check to
            // match.
            dataChartViewer1.dataChart1.simpleDataChart.AllowGlobalDrag =! dataChartViewer1.dataChart1.simpleDataChart.AllowGlobalDrag ;
            UpdateGUI();
        }

        /// <summary>
        /// A horizontal global drag moves every entry in the log, not just the selection, by
        /// DeltaX, and reattaches each one to the data file it now lands in. Zero movement changes
        /// nothing. Because OnWasEdited switches AllowGlobalDrag off, one moving drag ends the
        /// mode.
        /// </summary>
        private void SimpleDataChart_GlobalDrag(object sender, Helpers.GUIEvents.GlobalDragEventArgs e)
        {
            if (e.DeltaX != 0)
            {
                for (int aLogEntry = 0; aLogEntry < WorkingProject.LogBookLedger.Log.Count; aLogEntry++)
                {
                    WorkingProject.LogBookLedger.Log[aLogEntry].SampleSpan.StartTime += e.DeltaX;
                    WorkingProject.LogBookLedger.Log[aLogEntry].SampleSpan.EndTime += e.DeltaX;
                    WorkingProject.LogBookLedger.Log[aLogEntry].UpdateSourceFile(WorkingProject);
                }
                OnWasEdited();
            }
        }

        #region OtherLogDataFiles

        /// <summary>
        /// Follows the log book Choose path for the laser log: it confirms if a laser log is
        /// loaded, reads the file with ExpectedLaserLogFileType, and then ReloadLaserLogFile builds
        /// the entries. It shares the last log book folder setting with the log book dialog, and a
        /// failed import here does not notify.
        /// </summary>
        private void llfChooseNewReplaceLaserLogFile_Click(object sender, EventArgs e)
        {
            if (WorkingProject.LaserLogFileDataFile != null)
            {
                if (CrossThreadDialogManager.ShowPopUp(FindForm(), "You are about to replace the Laser Log file for this Project.\n\nDo you want to continue?", "Replace Laser Log File?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            LorsaNorForm aMainForm = FindForm() as LorsaNorForm;

            //Refresh the OLFileDialog
            openLogBookOrLaserLogFileDialog.FileName = "";
            openLogBookOrLaserLogFileDialog.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastLogBookFolder();
            GUIHelpers.SetUpOpenLaserLogFileDialog(openLogBookOrLaserLogFileDialog, WorkingProject, aMainForm);
            DialogResult aResult = openLogBookOrLaserLogFileDialog.ShowDialog(aMainForm);
            if (aResult == DialogResult.OK)
            {
                LADRlibSystem.SystemConfig.PrevPaths.SetLastLogBookFolder(openLogBookOrLaserLogFileDialog.FileName);
                GUIHelpers.SaveLaserLogFileFilter(openLogBookOrLaserLogFileDialog, aMainForm);
                if (File.Exists(openLogBookOrLaserLogFileDialog.FileName))
                {
                    string aErrorMessage;
                    if (WorkingProject.SetLaserLogFileSourceFile(WorkingProject.ExpectedLaserLogFileType, openLogBookOrLaserLogFileDialog.FileName, WorkingProfile, out aErrorMessage, false) == false)
                    {
                        CrossThreadDialogManager.ShowPopUp(aMainForm, "That laser log file could not be imported.\n\nThe error message was: \n\n" + aErrorMessage, "Laser Log File Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ReloadLaserLogFile();
                    }
                }
            }
        }

        /// <summary>
        /// Like the log book format handlers: choosing a different laser log format clears the
        /// loaded laser log file and stores the choice as the profile's DefaultLaserLogFileType.
        /// </summary>
        private void llfChooseFormat_GeostarCSV_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLaserLogFileType == LaserLogFileFormat.Geostar_CSV_v1) return;
            WorkingProject.ExpectedLaserLogFileType = LaserLogFileFormat.Geostar_CSV_v1;
            WorkingProfile.DefaultLaserLogFileType = WorkingProject.ExpectedLaserLogFileType;
            WorkingProject.LaserLogFileDataFile = null;
            OnWasEdited();
        }

        private void llfChooseFormat_GeostarVerbose_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLaserLogFileType == LaserLogFileFormat.GeoStar_Verbose_v1) return;
            WorkingProject.ExpectedLaserLogFileType = LaserLogFileFormat.GeoStar_Verbose_v1;
            WorkingProfile.DefaultLaserLogFileType = WorkingProject.ExpectedLaserLogFileType;
            WorkingProject.LaserLogFileDataFile = null;
            OnWasEdited();
        }

        private void llfChooseFormat_ESIActiveView2_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLaserLogFileType == LaserLogFileFormat.ESI_v1) return;
            WorkingProject.ExpectedLaserLogFileType = LaserLogFileFormat.ESI_v1;
            WorkingProfile.DefaultLaserLogFileType = WorkingProject.ExpectedLaserLogFileType;
            WorkingProject.LaserLogFileDataFile = null;
            OnWasEdited();
        }

        private void llfChooseFormat_TeledyneChromium_Click(object sender, EventArgs e)
        {
            if (WorkingProject.ExpectedLaserLogFileType == LaserLogFileFormat.Teledyne_v1) return;
            WorkingProject.ExpectedLaserLogFileType = LaserLogFileFormat.Teledyne_v1;
            WorkingProfile.DefaultLaserLogFileType = WorkingProject.ExpectedLaserLogFileType;
            WorkingProject.LaserLogFileDataFile = null;
            OnWasEdited();
        }

        private void llfReloadLaserLogFile_Click(object sender, EventArgs e)
        {
            ReloadLaserLogFile();
        }

        /// <summary>
        /// Rebuilds the entries from the held laser log contents, giving the project ShowPopup as
        /// its callback for dialogs. The panel then refreshes and zooms to the first entries.
        /// Nothing happens when no file is held or its contents are empty.
        /// </summary>
        void ReloadLaserLogFile()
        {
            if (WorkingProject.LaserLogFileDataFile != null)
            {
                if (WorkingProject.LaserLogFileDataFile.FileContentsLength > 0)
                {
                    string aErrorMessage;
                    if (WorkingProject.ReloadLaserLogFile(ShowPopup, WorkingProfile, out aErrorMessage) == false)
                    {
                        CrossThreadDialogManager.ShowPopUp(FindForm(), "That laser log file could not be loaded.\n\nThe error message was: \n\n" + aErrorMessage, "Laser Log File Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    OnWasEdited();
                    ZoomToStartofLog();
                }
            }
        }

        private void llfSaveLaserLogFile_Click(object sender, EventArgs e)
        {
            // Same as the log book save, using LaserLogFileDataFile's stored contents.
            GUIHelpers.SetUpSaveLaserLogFileDialog(saveLogBookOrLaserLogFileDialog, WorkingProject);
            DialogResult aSaveResult = saveLogBookOrLaserLogFileDialog.ShowDialog(this);
            if (aSaveResult == DialogResult.OK)
            {
                LADRlibSystem.SystemConfig.PrevPaths.SetLastLogBookFolder(saveLogBookOrLaserLogFileDialog.FileName);
                try
                {
                    File.WriteAllBytes(saveLogBookOrLaserLogFileDialog.FileName, WorkingProject.LaserLogFileDataFile.GetFileContents());
                }
                catch (Exception aErr)
                { CrossThreadDialogManager.ShowPopUp(FindForm(), "That laser log file could not be exported.\n\nThe error message was: \n\n" + aErr.Message, "Laser Log File Export Problem", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }

        /// <summary>
        /// Same as removing the log book file, except that it checks for entries with LaserLogFile
        /// provenance.
        /// </summary>
        private void llfRemoveLaserLogFile_Click(object sender, EventArgs e)
        {
            bool aWasAllFromLaserFile = true;
            foreach (var aEntry in WorkingProject.LogBookLedger.Log)
            {
                if (aEntry.Provenance != EntryProvenance.LaserLogFile)
                {
                    aWasAllFromLaserFile = false;
                    break;
                }
            }
            WorkingProject.LaserLogFileDataFile = null;
            if (aWasAllFromLaserFile == true)
            {
                //Have to do this since we changed the logbook entries that were all created from the laser log file.
                WorkingProject.LogBookAutoPopulation();
            }
            OnWasEdited();
        }

        #endregion
        /// <summary>
        /// Matches the callback shape that ReloadLaserLogFile passes to the project, and shows the
        /// message on this panel's form through CrossThreadDialogManager.
        /// </summary>
        public DialogResult ShowPopup(string Message, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            return Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), Message, Title, Buttons, Icon);
        }
    }
}
