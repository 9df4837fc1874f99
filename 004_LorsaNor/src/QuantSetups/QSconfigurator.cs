/*
 * A Windows Forms user control for editing one quantification setup, which is held by either a
 * profile or a project as chosen by EditingTarget. InitControl stores the profile, the project and
 * the target, clears WorkingQS, restores the interference display settings from application
 * settings and initializes two child panels. BuildTraceElementStandardsColumns then regenerates
 * one checkbox column per reference material in four list views, and each column reads and writes
 * the standard lists on its row objects directly. Every edit made through those columns goes
 * through OnWasEdited, which counts the edit, timestamps the setup and either notifies the host or
 * refreshes the control itself. FormSavingAndClosing sets a flag that turns any later InitControl
 * call into a no-op, then stores the interference settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Misc;
using BrightIdeasSoftware;
using LorsaNor.Helpers;
using LorsaNor.Processing.AAS;


namespace LorsaNor.QuantSetups
{
    // component responsible for configuring quantification setups
    public partial class QSconfigurator : UserControl
    {
        // fields
        #region
        public QuantSetup WorkingQS;

        /// <summary>
        /// The project side of the editing pair; it is read when EditingTarget is Project, and the
        /// standard columns also pass it to WillMassBeQuantified and AutoExcludeFromTotal whichever
        /// target is chosen.
        /// </summary>
        public Project WorkingProject;

        /// <summary>
        /// The profile side of the editing pair; it is read when EditingTarget is Profile and is
        /// also passed to WillMassBeQuantified by the secondary-standard columns.
        /// </summary>
        public Profile WorkingProfile;

        /// <summary>
        /// Selects which of WorkingProfile and WorkingProject supplies the setup collection and the
        /// lock flag; TargetCollection and TargetLocked handle only Profile and Project.
        /// </summary>
        public Target EditingTarget;

        /// <summary>
        /// BuildTraceElementStandardsColumns sets this to true when trace-element quantification is
        /// on and the setup lacks calibration or secondary reference materials; that method never
        /// sets it back to false.
        /// </summary>
        bool ShowAllStandards;

        public bool ViewOnly;


        public const int Interferences_MaxPrecision = 15;

        /// <summary>
        /// Restored from application settings in InitControl and written back in
        /// FormSavingAndClosing, so the choice carries over from one use of the control to the
        /// next.
        /// </summary>
        public bool Interferences_ShowErrors;

        #endregion

        // controls
        #region
        private IContainer components;
        private Label label1;
        private TextBox tbUniqueName;
        private GroupBox gbQSGeneral;
        /// <summary>
        /// Besides its designer columns, this table gets one checkbox column per calibration
        /// standard, which BuildTraceElementStandardsColumns inserts from display position 5
        /// onward.
        /// </summary>
        private ObjectListView olvQSTable_CalStds;
        private OLVColumn olvCol_QS_Mass;
        private Label label2;
        private TextBox tbMineralName;
        private Label label3;
        private TextBox tbNotes;
        private OLVColumn olvCol_QS_IS_Mass;
        private ContextMenuStrip cmsTraces_CalStds;
        private ToolStripMenuItem setAllToThisToolStripMenuItem;
        private ToolStripMenuItem fillDownToolStripMenuItem;
        private OptionsPanel optionsPanel1;
        private EnhancedTabControl tcTraceQuant;
        private TabPage tpIntStds;
        private TabPage tpStoich;
        private ObjectListView olvQSTable_ElStoich;
        private OLVColumn olvCol_Stoich_Mass;
        private TabPage tpSecStds;
        /// <summary>
        /// Receives one checkbox column per secondary standard from
        /// BuildTraceElementStandardsColumns, starting at display position 2.
        /// </summary>
        private ObjectListView olvQSTable_SecStds;
        private OLVColumn olvCol_SecStds_Mass;
        private ContextMenuStrip cmsTraces_ElStoich;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ContextMenuStrip cmsTraces_SecStds;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem showAllStandardsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem showAllStandardsToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator2;
        private OLVColumn olvCol_Stoich_Compound;
        private OLVColumn olvCol_Stoich_Ratio;
        private TabPage tpDownHole;
        private ObjectListView olvDownHole;
        private OLVColumn olvCol_DownHole_Mass;
        private OLVColumn olvCol_DownHole_Model;
        private ContextMenuStrip cmsTraces_DownHole;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private EnhancedTabControl tcQSMain;
        private TabPage tpGeneral;
        private TabPage tpTraces;
        private GroupBox gbTraceQuantOptions;
        private CheckBox cbTraces_DownHole;
        private CheckBox cbTraces_SecStds;
        private Label label4;
        private ComboBox comboBox1;
        private Label Lbl_Quant_Type;
        private TabPage tpUPb;
        private CheckBox cbGen_EnableUPb;
        private CheckBox cbGen_EnableTraceElement;
        private GroupBox gbUPbOptions;
        /// <summary>
        /// In non-development builds InitControl removes the ratio and measured-ratio columns from
        /// this table.
        /// </summary>
        private ObjectListView olvUPb_Standards;
        private OLVColumn olvCol_UPb_Name;
        private OLVColumn olvCol_UPb_SRMName;
        private OLVColumn olvCol_UPb_Description;
        private OLVColumn olvCol_UPb_Ratio;
        private OLVColumn olvCol_UPb_DownHole;
        private CheckBox cbUPb_DownHole_RepRate;
        private CheckBox cbUPb_DownHole_Fluence;
        private CheckBox cbUPb_DownHole_Type;
        private CheckBox cbUPb_DownHole_ScanRate;
        private CheckBox cbUPb_DownHole_SpotSize;
        private OLVColumn olvCol_QS_ExcludeFromTotal;
        private TabPage tpRatios;
        private GroupBox gbQuantRatioOptions;
        private CheckBox cbRations_GroupQuant_RepRate;
        private CheckBox cbRations_GroupQuant_Fluence;
        private CheckBox cbRations_GroupQuant_Type;
        private CheckBox cbRations_GroupQuant_ScanRate;
        private CheckBox cbRations_GroupQuant_SpotSize;
        private CheckBox cbRations_CorrectDownHoleFract;
        private CheckBox cbRations_UseSecStdCorrections;
        private TabControl tabControl1;
        private TabPage tpRatios_Ratios;
        private TabPage tpRatios_Quantification;
        /// <summary>
        /// Receives the calibration-standard checkbox columns for ratio rows, starting at display
        /// position 4, from the same standard list as olvQSTable_CalStds.
        /// </summary>
        private ObjectListView olvRatioTable_Quant;
        private OLVColumn olvColumn5;
        private TabPage tpRatios_SecStds;
        /// <summary>
        /// Receives the secondary-standard checkbox columns for ratio rows, starting at display
        /// position 1.
        /// </summary>
        private ObjectListView olvRatioTable_SecStds;
        private OLVColumn olvColumn18;
        private TabPage tpRatios_DownHole;
        private ObjectListView olvRatioTable_DownHole;
        private OLVColumn olvColumn19;
        private OLVColumn olvColumn20;
        private ToolStrip miniToolStrip;
        private ObjectListView olvRatioTable_Ratios;
        private ToolStrip tsQuantRatios;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton9;
        private OLVColumn olvCol_QuantRatios_Ratios_MassRatio;
        private OLVColumn olvCol_QuantRatios_Ratios_Mass1;
        private OLVColumn olvCol_QuantRatios_Ratios_Mass2;
        private OLVColumn olvCol_QuantRatios_Ratios_Comment;
        private CheckBox cbGen_EnableRatioQuant;
        private OLVColumn olvCol_UPb_ExcessUncertainty;
        private ContextMenuStrip cmsRatios_CalStds;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ContextMenuStrip cmsRatios_SecStds;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ContextMenuStrip cmsRatios_DownHole;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem loadDefaultsToolStripMenuItem;
        private ToolStripMenuItem oxidesToolStripMenuItem;
        private ToolStripMenuItem sulfidesToolStripMenuItem;
        private ToolStripMenuItem carbonatesToolStripMenuItem;
        private ToolStripMenuItem bisulfidesToolStripMenuItem;
        private OLVColumn olvCol_Stoich_Formula;
        private OLVColumn olvCol_QS_MatrixFactor;
        private GroupBox gbCalcRatios;
        private OLVColumn olvCol_UPb_MeasuredRatio;
        private CheckBox cbUseComputed207235;
        private OLVColumn olvCol_UPb_Enabled;
        private TabPage tpInterferences;
        private ObjectListView olvQSTable_IntFnc;
        private OLVColumn olvCol_Int_TargetMass;
        private OLVColumn olvCol_Int_SourceMass;
        private OLVColumn olvCol_Int_Operation;
        private OLVColumn olvCol_Int_Multiplier;
        private OLVColumn olvCol_Int_Eq;
        private OLVColumn olvCol_Int_Comment;
        private ToolStrip tsInterferences;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private OLVColumn olvCol_Int_MassBias;
        private ToolStripButton btnInterferencesDecreasePrecision;
        private ToolStripButton btnInterferencesIncreasePrecision;
        private ToolStripButton btnInterferencesShowHideErrors;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem orthosilicatesToolStripMenuItem;
        private TabPage tpFiltering;
        private GroupBox gbFilteringOptions;
        private Label label10;
        private Label label9;
        private NumericUpDown nudU238CountRateThreshold;
        private CheckBox cbCompute238from235;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private GroupBox gbCPb;
        private ComboBox cboCPbModel;
        private Label label8;
        private PictureBox pbCPbStatus;
        private ToolTip toolTip1;
        private ComboBox cboCPbComposition;
        private Label label12;
        private TextBox tbCPbCustomAge;
        private Label label13;
        private ObjectListView olvCPbCustomComp;
        private OLVColumn olvCol_IsoComp_MassRatio;
        private OLVColumn olvCol_IsoComp_RatioByAtoms;
        private OLVColumn olvCol_IsoComp_RatioByMass;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox5;
        private CheckBox cbTraces_DHGroup_RepRate;
        private CheckBox cbTraces_DHGroup_ScanRate;
        private CheckBox cbTraces_DHGroup_Fluence;
        private CheckBox cbTraces_DHGroup_SpotSize;
        private CheckBox cbTraces_DHGroup_Type;
        private GroupBox gbTraces_GroupCal_GroupBox;
        private CheckBox cbTraces_CalGroup_RepRate;
        private CheckBox cbTraces_CalGroup_ScanRate;
        private CheckBox cbTraces_CalGroup_Fluence;
        private CheckBox cbTraces_CalGroup_SpotSize;
        private CheckBox cbTraces_CalGroup_Type;
        private GroupBox gbTraces_SecStdGroup_GroupBox;
        private CheckBox cbTraces_SSGroup_RepRate;
        private CheckBox cbTraces_SSGroup_ScanRate;
        private CheckBox cbTraces_SSGroup_Fluence;
        private CheckBox cbTraces_SSGroup_SpotSize;
        private CheckBox cbTraces_SSGroup_Type;
        private TextBox textBox1;
        private TabPage tpApplicability;
        private GroupBox gbApp_Composition;
        private GroupBox gbApp_Formula;
        private GroupBox gbApp_General;
        private ComboBox cboApp_ApplicabilityType;
        private Label label5;
        private TextBox tbApp_ByFormula;
        private Label label6;
        private NumericUpDown nudApp_Formula_Tolerance;
        private Label label7;
        private CompositionRuleConfigurator compositionRuleConfigurator1;
        private TabPage tpElementMapping;
        private ObjectListView olvElementMapping;
        private OLVColumn olvCol_ElMap_Element;
        private OLVColumn olvCol_ElMap_Operation;
        private OLVColumn olvCol_ElMap_Masses;
        private TabPage tpAAS;
        private AASTuneQSPanel aasTuneQSPanel1;
        private OLVColumn olvCol_QS_Comment;
        private OLVColumn olvCol_Stoich_Comment;
        private OLVColumn olvCol_SecStds_Comment;
        private OLVColumn olvCol_DownHole_Comment;
        private OLVColumn olvCol_ElMap_Comment;
        #endregion

        #region
        // component code
        /// <summary>
        /// Returns the setup collection of either the profile or the project, depending on
        /// EditingTarget. Any other target throws, and the matching Working object has to be
        /// non-null.
        /// </summary>
        private ProjectQuantSetups TargetCollection
        {
            get
            {
                switch (EditingTarget)
                {
                    case Target.Profile: return WorkingProfile.QuantificationSetups;
                    case Target.Project: return WorkingProject.QuantificationSetups;
                    default: throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the Pass.Locked flag of whichever object EditingTarget selects. It uses the same
        /// dispatch as TargetCollection, so the matching Working object must be non-null, and any
        /// target other than Profile or Project throws.
        /// </summary>
        private bool TargetLocked
        {
            get
            {
                switch (EditingTarget)
                {
                    case Target.Profile: return WorkingProfile.Pass.Locked;
                    case Target.Project: return WorkingProject.Pass.Locked;
                    default: throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
                }
            }
        }

        /// <summary>
        /// Set to true by FormSavingAndClosing, and the shown code never resets it. While it is
        /// true, InitControl returns at once, so the working objects and interference settings
        /// cannot be replaced once closing has begun.
        /// </summary>
        private bool IsFormSavingAndClosing = false;
        
        #endregion

        // events
        #region
        public event EventHandler WasEdited;

        /// <summary>
        /// Central notification for every change made in the control. The per-standard column
        /// putters call it after each toggle on a non-null row. It updates an edit counter, the
        /// setup's timestamp and then the display.
        /// </summary>
        public void OnWasEdited()
        {
            // update the "hasbeenedited" state
            // we will track this in the tag of the configurator, since we know it always exists
            if (this.Tag == null) { this.Tag = new Tuple<int, int>(0, 0); }
            // Only Item1 is incremented and Item2 is carried over unchanged, for example (2, 1)
            // becomes (3, 1). A new tuple is built because tuple items are read-only.
            this.Tag = new Tuple<int, int>((this.Tag as Tuple<int,int>).Item1 + 1, (this.Tag as Tuple<int, int>).Item2);

            // update the last edited time of the quant setup
            if (WorkingQS != null) {
                // Stored in UTC, so the stamp does not depend on the local time zone.
                WorkingQS.LastEdited = DateTime.UtcNow;
            }

            // update the hosting form
            if (WasEdited != null)
            {
                // When the host has subscribed, refreshing is left to the host and UpdateGUI is
                // not called here.
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                // With no subscriber, the control refreshes itself so the edit is still shown.
                UpdateGUI();
            }
        }

        public void FormSavingAndClosing()
        {
            // The flag is raised before UpdateObjects, so from this point any InitControl call
            // returns without touching the working objects.
            IsFormSavingAndClosing = true;
            UpdateObjects();

            // interferences precision and error settings
            LorsaNor_Settings.Default.FormQS_Interferences_LastPrecision = Interferences_Precision;
            LorsaNor_Settings.Default.FormQS_Interferences_LastShowErrors = Interferences_ShowErrors;     
        }
        #endregion

        // functions for control management
        #region
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, Target _EditingTarget)
        {
            // After FormSavingAndClosing has run, initialization is skipped entirely.
            if (IsFormSavingAndClosing) { return; }

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            EditingTarget = _EditingTarget;
            // Clearing WorkingQS means a BuildTraceElementStandardsColumns call made right after
            // this only removes the dynamic columns and then returns.
            WorkingQS = null; // for safety

            // build standard visibility status            
            if (!LADRlibSystem.DEVELOPMENT_VERSION)
            {
                // remove U-Pb ratio column, as this feature doesn't exist yet
                if (olvUPb_Standards.AllColumns.Contains(olvCol_UPb_Ratio)) { olvUPb_Standards.AllColumns.Remove(olvCol_UPb_Ratio); }
                // The Contains checks let this removal run on every InitControl call without
                // failing once the columns are already gone. RebuildColumns then applies the
                // reduced AllColumns set to the visible view.
                if (olvUPb_Standards.AllColumns.Contains(olvCol_UPb_MeasuredRatio)) { olvUPb_Standards.AllColumns.Remove(olvCol_UPb_MeasuredRatio); }
                olvUPb_Standards.RebuildColumns();
            }

            // interferences precision and error settings
            Interferences_Precision = LorsaNor_Settings.Default.FormQS_Interferences_LastPrecision;
            Interferences_ShowErrors = LorsaNor_Settings.Default.FormQS_Interferences_LastShowErrors;

            // composition rule configurator
            compositionRuleConfigurator1.InitControl(WorkingProfile, WorkingProject);

            // aas configurator
            aasTuneQSPanel1.InitControl(WorkingProfile, WorkingProject, false);
        }

        /// <summary>
        /// Regenerates the per-standard checkbox columns in four tables: calibration standards for
        /// element rows (QuantSetupUnit) and ratio rows (QuantifiedRatio), and secondary standards
        /// for both row types. Old dynamic columns are always removed first. New ones are built
        /// only when WorkingQS, WorkingProject and WorkingProfile are all set. The getters and
        /// putters capture the standard name and edit the row objects in place.
        /// </summary>
        public void BuildTraceElementStandardsColumns()
        {
            // Example: a setup with two calibration materials and zero secondary materials sets
            // ShowAllStandards to true, and so does a setup with zero calibration materials; with
            // at least one of each, the flag is left as it was.
            if (WorkingQS != null && WorkingQS.EnableTraceElementQuant)
            {
                // show all standards if no calibration or no secondary standard is assigned
                if (WorkingQS.GetAllCalibrationRMs().Count > 0)
                {
                    if (WorkingQS.GetAllSecondaryRMs().Count > 0)
                    {
                        // ok, everything is fine
                    }
                    else
                    {
                        ShowAllStandards = true;
                    }
                }
                else
                {
                    ShowAllStandards = true;
                }
            }

            // remove existing columns
            foreach (OLVColumn aCol in CalStandardColumns) { olvQSTable_CalStds.AllColumns.Remove(aCol); }
            CalStandardColumns.Clear();

            foreach (OLVColumn aCol in SecStandardColumns) { olvQSTable_SecStds.AllColumns.Remove(aCol); }
            SecStandardColumns.Clear();

            foreach (OLVColumn aCol in RatioCalStandardColumns) { olvRatioTable_Quant.AllColumns.Remove(aCol); }
            RatioCalStandardColumns.Clear();

            foreach (OLVColumn aCol in RatioSecStandardColumns) { olvRatioTable_SecStds.AllColumns.Remove(aCol); }
            RatioSecStandardColumns.Clear();

            // return on no data to populate
            if (WorkingQS == null || WorkingProject == null || WorkingProfile == null) { return; }

            // build cal qraph columns
            List<string> Stds = GetCalStdsForTable();            

            // Columns take consecutive display positions, for example three standards land at
            // positions 5, 6 and 7.
            int DisplayIndex = 5;
            foreach (string aStd in Stds)
            {
                OLVColumn newCol = new OLVColumn();
                newCol.Text = aStd;
                newCol.Width = 100;
                newCol.IsEditable = true;
                // With CheckBoxes on, the column's value is the bool from the AspectGetter, and a
                // click goes to the AspectPutter.
                newCol.CheckBoxes = true;
                newCol.HeaderTextAlign = HorizontalAlignment.Center;
                newCol.TextAlign = HorizontalAlignment.Center;
                newCol.DisplayIndex = DisplayIndex;
                newCol.LastDisplayIndex = DisplayIndex;
                // Checked when the row's StandardReferenceMaterials list contains this column's
                // standard name; a null row shows unchecked.
                newCol.AspectGetter = delegate (object x)
                {
                    QuantSetupUnit aStdAnalyte = (QuantSetupUnit)x;

                    if (x != null && aStdAnalyte.StandardReferenceMaterials.Contains(aStd))
                    {
                        return true;
                    }

                    return false;
                };
                // Checking a standard when AllowMultiStandard is false clears the list first, so
                // ["A"] becomes ["B"] when B is checked, while with multiple standards allowed it
                // becomes ["A","B"]. The Contains test keeps a name from being added twice.
                newCol.AspectPutter = delegate (object x, object newValue)
                {
                    QuantSetupUnit aStdAnalyte = (QuantSetupUnit)x;

                    if (x != null)
                    {
                        if ((bool)newValue == true)
                        {
                            if (!aStdAnalyte.AllowMultiStandard)// only one std allowed
                            {
                                aStdAnalyte.StandardReferenceMaterials.Clear();
                            }

                            if (!aStdAnalyte.StandardReferenceMaterials.Contains(aStd))
                            {
                                aStdAnalyte.StandardReferenceMaterials.Add(aStd);
                            }

                            // Runs only when a standard is checked, not when one is unchecked,
                            // using the project's reference materials.
                            aStdAnalyte.AutoExcludeFromTotal(WorkingProject.StandardReferenceMaterials);
                        }
                        else
                        {
                            aStdAnalyte.StandardReferenceMaterials.Remove(aStd);
                        }

                        // Raised for any toggle on a non-null row, whether or not the list
                        // actually changed.
                        OnWasEdited();
                    }
                };
                // Added to both AllColumns and the tracking list, which the next rebuild uses to
                // find and remove it.
                olvQSTable_CalStds.AllColumns.Add(newCol);
                CalStandardColumns.Add(newCol);

                DisplayIndex++;
            }

            // The ratio table uses the same standards with positions starting at 4, for example 4,
            // 5, 6.
            DisplayIndex = 4;
            foreach (string aStd in Stds)
            {
                OLVColumn newCol = new OLVColumn();
                newCol.Text = aStd;
                newCol.Width = 100;
                newCol.IsEditable = true;
                newCol.CheckBoxes = true;
                newCol.HeaderTextAlign = HorizontalAlignment.Center;
                newCol.TextAlign = HorizontalAlignment.Center;
                newCol.DisplayIndex = DisplayIndex;
                newCol.LastDisplayIndex = DisplayIndex;
                newCol.AspectGetter = delegate (object x)
                {
                    QuantifiedRatio aStdAnalyte = (QuantifiedRatio)x;

                    if (x != null && aStdAnalyte.StandardReferenceMaterials.Contains(aStd))
                    {
                        return true;
                    }

                    return false;
                };
                // Same single- or multi-standard rule as the element putter, but applied to ratio
                // rows and without AutoExcludeFromTotal.
                newCol.AspectPutter = delegate (object x, object newValue)
                {
                    QuantifiedRatio aStdAnalyte = (QuantifiedRatio)x;

                    if (x != null)
                    {
                        if ((bool)newValue == true)
                        {
                            if (!aStdAnalyte.AllowMultiStandard)// only one std allowed
                            {
                                aStdAnalyte.StandardReferenceMaterials.Clear();
                            }

                            if (!aStdAnalyte.StandardReferenceMaterials.Contains(aStd))
                            {
                                aStdAnalyte.StandardReferenceMaterials.Add(aStd);
                            }
                        }
                        else
                        {
                            aStdAnalyte.StandardReferenceMaterials.Remove(aStd);
                        }

                        OnWasEdited();
                    }
                };
                olvRatioTable_Quant.AllColumns.Add(newCol);
                RatioCalStandardColumns.Add(newCol);

                DisplayIndex++;
            }
            // Changes to AllColumns show only after RebuildColumns, so both tables are rebuilt
            // once both loops are done.
            olvQSTable_CalStds.RebuildColumns();
            olvRatioTable_Quant.RebuildColumns();

            // build secondary graph columns            
            List<string> Secs = GetSecStdsForTable();            

            // Element secondary columns start at display position 2, for example 2, 3, 4.
            DisplayIndex = 2;
            foreach (string aStd in Secs)
            {
                OLVColumn newCol = new OLVColumn();
                newCol.Text = aStd;
                newCol.Width = 100;
                newCol.IsEditable = true;
                newCol.CheckBoxes = true;
                newCol.HeaderTextAlign = HorizontalAlignment.Center;
                newCol.TextAlign = HorizontalAlignment.Center;
                newCol.DisplayIndex = DisplayIndex;
                newCol.LastDisplayIndex = DisplayIndex;
                // Returning null rather than false gives the cell no checkbox value for masses
                // that will not be quantified. The test consults WorkingQS, WorkingProfile and
                // WorkingProject each time a cell is read, so WorkingQS must still be set when the
                // table is drawn.
                newCol.AspectGetter = delegate (object x)
                    {
                        QuantSetupUnit aStdAnalyte = (QuantSetupUnit)x;

                        if (x != null)
                        {
                            // if this mass won't be quantified, don't enable the checkbox
                            if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, aStdAnalyte.Mass)) { return null; }

                            if (aStdAnalyte.SecondarySRMs.Contains(aStd))
                            {
                                return true;
                            }
                        }

                        return false;
                    };
                // Edits to masses that will not be quantified are dropped without calling
                // OnWasEdited. Secondary standards are never cleared on check, so a row can hold
                // any number of them, with duplicates blocked by the Contains test.
                newCol.AspectPutter = delegate (object x, object newValue)
                {
                    QuantSetupUnit aStdAnalyte = (QuantSetupUnit)x;

                    if (x != null)
                    {
                        // if this mass won't be quantified, don't allow the change
                        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, aStdAnalyte.Mass)) { return; }

                        if ((bool)newValue == true)
                        {
                            if (!aStdAnalyte.SecondarySRMs.Contains(aStd))
                            {
                                aStdAnalyte.SecondarySRMs.Add(aStd);
                            }
                        }
                        else
                        {
                            aStdAnalyte.SecondarySRMs.Remove(aStd);
                        }

                        OnWasEdited();
                    }
                };
                olvQSTable_SecStds.AllColumns.Add(newCol);                
                SecStandardColumns.Add(newCol);

                DisplayIndex++;
            }

            // Ratio secondary columns start at position 1 and, unlike the element secondary
            // columns, have no check on whether the mass will be quantified.
            DisplayIndex = 1;
            foreach (string aStd in Secs)
            {
                OLVColumn newCol = new OLVColumn();
                newCol.Text = aStd;
                newCol.Width = 100;
                newCol.IsEditable = true;
                newCol.CheckBoxes = true;
                newCol.HeaderTextAlign = HorizontalAlignment.Center;
                newCol.TextAlign = HorizontalAlignment.Center;
                newCol.DisplayIndex = DisplayIndex;
                newCol.LastDisplayIndex = DisplayIndex;
                newCol.AspectGetter = delegate (object x)
                {
                    QuantifiedRatio aStdAnalyte = (QuantifiedRatio)x;

                    if (x != null && aStdAnalyte.SecondarySRMs.Contains(aStd))
                    {
                        return true;
                    }

                    return false;
                };
                newCol.AspectPutter = delegate (object x, object newValue)
                {
                    QuantifiedRatio aStdAnalyte = (QuantifiedRatio)x;

                    if (x != null)
                    {
                        if ((bool)newValue == true)
                        {
                            if (!aStdAnalyte.SecondarySRMs.Contains(aStd))
                            {
                                aStdAnalyte.SecondarySRMs.Add(aStd);
                            }
                        }
                        else
                        {
                            aStdAnalyte.SecondarySRMs.Remove(aStd);
                        }

                        OnWasEdited();
                    }
                };
                olvRatioTable_SecStds.AllColumns.Add(newCol);
                RatioSecStandardColumns.Add(newCol);

                DisplayIndex++;
            }
            // Applies the new secondary columns to both tables after both loops have filled
            // AllColumns.
            olvQSTable_SecStds.RebuildColumns();
            olvRatioTable_SecStds.RebuildColumns();
        }
        #endregion
    }
}
