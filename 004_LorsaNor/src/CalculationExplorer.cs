/*
 * Shows how one quantified result was worked out, as a two-column list of labelled values and an
 * optional tree of its uncertainty. The constructor stores the project and the result object, then
 * calls InitForm. InitForm calls RefreshList, which reads the result, its quant setup, log book
 * entry and analysis, adds one row at a time to a local list, and gives the whole list to the list
 * view in a single SetObjects call. InitForm also builds the tree from the first non-null
 * uncertainty among U4, U3c, U2 and U1, then starts with the tree panel hidden. The toolbar button
 * shows and hides that panel, and UpdateGUI sets the button's checked state from the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.LogBook;
using LorsaNor.Helpers;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Processing.Overlaps;
using LorsaNor.Controls;

namespace LorsaNor
{
    public partial class CalculationExplorer : LorsaNorForm
    {
        /// <summary>
        /// A reference to the working project object
        /// </summary>
        Project WorkingProject;

        /// <summary>
        /// A reference to the results object we are exploring trying find out how it was calculated
        /// </summary>
        QuantResultObject TheResultsObject;

        /// <summary>
        /// InitializeComponent must run first because InitForm uses the list view, tree, split
        /// container and button it creates. Both fields must be set before InitForm, because
        /// RefreshList reads WorkingProject.QuantResults and every row comes from TheResultsObject.
        /// </summary>
        public CalculationExplorer(Project _WorkingProject, QuantResultObject _TheResultsObject)
        {
            InitializeComponent();
            TheResultsObject = _TheResultsObject;
            WorkingProject = _WorkingProject;
            // The list and tree are filled here, once, at construction; the Load handler adds
            // nothing, so showing the form again does not rebuild the rows.
            InitForm();
        }

        /// <summary>
        /// Builds the rows in a fixed order: top-level errors, identity of the result, values by
        /// purpose, signals, calibration, uncertainties, laser settings, error details, secondary
        /// standard correction, then overlaps. With a null result object no rows are added and the
        /// view is set to an empty list.
        /// </summary>
        private void RefreshList()
        {
            List<ValueListStatistic> TheList = new List<ValueListStatistic>();
            if (TheResultsObject != null)
            {
                LogBookEntry MyEntry = TheResultsObject.TheLogBookEntry;
                AnalysisLogEntry Analysis = TheResultsObject.TheAnalysisLogEntry;
                QuantSetup MyQuantSetup = TheResultsObject.TheQuantSetup;
                // Stays null when the result has no log book entry, and in that case the laser
                // rows further down are left out.
                LaserParams LaserParameters = null;
                if (MyEntry != null)
                {
                    LaserParameters = MyEntry.LaserParameters;
                }

                // Errors are added before any other row so they sit at the top of the list. Each
                // string gets its own row under the same label; an empty list adds no rows.
                List<string> TheTopLevelErrors = WorkingProject.QuantResults.GetTopLevelErrors(Analysis, MyQuantSetup, TheResultsObject.QuantPurpose);

                foreach (string MyTopError in TheTopLevelErrors)
                {
                    TheList.Add(new ValueListStatistic("**TOP LEVEL ERROR**", MyTopError));
                }

                // A missing log book entry gives an empty value instead of skipping the row, so
                // the "Log Book Entry" row always appears.
                TheList.Add(new ValueListStatistic("Log Book Entry", MyEntry != null ? MyEntry.SampleName : ""));
                TheList.Add(new ValueListStatistic("Analysis", Analysis.Name));
                TheList.Add(new ValueListStatistic("Quant Purpose", TheResultsObject.QuantPurpose.ToString()));

                // Adds the key of the result: a single mass for trace elements, the ratio for U-Pb
                // dating and quantified ratios. Any other purpose matches no case and adds no row
                // here.
                switch (TheResultsObject.QuantPurpose)
                {
                    case QuantificationPurpose.TraceElementAnalysis:
                        TheList.Add(new ValueListStatistic("Mass", TheResultsObject.RatioKeyLookup.Mass.ToString()));
                        break;
                    case QuantificationPurpose.UPbDating:
                        TheList.Add(new ValueListStatistic("Ratio", TheResultsObject.RatioKeyLookup.Ratio.MassRatioString));
                        // The measured ratio row is added only when it differs from the reported
                        // ratio by Equals; when they are equal, one "Ratio" row covers both.
                        if (!TheResultsObject.RatioKeyLookup.Ratio.Equals(TheResultsObject.RatioKeyLookup.MeasuredRatio))
                        {
                            TheList.Add(new ValueListStatistic("Measured Ratio", TheResultsObject.RatioKeyLookup.MeasuredRatio.MassRatioString));
                        }
                        break;
                    case QuantificationPurpose.QuantifiedRatios:
                        TheList.Add(new ValueListStatistic("Ratio", TheResultsObject.RatioKeyLookup.Ratio.MassRatioString));
                        break;
                }

                TheList.Add(new ValueListStatistic("Quant Setup", MyQuantSetup != null ? MyQuantSetup.UniqueName : ""));
                // One row per SRM name, each with the same "SRM" label; an empty collection adds
                // none. The calibration loop below follows the same pattern.
                foreach (string SRM in TheResultsObject.SRMNames)
                {
                    TheList.Add(new ValueListStatistic("SRM", SRM));
                }

                foreach (string Calibration in TheResultsObject.CalibrationNames)
                {
                    TheList.Add(new ValueListStatistic("Calibration", Calibration));
                }

                if (TheResultsObject.InternalStandardComposition != null)
                {
                    TheList.Add(new ValueListStatistic("Internal Standard Composition (wt%)", TheResultsObject.InternalStandardComposition.ToString(12, true)));
                }

                // Trace element results are shown as concentrations in wt%. The else branch uses
                // the same uncorrected getter and the three Result_ fields, but labels them as
                // ratios.
                if (TheResultsObject.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                {
                    TheList.Add(new ValueListStatistic("Concentration (wt%)", TheResultsObject.GetConcentrationWithUncertainty(UncertaintyType.U4b, 1).ToString(12, false)));                    
                    if (MyQuantSetup != null)
                    {
                        // GetInternalStandard is called with the result's mass, so this row shows
                        // the internal standard set up for that mass. The same mass is used for
                        // every GetQuantSetupUnit lookup below.
                        TheList.Add(new ValueListStatistic("Internal Standard", MyQuantSetup.GetInternalStandard(TheResultsObject.RatioKeyLookup.Mass).ToString()));
                        TheList.Add(new ValueListStatistic("Calculation Type", MyQuantSetup.QuantCalculationType.ToString()));

                        // The "Included in Total" row exists only for the NORM_IS and NORM
                        // calculation types. It reads "No" when the unit for this mass has
                        // ExcludeFromTotal set, and "Yes" otherwise.
                        if ((MyQuantSetup.QuantCalculationType == QuantCalcType.NORM_IS) || (MyQuantSetup.QuantCalculationType == QuantCalcType.NORM))
                        {
                            if (MyQuantSetup.GetQuantSetupUnit(TheResultsObject.RatioKeyLookup.Mass).ExcludeFromTotal)
                            {
                                TheList.Add(new ValueListStatistic("Included in Total", "No"));
                            }
                            else
                            {
                                TheList.Add(new ValueListStatistic("Included in Total", "Yes"));
                            }
                        }

                        // Starts empty so that the row still appears, with a blank value, when the
                        // unit for this mass has no stoichiometry compound.
                        string TheStoichiometryCompound = "";
                        ChemicalFormula TheFormula = MyQuantSetup.GetQuantSetupUnit(TheResultsObject.RatioKeyLookup.Mass).StoichiometryCompound;
                        if (TheFormula != null)
                        {
                            TheStoichiometryCompound = TheFormula.ToString();
                        }
                        TheList.Add(new ValueListStatistic("Stoichiometry Compound", TheStoichiometryCompound));
                        TheList.Add(new ValueListStatistic("Stoichiometry Ratio", MyQuantSetup.GetQuantSetupUnit(TheResultsObject.RatioKeyLookup.Mass).StoichiometryRatio.ToString("F12")));
                        TheList.Add(new ValueListStatistic("Downhole Correction", MyQuantSetup.GetQuantSetupUnit(TheResultsObject.RatioKeyLookup.Mass).DownHoleModel.ToString()));
                    }
                    TheList.Add(new ValueListStatistic("Uncorrected Concentration (wt%)", TheResultsObject.GetUncorrectedConcentrationWithUncertainty(UncertaintyType.U4b, 1).ToString(12, false)));
                    // The three uncorrected results (sweeps, ratio of means, mean ratio) are
                    // printed with fixed twelve-decimal formatting. This allows them to be
                    // compared digit by digit with the summary value above.
                    TheList.Add(new ValueListStatistic("Uncorrected Concentration - Sweeps (wt%)", TheResultsObject.Result_Sweeps.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Uncorrected Concentration - Ratio of Means (wt%)", TheResultsObject.Result_RatioOfMeans.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Uncorrected Concentration - Mean Ratio (wt%)", TheResultsObject.Result_MeanRatio.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Detection Limit (wt%)", TheResultsObject.DetectionLimit.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Uncorrected Detection Limit (wt%)", TheResultsObject.UncorrectedDetectionLimit.ToString("F12")));

                    string TheKnownComposition = "";
                    if (TheResultsObject.KnownComposition != null)
                    {
                        TheKnownComposition = TheResultsObject.KnownComposition.ToString(12, true);
                    }
                    TheList.Add(new ValueListStatistic("Known Composition (wt%)", TheKnownComposition));
                }
                else
                {
                    TheList.Add(new ValueListStatistic("Ratio", TheResultsObject.GetUncorrectedConcentrationWithUncertainty(UncertaintyType.U4b, 1).ToString(12, false)));
                    TheList.Add(new ValueListStatistic("Ratio - Sweeps", TheResultsObject.Result_Sweeps.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Ratio - Ratio of Means", TheResultsObject.Result_RatioOfMeans.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Ratio - Mean Ratio", TheResultsObject.Result_MeanRatio.ToString("F12")));
                }

                // Only U-Pb results get an age. The call passes the form's FormProfile together
                // with the U4b uncertainty type.
                if (TheResultsObject.QuantPurpose == QuantificationPurpose.UPbDating)
                {
                    TheList.Add(new ValueListStatistic("Age (Ma)", TheResultsObject.GetAgeWithUncertainty(FormProfile, UncertaintyType.U4b, 1).ToString(12, false)));
                }

                // Signal rows are added only when NDSS is present. Going by the labels, the A
                // fields belong to the mass being measured and the B fields to the normalising
                // mass, each shown as raw, gas blank and blank-subtracted counts per second. The
                // flag rows tell whether the blank-subtracted series had zeros or negatives, and
                // whether any ratio between them was invalid.
                if (TheResultsObject.NDSS != null)
                {
                    TheList.Add(new ValueListStatistic("Mass Signal (CPS)", TheResultsObject.NDSS.Mean_MassA_Signal_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Mass Gas Blank Signal (CPS)", TheResultsObject.NDSS.Mean_MassA_BG_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Mass Gas Blank-Subtracted Signal (CPS)", TheResultsObject.NDSS.Mean_MassA_FullTerm_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Normalising Mass Signal (CPS)", TheResultsObject.NDSS.Mean_MassB_Signal_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Normalising Mass Gas Blank Signal (CPS)", TheResultsObject.NDSS.Mean_MassB_BG_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Normalising Mass Gas Blank-Subtracted Signal (CPS)", TheResultsObject.NDSS.Mean_MassB_FullTerm_CPS.ToString("F12")));
                    TheList.Add(new ValueListStatistic("Mass Bg-Sub | Any Zeros?", TheResultsObject.NDSS.StatsA.AnyZeroNumbers.ToString()));
                    TheList.Add(new ValueListStatistic("Mass Bg-Sub | Any Negative?", TheResultsObject.NDSS.StatsA.AnyNegativeNumbers.ToString()));
                    TheList.Add(new ValueListStatistic("Normalising Mass Bg-Sub | Any Zeros?", TheResultsObject.NDSS.StatsB.AnyZeroNumbers.ToString()));
                    TheList.Add(new ValueListStatistic("Normalising Mass Bg-Sub | Any Negative?", TheResultsObject.NDSS.StatsB.AnyNegativeNumbers.ToString()));
                    TheList.Add(new ValueListStatistic("Mass Bg-Sub / Normalising Mass Bg-Sub | Any Invalid Ratios?", TheResultsObject.NDSS.AnyInvalidRatios.ToString()));
                }

                TheList.Add(new ValueListStatistic("Mass / Normalising Mass Ratio (Mean Ratio)", TheResultsObject.Ratio_MeanRatio_CPS.ToString("F12")));
                TheList.Add(new ValueListStatistic("Mass / Normalising Mass Ratio (Ratio of Means)", TheResultsObject.Ratio_RatioOfMeans_CPS.ToString("F12")));
                TheList.Add(new ValueListStatistic("Calibration Curve Value", TheResultsObject.Calibration_CurveValue.ToString("F12")));
                // For purposes other than trace elements the row is kept but shows "---". The list
                // therefore has the same labels in the same place, while no yield value is
                // printed.
                if (TheResultsObject.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                {
                    TheList.Add(new ValueListStatistic("Calibration Yield Value", TheResultsObject.Calibration_YieldValue.ToString("F12")));
                }
                else
                {
                    TheList.Add(new ValueListStatistic("Calibration Yield Value", "---"));
                }

                TheList.Add(new ValueListStatistic("Downhole Correction Factor (Ratio of Averages)", TheResultsObject.DownHole_RatioOfAverages.ToString("F12")));
                TheList.Add(new ValueListStatistic("Average Time (s)", TheResultsObject.Time_Mean.ToString("F12")));

                // Each uncertainty level below, from U1 up to U4b, always gets a row. The value is
                // left blank when that level is null, so the seven rows stay in the same order for
                // every result.
                string TheUncertaintyU1 = "";
                if (TheResultsObject.UncertaintyU1 != null)
                {
                    TheUncertaintyU1 = TheResultsObject.UncertaintyU1.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Signal Precision", TheUncertaintyU1));

                string TheUncertaintyU2 = "";
                if (TheResultsObject.UncertaintyU2 != null)
                {
                    TheUncertaintyU2 = TheResultsObject.UncertaintyU2.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Quantification Precision", TheUncertaintyU2));

                string TheUncertaintyU3a = "";
                if (TheResultsObject.UncertaintyU3a != null)
                {
                    TheUncertaintyU3a = TheResultsObject.UncertaintyU3a.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Within-Run Analytical Precision", TheUncertaintyU3a));

                string TheUncertaintyU3b = "";
                if (TheResultsObject.UncertaintyU3b != null)
                {
                    TheUncertaintyU3b = TheResultsObject.UncertaintyU3b.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Full Within-Lab Analytical Precision", TheUncertaintyU3b));


                string TheUncertaintyU3c = "";
                if (TheResultsObject.UncertaintyU3c != null)
                {
                    TheUncertaintyU3c = TheResultsObject.UncertaintyU3c.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Full Within-Lab Analytical Precision With Secondary Standard Correction", TheUncertaintyU3c));

                string TheUncertaintyU4a = "";
                if (TheResultsObject.UncertaintyU4a != null)
                {
                    TheUncertaintyU4a = TheResultsObject.UncertaintyU4a.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Full Analytical Uncertainty Without Secondary Standard Correction", TheUncertaintyU4a));

                string TheUncertaintyU4b = "";
                if (TheResultsObject.UncertaintyU4b != null)
                {
                    TheUncertaintyU4b = TheResultsObject.UncertaintyU4b.ToString(12, true);
                }
                TheList.Add(new ValueListStatistic("Full Analytical Uncertainty With Secondary Standard Correction", TheUncertaintyU4b));


                // Laser rows depend on LaserParameters, which is set only when a log book entry
                // exists. Spot size, fluence, rep rate and scan rate are formatted with two
                // decimals.
                if (LaserParameters != null)
                {
                    TheList.Add(new ValueListStatistic("Laser - Spot Size (µm)", LaserParameters.SpotSize.ToString("N2")));
                    TheList.Add(new ValueListStatistic("Laser - Fluence (j/cm2)", LaserParameters.Fluence.ToString("N2")));
                    TheList.Add(new ValueListStatistic("Laser - Rep Rate (Hz)", LaserParameters.RepRate.ToString("N2")));
                    TheList.Add(new ValueListStatistic("Laser - Type", LaserParameters.TypeOfAblation.ToString()));
                    TheList.Add(new ValueListStatistic("Laser - Scan Rate (µm/s)", LaserParameters.ScanRate.ToString("N2")));
                }

                // Three rows describe errors: the numeric code, the text from GetErrorMessage, and
                // the custom ErrorMessage field. These three rows are always added.
                TheList.Add(new ValueListStatistic("Error Code", TheResultsObject.ErrorCode.ToString()));
                TheList.Add(new ValueListStatistic("Error Message", TheResultsObject.GetErrorMessage()));
                TheList.Add(new ValueListStatistic("Custom Error", TheResultsObject.ErrorMessage));

                // The secondary standard section is shown only for trace element results and
                // begins with a "---" separator row. If there is no correction object, or no entry
                // for this mass, only the "failed" flag row is added.
                if (TheResultsObject.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                {
                    TheList.Add(new ValueListStatistic("---", "---"));
                    TheList.Add(new ValueListStatistic("Secondary Standard Correction Failed", TheResultsObject.SecStdCorrectionFailed.ToString()));

                    if (TheResultsObject.SecStdCorrection != null)
                    {
                        // Looks up the correction for this result's own mass. A null return skips
                        // every per-mass row below.
                        SecStdCorrectionForMass TheCorrectionForMass = TheResultsObject.SecStdCorrection.GetForMass(TheResultsObject.RatioKeyLookup.Mass);

                        if (TheCorrectionForMass != null)
                        {
                            TheList.Add(new ValueListStatistic("Secondary Standard Correction Factor", TheCorrectionForMass.Correction.ToString()));
                            TheList.Add(new ValueListStatistic("Spot Size", TheResultsObject.SecStdCorrection.SpotSize.ToString("N2")));

                            string TheCorrectionUncertainty1 = "";
                            if (TheCorrectionForMass.UncertaintySecSRM1 != null)
                            {
                                TheCorrectionUncertainty1 = TheCorrectionForMass.UncertaintySecSRM1.ToString(12, true);
                            }
                            TheList.Add(new ValueListStatistic("Combined Correction Uncertainty On Secondary SRMs", TheCorrectionUncertainty1));

                            string TheCorrectionUncertainty2 = "";
                            if (TheCorrectionForMass.UncertaintySecSRM2 != null)
                            {
                                TheCorrectionUncertainty2 = TheCorrectionForMass.UncertaintySecSRM2.ToString(12, true);
                            }
                            TheList.Add(new ValueListStatistic("Combined Secondary SRM Concentration Uncertainty", TheCorrectionUncertainty2));

                            TheList.Add(new ValueListStatistic("Number of Secondary Standards", TheCorrectionForMass.PerStandardSummary.Count.ToString()));
                            TheList.Add(new ValueListStatistic("Total Number of Secondary Standard Measurements", TheCorrectionForMass.GetTotalNumberOfMeasurements().ToString()));
                            // Each secondary SRM adds three rows: measurement count, correction
                            // factor and its uncertainty. The SSRM name is appended to each label,
                            // so the rows of different standards can be told apart.
                            foreach (SecStdCorrectionSummary TheSummary in TheCorrectionForMass.PerStandardSummary)
                            {
                                TheList.Add(new ValueListStatistic("Number of Secondary Standard Measurements on SSRM: " + TheSummary.SSRM, TheSummary.NumMeasures.ToString()));
                                TheList.Add(new ValueListStatistic("Correction Factor from SSRM: " + TheSummary.SSRM, TheSummary.Correction.ToString()));
                                TheList.Add(new ValueListStatistic("Correction Factor Uncertainty on SSRM: " + TheSummary.SSRM, TheSummary.Uncertainty.ToString()));
                            }
                        }
                    }
                }


                // The overlap rows need the setup's Interferences, so they are shown only when the
                // result has a quant setup.
                if (MyQuantSetup != null)
                {
                    Isotope ISMass = null;
                    // For trace elements the first overlap set belongs to the result's own mass.
                    // For ratio purposes it belongs to Mass1 of the measured ratio. Any other
                    // purpose leaves ISMass null and skips this block.
                    switch (TheResultsObject.QuantPurpose)
                    {
                        case QuantificationPurpose.TraceElementAnalysis:
                            ISMass = TheResultsObject.RatioKeyLookup.Mass;
                            break;
                        case QuantificationPurpose.UPbDating:
                        case QuantificationPurpose.QuantifiedRatios:
                            ISMass = TheResultsObject.RatioKeyLookup.MeasuredRatio.Mass1;
                            break;
                    }
                    
                    if (ISMass != null)
                    {
                        //Naming convention has been abused above but this would be the mass whose numbers have been augmented
                        List<OverlapOperation> Overlaps = MyQuantSetup.Interferences.GetForMass(ISMass);
                        foreach (OverlapOperation MyOverlap in Overlaps)
                        {
                            // The label number is the overlap's 1-based position in the list
                            // returned for this mass. For example, the third overlap found gets
                            // "#3", which then prefixes its five rows.
                            string Name = "#" + (Overlaps.IndexOf(MyOverlap) + 1).ToString();
                            TheList.Add(new ValueListStatistic("Mass Overlap " + Name + ": ", MyOverlap.Equation(12, true)));
                            TheList.Add(new ValueListStatistic("Mass Overlap " + Name + " - Target Mass: ", MyOverlap.TargetMass.ToString()));
                            TheList.Add(new ValueListStatistic("Mass Overlap " + Name + " - Source Mass: ", MyOverlap.SourceMass.ToString()));
                            TheList.Add(new ValueListStatistic("Mass Overlap " + Name + " - Multiplier: ", MyOverlap.Multiplier.ToString(12, true)));
                            TheList.Add(new ValueListStatistic("Mass Overlap " + Name + " - Mass Bias: ", MyOverlap.MassBias.ToString(12, true)));
                        }
                    }

                    //Naming convention has been abused above but this would be the mass whose numbers have not been augmented
                    Isotope ISMass2 = null;
                    // The second mass is the internal standard set for the result's mass when the
                    // purpose is trace elements, and Mass2 of the measured ratio for the ratio
                    // purposes. Any other purpose leaves it null and adds no IS overlap rows.
                    switch (TheResultsObject.QuantPurpose)
                    {
                        case QuantificationPurpose.TraceElementAnalysis:
                            ISMass2 = MyQuantSetup.GetInternalStandard(TheResultsObject.RatioKeyLookup.Mass);
                            break;
                        case QuantificationPurpose.UPbDating:
                        case QuantificationPurpose.QuantifiedRatios:
                            ISMass2 = TheResultsObject.RatioKeyLookup.MeasuredRatio.Mass2;
                            break;
                    }

                    if (ISMass2 != null)
                    {
                        //Naming convention has been abused above but this would be the mass whose numbers have not been augmented
                        List<OverlapOperation> Overlaps2 = MyQuantSetup.Interferences.GetForMass(ISMass2); ;
                        foreach (OverlapOperation MyOverlap in Overlaps2)
                        {
                            // Numbered the same way as the first block, but prefixed "IS Overlap".
                            // This keeps an overlap on the second mass apart from a "Mass Overlap"
                            // with the same number.
                            string Name = "#" + (Overlaps2.IndexOf(MyOverlap) + 1).ToString();
                            TheList.Add(new ValueListStatistic("IS Overlap " + Name + ": ", MyOverlap.Equation(12, true)));
                            TheList.Add(new ValueListStatistic("IS Overlap " + Name + " - Target Mass: ", MyOverlap.TargetMass.ToString()));
                            TheList.Add(new ValueListStatistic("IS Overlap " + Name + " - Source Mass: ", MyOverlap.SourceMass.ToString()));
                            TheList.Add(new ValueListStatistic("IS Overlap " + Name + " - Multiplier: ", MyOverlap.Multiplier.ToString(12, true)));
                            TheList.Add(new ValueListStatistic("IS Overlap " + Name + " - Mass Bias: ", MyOverlap.MassBias.ToString(12, true)));
                        }
                    }
                }
            }
            // Placed outside the null check so that a missing result still replaces whatever the
            // view held with an empty list.
            CalcExplorer_olvStatsList.SetObjects(TheList);
        }

        private void CalcExplorer_olvStatsList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the list first, then builds the tree. The tree uses the first uncertainty found
        /// among U4, U3c, U2 and U1, and U3a, U3b, U4a and U4b are never picked for it. When all
        /// four are null, or the result is null, RootNode is not assigned.
        /// </summary>
        public override void InitForm()
        {
            RefreshList();

            if (TheResultsObject != null && TheResultsObject.UncertaintyU4 != null)
            {
                customTreeView1.RootNode = CustomTreeViewHelper.BuildTree(TheResultsObject.UncertaintyU4);
            }
            else if (TheResultsObject != null && TheResultsObject.UncertaintyU3c != null)
            {
                customTreeView1.RootNode = CustomTreeViewHelper.BuildTree(TheResultsObject.UncertaintyU3c);
            }
            else if (TheResultsObject != null && TheResultsObject.UncertaintyU2 != null)
            {
                customTreeView1.RootNode = CustomTreeViewHelper.BuildTree(TheResultsObject.UncertaintyU2);
            }
            else if (TheResultsObject != null && TheResultsObject.UncertaintyU1 != null)
            {
                customTreeView1.RootNode = CustomTreeViewHelper.BuildTree(TheResultsObject.UncertaintyU1);
            }

            // The form always opens with the tree panel collapsed and the button unchecked,
            // whether or not a tree was built.
            toolStripButton1.Checked = false;
            splitContainer1.Panel2Collapsed = true;
        }

        /// <summary>
        /// Refreshes the tree control and then sets the button's checked state from the panel. A
        /// visible panel gives a checked button.
        /// </summary>
        public override void UpdateGUI()
        {
            customTreeView1.UpdateGUI();
            toolStripButton1.Checked = !splitContainer1.Panel2Collapsed;
        }

        /// <summary>
        /// Flips the panel first, then calls UpdateGUI so the button reads the new state. For
        /// example, a collapsed panel becomes visible and the button becomes checked.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
            UpdateGUI();
        }

        private void CalculationExplorer_Load(object sender, EventArgs e)
        {

        }
    }
}
