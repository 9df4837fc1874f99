/*
 * Shows per-analysis quantification results in a virtual ObjectListView and exports them to CSV or
 * XLSX files. InitPanel stores the project and profile, groups the result rows by quant setup name
 * into Results_ByQS, and builds columns for each mass, U-Pb ratio, age, concordia rho, quantified
 * ratio and stoich compound. Each column's AspectGetter calls a CellGetter method that formats
 * text from the row's QuantResultObject. Every getter reads the shared CurrentViewOptions, so a
 * change of units, precision or displayed quantity only needs a redraw through UpdateGUI. The
 * exports call the same getters through GetTableData, swapping CurrentViewOptions for each section
 * and restoring a snapshot at the end, so InitPanel must run before any sort or export because
 * both index Results_ByQS and dereference WorkingProject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Processing.CleanUp;
using LADRlib.SRM;
using LorsaNor.Helpers;
using OfficeOpenXml;

namespace LorsaNor.Results
{
    /// <summary>
    /// The analysis results view panel. Use InitPanel method to configure.
    /// </summary>
    public partial class ResultsPanel : UserControl
    {

        /// <summary>
        /// String that gets shown in cells in the results table where no quant result object was found.
        /// </summary>
        private const string ERROR_STRING_NOQRO = "ERR: NO QRO";
        /// <summary>
        /// String in cells in the results table where no anlaysis was found.
        /// </summary>
        private const string ERROR_STRING_NOANAL = "ERR: NO AO";
        /// <summary>
        /// String in cells in the results table where an error was raised.
        /// </summary>
        private const string ERROR_STRING_ERR = "ERROR";

        //Options
        //Given from external

        /// <summary>
        /// Project being worked with.
        /// </summary>
        private Project WorkingProject;
        /// <summary>
        /// Profile being worked with.
        /// </summary>
        private Profile WorkingProfile;

        /// <summary>
        /// Maximum display precision.
        /// </summary>
        private const int MaxDisplayPrecision = LorsaNor_Consts.MaxDisplayPrecision;

        /// <summary>
        /// Colouration enabled?
        /// </summary>
        private bool ColourationEnabled = false;
        /// <summary>
        /// Stored state of table.
        /// </summary>
        public byte[] LastTableState;
        /// <summary>
        /// Is the form trying to save the table state?
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        /// <summary>
        /// Sets the stored table state from a base-64 string.
        /// </summary>
        public void SetTableStateFromString(string State)
        {
            // A null or empty state clears the stored layout. InitPanel then passes null to
            // OLVTableHelper.Restore, and the table keeps its default column order and widths.
            if (string.IsNullOrEmpty(State))
            {
                LastTableState = null;
                return;
            }

            // Convert.FromBase64String throws FormatException on text that is not valid base-64.
            // The catch turns any such string into a cleared layout instead of passing the
            // exception to the caller.
            try
            {
                // The decoded bytes are only kept here. They are applied to the table the next
                // time InitPanel calls OLVTableHelper.Restore, so a state set after InitPanel has
                // no effect until the panel is initialised again.
                LastTableState = Convert.FromBase64String(State);
            }
            catch
            {
                LastTableState = null;
                return;
            }
        }

        /// <summary>
        /// Serialises the live column layout with OLVTableHelper.Save and base-64 encodes it,
        /// giving the form that SetTableStateFromString reads back. Any failure returns an empty
        /// string, which SetTableStateFromString turns into a null stored state.
        /// </summary>
        public string GetTableStateAsString()
        {
            try
            {
                return Convert.ToBase64String(OLVTableHelper.Save(olvResultsTable));
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Special mode where the form is saving and closing. 
        /// In this mode the resuklts panel disables some features that otherwise effect the woking project.
        /// </summary>
        public void FormSavingAndClosing()
        {
            // The flag is only ever set to true in this class and nothing here resets it, so once
            // called it holds for the rest of the control's life.
            IsFormSavingAndClosing = true;
        }

        /// <summary>
        /// Dictionary of the results list by QS name.
        /// </summary>
        private Dictionary<string, List<QuantResultObjectRow>> Results_ByQS;

        //Trace Element Columns
        /// <summary>
        /// Columns showing trace element compositions.
        /// Indexed the same as the trace element columns.
        /// </summary>
        private List<OLVColumn> MassCompositionColumns = new List<OLVColumn>();
        /// <summary>
        /// Columns showing trace element composition relative uncertainty.
        /// Indexed the same as the trace element columns.
        /// </summary>
        private List<OLVColumn> MassCompositionUncertaintyColumns = new List<OLVColumn>();

        //UPb Columns
        /// <summary>
        /// The ratio columns for U-Pb ratios.
        /// Indexed the same as the U-Pb dating ratio columns.
        /// </summary>
        private List<OLVColumn> UPbRatioRatioColumns = new List<OLVColumn>();
        /// <summary>
        /// The uncertainty columns for the U-Pb ratio columns.
        /// </summary>
        private List<OLVColumn> UPbRatioRatioUncertaintyColumns = new List<OLVColumn>();
        /// <summary>
        /// Age columns for U-Pb dating ratios.
        /// Indexed the same as the U-Pb dating ratio columns.
        /// </summary>
        private List<OLVColumn> UPbRatioAgeColumns = new List<OLVColumn>();
        /// <summary>
        /// Rho columns for UPb
        /// </summary>
        private List<OLVColumn> UPbRhoColumns = new List<OLVColumn>();
        /// <summary>
        /// Age columns for U-Pb dating ratios.
        /// Indexed the same as the U-Pb dating ratio columns.
        /// </summary>
        private List<OLVColumn> UPbRatioAgeUncertaintyColumns = new List<OLVColumn>();

        //QuantRatio Columns
        /// <summary>
        /// Quant ratio result columns, indexed the same as the lookup in the project's QS
        /// </summary>
        private List<OLVColumn> QuantRatioCompositionColumns = new List<OLVColumn>();
        /// <summary>
        /// Quant ratio result columns uncertainty, indexed the same as the lookup in the project's QS
        /// </summary>
        private List<OLVColumn> QuantRatioCompositionUncertaintyColumns = new List<OLVColumn>();

        //Stoich Compound Columns
        /// <summary>
        /// Stoich Compound columns, indexed the same as the list of stoich compounds
        /// </summary>
        private List<OLVColumn> StoichCompoundTotalColumns = new List<OLVColumn>();

        /// <summary>
        /// The current results table view options.
        /// </summary>
        public TableViewOptions CurrentViewOptions = new TableViewOptions();

        //Colouration

        /// <summary>
        /// The percent error symmetric threshold for level 1.
        /// </summary>
        private double ColourationLvl1_Threshold = 10;
        /// <summary>
        /// Colour for level 1 odd.
        /// </summary>
        private Color ColourationLvl1_Col1 = Color.LightYellow;
        /// <summary>
        /// Colour for level 1 even.
        /// </summary>
        private Color ColourationLvl1_Col2 = Color.Yellow;
        /// <summary>
        /// The percent error symmetric threshold for level 2.
        /// </summary>
        private double ColourationLvl2_Threshold = 20;
        /// <summary>
        /// Colour for level 2 odd.
        /// </summary>
        private Color ColourationLvl2_Col1 = Color.Orange;
        /// <summary>
        /// Colour for level 2 even.
        /// </summary>
        private Color ColourationLvl2_Col2 = Color.DarkOrange;
        /// <summary>
        /// The percent error symmetric threshold for level 3.
        /// </summary>
        private double ColourationLvl3_Threshold = 50;
        /// <summary>
        /// Colour for level 3 odd.
        /// </summary>
        private Color ColourationLvl3_Col1 = Color.Red;
        /// <summary>
        /// Colour for level 3 even.
        /// </summary>
        private Color ColourationLvl3_Col2 = Color.DarkRed;

        /// <summary>
        /// Inits a new results panel.
        /// </summary>
        public ResultsPanel()
        {
            // The designer fields (table, columns, combo boxes, menu items) only exist after this
            // call, and every statement below refers to them, so it has to come first.
            InitializeComponent();

            // Form-level wiring is postponed to Load because ParentForm is only known once the
            // control has been placed in a form.
            this.Load += ResultsPanel_Load;

            //OLV Setup
            olvResultsTable.SmallImageList = LorsaNor.Helpers.GUIHelpers.CombinationSampleTypeImageList;

            // Without this switch the table raises no FormatCell events and the decorations and
            // error colouring in OlvResultsTable_FormatCell never run.
            // PrepareTableForSavingAutoInvoke turns it off during exports and
            // FinishTableAfterSavingAutoInvoke turns it back on.
            olvResultsTable.UseCellFormatEvents = true;
            olvResultsTable.FormatCell += OlvResultsTable_FormatCell;

            //Add the molecule icon for header icons
            Bitmap bmp = new Bitmap(olvResultsTable.SmallImageList.ImageSize.Width, olvResultsTable.SmallImageList.ImageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // The bitmap takes the image list's pixel size and a fixed 96 dpi, so the icon drawn
            // into it keeps its pixel size instead of being rescaled by a resolution mismatch.
            bmp.SetResolution(96, 96);
            using (var g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                // Clearing to transparent leaves the parts of a non-square slot outside the drawn
                // icon see-through rather than black.
                g.Clear(Color.Transparent);

                // The icon is drawn into the largest centred square that fits the slot. For a 20
                // by 16 slot, DrawSize becomes 16 by 16 and DrawPoint becomes (2, 0).
                Point DrawPoint = Point.Empty;
                Size DrawSize = Size.Empty;

                // Wider-than-tall slots are centred horizontally; otherwise the square uses the
                // full width and is centred vertically. For 16 by 20 the point becomes (0, 2).
                if (bmp.Width > bmp.Height)
                {
                    DrawSize = new Size(bmp.Height, bmp.Height);
                    DrawPoint = new Point(bmp.Width / 2 - bmp.Height / 2, 0);
                }
                else
                {
                    DrawSize = new Size(bmp.Width, bmp.Width);
                    DrawPoint = new Point(0, bmp.Height / 2 - bmp.Width / 2);
                }

                // The source rectangle covers the whole source image, so DrawImage scales it into
                // the destination square with the bilinear mode set above.
                using (var SourceImage = LorsaNor_Icons_v1.Molecule_16)
                {
                    g.DrawImage(SourceImage, new Rectangle(DrawPoint, DrawSize), new Rectangle(new Point(0, 0), SourceImage.Size), GraphicsUnit.Pixel);
                }
            }

            // The composed bitmap is stored under the key "HEADER_MOLECULE".
            // UpdateColumnHeaderIcons sets that key on the mass columns when a compound unit is
            // chosen.
            olvResultsTable.SmallImageList.Images.Add("HEADER_MOLECULE", bmp);

            //Default OLV columns
            //LB#
            olvCol_LogBookNum.AspectGetter = delegate (object x)
            {
                // Before InitPanel has run there is no project to look positions up in, so the LB#
                // cell stays blank.
                if (WorkingProject == null)
                {
                    return "";
                }

                // Rows are always QuantResultObjectRow instances, the type that Results_ByQS holds
                // and that SetObjects feeds to the table.
                var row = x as QuantResultObjectRow;
                if (row.TheLogBookEntry == null)
                {
                    return "";
                }

                // The number shown is the 1-based position of the row's log book entry in the
                // ledger. The third entry, at index 2, shows "3". An entry missing from the ledger
                // gives IndexOf -1 and shows "0".
                return (WorkingProject.LogBookLedger.Log.IndexOf(row.TheLogBookEntry) + 1).ToString();
            };
            //AL#
            olvCol_AnalLogNum.AspectGetter = delegate (object x)
            {
                // Same guard as the LB# column, so the AL# column is also blank while no project
                // is set.
                if (WorkingProject == null)
                {
                    return "";
                }

                // The blank case is decided by the log book entry being absent, even though the
                // number below comes from the analysis object.
                var row = x as QuantResultObjectRow;
                if (row.TheLogBookEntry == null)
                {
                    return "";
                }

                // The 1-based position of the row's analysis in the analysis log. An analysis not
                // found there shows "0" because IndexOf gives -1.
                return (WorkingProject.AnalysisLog.AnalysisList.IndexOf(row.TheAnalysisObject) + 1).ToString();
            };

            //Time columns
            GUIHelpers.ConfigureTimeColumn(olvCol_IntStart);
            // The same helper configures all three time columns, so the start, end and duration
            // columns share one setup.
            GUIHelpers.ConfigureTimeColumn(olvCol_IntEnd);
            GUIHelpers.ConfigureTimeColumn(olvCol_IntTime);

            // The "N3" format gives three decimals with group separators in the current culture,
            // so 12.3456 seconds shows as "12.346". The span is measured relative to the sample
            // through the log book ledger.
            olvCol_IntStart.AspectGetter = delegate (object x)
            {
                return (x as QuantResultObjectRow).TheAnalysisObject.GetTotalIntegrationSpanRelativeToSample(WorkingProject.LogBookLedger).StartTime.ToString("N3");
            };
            // Uses the same span computation as the start column, taking its end time instead.
            olvCol_IntEnd.AspectGetter = delegate (object x)
            {
                return (x as QuantResultObjectRow).TheAnalysisObject.GetTotalIntegrationSpanRelativeToSample(WorkingProject.LogBookLedger).EndTime.ToString("N3");
            };
            //Element total
            olvCol_ElTotal.AspectGetter = delegate (object x)
            {
                // CellGetterElementTotal returns blank for any view other than the filtered result
                // and the plain result.
                return CellGetterElementTotal(x);
            };
            //Compound total
            olvCol_CompTotal.AspectGetter = delegate (object x)
            {
                // Like the element total, the compound total is only filled in the two result
                // views.
                return CellGetterCompoundTotal(x);
            };

            // Tooltips are limited to mass composition and U-Pb ratio columns. The single &
            // evaluates both Contains calls before combining them, and any other column gets no
            // tooltip.
            this.olvResultsTable.CellToolTipGetter = delegate (OLVColumn col, object x)
            {
                if (!MassCompositionColumns.Contains(col) & !UPbRatioRatioColumns.Contains(col))
                {
                    return null;
                }

                var row = x as QuantResultObjectRow;

                // Only a MassRatioResultKey tag leads to a lookup below. An Isotope tag, as set on
                // the mass composition columns, leaves colRatioKey null, and that path ends with
                // no tooltip.
                MassRatioResultKey colRatioKey = null;
                if (col.Tag == null)
                {
                    return null;
                }

                //Get the atached tags
                if (col.Tag is MassRatioResultKey)
                {
                    colRatioKey = col.Tag as MassRatioResultKey;
                }

                //Get the QRO
                QuantResultObject aQRO = null;

                //If the cell contains a ratio result
                if (colRatioKey != null)
                {
                    // The key from the column tag selects the matching result on the row, the same
                    // lookup the cell getters use.
                    aQRO = row.GetResult(colRatioKey);
                }

                // A row with no result for this ratio shows no tooltip rather than an empty box.
                if (aQRO == null)
                {
                    return null;
                }

                // An error message has priority and replaces the detail text entirely.
                if (aQRO.ContainsError())
                {
                    return aQRO.GetErrorMessage();
                }
                else if (colRatioKey != null)
                {
                    // The tooltip is built as lines: quant setup name, purpose, one
                    // purpose-specific key line, then calibration names and SRM names, each list
                    // joined with ", ".
                    var sb = "Quant Setup: " + aQRO.TheQuantSetup.UniqueName;
                    sb += Environment.NewLine + "Quant Purpose: " + aQRO.QuantPurpose.ToString();

                    switch (aQRO.QuantPurpose)
                    {
                        case QuantificationPurpose.TraceElementAnalysis:
                            sb += Environment.NewLine + "Mass: " + aQRO.RatioKeyLookup.Mass;
                            break;
                        case QuantificationPurpose.UPbDating:
                            sb += Environment.NewLine + "Ratio: " + aQRO.RatioKeyLookup.Ratio;
                            // The measured ratio line is added only when it differs from the
                            // reported ratio, so identical ratios produce a single "Ratio" line.
                            if (!aQRO.RatioKeyLookup.Ratio.Equals(aQRO.RatioKeyLookup.MeasuredRatio))
                            {
                                sb += Environment.NewLine + "Measured Ratio: " + aQRO.RatioKeyLookup.MeasuredRatio;
                            }
                            break;
                        case QuantificationPurpose.QuantifiedRatios:
                            sb += Environment.NewLine + "Ratio: " + aQRO.RatioKeyLookup.Ratio;
                            break;
                    }

                    // An empty name list still produces the line, as "Calibration: " with nothing
                    // after it.
                    sb += Environment.NewLine + "Calibration: " + string.Join(", ", aQRO.CalibrationNames);
                    sb += Environment.NewLine + "SRM: " + string.Join(", ", aQRO.SRMNames);

                    return sb;
                }

                return null;
            };

            //Stored Display Options
            CurrentViewOptions.DisplayPrecision = LorsaNor_Settings.Default.FormResults_LastPrecision;
            // Precision and the show-uncertainty flag come from the user settings saved by
            // ParentForm_FormClosing, so they carry over between sessions.
            CurrentViewOptions.ShowErrors = LorsaNor_Settings.Default.FormResults_LastShowErrors;

            //Load display result options
            tscbDisplayResults.Items.Clear();
            // The position of each item becomes DisplayResultsIndex, and GetDisplayValue,
            // ShowingCoreValue and the export sections all switch on those numbers. Here 0 is the
            // filtered result, 1 the result, 2 and 3 the relative and absolute uncertainty, 4 the
            // detection limit, 5 the known value, 6 the normalised value, 7 the correction factor
            // and 8 the uncorrected result. Inserting an item shifts every later case.
            tscbDisplayResults.Items.Add("Filtered Result");
            tscbDisplayResults.Items.Add("Result");
            tscbDisplayResults.Items.Add("Uncertainty (Relative Percent)");
            tscbDisplayResults.Items.Add("Uncertainty (Absolute)");
            tscbDisplayResults.Items.Add("Detection Limit");
            tscbDisplayResults.Items.Add("Known Value");
            tscbDisplayResults.Items.Add("Result Normalised to Known Value");
            tscbDisplayResults.Items.Add("Secondary Standard Correction Factor");
            tscbDisplayResults.Items.Add("Uncorrected Result");

            //Details Options
            tscbDisplayResults.Items.Add("===");
            // The "===" item just before this one takes index 9, so the detail views start at 10
            // with the normalising mass and run to 14 for the mean ratio result.
            tscbDisplayResults.Items.Add("Normalising Mass");
            tscbDisplayResults.Items.Add("Normalising Mass Concentration");
            tscbDisplayResults.Items.Add("Uncorrected Result (Sweeps)");
            tscbDisplayResults.Items.Add("Uncorrected Result (Ratio of Means)");
            tscbDisplayResults.Items.Add("Uncorrected Result (Mean Ratio)");
            tscbDisplayResults.Items.Add("---");
            // The "---" item above takes index 15. The signal items here are 16 to 22, the two
            // mass ratios 23 and 24, the calibration values 25 and 26, the downhole factor 27, the
            // compound name 28 and the average time 29.
            tscbDisplayResults.Items.Add("Mass Signal (CPS)");
            tscbDisplayResults.Items.Add("Mass Gas Blank Signal (CPS)");
            tscbDisplayResults.Items.Add("Mass Gas Blank-Subtracted Signal (Counts)");
            tscbDisplayResults.Items.Add("Mass Gas Blank-Subtracted Signal (CPS)");
            tscbDisplayResults.Items.Add("Normalising Mass Signal (CPS)");
            tscbDisplayResults.Items.Add("Normalising Mass Gas Blank Signal (CPS)");
            tscbDisplayResults.Items.Add("Normalising Mass Gas Blank-Subtracted Signal (CPS)");
            tscbDisplayResults.Items.Add("Mass / Normalising Mass Ratio (Mean Ratio)");
            tscbDisplayResults.Items.Add("Mass / Normalising Mass Ratio (Ratio of Means)");
            tscbDisplayResults.Items.Add("Calibration Curve Value");
            tscbDisplayResults.Items.Add("Calibration Yield Value");
            tscbDisplayResults.Items.Add("Downhole Correction Factor (Ratio of Averages)");
            tscbDisplayResults.Items.Add("Mass Compound (For Compound View)");
            tscbDisplayResults.Items.Add("Average Time (s)");

            //Select the correct default
            tscbDisplayResults.SelectedIndex = CurrentViewOptions.DisplayResultsIndex;

            // The item order matches CurrentUncertaintyType: index 0 is U1 and index 6 is U4b. The
            // default DisplayUncertaintyIndex of 4 therefore selects U3c.
            tscbDisplayUncertainty.Items.Add("Signal Precision");
            tscbDisplayUncertainty.Items.Add("Quantification Precision");
            tscbDisplayUncertainty.Items.Add("Within-Run Analytical Precision");
            tscbDisplayUncertainty.Items.Add("Full Within-Lab Analytical Precision");
            tscbDisplayUncertainty.Items.Add("Full Within-Lab Analytical Precision With Secondary Standard Correction");
            tscbDisplayUncertainty.Items.Add("Full Analytical Uncertainty Without Secondary Standard Correction");
            tscbDisplayUncertainty.Items.Add("Full Analytical Uncertainty With Secondary Standard Correction");

            //Select the correct default
            tscbDisplayUncertainty.SelectedIndex = CurrentViewOptions.DisplayUncertaintyIndex;

            //Setup the concentration display type list
            tscbDisplayUnits.Items.Clear();
            // The item order matches the TableViewOptions.DisplayType mapping: 0 AutoPPM, 1 PPM, 2
            // WeightPercent, 3 WeightPercentCompound, 4 PPMCompound.
            tscbDisplayUnits.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.AutoPPM));
            tscbDisplayUnits.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.PPM));
            tscbDisplayUnits.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.WeightPercent));
            tscbDisplayUnits.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.WeightPercentCompound));
            tscbDisplayUnits.Items.Add(StringLiterals.CompositionDisplayTypeToString(CompositionDisplayType.PPMCompound));

            // Setting SelectedIndex outside the five items throws ArgumentOutOfRangeException. The
            // catch then selects AutoPPM, but it does not change DisplayUnitsIndex itself.
            try
            {
                tscbDisplayUnits.SelectedIndex = CurrentViewOptions.DisplayUnitsIndex;
            }
            catch
            {
                //If that fails we are probably using a saved parameter set from somewhere else, so just reset to a standard value.
                tscbDisplayUnits.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The control subscribes to the closing of its containing form so that display choices are
        /// written back when the window closes.
        /// </summary>
        private void ResultsPanel_Load(object sender, EventArgs e)
        {
            //Get a reference to the form that contains this container
            var ThisForm = this.ParentForm;
            // FormClosing is used instead of the control's own disposal so the settings are
            // written while WorkingProject is still reachable.
            ThisForm.FormClosing += ParentForm_FormClosing;
        }

        /// <summary>
        /// WorkingProject is dereferenced without a check, so this relies on InitPanel having run
        /// before the form closes.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The multiplier is written into the project option that InitPanel and
            // resetDisplayOptions read, so it is stored with the project rather than with the
            // user.
            WorkingProject.Options.GetOption("Quant.ReportedUncertaintyMultiplier").Set(CurrentViewOptions.DisplayErrorMultiplier);
            // Precision and ShowErrors go into user settings, the same two values the constructor
            // reads at start-up.
            LorsaNor_Settings.Default.FormResults_LastPrecision = CurrentViewOptions.DisplayPrecision;
            LorsaNor_Settings.Default.FormResults_LastShowErrors = CurrentViewOptions.ShowErrors;
        }

        /// <summary>
        /// Assign the toolbar event handlers used to update the interface without re triggering recomputation.
        /// </summary>
        private void AssignToolBarEventHandlers()
        {
            //Remove old handlers
            RemoveToolBarEventHandlers();

            //Assign new handers
            quantSetupChooser1.NewQS += QuantSetupChooser1_NewQS;
            // The handlers are always removed first, so calling this repeatedly leaves exactly one
            // subscription. Adding twice would run each handler, and so UpdateGUI, twice per
            // change.
            tscbDisplayUnits.SelectedIndexChanged += tscbDisplayUnits_SelectedIndexChanged;
            tsbReportedErrorMultiplier.SelectedIndexChanged += tscbReportedErrorMultiplier_SelectedIndexChanged;
            tscbDisplayUncertainty.SelectedIndexChanged += tscbUncertainty_SelectedIndexChanged;
            tscbDisplayResults.SelectedIndexChanged += tsDisplayResults_SelectedIndexChanged;
        }

        /// <summary>
        /// Removes the toolbar event handlers.
        /// </summary>
        private void RemoveToolBarEventHandlers()
        {
            // Removing a handler that is not subscribed has no effect, so this works both before
            // the first assignment and after earlier removals.
            quantSetupChooser1.NewQS -= QuantSetupChooser1_NewQS;
            tscbDisplayUnits.SelectedIndexChanged -= tscbDisplayUnits_SelectedIndexChanged;
            tsbReportedErrorMultiplier.SelectedIndexChanged -= tscbReportedErrorMultiplier_SelectedIndexChanged;
            tscbDisplayUncertainty.SelectedIndexChanged -= tscbUncertainty_SelectedIndexChanged;
            tscbDisplayResults.SelectedIndexChanged -= tsDisplayResults_SelectedIndexChanged;
        }

        /// <summary>
        /// Runs for every painted cell while cell format events are on. It only changes decorations
        /// and colours; the cell text always comes from the column getters.
        /// </summary>
        private void OlvResultsTable_FormatCell(object sender, FormatCellEventArgs e)
        {
            //Get the eqivalent quant result object

            //Get the row object pair
            QuantResultObjectRow rowObject = e.Model as QuantResultObjectRow;

            //Skip mass columns without column tags
            if (e.Column == null || e.Column.Tag == null)
            {
                // Built-in information columns carry no Tag, so they never get decorations or
                // colours.
                return;
            }

            // A tag is either an Isotope on mass columns or a MassRatioResultKey on ratio and age
            // columns. Stoich compound and concordia tags match neither, so aQRO stays null and
            // nothing is painted.
            Isotope colMass = e.Column.Tag as Isotope;
            MassRatioResultKey colRatio = e.Column.Tag as MassRatioResultKey;
            QuantResultObject aQRO = null;
            //If the cell contains a ratio result
            if (colRatio != null)
            {
                // Ratio-keyed columns look up their result directly with the tag.
                aQRO = rowObject.GetResult(colRatio);
            }
            //Else
            if (colMass != null)
            {
                // A mass tag is wrapped in a MassRatioResultKey, so mass and ratio columns share
                // the same GetResult lookup.
                aQRO = rowObject.GetResult(new MassRatioResultKey(colMass));
            }

            //Set cell decorations
            if (aQRO != null)
            {
                // Interference decorations only appear in development builds. Because of the
                // else-if, a limit set by interferences takes precedence over the warning
                // decoration.
                if (LADRlibSystem.DEVELOPMENT_VERSION & aQRO.DetectionLimitSetByInterferences)//Paint cell decoration to indicate this detection limit was exceeded
                {
                    e.SubItem.Decoration = new InterferenceChangedDetectionLimitCellDecoration();
                }
                else if (LADRlibSystem.DEVELOPMENT_VERSION & aQRO.DetectionLimitInterferenceWarning)//Paint cell decoration to indicate this value was found within warning range of detection limit
                {
                    // The warning decoration marks a value that lies within the warning range of
                    // the detection limit.
                    e.SubItem.Decoration = new InterferenceWarningCellDecoration();
                }
                //Missing Error
                if (LADRlibSystem.DEVELOPMENT_VERSION && aQRO.UncertaintyU1 != null)
                {
                    // The missing-uncertainty check only runs when uncertainties are visible, that
                    // is with ShowErrors on or in the relative or absolute uncertainty views. Its
                    // decoration replaces any interference decoration set above.
                    if (CurrentViewOptions.ShowErrors || CurrentViewOptions.DisplayResultsIndex == 2 || CurrentViewOptions.DisplayResultsIndex == 3)
                    {
                        // The uncertainty is computed with the same type and multiplier the cell
                        // text uses, so the mark matches what is shown.
                        if (aQRO.GetUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).SearchErrorTreeForEmptyValues())
                        {
                            e.SubItem.Decoration = new MissingErrorCellDecoration();
                        }
                    }

                    //Text colouring
                    if (aQRO.UncertaintyU1.SearchErrorTreeForString("undefined"))
                    {
                        // Text colour comes from searching the U1 error tree for marker words,
                        // with the first match winning: "undefined" red, "robust" blue,
                        // "theoretical" green, otherwise black.
                        e.SubItem.ForeColor = Color.Red;
                    }
                    else if (aQRO.UncertaintyU1.SearchErrorTreeForString("robust"))
                    {
                        e.SubItem.ForeColor = Color.Blue;
                    }
                    else if (aQRO.UncertaintyU1.SearchErrorTreeForString("theoretical"))
                    {
                        e.SubItem.ForeColor = Color.Green;
                    }
                    else
                    {
                        e.SubItem.ForeColor = Color.Black;
                    }
                }

                //Row Colouration
                if (ColourationEnabled)
                {
                    // The flag is true when the display index is even. Rows 0, 2, 4 get the
                    // lighter Col1 shade made in InitPanel and rows 1, 3, 5 the base Col2 shade,
                    // giving alternating stripes in every level.
                    bool odd = ((e.DisplayIndex % 2) == 0);

                    // Only the filtered result view is coloured, and only values with no error and
                    // above the detection limit. The single & evaluates all three tests.
                    if (!aQRO.ContainsError() & !aQRO.IsBelowDetection() & CurrentViewOptions.DisplayResultsIndex == 0)
                    {
                        // Colouring uses the same uncertainty type and multiplier that the cells
                        // show.
                        Error theUncertainty = aQRO.GetUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier);

                        // Thresholds are tested from the highest down with strict greater-than, so
                        // each cell gets one level. With 10, 20 and 50 a 35 percent error is level
                        // 2, exactly 50 is still level 2, and 8 gets no colour.
                        if (theUncertainty.SymmetricError > ColourationLvl3_Threshold)
                        {
                            if (odd)
                            {
                                e.SubItem.BackColor = ColourationLvl3_Col1;
                            }
                            else
                            {
                                e.SubItem.BackColor = ColourationLvl3_Col2;
                            }
                        }
                        else if (theUncertainty.SymmetricError > ColourationLvl2_Threshold)
                        {
                            if (odd)
                            {
                                e.SubItem.BackColor = ColourationLvl2_Col1;
                            }
                            else
                            {
                                e.SubItem.BackColor = ColourationLvl2_Col2;
                            }
                        }
                        else if (theUncertainty.SymmetricError > ColourationLvl1_Threshold)
                        {
                            if (odd)
                            {
                                e.SubItem.BackColor = ColourationLvl1_Col1;
                            }
                            else
                            {
                                e.SubItem.BackColor = ColourationLvl1_Col2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the currently selected quant setup name.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentQSName()
        {
            // Called from export code running on a worker thread. Invoke runs the same method on
            // the UI thread and blocks until it finishes, so the local has been assigned before it
            // is returned.
            string CurrentQSname = "";
            if (this.InvokeRequired)
            {
                //Currently displayed QS for the purpose of saving
                this.Invoke((Action)(() =>
                {
                    // On the UI thread InvokeRequired is false, so the nested call takes the
                    // direct branch.
                    CurrentQSname = GetCurrentQSName();
                }));
            }
            else
            {
                //Currently displayed QS for the purpose of saving
                if (quantSetupChooser1.GetCurrentQS() == null)
                {
                    // Results_ByQS is indexed with this name, so "ALL" is the key used when no
                    // single setup is chosen.
                    CurrentQSname = "ALL";
                }
                else
                {
                    // The setup's UniqueName is the key used for its row list in Results_ByQS.
                    CurrentQSname = quantSetupChooser1.GetCurrentQS().UniqueName;
                }
            }
            return CurrentQSname;
        }

        /// <summary>
        /// SEts the currently displayed QS name.
        /// </summary>
        /// <param name="QSname"></param>
        public void SetCurrentQSByName(string QSname)
        {
            // The name is resolved through the project's setups; the chooser's change then reloads
            // the rows via QuantSetupChooser1_NewQS if that handler is attached.
            quantSetupChooser1.SetQS(WorkingProject.QuantificationSetups.GetByName(QSname));
        }

        /// <summary>
        /// Switching setups only swaps which precomputed row list is bound. The dictionary indexer
        /// throws KeyNotFoundException for a name with no entry.
        /// </summary>
        private void QuantSetupChooser1_NewQS(object sender, EventArgs e)
        {
            //Update the table without recomputing
            olvResultsTable.SetObjects(Results_ByQS[GetCurrentQSName()]);
        }

        /// <summary>
        /// Gets an error string from the supplied quant result object / analysis object pair.
        /// </summary>
        /// <param name="aQRO"></param>
        /// <param name="AnalEntry"></param>
        /// <returns></returns>
        public string GetErrorString(QuantResultObject aQRO, AnalysisLogEntry AnalEntry)
        {
            //Case one: no value for the cell exists
            if (aQRO == null)
            {
                // Checks run in priority order: a missing result gives ERR: NO QRO, a missing
                // analysis gives ERR: NO AO, then the result's own error message follows "ERROR:
                // ". An empty string means no error.
                return ERROR_STRING_NOQRO;
            }
            else if (AnalEntry == null)
            {
                return ERROR_STRING_NOANAL;
            }
            else if (aQRO.ContainsError())
            {
                return "ERROR: " + aQRO.GetErrorMessage();
            }
            //Case two: no error present
            return "";
        }

        /// <summary>
        /// Returns true if there is an error present in the QRO/AnalEntry result and it needs to be displayed.
        /// </summary>
        /// <param name="aQRO"></param>
        /// <param name="AnalEntry"></param>
        /// <returns></returns>
        public bool GetQuantErrorPresent(QuantResultObject aQRO, AnalysisLogEntry AnalEntry)
        {
            // True exactly when GetErrorString returns any text, so both methods always agree on
            // whether a cell is an error.
            return GetErrorString(aQRO, AnalEntry) != "";
        }

        /// <summary>
        /// Totals are only meaningful for concentration values, so every view other than the
        /// filtered result and the result shows blank.
        /// </summary>
        public string CellGetterElementTotal(object rowObject)
        {
            if (!CurrentViewOptions.ShowTotalAndStoichValues())
            {
                return "";
            }

            // ERROR_STRING_ERR is the text the row shows if its total cannot be formed; the
            // precision format and unit type come from the current view.
            return (rowObject as QuantResultObjectRow).GetElementalTotal(ERROR_STRING_ERR, CurrentViewOptions.DisplayPrecisionFormatString, CurrentViewOptions.DisplayType);
        }

        public string CellGetterCompoundTotal(object rowObject)
        {
            if (!CurrentViewOptions.ShowTotalAndStoichValues())
            {
                return "";
            }

            return (rowObject as QuantResultObjectRow).GetCompoundTotal(ERROR_STRING_ERR, CurrentViewOptions.DisplayPrecisionFormatString, CurrentViewOptions.DisplayType);
        }

        /// <summary>
        /// Used by the stoich compound columns and by the export. Both paths pass a ChemicalFormula
        /// tag.
        /// </summary>
        public string CellGetterStoichCompound(object rowObject, object StoichCompoundObj)
        {
            if (!CurrentViewOptions.ShowTotalAndStoichValues())
            {
                return "";
            }

            if (rowObject == null)
            {
                return "No Row";
            }

            if (StoichCompoundObj == null)
            {
                return "No Stoich Compound";
            }

            var theRow = rowObject as QuantResultObjectRow;
            var theStoich = StoichCompoundObj as ChemicalFormula;

            // Standards get blank stoich compound cells whatever the view.
            if (theRow.TheLogBookEntry.LogBookEntryType.IsAStandard())
            {
                return "";
            }
            // Row-level trace element errors are joined with "|" and replace the value.
            List<string> Errors = theRow.GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis);
            if (Errors.Count > 0)
            {
                return "ERROR: " + string.Join("|", Errors);
            }

            // A compound without a stored total for this row shows blank instead of an error.
            if (theRow.StoichCompoundTotals_WtPc != null && theRow.StoichCompoundTotals_WtPc.ContainsKey(theStoich))
            {
                switch (CurrentViewOptions.DisplayType)
                {
                    // AutoPPM shows totals of at least 1 wt% as weight percent with the " ᵂᵗ%"
                    // suffix and smaller ones as ppm. For example 2.5 wt% keeps its percent form,
                    // while 0.05 wt% becomes 500. GetValueForSorting strips the suffix and
                    // multiplies by 10000, so both forms sort together.
                    case CompositionDisplayType.AutoPPM:
                        //Check if compound total is less than one
                        if (theRow.StoichCompoundTotals_WtPc[theStoich] >= 1)
                        {
                            return theRow.StoichCompoundTotals_WtPc[theStoich].ToString(LADRlib.Util.SignificantDigits.PrecisionString_PPMtoWtPC(CurrentViewOptions.DisplayPrecisionFormatString)) + " ᵂᵗ%";
                        }
                        else
                        {
                            //Render as PPM
                            return (theRow.StoichCompoundTotals_WtPc[theStoich] * 10000).ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                        }

                    // Stored totals are in weight percent, so ppm is the value times 10000: 0.3
                    // wt% shows as 3000.
                    case CompositionDisplayType.PPM:
                        return (theRow.StoichCompoundTotals_WtPc[theStoich] * 10000).ToString(CurrentViewOptions.DisplayPrecisionFormatString);

                    // Weight percent is the stored value formatted directly.
                    case CompositionDisplayType.WeightPercent:
                        return (theRow.StoichCompoundTotals_WtPc[theStoich]).ToString(CurrentViewOptions.DisplayPrecisionFormatString);

                    // Compound unit views leave these cells blank.
                    case CompositionDisplayType.PPMCompound:
                    case CompositionDisplayType.WeightPercentCompound:
                        return "";

                    // A display type outside the enum cases stops rendering with an exception
                    // rather than showing a guessed unit.
                    default:
                        throw new Exception("Unsupported display type.");
                }

            }
            else
            {
                // Rows without totals, or without this compound, show blank.
                return "";
            }
        }

        /// <summary>
        /// Returns true if the current display option shows the core value instead of the final processed value.
        /// </summary>
        /// <returns></returns>
        public bool ShowingCoreValue()
        {
            // When this returns true, the trace, U-Pb ratio and quant ratio getters skip their
            // row-level error short-circuit and leave it to GetDisplayValue. True covers the
            // detection limit, known value, correction factor, the "===" line, normalising mass
            // and its concentration.
            switch (CurrentViewOptions.DisplayResultsIndex)
            {
                //We are not displaying a core value.
                case 0:
                case 1:
                case 2:
                case 3:
                    return false;
                case 4:
                case 5:
                    return true;
                case 6:
                    return false;
                case 7:
                    return true;
                case 8:
                    return false;
                case 9:
                case 10:
                case 11:
                    return true;
                case 12:
                case 13:
                case 14:
                    return false;
                // Indices 15 to 29 and any out-of-range index, such as -1, end up here.
                default:
                    //We are displaying a derived value not element core
                    return true;
            }

        }

        /// <summary>
        /// Gets the cell for a mass composition column.
        /// </summary>
        /// <param name="RowObject"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string CellGetterTrace(Object RowObject, Object Tag)
        {
            // Export code passes an Isotope from the project's mass list, the same kind of object
            // the mass columns carry as Tag.
            var TheRow = RowObject as QuantResultObjectRow;
            var colMass_tag = Tag as Isotope;

            // A wrong tag type is a wiring mistake, so it throws instead of returning a cell
            // string.
            if (colMass_tag == null)
            {
                throw new Exception("Programming Error: Column tag is null or not correct type.");
            }

            // The lookup runs before the checks below, even for rows that end up blank.
            QuantResultObject aQRO = TheRow.GetResult(new MassRatioResultKey(colMass_tag));
            // A setup without trace element quantification, or one that does not include this
            // mass, shows blank. Only a configured mass with no result shows ERR: NO QRO.
            if (!TheRow.TheQuantificationSetup.EnableTraceElementQuant)
            {
                return "";
            }
            else if (TheRow.TheQuantificationSetup.GetQuantSetupUnit(colMass_tag) == null)
            {
                return "";
            }
            else if (aQRO == null)
            {
                return ERROR_STRING_NOQRO;
            }

            //Get the analysis entry
            AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

            //Get errors once up front from the QRO and the internal standard QRO
            List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis);
            // Row-level errors are fetched once per cell. In views that are not core values they
            // replace the cell text, joined with "|".
            if (Errors.Count > 0)
            {
                //If showing from low to high, if the error is at any level present the error
                if (!ShowingCoreValue())
                {
                    return "ERROR: " + string.Join("|", Errors);
                }
            }

            // From here GetDisplayValue chooses the text by DisplayResultsIndex.
            return GetDisplayValue(aQRO, AnalEntry);
        }

        /// <summary>
        /// Gets the cell for a U-Pb ratio column.
        /// </summary>
        /// <param name="RowObject"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string CellGetterUPbRatio(Object RowObject, Object Tag)
        {
            //Get the row object pair
            QuantResultObjectRow TheRow = RowObject as QuantResultObjectRow;
            // Tags come from GetRatioResultKey, both on the columns and in the export.
            MassRatioResultKey colRatio_tag = Tag as MassRatioResultKey;

            if (colRatio_tag == null)
            {
                throw new Exception("Programming Error: Column tag is null or not correct type.");
            }

            QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

            //Handle discretes
            //For discrete compositions or ages, the cell contains the result associated with the geochron ratio
            if (!TheRow.TheQuantificationSetup.EnableUPbDating)
            {
                // Setups without U-Pb dating, or without this ratio, leave the cell blank; a
                // configured ratio with no result shows ERR: NO QRO.
                return "";
            }
            else if (TheRow.TheQuantificationSetup.UPbDatingOptions.GetRatio(colRatio_tag) == null)
            {
                return "";
            }
            else if (aQRO == null)
            {
                return ERROR_STRING_NOQRO;
            }

            //Get the anal entry
            AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

            //Get errors once up front from the QRO and the internal standard QRO
            List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.UPbDating);
            // Same short-circuit as the trace getter: in non-core views a row-level U-Pb error
            // replaces the value.
            if (Errors.Count > 0)
            {
                //If showing from low to high, if the error is at any level present the error
                if (!ShowingCoreValue())
                {
                    return "ERROR: " + string.Join("|", Errors);
                }
            }

            // The ratio value itself is rendered by the shared GetDisplayValue switch.
            return GetDisplayValue(aQRO, AnalEntry);
        }

        /// <summary>
        /// Gets the cell for a U-Pb age column.
        /// </summary>
        /// <param name="RowObject"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string CellGetterUPbRatioAge(Object RowObject, Object Tag)
        {
            //Get the row object pair
            QuantResultObjectRow TheRow = RowObject as QuantResultObjectRow;
            // Age cells use the same ratio key as the ratio cells, since the age is computed from
            // that ratio's result.
            MassRatioResultKey colRatio_tag = Tag as MassRatioResultKey;

            if (colRatio_tag == null)
            {
                throw new Exception("Programming Error: Column tag is null or not correct type.");
            }

            QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

            //Handle discretes
            //For discrete compositions or ages, the cell contains the result associated with the geochron ratio
            if (!TheRow.TheQuantificationSetup.EnableUPbDating)
            {
                return "";
            }
            else if (TheRow.TheQuantificationSetup.UPbDatingOptions.GetRatio(colRatio_tag) == null)
            {
                return "";
            }
            else if (aQRO == null)
            {
                return ERROR_STRING_NOQRO;
            }

            //Get the analysis entry
            AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

            //Get errors once up front from the QRO and the internal standard QRO
            List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.UPbDating);
            // Unlike the ratio getters, this reports row-level U-Pb errors in every view, not only
            // in non-core ones.
            if (Errors.Count > 0)
            {
                return "ERROR: " + string.Join("|", Errors);
            }

            // Only the filtered, result, relative and absolute uncertainty, known and normalised
            // views give an age. The detection limit and every detail view fall through to blank.
            switch (CurrentViewOptions.DisplayResultsIndex)
            {
                //Filtered
                case 0:
                    // "< DL" appears only in the filtered view; the plain result view shows the
                    // computed age regardless.
                    if (aQRO.IsBelowDetection())
                    {
                        return "< DL";
                    }
                    else
                    {
                        // The age and its uncertainty are computed from the result using the
                        // working profile, with the current uncertainty type and multiplier.
                        return aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
                //Result
                case 1:
                    return aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                //RelUnc
                case 2:
                    // Relative percent uncertainty of the age. ShowPercentSignsOnUncertainty is
                    // switched off during exports so the cell holds a bare number.
                    return aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetRelativePercentError().ToString(CurrentViewOptions.DisplayPrecision, true, CurrentViewOptions.ShowPercentSignsOnUncertainty);
                //AbsUnc
                case 3:
                    return aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetAbsoluteError().ToString(CurrentViewOptions.DisplayPrecision, true);
                //Known
                case 5:
                    // A missing, invalid or zero known value gives a blank cell, which also keeps
                    // the division in the normalised view from dividing by zero.
                    if (aQRO.KnownComposition == null || !aQRO.KnownComposition.IsValid() || aQRO.KnownComposition.Number == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.GetKnownAgeWithUncertainty(WorkingProfile, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
                //NormKnown
                case 6:
                    if (aQRO.KnownComposition == null || !aQRO.KnownComposition.IsValid() || aQRO.KnownComposition.Number == 0)
                    {
                        return "";
                    }
                    else
                    {
                        // The measured age divided by the known age, so 101 Ma over 100 Ma shows
                        // about 1.01.
                        return ValueMath.Divide(aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier), aQRO.GetKnownAgeWithUncertainty(WorkingProfile, CurrentViewOptions.DisplayErrorMultiplier)).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
            }

            return "";
        }

        /// <summary>
        /// Concordia rho getter.
        /// </summary>
        /// <param name="RowObject"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string CellGetterUPbRho(Object RowObject, Object Tag)
        {
            //Get the row object pair
            QuantResultObjectRow TheRow = RowObject as QuantResultObjectRow;
            // Rho columns carry the Concordia object itself as their tag.
            Concordia Concord = Tag as Concordia;

            if (Concord == null)
            {
                throw new Exception("Programming Error: Column tag is null or not correct type.");
            }

            // The concordia group is recomputed on every call, so each render, sort comparison and
            // export row repeats the computation. Only the group's Rho is used here.
            WorkingProject.ComputeConcordiaAnalysisGroup(TheRow.TheQuantificationSetup, Concord, TheRow.TheAnalysisObject.GetTotalIntegrationSpan(), TheRow.TheAnalysisObject, out ConcordiaPlotRatioGroup theConcordiaRatioGroup, out List<double> GBNormValues, out List<double> rhoValues);

            // A rho of exactly zero is shown blank rather than as "0".
            if (theConcordiaRatioGroup.Rho == 0)
            {
                return "";
            }

            return theConcordiaRatioGroup.Rho.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
        }

        /// <summary>
        /// Gets the cell for a quant ratio column.
        /// </summary>
        /// <param name="RowObject"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string CellGetterQuantRatio(Object RowObject, Object Tag)
        {
            //Get the row object pair
            QuantResultObjectRow TheRow = RowObject as QuantResultObjectRow;
            // Quant ratio tags come from GetRatioResultKey on the project's quantified ratios.
            MassRatioResultKey colRatio_tag = Tag as MassRatioResultKey;

            if (colRatio_tag == null)
            {
                throw new Exception("Programming Error: Column tag is null or not correct type.");
            }

            QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

            //Handle discretes
            //For discrete compositions or ages, the cell contains the result associated with the geochron ratio
            if (!TheRow.TheQuantificationSetup.EnableQuantRatios)
            {
                // Setups without ratio quantification, or without this ratio, leave the cell
                // blank; a configured ratio with no result shows ERR: NO QRO.
                return "";
            }
            else if (TheRow.TheQuantificationSetup.RatiosToQuantify.GetRatio(colRatio_tag) == null)
            {
                return "";
            }
            else if (aQRO == null)
            {
                return ERROR_STRING_NOQRO;
            }

            //Get the anal entry
            AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

            //Get errors once up front from the QRO and the internal standard QRO
            List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.QuantifiedRatios);
            // Non-core views show row-level ratio errors in place of the value.
            if (Errors.Count > 0)
            {
                //If showing from low to high, if the error is at any level present the error
                if (!ShowingCoreValue())
                {
                    return "ERROR: " + string.Join("|", Errors);
                }
            }

            // The value is rendered by GetDisplayValue like the trace and U-Pb ratio cells.
            return GetDisplayValue(aQRO, AnalEntry);
        }

        /// <summary>
        /// Gets an absolute uncertainty value for the supplied quant result object.
        /// </summary>
        /// <param name="aQRO"></param>
        /// <param name="AnalEntry"></param>
        /// <returns></returns>
        public string CellGetterUncertaintyAbsolute(QuantResultObject aQRO, AnalysisLogEntry AnalEntry)
        {
            // A row without a result for the column's mass or ratio shows a blank cell.
            if (aQRO == null)
            {
                // Unlike GetDisplayValue, this method accepts a null result and shows blank for
                // it.
                return "";
            }

            //Local options reference
            QuantSetup TheQuantSetup = aQRO.TheQuantSetup;

            //Error check phase (these are front level - if they are missing the core data is missing)
            //Should show error and block core show
            var ErrorPresent = GetQuantErrorPresent(aQRO, AnalEntry);

            //Carve out for stoich compounds
            if (TheQuantSetup.IsAStoichCompoundComponent(aQRO.RatioKeyLookup.Mass) & !CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration)
            {
                // When measured concentrations of stoich components are turned off, such masses
                // show blank uncertainty as well. The single & evaluates both sides.
                return "";
            }

            //Value Display Phase
            //Render the value according to display options.
            if (ErrorPresent)
            {
                // Any error replaces the uncertainty with GetErrorString's text.
                return GetErrorString(aQRO, AnalEntry);
            }
            else
            {
                // U-Pb and quantified ratio uncertainties are plain absolute numbers. Trace
                // elements go through ToDisplayStringErrorAbsolute so the current unit type
                // applies, giving ppm or weight percent like the value cells.
                if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                {
                    return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetAbsoluteError().ToString(CurrentViewOptions.DisplayPrecision, true);
                }
                else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                {
                    return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetAbsoluteError().ToString(CurrentViewOptions.DisplayPrecision, true);
                }
                else
                {
                    return aQRO.ToDisplayStringErrorAbsolute(aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier), CurrentViewOptions.DisplayType, CurrentViewOptions.DisplayPrecision);
                }
            }
        }

        /// <summary>
        /// Gets the display value of the supplied quant result object.
        /// </summary>
        /// <param name="aQRO"></param>
        /// <param name="AnalEntry"></param>
        /// <returns></returns>
        public string GetDisplayValue(QuantResultObject aQRO, AnalysisLogEntry AnalEntry)
        {
            //Local options reference
            var TheQuantSetup = aQRO.TheQuantSetup;

            //Error check phase (these are front level - if they are missing the core data is missing)
            //Should show error and block core show
            var ErrorPresent = GetQuantErrorPresent(aQRO, AnalEntry);

            //Carve out for stoich compounds
            if (TheQuantSetup.IsAStoichCompoundComponent(aQRO.RatioKeyLookup.Mass) & !CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration)
            {
                // Callers in this file pass a non-null result, because the column getters return
                // ERR: NO QRO first. The stoich carve-out blanks every view of such masses.
                return "";
            }

            //Value Display Phase
            //Render the value according to display options.
            switch (CurrentViewOptions.DisplayResultsIndex)
            {
                //Filtered Results (blocks on error)
                case 0:
                    // The filtered view shows an error string whenever one exists, and otherwise
                    // applies the detection limit or filtering rules per purpose.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            //If it's a discrete result, we must check if the result is acceptable
                            if (aQRO.IsBelowDetection())
                            {
                                // U-Pb ratio results below detection show "< DL" instead of a
                                // number.
                                return "< DL";
                            }
                            else
                            {
                                return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                            }

                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            //If it's a discrete result, we must check if the result is acceptable
                            if (aQRO.IsBelowDetection())
                            {
                                // Quantified ratios follow the same below-detection rule as U-Pb
                                // ratios.
                                return "< DL";
                            }
                            else
                            {
                                return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                            }

                        }
                        else
                        {
                            // A failed secondary standard correction is only checked for trace
                            // elements; it replaces the value with a fixed error text.
                            if (aQRO.SecStdCorrectionFailed)
                            {
                                return "ERROR: Sec. Std. Correction Failed";
                            }
                            else
                            {
                                // FilteredComposition applies units, precision, uncertainty type
                                // and multiplier, and takes the quant setup as well.
                                return aQRO.FilteredComposition(CurrentViewOptions.DisplayType, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayErrorMultiplier, TheQuantSetup);
                            }

                        }
                    }
                //Results (blocks on error)
                case 1:
                    // The result view shows the value without detection limit filtering.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else
                        {
                            if (aQRO.SecStdCorrectionFailed)
                            {
                                return "ERROR: Sec. Std. Correction Failed";
                            }
                            else
                            {
                                // ToDisplayString converts the trace element value into the chosen
                                // unit type before formatting.
                                return aQRO.ToDisplayString(aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier), CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                            }

                        }
                    }
                //RelUnc
                case 2:
                    // Relative percent uncertainty; errors replace it as in the result views.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetRelativePercentError().ToString(CurrentViewOptions.DisplayPrecision, true, CurrentViewOptions.ShowPercentSignsOnUncertainty);
                    }
                    else
                    {
                        return aQRO.GetConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetRelativePercentError().ToString(CurrentViewOptions.DisplayPrecision, true, CurrentViewOptions.ShowPercentSignsOnUncertainty);
                    }
                //AbsUnc
                case 3:
                    // The absolute uncertainty view shares its logic with the uncertainty columns.
                    return CellGetterUncertaintyAbsolute(aQRO, AnalEntry);
                //Detection Limit (RAW VALUE - SHOWS DISPLAYED ERROR NO MATTER WHAT)
                case 4:
                    // Detection limits exist only for trace elements; ratio purposes show blank.
                    // Errors replace the cell first.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            return "";
                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            return "";
                        }
                        else
                        {
                            // The limit is wrapped in a Value with no uncertainty, and showing
                            // errors is forced off for it.
                            return aQRO.ToDisplayString(new Value(aQRO.DetectionLimit), CurrentViewOptions.DisplayType, false, CurrentViewOptions.DisplayPrecision);
                        }
                    }
                //Known
                case 5:
                    // The known value view does not check errors, so reference values stay visible
                    // even on rows with errors.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.KnownComposition == null)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        // Ratio known values are formatted directly; trace elements go through
                        // ToDisplayString for units.
                        return aQRO.KnownComposition.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        return aQRO.KnownComposition.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
                    else
                    {
                        return aQRO.ToDisplayString(aQRO.KnownComposition, CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                    }

                //NormKnown
                case 6:
                    // Errors replace the cell, then missing, invalid or zero known values give
                    // blank, so the division below never divides by zero.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.KnownComposition == null)
                    {
                        return "";
                    }
                    else if (!aQRO.KnownComposition.IsValid())
                    {
                        return "";
                    }
                    else if (aQRO.KnownComposition.Number == 0)
                    {
                        return "";
                    }
                    else
                    {
                        // The raw concentration divided by the known value, so 110 over a known
                        // 100 shows 1.1.
                        return ValueMath.Divide(new Value(aQRO.Concentration), aQRO.KnownComposition).ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                    }
                //Sec Std Correction Factor
                case 7:
                    // Correction factors only exist for trace elements. A failed correction shows
                    // its error text, and a missing correction shows blank.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose != QuantificationPurpose.TraceElementAnalysis)
                    {
                        return "";
                    }
                    else if (aQRO.SecStdCorrectionFailed)
                    {
                        return "ERROR: Sec. Std. Correction Failed";
                    }
                    else if (aQRO.SecStdCorrection == null)
                    {
                        return "";
                    }
                    else
                    {
                        // The factor is looked up for the column's mass in the result's correction
                        // object.
                        double CorrectionFactor = aQRO.SecStdCorrection.GetCorrectionFactorForMass(aQRO.RatioKeyLookup.Mass);
                        return CorrectionFactor.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Uncorrected Value
                case 8:
                    // The uncorrected value applies only to trace elements; ratio purposes show
                    // blank.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        return "";
                    }
                    else
                    {
                        // Same rendering as the result view but with the uncorrected
                        // concentration.
                        return aQRO.ToDisplayString(aQRO.GetUncorrectedConcentrationWithUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier), CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                    }
                //Blank LINE===========
                case 9:
                    // Selecting the "===" line shows blank cells.
                    return "";
                //Normalising Mass
                case 10:
                    // The normalising mass depends on the purpose: the internal standard for trace
                    // elements, and the denominator mass of the measured ratio or of the
                    // quantified ratio. Unknown purposes show "--".
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.RatioKeyLookup == null)
                    {
                        return "";
                    }
                    else
                    {
                        switch (aQRO.QuantPurpose)
                        {
                            case QuantificationPurpose.TraceElementAnalysis:
                                return TheQuantSetup.GetInternalStandard(aQRO.RatioKeyLookup.Mass).ToString();
                            case QuantificationPurpose.UPbDating:
                                return aQRO.RatioKeyLookup.MeasuredRatio.Mass2.ToString();
                            case QuantificationPurpose.QuantifiedRatios:
                                return aQRO.RatioKeyLookup.Ratio.Mass2.ToString();
                            default:
                                return "--";
                        }
                    }

                //Normalising Mass Concentration
                case 11:
                    // The internal standard's concentration exists only for trace elements, and is
                    // blank when missing.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        return "";
                    }
                    else if (aQRO.RatioKeyLookup == null)
                    {
                        return "";
                    }
                    else if (aQRO.InternalStandardComposition == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.ToDisplayString(aQRO.InternalStandardComposition, CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                    }
                //Uncorrected Value (Counts)
                case 12:
                    // Results computed from sweeps, shown with the currently selected uncertainty
                    // attached.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        // The value is paired with the current uncertainty so that ShowErrors can
                        // display it alongside.
                        var TempVal = new Value(aQRO.Result_Sweeps, aQRO.GetUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier));
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else
                        {
                            return aQRO.ToDisplayString(TempVal, CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                        }
                    }
                //Uncorrected Value (RoM)
                case 13:
                    // Same pattern as the sweep view, using the ratio of means result.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        var TempVal = new Value(aQRO.Result_RatioOfMeans, aQRO.GetUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier));
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else
                        {
                            return aQRO.ToDisplayString(TempVal, CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                        }
                    }
                //Uncorrected Value (MR)
                case 14:
                    // Same pattern again, using the mean ratio result.
                    if (ErrorPresent)
                    {
                        return GetErrorString(aQRO, AnalEntry);
                    }
                    else
                    {
                        var TempVal = new Value(aQRO.Result_MeanRatio, aQRO.GetUncertainty(CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier));
                        if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                        {
                            return TempVal.ToString(CurrentViewOptions.DisplayPrecision, CurrentViewOptions.ShowErrors);
                        }
                        else
                        {
                            return aQRO.ToDisplayString(TempVal, CurrentViewOptions.DisplayType, CurrentViewOptions.ShowErrors, CurrentViewOptions.DisplayPrecision);
                        }
                    }
                //Blank LINE--------------
                case 15:
                    // Selecting the "---" line shows blank cells.
                    return "";
                //Mass CPS
                case 16:
                    // The signal views read means from the result's NDSS object; a result without
                    // it shows blank. Cases 16 to 19 concern the analysed mass and 20 to 22 the
                    // normalising mass.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassA_Signal_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Mass GasBlank CPS
                case 17:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassA_BG_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Mass ggby Counts
                case 18:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        // Gas blank-subtracted total counts for the analysed mass, formatted with
                        // the precision string.
                        var FullTermCounts = aQRO.NDSS.Mean_MassA_FullTerm_Counts;
                        return FullTermCounts.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Mass ggby CPS
                case 19:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassA_FullTerm_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Normalising Mass CPS
                case 20:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassB_Signal_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Normalising Mass GBB CPS
                case 21:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassB_BG_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Normalising Mass ggby CPS
                case 22:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.NDSS == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.NDSS.Mean_MassB_FullTerm_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Mass/Mass MR CPS
                case 23:
                    // Mean of the per-point ratios in counts per second.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.Ratio_MeanRatio_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }

                //Mass/Mass RoM CPS
                case 24:
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.Ratio_RatioOfMeans_CPS.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                //Calibration Curve Value
                case 25:
                    // Calibration values are shown as plain numbers with the precision format,
                    // without units.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.Calibration_CurveValue.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }

                //Calibration Yield Value
                case 26:
                    // Yield values apply only to trace elements.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                    {
                        return aQRO.Calibration_YieldValue.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
                    else
                    {
                        return "";
                    }

                //Downhole correction
                case 27:
                    // The downhole correction factor is shown for every purpose.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.DownHole_RatioOfAverages.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }

                //Stoich Compound
                case 28:
                    // Gives the compound formula string for trace elements, or the mass symbol
                    // when the setup has no unit for that mass. The combined export writes this as
                    // its "Compound" section.
                    if (aQRO.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        return "";
                    }
                    else if (aQRO.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                    {
                        if (TheQuantSetup != null)
                        {
                            var QSU = TheQuantSetup.GetQuantSetupUnit(aQRO.RatioKeyLookup.Mass);
                            if (QSU == null)
                            {
                                return aQRO.RatioKeyLookup.Mass.SymbolString;
                            }
                            else
                            {
                                return QSU.FormulaString;
                            }
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        return "";
                    }
                //Average Time
                case 29:
                    // Mean acquisition time of the result.
                    if (aQRO == null)
                    {
                        return "";
                    }
                    else
                    {
                        return aQRO.Time_Mean.ToString(CurrentViewOptions.DisplayPrecisionFormatString);
                    }
            }

            // Any index outside 0 to 29 gives blank.
            return "";
        }

        /// <summary>
        /// Inits the control for the supplied project.
        /// </summary>
        /// <param name="_WorkingProject"></param>
        /// <param name="_WorkingProfile"></param>
        public void InitPanel(Project _WorkingProject, Profile _WorkingProfile)
        {
            // Every getter and export reads these two references, so they must be set before any
            // column is created.
            WorkingProject = _WorkingProject;
            WorkingProfile = _WorkingProfile;

            //Clear the columns
            WipeColumns();

            //Get the colouration options
            ColourationEnabled = WorkingProfile.Options.GetOption("Results.Colouration.Enabled").BooleanValue;

            // Each level gets a threshold and one profile colour. Col2 is the colour itself and
            // Col1 a lightened version of it, giving the row stripes in
            // OlvResultsTable_FormatCell.
            ColourationLvl1_Threshold = WorkingProfile.Options.GetOption("Results.Colouration.Level1.Threshold").DoubleValue;
            ColourationLvl1_Col1 = ColourHelper.Lighten(new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level1.Colour").StringValue).ToNativeObject());
            ColourationLvl1_Col2 = new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level1.Colour").StringValue).ToNativeObject();

            ColourationLvl2_Threshold = WorkingProfile.Options.GetOption("Results.Colouration.Level2.Threshold").DoubleValue;
            ColourationLvl2_Col1 = ColourHelper.Lighten(new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level2.Colour").StringValue).ToNativeObject());
            ColourationLvl2_Col2 = new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level2.Colour").StringValue).ToNativeObject();

            ColourationLvl3_Threshold = WorkingProfile.Options.GetOption("Results.Colouration.Level3.Threshold").DoubleValue;
            ColourationLvl3_Col1 = ColourHelper.Lighten(new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level3.Colour").StringValue).ToNativeObject());
            ColourationLvl3_Col2 = new Colour(WorkingProfile.Options.GetOption("Results.Colouration.Level3.Colour").StringValue).ToNativeObject();

            //Get the current concentration display type
            CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration = WorkingProfile.Options.GetOption("Results.DisplayMeasuredStoichCompoundConcentration").BooleanValue;
            // The project's stored multiplier goes through the DisplayErrorMultiplier setter. A
            // stored 2 becomes index 1, and values outside 2 to 5 become index 0, which means
            // times 1.
            CurrentViewOptions.DisplayErrorMultiplier = WorkingProject.Options.GetOption("Quant.ReportedUncertaintyMultiplier").IntegerValue;

            // The default -1 and any index beyond the list are reset to 0, so the panel opens on
            // the filtered result view. The single | evaluates both comparisons.
            if (CurrentViewOptions.DisplayResultsIndex < 0 | CurrentViewOptions.DisplayResultsIndex >= tscbDisplayResults.Items.Count)
            {
                CurrentViewOptions.DisplayResultsIndex = 0;
            }

            // The chooser must be initialised before GetCurrentQSName reads it to pick the row
            // list bound just below.
            quantSetupChooser1.InitControl(WorkingProject, true);

            //Get the results list by QS selected
            Results_ByQS = WorkingProject.QuantResults.GetResultRowsByQS(WorkingProject);

            //Display the all result collection
            olvResultsTable.SetObjects(Results_ByQS[GetCurrentQSName()]);

            //Get largest DisplayIndex
            var MaxDisplayIndex = 0;
            // The highest existing display position is found so new columns are numbered after the
            // built-in ones. Built-in positions up to 12 make the first new column 13.
            foreach (var col in olvResultsTable.AllColumns)
            {
                if (col.DisplayIndex > MaxDisplayIndex)
                {
                    MaxDisplayIndex = col.DisplayIndex;
                }
            }

            // The counter now points at the first free position.
            MaxDisplayIndex++;

            //Set builtins to default name
            var DefaultNameCounter = 0;
            foreach (var col in olvResultsTable.AllColumns)
            {
                // Built-in columns are renamed "DEFAULT_COL_" plus AspectName plus a running
                // number. The counter keeps names unique when AspectName is empty or null, so the
                // LB# column becomes "DEFAULT_COL__0".
                col.Name = "DEFAULT_COL_" + col.AspectName + "_" + DefaultNameCounter.ToString();
                DefaultNameCounter++;
            }

            // Trace element columns, and the totals and stoich compound columns, exist only when a
            // setup quantifies trace elements.
            if (WorkingProject.QuantificationSetups.AnyQuantTraceElements())
            {
                //Must setup new columns
                foreach (var mass in WorkingProject.ProjectData.ListOfMasses)
                {
                    // Each mass gets a composition column followed by an uncertainty column,
                    // unless it is skipped as a stoich compound component below.
                    OLVColumn NewColumn;

                    //Do not make mass columns for isotopes assigned to stoich compounds unless requested
                    if (WorkingProject.QuantificationSetups.AllIsAStoichCompoundComponent(mass) & !CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration)
                    { continue; }

                    //Create the composition column
                    NewColumn = new OLVColumn();
                    // All dynamic columns share width 100, minimum 4 and read-only cells, with
                    // consecutive display positions.
                    NewColumn.Width = 100;
                    NewColumn.MinimumWidth = 4;
                    NewColumn.IsEditable = false;
                    NewColumn.Text = mass.ToString();
                    NewColumn.DisplayIndex = MaxDisplayIndex;
                    NewColumn.LastDisplayIndex = MaxDisplayIndex;
                    MaxDisplayIndex++;
                    //Tag column with related mass for settings
                    NewColumn.Tag = mass;

                    // The name prefix identifies the column kind and the mass.
                    NewColumn.Name = "TRACE_COMP_" + mass;

                    // The closure captures the variable NewColumn, which is reassigned to the
                    // uncertainty column further down. Both columns are tagged with the same mass,
                    // so the getter resolves the same mass either way.
                    NewColumn.AspectGetter = delegate (object rowObject)
                    {
                        return CellGetterTrace(rowObject, NewColumn.Tag);
                    };

                    //Add the column to the internal list
                    MassCompositionColumns.Add(NewColumn);

                    //Tag column with same rules for the uncertainty
                    NewColumn = new OLVColumn();
                    NewColumn.Width = 100;
                    NewColumn.MinimumWidth = 4;
                    NewColumn.IsEditable = false;
                    // The header embeds the uncertainty label current at this moment. Headers are
                    // only set here, so a later change of uncertainty type keeps the old label
                    // until InitPanel runs again.
                    NewColumn.Text = "(" + mass.ToString() + ") " + CurrentViewOptions.CurrentUncertaintyTypeLabel;
                    NewColumn.DisplayIndex = MaxDisplayIndex;
                    NewColumn.LastDisplayIndex = MaxDisplayIndex;
                    MaxDisplayIndex++;
                    //Tag column with related mass for settings
                    NewColumn.Tag = mass;

                    NewColumn.Name = "TRACE_UNC_" + mass;

                    // The uncertainty getter only fills cells in the filtered and result views;
                    // every other view leaves these columns blank.
                    NewColumn.AspectGetter = delegate (object rowObject)
                    {
                        //Get the row object pair
                        QuantResultObjectRow TheRow = rowObject as QuantResultObjectRow;
                        Isotope colMass_tag = NewColumn.Tag as Isotope;

                        if (colMass_tag == null)
                        {
                            throw new Exception("Programming Error: Column tag is null or not correct type.");
                        }

                        QuantResultObject aQRO = TheRow.GetResult(new MassRatioResultKey(colMass_tag));

                        //Get the anal entry
                        AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

                        // Index 2 and above, including all the detail views, give blank
                        // uncertainty cells.
                        if (CurrentViewOptions.DisplayResultsIndex > 1)
                        {
                            return "";
                        }

                        //Get errors once up front from the QRO and the internal standard QRO
                        List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis);
                        // Row-level trace element errors appear here even when the result itself
                        // exists.
                        if (Errors.Count > 0)
                        {
                            return "ERROR: " + string.Join("|", Errors);
                        }

                        // The absolute uncertainty rendering is shared with the absolute
                        // uncertainty view.
                        return CellGetterUncertaintyAbsolute(aQRO, AnalEntry);
                    };
                    //Add the column to the internal list
                    MassCompositionUncertaintyColumns.Add(NewColumn);
                }

                //Stoich Compound totals
                StoichCompoundTotalColumns.Add(olvCol_ElTotal);
                // The element total is always part of the stoich group; the compound total is
                // added only when some setup defines stoich compounds. Both designer columns
                // therefore appear only through AssignColumns.
                if (WorkingProject.QuantificationSetups.AnyStoichCompounds())
                {
                    StoichCompoundTotalColumns.Add(olvCol_CompTotal);
                }
                // Effective names are set on all stoich compounds before ToName supplies the
                // headers below.
                WorkingProject.QuantificationSetups.SetAllStoichEffectiveNames();
                // Stoich compound columns have no separate uncertainty column.
                foreach (var NewCompFormula in WorkingProject.QuantificationSetups.GetAllStoichCompounds())
                {
                    var NewColumn = new OLVColumn();
                    NewColumn.Width = 100;
                    NewColumn.MinimumWidth = 4;
                    NewColumn.IsEditable = false;
                    NewColumn.Text = NewCompFormula.ToName();
                    NewColumn.DisplayIndex = MaxDisplayIndex;
                    NewColumn.LastDisplayIndex = MaxDisplayIndex;
                    MaxDisplayIndex++;
                    //Tag column with related mass stoich compound
                    NewColumn.Tag = NewCompFormula;

                    // Names use the compound's string form after the prefix.
                    NewColumn.Name = "STOICH_COMPOUND_" + NewCompFormula;

                    // The captured NewColumn here is declared inside the loop body and never
                    // reassigned, so each getter reads its own compound tag.
                    NewColumn.AspectGetter = delegate (object rowObject)
                    {
                        return CellGetterStoichCompound(rowObject, NewColumn.Tag);
                    };

                    // The compound columns come after the two totals in the stoich group.
                    StoichCompoundTotalColumns.Add(NewColumn);
                }

            }

            //U-Pb stuff
            foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
            {
                //Add the new column for the ratio
                OLVColumn NewColumn = new OLVColumn();
                // Each U-Pb ratio gets a ratio column and an uncertainty column, plus age and age
                // uncertainty columns for known decays.
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = theRatio.Name;
                NewColumn.DisplayIndex = MaxDisplayIndex;
                NewColumn.LastDisplayIndex = MaxDisplayIndex;
                MaxDisplayIndex++;
                //Tag column with related ratio for settings
                NewColumn.Tag = theRatio.GetRatioResultKey();

                // Names join the kind prefix with the ratio key's string form.
                NewColumn.Name = "UPb_RATIO_" + theRatio.GetRatioResultKey();

                // NewColumn is reassigned up to three more times in this iteration, but every
                // column gets a tag from theRatio.GetRatioResultKey(), so the getter resolves the
                // same ratio.
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    return CellGetterUPbRatio(rowObject, NewColumn.Tag);
                };

                //Add the column to the internal list
                UPbRatioRatioColumns.Add(NewColumn);

                //Add the new column for the uncertainty
                NewColumn = new OLVColumn();
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = "(" + theRatio.Name + ") " + CurrentViewOptions.CurrentUncertaintyTypeLabel;
                NewColumn.DisplayIndex = MaxDisplayIndex;
                NewColumn.LastDisplayIndex = MaxDisplayIndex;
                MaxDisplayIndex++;
                //Tag column with related ratio for settings
                NewColumn.Tag = theRatio.GetRatioResultKey();

                NewColumn.Name = "UPb_RATIO_UNC_" + theRatio.GetRatioResultKey();

                // Same rules as the trace element uncertainty columns but using U-Pb errors.
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    //Get the row object pair
                    QuantResultObjectRow TheRow = rowObject as QuantResultObjectRow;
                    MassRatioResultKey colRatio_tag = NewColumn.Tag as MassRatioResultKey;

                    if (colRatio_tag == null)
                    {
                        throw new Exception("Programming Error: Column tag is null or not correct type.");
                    }

                    QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

                    //Get the anal entry
                    AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

                    // Only the filtered and result views fill ratio uncertainty cells.
                    if (CurrentViewOptions.DisplayResultsIndex > 1)
                    {
                        return "";
                    }

                    //Get errors once up front from the QRO and the internal standard QRO
                    List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.UPbDating);
                    // Row-level U-Pb errors show here as well as in the ratio column.
                    if (Errors.Count > 0)
                    {
                        return "ERROR: " + string.Join("|", Errors);
                    }

                    return CellGetterUncertaintyAbsolute(aQRO, AnalEntry);
                };

                //Add the column to the internal list
                UPbRatioRatioUncertaintyColumns.Add(NewColumn);

                //Add age columns if and only if the ratio is a known geochronology parent-daughter pair
                if (KnownRadiogenicDecays.GetKnownReaction(theRatio.Ratio) == null)
                {
                    // Ratios without a known radiogenic decay get no age columns; the loop
                    // continues with the next ratio.
                    continue;
                }
                else
                {
                    //Add the new column for the ratio
                    NewColumn = new OLVColumn();
                    NewColumn.Width = 100;
                    NewColumn.MinimumWidth = 4;
                    NewColumn.IsEditable = false;
                    // Age headers add " Age (Ma)" to the ratio name, the same text GetTableData
                    // uses for the export headers.
                    NewColumn.Text = theRatio.Name + " Age (Ma)";
                    NewColumn.DisplayIndex = MaxDisplayIndex;
                    NewColumn.LastDisplayIndex = MaxDisplayIndex;
                    MaxDisplayIndex++;
                    //Tag column for settings
                    NewColumn.Tag = theRatio.GetRatioResultKey();

                    NewColumn.Name = "UPb_AGE_" + theRatio.GetRatioResultKey();

                    // Age values come from CellGetterUPbRatioAge, which supports its own subset of
                    // views.
                    NewColumn.AspectGetter = delegate (object rowObject)
                    {
                        return CellGetterUPbRatioAge(rowObject, NewColumn.Tag);
                    };

                    //Add the column to the internal list
                    UPbRatioAgeColumns.Add(NewColumn);

                    //Add the new column for the uncertainty
                    NewColumn = new OLVColumn();
                    NewColumn.Width = 100;
                    NewColumn.MinimumWidth = 4;
                    NewColumn.IsEditable = false;
                    NewColumn.Text = "(" + theRatio.Name + " Age (Ma)) " + CurrentViewOptions.CurrentUncertaintyTypeLabel;
                    NewColumn.DisplayIndex = MaxDisplayIndex;
                    NewColumn.LastDisplayIndex = MaxDisplayIndex;
                    MaxDisplayIndex++;
                    //Tag column for settings
                    NewColumn.Tag = theRatio.GetRatioResultKey();

                    NewColumn.Name = "UPb_AGE_UNC_" + theRatio.GetRatioResultKey();

                    // The age uncertainty column shows the absolute error of the computed age.
                    NewColumn.AspectGetter = delegate (object rowObject)
                    {
                        //Get the row object pair
                        QuantResultObjectRow TheRow = rowObject as QuantResultObjectRow;
                        MassRatioResultKey colRatio_tag = NewColumn.Tag as MassRatioResultKey;

                        if (colRatio_tag == null)
                        {
                            throw new Exception("Programming Error: Column tag is null or not correct type.");
                        }

                        QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

                        //Get the anal entry
                        AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

                        // Like the other uncertainty columns, it is blank outside the filtered and
                        // result views.
                        if (CurrentViewOptions.DisplayResultsIndex > 1)
                        {
                            return "";
                        }

                        //Get errors once up front from the QRO and the internal standard QRO
                        List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.UPbDating);
                        if (Errors.Count > 0)
                        {
                            return "ERROR: " + string.Join("|", Errors);
                        }
                        else if (aQRO == null)
                        {
                            // A missing result shows blank here rather than ERR: NO QRO, and a
                            // result carrying an error shows GetErrorString's text.
                            return "";
                        }
                        else if (aQRO.ContainsError())
                        {
                            return GetErrorString(aQRO, AnalEntry);
                        }
                        else
                        {
                            // The percent-sign flag is passed even for the absolute error, and
                            // exports switch it off.
                            return aQRO.GetAgeWithUncertainty(WorkingProfile, CurrentViewOptions.CurrentUncertaintyType, CurrentViewOptions.DisplayErrorMultiplier).GetAbsoluteError().ToString(CurrentViewOptions.DisplayPrecision, true, CurrentViewOptions.ShowPercentSignsOnUncertainty);
                        }
                    };

                    //Add the column to the internal list
                    UPbRatioAgeUncertaintyColumns.Add(NewColumn);
                }
            }

            //U-Pb concordia stuff
            foreach (var theConcord in LADRlib.Analysis.RadiogenicDating.ConcordiaFactory.GetAvailableConcordia(WorkingProject))
            {
                //Add the new column for the ratio
                OLVColumn NewColumn = new OLVColumn();
                // One rho column is created for each concordia available in the project.
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = "Rho: " + theConcord.Name;
                NewColumn.DisplayIndex = MaxDisplayIndex;
                NewColumn.LastDisplayIndex = MaxDisplayIndex;
                MaxDisplayIndex++;
                //Tag column with related ratio for settings
                NewColumn.Tag = theConcord;

                // Names use the concordia name, so two concordia with the same name would get the
                // same column name.
                NewColumn.Name = "UPb_RHO_" + theConcord.Name;

                // The getter recomputes the concordia group for each cell.
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    return CellGetterUPbRho(rowObject, NewColumn.Tag);
                };

                //Add the column to the internal list
                UPbRhoColumns.Add(NewColumn);
            }

            // Each quantified ratio gets a value column and an uncertainty column, paired by index
            // like the other groups.
            foreach (var TheQR in WorkingProject.QuantificationSetups.GetAllQuantRatios())
            {
                //Add the new column for the ratio
                OLVColumn NewColumn = new OLVColumn();
                // Headers use the ratio's mass ratio string, matching the export header.
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = TheQR.MassRatio.MassRatioString;
                NewColumn.DisplayIndex = MaxDisplayIndex;
                NewColumn.LastDisplayIndex = MaxDisplayIndex;
                MaxDisplayIndex++;
                //Tag column with related ratio for settings
                NewColumn.Tag = TheQR.GetRatioResultKey();

                // The prefix keeps these names apart from the U-Pb ratio columns that may share a
                // key.
                NewColumn.Name = "QR_RATIO_" + TheQR.GetRatioResultKey();

                // NewColumn is reassigned to the uncertainty column, which carries a key from the
                // same ratio, so the lookup refers to that ratio.
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    return CellGetterQuantRatio(rowObject, NewColumn.Tag);
                };

                //Add the column to the internal list
                QuantRatioCompositionColumns.Add(NewColumn);

                //Add the new column for the uncertainty
                NewColumn = new OLVColumn();
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = "(" + TheQR.MassRatio.MassRatioString + ") " + CurrentViewOptions.CurrentUncertaintyTypeLabel;
                NewColumn.DisplayIndex = MaxDisplayIndex;
                NewColumn.LastDisplayIndex = MaxDisplayIndex;
                MaxDisplayIndex++;
                //Tag column with related ratio for settings
                NewColumn.Tag = TheQR.GetRatioResultKey();

                NewColumn.Name = "QR_UNC_" + TheQR.GetRatioResultKey();

                // Same rules as the other uncertainty getters, using quantified ratio errors.
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    //Get the row object pair
                    QuantResultObjectRow TheRow = rowObject as QuantResultObjectRow;
                    MassRatioResultKey colRatio_tag = NewColumn.Tag as MassRatioResultKey;

                    if (colRatio_tag == null)
                    {
                        throw new Exception("Programming Error: Column tag is null or not correct type.");
                    }

                    QuantResultObject aQRO = TheRow.GetResult(colRatio_tag);

                    //Get the anal entry
                    AnalysisLogEntry AnalEntry = TheRow.TheAnalysisObject;

                    // Blank outside the filtered and result views.
                    if (CurrentViewOptions.DisplayResultsIndex > 1)
                    {
                        return "";
                    }

                    //Get errors once up front from the QRO and the internal standard QRO
                    List<string> Errors = TheRow.GetTopLevelErrors(QuantificationPurpose.QuantifiedRatios);
                    if (Errors.Count > 0)
                    {
                        return "ERROR: " + string.Join("|", Errors);
                    }

                    return CellGetterUncertaintyAbsolute(aQRO, AnalEntry);
                };

                //Add the column to the internal list
                QuantRatioCompositionUncertaintyColumns.Add(NewColumn);
            }

            //After all columns assigned, set the shown columns
            AssignColumns(CurrentViewOptions.ShowErrorColumns);

            //Load the saved column resizing and ordering
            OLVTableHelper.Restore(olvResultsTable, LastTableState);

            // This runs after the columns are assigned and the saved layout restored, so header
            // icons are set on the final column objects.
            UpdateColumnHeaderIcons();
        }

        /// <summary>
        /// Columns are removed from the table while the lists still hold them, because
        /// RemoveAllColumns finds them through these lists. Clearing the lists first would leave
        /// the old columns in the table.
        /// </summary>
        private void WipeColumns()
        {
            RemoveAllColumns();
            MassCompositionColumns.Clear();
            MassCompositionUncertaintyColumns.Clear();
            UPbRatioRatioColumns.Clear();
            UPbRatioRatioUncertaintyColumns.Clear();
            UPbRatioAgeColumns.Clear();
            UPbRatioAgeUncertaintyColumns.Clear();
            QuantRatioCompositionColumns.Clear();
            QuantRatioCompositionUncertaintyColumns.Clear();
            StoichCompoundTotalColumns.Clear();
            UPbRhoColumns.Clear();
        }

        /// <summary>
        /// The two designer total columns are removed by name because they can be in AllColumns
        /// either from the designer or from the stoich group.
        /// </summary>
        private void RemoveAllColumns()
        {
            if (olvResultsTable.AllColumns.Contains(olvCol_ElTotal))
            {
                olvResultsTable.AllColumns.Remove(olvCol_ElTotal);
            }
            if (olvResultsTable.AllColumns.Contains(olvCol_CompTotal))
            {
                olvResultsTable.AllColumns.Remove(olvCol_CompTotal);
            }

            // Contains is checked before every removal, so columns that are not currently assigned
            // are skipped.
            foreach (var col in MassCompositionColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }

            }

            foreach (var col in MassCompositionUncertaintyColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in UPbRatioRatioColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in UPbRatioRatioUncertaintyColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in UPbRatioAgeColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in UPbRatioAgeUncertaintyColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in QuantRatioCompositionColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in QuantRatioCompositionUncertaintyColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in StoichCompoundTotalColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            foreach (var col in UPbRhoColumns)
            {
                if (olvResultsTable.AllColumns.Contains(col))
                {
                    olvResultsTable.AllColumns.Remove(col);
                }
            }

            // RebuildColumns applies the reduced AllColumns list to the header shown on screen.
            olvResultsTable.RebuildColumns();
        }

        /// <summary>
        /// Rebuilds the dynamic part of the table from the column lists and the current Show flags,
        /// optionally placing each uncertainty column straight after its value column.
        /// </summary>
        private void AssignColumns(bool IncludeUncertaintyColumns)
        {
            // Removing first keeps any column from being added twice when this runs again, as each
            // toggle button does.
            RemoveAllColumns();

            foreach (var col in MassCompositionColumns)
            {
                // Display positions from the previous assignment are reset to -1 before the
                // columns are re-added.
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in MassCompositionUncertaintyColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in UPbRatioRatioColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in UPbRatioRatioUncertaintyColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in UPbRatioAgeColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in UPbRatioAgeUncertaintyColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in QuantRatioCompositionColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in QuantRatioCompositionUncertaintyColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in StoichCompoundTotalColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            foreach (var col in UPbRhoColumns)
            {
                col.DisplayIndex = -1;
                col.LastDisplayIndex = -1;
            }

            //Concentration columns
            if (CurrentViewOptions.ShowConcentrations)
            {

                // The concentration group adds the stoich totals and compounds first, then each
                // mass column with its uncertainty column when requested. Masses A and B with
                // uncertainties give A, (A) unc, B, (B) unc.
                for (var i = 0; i < StoichCompoundTotalColumns.Count; i++)
                {
                    olvResultsTable.AllColumns.Add(StoichCompoundTotalColumns[i]);
                }

                for (var i = 0; i < MassCompositionColumns.Count; i++)
                {
                    olvResultsTable.AllColumns.Add(MassCompositionColumns[i]);
                    if (IncludeUncertaintyColumns)
                    {
                        // The index check keeps the pairing safe if the uncertainty list is
                        // shorter than the value list.
                        if (i < MassCompositionUncertaintyColumns.Count)
                        {
                            olvResultsTable.AllColumns.Add(MassCompositionUncertaintyColumns[i]);
                        }
                    }
                }
            }

            //UPb ratio columns
            if (CurrentViewOptions.ShowRatios)
            {
                // U-Pb ratio columns are paired with their uncertainty columns in the same way.
                for (var i = 0; i < UPbRatioRatioColumns.Count; i++)
                {

                    olvResultsTable.AllColumns.Add(UPbRatioRatioColumns[i]);

                    if (IncludeUncertaintyColumns)
                    {
                        if (i < UPbRatioRatioUncertaintyColumns.Count)
                        {
                            olvResultsTable.AllColumns.Add(UPbRatioRatioUncertaintyColumns[i]);
                        }
                    }
                }

                // Rho columns need both ShowRatios and the profile option, and come after the U-Pb
                // ratio columns.
                if (WorkingProfile.Options.GetOption("Results.UPb.ShowRhos").BooleanValue)
                {
                    for (var i = 0; i < UPbRhoColumns.Count; i++)
                    {
                        olvResultsTable.AllColumns.Add(UPbRhoColumns[i]);
                    }
                }
            }

            //UPb age columns
            if (CurrentViewOptions.ShowAges)
            {
                // Age columns follow the ratios and are controlled only by ShowAges.
                for (var i = 0; i < UPbRatioAgeColumns.Count; i++)
                {

                    olvResultsTable.AllColumns.Add(UPbRatioAgeColumns[i]);

                    if (IncludeUncertaintyColumns)
                    {
                        if (i < UPbRatioAgeUncertaintyColumns.Count)
                        {
                            olvResultsTable.AllColumns.Add(UPbRatioAgeUncertaintyColumns[i]);
                        }
                    }
                }
            }

            // Quantified ratio columns also depend on ShowRatios but are placed after the age
            // columns.
            if (CurrentViewOptions.ShowRatios)
            {
                //Add quant ratio columns
                for (var i = 0; i < QuantRatioCompositionColumns.Count; i++)
                {

                    olvResultsTable.AllColumns.Add(QuantRatioCompositionColumns[i]);

                    if (IncludeUncertaintyColumns)
                    {
                        if (i < QuantRatioCompositionUncertaintyColumns.Count)
                        {
                            olvResultsTable.AllColumns.Add(QuantRatioCompositionUncertaintyColumns[i]);
                        }
                    }
                }
            }

            // The header is rebuilt once, after all additions.
            olvResultsTable.RebuildColumns();
        }

        /// <summary>
        /// Gets the currently selected analysis.
        /// </summary>
        /// <returns></returns>
        private AnalysisLogEntry GetCurrentlySelectedAnalysis()
        {
            // Returns null unless exactly one row is selected.
            AnalysisLogEntry destAnal = null;
            //if single selection
            if (olvResultsTable.SelectedIndices.Count == 1)
            {
                destAnal = (AnalysisLogEntry)olvResultsTable.SelectedObject;
            }

            //return result
            return destAnal;
        }

        /// <summary>
        /// Saves the current table as CSV.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Writes a short header block and then the table as shown, through TableSave, to a CSV
            // file chosen in the dialog.
            saveFileDialog_CSV.FileName = "";
            saveFileDialog_CSV.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastFileOutputFolder();
            DialogResult result = saveFileDialog_CSV.ShowDialog(this.ParentForm);  // Show the dialog

            //If ok, save
            if (result == DialogResult.OK)
            {
                // The folder of the chosen file is remembered and offered as the starting folder
                // next time.
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastFileOutputFolder(saveFileDialog_CSV.FileName);

                try
                {
                    //Write out
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog_CSV.FileName);

                    // The header block holds a timestamp, the project file name and the current
                    // profile file name between dashed lines.
                    sw.WriteLine("-----------------------------------------------------------------------------------------------");
                    sw.WriteLine("LADRlib Test Program Output File " + DateTime.Now.ToString());
                    sw.WriteLine("Project: " + WorkingProject.ProjectFileName);
                    sw.WriteLine("Profile: " + LADRlib.ProfileManager.CurrentWorkingFilename);
                    sw.WriteLine("-----------------------------------------------------------------------------------------------");

                    //Save Table
                    TableSave.SaveAsCSVAutoInvoke(olvResultsTable, sw);

                    // The writer is closed only after the table has been written.
                    sw.Close();
                }
                catch (Exception criticalError)
                {
                    // Any failure while writing ends in a message box showing the exception text,
                    // not a crash.
                    CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The file cold not be saved. The error message was:\n\n" +
                        criticalError.Message, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Decrease the precision.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Precision is never reduced below LorsaNor_Consts.MinDisplayPrecision, and the redraw
            // happens only when it actually changes.
            if (CurrentViewOptions.DisplayPrecision > LorsaNor_Consts.MinDisplayPrecision)
            {
                CurrentViewOptions.DisplayPrecision--;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Increase the precision.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Precision is never raised above MaxDisplayPrecision.
            if (CurrentViewOptions.DisplayPrecision < MaxDisplayPrecision)
            {
                CurrentViewOptions.DisplayPrecision++;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Updates the status of all buttons and menus to the select option.
        /// </summary>
        public void UpdateGUI()
        {
            //Configure editing options and update toolbar
            toolStripButton1.Visible = LADRlibSystem.DEVELOPMENT_VERSION;

            // Before InitPanel nothing more is updated; only the Unc. Exp. button's visibility has
            // been set at this point.
            if (WorkingProject == null)
            {
                return;
            }
            if (WorkingProfile == null)
            {
                return;
            }

            // Handlers are detached while the combo boxes are set from code, so
            // SelectedIndexChanged does not start another UpdateGUI. They are reattached at the
            // end.
            RemoveToolBarEventHandlers();

            // An index of -1 is accepted and clears the selection. An index beyond the items
            // throws ArgumentOutOfRangeException; the catch ignores it, and the assignments after
            // the failing one in this block are skipped.
            try
            {
                tsbReportedErrorMultiplier.SelectedIndex = CurrentViewOptions.ErrorMultiplierIndex;
                tscbDisplayUnits.SelectedIndex = CurrentViewOptions.DisplayUnitsIndex;
                tscbDisplayUncertainty.SelectedIndex = CurrentViewOptions.DisplayUncertaintyIndex;
                tscbDisplayResults.SelectedIndex = CurrentViewOptions.DisplayResultsIndex;
            }
            catch
            {

            }

            // Button states follow the same precision limits that the click handlers enforce.
            if (CurrentViewOptions.DisplayPrecision > LorsaNor_Consts.MinDisplayPrecision)
            {
                btnDecreasePrecision.Enabled = true;
            }
            else
            {
                btnDecreasePrecision.Enabled = false;
            }

            if (CurrentViewOptions.DisplayPrecision < MaxDisplayPrecision)
            {
                btnIncreasePrecision.Enabled = true;
            }
            else
            {
                btnIncreasePrecision.Enabled = false;
            }

            if (CurrentViewOptions.ShowErrors)
            {
                btnErrors.Image = LorsaNor_Icons_v1.CheckTrue_32;
            }
            else
            {
                btnErrors.Image = LorsaNor_Icons_v1.CheckFalse_32;
            }

            // Saving is enabled only when the project has analyses.
            if (WorkingProject != null && WorkingProject.AnalysisLog.AnalysisList.Count > 0)
            {
                btnSaveResults.Enabled = true;
            }
            else
            {
                btnSaveResults.Enabled = false;
            }

            // The font menu limits of 3 and 30 points match the clamping in SetTableFontSize.
            if (olvResultsTable.Font.Size <= 3)
            {
                fontSmallerToolStripMenuItem.Enabled = false;
            }
            else
            {
                fontSmallerToolStripMenuItem.Enabled = true;
            }

            if (olvResultsTable.Font.Size >= 30)
            {
                fontLargerToolStripMenuItem.Enabled = false;
            }
            else
            {
                fontLargerToolStripMenuItem.Enabled = true;
            }

            //Age Columns Button
            btnToggle_ShowAges.Visible = WorkingProject.QuantificationSetups.AnyUPbDating();
            if (CurrentViewOptions.ShowAges)
            {
                btnToggle_ShowAges.Image = LorsaNor_Icons_v1.CheckTrue_32;
            }
            else
            {
                btnToggle_ShowAges.Image = LorsaNor_Icons_v1.CheckFalse_32;
            }

            //Ratio Columns Button
            btnToggle_ShowRatios.Visible = WorkingProject.QuantificationSetups.AnyUPbDating() | WorkingProject.QuantificationSetups.AnyQuantRatios();
            if (CurrentViewOptions.ShowRatios)
            {
                btnToggle_ShowRatios.Image = LorsaNor_Icons_v1.CheckTrue_32;
            }
            else
            {
                btnToggle_ShowRatios.Image = LorsaNor_Icons_v1.CheckFalse_32;
            }

            //Element Columns Button
            btnToggle_ShowElements.Visible = WorkingProject.QuantificationSetups.AnyQuantTraceElements();
            // The element toggle follows trace element quantification.
            if (CurrentViewOptions.ShowConcentrations)
            {
                btnToggle_ShowElements.Image = LorsaNor_Icons_v1.CheckTrue_32;
            }
            else
            {
                btnToggle_ShowElements.Image = LorsaNor_Icons_v1.CheckFalse_32;
            }

            //If only one toggle is shown, hide buttons
            if (btnToggle_ShowAges.Visible & !btnToggle_ShowRatios.Visible & !btnToggle_ShowElements.Visible |
                !btnToggle_ShowAges.Visible & btnToggle_ShowRatios.Visible & !btnToggle_ShowElements.Visible |
                !btnToggle_ShowAges.Visible & !btnToggle_ShowRatios.Visible & btnToggle_ShowElements.Visible)
            {
                // When exactly one toggle would be visible, all three are hidden. A project with
                // only trace elements shows none, while one with U-Pb dating shows both the ages
                // and ratios toggles.
                btnToggle_ShowAges.Visible = false;
                btnToggle_ShowRatios.Visible = false;
                btnToggle_ShowElements.Visible = false;
            }
            // The chooser updates its own state before the handlers come back.
            quantSetupChooser1.UpdateGUI();

            // Handlers are reattached before the list rebuild, so user changes after this point
            // trigger updates again.
            AssignToolBarEventHandlers();
            // BuildList re-runs every cell getter so the new options take effect; passing true
            // keeps the selection and scroll position.
            olvResultsTable.BuildList(true);
        }

        /// <summary>
        /// Opens the selected cell statistics.
        /// </summary>
        private void inspectStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's Tag decides which StatisticsExplorer constructor is used. Without a
            // Tag there is nothing to show.
            if (inspectStatisticsToolStripMenuItem.Tag == null)
            {
                return;
            }

            string StatTitle = inspectStatisticsToolStripMenuItem.Text;
            // The Tag is only set together with a text starting with "Inspect Statistics: " in
            // olvResultsTable_CellRightClick, so once the Tag check passes the prefix is there to
            // cut off.
            StatTitle = StatTitle.Substring("Inspect Statistics: ".Length);

            // A list of Value objects comes from right-clicking a ratio column.
            if (inspectStatisticsToolStripMenuItem.Tag is List<Value>)
            {
                using (var form = new StatisticsExplorer((List<Value>)inspectStatisticsToolStripMenuItem.Tag, StatTitle))
                {
                    form.ShowDialog(this.ParentForm);
                }
            }
            else if (inspectStatisticsToolStripMenuItem.Tag is DataList)
            {
                // A DataList comes from a mass column and is shown with the project's minimum
                // system noise.
                var NoiseLevel = WorkingProject.Options.GetOption("Quant.MinSystemNoise").DoubleValue;
                using (var form = new StatisticsExplorer((DataList)inspectStatisticsToolStripMenuItem.Tag, NoiseLevel, StatTitle))
                {
                    form.ShowDialog(this.ParentForm);
                }
            }
            else if (inspectStatisticsToolStripMenuItem.Tag is List<NormDataPoint>)
            {
                // This form also takes the ratio error multiplier option as a second noise level.
                var NoiseLevel = WorkingProject.Options.GetOption("Quant.MinSystemNoise").DoubleValue;
                var RatioNoiseLevel = WorkingProject.Options.GetOption("Quant.RatioErrorMultiplier").DoubleValue;
                using (var form = new StatisticsExplorer((List<NormDataPoint>)inspectStatisticsToolStripMenuItem.Tag, NoiseLevel, RatioNoiseLevel, StatTitle))
                {
                    form.ShowDialog(this.ParentForm);
                }
            }
        }

        /// <summary>
        /// Builds the context menu for the clicked cell and shows it only when there is something
        /// to inspect.
        /// </summary>
        private void olvResultsTable_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            //Get the row object pair
            if (e.Model == null || e.Column == null || e.Column.Tag == null)
            {
                // Clicks outside data cells or on untagged columns are left to default handling.
                e.Handled = false;
                return;
            }

            var rowObject = e.Model as QuantResultObjectRow;
            var theAnalEntry = rowObject.TheAnalysisObject;

            if (theAnalEntry == null)
            {
                // A row without an analysis has no integration periods to collect data from.
                return;
            }

            Isotope colMass = e.Column.Tag as Isotope;
            MassRatioResultKey colRatio = e.Column.Tag as MassRatioResultKey;

            // Columns tagged with a stoich compound or a concordia match neither type and produce
            // no menu. The single & evaluates both tests.
            if (colMass == null & colRatio == null)
            {
                return;
            }

            // Tracks whether either menu item was filled in. Items not filled this time keep their
            // Tag and text from the previous right-click.
            var Shown = false;


            //Present dialog option for raw measured data
            if (colMass != null)
            {
                // Raw data for the mass from every integration period of the analysis is gathered
                // into one DataList.
                DataList TempDataList = new DataList();
                foreach (var TimePeriod in theAnalEntry.IntegrationPeriods)
                {
                    TempDataList.Add(WorkingProject.ProjectData.GetMassDataList(colMass, TimePeriod.StartTime, TimePeriod.EndTime).MassData);
                }

                if (TempDataList != null && TempDataList.Count > 0)
                {
                    inspectStatisticsToolStripMenuItem.Tag = TempDataList;
                    // The text is shaped "Inspect Statistics: <mass> | <analysis> (<count>
                    // values)", and its prefix is later removed to form the window title.
                    inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + colMass + " | " + theAnalEntry.Name + " (" + TempDataList.Count + " values)";
                    Shown = true;
                }

                // The result object is stored on the calculation item for CalculationExplorer.
                var CalculationQRO = rowObject.GetResult(new MassRatioResultKey(colMass));
                if (CalculationQRO != null)
                {
                    inspectCalculationToolStripMenuItem.Text = "Inspect Calculation: " + colMass + " | " + theAnalEntry.Name;
                    inspectCalculationToolStripMenuItem.Tag = CalculationQRO;
                    Shown = true;
                }
            }

            //Present dialog option for raw ratio data
            if (colRatio != null)
            {
                // For ratio columns, the CPS ratio of each normalised data point is collected from
                // every integration period, after that period's clean-up options for the setup and
                // purpose are worked out.
                List<Value> TempDataList = new List<Value>();
                foreach (var TimePeriod in theAnalEntry.IntegrationPeriods)
                {
                    //Get CorTimes
                    CleanUpRatioOptions CorTimes = WorkingProject.GetNormCleanUpOptionsForQuantification(rowObject.TheQuantificationSetup, colRatio.MeasuredRatio.Mass1, colRatio.MeasuredRatio.Mass2, colRatio.QuantPurpose, TimePeriod);

                    // The data view key and the interferences come from the row's own setup, so
                    // the points match those the result was computed from.
                    foreach (var dt in WorkingProject.GetNormDataList(colRatio.MeasuredRatio.Mass1, colRatio.MeasuredRatio.Mass2, TimePeriod, CorTimes, null, rowObject.TheQuantificationSetup.Interferences, rowObject.TheQuantificationSetup.GetDataViewKey(colRatio.QuantPurpose)))
                    {
                        TempDataList.Add(new Value(dt.RatioCPS));
                    }
                }

                if (TempDataList != null && TempDataList.Count > 0)
                {
                    inspectStatisticsToolStripMenuItem.Tag = TempDataList;
                    // The text adds the purpose after the count so U-Pb and quantified ratios on
                    // the same masses can be told apart.
                    inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + colRatio.MeasuredRatio.MassRatioString + " | " + theAnalEntry.Name + " (" + TempDataList.Count + " values) | " + colRatio.QuantPurpose;
                    Shown = true;
                }

                // The ratio key from the column selects the result to explore.
                QuantResultObject CalculationQRO = rowObject.GetResult(colRatio);
                if (CalculationQRO != null)
                {
                    inspectCalculationToolStripMenuItem.Text = "Inspect Calculation: " + colRatio + " | " + theAnalEntry.Name + " | " + colRatio.QuantPurpose;
                    inspectCalculationToolStripMenuItem.Tag = CalculationQRO;
                    Shown = true;
                }
            }

            //Do not show empty options menu
            if (Shown)
            {
                // e.Location is in table coordinates, so it is converted to screen coordinates
                // before the menu is shown there.
                statCellDropDown.Show(olvResultsTable.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// The comparison avoids a redraw when the index has not changed.
        /// </summary>
        private void tscbReportedErrorMultiplier_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentViewOptions.ErrorMultiplierIndex != tsbReportedErrorMultiplier.SelectedIndex)
            {
                CurrentViewOptions.ErrorMultiplierIndex = tsbReportedErrorMultiplier.SelectedIndex;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Toggling uncertainty display only needs a redraw, because the getters read ShowErrors on
        /// every call.
        /// </summary>
        private void btnErrors_Click(object sender, EventArgs e)
        {
            CurrentViewOptions.ShowErrors = !CurrentViewOptions.ShowErrors;
            UpdateGUI();
        }

        /// <summary>
        /// Same bounds as the other decrease handler; this is the one attached to the toolbar
        /// button.
        /// </summary>
        private void btnDecreasePrecision_Click(object sender, EventArgs e)
        {
            if (CurrentViewOptions.DisplayPrecision > LorsaNor_Consts.MinDisplayPrecision)
            {
                CurrentViewOptions.DisplayPrecision--;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Same bounds as the other increase handler; this is the one attached to the toolbar
        /// button.
        /// </summary>
        private void btnIncreasePrecision_Click(object sender, EventArgs e)
        {
            if (CurrentViewOptions.DisplayPrecision < MaxDisplayPrecision)
            {
                CurrentViewOptions.DisplayPrecision++;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Column widths are fitted to the current content.
        /// </summary>
        private void btnFitCols_Click(object sender, EventArgs e)
        {
            OLVTableHelper.FitToContent(olvResultsTable);
        }

        /// <summary>
        /// The new view index is stored, and UpdateGUI redraws all cells through the getters.
        /// </summary>
        private void tsDisplayResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentViewOptions.DisplayResultsIndex != tscbDisplayResults.SelectedIndex)
            {
                CurrentViewOptions.DisplayResultsIndex = tscbDisplayResults.SelectedIndex;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Changing units updates the header icons and then redraws the table through UpdateGUI.
        /// </summary>
        private void tscbDisplayUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Units are stored without a comparison. UpdateColumnHeaderIcons already calls
            // UpdateGUI when icons change, so switching between plain and compound units redraws
            // twice.
            CurrentViewOptions.DisplayUnitsIndex = tscbDisplayUnits.SelectedIndex;
            UpdateColumnHeaderIcons();
            UpdateGUI();
        }

        /// <summary>
        /// Sets the molecule header icon on every mass composition and uncertainty column when a
        /// compound unit is chosen, and clears it otherwise.
        /// </summary>
        private void UpdateColumnHeaderIcons()
        {
            // Theme drawing of headers is turned off before header image keys are set.
            olvResultsTable.HeaderUsesThemes = false;

            var ColumnHeaderIconTag = "";
            switch (CurrentViewOptions.DisplayType)
            {
                case CompositionDisplayType.AutoPPM:
                case CompositionDisplayType.PPM:
                case CompositionDisplayType.WeightPercent:
                    ColumnHeaderIconTag = "";
                    break;
                case CompositionDisplayType.PPMCompound:
                case CompositionDisplayType.WeightPercentCompound:
                    ColumnHeaderIconTag = "HEADER_MOLECULE";
                    break;
                default:
                    // A display type outside the enum cases throws, as in
                    // CellGetterStoichCompound.
                    throw new Exception("Unsupported display type.");
            }

            //Set all to the same icon, update needed flag needs to be changed
            var UpdateNeeded = false;
            // Only columns whose key actually changes set the update flag, so repeated calls with
            // the same unit cause no redraw.
            foreach (var col in MassCompositionColumns)
            {
                if (col.HeaderImageKey != ColumnHeaderIconTag)
                {
                    col.HeaderImageKey = ColumnHeaderIconTag;
                    UpdateNeeded = true;
                }
            }
            foreach (var col in MassCompositionUncertaintyColumns)
            {
                if (col.HeaderImageKey != ColumnHeaderIconTag)
                {
                    col.HeaderImageKey = ColumnHeaderIconTag;
                    UpdateNeeded = true;
                }
            }

            // The redraw happens only when at least one header changed.
            if (UpdateNeeded)
            {
                UpdateGUI();
            }
        }

        /// <summary>
        /// Changing the uncertainty type redraws, but the uncertainty column headers keep the label
        /// set in InitPanel.
        /// </summary>
        private void tscbUncertainty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentViewOptions.DisplayUncertaintyIndex != tscbDisplayUncertainty.SelectedIndex)
            {
                CurrentViewOptions.DisplayUncertaintyIndex = tscbDisplayUncertainty.SelectedIndex;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Gets the current table font size.
        /// </summary>
        /// <returns></returns>
        public float GetCurrentTableFontSize()
        {
            // Read by the font buttons to step from the current size.
            return this.olvResultsTable.Font.Size;
        }

        /// <summary>
        /// Sets a new table font size.
        /// </summary>
        /// <param name="NewFontSize"></param>
        public void SetTableFontSize(float NewFontSize)
        {
            //Limit lower
            if (NewFontSize < 3f)
            {
                // Sizes are clamped to 3 to 30 points: 2 becomes 3 and 31 becomes 30.
                NewFontSize = 3f;
            }
            //Limit upper
            if (NewFontSize > 30)
            {
                NewFontSize = 30;
            }

            // A new Font keeps the family and style and only changes the size.
            this.olvResultsTable.Font = new Font(this.olvResultsTable.Font.Name, NewFontSize, this.olvResultsTable.Font.Style);
        }

        /// <summary>
        /// Resets the font size to the default value.
        /// </summary>
        public void ResetFontSize()
        {
            // The default size is taken from a freshly created ObjectListView, so reset follows
            // the library default instead of a fixed number.
            var A = new ObjectListView();
            SetTableFontSize(A.Font.Size);
        }

        private void fontLarger_Click(object sender, EventArgs e)
        {
            // Each step is 2 points, so 9.75 becomes 11.75; SetTableFontSize caps the result at
            // 30.
            SetTableFontSize(GetCurrentTableFontSize() + 2f);
            UpdateGUI();
        }

        private void fontSmaller_Click(object sender, EventArgs e)
        {
            // Shrinking stops at 3 points through the same clamp.
            SetTableFontSize(GetCurrentTableFontSize() - 2f);
            UpdateGUI();
        }

        private void fontReset_Click(object sender, EventArgs e)
        {
            // UpdateGUI follows so the font menu enablement matches the new size.
            ResetFontSize();
            UpdateGUI();
        }

        private void resetDisplayOptions(object sender, EventArgs e)
        {
            // Restores font, sorting, column visibility, view options and setup selection, then
            // refits the columns.
            ResetFontSize();

            //Reset view order
            olvResultsTable.ResetColumnFiltering();
            // The default order is ascending AL#, with no secondary sort column.
            olvResultsTable.PrimarySortColumn = olvCol_AnalLogNum;
            olvResultsTable.PrimarySortOrder = SortOrder.Ascending;
            olvResultsTable.SecondarySortColumn = null;

            // Every setup's row list in Results_ByQS is sorted, not only the one on screen.
            SortAllResultsByColumn(olvCol_AnalLogNum, SortOrder.Ascending);

            //Default Display Settings
            foreach (var col in olvResultsTable.AllColumns)
            {
                // Columns hidden by the user become visible again.
                col.IsVisible = true;
            }

            //Reset view options
            CurrentViewOptions = new TableViewOptions();
            // The fresh options take the stoich display flag from the profile and the multiplier
            // from the project, as InitPanel does. Its -1 results index is replaced by 0 just
            // after.
            CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration = WorkingProfile.Options.GetOption("Results.DisplayMeasuredStoichCompoundConcentration").BooleanValue;
            CurrentViewOptions.DisplayErrorMultiplier = WorkingProject.Options.GetOption("Quant.ReportedUncertaintyMultiplier").IntegerValue;
            CurrentViewOptions.DisplayResultsIndex = 0;

            //Details
            quantSetupChooser1.SetQS(null);

            //Update GUI to reflect new selections without triggering chain events
            QuantSetupChooser1_NewQS(sender, e);
            // Ensures the table is visible again after the reset.
            olvResultsTable.Visible = true;
            // UpdateGUI pushes the reset indices into the combo boxes without triggering their
            // handlers.
            UpdateGUI();

            // Fitting happens last, after the new options have produced the final cell text.
            OLVTableHelper.FitToContent(olvResultsTable);
        }

        private void btnToggle_ShowAges_Click(object sender, EventArgs e)
        {
            // The Show flag changes which column groups AssignColumns adds, so the columns are
            // rebuilt before the redraw.
            CurrentViewOptions.ShowAges = !CurrentViewOptions.ShowAges;
            AssignColumns(CurrentViewOptions.ShowErrorColumns);
            UpdateGUI();
        }

        private void btnToggle_ShowRatios_Click(object sender, EventArgs e)
        {
            // The ratios toggle also controls rho and quantified ratio columns.
            CurrentViewOptions.ShowRatios = !CurrentViewOptions.ShowRatios;
            AssignColumns(CurrentViewOptions.ShowErrorColumns);
            UpdateGUI();
        }

        private void btnToggle_ShowElements_Click(object sender, EventArgs e)
        {
            // The elements toggle also controls the totals and stoich compound columns.
            CurrentViewOptions.ShowConcentrations = !CurrentViewOptions.ShowConcentrations;
            AssignColumns(CurrentViewOptions.ShowErrorColumns);
            UpdateGUI();
        }

        /// <summary>
        /// Builds the key and value rows written before exported tables. From a worker thread the
        /// whole call runs on the UI thread via Invoke, which blocks until the result has been
        /// assigned.
        /// </summary>
        private List<List<string>> GetExtraInformationAutoInvoke(TableViewOptions BaseView, bool IncludeCurrentDisplayInformation)
        {
            if (this.InvokeRequired)
            {
                List<List<string>> ExtraInfo = null;
                this.Invoke((Action)(() =>
                {
                    ExtraInfo = GetExtraInformationAutoInvoke(BaseView, IncludeCurrentDisplayInformation);
                }));

                return ExtraInfo;
            }
            else
            {
                // As a side effect, CurrentViewOptions is replaced by BaseView and stays that way
                // after the call.
                CurrentViewOptions.Set(BaseView);

                ColumnCounter it;
                // GetTableData runs only to obtain the column counts; its rows are discarded.
                GetTableData(out it);

                List<List<string>> output = new List<List<string>>();

                // Each inner list becomes one output row, first the label and then the value.
                output.Add(new List<string>() { "Software Version", "1.1.07" });
                output.Add(new List<string>() { "Software Date", VersionNumber.GetBuildDateFullStamp() });
                output.Add(new List<string>() { "Profile", ProfileManager.CurrentWorkingFilename });
                output.Add(new List<string>() { "Project", WorkingProject.ProjectFileName });
                // The data type is taken from the first original data file. Without files the row
                // holds only its label.
                if (WorkingProject.OriginalDataFiles.Count > 0)
                {
                    output.Add(new List<string>() { "Data File Type", WorkingProject.OriginalDataFiles[0].ExpectedFormat.ToString() });
                }
                else
                {
                    output.Add(new List<string>() { "Data File Type" });
                }

                output.Add(new List<string>() { "# Data Files", WorkingProject.OriginalDataFiles.Count().ToString() });
                // The invariant culture keeps the timestamp format the same on every machine.
                output.Add(new List<string>() { "Export Timestamp", DateTime.Now.ToString(CultureInfo.InvariantCulture) });

                // Units and the displayed quantity are written only for single-table saves.
                // Combined exports pass false because each section names its own view.
                if (IncludeCurrentDisplayInformation)
                {
                    output.Add(new List<string>() { "Showing", tscbDisplayResults.Text });
                    output.Add(new List<string>() { "Units", tscbDisplayUnits.Text });
                }
                // These two rows take the combo boxes' text as currently shown, not the values in
                // BaseView.
                output.Add(new List<string>() { "Reported Uncertainty Level", tscbDisplayUncertainty.Text });
                output.Add(new List<string>() { "Reported Uncertainty", tsbReportedErrorMultiplier.Text });
                // Column counts are left out when the export format option equals the string
                // compared here.
                if (WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue != "v1.1.03")
                {
                    output.Add(new List<string>() { "# Information Columns", it.NumInfoCols.ToString() });
                    output.Add(new List<string>() { "# Stoich. Element Columns", it.NumStoichElementCols.ToString() });
                    output.Add(new List<string>() { "# Mass Columns", it.NumTraceElementCols.ToString() });
                    output.Add(new List<string>() { "# UPb Ratio Columns", it.NumUPbRatioCols.ToString() });
                    output.Add(new List<string>() { "# UPb Age Columns", it.NumUPbAgeCols.ToString() });
                    output.Add(new List<string>() { "# Quant Ratio Columns", it.NumQuantRatioCols.ToString() });
                }

                //Time templates
                List<TimingTemplate> TemplatesToSave = WorkingProject.GetAssignedTimingTemplates();

                // A blank row separates the header from the timing template table.
                output.Add(new List<string>() { "" });
                output.Add(new List<string>() { "Timing Template", "Sweep Time (ms)" });
                foreach (var TimeTemp in TemplatesToSave)
                {
                    // Summed sweep time is multiplied by 1000, so 0.25 seconds is written as
                    // "250".
                    output.Add(new List<string>() { TimeTemp.UniqueName, (TimeTemp.SummedSweepTime() * 1000).ToString() });
                }

                output.Add(new List<string>() { "" });
                output.Add(new List<string>() { "", "Dwell Times (ms) by Timing Template" });

                // The header row for the dwell table: "Mass", then one column per assigned
                // template.
                List<string> tst = new List<string>() { "Mass" };
                foreach (var TimeTemp in TemplatesToSave)
                {
                    tst.Add(TimeTemp.UniqueName);
                }

                output.Add(tst);
                // One row per project mass, with one dwell time per template formatted "F5", so 10
                // ms becomes "10.00000". A template with no entry for the mass gets an empty cell.
                foreach (var Tstv in WorkingProject.ProjectData.ListOfMasses)
                {
                    List<string> tst2 = new List<string>();
                    // The row is added before it is filled; since it is the same list object, the
                    // cells added afterwards still appear in the output.
                    output.Add(tst2);

                    tst2.Add(Tstv.ToString());
                    foreach (var TimeTemp in TemplatesToSave)
                    {

                        TimingTemplateEntry te = TimeTemp.GetEntry(Tstv);
                        if (te != null)
                        {
                            tst2.Add(te.DwellTime_ms.ToString("F5"));
                        }
                        else
                        {
                            tst2.Add("");
                        }
                    }
                }

                return output;
            }
        }

        /// <summary>
        /// Holds how many export columns each group produced. GetTableData fills it, and groups
        /// left out of the export stay at 0.
        /// </summary>
        public class ColumnCounter
        {
            /// <summary>
            /// Counts the fixed information columns, 13 or 11 depending on export format.
            /// </summary>
            public int NumInfoCols;
            public int NumStoichElementCols;
            public int NumTraceElementCols;
            public int NumUPbRatioCols;
            public int NumUPbAgeCols;
            public int NumQuantRatioCols;
        }

        /// <summary>
        /// Returns a header row followed by one row per result of the setup currently chosen.
        /// Columns follow the project's setups and CurrentViewOptions rather than the table's
        /// visible columns, and no uncertainty columns are written.
        /// </summary>
        private List<List<string>> GetTableData(out ColumnCounter ColCounter)
        {
            //Create a export object for the current QS
            int ColumnMarker = 0;
            // The counter object is created fresh for each call.
            ColCounter = new ColumnCounter();
            List<List<string>> ReturnList = new List<List<string>>();

            var HeaderRow = new List<string>();
            ReturnList.Add(HeaderRow);

            //Headers
            if (WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue != "v1.1.03")
            {
                HeaderRow.Add("LB#");
                HeaderRow.Add("AL#");
            }
            HeaderRow.Add("Source Filename");
            HeaderRow.Add("Sample");
            HeaderRow.Add("Analysis");
            HeaderRow.Add("Quant Setup");
            HeaderRow.Add("Comment");
            HeaderRow.Add("Spot Size (µm)");
            HeaderRow.Add("Start (s)");
            HeaderRow.Add("End (s)");
            HeaderRow.Add("Time (s)");
            HeaderRow.Add("Element Total");
            HeaderRow.Add("Compound Total");
            // The information columns count is taken before any group is added.
            ColCounter.NumInfoCols = HeaderRow.Count;
            // ColumnMarker holds the start of the next group, so each group count is a difference.
            // With 13 information columns and 3 stoich compounds, the stoich count is 3 and the
            // marker moves to 16.
            ColumnMarker = HeaderRow.Count;

            // Concentration headers need both trace element quantification and ShowConcentrations;
            // the single & evaluates both.
            if (WorkingProject.QuantificationSetups.AnyQuantTraceElements() & CurrentViewOptions.ShowConcentrations)
            {
                //Stoich headers
                foreach (var stoich in WorkingProject.QuantificationSetups.GetAllStoichCompounds())
                {
                    // Stoich compound headers come before the mass headers, the same order the
                    // data rows use.
                    HeaderRow.Add(stoich.ToName());
                }
                ColCounter.NumStoichElementCols = HeaderRow.Count - ColumnMarker;
                ColumnMarker = HeaderRow.Count;

                //Trace element headers
                foreach (var mass in WorkingProject.ProjectData.ListOfMasses)
                {
                    //Do not make mass columns for isotopes assigned to stoich compounds unless requested
                    if (WorkingProject.QuantificationSetups.AllIsAStoichCompoundComponent(mass) & !CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration)
                    { continue; }

                    // The skip rule for stoich component masses is the same as in InitPanel and in
                    // the row loop below, so headers and cells stay aligned.
                    HeaderRow.Add(mass.ToString());
                }
                ColCounter.NumTraceElementCols = HeaderRow.Count - ColumnMarker;
                ColumnMarker = HeaderRow.Count;
            }

            //UPb headers

            if (WorkingProject.QuantificationSetups.AnyUPbDating() & CurrentViewOptions.ShowRatios)
            {
                foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
                {
                    HeaderRow.Add(theRatio.Name);
                }

                // Rho headers reuse the rho column texts, and the row loop iterates the same list,
                // so headers and values line up.
                if (WorkingProfile.Options.GetOption("Results.UPb.ShowRhos").BooleanValue & WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue != "v1.1.03")
                {
                    foreach (var theConc in this.UPbRhoColumns)
                    {
                        HeaderRow.Add(theConc.Text);
                    }
                }

                ColCounter.NumUPbRatioCols = HeaderRow.Count - ColumnMarker;
                ColumnMarker = HeaderRow.Count;
            }

            if (WorkingProject.QuantificationSetups.AnyUPbDating() & CurrentViewOptions.ShowAges)
            {
                foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
                {
                    // Only ratios with a known decay get an age header, matching the condition in
                    // the row loop.
                    if (KnownRadiogenicDecays.GetKnownReaction(theRatio.Ratio) != null)
                    {
                        HeaderRow.Add(theRatio.Name + " Age (Ma)");
                    }
                }

                ColCounter.NumUPbAgeCols = HeaderRow.Count - ColumnMarker;
                ColumnMarker = HeaderRow.Count;
            }

            //Stoich ratio headers
            if (WorkingProject.QuantificationSetups.AnyQuantRatios() & CurrentViewOptions.ShowRatios)
            {
                foreach (var Ratio in WorkingProject.QuantificationSetups.GetAllQuantRatios())
                {
                    // Quantified ratio headers use the mass ratio string, matching the table
                    // header.
                    HeaderRow.Add(Ratio.MassRatio.MassRatioString);
                }

                ColCounter.NumQuantRatioCols = HeaderRow.Count - ColumnMarker;
                ColumnMarker = HeaderRow.Count;
            }

            //Get analysis output in the new format
            List<QuantResultObjectRow> CurrentResults = Results_ByQS[GetCurrentQSName()];

            //Make room to store results in output
            for (var i = 0; i < CurrentResults.Count; i++)
            {
                // All row lists are created before the parallel run, so each task only adds to its
                // own list, offset by one for the header row.
                ReturnList.Add(new List<string>());
            }

            // Rows are built in parallel on worker threads, so every getter called below runs
            // concurrently and reads the shared CurrentViewOptions. Row order is still set by the
            // index.
            LADRlib.Util.Parallel.RunTasks(CurrentResults.Count, delegate (int i)
            {
                //Each row pair here
                QuantResultObjectRow theRow = CurrentResults[i];

                //Add required columns 
                List<string> TableData = ReturnList[i + 1];

                // The export format option is read again for each row.
                if (WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue != "v1.1.03")
                {
                    // Positions are 1-based as in the table; an entry not found gives "0".
                    TableData.Add("" + (WorkingProject.LogBookLedger.Log.IndexOf(theRow.TheLogBookEntry) + 1));
                    TableData.Add("" + (WorkingProject.AnalysisLog.AnalysisList.IndexOf(theRow.TheAnalysisObject) + 1));
                }
                TableData.Add(theRow.TheLogBookEntry.SourceFilename);
                TableData.Add(theRow.TheLogBookEntry.SampleName);
                TableData.Add(theRow.TheAnalysisObject.Name);
                TableData.Add(theRow.TheQuantificationSetup.UniqueName);
                TableData.Add(theRow.TheAnalysisObject.AnalysisComment);
                TableData.Add(theRow.TheLogBookEntry.LaserParameters.SpotSize.ToString());
                // The time cells use the same "N3" formatting as the table columns.
                TableData.Add(theRow.TheAnalysisObject.GetTotalIntegrationSpanRelativeToSample(WorkingProject.LogBookLedger).StartTime.ToString("N3"));
                TableData.Add(theRow.TheAnalysisObject.GetTotalIntegrationSpanRelativeToSample(WorkingProject.LogBookLedger).EndTime.ToString("N3"));
                TableData.Add(theRow.TheAnalysisObject.GetTotalIntegrationTime().ToString("N3"));
                // Totals are blank outside the filtered and result views, as in the table.
                TableData.Add(CellGetterElementTotal(theRow));
                TableData.Add(CellGetterCompoundTotal(theRow));

                //Add stoich composition columns
                if (WorkingProject.QuantificationSetups.AnyQuantTraceElements() & CurrentViewOptions.ShowConcentrations)
                {
                    //Stoich headers
                    foreach (var stoich in WorkingProject.QuantificationSetups.GetAllStoichCompounds())
                    {
                        // Standards and compound unit views get blank stoich cells. The single |
                        // evaluates all three tests.
                        if (theRow.TheLogBookEntry.LogBookEntryType.IsAStandard() | CurrentViewOptions.DisplayType == CompositionDisplayType.WeightPercentCompound | CurrentViewOptions.DisplayType == CompositionDisplayType.PPMCompound)
                        {
                            TableData.Add("");
                        }
                        else
                        //Get top level errors only - everything else is reported by the top check
                        {
                            // A row-level error fills each stoich cell; otherwise
                            // CellGetterStoichCompound formats it and repeats these checks itself.
                            List<string> Errors = theRow.GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis);
                            if (Errors.Count > 0)
                            {
                                TableData.Add("ERROR: " + string.Join("|", Errors));
                            }
                            else
                            {
                                TableData.Add(CellGetterStoichCompound(theRow, stoich));
                            }
                        }
                    }

                    //Add trace element columns

                    //Trace element headers
                    foreach (var mass in WorkingProject.ProjectData.ListOfMasses)
                    {
                        //Do not make mass columns for isotopes assigned to stoich compounds unless requested
                        if (WorkingProject.QuantificationSetups.AllIsAStoichCompoundComponent(mass) & !CurrentViewOptions.DisplayMeasuredStoichCompoundConcentration)
                        { continue; }

                        // The mass is passed as the tag, the same kind of object the mass columns
                        // carry.
                        TableData.Add(CellGetterTrace(theRow, mass));
                    }
                }

                //Add U-Pb columns
                if (WorkingProject.QuantificationSetups.AnyUPbDating() & CurrentViewOptions.ShowRatios)
                {
                    foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
                    {
                        // A newly built ratio key is passed for each cell, as the U-Pb columns do.
                        TableData.Add(CellGetterUPbRatio(theRow, theRatio.GetRatioResultKey()));
                    }

                    if (WorkingProfile.Options.GetOption("Results.UPb.ShowRhos").BooleanValue & WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue != "v1.1.03")
                    {
                        foreach (var theCol in this.UPbRhoColumns)
                        {
                            // Rho cells pass each column's Concordia tag, so the concordia group
                            // is computed again for each row.
                            TableData.Add(CellGetterUPbRho(theRow, theCol.Tag));
                        }
                    }
                }

                if (WorkingProject.QuantificationSetups.AnyUPbDating() & CurrentViewOptions.ShowAges)
                {
                    foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
                    {
                        if (KnownRadiogenicDecays.GetKnownReaction(theRatio.Ratio) != null)
                        {
                            // Age cells appear only for known decays, matching the header loop.
                            TableData.Add(CellGetterUPbRatioAge(theRow, theRatio.GetRatioResultKey()));
                        }
                    }
                }


                //Add stoich ratio columns
                if (WorkingProject.QuantificationSetups.AnyQuantRatios() & CurrentViewOptions.ShowRatios)
                {
                    //Trace element headers
                    foreach (var theRatio in WorkingProject.QuantificationSetups.GetAllQuantRatios())
                    {
                        // Quantified ratio cells use the same getter as the table.
                        TableData.Add(CellGetterQuantRatio(theRow, theRatio.GetRatioResultKey()));
                    }
                }
            });
            // The first list is the header and every further list is one result row.
            return ReturnList;
        }

        /// <summary>
        /// Saves the setup currently chosen as a single CSV table in the current view, with ppm
        /// forced in place of AutoPPM.
        /// </summary>
        private void btnSaveResults_Click(object sender, EventArgs e)
        {
            // The file name is cleared so the dialog does not offer the previous file.
            saveFileDialog_CSV.FileName = "";
            saveFileDialog_CSV.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastFileOutputFolder();
            DialogResult result = saveFileDialog_CSV.ShowDialog(this.ParentForm);  // Show the dialog

            //If ok, save
            if (result == DialogResult.OK)
            {
                // The chosen folder is remembered for the next dialog.
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastFileOutputFolder(saveFileDialog_CSV.FileName);

                try
                {
                    // The using block closes the writer even if writing fails partway.
                    using (StreamWriter sw = new StreamWriter(saveFileDialog_CSV.FileName))
                    {
                        // Cell formatting and percent signs are switched off so the exported cells
                        // hold plain values.
                        PrepareTableForSavingAutoInvoke();

                        // The snapshot of the current view is restored after writing.
                        var CurView = SaveTableViewAutoInvoke();

                        //Set to force ppm only
                        var SaveView = CurView.Clone();
                        // AutoPPM would mix ppm and " ᵂᵗ%" cells, so the saved copy uses plain
                        // ppm.
                        if (SaveView.DisplayType == CompositionDisplayType.AutoPPM)
                        {
                            SaveView.DisplayType = CompositionDisplayType.PPM;
                        }

                        // All getters now read the save view.
                        CurrentViewOptions.Set(SaveView);
                        sw.WriteLine("-----------------------------------------------------------------------------------------------");

                        // Header rows are joined with plain commas, while the table below goes
                        // through EncodeCSV.
                        foreach (List<string> theList in GetExtraInformationAutoInvoke(SaveView, true))
                        {
                            // Each header list becomes one comma-separated line.
                            sw.WriteLine(string.Join(",", theList));
                        }

                        sw.WriteLine("-----------------------------------------------------------------------------------------------");

                        // The table is written for the setup currently chosen, header row first.
                        LADRlib.Util.CSV.EncodeCSV(GetTableData(out ColumnCounter itemp), sw);

                        // Cell formatting and percent signs are turned back on before the view is
                        // restored.
                        FinishTableAfterSavingAutoInvoke();
                        // Restoring the snapshot also rebuilds the columns and redraws.
                        ApplyTableViewAndUpdateAutoInvoke(CurView);
                    }
                }
                catch (Exception criticalError)
                {
                    // Failures are shown to the user in a message box.
                    CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The file cold not be saved. The error message was:\n\n" +
                        criticalError.Message, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Starts the combined CSV export, which runs as a background task.
        /// </summary>
        private void tsbSaveCombined_CSV_Click(object sender, EventArgs e)
        {
            // The method only shows the dialog on the UI thread; the writing happens in the
            // background delegate.
            SaveCombinedCSVAsync();
        }
        private void SaveCombinedCSVAsync()
        {
            // The dialog starts with an empty name in the last used folder.
            saveFileDialog_CSV.FileName = "";
            saveFileDialog_CSV.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastFileOutputFolder();
            // The project file name without its extension is suggested, so "run1.proj" becomes
            // "run1.csv".
            if (!string.IsNullOrEmpty(ProjectManager.CurrentWorkingFilename) & !string.IsNullOrWhiteSpace(ProjectManager.CurrentWorkingFilename))
            {
                saveFileDialog_CSV.FileName = System.IO.Path.GetFileNameWithoutExtension(ProjectManager.CurrentWorkingFilename) + ".csv";
            }
            // The dialog is owned by the parent form.
            DialogResult result = saveFileDialog_CSV.ShowDialog(this.ParentForm);  // Show the dialog

            //If ok, save
            if (result == DialogResult.OK)
            {
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastFileOutputFolder(saveFileDialog_CSV.FileName);
                // The name is copied into a local before the background delegate captures it.
                var TargetFilename = saveFileDialog_CSV.FileName;

                ((LorsaNorForm)FindForm()).GenericAsync("saving CSV", delegate ()
                {
                    // Inside the background delegate these helpers marshal to the UI thread
                    // themselves.
                    PrepareTableForSavingAutoInvoke();

                    // Despite its name, this clones the options directly on the calling thread.
                    var CurView = SaveTableViewAutoInvoke();

                    try
                    {
                        using (StreamWriter sw = new StreamWriter(TargetFilename))
                        {
                            //Export with full on display settings
                            //Force PPM everywhere
                            var SaveView = CurView.Clone();
                            // The combined export uses ppm, all column groups, no inline
                            // uncertainties, no uncertainty columns and maximum precision.
                            SaveView.SetForCombinedFileExport();

                            sw.WriteLine("-----------------------------------------------------------------------------------------------");

                            // The information block leaves out the "Showing" and "Units" rows,
                            // since each section below states its own view.
                            foreach (List<string> theList in GetExtraInformationAutoInvoke(SaveView, false))
                            {
                                sw.WriteLine(string.Join(",", theList));
                            }

                            sw.WriteLine("-----------------------------------------------------------------------------------------------");

                            //For each of the displayed settings
                            List<Tuple<string, TableViewOptions>> SaveParameters = new List<Tuple<string, TableViewOptions>>();

                            // With the export format string compared here only five sections are
                            // written; otherwise the full set follows.
                            if (WorkingProfile.Options.GetOption("Results.ExportFormat").StringValue == "v1.1.03")
                            {
                                // Each Clone(n) picks the view by combo box index: 0 filtered, 1
                                // result, 2 relative uncertainty, 3 absolute uncertainty, 4
                                // detection limit.
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("FilteredConcentration_PPM", SaveView.Clone(0)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Concentration_PPM", SaveView.Clone(1)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_Percent", SaveView.Clone(2)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_PPM", SaveView.Clone(3)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("DetectionLimit_PPM", SaveView.Clone(4)));
                            }
                            else
                            {
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("FilteredConcentration_PPM", SaveView.Clone(0)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Concentration_PPM", SaveView.Clone(1)));
                                // Further indices: 8 uncorrected, 19 gas blank-subtracted CPS and
                                // 17 gas blank CPS.
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("UncorrectedConcentration_PPM", SaveView.Clone(8)));
                                SaveView.ShowErrorColumns = false;
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_Percent", SaveView.Clone(2)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_PPM", SaveView.Clone(3)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("DetectionLimit_PPM", SaveView.Clone(4)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("GBSub_CPS", SaveView.Clone(19)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("GasBlank_CPS", SaveView.Clone(17)));

                                // Clone copies the options, so only the three sections added after
                                // this line use PPMCompound; the earlier ones keep ppm.
                                SaveView.DisplayType = CompositionDisplayType.PPMCompound;
                                // Index 28 writes each mass's compound formula.
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Compound", SaveView.Clone(28)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("FilteredConcentration_WtPcCompound", SaveView.Clone(0)));
                                SaveParameters.Add(new Tuple<string, TableViewOptions>("Concentration_WtPcCompound", SaveView.Clone(1)));
                            }

                            //Track Progress
                            LADRlib.Util.TaskControl.StartTrackingProgress(SaveParameters.Count);

                            //Do lastly, as this takes fairly long
                            foreach (Tuple<string, TableViewOptions> TheseOptions in SaveParameters)
                            {
                                //Track progress
                                LADRlib.Util.TaskControl.IncrementProgress();

                                //Allow abort
                                if (LADRlib.Util.TaskControl.Abort)
                                {
                                    // On abort the loop stops; the partial file is deleted once
                                    // the writer has been closed.
                                    break;
                                }

                                // Each section sets the shared view options before its table is
                                // built.
                                CurrentViewOptions.Set(TheseOptions.Item2);

                                sw.WriteLine("-----------------------------------------------------------------------------------------------");
                                // Only the section title line is written through Invoke on the UI
                                // thread; the dashed lines and the table are written on the worker
                                // thread.
                                this.Invoke((Action)(() =>
                                {
                                    sw.WriteLine("CURRENTLY DISPLAYING: " + TheseOptions.Item1);
                                }));
                                sw.WriteLine("-----------------------------------------------------------------------------------------------");

                                // Each section is a full table for the setup currently chosen,
                                // written through EncodeCSV.
                                LADRlib.Util.CSV.EncodeCSV(GetTableData(out ColumnCounter itemp), sw);

                                //Blank line between tables
                                sw.WriteLine("");
                            }
                            // Progress tracking ends whether or not the loop was aborted.
                            LADRlib.Util.TaskControl.StopTrackingProgress();
                        }

                        //Remove file if aborting
                        if (LADRlib.Util.TaskControl.Abort)
                        {
                            // Deletion happens after the using block, when the writer has released
                            // the file.
                            File.Delete(TargetFilename);
                        }

                    }
                    catch (Exception criticalError)
                    {
                        // Errors are reported to the user rather than thrown from the background
                        // task.
                        CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The file could not be saved. The error message was:\n\n" +
                            criticalError.Message.ToString(), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // These run outside the try, so the table is restored after success, error or
                    // abort alike.
                    FinishTableAfterSavingAutoInvoke();
                    // The snapshot taken before export is restored, along with the columns and the
                    // GUI.
                    ApplyTableViewAndUpdateAutoInvoke(CurView);
                });
            }
        }

        /// <summary>
        /// Starts the combined XLSX export, which runs as a background task.
        /// </summary>
        private void tsbSaveCombined_XLS_Click(object sender, EventArgs e)
        {
            SaveCombinedXLSXASync();
        }
        /// <summary>
        /// The flow matches the combined CSV export, except that sections become worksheets and
        /// numeric text becomes numbers.
        /// </summary>
        private void SaveCombinedXLSXASync()
        {
            saveFileDialog_XLSX.FileName = "";
            saveFileDialog_XLSX.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastFileOutputFolder();
            // The project file name is suggested with the ".xlsx" extension.
            if (!string.IsNullOrEmpty(ProjectManager.CurrentWorkingFilename) & !string.IsNullOrWhiteSpace(ProjectManager.CurrentWorkingFilename))
            {
                saveFileDialog_XLSX.FileName = System.IO.Path.GetFileNameWithoutExtension(ProjectManager.CurrentWorkingFilename) + ".xlsx";
            }
            // The dialog is owned by the parent form.
            DialogResult result = saveFileDialog_XLSX.ShowDialog(this.ParentForm);  // Show the dialog

            //If ok, save
            if (result == DialogResult.OK)
            {
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastFileOutputFolder(saveFileDialog_XLSX.FileName);
                // The name is copied into a local for the background delegate.
                var TargetFilename = saveFileDialog_XLSX.FileName;

                ((LorsaNorForm)FindForm()).GenericAsync("saving XLSX", delegate ()
                {
                    // Benchmark start and stop calls are paired around each stage by matching
                    // names.
                    LADRlib.Util.BenchmarkTiming.Start("ExportXLSX");

                    // Cell formatting and percent signs are switched off for the export, as in the
                    // CSV path.
                    PrepareTableForSavingAutoInvoke();

                    // The view snapshot is taken before the try so it can be restored afterwards.
                    var CurView = SaveTableViewAutoInvoke();
                    try
                    {
                        // FileInfo caches file state, so after deleting an existing file a new
                        // FileInfo is made to give ExcelPackage a fresh view of the path.
                        System.IO.FileInfo newFile = new System.IO.FileInfo(TargetFilename);

                        if (newFile.Exists)
                        {
                            newFile.Delete();  // ensures we create a new workbook
                            newFile = new System.IO.FileInfo(TargetFilename);
                        }

                        // The package is written to disk only when Save is called below.
                        using (var package = new ExcelPackage(newFile))
                        {
                            //Export with full on display settings
                            //Force PPM everywhere
                            LADRlib.Util.BenchmarkTiming.Start("ExportXLSX.InfoWorkSheet");
                            // Same combined-export settings as the CSV path.
                            var SaveView = CurView.Clone();
                            SaveView.SetForCombinedFileExport();

                            // The first sheet, "Information", holds the header rows.
                            ExcelWorksheet infoWorksheet = package.Workbook.Worksheets.Add("Information");

                            // Rows count from 0 here while worksheet cells are 1-based, hence the
                            // +1 on both indices.
                            int rowPointer = 0;
                            foreach (List<string> theList in GetExtraInformationAutoInvoke(SaveView, false))
                            {
                                for (var celli = 0; celli < theList.Count; celli++)
                                {
                                    var value = theList[celli];

                                    // Text that parses as a number is stored as a double so the
                                    // spreadsheet treats it as a number: "250" becomes 250, while
                                    // "ERROR: ..." stays text.
                                    if (Parsing.TryParseDouble(value, out double DoubleValue))
                                    {
                                        infoWorksheet.Cells[rowPointer + 1, celli + 1].Value = DoubleValue;
                                    }
                                    else
                                    {
                                        infoWorksheet.Cells[rowPointer + 1, celli + 1].Value = value;
                                    }
                                }
                                // One spreadsheet row per header list.
                                rowPointer++;
                            }
                            // Closes the benchmark for the information sheet.
                            LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX.InfoWorkSheet");

                            //For each of the displayed settings
                            List<Tuple<string, TableViewOptions>> SaveParameters = new List<Tuple<string, TableViewOptions>>()
                            {
                                //Common sheets
                                new Tuple<string, TableViewOptions>("FilteredConcentration_PPM", SaveView.Clone(0)),
                                new Tuple<string, TableViewOptions>("Concentration_PPM", SaveView.Clone(1)),
                                new Tuple<string, TableViewOptions>("UncorrectedConcentration_PPM", SaveView.Clone(8))
                            };

                            //Unique to v1.1.04+
                            SaveView.ShowErrorColumns = false;
                            // The worksheet set is fixed, whatever the export format option says.
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_Percent", SaveView.Clone(2)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("Uncertainty_PPM", SaveView.Clone(3)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("DetectionLimit_PPM", SaveView.Clone(4)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("GBSub_CPS", SaveView.Clone(19)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("GasBlank_CPS", SaveView.Clone(17)));

                            // Only the last three sheets use PPMCompound, since the earlier clones
                            // were taken before this change.
                            SaveView.DisplayType = CompositionDisplayType.PPMCompound;
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("Compound", SaveView.Clone(28)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("FilteredConcentration_WtPcCompound", SaveView.Clone(0)));
                            SaveParameters.Add(new Tuple<string, TableViewOptions>("Concentration_WtPcCompound", SaveView.Clone(1)));

                            //Track Progress, time count for each operation is 2
                            LADRlib.Util.TaskControl.StartTrackingProgress(SaveParameters.Count * 2);
                            //Do lastly, as this takes fairly long
                            foreach (Tuple<string, TableViewOptions> TheseOptions in SaveParameters)
                            {
                                // Progress was started at twice the sheet count, so each sheet
                                // counts two steps: one before its data is built and one after.
                                LADRlib.Util.BenchmarkTiming.Start("ExportXLSX.WorkSheet");

                                //Track progress
                                LADRlib.Util.TaskControl.IncrementProgress();

                                //Allow abort
                                if (LADRlib.Util.TaskControl.Abort)
                                {
                                    // On abort the loop stops, the package is not saved, and the
                                    // file is deleted.
                                    break;
                                }

                                // The shared view options switch to this sheet's view before its
                                // data is built.
                                CurrentViewOptions.Set(TheseOptions.Item2);

                                // Sheet names come from the section strings.
                                ExcelWorksheet newWorkSheet = package.Workbook.Worksheets.Add(TheseOptions.Item1);

                                LADRlib.Util.BenchmarkTiming.Start("ExportXLSX.WorkSheet.GetTableData");
                                // GetTableData builds the rows in parallel for the setup currently
                                // chosen.
                                var data = GetTableData(out ColumnCounter itemp);
                                LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX.WorkSheet.GetTableData");

                                //Track progress
                                LADRlib.Util.TaskControl.IncrementProgress();

                                LADRlib.Util.BenchmarkTiming.Start("ExportXLSX.WorkSheet.WriteWorksheet");
                                // Rows and cells are written 1-based, the header row first.
                                for (var rowi = 0; rowi < data.Count; rowi++)
                                {
                                    var theList = data[rowi];
                                    for (var celli = 0; celli < theList.Count; celli++)
                                    {
                                        var value = theList[celli];

                                        // Numeric-looking cells become doubles, as on the
                                        // information sheet.
                                        if (Parsing.TryParseDouble(value, out double DoubleValue))
                                        {
                                            newWorkSheet.Cells[rowi + 1, celli + 1].Value = DoubleValue;
                                        }
                                        else
                                        {
                                            newWorkSheet.Cells[rowi + 1, celli + 1].Value = value;
                                        }
                                    }
                                }
                                LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX.WorkSheet.WriteWorksheet");
                                LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX.WorkSheet");
                            }
                            // Progress tracking stops before saving.
                            LADRlib.Util.TaskControl.StopTrackingProgress();

                            if (!LADRlib.Util.TaskControl.Abort)
                            {
                                package.Workbook.Properties.Title = "LADR Data File";
                                package.Workbook.Properties.Author = "LADR";
                                package.Workbook.Properties.Comments = "https://www.vendor.example/ladr/";
                                package.Workbook.Properties.Company = "Example Instruments";

                                // Saving happens only when the export was not aborted.
                                LADRlib.Util.BenchmarkTiming.Start("ExportXLSX.Save");
                                package.Save();
                                LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX.Save");
                            }

                            package.Dispose();
                        }

                        //Remove file if aborting
                        if (LADRlib.Util.TaskControl.Abort)
                        {
                            // File.Delete does not throw when the file is absent, which is the
                            // case when the package was never saved.
                            File.Delete(TargetFilename);
                        }
                    }
                    catch (Exception criticalError)
                    {
                        // Failures are reported to the user in a message box.
                        CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The file could not be saved. The error message was:\n\n" +
                            criticalError.Message.ToString(), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Runs after success, error or abort, since it is outside the try.
                    FinishTableAfterSavingAutoInvoke();
                    ApplyTableViewAndUpdateAutoInvoke(CurView);

                    // Closes the benchmark started at the beginning of the export.
                    LADRlib.Util.BenchmarkTiming.Stop("ExportXLSX");
                });
            }
        }

        /// <summary>
        /// Updates the results table's options to a state amenable for data export.
        /// Must be invoked on the GUI thread!
        /// </summary>
        private void PrepareTableForSavingAutoInvoke()
        {
            // Called from background export tasks; it re-runs itself on the UI thread and returns
            // once that has finished.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    PrepareTableForSavingAutoInvoke();
                }));
                return;
            }

            // With format events off, no decoration or colouring work runs while export sections
            // change the view.
            olvResultsTable.UseCellFormatEvents = false;
            // Without percent signs, relative uncertainty cells hold bare numbers, which the XLSX
            // export can store as doubles.
            CurrentViewOptions.ShowPercentSignsOnUncertainty = false;
        }

        /// <summary>
        /// Updates the results table's options to a state amenable for visual display.
        /// Must be invoked on the GUI thread!
        /// </summary>
        private void FinishTableAfterSavingAutoInvoke()
        {
            // Marshals to the UI thread like the prepare step.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    FinishTableAfterSavingAutoInvoke();
                }));
                return;
            }

            // Restores the display settings that the prepare step changed.
            olvResultsTable.UseCellFormatEvents = true;
            CurrentViewOptions.ShowPercentSignsOnUncertainty = true;
        }
        /// <summary>
        /// The clone is taken on whatever thread calls this, without marshalling.
        /// </summary>
        public TableViewOptions SaveTableViewAutoInvoke()
        {
            return (CurrentViewOptions.Clone());
        }

        /// <summary>
        /// Marshals to the UI thread, copies the options in, rebuilds the columns with the
        /// snapshot's uncertainty column setting, and redraws.
        /// </summary>
        public void ApplyTableViewAndUpdateAutoInvoke(TableViewOptions Options)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    ApplyTableViewAndUpdateAutoInvoke(Options);
                }));
                return;
            }

            // Set copies the fields into the existing CurrentViewOptions instead of replacing the
            // object.
            CurrentViewOptions.Set(Options);
            AssignColumns(Options.ShowErrorColumns);
            UpdateGUI();
        }

        private void inspectCalculationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (inspectStatisticsToolStripMenuItem.Tag == null)
            {
                return;
            }

            // The calculation item's Tag is the result stored by the right-click handler.
            QuantResultObject aQRO = inspectCalculationToolStripMenuItem.Tag as QuantResultObject;

            if (aQRO == null)
            {
                return;
            }

            // The explorer opens non-modal, on top, and owned by the parent form, so it can stay
            // open beside the table.
            var viewer = new CalculationExplorer(WorkingProject, aQRO);
            viewer.TopMost = true;
            viewer.Show(this.ParentForm);
        }

        /// <summary>
        /// Gets the value for sorting to use for comparison in the OLV basically this takes the cell value and
        /// processes it for sorting.
        /// </summary>
        /// <param name="SourceColumn"></param>
        /// <param name="RowObject"></param>
        /// <returns></returns>
        private object GetValueForSorting(OLVColumn SourceColumn, object RowObject)
        {
            //Get the value that is sought (string, double or integer) because need type
            Object val = null;

            //General data value
            val = SourceColumn.GetValue(RowObject);
            //Cater for non returns in the text getter
            if (val == null)
            {
                // A null value is treated as "0" so it sorts as zero.
                val = "0";
            }

            //Convert to decimals if it's textual for comparison
            if (val is string)
            {
                // Cell text is converted into a number where possible so numeric columns sort by
                // value rather than alphabetically.
                string ProcessedVal = (string)val;

                //Processing
                if (string.IsNullOrEmpty(ProcessedVal) | string.IsNullOrWhiteSpace(ProcessedVal))
                {
                    // Blank cells sort as zero.
                    ProcessedVal = "0";
                }

                //Convert based on preset units
                var Multiplier = new decimal(1);

                //Convert PPM-equivalent terms
                if (ProcessedVal.Contains(" ᵂᵗ%"))
                {
                    // Weight-percent cells from the AutoPPM view are converted to ppm by
                    // multiplying by 10000, so "2.5 ᵂᵗ%" sorts as 25000 next to plain ppm cells.
                    ProcessedVal = ProcessedVal.Replace(" ᵂᵗ%", "");
                    Multiplier = new decimal(10000);
                }

                //Roll values
                if (Parsing.TryParseDecimal(ProcessedVal, out decimal res))
                {
                    // Decimal is used so large and precise values are compared exactly.
                    return res * Multiplier;
                }
            }

            // Text that does not parse, such as "< DL" or error strings, comes back unchanged as a
            // string.
            return val;
        }

        /// <summary>
        /// Compares entries for the purpose of sorting from the OLV.
        /// </summary>
        /// <param name="SourceColumn"></param>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public int CompareEntries(OLVColumn SourceColumn, object first, object second)
        {
            //Get the value that is sought (string, double or integer) because need type
            Object ValGet = GetValueForSorting(SourceColumn, first);
            // Values are computed through the column getters, so every comparison formats both
            // cells again.
            Object ValSec = GetValueForSorting(SourceColumn, second);

            // A number compared with text falls back to comparing their string forms.
            // string.CompareTo uses the current culture, so for example a number against "< DL" is
            // ordered by text.
            if (ValGet.GetType() != ValSec.GetType())
            {
                //Just run an ascii comparison on the ToStrings
                return (ValGet.ToString().CompareTo(ValSec.ToString()));
            }

            // Matching types use their own CompareTo, so decimals from parsed cells compare
            // numerically.
            if (ValGet is decimal)
            {
                return ((decimal)ValGet).CompareTo((decimal)ValSec);
            }
            else if (ValGet is byte)
            {
                return ((byte)ValGet).CompareTo((byte)ValSec);
            }
            else if (ValGet is int)
            {
                return ((int)ValGet).CompareTo((int)ValSec);
            }
            else if (ValGet is uint)
            {
                return ((uint)ValGet).CompareTo((uint)ValSec);
            }
            else if (ValGet is float)
            {
                return ((float)ValGet).CompareTo((float)ValSec);
            }
            else if (ValGet is double)
            {
                return ((double)ValGet).CompareTo((double)ValSec);
            }
            else if (ValGet is long)
            {
                return ((long)ValGet).CompareTo((long)ValSec);
            }
            else if (ValGet is ulong)
            {
                return ((ulong)ValGet).CompareTo((ulong)ValSec);
            }
            else if (ValGet is string)
            {
                return ((string)ValGet).CompareTo((string)ValSec);
            }
            else
            {
                // Types not listed count as equal.
                return 0;
            }
        }

        /// <summary>
        /// Replaces the table's own sorting with an in-place sort of every row list in
        /// Results_ByQS.
        /// </summary>
        private void olvResultsTable_BeforeSorting(object sender, BeforeSortingEventArgs e)
        {
            var sortColumn = e.ColumnToSort;

            if (sortColumn == null)
            {
                // Without a column there is nothing to sort by, so the table's default handling
                // continues.
                return;
            }

            //Take over the sort controls
            SortAllResultsByColumn(e.ColumnToSort, e.SortOrder);

            // Handled stops the table from sorting on its own. olvResultsTable_ColumnClick then
            // rebinds the sorted list with SetObjects.
            e.Handled = true; ;
        }

        /// <summary>
        /// Sorts every setup's list, so switching setups keeps the chosen order.
        /// </summary>
        private void SortAllResultsByColumn(BrightIdeasSoftware.OLVColumn ColumnToSort, SortOrder Order)
        {
            if (ColumnToSort == null)
            {
                // Sorting before InitPanel has no lists to act on.
                return;
            }
            if (Results_ByQS == null)
            {
                return;
            }

            //I also introduce multithreading here on the sort to take advantage of gains
            var ResultListKeys = Results_ByQS.Keys.ToList();
            // Each setup's list is sorted by its own parallel task, so no list is touched by two
            // threads.
            LADRlib.Util.Parallel.ParallelFor(0, ResultListKeys.Count, delegate (int i)
            {
                Results_ByQS[ResultListKeys[i]].Sort(delegate (QuantResultObjectRow firstObj, QuantResultObjectRow secondObj)
                {
                    //Triaxes to set direction
                    int mod = 1;
                    // Descending order negates each comparison result. List.Sort is not stable, so
                    // rows that compare equal may change order.
                    if (Order == SortOrder.Descending) mod = -1;
                    return CompareEntries(ColumnToSort, firstObj, secondObj) * mod;
                });
            });
        }

        private void olvResultsTable_AfterSorting(object sender, AfterSortingEventArgs e)
        {

        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Opens the uncertainty explorer as a modal dialog with the working profile and
            // project.
            using (var form = new UncertaintyExplorer(WorkingProfile, WorkingProject))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Rebinds the current setup's rows so that the order from the sort handler is shown.
        /// </summary>
        private void olvResultsTable_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //Update the results for the new view order
            olvResultsTable.SetObjects(Results_ByQS[GetCurrentQSName()]);
        }

        /// <summary>
        /// Display options of the results table.
        /// </summary>
        public class TableViewOptions
        {
            /// <summary>
            /// Show uncertainties alongside values?
            /// </summary>
            public bool ShowErrors;
            /// <summary>
            /// Show separate uncertainty columns?
            /// </summary>
            public bool ShowErrorColumns;
            /// <summary>
            /// Display measured concentrations of stoich compound components?
            /// </summary>
            public bool DisplayMeasuredStoichCompoundConcentration;
            /// <summary>
            /// Separator used in the saved settings string.
            /// </summary>
            private const string ENUM = "~";

            /// <summary>
            /// The composition display type matching the selected units index.
            /// </summary>
            public CompositionDisplayType DisplayType
            {
                // Maps the units combo index to a display type: 1 PPM, 2 weight percent, 3 weight
                // percent compound, 4 ppm compound, and anything else AutoPPM.
                get
                {
                    switch (DisplayUnitsIndex)
                    {
                        case 1:
                            return CompositionDisplayType.PPM;
                        case 2:
                            return CompositionDisplayType.WeightPercent;
                        case 3:
                            return CompositionDisplayType.WeightPercentCompound;
                        case 4:
                            return CompositionDisplayType.PPMCompound;
                        default:
                            return CompositionDisplayType.AutoPPM;
                    }
                }
                // The inverse mapping; AutoPPM and unknown values give index 0, so setting a type
                // and reading it back returns the same type.
                set
                {
                    switch (value)
                    {
                        case CompositionDisplayType.PPM:
                            DisplayUnitsIndex = 1;
                            break;
                        case CompositionDisplayType.WeightPercent:
                            DisplayUnitsIndex = 2;
                            break;
                        case CompositionDisplayType.WeightPercentCompound:
                            DisplayUnitsIndex = 3;
                            break;
                        case CompositionDisplayType.PPMCompound:
                            DisplayUnitsIndex = 4;
                            break;
                        default:
                            DisplayUnitsIndex = 0;
                            break;
                    }
                }
            }

            /// <summary>
            /// Format string for the current display precision.
            /// </summary>
            public string DisplayPrecisionFormatString
            {
                // The format string is derived from DisplayPrecision on every read, so it follows
                // precision changes at once.
                get
                {
                    return Value.DisplayFormatString(DisplayPrecision);
                }
            }

            /// <summary>
            /// The multiplier applied to displayed uncertainties.
            /// </summary>
            public int DisplayErrorMultiplier
            {
                // Maps the multiplier combo index to a multiplier: indices 1 to 4 give 2 to 5, and
                // anything else, including the default -1, gives 1.
                get
                {
                    switch (ErrorMultiplierIndex)
                    {
                        case 1:
                            return 2;
                        case 2:
                            return 3;
                        case 3:
                            return 4;
                        case 4:
                            return 5;
                        default:
                            return 1;
                    }
                }
                // The inverse mapping: 2 to 5 give indices 1 to 4, and other values give 0.
                // Setting 3 stores index 2, and reading back returns 3.
                set
                {
                    switch (value)
                    {
                        case 2:
                            ErrorMultiplierIndex = 1;
                            break;
                        case 3:
                            ErrorMultiplierIndex = 2;
                            break;
                        case 4:
                            ErrorMultiplierIndex = 3;
                            break;
                        case 5:
                            ErrorMultiplierIndex = 4;
                            break;
                        default:
                            ErrorMultiplierIndex = 0;
                            break;
                    }
                }
            }

            /// <summary>
            /// Label for the current uncertainty type.
            /// </summary>
            public string CurrentUncertaintyTypeLabel
            {
                // The label text matches the uncertainty combo box items, and InitPanel puts it
                // into uncertainty column headers.
                get
                {
                    switch (CurrentUncertaintyType)
                    {
                        case UncertaintyType.U1:
                            return "Signal Precision";
                        case UncertaintyType.U2:
                            return "Quantification Precision";
                        case UncertaintyType.U3a:
                            return "Within-Run Analytical Precision";
                        case UncertaintyType.U3b:
                            return "Full Within-Lab Analytical Precision";
                        case UncertaintyType.U3c:
                            return "Full Within-Lab Analytical Precision With Secondary Standard Correction";
                        case UncertaintyType.U4a:
                            return "Full Analytical Uncertainty Without Secondary Standard Correction";
                        case UncertaintyType.U4b:
                            return "Full Analytical Uncertainty With Secondary Standard Correction";
                        default:
                            return "";
                    }
                }
            }

            /// <summary>
            /// The uncertainty type matching the selected uncertainty index.
            /// </summary>
            public UncertaintyType CurrentUncertaintyType
            {
                // Index 1 to 6 map to U2 through U4b; 0 and any other value give U1.
                get
                {
                    switch (DisplayUncertaintyIndex)
                    {
                        case 1:
                            return UncertaintyType.U2;
                        case 2:
                            return UncertaintyType.U3a;
                        case 3:
                            return UncertaintyType.U3b;
                        case 4:
                            return UncertaintyType.U3c;
                        case 5:
                            return UncertaintyType.U4a;
                        case 6:
                            return UncertaintyType.U4b;
                        default:
                            return UncertaintyType.U1;
                    }
                }
            }

            /// <summary>
            /// Returns true if totals and stoich compound values are shown for the current display option.
            /// </summary>
            /// <returns></returns>
            public bool ShowTotalAndStoichValues()
            {
                // Only the filtered result and result views show totals and stoich compound
                // values.
                switch (DisplayResultsIndex)
                {
                    case 0:
                    case 1:
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Defaults are 5 digits and units index 1 (PPM). Multiplier index -1 means times 1,
            /// uncertainty index 4 means U3c, and results index -1 is replaced by 0 in InitPanel.
            /// </summary>
            public int DisplayPrecision = 5;
            public int DisplayUnitsIndex = 1;
            public int ErrorMultiplierIndex = -1;
            public int DisplayUncertaintyIndex = 4;
            public int DisplayResultsIndex = -1;
            public bool ShowConcentrations = true;
            public bool ShowRatios = true;
            public bool ShowAges = true;
            public bool ShowPercentSignsOnUncertainty = true;

            /// <summary>
            /// Returns a copy of these options.
            /// </summary>
            /// <returns></returns>
            public TableViewOptions Clone()
            {
                // Clone and Set both list every field by hand, so a new field needs adding to
                // both, and to the save string, to be carried over.
                return new TableViewOptions()
                {
                    DisplayPrecision = DisplayPrecision,
                    DisplayUnitsIndex = DisplayUnitsIndex,
                    ShowErrors = ShowErrors,
                    ErrorMultiplierIndex = ErrorMultiplierIndex,
                    DisplayUncertaintyIndex = DisplayUncertaintyIndex,
                    DisplayResultsIndex = DisplayResultsIndex,
                    ShowConcentrations = ShowConcentrations,
                    ShowRatios = ShowRatios,
                    ShowAges = ShowAges,
                    ShowErrorColumns = ShowErrorColumns,
                    ShowPercentSignsOnUncertainty = ShowPercentSignsOnUncertainty,
                    DisplayMeasuredStoichCompoundConcentration = DisplayMeasuredStoichCompoundConcentration
                };
            }

            /// <summary>
            /// Configures these options for the combined file export.
            /// </summary>
            public void SetForCombinedFileExport()
            {
                // Uses the containing class's MaxDisplayPrecision constant, which the nested class
                // can read.
                DisplayType = CompositionDisplayType.PPM;
                ShowAges = true;
                ShowConcentrations = true;
                ShowRatios = true;
                ShowErrors = false;
                ShowErrorColumns = false;
                DisplayPrecision = MaxDisplayPrecision;
            }

            /// <summary>
            /// Copies the supplied options into these.
            /// </summary>
            /// <param name="Other"></param>
            public void Set(TableViewOptions Other)
            {
                // Copies every field from Other; the object reference itself stays the same.
                DisplayPrecision = Other.DisplayPrecision;
                DisplayUnitsIndex = Other.DisplayUnitsIndex;
                ShowErrors = Other.ShowErrors;
                ErrorMultiplierIndex = Other.ErrorMultiplierIndex;
                DisplayUncertaintyIndex = Other.DisplayUncertaintyIndex;
                DisplayResultsIndex = Other.DisplayResultsIndex;
                ShowConcentrations = Other.ShowConcentrations;
                ShowRatios = Other.ShowRatios;
                ShowAges = Other.ShowAges;
                ShowErrorColumns = Other.ShowErrorColumns;
                ShowPercentSignsOnUncertainty = Other.ShowPercentSignsOnUncertainty;
                DisplayMeasuredStoichCompoundConcentration = Other.DisplayMeasuredStoichCompoundConcentration;
            }

            /// <summary>
            /// Returns a copy with a new display results index.
            /// </summary>
            /// <param name="NewDisplayIndex"></param>
            /// <returns></returns>
            public TableViewOptions Clone(int NewDisplayIndex)
            {
                // Copies the options and changes only the displayed quantity index.
                var NewOptions = Clone();
                NewOptions.DisplayResultsIndex = NewDisplayIndex;
                return NewOptions;
            }

            /// <summary>
            /// Returns a copy with a new display results index and uncertainty column setting.
            /// </summary>
            /// <param name="NewDisplayIndex"></param>
            /// <param name="NewShowErrorColumns"></param>
            /// <returns></returns>
            public TableViewOptions Clone(int NewDisplayIndex, bool NewShowErrorColumns)
            {
                // Copies the options and changes the displayed quantity index and the uncertainty
                // column setting.
                var NewOptions = Clone();
                NewOptions.DisplayResultsIndex = NewDisplayIndex;
                NewOptions.ShowErrorColumns = NewShowErrorColumns;
                return NewOptions;
            }

            /// <summary>
            /// Gets these options as a string for saving.
            /// </summary>
            /// <returns></returns>
            public string ToStringForSave()
            {
                // Writes 12 fields in a fixed order separated by "~", with booleans as "True" or
                // "False". The defaults give "5~1~False~-1~4~-1~True~True~True~False~True~False".
                StringBuilder sb = new StringBuilder();
                sb.Append(DisplayPrecision);
                sb.Append(ENUM);
                sb.Append(DisplayUnitsIndex);
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowErrors));
                sb.Append(ENUM);
                sb.Append(ErrorMultiplierIndex);
                sb.Append(ENUM);
                sb.Append(DisplayUncertaintyIndex);
                sb.Append(ENUM);
                sb.Append(DisplayResultsIndex);
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowConcentrations));
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowRatios));
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowAges));
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowErrorColumns));
                sb.Append(ENUM);
                sb.Append(BoolToString(ShowPercentSignsOnUncertainty));
                sb.Append(ENUM);
                sb.Append(BoolToString(DisplayMeasuredStoichCompoundConcentration));
                return sb.ToString();
            }

            /// <summary>
            /// Loads these options from a saved string.
            /// </summary>
            /// <param name="SettingsString"></param>
            public void FromStringForSave(string SettingsString)
            {
                // Empty or whitespace strings leave the current options unchanged.
                if (string.IsNullOrEmpty(SettingsString) | string.IsNullOrWhiteSpace(SettingsString))
                {
                    return;
                }

                // The field count is compared with a fresh serialisation, so a string with 11 or
                // 13 fields is ignored completely.
                string[] Parts = SettingsString.Split(new string[] { ENUM }, StringSplitOptions.None);
                string[] ExpectedParts = ToStringForSave().Split(new string[] { ENUM }, StringSplitOptions.None);

                //Only load strings of the expected format
                if (Parts.Length != ExpectedParts.Length)
                {
                    return;
                }

                int ParsedValue;
                // Integers that fail to parse leave the current value in place.
                if (Parsing.TryParseInt(Parts[0], out ParsedValue))
                {
                    DisplayPrecision = ParsedValue;
                }
                if (Parsing.TryParseInt(Parts[1], out ParsedValue))
                {
                    DisplayUnitsIndex = ParsedValue;
                }
                // Booleans do not fail: any text other than "True" reads as false.
                ShowErrors = BoolFromString(Parts[2]);
                if (Parsing.TryParseInt(Parts[3], out ParsedValue))
                {
                    ErrorMultiplierIndex = ParsedValue;
                }
                if (Parsing.TryParseInt(Parts[4], out ParsedValue))
                {
                    DisplayUncertaintyIndex = ParsedValue;
                }
                if (Parsing.TryParseInt(Parts[5], out ParsedValue))
                {
                    DisplayResultsIndex = ParsedValue;
                }
                ShowConcentrations = BoolFromString(Parts[6]);
                ShowRatios = BoolFromString(Parts[7]);
                ShowAges = BoolFromString(Parts[8]);
                ShowErrorColumns = BoolFromString(Parts[9]);
                ShowPercentSignsOnUncertainty = BoolFromString(Parts[10]);
                DisplayMeasuredStoichCompoundConcentration = BoolFromString(Parts[11]);
            }

            private string BoolToString(bool Value)
            {
                // bool.ToString gives "True" or "False" in every culture.
                return Value.ToString();
            }

            private bool BoolFromString(string Value)
            {
                // The comparison is exact and case-sensitive, so "true" reads as false.
                if (Value == BoolToString(true))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
