/*
 * Shows the project's analysis log as a grid and lets the user enter internal standard
 * compositions, their errors and a stoichiometric normalisation total for each analysis. The
 * constructor wires the fixed columns, then InitControl binds the project's AnalysisList and calls
 * BuildGUI, which adds one value column (plus an optional ± column) per internal standard isotope
 * and then calls UpdateGUI to refresh status and rows. The two CheckCellValidity methods classify
 * each cell, and getters, putters, FormatCell and CellEditStarting all follow that classification.
 * Each accepted edit ends in OnWasEdited. WorkingProject, DisplayType, DisplayPrecision,
 * ShowErrorColumns and IsFormSavingAndClosing are shared by every delegate and are read at draw
 * time.
 */
namespace LorsaNor.AnalysisLog
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BrightIdeasSoftware;
    using LADRlib;
    using LADRlib.Analysis;
    using LADRlib.Chem;
    using LADRlib.LogBook;
    using LADRlib.Misc;
    using LADRlib.MathLib;
    using LADRlib.SRM;
    using LorsaNor.Helpers;

    public partial class InternalStandardPanel : UserControl
    {
        /// <summary>
        /// Source of the analysis list, logbook ledger, reference materials and quantification
        /// setups; most delegates dereference it unchecked, so InitControl must set it before rows
        /// are shown.
        /// </summary>
        public Project WorkingProject;
        public Profile WorkingProfile;

        // fields
        private bool _ViewOnly;
        /// <summary>
        /// Set by FormSavingAndClosing and not cleared anywhere here; while true, InitControl,
        /// UpdateGUI and UpdateObjects return without doing anything.
        /// </summary>
        private bool IsFormSavingAndClosing;
        /// <summary>
        /// Read by BuildGUI to decide whether ± columns exist and by the total column's getter;
        /// flipping it needs a BuildGUI call, as tsbToggleErrorColumns_Click does.
        /// </summary>
        public bool ShowErrorColumns;
        /// <summary>
        /// Keys added to the list's image list in the constructor and returned by the Complete
        /// column's image getter.
        /// </summary>
        private string ImageKeyComplete = "IMAGE_KEY_COMPLETE";
        private string ImageKeyIncomplete = "IMAGE_KEY_INCOMPLETE";
        /// <summary>
        /// Decimal places for internal standard values and errors; the precision buttons keep it
        /// between 0 and 10, while the total column always uses 2.
        /// </summary>
        private int DisplayPrecision = 1;
        /// <summary>
        /// Chooses which form of a composition is read and written; the constructor turns Both into
        /// WeightPercent because the combo box only offers the two single forms.
        /// </summary>
        public CompositionDisplayType DisplayType = CompositionDisplayType.WeightPercent;


        /// <summary>
        /// Every column BuildGUI creates, both value and ± columns, kept so they can be removed and
        /// disposed on rebuild and so FormatCell and CellEditStarting can recognise them.
        /// </summary>
        private List<OLVColumn> InternalStandardColumns = new List<OLVColumn>();
        /// <summary>
        /// Changing this only refreshes the grid; IsEditable on the isotope columns is assigned in
        /// BuildGUI, so those columns pick up a new value at the next BuildGUI.
        /// </summary>
        public bool ViewOnly
        {
            get
            {
                return this._ViewOnly;
            }

            set
            {
                this._ViewOnly = value;
                this.UpdateGUI();
            }
        }

        /// <summary>
        /// Sets up the toolbar choices, image list and the getters and putters of the designer's
        /// fixed columns; no project is bound yet.
        /// </summary>
        public InternalStandardPanel()
        {
            this.InitializeComponent();

            this.olvAnalysisLog.InitialiseTracker(4, -1);

            // Only the two single display types are listed, so the text set below must match one
            // of them for an item to be selected.
            this.tscbDisplayType.Items.Clear();
            this.tscbDisplayType.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.WeightPercent));
            this.tscbDisplayType.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.Ratio));
            if (this.DisplayType == CompositionDisplayType.Both)
            {
                this.DisplayType = CompositionDisplayType.WeightPercent;
            }

            this.tscbDisplayType.Text = StringLiterals.CompositionDisplayTypeToString(this.DisplayType);

            // Subscribing after the initial text is set keeps that assignment from running the
            // handler during construction.
            this.tscbDisplayType.SelectedIndexChanged += this.tscbDisplayType_SelectedIndexChanged;

            // The sample type icons come first, then the two status icons are added under their
            // keys for the Complete column.
            this.olvAnalysisLog.SmallImageList = GUIHelpers.SampleTypeImageList();
            this.olvAnalysisLog.SmallImageList.Images.Add(this.ImageKeyComplete, LorsaNor_Icons_v1.StatusGood_16);
            this.olvAnalysisLog.SmallImageList.Images.Add(this.ImageKeyIncomplete, LorsaNor_Icons_v1.StatusBad_16);

            // Finds the logbook entry whose span contains the analysis's whole integration span
            // and shows its 1-based position in the ledger, e.g. index 0 shows "1"; blank when
            // there is no project or no containing entry.
            this.olvCol_LBNum.AspectGetter = delegate (object x)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject == null)
                {
                    return string.Empty;
                }

                if (this.WorkingProject == null)
                {
                    return string.Empty;
                }

                var _ContainingEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.GetTotalIntegrationSpan());
                if (_ContainingEntry == null)
                {
                    return string.Empty;
                }

                var _i = this.WorkingProject.LogBookLedger.Log.IndexOf(_ContainingEntry) + 1;
                return _i.ToString();
            };

            // Shows the analysis's 1-based position in the bound AnalysisList; an object not in
            // the list gets IndexOf -1 and shows "0".
            this.olvCol_ALNum.AspectGetter = delegate (object x)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject == null)
                {
                    return string.Empty;
                }

                var _i = this.WorkingProject.AnalysisLog.AnalysisList.IndexOf(TheAnalysisObject) + 1;
                return _i.ToString();
            };

            // CheckCellValidity_StoichTotalCell only yields NoValueAllowed or
            // CanTakeValue_HasValue, so a cell shows either "n/a" or the stored total with 2
            // decimals, with its error included when error columns are on.
            this.olvCol_StoichNormTotal.AspectGetter = delegate (object x)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject == null)
                {
                    return "ERR";
                }

                var _Status = this.CheckCellValidity_StoichTotalCell(TheAnalysisObject);
                switch (_Status)
                {
                    case CellValidityState.StandardValue:
                    case CellValidityState.NoValueAllowed:
                        return "n/a";

                    case CellValidityState.CanTakeValue_HasValue:
                        return TheAnalysisObject.StoichNormalisationTotalValue.ToString(2, this.ShowErrorColumns);
                    case CellValidityState.CanTakeValue_HasNoValue:
                    default:
                        return string.Empty;
                }
            };

            // Writes only when the cell may take a value; the edited value is cast to string and
            // parsed by Set, then the change is reported through OnWasEdited.
            this.olvCol_StoichNormTotal.AspectPutter = delegate (object x, object NewValue)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject == null)
                {
                    return;
                }

                var _Status = this.CheckCellValidity_StoichTotalCell(TheAnalysisObject);
                if (_Status != CellValidityState.CanTakeValue_HasValue && _Status != CellValidityState.CanTakeValue_HasNoValue)
                {
                    return;
                }

                TheAnalysisObject.StoichNormalisationTotalValue.Set((string)NewValue);
                this.OnWasEdited();

                return;
            };

            // Looks up the containing logbook entry by the integration periods and shows its
            // source file; blank when the analysis has no periods or no entry contains them.
            this.olvcFileName.AspectGetter = delegate (object x)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject.IntegrationPeriods.Count > 0)
                {
                    var TheLogBookEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.IntegrationPeriods);
                    if (TheLogBookEntry != null)
                    {
                        return TheLogBookEntry.SourceFilename;
                    }
                }

                return string.Empty;
            };

            // Same lookup as the file name column, returning the logbook entry's sample name.
            this.olvcSampleName.AspectGetter = delegate (object x)
            {
                var TheAnalysisObject = x as AnalysisLogEntry;
                if (TheAnalysisObject.IntegrationPeriods.Count > 0)
                {
                    var TheLogBookEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.IntegrationPeriods);
                    if (TheLogBookEntry != null)
                    {
                        return TheLogBookEntry.SampleName;
                    }
                }

                return string.Empty;
            };

            this.olvAnalysisLog.OwnerDraw = true;
            // Returns the icon key for the containing entry's type, or an empty key when there is
            // no period or no containing entry.
            this.olvcSampleName.ImageGetter = delegate (object rowObject)
            {
                var TheAnalysisObject = rowObject as AnalysisLogEntry;
                if (TheAnalysisObject.IntegrationPeriods.Count > 0)
                {
                    var TheLogBookEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.IntegrationPeriods);
                    if (TheLogBookEntry != null)
                    {
                        return GUIHelpers.GetComboIcon(TheLogBookEntry.LogBookEntryType);
                    }
                }

                return string.Empty;
            };

            // Reads InternalStandardsCompleteFlag, which UpdateGUI recomputes for every analysis
            // before rebuilding the list, so the icon matches the latest edits after each refresh.
            this.olvcComplete.ImageGetter = delegate (object row)
            {
                var TheAnalysisObject = row as AnalysisLogEntry;
                if (TheAnalysisObject == null)
                {
                    return string.Empty;
                }

                if (TheAnalysisObject.InternalStandardsCompleteFlag)
                {
                    return this.ImageKeyComplete;
                }

                return this.ImageKeyIncomplete;
            };
        }

        /// <summary>
        /// Raised after an accepted edit; when anything subscribes, the panel leaves refreshing to
        /// the subscriber.
        /// </summary>
        public event EventHandler WasEdited;

        /// <summary>
        /// Does nothing while the list's tracker reports SuspendUpdates; otherwise raises WasEdited
        /// if there is a subscriber, or else refreshes the panel itself through UpdateGUI.
        /// </summary>
        public void OnWasEdited()
        {
            if (this.olvAnalysisLog.SuspendUpdates)
            {
                return;
            }

            if (this.WasEdited != null)
            {
                this.WasEdited(this, EventArgs.Empty);
            }
            else
            {
                this.UpdateGUI();
            }
        }

        /// <summary>
        /// The flag is set first, so the UpdateObjects call that follows does nothing and later
        /// InitControl or UpdateGUI calls are skipped; then any open cell editor is finished.
        /// </summary>
        public void FormSavingAndClosing()
        {
            this.IsFormSavingAndClosing = true;
            this.UpdateObjects();
            this.olvAnalysisLog.FinishCellEdit(false);
        }

        /// <summary>
        /// Binds the grid to the project's own AnalysisList instance, which the AL# column also
        /// searches, and then rebuilds the isotope columns; the project must not be null.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (this.IsFormSavingAndClosing)
            {
                return;
            }

            this.WorkingProfile = _WorkingProfile;
            this.WorkingProject = _WorkingProject;

            this.olvAnalysisLog.SetObjects(this.WorkingProject.AnalysisLog.AnalysisList);

            this.BuildGUI();
        }

        /// <summary>
        /// Order matters: it bails out when closing or when the control has no live form, then
        /// updates the toggle icon, recomputes the completeness flags, sets the overall status
        /// label and rebuilds the rows with list state preserved.
        /// </summary>
        public void UpdateGUI()
        {
            if (this.IsFormSavingAndClosing)
            {
                return;
            }

            this.LayoutGUI();

            // Don't try and update if the user has left.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
            {
                return;
            }

            if (this.ShowErrorColumns)
            {
                this.tsbToggleErrorColumns.Image = LorsaNor_Icons_v1.CheckTrue_32;
            }
            else
            {
                this.tsbToggleErrorColumns.Image = LorsaNor_Icons_v1.CheckFalse_32;
            }

            // Recomputes each analysis's completeness flag used by the Complete column; true means
            // the overall label shows Complete.
            var _Complete = this.WorkingProject.ANLYS_UpdateAnalysisLogInternalStandardFlags();
            if (_Complete)
            {
                this.tsbAllOK.Text = "Complete";
                this.tsbAllOK.ToolTipText = ":)";
                this.tsbAllOK.Image = LorsaNor_Icons_v1.StatusGood_24;
            }
            else
            {
                this.tsbAllOK.Text = "Incomplete";
                this.tsbAllOK.ToolTipText = ":(";
                this.tsbAllOK.Image = LorsaNor_Icons_v1.StatusBad_24;
            }

            this.olvAnalysisLog.BuildList(true);
        }

        // Helpers
        private void UpdateObjects()
        {
            if (!this.IsFormSavingAndClosing)
            {
                this.OnWasEdited();
            }
        }

        // Layout
        public void LayoutGUI()
        {
        }

        /// <summary>
        /// Rebuilds the isotope columns from scratch: it removes and disposes the previous ones,
        /// appends a value column for each internal standard isotope and, when error columns are
        /// on, a ± column, then applies the column set and refreshes.
        /// </summary>
        private void BuildGUI()
        {
            // Clear out any previous columns
            foreach (OLVColumn _olvc in this.InternalStandardColumns)
            {
                this.olvAnalysisLog.AllColumns.Remove(_olvc);
            }

            foreach (OLVColumn _olvc in this.InternalStandardColumns)
            {
                _olvc.Dispose();
            }

            // _i starts at the column count left after removal, so isotope columns follow the
            // fixed ones; e.g. with 8 fixed columns the first isotope and its ± column both get
            // display index 8 and the next isotope gets 9.
            var _MassList = this.WorkingProject.GetAllAnalysisLogInternalStandards();

            var _i = this.olvAnalysisLog.AllColumns.Count;

            foreach (var aMass in _MassList)
            {
                var _NewCol = new OLVColumn();
                _NewCol.Text = aMass.ToString();
                _NewCol.DisplayIndex = _i;
                _NewCol.Tag = aMass;
                _NewCol.IsEditable = !this.ViewOnly;

                // Standards show the reference material's composition for the isotope's element in
                // the current units, with text messages if the material or element is absent. The
                // containing entry is non-null here because StandardValue is only returned when it
                // exists.
                _NewCol.AspectGetter = delegate (object x)
                {
                    var TheAnalysisObject = x as AnalysisLogEntry;
                    if (TheAnalysisObject == null)
                    {
                        return "ERR";
                    }

                    var _Status = this.CheckCellValidity_InternalStandardValueCell(TheAnalysisObject, aMass);
                    switch (_Status)
                    {
                        case CellValidityState.StandardValue:
                            var _LogBookContainingEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.GetTotalIntegrationSpan());
                            SRM _TheSRM = null;
                            _TheSRM = this.WorkingProject.StandardReferenceMaterials.GetByName(_LogBookContainingEntry.SRMName);
                            if (_TheSRM == null)
                            {
                                return "Missing SRM";
                            }

                            var _TheComposition = _TheSRM.GetComposition(aMass.Symbol);
                            if (_TheComposition == null)
                            {
                                return "Missing Element";
                            }

                            return _TheComposition.GetComposition(this.DisplayType).ToString(this.DisplayPrecision, false);
                        case CellValidityState.NoValueAllowed:
                            return "n/a";
                        case CellValidityState.CanTakeValue_HasValue:
                            // Editable analyses with a stored composition show that value without
                            // its error.
                            return TheAnalysisObject.GetInternalStandardComposition(aMass.Symbol).GetComposition(this.DisplayType).ToString(this.DisplayPrecision, false);
                        case CellValidityState.CanTakeValue_HasNoValue:
                        default:
                            return string.Empty;
                    }
                };

                // Ignores null input and cells that may not take a value; otherwise it updates the
                // stored composition in place or, when none exists yet, creates one from the text
                // in the current units.
                _NewCol.AspectPutter = delegate (object x, object NewValue)
                {
                    if (NewValue == null)
                    {
                        return;
                    }

                    string _NewValue = NewValue.ToString();
                    if (_NewValue == null)
                    {
                        return;
                    }

                    var TheAnalysisObject = x as AnalysisLogEntry;
                    if (TheAnalysisObject == null)
                    {
                        return;
                    }

                    var _Status = this.CheckCellValidity_InternalStandardValueCell(TheAnalysisObject, aMass);
                    if (_Status != CellValidityState.CanTakeValue_HasValue && _Status != CellValidityState.CanTakeValue_HasNoValue)
                    {
                        return;
                    }

                    var _TheIS = TheAnalysisObject.GetInternalStandardComposition(aMass.Symbol);
                    if (_TheIS == null)
                    {
                        var _TheIS2 = new Composition(aMass, _NewValue, this.DisplayType);
                        TheAnalysisObject.SetInternalStandardComposition(_TheIS2);
                    }
                    else
                    {
                        _TheIS.SetCompositionValue(_NewValue, this.DisplayType);
                    }

                    this.OnWasEdited();

                    return;
                };

                this.olvAnalysisLog.AllColumns.Add(_NewCol);
                this.InternalStandardColumns.Add(_NewCol);

                // The ± column shares the value column's isotope tag and display index, so it sits
                // next to its value column.
                if (this.ShowErrorColumns)
                {
                    var _ErrCol = new OLVColumn();
                    _ErrCol.Text = aMass.ToString() + "±";
                    _ErrCol.DisplayIndex = _i;
                    _ErrCol.Tag = aMass;
                    _ErrCol.IsEditable = !this.ViewOnly;

                    // NORM setups show "N/A"; standards show the reference material's error; other
                    // analyses show the stored error, blank if the composition, the chosen form or
                    // its error is missing. Unlike the value check, a missing quantification setup
                    // does not stop the lookup.
                    _ErrCol.AspectGetter = delegate (object x)
                    {
                        var TheAnalysisObject = x as AnalysisLogEntry;
                        if (TheAnalysisObject == null)
                        {
                            return "ERR";
                        }

                        // Standard sample
                        var _QuantSetup = this.WorkingProject.QuantificationSetups.GetByName(TheAnalysisObject.QuantSetupName);
                        if (_QuantSetup != null && (_QuantSetup.QuantCalculationType == QuantCalcType.NORM))
                        {
                            return "N/A";
                        }

                        var _LogBookContainingEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.GetTotalIntegrationSpan());
                        Composition _TheIS;
                        if (_LogBookContainingEntry != null && _LogBookContainingEntry.LogBookEntryType.IsAStandard())
                        {
                            var _SRM = this.WorkingProject.StandardReferenceMaterials.GetByName(_LogBookContainingEntry.SRMName);
                            if (_SRM != null)
                            {
                                var _SpecTests = _SRM.GetComposition(aMass.Symbol);
                                if (_SpecTests != null)
                                {
                                    return _SpecTests.GetComposition(this.DisplayType).Error.ToString(this.DisplayPrecision, true);
                                }
                            }

                            return string.Empty;
                        }
                        else
                        {
                            // Not a standard sample
                            _TheIS = TheAnalysisObject.GetInternalStandardComposition(aMass.Symbol);
                            if (_TheIS == null)
                            {
                                return string.Empty;
                            }

                            if (_TheIS.GetComposition(this.DisplayType) == null)
                            {
                                return string.Empty;
                            }

                            if (_TheIS.GetComposition(this.DisplayType).Error == null)
                            {
                                return string.Empty;
                            }

                            return _TheIS.GetComposition(this.DisplayType).Error.ToString(this.DisplayPrecision, true);
                        }
                    };

                    // Applies the same NORM and standard gates as the getter; when the isotope has
                    // no stored composition, one is created holding only the error.
                    _ErrCol.AspectPutter = delegate (object x, object NewValue)
                    {
                        if (NewValue == null)
                        {
                            return;
                        }

                        string _NewValue = NewValue.ToString();
                        if (_NewValue == null)
                        {
                            return;
                        }

                        var TheAnalysisObject = x as AnalysisLogEntry;
                        if (TheAnalysisObject == null)
                        {
                            return;
                        }

                        // Standard sample?
                        var _QuantSetup = this.WorkingProject.QuantificationSetups.GetByName(TheAnalysisObject.QuantSetupName);
                        if (_QuantSetup != null && (_QuantSetup.QuantCalculationType == QuantCalcType.NORM))
                        {
                            return;
                        }

                        // Standards
                        var _LogBookEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.GetTotalIntegrationSpan());
                        if (_LogBookEntry != null && _LogBookEntry.LogBookEntryType.IsAStandard())
                        {
                            return;
                        }

                        // Must be able to write values
                        var _TheIS = TheAnalysisObject.GetInternalStandardComposition(aMass.Symbol);
                        if (_TheIS == null)
                        {
                            var _TheIS2 = new Composition(aMass);
                            _TheIS2.SetCompositionError(_NewValue, this.DisplayType);
                            TheAnalysisObject.SetInternalStandardComposition(_TheIS2);
                        }
                        else
                        {
                            _TheIS.SetCompositionError(_NewValue, this.DisplayType);
                        }

                        this.OnWasEdited();
                        return;
                    };

                    this.olvAnalysisLog.AllColumns.Add(_ErrCol);
                    this.InternalStandardColumns.Add(_ErrCol);
                }

                // Advanced once per isotope, not per column, so value and ± columns of one isotope
                // share an index.
                _i++;
            }

            // Makes the changed AllColumns set visible before UpdateGUI refreshes the rows.
            this.olvAnalysisLog.RebuildColumns();

            this.UpdateGUI();
        }

        /// <summary>
        /// Standards, analyses without a quantification setup and IS setups get NoValueAllowed;
        /// everything else may edit the total. This locates the logbook entry by the integration
        /// periods, while the isotope check uses the total span.
        /// </summary>
        private CellValidityState CheckCellValidity_StoichTotalCell(AnalysisLogEntry TheAnalysisObject)
        {
            // Standard sample?
            var _LogBookContainingEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.IntegrationPeriods);
            if (_LogBookContainingEntry != null && _LogBookContainingEntry.LogBookEntryType.IsAStandard())
            {
                return CellValidityState.NoValueAllowed;
            }

            var _QuantSetup = this.WorkingProject.QuantificationSetups.GetByName(TheAnalysisObject.QuantSetupName);
            if (_QuantSetup == null)
            {
                return CellValidityState.NoValueAllowed;
            }

            if (_QuantSetup.QuantCalculationType == QuantCalcType.IS)
            {
                return CellValidityState.NoValueAllowed;
            }

            // If we've gotten this far, then this cell can be edited.
            return CellValidityState.CanTakeValue_HasValue;
        }

        /// <summary>
        /// Standards get StandardValue, so their reference values are shown read-only; a missing
        /// setup or a NORM setup gets NoValueAllowed; otherwise the result depends on whether the
        /// isotope already has a stored composition. An IS setup therefore edits isotope values,
        /// while a NORM setup edits only the total.
        /// </summary>
        private CellValidityState CheckCellValidity_InternalStandardValueCell(AnalysisLogEntry TheAnalysisObject, Isotope aMass)
        {
            // Standard sample?
            var _LogBookContainingEntry = this.WorkingProject.LogBookLedger.GetContainingSample(TheAnalysisObject.GetTotalIntegrationSpan());
            if (_LogBookContainingEntry != null && _LogBookContainingEntry.LogBookEntryType.IsAStandard())
            {
                return CellValidityState.StandardValue;
            }

            // If stoichiometric normalisation
            var _QuantSetup = this.WorkingProject.QuantificationSetups.GetByName(TheAnalysisObject.QuantSetupName);
            if (_QuantSetup == null)
            {
                return CellValidityState.NoValueAllowed;
            }

            if (_QuantSetup.QuantCalculationType == QuantCalcType.NORM)
            {
                return CellValidityState.NoValueAllowed;
            }

            var _TheIS = TheAnalysisObject.GetInternalStandardComposition(aMass.Symbol);
            if (_TheIS == null)
            {
                return CellValidityState.CanTakeValue_HasNoValue;
            }

            return CellValidityState.CanTakeValue_HasValue;
        }

        // Event Handlers
        private bool IsSingleObjectSelected()
        {
            return this.GetCurrentlySelectedObject() != null;
        }

        /// <summary>
        /// Returns null unless exactly one row is selected.
        /// </summary>
        private AnalysisLogEntry GetCurrentlySelectedObject()
        {
            AnalysisLogEntry TheObjectList = null;
            if (this.olvAnalysisLog.SelectedIndices.Count == 1)
            {
                TheObjectList = (AnalysisLogEntry)this.olvAnalysisLog.SelectedObject;
            }

            return TheObjectList;
        }

        private bool AreMultipleObjectsSelected()
        {
            return this.olvAnalysisLog.SelectedObjects.Count > 1;
        }

        /// <summary>
        /// Non-AnalysisLogEntry selections are added as null; the list is then sorted with the
        /// entries' default ordering.
        /// </summary>
        private List<AnalysisLogEntry> GetCurrentlySelectedObjects()
        {
            List<AnalysisLogEntry> TheList = new List<AnalysisLogEntry>();
            foreach (var anObj in this.olvAnalysisLog.SelectedObjects)
            {
                TheList.Add(anObj as AnalysisLogEntry);
            }

            TheList.Sort();
            return TheList;
        }

        /// <summary>
        /// Drives what a cell shows, how FormatCell styles it and whether CellEditStarting allows
        /// editing it.
        /// </summary>
        private enum CellValidityState
        {
            CanTakeValue_HasValue = 0,
            CanTakeValue_HasNoValue = 1,
            StandardValue = 2,
            NoValueAllowed = 3
        }

        /// <summary>
        /// Error columns exist only as built by BuildGUI, so a toggle has to rebuild the columns
        /// rather than just refresh.
        /// </summary>
        private void tsbToggleErrorColumns_Click(object sender, EventArgs e)
        {
            this.ShowErrorColumns = !this.ShowErrorColumns;
            this.BuildGUI();
        }

        /// <summary>
        /// Maps the combo text back to a display type; getters read DisplayType at draw time, so a
        /// refresh is enough.
        /// </summary>
        private void tscbDisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DisplayType = StringLiterals.StringToCompositionDisplayType(this.tscbDisplayType.Text);
            this.UpdateGUI();
        }

        /// <summary>
        /// Stops at 0, so a click at 0 decimals does nothing.
        /// </summary>
        private void btnDecreasePrecision_Click(object sender, EventArgs e)
        {
            if (this.DisplayPrecision > 0)
            {
                this.DisplayPrecision--;
                this.UpdateGUI();
            }
        }

        /// <summary>
        /// Stops at 10 decimals.
        /// </summary>
        private void btnIncreasePrecision_Click(object sender, EventArgs e)
        {
            if (this.DisplayPrecision < 10)
            {
                this.DisplayPrecision++;
                this.UpdateGUI();
            }
        }

        private void btnFitCols_Click(object sender, EventArgs e)
        {
            this.olvAnalysisLog.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Fill Down is enabled only when the list's tracker reports a selection.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            this.fillDownToolStripMenuItem.Enabled = this.olvAnalysisLog.Selection.SelectionPresent;
        }

        /// <summary>
        /// The fill writes through the column putters, and one extra OnWasEdited afterwards reports
        /// the change once more as a whole.
        /// </summary>
        private void fillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.olvAnalysisLog.FillDown();
            this.OnWasEdited();
        }

        /// <summary>
        /// Every cell is reset to regular font and the list's colour first, so only disallowed
        /// cells turn red italic and standard reference cells turn grey italic.
        /// </summary>
        private void olvAnalysisLog_FormatCell(object sender, FormatCellEventArgs e)
        {
            var TheAnalysisObject = (AnalysisLogEntry)e.Model;

            e.SubItem.Font = new Font(e.Item.Font, FontStyle.Regular);
            e.SubItem.ForeColor = this.olvAnalysisLog.ForeColor;

            if (e.Column == this.olvCol_StoichNormTotal)
            {
                var _Status = this.CheckCellValidity_StoichTotalCell(TheAnalysisObject);
                switch (_Status)
                {
                    case CellValidityState.NoValueAllowed:
                        e.SubItem.Font = new Font(e.Item.Font, FontStyle.Italic);
                        e.SubItem.ForeColor = Color.Red;
                        return;

                    case CellValidityState.StandardValue:
                        e.SubItem.Font = new Font(e.Item.Font, FontStyle.Italic);
                        e.SubItem.ForeColor = SystemColors.ControlDark;
                        return;

                    case CellValidityState.CanTakeValue_HasValue:
                    case CellValidityState.CanTakeValue_HasNoValue:
                        return;
                }
            }
            else if (this.InternalStandardColumns.Contains(e.Column))
            {
                var _Tag = e.Column.Tag as Isotope;
                if (_Tag == null)
                {
                    return;
                }

                var _Status = this.CheckCellValidity_InternalStandardValueCell(TheAnalysisObject, _Tag);
                switch (_Status)
                {
                    case CellValidityState.NoValueAllowed:
                        e.SubItem.Font = new Font(e.Item.Font, FontStyle.Italic);
                        e.SubItem.ForeColor = Color.Red;
                        return;

                    case CellValidityState.StandardValue:
                        e.SubItem.Font = new Font(e.Item.Font, FontStyle.Italic);
                        e.SubItem.ForeColor = SystemColors.ControlDark;
                        return;
                    case CellValidityState.CanTakeValue_HasValue:
                    case CellValidityState.CanTakeValue_HasNoValue:
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Cancels editing of disallowed or standard cells in the total and isotope columns, and of
        /// isotope columns lacking an isotope tag; other columns are left to their own IsEditable
        /// setting.
        /// </summary>
        private void olvAnalysisLog_CellEditStarting(object sender, CellEditEventArgs e)
        {
            var TheAnalysisObject = (AnalysisLogEntry)e.RowObject;
            if (TheAnalysisObject == null)
            {
                return;
            }

            if (e.Column == this.olvCol_StoichNormTotal)
            {
                var _Status = this.CheckCellValidity_StoichTotalCell(TheAnalysisObject);
                if (_Status == CellValidityState.StandardValue || _Status == CellValidityState.NoValueAllowed)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (this.InternalStandardColumns.Contains(e.Column))
            {
                var _Tag = e.Column.Tag as Isotope;
                if (_Tag == null)
                {
                    e.Cancel = true;
                    return;
                }

                var _Status = this.CheckCellValidity_InternalStandardValueCell(TheAnalysisObject, _Tag);
                if (_Status == CellValidityState.StandardValue || _Status == CellValidityState.NoValueAllowed)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
