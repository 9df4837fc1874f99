/*
 * Lets the user review and set calibration curves for the quant setup picked in
 * quantSetupChooser1, for three purposes chosen by tab: trace-element masses, UPb dating ratios
 * and quantified ratios. The selection for each purpose lives in CurrentlySelectedMass,
 * CurrentlySelectedUPbRatio and CurrentlySelectedQuantRatio. The mass list, the two ratio lists,
 * the dropdowns, the Prev/Next buttons and the chart all write into those fields, and UpdateGUI
 * then rebuilds the dropdowns, lists, tab states and chart from them. During that rebuild the
 * selection handlers are detached or stopped by UPDATING_GUI, so selections set by code do not
 * start another refresh. Curve buttons call WorkingProject creation methods for the current key
 * and laser params and then call OnWasEdited, which hands the refresh to a host if one is
 * subscribed.
 */
using System;
using System.Collections.Generic;
using LorsaNor.Helpers;
using static LorsaNor.Helpers.ThrowAwayObjects;
using System.Windows.Forms;
using LADRlib;
using BrightIdeasSoftware;
using static LorsaNor.Helpers.GUIEvents;
using LADRlib.Chem;
using System.Drawing;
using LADRlib.Misc;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using System.Linq;
using LADRlib.LogBook;
using LADRlib.ActionLog;

namespace LorsaNor.Calibrations
{
    public partial class CalibrationReviewPanel : UserControl
    {
        /// <summary>
        /// Names the curve choices the bottom toolbar offers: automatic, constant, linear,
        /// polynomial orders 2 to 8 and separate intervals, with NONE for no choice.
        /// </summary>
        public enum LastSelectedCurveType
        {
            NONE,
            Automatic,
            Constant,
            Linear,
            Poly2,
            Poly3,
            Poly4,
            Poly5,
            Poly6,
            Poly7,
            Poly8,
            Separate
        }

        /// <summary>
        /// Assigned by InitControl. Most members below dereference WorkingProject without a null
        /// check, so InitControl has to run before any of them is called.
        /// </summary>
        public Project WorkingProject = null;
        public Profile WorkingProfile = null;

        /// <summary>
        /// Set by FormSavingAndClosing and never cleared in this class. Once it is set,
        /// InitControl, UpdateGUI and UpdateObjects all return at once.
        /// </summary>
        bool IsFormSavingAndClosing = false;
        /// <summary>
        /// True only while InitControl runs. Any UpdateGUI call that reaches the panel through
        /// events while the child controls initialise therefore returns early and does not work on
        /// half-set state.
        /// </summary>
        bool ControlBeingInitialized = false;
        /// <summary>
        /// True only inside UpdateGUI's try block. The mass-list and dropdown handlers check it and
        /// ignore selection changes that the refresh makes itself.
        /// </summary>
        bool UPDATING_GUI = false;

        #region Events

        /// <summary>
        /// Raised after every edit made through this panel. A subscriber takes over the refresh;
        /// when nobody subscribes, OnWasEdited refreshes the panel directly.
        /// </summary>
        public event EventHandler WasEdited = null;
        public void OnWasEdited()
        {
            // When a handler is attached, only the handler is called. The panel then does not
            // refresh itself and relies on the host to call UpdateGUI.
            if (WasEdited != null) WasEdited(this, new EventArgs());
            else UpdateGUI();
        }
        #endregion

        /// <summary>
        /// The chart is set up for assessing calibrations on a linear Y axis, with no user
        /// selection of regions. Its edits and highlight changes are passed back into this panel.
        /// </summary>
        public CalibrationReviewPanel()
        {
            InitializeComponent();
            quantSetupChooser1.NewQS += new EventHandler(QuantSetupChooser1_NewQS);

            simpleDataChart1.SetChartYAxisType(ChartAxisType.Linear);
            simpleDataChart1.SetChartFunction(ChartFunction.AssessCalibrations);
            simpleDataChart1.SelectionType = ChartSelectionType.None;
            simpleDataChart1.WasEdited += new SimpleDataChartWasEditedEventHandler(simpleDataChart1_WasEdited);
            simpleDataChart1.NewMassesHiLighted += new MassSelectionChangedEventHandler(simpleDataChart1_NewMassesHiLighted);
            // The key returned here is the display colour of the ratio's numerator mass followed
            // by that of its denominator mass. It must match the keys built in
            // CreateColourSwatchImageListForRatioList so that the list finds the two-colour swatch
            // in its SmallImageList. It runs only when rows are drawn, which happens after
            // InitControl has set WorkingProject.
            olvCol_Ratio.ImageGetter = new ImageGetterDelegate((object row) =>
            {
                RatioLaserParamsRow ratioRow = (RatioLaserParamsRow)row;
                LADRlib.Plotting.PlotProperties plotPropsTop = WorkingProject.MassPlottingParams.GetPlotProperties(ratioRow.aRadiogenicRatio.Ratio.Mass1);
                LADRlib.Plotting.PlotProperties plotPropsBottom = WorkingProject.MassPlottingParams.GetPlotProperties(ratioRow.aRadiogenicRatio.Ratio.Mass2);
                return plotPropsTop.DisplayColour.ToString() + plotPropsBottom.DisplayColour.ToString();
            });
        }

        /// <summary>
        /// Called while the host form closes. The flag is set before UpdateObjects runs, so
        /// UpdateObjects returns at its own guard and closing raises no WasEdited. Later
        /// InitControl and UpdateGUI calls are ignored too.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
        }

        /// <summary>
        /// Establish Object Relationships - Stage 1
        /// </summary>
        /// <param name="_WorkingProfile"></param>
        /// <param name="_WorkingProject"></param>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            // After closing has begun, re-initialisation is ignored.
            if (IsFormSavingAndClosing) return;
            // Raised until the end of this method, so refreshes started by child controls during
            // their InitControl are skipped.
            ControlBeingInitialized = true;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            // Builds the swatches before the children are initialised. It needs the WorkingProject
            // and WorkingProfile just assigned, and without either it clears the image list.
            CreateColourSwatchImageListForRatioList();

            // Each child gets the same profile and project. The chooser is given false; what that
            // flag means lies inside QuantSetupChooser.
            simpleDataChart1.InitControl(WorkingProfile, WorkingProject);
            massList1.InitControl(WorkingProfile, WorkingProject);
            quantSetupChooser1.InitControl(WorkingProject, false);

            // The chart plots with the project's mass plotting params. All masses are then shown
            // and none highlighted, so the chart starts with no highlighted mass.
            simpleDataChart1.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            simpleDataChart1.MassPlottingParams().ShowAllMasses();
            simpleDataChart1.MassPlottingParams().UnHiLightAllMasses();

            // With no quant setups the whole panel is disabled, because nearly every action below
            // needs a current QS.
            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0)
                this.Enabled = false;
            else this.Enabled = true;

            ControlBeingInitialized = false;
        }

        #region Layout, Update, Save GUI

        /// <summary>
        /// Main GUI update method
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            if (ControlBeingInitialized) return;
            // Returns at once when the control is disposing; the check for the host form follows
            // right after.
            LayoutGUI();

            //Update GUI Code Here
            if (this.FindForm() == null
                || this.FindForm().IsDisposed
                || this.FindForm().Disposing) return;

            // Both returns happen before UPDATING_GUI is raised, so an early exit leaves the flag
            // untouched.
            if (WorkingProject == null) return;
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            tsbGenerateForQS.Enabled = quantSetupChooser1.GetCurrentQS() != null;
            // The per-QS Generate button and its separator show only when the project has more
            // than one QS. With a single QS, only the all-QS defaults button is offered.
            tsbGenerateForQS.Visible = WorkingProject.QuantificationSetups.QuantSetups.Count > 1;
            tsbGenerateForQS.Text = "Automatic Defaults (\"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\")";
            toolStripSeparator4.Visible = tsbGenerateForQS.Visible;

            // The finally block clears this flag even when a step throws, such as
            // SetCurrentlySelectedItemsOnDropDownsAndLists rejecting a stale selection. If it
            // stayed set, the mass-list and dropdown handlers would ignore every later user
            // selection.
            UPDATING_GUI = true;
            try
            {
                //Update QS Validation
                List<Tuple<string, Image>> qSvalidationImages = new List<Tuple<string, Image>>();
                // Every QS is validated, not only the current one, so the chooser can show an icon
                // beside each setup. Passing true three times checks trace, UPb and quant-ratio
                // curves together.
                foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    string ErrorMessage;
                    ValidationResult validate = WorkingProject.ValidateCalibrationCurves(qs.UniqueName, true, true, true, out ErrorMessage);
                    qSvalidationImages.Add(new Tuple<string, Image>(qs.UniqueName, LorsaNor.Helpers.GUIHelpers.GetValidationImage(validate)));
                }
                quantSetupChooser1.SetValidationIcons(qSvalidationImages);

                //Update Mass and Ratio Lists
                UpdateMassRatioDropDowns();
                // The dropdown items have just been rebuilt, and now the lists are refilled. Both
                // must exist before the next step sets SelectedIndex and SelectedObject in them.
                UpdateMassAndRatioLists();
                // This step throws if a stored mass is no longer in the project or a stored ratio
                // row is no longer in the current QS lists. In that case the rest of this refresh
                // is skipped.
                SetCurrentlySelectedItemsOnDropDownsAndLists();

                //Update Main Chart View Settings
                switch (ViewStyle)
                {
                    // The single-mass view shows the curve toolbar and disables the three Show All
                    // buttons.
                    case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                        GUIHelpers.DeselectToolStripButton(tsbChartView_Summary);
                        GUIHelpers.SelectToolStripButton(tsbChartView_Mass);
                        tsSingleMass.Enabled = true;
                        tsSingleMass.Visible = true;
                        tslMassList_ShowAllMasses.Enabled = false;
                        toolStripButton4.Enabled = false;
                        toolStripButton5.Enabled = false;
                        break;
                    // The summary view hides the curve toolbar and enables the Show All buttons,
                    // which clear the selection to show everything.
                    case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                        GUIHelpers.SelectToolStripButton(tsbChartView_Summary);
                        GUIHelpers.DeselectToolStripButton(tsbChartView_Mass);
                        tsSingleMass.Visible = false;
                        tslMassList_ShowAllMasses.Enabled = true;
                        toolStripButton4.Enabled = true;
                        toolStripButton5.Enabled = true;
                        break;
                    default:
                        break;
                }

                //Update Which Tabs Are Shown
                QuantSetup QS = quantSetupChooser1.GetCurrentQS();
                // Each tab's state comes from two things: whether the QS enables that purpose, and
                // the validation of that purpose alone, since the three calls each pass true for
                // one purpose only. The validation message becomes the tab's tooltip.
                if (QS != null)
                {
                    string ValidationError = "";
                    tabControl1.ShowToolTips = true;
                    tabControl1.Set(tpTraceElementsMassList, TabController.ResultMap(QS.EnableTraceElementQuant, WorkingProject.ValidateCalibrationCurves(QS.UniqueName, true, false, false, out ValidationError)), true);
                    tpTraceElementsMassList.ToolTipText = ValidationError;

                    tabControl1.Set(tpUPbRatioList, TabController.ResultMap(QS.EnableUPbDating, WorkingProject.ValidateCalibrationCurves(QS.UniqueName, false, true, false, out ValidationError)), true);
                    tpUPbRatioList.ToolTipText = ValidationError;

                    tabControl1.Set(tpQuantRatios, TabController.ResultMap(QS.EnableQuantRatios, WorkingProject.ValidateCalibrationCurves(QS.UniqueName, false, false, true, out ValidationError)), true);
                    tpQuantRatios.ToolTipText = ValidationError;
                }

                //Update Current Mass and Ratio Dropdowns
                tstripMassListDropdown.Visible = false;
                // All three dropdowns are hidden here. The switch below makes only the one for the
                // selected tab visible again.
                tstripUPbRatiosDropdown.Visible = false;
                tstripQuantRatioListDropdown.Visible = false;
                // Prev and Next are enabled from the selected tab's dropdown. With 5 items, index
                // 0 disables Prev and index 4 disables Next. With nothing selected (index -1),
                // Prev is off and Next is on, and Next then moves to index 0. With 0 items both
                // are off, because -1 >= -1.
                switch (GetQuantPurpose())
                {
                    case LADRlib.Analysis.QuantificationPurpose.TraceElementAnalysis:
                        tsbMainStrip_PrevElement.Enabled = !(tstripMassListDropdown.SelectedIndex <= 0);
                        tsbMainStrip_NextElement.Enabled = !(tstripMassListDropdown.SelectedIndex >= (tstripMassListDropdown.Items.Count - 1));
                        break;
                    case LADRlib.Analysis.QuantificationPurpose.UPbDating:
                        tsbMainStrip_PrevElement.Enabled = !(tstripUPbRatiosDropdown.SelectedIndex <= 0);
                        tsbMainStrip_NextElement.Enabled = !(tstripUPbRatiosDropdown.SelectedIndex >= (tstripUPbRatiosDropdown.Items.Count - 1));
                        break;
                    case LADRlib.Analysis.QuantificationPurpose.QuantifiedRatios:
                        tsbMainStrip_PrevElement.Enabled = !(tstripQuantRatioListDropdown.SelectedIndex <= 0);
                        tsbMainStrip_NextElement.Enabled = !(tstripQuantRatioListDropdown.SelectedIndex >= (tstripQuantRatioListDropdown.Items.Count - 1));
                        break;
                    default:
                        break;
                }

                //Update labels showing current mass or ratio in tabs
                switch (GetQuantPurpose())
                {
                    // Trace tab: mass dropdown, mass label and whole-chart view for masses.
                    case LADRlib.Analysis.QuantificationPurpose.TraceElementAnalysis:
                        tstripMassListDropdown.Visible = true;

                        tsbChartView_Mass.Text = "Mass";

                        tsbUpdateAll.Text = "Make All Trace Elements in \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\" The Same";
                        // Of the three tabs, only the trace tab enables the make-all button. The
                        // UPb and quant-ratio branches below disable it, so from the button only
                        // MakeAllListCurrent_Click's trace branch runs.
                        tsbUpdateAll.Enabled = true;

                        // With no mass selected, the label is hidden instead of showing stale
                        // text.
                        if (CurrentlySelectedMass != null)
                        {
                            tslMassList_MassName.Text = CurrentlySelectedMass.ToString();
                            tslMassList_MassName.Visible = true;
                        }
                        else tslMassList_MassName.Visible = false;

                        //Update Chart Title and Data
                        simpleDataChart1.SetCalibrationViewStyle(ViewStyle);
                        // The view style is applied to the chart before its data is set, in every
                        // tab.
                        switch (ViewStyle)
                        {
                            case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                                // The single view takes the key and laser params from the selected
                                // tab. On the trace tab the params are always empty and the key is
                                // null when no mass is selected.
                                simpleDataChart1.SetCalibrationViewSingleRatioMultiCalibrations(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey, CurrentlySelectedLaserParams);
                                break;
                            case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                                // The summary view is given the selected mass, which may be null
                                // after Show All Masses.
                                simpleDataChart1.SetCalibrationViewMultiMassMultiCalibration(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMass);
                                break;
                            default:
                                break;
                        }
                        break;
                    // UPb tab: ratio dropdown, ratio label and ratio wording on the Mass view
                    // button.
                    case LADRlib.Analysis.QuantificationPurpose.UPbDating:
                        tstripUPbRatiosDropdown.Visible = true;

                        tsbChartView_Mass.Text = "Ratio";

                        tsbUpdateAll.Text = "Make All UPb Ratios in \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\" The Same";
                        tsbUpdateAll.Enabled = false;

                        if (CurrentlySelectedUPbRatio != null)
                        {
                            // The label reads the ratio name, then " - " and the compact
                            // laser-params string only when that string is non-empty. This is the
                            // same text the UPb dropdown items use.
                            string RatioAndParams = CurrentlySelectedUPbRatio.aRadiogenicRatio.Name;
                            string LPString = CurrentlySelectedUPbRatio.Params.ToCompactString();
                            if (!string.IsNullOrEmpty(LPString)) RatioAndParams += " - " + LPString;
                            tslUPbList_Ratio.Text = RatioAndParams;
                            tslMassList_MassName.Visible = true;
                        }
                        else tslMassList_MassName.Visible = false;

                        simpleDataChart1.SetCalibrationViewStyle(ViewStyle);
                        switch (ViewStyle)
                        {
                            case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                                simpleDataChart1.SetCalibrationViewSingleRatioMultiCalibrations(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey, CurrentlySelectedLaserParams);
                                break;
                            case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                                // The UPb summary always gets a null mass, so it does not narrow
                                // to the selected ratio.
                                simpleDataChart1.SetCalibrationViewMultiRatioMultiCalibration(quantSetupChooser1.GetCurrentQS(), null, QuantificationPurpose.UPbDating);
                                break;
                            default:
                                break;
                        }
                        break;
                    case LADRlib.Analysis.QuantificationPurpose.QuantifiedRatios:
                        tstripQuantRatioListDropdown.Visible = true;

                        tsbChartView_Mass.Text = "Ratio";

                        tsbUpdateAll.Text = "Make All Quant Ratios in \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\" The Same";
                        tsbUpdateAll.Enabled = false;

                        // Quant-ratio tab: its label shows the mass ratio text, with the same " -
                        // " params suffix rule.
                        if (CurrentlySelectedQuantRatio != null)
                        {
                            string RatioAndParams = CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.ToString();
                            string LPString = CurrentlySelectedQuantRatio.Params.ToCompactString();
                            if (!string.IsNullOrEmpty(LPString)) RatioAndParams += " - " + LPString;
                            tslQuantRatioList_Ratio.Text = RatioAndParams;
                            tslMassList_MassName.Visible = true;
                        }
                        else tslMassList_MassName.Visible = false;

                        simpleDataChart1.SetCalibrationViewStyle(ViewStyle);
                        switch (ViewStyle)
                        {
                            case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                                simpleDataChart1.SetCalibrationViewSingleRatioMultiCalibrations(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey, CurrentlySelectedLaserParams);
                                break;
                            case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                                // The quant-ratio summary narrows to the numerator mass of the
                                // selected ratio, or passes null when nothing is selected.
                                Isotope m = null;
                                if (CurrentlySelectedQuantRatio != null)
                                    m = CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.Mass1;
                                simpleDataChart1.SetCalibrationViewMultiRatioMultiCalibration(quantSetupChooser1.GetCurrentQS(), m, QuantificationPurpose.QuantifiedRatios);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }

            }
            finally
            {
                UPDATING_GUI = false;
            }
        }

        private void UpdateObjects()
        {
            // Reports an edit unless closing has begun.
            if (IsFormSavingAndClosing) return;

            OnWasEdited();
        }

        public void LayoutGUI()
        {
            if (this.Disposing || this.IsDisposed) return;
        }

        #endregion

        #region Updaters

        /// <summary>
        /// Gets the quantification purpose represented by the current selections in the window.
        /// </summary>
        /// <returns></returns>
        private QuantificationPurpose GetQuantPurpose()
        {
            // The purpose is decided by the selected tab only. Any other tab, or no selected tab,
            // throws. Every caller throws in that case too, including the three CurrentlySelected
            // properties.
            if (tabControl1.SelectedTab == tpTraceElementsMassList)
                return QuantificationPurpose.TraceElementAnalysis;
            else if (tabControl1.SelectedTab == tpUPbRatioList)
                return QuantificationPurpose.UPbDating;
            else if (tabControl1.SelectedTab == tpQuantRatios)
                return QuantificationPurpose.QuantifiedRatios;

            throw new Exception("Unable to determine quant purpose. Unknown tab on tab control.");
        }

        /// <summary>
        /// Checks the current selections against the project and QS, then selects them silently on the dropdowns and lists.
        /// Throws if a selection is not available.
        /// </summary>
        private void SetCurrentlySelectedItemsOnDropDownsAndLists()
        {
            //Make sure things are in or out of the project list appropriately:
            if (CurrentlySelectedMass != null && !WorkingProject.ProjectData.ListOfMasses.Contains(CurrentlySelectedMass))
                throw new Exception("Mass not in project.");
            // The stored row is checked against a freshly built list. GetUPbRatioList and
            // GetQuantRatiosList create new RatioLaserParamsRow objects on every call, so Contains
            // and IndexOf find a stored row only through RatioLaserParamsRow's own equality.
            if (CurrentlySelectedUPbRatio != null && !GetUPbRatioList().Contains(CurrentlySelectedUPbRatio))
                throw new Exception("UPb ratio not in QS.");
            if (CurrentlySelectedQuantRatio != null && !GetQuantRatiosList().Contains(CurrentlySelectedQuantRatio))
                throw new Exception("Quant Ratio not in QS.");
            //Update all the dropdowns silently:
            tstripMassListDropdown.SelectedIndexChanged -= tstripMassListDropdown_SelectedIndexChanged;
            // The dropdown handlers are detached so that setting SelectedIndex below does not run
            // them, even when this method is reached outside UpdateGUI.
            tstripUPbRatiosDropdown.SelectedIndexChanged -= tstripUPbRatiosDropdown_SelectedIndexChanged;
            tstripQuantRatioListDropdown.SelectedIndexChanged -= tstripQuantRatioListDropdown_SelectedIndexChanged;

            //Remove the event handlers, then reset the selected mass. Not sure if there's a better way:
            massList1.MassSelectionChanged -= massList1_SingleMassSelectionChanged;
            olvUPb_RatioList.SelectionChanged -= olvUPb_RatioList_SelectionChanged;
            olvQuantRatioList.SelectionChanged -= olvQuantRatio_RatioList_SelectionChanged;

            // A null selection clears the dropdown with -1. Otherwise the index in ListOfMasses
            // equals the item index, because UpdateMassRatioDropDowns adds items in the same
            // order.
            if (CurrentlySelectedMass == null) tstripMassListDropdown.SelectedIndex = -1;
            else tstripMassListDropdown.SelectedIndex = WorkingProject.ProjectData.ListOfMasses.IndexOf(CurrentlySelectedMass);

            // The ratio dropdowns were filled from the same Get methods in the same order, so the
            // list index is also the item index.
            if (CurrentlySelectedUPbRatio == null) tstripUPbRatiosDropdown.SelectedIndex = -1;
            else tstripUPbRatiosDropdown.SelectedIndex = GetUPbRatioList().IndexOf(CurrentlySelectedUPbRatio);

            if (CurrentlySelectedQuantRatio == null) tstripQuantRatioListDropdown.SelectedIndex = -1;
            else tstripQuantRatioListDropdown.SelectedIndex = GetQuantRatiosList().IndexOf(CurrentlySelectedQuantRatio);

            //On a single mass selection (lclick on tree), the mass list will fire off an event that causes weird loops.
            //I'm sure there's a better way to fix this than what I've done here:
            massList1.SelectMass(CurrentlySelectedMass);
            // The ratio lists were filled by SetObjects from the same Get methods, so the same
            // index selects the matching row. A null selection clears the list.
            if (CurrentlySelectedUPbRatio == null) olvUPb_RatioList.SelectedObject = null;
            else olvUPb_RatioList.SelectedIndex = GetUPbRatioList().IndexOf(CurrentlySelectedUPbRatio);
            if (CurrentlySelectedQuantRatio == null) olvQuantRatioList.SelectedObject = null;
            else olvQuantRatioList.SelectedIndex = GetQuantRatiosList().IndexOf(CurrentlySelectedQuantRatio);
            // The list handlers are reattached before the dropdown handlers, and all six are back
            // before returning.
            massList1.MassSelectionChanged += massList1_SingleMassSelectionChanged;
            olvUPb_RatioList.SelectionChanged += olvUPb_RatioList_SelectionChanged;
            olvQuantRatioList.SelectionChanged += olvQuantRatio_RatioList_SelectionChanged;

            tstripMassListDropdown.SelectedIndexChanged += tstripMassListDropdown_SelectedIndexChanged;
            tstripUPbRatiosDropdown.SelectedIndexChanged += tstripUPbRatiosDropdown_SelectedIndexChanged;
            tstripQuantRatioListDropdown.SelectedIndexChanged += tstripQuantRatioListDropdown_SelectedIndexChanged;
        }

        private void UpdateMassAndRatioLists()
        {
            // Detached so that syncing the mass list and replacing list rows does not feed back
            // into the selection fields.
            massList1.MassSelectionChanged -= massList1_SingleMassSelectionChanged;
            olvUPb_RatioList.SelectionChanged -= olvUPb_RatioList_SelectionChanged;
            olvQuantRatioList.SelectionChanged -= olvQuantRatio_RatioList_SelectionChanged;

            //Sync mass list:
            massList1.SelectMass(CurrentlySelectedMass);

            //Fill ratioList:
            olvUPb_RatioList.SetObjects(GetUPbRatioList());
            // SetObjects replaces the rows with new objects, and setting SelectedObject to the
            // stored row depends on RatioLaserParamsRow equality to reselect it.
            olvUPb_RatioList.SelectedObject = CurrentlySelectedUPbRatio;

            olvQuantRatioList.SetObjects(GetQuantRatiosList());
            olvQuantRatioList.SelectedObject = CurrentlySelectedQuantRatio;

            massList1.MassSelectionChanged += massList1_SingleMassSelectionChanged;
            olvUPb_RatioList.SelectionChanged += olvUPb_RatioList_SelectionChanged;
            olvQuantRatioList.SelectionChanged += olvQuantRatio_RatioList_SelectionChanged;
        }

        private void UpdateMassRatioDropDowns()
        {
            // Handlers come off before Items.Clear, because clearing a combo box resets its
            // selection and would otherwise fire SelectedIndexChanged.
            tstripMassListDropdown.SelectedIndexChanged -= tstripMassListDropdown_SelectedIndexChanged;
            tstripUPbRatiosDropdown.SelectedIndexChanged -= tstripUPbRatiosDropdown_SelectedIndexChanged;
            tstripQuantRatioListDropdown.SelectedIndexChanged -= tstripQuantRatioListDropdown_SelectedIndexChanged;
            tstripMassListDropdown.Items.Clear();
            // Items are rebuilt from scratch on each refresh, one string per project mass in
            // ListOfMasses order. This order lets index-based lookups work in the handlers and in
            // SetCurrentlySelectedItemsOnDropDownsAndLists.
            foreach (Isotope iso in WorkingProject.ProjectData.ListOfMasses)
                tstripMassListDropdown.Items.Add(iso.ToString());

            var upbList = GetUPbRatioList();
            tstripUPbRatiosDropdown.Items.Clear();
            foreach (var ratioRow in upbList)
            {
                // Each item text is the ratio name, followed by " - " and the compact laser-params
                // string when that string is non-empty.
                string d = ratioRow.aRadiogenicRatio.Name;
                string LPStr = ratioRow.Params.ToCompactString();
                if (!string.IsNullOrEmpty(LPStr)) d += " - " + LPStr;
                tstripUPbRatiosDropdown.Items.Add(d);
            }

            var quantList = GetQuantRatiosList();
            tstripQuantRatioListDropdown.Items.Clear();
            foreach (var ratioRow in quantList)
            {
                // Same item format as the UPb dropdown, using the mass ratio text as the name.
                string d = ratioRow.aQuantRatio.MassRatio.ToString();
                string LPStr = ratioRow.Params.ToCompactString();
                if (!string.IsNullOrEmpty(LPStr)) d += " - " + LPStr;
                tstripQuantRatioListDropdown.Items.Add(d);
            }

            tstripMassListDropdown.SelectedIndexChanged += tstripMassListDropdown_SelectedIndexChanged;
            tstripUPbRatiosDropdown.SelectedIndexChanged += tstripUPbRatiosDropdown_SelectedIndexChanged;
            tstripQuantRatioListDropdown.SelectedIndexChanged += tstripQuantRatioListDropdown_SelectedIndexChanged;
        }

        /// <summary>
        /// Builds one row for each laser-params value that GetUniqueLaserParams returns for each
        /// available and enabled UPb ratio of the current QS. The search covers
        /// calibration-standard samples of that ratio's SRM within the working time spans, under
        /// the QS's params mask for that ratio. A ratio with no matching samples gives no row, so
        /// it is missing from both the list and the dropdown.
        /// </summary>
        private List<RatioLaserParamsRow> GetUPbRatioList()
        {
            // This profile option is only handed to each row, which takes it together with the
            // ratio, params and mask.
            bool useBackward = WorkingProject.CurrentWorkingProfile.Options.GetOption("Profile.UseBackwardFormatForIsotopes").BooleanValue;
            List<RatioLaserParamsRow> retVal = new List<RatioLaserParamsRow>();

            if (quantSetupChooser1.GetCurrentQS() != null)
                foreach (var ratio in quantSetupChooser1.GetCurrentQS().UPbDatingOptions.GetRatiosToQuantify())
                {
                    // Ratios that are unavailable or disabled in the QS are left out.
                    if (!ratio.Available || !ratio.Enabled) continue;

                    LADRlib.LogBook.LaserParamsMask laserMask = quantSetupChooser1.GetCurrentQS().GetCalibrationsParamsMask(ratio.GetRatioResultKey());
                    var laserParamsTest = WorkingProject.LogBookLedger.GetUniqueLaserParams(new List<SampleType>() { SampleType.CalibrationStandard }, laserMask, new List<String>() { ratio.SRMName }, WorkingProject.Calibrations.WorkingTimeSpans);
                    foreach (var lp in laserParamsTest)
                    {
                        RatioLaserParamsRow newRow = new RatioLaserParamsRow(ratio, lp, laserMask, useBackward);
                        retVal.Add(newRow);
                    }
                }

            return retVal;
        }
        /// <summary>
        /// Mirrors GetUPbRatioList for the QS's quantified ratios. It has no Available/Enabled
        /// filter and searches samples of all of the ratio's SRMs instead of a single SRM name.
        /// </summary>
        private List<RatioLaserParamsRow> GetQuantRatiosList()
        {
            bool useBackward = WorkingProject.CurrentWorkingProfile.Options.GetOption("Profile.UseBackwardFormatForIsotopes").BooleanValue;
            List<RatioLaserParamsRow> retVal = new List<RatioLaserParamsRow>();

            if (quantSetupChooser1.GetCurrentQS() != null)
                foreach (var ratio in quantSetupChooser1.GetCurrentQS().RatiosToQuantify.Ratios)
                {
                    LADRlib.LogBook.LaserParamsMask laserMask = quantSetupChooser1.GetCurrentQS().GetCalibrationsParamsMask(ratio.GetRatioResultKey());
                    var laserParamsTest = WorkingProject.LogBookLedger.GetUniqueLaserParams(new List<SampleType>() { SampleType.CalibrationStandard }, laserMask, ratio.StandardReferenceMaterials, WorkingProject.Calibrations.WorkingTimeSpans);
                    foreach (var lp in laserParamsTest)
                    {
                        RatioLaserParamsRow newRow = new RatioLaserParamsRow(ratio, lp, laserMask, useBackward);
                        retVal.Add(newRow);
                    }
                }
            return retVal;
        }

        /// <summary>
        /// Holds one swatch per numerator/denominator colour pair. It is kept between calls so an
        /// unchanged set of colours is not redrawn, and it is the list given to olvUPb_RatioList.
        /// </summary>
        private ImageList _RatioImageList = null;
        /// <summary>
        /// Draws a 16x16 two-colour swatch for each distinct colour pair across the UPb ratios of
        /// every QS in the project. The key format matches the ImageGetter set in the constructor.
        /// </summary>
        private void CreateColourSwatchImageListForRatioList()
        {
            // Without a project or a profile, the list is dropped and the ratio list shows no
            // swatches.
            if (WorkingProject == null)
            {
                _RatioImageList = null;
                olvUPb_RatioList.SmallImageList = null;
                return;
            }

            if (WorkingProfile == null)
            {
                _RatioImageList = null;
                olvUPb_RatioList.SmallImageList = null;
                return;
            }

            // Takes ratios from all quant setups, not only the current one, so switching QS needs
            // no rebuild.
            var ratios = WorkingProject.QuantificationSetups.GetAllUPbRatios();

            //Skip re-creating the colours if they already exist:
            if (_RatioImageList != null)
            {
                // Reuse check. For example, three ratios where two share colours give two keys. If
                // both keys are present, the old list is kept; if any key is missing, the whole
                // list is rebuilt.
                bool allInTheList = true;
                foreach (var ratio in ratios)
                {
                    LADRlib.Plotting.PlotProperties plotPropsTop = WorkingProject.MassPlottingParams.GetPlotProperties(ratio.Ratio.Mass1);
                    LADRlib.Plotting.PlotProperties plotPropsBottom = WorkingProject.MassPlottingParams.GetPlotProperties(ratio.Ratio.Mass2);
                    string nameKey = plotPropsTop.DisplayColour.ToString() + plotPropsBottom.DisplayColour.ToString();
                    if (!_RatioImageList.Images.ContainsKey(nameKey))
                    {
                        allInTheList = false;
                        break;
                    }
                }
                if (allInTheList) return;
            }

            //Dispose old stuff:
            if (olvUPb_RatioList.SmallImageList != null)
            {
                // The list is detached from the control and disposed before a replacement is made,
                // so the old images are released.
                olvUPb_RatioList.SmallImageList.Dispose();
                olvUPb_RatioList.SmallImageList = null;
            }
            if (_RatioImageList != null)
            {
                _RatioImageList.Dispose();
                _RatioImageList = null;
            }

            //Create new stuff:
            _RatioImageList = new ImageList();
            _RatioImageList.ImageSize = new Size(16, 16);
            _RatioImageList.ColorDepth = ColorDepth.Depth32Bit;
            foreach (var ratio in ratios)
            {
                LADRlib.Plotting.PlotProperties plotPropsTop = WorkingProject.MassPlottingParams.GetPlotProperties(ratio.Ratio.Mass1);
                LADRlib.Plotting.PlotProperties plotPropsBottom = WorkingProject.MassPlottingParams.GetPlotProperties(ratio.Ratio.Mass2);
                string nameKey = plotPropsTop.DisplayColour.ToString() + plotPropsBottom.DisplayColour.ToString();
                // Ratios whose masses share the same colour pair share one swatch, because each
                // key is added only once.
                if (!_RatioImageList.Images.ContainsKey(nameKey))
                {
                    Image im = Swatches.ColourSwatch(plotPropsTop.DisplayColour.ToNativeObject(), plotPropsBottom.DisplayColour.ToNativeObject(), _RatioImageList.ImageSize.Width, _RatioImageList.ImageSize.Height);
                    _RatioImageList.Images.Add(nameKey, im);
                }
            }
            // Any exception from assigning the list is caught and dropped, which leaves the rows
            // without swatches.
            try
            {
                olvUPb_RatioList.SmallImageList = _RatioImageList;
            }
            catch
            { }

        }
        #endregion

        /// <summary>
        /// Starts on the summary view. It is switched by the Summary and Mass buttons and read by
        /// UpdateGUI to pick the chart mode and the toolbar states.
        /// </summary>
        private ChartCalibrationViewStyle ViewStyle = ChartCalibrationViewStyle.MultiMassCalibrationSummary;
        void simpleDataChart1_NewMassesHiLighted(object sender, MassSelectionChangedEventArgs e)
        {
            // The first highlighted mass becomes the selection; null or empty clears it. Unlike
            // the mass-list handler, this always refreshes, with no change check.
            if (e.CurrentlyHiLightedMasses != null && e.CurrentlyHiLightedMasses.Count > 0)
                CurrentlySelectedMass = e.CurrentlyHiLightedMasses[0];
            else
                CurrentlySelectedMass = null;
            UpdateGUI();
        }

        /// <summary>
        /// Ratio rows belong to the lists of the previous QS. If they were kept,
        /// SetCurrentlySelectedItemsOnDropDownsAndLists would throw on them. The mass is kept
        /// because masses come from the project, not the QS.
        /// </summary>
        private void QuantSetupChooser1_NewQS(object sender, EventArgs e)
        {
            //Anything with selections is invalid on new quant setup:
            CurrentlySelectedQuantRatio = null;
            CurrentlySelectedUPbRatio = null;
            UpdateGUI();
        }

        void simpleDataChart1_WasEdited(object sender, EventArgs e)
        {
            // Chart edits are reported the same way as this panel's own edits.
            OnWasEdited();
        }

        public void SaveView()
        {
            if (WorkingProject == null) return;
        }

        public void RestoreView()
        {
            if (WorkingProject == null) return;
            var TempSettings = LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings;
            UpdateGUI();
        }

        private void tsbChartView_SelectSummary(object sender, EventArgs e)
        {
            // Only the style changes; the selection is kept for when the Mass view is chosen
            // again.
            ViewStyle = ChartCalibrationViewStyle.MultiMassCalibrationSummary;
            UpdateGUI();
        }

        private void tsbChartView_SelectMass(object sender, EventArgs e)
        {
            ViewStyle = ChartCalibrationViewStyle.SingleMassMultiCalibrations;
            UpdateGUI();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations = !simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations;
            UpdateGUI();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {

        }

        private void tsbMainStrip_NextElement_Click(object sender, EventArgs e)
        {
            // Moves the selected tab's dropdown by one. Setting SelectedIndex fires that
            // dropdown's handler, which stores the new selection and calls UpdateGUI. The bound
            // check stops at the last item.
            QuantificationPurpose purp = GetQuantPurpose();
            switch (purp)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (tstripMassListDropdown.SelectedIndex < tstripMassListDropdown.Items.Count - 1)
                        tstripMassListDropdown.SelectedIndex++;
                    break;
                case QuantificationPurpose.UPbDating:
                    if (tstripUPbRatiosDropdown.SelectedIndex < tstripUPbRatiosDropdown.Items.Count - 1)
                        tstripUPbRatiosDropdown.SelectedIndex++;
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (tstripQuantRatioListDropdown.SelectedIndex < tstripQuantRatioListDropdown.Items.Count - 1)
                        tstripQuantRatioListDropdown.SelectedIndex++;
                    break;
                default:
                    break;
            }
        }

        private void tsbMainStrip_PrevElement_Click(object sender, EventArgs e)
        {
            // Same as Next in reverse; at index 0 or -1 nothing happens.
            QuantificationPurpose purp = GetQuantPurpose();
            switch (purp)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (tstripMassListDropdown.SelectedIndex > 0)
                        tstripMassListDropdown.SelectedIndex--;
                    break;
                case QuantificationPurpose.UPbDating:
                    if (tstripUPbRatiosDropdown.SelectedIndex > 0)
                        tstripUPbRatiosDropdown.SelectedIndex--;
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (tstripQuantRatioListDropdown.SelectedIndex > 0)
                        tstripQuantRatioListDropdown.SelectedIndex--;
                    break;
                default:
                    break;
            }
        }

        private void massList1_SingleMassSelectionChanged(object sender, MassSelectionChangedEventArgs e)
        {
            // Ignores changes made by UpdateGUI itself.
            if (UPDATING_GUI) return;

            Isotope mass = CurrentlySelectedMass;
            // Only a single highlighted mass counts as a selection. Two or more, or none, clear
            // it, so the summary then covers all masses.
            if (e.CurrentlyHiLightedMasses.Count == 1)
                CurrentlySelectedMass = e.CurrentlyHiLightedMasses[0];
            else
                CurrentlySelectedMass = null;
            // The refresh runs only when the selection really changed, as compared by !=, so
            // repeated events for the same mass cost nothing.
            if (CurrentlySelectedMass != mass) UpdateGUI();
        }

        /// <summary>
        /// These next three all select a mass or ratio in ALL of the objects, including the dropdown.
        /// This is a little weird, but deemed convenient way to sync them when user messes around instead of using new/prev.
        /// </summary>
        private void tstripMassListDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores index changes made during a refresh.
            if (UPDATING_GUI) return;
            Isotope mass = CurrentlySelectedMass;
            // The index maps straight into ListOfMasses, because the items were added in that
            // order. An index of -1 or one past the end clears the selection.
            if (tstripMassListDropdown.SelectedIndex >= 0 && tstripMassListDropdown.SelectedIndex < WorkingProject.ProjectData.ListOfMasses.Count)
                CurrentlySelectedMass = WorkingProject.ProjectData.ListOfMasses[tstripMassListDropdown.SelectedIndex];
            else CurrentlySelectedMass = null;
            if (CurrentlySelectedMass != mass) UpdateGUI();
        }
        private void tstripUPbRatiosDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UPDATING_GUI) return;
            RatioLaserParamsRow ratio = CurrentlySelectedUPbRatio;
            // The list is rebuilt to turn the index into a row. The index is valid only while the
            // QS ratios and logbook have not changed since the dropdown was filled.
            var ratioRows = GetUPbRatioList();
            if (tstripUPbRatiosDropdown.SelectedIndex >= 0 && tstripUPbRatiosDropdown.SelectedIndex < ratioRows.Count)
                CurrentlySelectedUPbRatio = ratioRows[tstripUPbRatiosDropdown.SelectedIndex];
            else CurrentlySelectedUPbRatio = null;
            if (ratio != CurrentlySelectedUPbRatio) UpdateGUI();
        }

        private void tstripQuantRatioListDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UPDATING_GUI) return;
            RatioLaserParamsRow ratio = CurrentlySelectedQuantRatio;
            // Same index-to-row mapping as the UPb dropdown, over GetQuantRatiosList.
            var ratioRows = GetQuantRatiosList();
            if (tstripQuantRatioListDropdown.SelectedIndex >= 0 && tstripQuantRatioListDropdown.SelectedIndex < ratioRows.Count)
                CurrentlySelectedQuantRatio = ratioRows[tstripQuantRatioListDropdown.SelectedIndex];
            else CurrentlySelectedQuantRatio = null;
            if (ratio != CurrentlySelectedQuantRatio) UpdateGUI();
        }

        private void tsbMassCurve_Auto_Click(object sender, EventArgs e)
        {
            MakeAutoCurves();
        }

        private void tsbMassCurve_Linear_Click(object sender, EventArgs e)
        {
            // Linear is sent as polynomial order 1.
            MakePolyCurve(1);
        }

        private void tsbMassCurve_Constant_Click(object sender, EventArgs e)
        {
            // Constant is sent as polynomial order 0.
            MakePolyCurve(0);
        }

        private void tsbMassCurve_Separate_Click(object sender, EventArgs e)
        {
            MakeSeparateCurves();
        }

        private void MakePolyCurve_Click(object sender, EventArgs e)
        {
            // Each Poly menu item carries its order in Tag as a string from "2" to "8". A missing
            // or non-string tag, or one that does not parse, does nothing.
            var sendBtn = sender as ToolStripDropDownItem;
            if (sendBtn.Tag == null) return;
            if (!(sendBtn.Tag is string)) return;
            int POLYORDER = 0;
            if (Parsing.TryParseInt((string)sendBtn.Tag, out POLYORDER))
                MakePolyCurve(POLYORDER);
        }

        /// <summary>
        /// Adds every suitable working time span to each calibration of the current selection. It
        /// then clears this key's exclusion periods and rebuilds separate-interval curves when
        /// needed.
        /// </summary>
        private void SelectAllTimeperiods_Click(object sender, EventArgs e)
        {
            // Without a selected key or a current QS there is nothing to add periods to.
            if (CurrentlySelectedMassRatioKey == null) return;
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            bool canDoSeparate = true;
            bool RegenerateSeparate = false;
            foreach (var cal in WorkingProject.Calibrations.GetCalibrationsForRatio(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey, CurrentlySelectedLaserParams, CurrentlySelectedLaserParamsMask))
            {
                // A calibration that does not allow picking time periods marks the set to be
                // rebuilt as separate-interval curves after the loop. Its periods are still added
                // below.
                if (!cal.AllowTimeperiodSelection)
                {
                    if (!canDoSeparate) continue;
                    RegenerateSeparate = true;
                }

                //For each available time period, add it's range IF it wasn't added already by the user:
                for(int i = 0;i < WorkingProject.Calibrations.WorkingTimeSpans.Count;i++)
                {
                    // Spans already present are skipped, so periods are never added twice.
                    if (!cal.IntegrationPeriods.Contains(WorkingProject.Calibrations.WorkingTimeSpans[i]))
                    {
                        LogBookEntry EntryForPeriod = WorkingProject.LogBookLedger.GetContainingSample(WorkingProject.Calibrations.WorkingTimeSpans[i]);
                        // A span is added only if all three hold: the sample containing it is a
                        // calibration standard, that sample's SRM equals the calibration's SRM,
                        // and the span lies in the calibration's time validity. A span inside a
                        // sample of another SRM is skipped.
                        if (EntryForPeriod.LogBookEntryType.IsA(SampleType.CalibrationStandard) && (cal.StandardReferenceMaterial == EntryForPeriod.SRMName) && cal.TimeValidity.ValidForTimePeriod(WorkingProject.Calibrations.WorkingTimeSpans[i]))
                            cal.AddIntegrationPeriod(WorkingProject.Calibrations.WorkingTimeSpans[i]);
                    }
                }
            }
            // Exclusions for this QS and key are cleared so the periods just added are not hidden
            // again.
            WorkingProject.Calibrations.ExclusionPeriods.Clear(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey);
            if (RegenerateSeparate)
            {
                string errorString = "";
                bool success = false;
                // The rebuild call differs by tab. The trace tab passes the selected mass; the
                // ratio tabs pass the selected row's ratio, all with the current laser params.
                switch (GetQuantPurpose())
                {
                    case QuantificationPurpose.TraceElementAnalysis:
                        success = WorkingProject.CreateSeparateCalibrationCurves_Traces(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMass, CurrentlySelectedLaserParams, true, out errorString);
                        break;
                    case QuantificationPurpose.UPbDating:
                        success = WorkingProject.CreateSeparateCalibrationCurves_UPb(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedUPbRatio.aRadiogenicRatio, CurrentlySelectedLaserParams, true, out errorString);
                        break;
                    case QuantificationPurpose.QuantifiedRatios:
                        success = WorkingProject.CreateSeparateCalibrationCurves_QuantRatios(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedQuantRatio.aQuantRatio, CurrentlySelectedLaserParams, true, out errorString);
                        break;
                    default:
                        break;
                }
                // A failed rebuild does not stop the edit; it is written to the system log as a
                // warning.
                if (!success)
                    LADRlib.LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Unable to regenerate separate calibration curves for " + CurrentlySelectedMassRatioKey.ToString() + ". Error:" + errorString);
            }

            OnWasEdited();
        }

        private void tslMassList_ShowAllMasses_Click(object sender, EventArgs e)
        {
            // Clearing the mass puts the trace summary back on all masses and hides the mass
            // label.
            CurrentlySelectedMass = null;
            UpdateGUI();
        }
        #region Calibration Types Generation

        /// <summary>
        /// Auto Curve Start Point
        /// </summary>
        private void MakeAutoCurves()
        {
            // Each branch below needs a current QS and a selection for the selected tab; otherwise
            // it returns without logging or raising WasEdited.
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            // A profile option decides whether this key's exclusion periods are cleared before the
            // automatic curve is built. This happens before the per-tab selection checks.
            if (WorkingProject.CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.ReselectAllTimePeriodsOnSingleMassAuto").BooleanValue)
                WorkingProject.Calibrations.ExclusionPeriods.Clear(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey);
            string ErrorMessage = "";
            QuantificationPurpose purp = GetQuantPurpose();
            switch (purp)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (CurrentlySelectedMass == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ":Set trace element calibration curve to Auto: " + CurrentlySelectedMass.ToString(), false, false);
                    // The trace tab passes CurrentlySelectedLaserParams, which is always empty for
                    // traces.
                    WorkingProject.CreateAutoCalibration_Traces(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMass, CurrentlySelectedLaserParams, true, out ErrorMessage);
                    break;
                case QuantificationPurpose.UPbDating:
                    if (CurrentlySelectedUPbRatio == null) return;
                    // The selected ratio is wrapped in a one-item list, so the loop runs once,
                    // logging and then creating the curve for that ratio with its row's laser
                    // params.
                    List<RadiogenicRatio> ratios = new List<RadiogenicRatio>(new RadiogenicRatio[] { CurrentlySelectedUPbRatio.aRadiogenicRatio });
                    foreach (var ratio in ratios)
                    {
                        WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set UPb calibration curve to auto: " + ratio.ToString());
                        WorkingProject.CreateAutoCalibration_UPb(quantSetupChooser1.GetCurrentQS(), ratio, CurrentlySelectedLaserParams, true, out ErrorMessage);
                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (CurrentlySelectedQuantRatio == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set quant ratio calibration curve to auto: " + CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.ToString());
                    WorkingProject.CreateAutoCalibration_QuantRatio(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedQuantRatio.aQuantRatio, CurrentlySelectedLaserParams, true, out ErrorMessage);
                    break;
                default:
                    break;
            }
            // Any error text from the creation call goes to the action log as a warning.
            // OnWasEdited still runs, so the panel shows whatever was created.
            if (!string.IsNullOrEmpty(ErrorMessage))
                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, ErrorMessage);

            OnWasEdited();
        }
        /// <summary>
        /// Separate-intervals curve Start Point
        /// </summary>
        private void MakeSeparateCurves()
        {
            // Same pattern as MakeAutoCurves, without clearing exclusion periods: a per-tab
            // selection check, an action-log entry, the creation call, then a warning if it
            // failed.
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            string ErrorMessage = "";
            QuantificationPurpose purp = GetQuantPurpose();
            switch (purp)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (CurrentlySelectedMass == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set trace element calibration curve to separate segments: " + CurrentlySelectedMass.ToString());
                    // Empty laser params are passed for traces, the same value
                    // CurrentlySelectedLaserParams gives on this tab.
                    WorkingProject.CreateSeparateCalibrationCurves_Traces(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMass, new LaserParams(), true, out ErrorMessage);
                    break;
                case QuantificationPurpose.UPbDating:
                    if (CurrentlySelectedUPbRatio == null) return;
                    List<RadiogenicRatio> ratios = new List<RadiogenicRatio>(new RadiogenicRatio[] { CurrentlySelectedUPbRatio.aRadiogenicRatio });
                    foreach (var ratio in ratios)
                    {
                        WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set UPb calibration curve to separate segments: " + ratio.ToString());
                        // The ratio tabs pass the selected row's own params, so only calibrations
                        // for that laser setting are replaced.
                        WorkingProject.CreateSeparateCalibrationCurves_UPb(quantSetupChooser1.GetCurrentQS(), ratio, CurrentlySelectedUPbRatio.Params, true, out ErrorMessage);
                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (CurrentlySelectedQuantRatio == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set quant ratio calibration curve to separate segments: " + CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.ToString());
                    WorkingProject.CreateSeparateCalibrationCurves_QuantRatios(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedQuantRatio.aQuantRatio, CurrentlySelectedQuantRatio.Params, true, out ErrorMessage);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(ErrorMessage))
                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, ErrorMessage);

            OnWasEdited();
        }
        /// <summary>
        /// Generate Polynomial Curves
        /// </summary>
        /// <param name="order"></param>
        private void MakePolyCurve(int order)
        {
            // The order is clamped to 0..8: -1 becomes 0 and 12 becomes 8. Order 0 is the Constant
            // button and 1 the Linear button.
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            if (order < 0) order = 0;
            if (order > 8) order = 8;
            string ErrorMessage = "";
            QuantificationPurpose purp = GetQuantPurpose();
            switch (purp)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (CurrentlySelectedMass == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set trace element calibration curve to poly order " + order + ": " + CurrentlySelectedMass.ToString());
                    // The trace tab uses empty laser params; the ratio branches use the selected
                    // row's params.
                    WorkingProject.CreatePolyCalibration_Traces(order, quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMass, new LaserParams(), true, out ErrorMessage);
                    break;
                case QuantificationPurpose.UPbDating:
                    if (CurrentlySelectedUPbRatio == null) return;
                    List<RadiogenicRatio> ratios = new List<RadiogenicRatio>(new RadiogenicRatio[] { CurrentlySelectedUPbRatio.aRadiogenicRatio });
                    foreach (var ratio in ratios)
                    {
                        WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set UPb calibration curve to poly order " + order + ": " + ratio.ToString());
                        WorkingProject.CreatePolyCalibration_UPb(order, quantSetupChooser1.GetCurrentQS(), ratio, CurrentlySelectedUPbRatio.Params, true, out ErrorMessage);
                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (CurrentlySelectedQuantRatio == null) return;
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, quantSetupChooser1.GetCurrentQS().UniqueName + ": Set quant ratio calibration curve to poly order " + order + ": " + CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.ToString());
                    WorkingProject.CreatePolyCalibration_QuantRatios(order, quantSetupChooser1.GetCurrentQS(), CurrentlySelectedQuantRatio.aQuantRatio, CurrentlySelectedQuantRatio.Params, true, out ErrorMessage);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(ErrorMessage))
                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, ErrorMessage);

            OnWasEdited();
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new tab changes GetQuantPurpose, so the refresh swaps the visible dropdown,
            // labels, chart data and the make-all button state.
            UpdateGUI();
        }

        private void olvUPb_RatioList_SelectionChanged(object sender, EventArgs e)
        {
            // This handler has no UPDATING_GUI check. It relies on being detached while UpdateGUI
            // sets the selection by code.
            RatioLaserParamsRow origVal = CurrentlySelectedUPbRatio;
            RatioLaserParamsRow newSelection = null;
            if (olvUPb_RatioList.SelectedObject != null)
                newSelection = ((RatioLaserParamsRow)olvUPb_RatioList.SelectedObject);

            // Deselecting the row stores null, which the refresh shows as no UPb ratio selected.
            CurrentlySelectedUPbRatio = newSelection;
            if (origVal != CurrentlySelectedUPbRatio) UpdateGUI();
        }
        private void olvQuantRatio_RatioList_SelectionChanged(object sender, EventArgs e)
        {
            // Mirrors the UPb list handler for the quant-ratio list.
            RatioLaserParamsRow origVal = CurrentlySelectedQuantRatio;
            RatioLaserParamsRow newSelection = null;
            if (olvQuantRatioList.SelectedObject != null)
                newSelection = ((RatioLaserParamsRow)olvQuantRatioList.SelectedObject);

            CurrentlySelectedQuantRatio = newSelection;
            if (origVal != CurrentlySelectedQuantRatio) UpdateGUI();
        }

        /// <summary>
        /// Each purpose keeps its own selection, so returning to a tab restores what was last
        /// chosen there. Any caller that sets these directly should then call UpdateGUI.
        /// </summary>
        public LADRlib.Chem.Isotope CurrentlySelectedMass = null;
        public RatioLaserParamsRow CurrentlySelectedUPbRatio = null;
        public RatioLaserParamsRow CurrentlySelectedQuantRatio = null;

        /// <summary>
        /// Built fresh on every read from the selected tab's selection. It is null when that tab
        /// has nothing selected, and it throws through GetQuantPurpose when no known tab is
        /// selected.
        /// </summary>
        public MassRatioResultKey CurrentlySelectedMassRatioKey
        {
            get
            {
                QuantificationPurpose purp = GetQuantPurpose();
                switch (purp)
                {
                    case QuantificationPurpose.TraceElementAnalysis:
                        if (CurrentlySelectedMass == null) return null;
                        else return new MassRatioResultKey(CurrentlySelectedMass);
                    case QuantificationPurpose.UPbDating:
                        if (CurrentlySelectedUPbRatio == null) return null;
                        else return new MassRatioResultKey(CurrentlySelectedUPbRatio.aRadiogenicRatio);
                    case QuantificationPurpose.QuantifiedRatios:
                        if (CurrentlySelectedQuantRatio == null) return null;
                        else return new MassRatioResultKey(CurrentlySelectedQuantRatio.aQuantRatio);
                    default:
                        throw new Exception("Unsupported quant purpose.");
                }
            }
        }

        /// <summary>
        /// Traces always get empty params. The ratio tabs get the selected row's params, or empty
        /// params when nothing is selected.
        /// </summary>
        public LaserParams CurrentlySelectedLaserParams
        {
            get
            {
                QuantificationPurpose purp = GetQuantPurpose();
                switch (purp)
                {
                    case QuantificationPurpose.TraceElementAnalysis:
                        return new LaserParams();
                    case QuantificationPurpose.UPbDating:
                        if (CurrentlySelectedUPbRatio == null) return new LaserParams();
                        else return CurrentlySelectedUPbRatio.Params;
                    case QuantificationPurpose.QuantifiedRatios:
                        if (CurrentlySelectedQuantRatio == null) return new LaserParams();
                        else return CurrentlySelectedQuantRatio.Params;
                    default:
                        throw new Exception("Unsupported quant purpose.");
                }
            }
        }
        /// <summary>
        /// Traces, and ratio tabs with nothing selected, get a mask built with
        /// LaserParamsMaskMatching.None. Otherwise the row's own mask is returned.
        /// </summary>
        public LaserParamsMask CurrentlySelectedLaserParamsMask
        {
            get
            {
                QuantificationPurpose purp = GetQuantPurpose();
                switch (purp)
                {
                    case QuantificationPurpose.TraceElementAnalysis:
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    case QuantificationPurpose.UPbDating:
                        if (CurrentlySelectedUPbRatio == null) return new LaserParamsMask(LaserParamsMaskMatching.None);
                        else return CurrentlySelectedUPbRatio.ParamsMask;
                    case QuantificationPurpose.QuantifiedRatios:
                        if (CurrentlySelectedQuantRatio == null) return new LaserParamsMask(LaserParamsMaskMatching.None);
                        else return CurrentlySelectedQuantRatio.ParamsMask;
                    default:
                        throw new Exception("Unsupported quant purpose.");
                }
            }
        }

        /// <summary>
        /// Copies the calibrations of the current selection onto every other mass or ratio in the
        /// selected tab that uses the same SRMs. Each target's existing calibrations are replaced.
        /// Matches and non-matches are counted for the closing pop-up.
        /// </summary>
        private void MakeAllListCurrent_Click(object sender, EventArgs e)
        {
            if (quantSetupChooser1.GetCurrentQS() == null) return;
            int countClone = 0;
            int countNotCloned = 0;
            string elementType = "";
            string massOrRatioName = "";
            string srmName = "";
            var assessedCalibs = WorkingProject.Calibrations.GetCalibrationsForRatio(quantSetupChooser1.GetCurrentQS(), CurrentlySelectedMassRatioKey, CurrentlySelectedLaserParams, CurrentlySelectedLaserParamsMask);
            // With no calibrations for the current selection there is nothing to copy, so it
            // returns with no pop-up and no WasEdited.
            if (assessedCalibs.Count <= 0) return;
            switch (GetQuantPurpose())
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (CurrentlySelectedMass == null) return;
                    // Both SRM lists are sorted before SequenceEqual, so order does not matter:
                    // ["B","A"] matches ["A","B"]. An extra or missing SRM counts the mass as
                    // skipped.
                    List<string> srmsForThisMass = quantSetupChooser1.GetCurrentQS().GetCalibrationSRMsForTraceElements(CurrentlySelectedMass);
                    srmsForThisMass.Sort();

                    elementType = "trace element";
                    massOrRatioName = CurrentlySelectedMass.ToString();
                    srmName = string.Join(",", srmsForThisMass);

                    foreach (var isotope in WorkingProject.ProjectData.ListOfMasses)
                    {
                        // The source mass is neither counted nor overwritten.
                        if (isotope.Equals(CurrentlySelectedMass)) continue;

                        var otherSRMsForThisMass = quantSetupChooser1.GetCurrentQS().GetCalibrationSRMsForTraceElements(isotope);
                        otherSRMsForThisMass.Sort();
                        if (!srmsForThisMass.SequenceEqual(otherSRMsForThisMass))
                        {
                            countNotCloned++;
                            continue;
                        }
                        countClone++;
                        // The target's current calibrations, looked up with empty params and a
                        // None mask as for the source, are removed before the clones are added.
                        // The target ends up with exactly the copied set.
                        var existingCalibs = WorkingProject.Calibrations.GetCalibrationsForRatio(quantSetupChooser1.GetCurrentQS(),
                                                                                                 new MassRatioResultKey(isotope),
                                                                                                 new LaserParams(),
                                                                                                 new LaserParamsMask(LaserParamsMaskMatching.None));
                        foreach (var c in existingCalibs)
                            WorkingProject.Calibrations.CalibrationList.Remove(c);

                        foreach (var c in assessedCalibs)
                        {
                            // Each clone has its cache cleared and is renamed "<QS> <mass> Cloned
                            // From "<source name>"". It is then pointed at the target mass, with
                            // that mass's internal standard and proxy ratio taken from the QS.
                            LADRlib.Calibration.CalibrationObject newCalibration = c.Clone();
                            newCalibration.ClearCache();
                            newCalibration.UniqueName = quantSetupChooser1.GetCurrentQS().UniqueName + " " + isotope.ToString() + " Cloned From \"" + c.UniqueName + "\"";
                            newCalibration.Mass = isotope;
                            newCalibration.InternalStandard = quantSetupChooser1.GetCurrentQS().GetInternalStandard(isotope);
                            newCalibration.Proxies = quantSetupChooser1.GetCurrentQS().GetProxyRatio(WorkingProject, newCalibration.Mass, newCalibration.InternalStandard);
                            WorkingProject.Calibrations.CalibrationList.Add(newCalibration);
                        }

                    }
                    break;
                case QuantificationPurpose.UPbDating:
                    if (CurrentlySelectedUPbRatio == null) return;
                    string SRMForRatio = CurrentlySelectedUPbRatio.aRadiogenicRatio.SRMName;

                    elementType = "UPb ratio";
                    massOrRatioName = CurrentlySelectedUPbRatio.aRadiogenicRatio.Name;
                    srmName = SRMForRatio;

                    foreach (var rowCandidate in GetUPbRatioList())
                    {
                        if (rowCandidate.Equals(CurrentlySelectedUPbRatio)) continue;

                        // UPb rows carry one SRM name, so a plain string comparison decides
                        // whether a row matches.
                        if (rowCandidate.aRadiogenicRatio.SRMName != SRMForRatio)
                        {
                            countNotCloned++;
                            continue;
                        }
                        countClone++;
                        // The target's calibrations are looked up with the target row's own params
                        // and mask, so only the matching laser setting is replaced.
                        var existingCalibs = WorkingProject.Calibrations.GetCalibrationsForRatio(quantSetupChooser1.GetCurrentQS(),
                                                                                                 new MassRatioResultKey(rowCandidate.aRadiogenicRatio),
                                                                                                 rowCandidate.Params,
                                                                                                 rowCandidate.ParamsMask);
                        foreach (var c in existingCalibs)
                            WorkingProject.Calibrations.CalibrationList.Remove(c);

                        foreach (var c in assessedCalibs)
                        {
                            LADRlib.Calibration.CalibrationObject newCalibration = c.Clone();
                            newCalibration.ClearCache();
                            newCalibration.UniqueName = quantSetupChooser1.GetCurrentQS().UniqueName + " " + rowCandidate.aRadiogenicRatio.Name + " Cloned From \"" + c.UniqueName + "\"";
                            // For ratios, the clone's Mass is the numerator and its
                            // InternalStandard the denominator, unlike traces, which take the
                            // internal standard from the QS.
                            newCalibration.Mass = rowCandidate.aRadiogenicRatio.Ratio.Mass1;
                            newCalibration.InternalStandard = rowCandidate.aRadiogenicRatio.Ratio.Mass2;
                            newCalibration.Proxies = quantSetupChooser1.GetCurrentQS().GetProxyRatio(WorkingProject, newCalibration.Mass, newCalibration.InternalStandard);
                            WorkingProject.Calibrations.CalibrationList.Add(newCalibration);
                        }

                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:

                    if (CurrentlySelectedQuantRatio == null) return;
                    List<string> SRMsForRatio = CurrentlySelectedQuantRatio.aQuantRatio.StandardReferenceMaterials;
                    SRMsForRatio.Sort();

                    elementType = "quant ratio";
                    massOrRatioName = CurrentlySelectedQuantRatio.aQuantRatio.MassRatio.ToString();
                    srmName = string.Join(",", SRMsForRatio);

                    foreach (var rowCandidate in GetQuantRatiosList())
                    {
                        if (rowCandidate.Equals(CurrentlySelectedQuantRatio)) continue;
                        List<string> otherSRMsForRatio = rowCandidate.aQuantRatio.StandardReferenceMaterials;
                        otherSRMsForRatio.Sort();
                        // Both SRM lists are compared after sorting, with the same set rule as the
                        // trace branch.
                        if (!SRMsForRatio.SequenceEqual(otherSRMsForRatio))
                        {
                            countNotCloned++;
                            continue;
                        }
                        countClone++;
                        var existingCalibs = WorkingProject.Calibrations.GetCalibrationsForRatio(quantSetupChooser1.GetCurrentQS(),
                                                                                                 new MassRatioResultKey(rowCandidate.aQuantRatio),
                                                                                                 rowCandidate.Params,
                                                                                                 rowCandidate.ParamsMask);
                        foreach (var c in existingCalibs)
                            WorkingProject.Calibrations.CalibrationList.Remove(c);

                        foreach (var c in assessedCalibs)
                        {
                            LADRlib.Calibration.CalibrationObject newCalibration = c.Clone();
                            newCalibration.ClearCache();
                            newCalibration.UniqueName = quantSetupChooser1.GetCurrentQS().UniqueName + " " + rowCandidate.aQuantRatio.MassRatio.ToString() + " Cloned From \"" + c.UniqueName + "\"";
                            newCalibration.Mass = rowCandidate.aQuantRatio.MassRatio.Mass1;
                            newCalibration.InternalStandard = rowCandidate.aQuantRatio.MassRatio.Mass2;
                            newCalibration.Proxies = quantSetupChooser1.GetCurrentQS().GetProxyRatio(WorkingProject, newCalibration.Mass, newCalibration.InternalStandard);
                            WorkingProject.Calibrations.CalibrationList.Add(newCalibration);
                        }

                    }
                    break;
                default:
                    break;
            }

            // WasEdited is raised before the pop-up, even when nothing was cloned.
            OnWasEdited();

            // Three outcomes. No clones gives a warning. Some clones with skips gives both counts:
            // for example, 7 of 10 other masses sharing the SRMs reports 7 updated and 3 skipped.
            // Clones with no skips gives a plain confirmation.
            if (countClone <= 0)
                CrossThreadDialogManager.ShowPopUp(this.FindForm(),
                                            "No " + elementType + " calibrations were updated." + Environment.NewLine + Environment.NewLine +
                                            "There may be no other " + elementType + "s present, or they use a different SRM.",
                                            quantSetupChooser1.GetCurrentQS().UniqueName + ": No Calibrations Updated",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                if (countNotCloned > 0)
                    CrossThreadDialogManager.ShowPopUp(this.FindForm(),
                                                countClone.ToString() + " other " + elementType + " calibrations have been updated to match " + massOrRatioName + "." + Environment.NewLine + Environment.NewLine +
                                                countNotCloned.ToString() + " " + elementType + " calibrations were skipped because they use SRM(s) other than \"" + srmName + "\".",
                                                quantSetupChooser1.GetCurrentQS().UniqueName + ": Some Calibrations Updated",
                                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    CrossThreadDialogManager.ShowPopUp(this.FindForm(),
                                            "All " + elementType + " calibrations have been updated to match " + massOrRatioName,
                                            quantSetupChooser1.GetCurrentQS().UniqueName + ": Calibrations Updated",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Starts the automatic defaults for all QSes after confirmation.
            SetDefaultCalibrationsAsync();
        }

        private void tsbGenerateForQS_Click(object sender, EventArgs e)
        {
            // Starts the automatic defaults for the current QS only.
            SetDefaultCalibrationsForCurrentQSAsync();
        }

        public void SetDefaultCalibrationsAsync()
        {
            // Automatic curves need working time spans, so the user is asked to create them first.
            if (WorkingProject.Calibrations.WorkingTimeSpans.Count <= 0)
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Create some timeperiods first.", "Timeperiods Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only an explicit Yes continues; any other answer leaves the calibrations untouched.
            if (CrossThreadDialogManager.ShowPopUp(this.FindForm(), "This action will replace all calibrations for all masses with the automatic defaults.\n\nAll timeperiods will be selected for all masses.\n\nAre you sure you want to do this?", "Automatic Calibrations", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            var ThisAsLorsaNorForm = this.FindForm() as LorsaNorForm;
            // The work runs through the host form's GenericAsync. An undo point is made before the
            // calibrations are replaced, and passing null asks CreateAutoCalibrations to cover
            // every QS. A failure message is shown through Invoke on the host form.
            ThisAsLorsaNorForm.GenericAsync("automatic calibrations", new Action(() =>
            {
                LADRlib.ProjectManager.CreateUndoPoint(WorkingProject);
                string ErrorMessage;
                if (!WorkingProject.CreateAutoCalibrations(null, out ErrorMessage))
                    ThisAsLorsaNorForm.Invoke(new Action(() => { MessageBox.Show(ThisAsLorsaNorForm, "Not all calibration curves were created.\n\n" + ErrorMessage, "Unable to Create All Calibration Curves", MessageBoxButtons.OK, MessageBoxIcon.Stop); }));
            }));

        }

        public void SetDefaultCalibrationsForCurrentQSAsync()
        {
            if (WorkingProject.Calibrations.WorkingTimeSpans.Count <= 0)
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Create some timeperiods first.", "Timeperiods Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The QS is captured before the dialog, so the work uses the setup that was current at
            // the click even if the chooser changes later.
            var CurrentQS = quantSetupChooser1.GetCurrentQS();
            if (CurrentQS == null) return;

            if (CrossThreadDialogManager.ShowPopUp(this.FindForm(), "This action will replace all calibrations for all masses with the automatic defaults.\n\nAll timeperiods will be selected for all masses.\n\nAre you sure you want to do this?", "Automatic Calibrations (\"" + CurrentQS.UniqueName + "\")", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            var ThisAsLorsaNorForm = this.FindForm() as LorsaNorForm;
            // Same as SetDefaultCalibrationsAsync, except that only the captured QS is passed to
            // CreateAutoCalibrations, and the task label and dialog title name that QS.
            ThisAsLorsaNorForm.GenericAsync("automatic calibrations (" + CurrentQS.UniqueName + ")", new Action(() =>
            {
                LADRlib.ProjectManager.CreateUndoPoint(WorkingProject);
                string ErrorMessage;
                if (!WorkingProject.CreateAutoCalibrations(CurrentQS, out ErrorMessage))
                    ThisAsLorsaNorForm.Invoke(new Action(() => { MessageBox.Show(ThisAsLorsaNorForm, "Not all calibration curves were created.\n\n" + ErrorMessage, "Unable to Create All Calibration Curves", MessageBoxButtons.OK, MessageBoxIcon.Stop); }));
            }));
        }
    }
}
