/*
 * Refreshes the QSconfigurator control from its current WorkingQS, WorkingProfile and
 * WorkingProject, and is meant to be called again whenever that state changes. It first bails out
 * during save-and-close, lays out the control, hides it when there is no WorkingQS, and shows or
 * hides the development-only tab pages. It then switches every editing control between view-only
 * and editable and recomputes a validation badge and tooltip for each top-level tab on every call.
 * Only the currently selected top-level tab has its values, tables and sub-tab badges reloaded.
 * While values are pushed into controls, their change handlers are detached so the refresh does
 * not run the edit handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using LADRlib;
using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.Analysis;
using LADRlib.Misc;
using LADRlib.Processing;

using LorsaNor;
using LorsaNor.Helpers;

using BrightIdeasSoftware;

namespace LorsaNor.QuantSetups
{
    public partial class QSconfigurator : UserControl
    {
        /// <summary>
        /// Reads the model and writes the controls, but it also writes to WorkingQS in a few
        /// places: it can force QuantCalculationType to IS, sort the development-version U-Pb ratio
        /// list, and create a default custom age or custom composition when one is null. Callers
        /// should therefore not assume a refresh leaves the model untouched.
        /// </summary>
        public void UpdateGUI()
        {
            // Returning here, before LayoutGUI, keeps the refresh from touching controls while the
            // owning form is saving and closing.
            if (IsFormSavingAndClosing) return;

            // LayoutGUI runs before the form and WorkingQS checks, so it is called even when the
            // rest of the refresh is skipped.
            LayoutGUI();

            // Stops when the control is not hosted in a form or that form is disposed or being
            // disposed, so no control or model access happens on a form that is going away.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            // Every later line dereferences WorkingQS, so this return is required; with no setup
            // loaded the whole control is simply hidden.
            if (WorkingQS == null)
            {
                this.Visible = false;
                return;
            }
            else this.Visible = true;

            // development version specifics //
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                // applicability
                if (!this.tcQSMain.TabPages.Contains(this.tpApplicability))
                {
                    // TabPages.Add appends, so a re-added page appears at the end of the tab
                    // strip. The Contains checks make these blocks safe to run on every refresh
                    // without adding a page twice.
                    this.tcQSMain.TabPages.Add(this.tpApplicability);
                }
                if (!this.tcTraceQuant.TabPages.Contains(this.tpElementMapping))
                {
                    this.tcTraceQuant.TabPages.Add(this.tpElementMapping);
                }
            }
            else
            {
                // Outside the development version both pages are taken out of their tab controls.
                // As a result tcQSMain.SelectedTab can only equal tpApplicability, and that branch
                // below can only run, in the development version.
                if (this.tcQSMain.TabPages.Contains(this.tpApplicability))
                {
                    this.tcQSMain.TabPages.Remove(this.tpApplicability);
                }
                if (this.tcTraceQuant.TabPages.Contains(this.tpElementMapping))
                {
                    this.tcTraceQuant.TabPages.Remove(this.tpElementMapping);
                }
            }

            #region set view-only/editable states
            // Both branches set the same set of controls, one to locked and one to unlocked, so
            // toggling ViewOnly and calling UpdateGUI switches the control cleanly in either
            // direction. Any new editing control must be added to both branches.
            if (ViewOnly)
            {
                this.tbUniqueName.ReadOnly = true;
                this.tbMineralName.ReadOnly = true;
                this.tbUniqueName.ReadOnly = true;
                this.cbGen_EnableTraceElement.Enabled = false;
                this.cbGen_EnableUPb.Enabled = false;
                this.cbGen_EnableRatioQuant.Enabled = false;
                this.optionsPanel1.ReadOnly = true;

                this.gbTraceQuantOptions.Enabled = false;

                this.olvCol_QS_IS_Mass.IsEditable = false;
                this.olvCol_QS_ExcludeFromTotal.IsEditable = false;
                // CalStandardColumns holds the calibration-standard columns built by
                // BuildTraceElementStandardsColumns. Only the columns present at this moment are
                // locked here; columns rebuilt later in this method are not revisited by this
                // loop.
                foreach (OLVColumn col in CalStandardColumns)
                {
                    col.IsEditable = false;
                }

                this.gbUPbOptions.Enabled = false;
                this.olvUPb_Standards.Enabled = false;

                this.gbQuantRatioOptions.Enabled = false;
                this.tsQuantRatios.Enabled = false;
                this.olvRatioTable_Ratios.Enabled = false;
                this.olvRatioTable_Quant.Enabled = false;
                this.olvRatioTable_DownHole.Enabled = false;
                this.olvRatioTable_SecStds.Enabled = false;

                this.tsInterferences.Enabled = false;
                this.olvQSTable_IntFnc.Enabled = false;

                this.gbFilteringOptions.Enabled = false;

                this.gbApp_General.Enabled = false;

                this.aasTuneQSPanel1.Enabled = false;

            }
            else
            {
                this.tbUniqueName.ReadOnly = false;
                this.tbMineralName.ReadOnly = false;
                this.tbUniqueName.ReadOnly = false;
                this.cbGen_EnableTraceElement.Enabled = true;
                // Unlike the other general check boxes, the U-Pb switch is only enabled when
                // UPbDatingOptions reports U-Pb as available for the current project. In view-only
                // mode it is always disabled.
                this.cbGen_EnableUPb.Enabled = WorkingQS.UPbDatingOptions.IsUPbAvailable(WorkingProject);

                this.cbGen_EnableRatioQuant.Enabled = true;
                this.optionsPanel1.ReadOnly = false;

                this.gbTraceQuantOptions.Enabled = true;

                this.olvCol_QS_IS_Mass.IsEditable = true;
                this.olvCol_QS_ExcludeFromTotal.IsEditable = true;
                foreach (OLVColumn col in CalStandardColumns)
                {
                    col.IsEditable = true;
                }

                this.gbUPbOptions.Enabled = true;
                this.olvUPb_Standards.Enabled = true;

                this.gbQuantRatioOptions.Enabled = true;
                this.tsQuantRatios.Enabled = true;
                this.olvRatioTable_Ratios.Enabled = true;
                this.olvRatioTable_Quant.Enabled = true;
                this.olvRatioTable_DownHole.Enabled = true;
                this.olvRatioTable_SecStds.Enabled = true;

                this.tsInterferences.Enabled = true;
                this.olvQSTable_IntFnc.Enabled = true;

                this.gbFilteringOptions.Enabled = true;

                this.gbApp_General.Enabled = true;

                this.aasTuneQSPanel1.Enabled = true;
            }
            #endregion

            // TabControl only shows a TabPage's ToolTipText when ShowToolTips is on. The tooltips
            // set below carry the validation message for each tab.
            tcQSMain.ShowToolTips = true;
            string msg = "";
            // Each top-level tab is validated with the same pattern: a ValidateXxx call returns a
            // result and a message, the tab is marked through TabController.ResultMap, and the
            // message becomes the tab's tooltip. The first ResultMap argument is the section's
            // enable flag; General and AAS pass true because they have no switch. This runs for
            // all tabs on every call, regardless of which one is selected.
            var vr = WorkingQS.ValidateGeneral(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpGeneral, TabController.ResultMap(true, vr), true);
            tpGeneral.ToolTipText = msg;

            vr = WorkingQS.ValidateTraceElements(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpTraces, TabController.ResultMap(WorkingQS.EnableTraceElementQuant, vr), true);
            tpTraces.ToolTipText = msg;

            vr = WorkingQS.ValidateUPbDating(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpUPb, TabController.ResultMap(WorkingQS.EnableUPbDating, vr), true);
            tpUPb.ToolTipText = msg;

            vr = WorkingQS.ValidateQuantRatios(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpRatios, TabController.ResultMap(WorkingQS.EnableQuantRatios, vr), true);
            tpRatios.ToolTipText = msg;

            vr = WorkingQS.Interferences.Validate(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpInterferences, TabController.ResultMap(WorkingQS.Interferences.CorrectionEnabled, vr), true);
            tpInterferences.ToolTipText = msg;

            vr = WorkingQS.ValidateTraceElementsAAS(WorkingProfile, WorkingProject, out msg);
            tcQSMain.Set(tpAAS, TabController.ResultMap(true, vr), true);
            tpAAS.ToolTipText = msg;

            // From here on only the selected tab is filled, so data shown on the other tabs is
            // whatever was loaded the last time they were selected.
            if (tcQSMain.SelectedTab == tpGeneral)
            {
                tbUniqueName.Text = WorkingQS.UniqueName;
                tbMineralName.Text = WorkingQS.MineralName;
                tbNotes.Text = WorkingQS.Notes;
                // The pattern of detaching the handler, assigning the value and reattaching it is
                // used throughout the method. Assigning Checked to a different value raises
                // CheckedChanged, which would otherwise run QSEditValidated_Validated during a
                // refresh. Removing works because a new delegate for the same target and method
                // compares equal to the one that was added.
                this.cbGen_EnableTraceElement.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                this.cbGen_EnableTraceElement.Checked = WorkingQS.EnableTraceElementQuant;
                this.cbGen_EnableTraceElement.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);
                this.cbGen_EnableUPb.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                this.cbGen_EnableUPb.Checked = WorkingQS.EnableUPbDating;
                this.cbGen_EnableUPb.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);
                this.cbGen_EnableRatioQuant.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                this.cbGen_EnableRatioQuant.Checked = WorkingQS.EnableQuantRatios;
                this.cbGen_EnableRatioQuant.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                // The options panel refreshes itself; only its ReadOnly flag is driven from here.
                optionsPanel1.UpdateGUI();
            }

            if (tcQSMain.SelectedTab == tpTraces)
            {
                // The label4 and textBox1 pair is only shown for the non-IS calculation types. The
                // total value is written to textBox1 on every refresh of this tab, even while the
                // pair is hidden.
                if (WorkingQS.QuantCalculationType != QuantCalcType.IS)
                {
                    this.label4.Visible = true;
                    this.textBox1.Visible = true;
                }
                else
                {
                    this.label4.Visible = false;
                    this.textBox1.Visible = false;
                }

                textBox1.Text = WorkingQS.NormCalculationTotalValue.ToString(4, true);

                // The calibration-standard columns are rebuilt before the tables are reloaded, so
                // SetObjects fills the current set of columns.
                BuildTraceElementStandardsColumns();

                // The calibration, secondary-standard, stoichiometry and down-hole tables all
                // display the same WorkingQS.QuantSetups list through different columns. The true
                // argument is ObjectListView's preserveState flag, which keeps selection and
                // similar view state across the reload.
                this.olvQSTable_CalStds.SetObjects(WorkingQS.QuantSetups, true);

                this.olvQSTable_SecStds.SetObjects(WorkingQS.QuantSetups, true);

                this.olvQSTable_ElStoich.SetObjects(WorkingQS.QuantSetups, true);

                this.olvDownHole.SetObjects(WorkingQS.QuantSetups, true);

                this.olvElementMapping.SetObjects(WorkingQS.ElementMapping.Mappings, true);


                // The combo handler stays detached across both the enable decision and the index
                // assignment. This matters because the index can change even when the user did
                // nothing.
                this.comboBox1.SelectedIndexChanged -= new System.EventHandler(this.QSEditValidated_Validated);

                // With zero or one internal standard the user may choose the calculation type. For
                // example, if GetAllInternalStandardsForTraceElements returns two standards, the
                // combo is disabled, the model is set to IS, and the switch below then selects
                // index 0.
                if (this.WorkingQS.GetAllInternalStandardsForTraceElements().Count <= 1) // only one internal standard: the calculation type can be chosen
                {
                    this.comboBox1.Enabled = true;
                }
                else // disable the choice and set to NormalBaseline (internal standard)
                {
                    this.comboBox1.Enabled = false;
                    this.WorkingQS.QuantCalculationType = QuantCalcType.IS;
                }

                // The combo items map IS to 0 and NORM_IS to 1. NORM is not offered and throws
                // here, so a setup stored with NORM makes this tab's refresh fail. Any other value
                // leaves the current index unchanged.
                switch (WorkingQS.QuantCalculationType)
                {
                    case QuantCalcType.IS:
                        comboBox1.SelectedIndex = 0;
                        break;
                    case QuantCalcType.NORM_IS:
                        comboBox1.SelectedIndex = 1;
                        break;
                    case QuantCalcType.NORM:
                        throw new Exception("Unsupported calculation type.");
                }

                this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.QSEditValidated_Validated);

                // This check box, like cbRations_UseSecStdCorrections below, is wired to
                // checkBox1_CheckedChanged rather than QSEditValidated_Validated. The detach and
                // reattach must name the same handler it is subscribed with, or the real handler
                // stays attached and a second copy gets added.
                this.cbTraces_SecStds.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
                cbTraces_SecStds.Checked = WorkingQS.ApplySecondaryStandardCorrections;
                this.cbTraces_SecStds.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);

                this.cbTraces_DownHole.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_DownHole.Checked = WorkingQS.ApplyDownHoleFractionationCorrection;
                this.cbTraces_DownHole.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                // In editable mode the down-hole and secondary-standard tables are only usable
                // while their correction is switched on. In view-only mode these lines are
                // skipped, so their Enabled state is not set by this method.
                if (!ViewOnly)
                {
                    this.olvDownHole.Enabled = WorkingQS.ApplyDownHoleFractionationCorrection;
                    this.olvQSTable_SecStds.Enabled = WorkingQS.ApplySecondaryStandardCorrections;
                }


                // DH Group
                this.cbTraces_DHGroup_SpotSize.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The three groups of five check boxes that follow (DH, CAL and SS) mirror the
                // five Compare flags of three separate laser-parameter masks on WorkingQS. Each
                // flag decides whether that laser setting is compared when grouping for down-hole,
                // calibration and secondary-standard corrections respectively.
                cbTraces_DHGroup_SpotSize.Checked = WorkingQS.DownHoleFractLaserParamsMask.CompareSpotSize;
                this.cbTraces_DHGroup_SpotSize.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_DHGroup_RepRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_DHGroup_RepRate.Checked = WorkingQS.DownHoleFractLaserParamsMask.CompareRepRate;
                this.cbTraces_DHGroup_RepRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_DHGroup_Fluence.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_DHGroup_Fluence.Checked = WorkingQS.DownHoleFractLaserParamsMask.CompareFluence;
                this.cbTraces_DHGroup_Fluence.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_DHGroup_Type.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_DHGroup_Type.Checked = WorkingQS.DownHoleFractLaserParamsMask.CompareTypeOfAblation;
                this.cbTraces_DHGroup_Type.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_DHGroup_ScanRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_DHGroup_ScanRate.Checked = WorkingQS.DownHoleFractLaserParamsMask.CompareScanRate;
                this.cbTraces_DHGroup_ScanRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);


                // CAL Group
                this.cbTraces_CalGroup_SpotSize.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The CAL group reads CalibrationLaserParamsMask, so changing a CAL box leaves the
                // DH and SS masks untouched.
                cbTraces_CalGroup_SpotSize.Checked = WorkingQS.CalibrationLaserParamsMask.CompareSpotSize;
                this.cbTraces_CalGroup_SpotSize.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_CalGroup_RepRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_CalGroup_RepRate.Checked = WorkingQS.CalibrationLaserParamsMask.CompareRepRate;
                this.cbTraces_CalGroup_RepRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_CalGroup_Fluence.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_CalGroup_Fluence.Checked = WorkingQS.CalibrationLaserParamsMask.CompareFluence;
                this.cbTraces_CalGroup_Fluence.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_CalGroup_Type.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_CalGroup_Type.Checked = WorkingQS.CalibrationLaserParamsMask.CompareTypeOfAblation;
                this.cbTraces_CalGroup_Type.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_CalGroup_ScanRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_CalGroup_ScanRate.Checked = WorkingQS.CalibrationLaserParamsMask.CompareScanRate;
                this.cbTraces_CalGroup_ScanRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);


                // SS Group
                this.cbTraces_SSGroup_SpotSize.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The SS group reads SecondaryStandardsLaserParamsMask, the third of the three
                // independent masks.
                cbTraces_SSGroup_SpotSize.Checked = WorkingQS.SecondaryStandardsLaserParamsMask.CompareSpotSize;
                this.cbTraces_SSGroup_SpotSize.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_SSGroup_RepRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_SSGroup_RepRate.Checked = WorkingQS.SecondaryStandardsLaserParamsMask.CompareRepRate;
                this.cbTraces_SSGroup_RepRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_SSGroup_Fluence.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_SSGroup_Fluence.Checked = WorkingQS.SecondaryStandardsLaserParamsMask.CompareFluence;
                this.cbTraces_SSGroup_Fluence.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_SSGroup_Type.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_SSGroup_Type.Checked = WorkingQS.SecondaryStandardsLaserParamsMask.CompareTypeOfAblation;
                this.cbTraces_SSGroup_Type.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbTraces_SSGroup_ScanRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbTraces_SSGroup_ScanRate.Checked = WorkingQS.SecondaryStandardsLaserParamsMask.CompareScanRate;
                this.cbTraces_SSGroup_ScanRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                // The trace sub-tabs get their own badges and tooltips on tcTraceQuant. Each one
                // is gated by the flag that enables that part: trace quantification for internal
                // standards, always on for stoichiometry, and the respective correction switch for
                // secondary standards and down-hole.
                vr = WorkingQS.ValidateTraceElementsCalibration(WorkingProfile, WorkingProject, out msg);
                tcTraceQuant.Set(tpIntStds, TabController.ResultMap(WorkingQS.EnableTraceElementQuant, vr), true);
                tpIntStds.ToolTipText = msg;

                vr = WorkingQS.ValidateTraceElementsStoichiometry(WorkingProfile, WorkingProject, out msg);
                tcTraceQuant.Set(tpStoich, TabController.ResultMap(true, vr), true);
                tpStoich.ToolTipText = msg;

                vr = WorkingQS.ValidateTraceElementsSecStdCorrection(WorkingProfile, WorkingProject, out msg);
                tcTraceQuant.Set(tpSecStds, TabController.ResultMap(WorkingQS.ApplySecondaryStandardCorrections, vr), true);
                tpSecStds.ToolTipText = msg;

                vr = WorkingQS.ValidateTraceElementsDownHole(WorkingProfile, WorkingProject, out msg);
                tcTraceQuant.Set(tpDownHole, TabController.ResultMap(WorkingQS.ApplyDownHoleFractionationCorrection, vr), true);
                tpDownHole.ToolTipText = msg;

                // development version specifics //
                if (LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    // The element mapping is validated only in the development version, which is
                    // also the only version in which tpElementMapping is present in tcTraceQuant.
                    vr = WorkingQS.ElementMapping.Validate(WorkingProfile, WorkingProject, WorkingQS, out msg);
                    tcTraceQuant.Set(tpElementMapping, TabController.ResultMap(true, vr), true);
                    tpElementMapping.ToolTipText = msg;
                }
            }

            if (tcQSMain.SelectedTab == tpUPb)
            {
                this.cbUPb_DownHole_SpotSize.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // These five boxes mirror the down-hole mask held inside UPbDatingOptions. That
                // mask is separate from the trace-element DH mask above.
                cbUPb_DownHole_SpotSize.Checked = WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareSpotSize;
                this.cbUPb_DownHole_SpotSize.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbUPb_DownHole_RepRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbUPb_DownHole_RepRate.Checked = WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareRepRate;
                this.cbUPb_DownHole_RepRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbUPb_DownHole_Fluence.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbUPb_DownHole_Fluence.Checked = WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareFluence;
                this.cbUPb_DownHole_Fluence.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbUPb_DownHole_Type.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbUPb_DownHole_Type.Checked = WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareTypeOfAblation;
                this.cbUPb_DownHole_Type.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbUPb_DownHole_ScanRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbUPb_DownHole_ScanRate.Checked = WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareScanRate;
                this.cbUPb_DownHole_ScanRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbUseComputed207235.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The box is checked exactly when CalcOptionPb207U235 equals
                // MassFilteringOption.Computed. It is only enabled when that calculation is
                // available for the project.
                cbUseComputed207235.Checked = WorkingQS.UPbDatingOptions.CalcOptionPb207U235 == MassFilteringOption.Computed;
                this.cbUseComputed207235.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);
                cbUseComputed207235.Enabled = WorkingQS.UPbDatingOptions.IsCalcPb207U235Available(WorkingProject);
                // The caption changes with the data: when a measured Pb207/U235 exists the
                // computed value is added alongside it, otherwise the computed value is the only
                // source.
                if (WorkingQS.UPbDatingOptions.IsMeasuredPb207U235Available(WorkingProject))
                {
                    cbUseComputed207235.Text = "Add computed Pb207/U235 from Pb207/U238";
                }
                else
                {
                    cbUseComputed207235.Text = "Compute Pb207/U235 from Pb207/U238";
                }

                // development version specifics //
                if (LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    // In the development version the model's own ratio list is sorted in place and
                    // shown directly. The release version shows whatever GetRatiosForInterface
                    // returns instead.
                    WorkingQS.UPbDatingOptions.Ratios.Sort();
                    this.olvUPb_Standards.SetObjects(WorkingQS.UPbDatingOptions.Ratios);
                }
                else
                {
                    this.olvUPb_Standards.SetObjects(WorkingQS.UPbDatingOptions.GetRatiosForInterface());
                }

                this.cboCPbModel.SelectedIndexChanged -= new System.EventHandler(this.cboCommonPb_SelectedIndexChanged);
                // The model-to-index order is None 0, v1_207206 1, v1_208 2 and v1_204 3, so
                // v1_208 selects index 2. An unlisted model leaves the current index unchanged.
                // The item order in cboCPbModel must match this mapping.
                switch (WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel)
                {
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.None:
                        this.cboCPbModel.SelectedIndex = 0;
                        break;
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_207206:
                        this.cboCPbModel.SelectedIndex = 1;
                        break;
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_208:
                        this.cboCPbModel.SelectedIndex = 2;
                        break;
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_204:
                        this.cboCPbModel.SelectedIndex = 3;
                        break;
                }
                this.cboCPbModel.SelectedIndexChanged += new System.EventHandler(this.cboCommonPb_SelectedIndexChanged);

                this.cboCPbComposition.SelectedIndexChanged -= new System.EventHandler(this.cboCPbComposition_SelectedIndexChanged);
                // The composition order is StaceyKramersRMAge 0, StaceyKramersCustomAge 1 and
                // Custom 2, and it must match the combo items. The handler is detached around the
                // assignment for the same reason as above.
                switch (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition)
                {
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersRMAge:
                        this.cboCPbComposition.SelectedIndex = 0;
                        break;
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersCustomAge:
                        this.cboCPbComposition.SelectedIndex = 1;
                        break;
                    case LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.Custom:
                        this.cboCPbComposition.SelectedIndex = 2;
                        break;
                }
                this.cboCPbComposition.SelectedIndexChanged += new System.EventHandler(this.cboCPbComposition_SelectedIndexChanged);

                // The custom age text and custom composition table are cleared first, so a value
                // from a previously chosen composition never lingers. Each is refilled only when
                // its composition is the active one.
                tbCPbCustomAge.Text = "";
                olvCPbCustomComp.ClearObjects();
                // With no correction model, all the composition inputs are disabled. Otherwise the
                // combo is enabled and at most one of the age box or the composition table is
                // enabled, depending on the composition.
                if (WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel == LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.None)
                {
                    this.cboCPbComposition.Enabled = false;
                    this.tbCPbCustomAge.Enabled = false;
                    this.olvCPbCustomComp.Enabled = false;
                }
                else
                {
                    this.cboCPbComposition.Enabled = true;
                    if (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition == LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersRMAge)
                    {
                        this.tbCPbCustomAge.Enabled = false;
                        this.olvCPbCustomComp.Enabled = false;
                    }
                    else if (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition == LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersCustomAge)
                    {
                        this.tbCPbCustomAge.Enabled = true;
                        this.olvCPbCustomComp.Enabled = false;
                        // A missing custom age is replaced by a Value of 0 in the model, so after
                        // this line the null check below always passes and the box shows that age
                        // to 3 places.
                        if (WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge == null) WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge = new Value(0);
                        if (WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge != null)
                        {
                            tbCPbCustomAge.Text = WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge.ToString(3);
                        }
                    }
                    else if (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition == LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.Custom)
                    {
                        this.tbCPbCustomAge.Enabled = false;
                        this.olvCPbCustomComp.Enabled = true;
                        // A missing custom composition is created as a new Pb IsotopeSystem in the
                        // model, and its ratios from GetAllRatios fill the table.
                        if (WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition == null) WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition = new IsotopeSystem(ElementSymbol.Pb);
                        if (WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition != null)
                        {
                            this.olvCPbCustomComp.SetObjects(WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition.GetAllRatios());
                        }
                    }
                }

                msg = "";
                // Common-lead validation is shown through a status picture box and a tooltip
                // rather than a tab badge. GUIHelpers.GetValidationImage picks the image for the
                // result.
                ValidationResult vrCpb = WorkingQS.UPbDatingOptions.ValidateCommonLead(WorkingProfile, WorkingProject, out msg);
                this.pbCPbStatus.Image = GUIHelpers.GetValidationImage(vrCpb);
                this.toolTip1.SetToolTip(this.pbCPbStatus, msg);
            }

            if (tcQSMain.SelectedTab == tpRatios)
            {
                // The ratio standard columns are rebuilt before the four ratio tables are reloaded
                // below.
                BuildQuantifiedRatioStandardColumns();

                if (!ViewOnly)
                {
                    // As on the traces tab, in editable mode the down-hole and secondary-standard
                    // ratio tables follow their correction switches. In view-only mode they keep
                    // the disabled state set in the region above.
                    this.olvRatioTable_DownHole.Enabled = WorkingQS.RatiosToQuantify.ApplyDownHoleCorrections;
                    this.olvRatioTable_SecStds.Enabled = WorkingQS.RatiosToQuantify.ApplySecondaryStandardCorrections;
                }

                this.cbRations_UseSecStdCorrections.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
                cbRations_UseSecStdCorrections.Checked = WorkingQS.RatiosToQuantify.ApplySecondaryStandardCorrections;
                this.cbRations_UseSecStdCorrections.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);

                this.cbRations_CorrectDownHoleFract.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_CorrectDownHoleFract.Checked = WorkingQS.RatiosToQuantify.ApplyDownHoleCorrections;
                this.cbRations_CorrectDownHoleFract.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                // These five boxes mirror RatiosToQuantify.LaserParamsMask, the single grouping
                // mask used for quantified ratios.
                this.cbRations_GroupQuant_SpotSize.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_GroupQuant_SpotSize.Checked = WorkingQS.RatiosToQuantify.LaserParamsMask.CompareSpotSize;
                this.cbRations_GroupQuant_SpotSize.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbRations_GroupQuant_RepRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_GroupQuant_RepRate.Checked = WorkingQS.RatiosToQuantify.LaserParamsMask.CompareRepRate;
                this.cbRations_GroupQuant_RepRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbRations_GroupQuant_Fluence.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_GroupQuant_Fluence.Checked = WorkingQS.RatiosToQuantify.LaserParamsMask.CompareFluence;
                this.cbRations_GroupQuant_Fluence.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbRations_GroupQuant_Type.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_GroupQuant_Type.Checked = WorkingQS.RatiosToQuantify.LaserParamsMask.CompareTypeOfAblation;
                this.cbRations_GroupQuant_Type.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);

                this.cbRations_GroupQuant_ScanRate.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                cbRations_GroupQuant_ScanRate.Checked = WorkingQS.RatiosToQuantify.LaserParamsMask.CompareScanRate;
                this.cbRations_GroupQuant_ScanRate.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);


                // All four ratio tables display the same RatiosToQuantify.Ratios list through
                // different columns. Unlike the trace tables, they are reloaded without the
                // preserveState argument.
                this.olvRatioTable_Ratios.SetObjects(WorkingQS.RatiosToQuantify.Ratios);

                this.olvRatioTable_Quant.SetObjects(WorkingQS.RatiosToQuantify.Ratios);

                this.olvRatioTable_DownHole.SetObjects(WorkingQS.RatiosToQuantify.Ratios);

                this.olvRatioTable_SecStds.SetObjects(WorkingQS.RatiosToQuantify.Ratios);
            }

            if (tcQSMain.SelectedTab == tpFiltering)
            {
                cbCompute238from235.CheckedChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The U235/U238 box is checked when MassFilteringU235U238 is Computed. Both
                // filtering inputs are enabled only when IsMassFilteringU235U238Available returns
                // true for the project.
                cbCompute238from235.Checked = WorkingQS.MassFilteringU235U238 == MassFilteringOption.Computed;
                cbCompute238from235.CheckedChanged += new System.EventHandler(this.QSEditValidated_Validated);
                cbCompute238from235.Enabled = WorkingQS.IsMassFilteringU235U238Available(WorkingProject);

                nudU238CountRateThreshold.ValueChanged -= new System.EventHandler(this.QSEditValidated_Validated);
                // The double threshold is cast to decimal for the NumericUpDown. A stored value
                // outside the control's Minimum and Maximum makes the Value setter throw, and a
                // value outside decimal range makes the cast throw.
                nudU238CountRateThreshold.Value = (decimal)WorkingQS.MassFilteringU235U238_AutoCountRate;
                nudU238CountRateThreshold.ValueChanged += new System.EventHandler(this.QSEditValidated_Validated);
                nudU238CountRateThreshold.Enabled = WorkingQS.IsMassFilteringU235U238Available(WorkingProject);
            }

            if (tcQSMain.SelectedTab == tpInterferences)
            {
                // The precision buttons clamp Interferences_Precision to the range 0 to
                // Interferences_MaxPrecision. For example, at 0 only increase is enabled, and at
                // the maximum only decrease is enabled.
                this.btnInterferencesIncreasePrecision.Enabled = Interferences_Precision < Interferences_MaxPrecision;
                this.btnInterferencesDecreasePrecision.Enabled = Interferences_Precision > 0;
                // The show-errors button uses its icon as a toggle indicator: CheckTrue_32 when
                // errors are shown, CheckFalse_32 when they are hidden.
                if (Interferences_ShowErrors) this.btnInterferencesShowHideErrors.Image = LorsaNor_Icons_v1.CheckTrue_32;
                else this.btnInterferencesShowHideErrors.Image = LorsaNor_Icons_v1.CheckFalse_32;

                // The interference table is reloaded from Interferences.InterferenceList with
                // preserveState, so its selection survives the refresh.
                this.olvQSTable_IntFnc.SetObjects(WorkingQS.Interferences.InterferenceList, true);
            }

            if (tcQSMain.SelectedTab == tpApplicability)
            {
                this.cboApp_ApplicabilityType.SelectedIndexChanged -= new System.EventHandler(this.CboApp_ApplicabilityType_SelectedIndexChanged);
                // The style selects the combo index (Always 0, Never 1, Formula 2, Composition 3)
                // and which input group is active. The formula or composition group copies
                // gbApp_General.Enabled, so it is only usable when its style is chosen and the
                // control is not view-only.
                switch (WorkingQS.Applicability.AppStyle)
                {
                    case QSApplicabilityStyle.Always:
                        cboApp_ApplicabilityType.SelectedIndex = 0;
                        gbApp_Formula.Enabled = false;
                        gbApp_Composition.Enabled = false;
                        break;
                    case QSApplicabilityStyle.Never:
                        cboApp_ApplicabilityType.SelectedIndex = 1;
                        gbApp_Formula.Enabled = false;
                        gbApp_Composition.Enabled = false;
                        break;
                    case QSApplicabilityStyle.Formula:
                        cboApp_ApplicabilityType.SelectedIndex = 2;
                        gbApp_Formula.Enabled = gbApp_General.Enabled;
                        gbApp_Composition.Enabled = false;
                        break;
                    case QSApplicabilityStyle.Composition:
                        cboApp_ApplicabilityType.SelectedIndex = 3;
                        gbApp_Formula.Enabled = false;
                        gbApp_Composition.Enabled = gbApp_General.Enabled;
                        break;
                }
                this.cboApp_ApplicabilityType.SelectedIndexChanged += new System.EventHandler(this.CboApp_ApplicabilityType_SelectedIndexChanged);

                this.tbApp_ByFormula.TextChanged -= new System.EventHandler(this.TbApp_ByFormula_TextChanged);
                // Each applicability input is filled with its own change handler detached, so
                // loading the stored formula and tolerance does not run those handlers.
                this.tbApp_ByFormula.Text = WorkingQS.Applicability.ChemicalFormula;
                this.tbApp_ByFormula.TextChanged += new System.EventHandler(this.TbApp_ByFormula_TextChanged);

                this.nudApp_Formula_Tolerance.ValueChanged -= new System.EventHandler(this.NudApp_Formula_Tolerance_ValueChanged);
                // The tolerance percentage is cast to decimal. A value outside the NumericUpDown
                // range makes the assignment throw.
                this.nudApp_Formula_Tolerance.Value = (decimal)WorkingQS.Applicability.FormulaTolerance_pc;
                this.nudApp_Formula_Tolerance.ValueChanged += new System.EventHandler(this.NudApp_Formula_Tolerance_ValueChanged);

                // The composition rules and, on the AAS tab, the tune panel refresh themselves
                // through their own UpdateGUI; this method only decides when they are called.
                this.compositionRuleConfigurator1.UpdateGUI();
            }

            if (tcQSMain.SelectedTab == tpAAS)
            {
                // The AAS tab has no values set here; its tab badge was already computed above
                // from ValidateTraceElementsAAS.
                this.aasTuneQSPanel1.UpdateGUI();
            }
        }
    }
}
