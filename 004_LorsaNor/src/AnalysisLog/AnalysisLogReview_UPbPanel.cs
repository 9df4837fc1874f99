/*
 * Shows five time-series charts of U, Th and Pb isotope ratios and one concordia plot for a single
 * quantification setup, and turns integration periods drawn on the charts into analysis log
 * entries in the project. The constructor gives every chart the same selection settings.
 * InitControl then binds the project and profile, gives each chart one ratio, and loads
 * reference-material ages into the plot. UpdateGUI draws everything for the setup named through
 * SetActiveQS, caching the ratio list and the valid time periods until the setup or project
 * changes. Chart edits go through simpleDataChart_HighlightTimeperiodChanged, which changes the
 * project and then either raises WasEdited or redraws the panel. Once FormSavingAndClosing runs,
 * all further updates are blocked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.SRM;
using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Helpers;
using LorsaNor.RadiogenicDating;

namespace LorsaNor.AnalysisLog
{
    public class AnalysisLogReview_UPbPanel : UserControl
    {
        #region "FIELDS"
        public bool ShowAllSweeps = true;

        #region ConcordiaOptions enum
        /// <summary>
        /// Each value maps one-to-one to a ConcordiaFactory type in ConfigureConcordia and to one
        /// checked menu item in contextMenuStrip1_Opening. A new value needs both switches,
        /// otherwise the plot keeps whatever concordia it had and no item is checked.
        /// </summary>
        public enum ConcordiaOptions
        {
            Concordia_206_238_vs_207_235,
            Concordia_207_206_vs_238_206,
            Concordia_208_232_vs_206_238,
            Concordia_208_232_vs_207_235
        }
        #endregion

        /// <summary>
        /// Time window set from outside. UpdateGUI uses it to find the containing sample, and falls
        /// back to zooming to it when that sample has no valid down-hole period. It starts as the
        /// empty span (0, 0).
        /// </summary>
        public LADRlib.MathLib.TimePeriod CurrentChartSpan = new TimePeriod(0, 0);
        /// <summary>
        /// The default is the 207/206 vs 238/206 diagram, the one the menu labels Tera-Wasserburg.
        /// </summary>
        public ConcordiaOptions CurrentConcordia = ConcordiaOptions.Concordia_207_206_vs_238_206;
        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// Name looked up in WorkingProject.QuantificationSetups on every UpdateGUI. Change it only
        /// through SetActiveQS, so the caches below get cleared.
        /// </summary>
        string ActiveQSName = "";
        /// <summary>
        /// Set only by FormSavingAndClosing and never cleared here. While it is true, InitControl,
        /// UpdateGUI and OnWasEdited return at once.
        /// </summary>
        bool IsFormSavingAndClosing = false;
        /// <summary>
        /// Together with ValidTimeperiods, a lazy cache for the active setup. A null value means
        /// stale, and UpdateGUI then rebuilds both fields.
        /// </summary>
        List<IsotopeRatio> AllRatios;
        List<LADRlib.MathLib.TimePeriod> ValidTimeperiods;

        /// <summary>
        /// One-shot flag. If it is set and an entry is selected, the next period drawn is added to
        /// that entry instead of starting a new one. The handler clears it after any change it acts
        /// on, but leaves it set when it ignores a period that has no sample or lies in a
        /// calibration standard.
        /// </summary>
        public bool AddingMultipleTimeperiods = false;
        /// <summary>
        /// Analysis log entry whose integration periods are shown as highlights on every chart. The
        /// highlight handler may replace it or set it to null.
        /// </summary>
        public LADRlib.Analysis.AnalysisLogEntry CurrentSelectedObject;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// InitializeComponent must run first so the five chart fields exist. All charts then get
        /// identical settings and share one handler for highlight changes.
        /// </summary>
        public AnalysisLogReview_UPbPanel()
        {
            InitializeComponent();
            ConfigureChart(sdcUPb_208_232);
            ConfigureChart(sdcUPb_207_206);
            ConfigureChart(sdcUPb_206_238);
            ConfigureChart(sdcUPb_208_206);
            ConfigureChart(sdcUPb_235_238);
            sdcUPb_208_232.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
            sdcUPb_207_206.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
            sdcUPb_206_238.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
            sdcUPb_208_206.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
            sdcUPb_235_238.HighlightTimeperiodChanged += simpleDataChart_HighlightTimeperiodChanged;
        }

        /// <summary>
        /// Selection works on x (time) only, and each finished selection becomes a new highlight
        /// period. New periods may overlap existing ones, but edited periods may not. The Padding
        /// arguments are left 120, top 70, right 85, bottom 70, giving room for the axis titles.
        /// </summary>
        private void ConfigureChart(SimpleDataChart SDC)
        {
            SDC.SelectionType = ChartSelectionType.OnlyX;
            SDC.SetShowHighlightTimeperiods(true);
            SDC.CanEditHighlightTimeperiods = true;
            SDC.AddSelectionAsNewHighlightTimeperiods = true;
            SDC.AllowNewHighlightTimeperiodsToOverlap = true;
            SDC.AllowEditedHighlightTimeperiodsToOverlap = false;
            SDC.SetChartYAxisType(ChartAxisType.Linear);
            SDC.SetShowGrid(true);
            SDC.SetShowScale(true);
            SDC.SetPadding(new Padding(120, 70, 85, 70));
        }
        #endregion

        #region utility subs
        /// <summary>
        /// The caches are cleared only when the name actually changes, so calling this again with
        /// the same name keeps them. Nothing is redrawn here, so the caller must follow with
        /// UpdateGUI.
        /// </summary>
        public void SetActiveQS(string NewActiveQS)
        {
            if (NewActiveQS != ActiveQSName)
            {
                ActiveQSName = NewActiveQS;
                ValidTimeperiods = null;
                AllRatios = null;
            }
        }
        #endregion

        #region events
        public event EventHandler WasEdited;
        /// <summary>
        /// When some listener has subscribed to WasEdited, that listener is expected to refresh, so
        /// the panel does not redraw itself. With no subscriber it calls UpdateGUI directly.
        /// Nothing happens at all while the form is closing.
        /// </summary>
        public void OnWasEdited()
        {
            if (IsFormSavingAndClosing)
                return;
            if (WasEdited != null)
                WasEdited(this, new System.EventArgs());
            else
                UpdateGUI();
        }
        #endregion

        #region "Management"
        /// <summary>
        /// The flag is set before UpdateObjects, so the OnWasEdited call inside it returns straight
        /// away. Each chart then gets its own closing call.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
            sdcUPb_208_232.FormSavingAndClosing();
            sdcUPb_207_206.FormSavingAndClosing();
            sdcUPb_206_238.FormSavingAndClosing();
            sdcUPb_208_206.FormSavingAndClosing();
            sdcUPb_235_238.FormSavingAndClosing();
        }



        /// <summary>
        /// Returns charts in a fixed order (208/232, 207/206, 206/238, 208/206, 235/238), not in
        /// screen order. Visibility comes from the last UpdateGUI, so a chart whose ratio is
        /// disabled in the setup is left out.
        /// </summary>
        public List<SimpleDataChart> GetVisibleCharts()
        {
            List<SimpleDataChart> L = new List<SimpleDataChart>();
            if (sdcUPb_208_232.Visible) L.Add(sdcUPb_208_232);
            if (sdcUPb_207_206.Visible) L.Add(sdcUPb_207_206);
            if (sdcUPb_206_238.Visible) L.Add(sdcUPb_206_238);
            if (sdcUPb_208_206.Visible) L.Add(sdcUPb_208_206);
            if (sdcUPb_235_238.Visible) L.Add(sdcUPb_235_238);
            return L;
        }
        #endregion

        #region "Update"
        /// <summary>
        /// Gives each chart exactly one ratio, keyed with the UPbDating purpose. UpdateGUI later
        /// reads VisibleRatios[0] for visibility and axis titles, so these assignments must come
        /// before any UpdateGUI. The call is ignored once the form is closing.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing)
                return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            sdcUPb_206_238.SetChartFunction(ChartFunction.BrowseRatios);
            // R is reused for each chart. The key holds the ratio's two masses and the ratio
            // itself, so 206/238 becomes one UPbDating key with the Pb206 and U238 masses.
            IsotopeRatio R = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.U, 238));
            sdcUPb_206_238.VisibleRatios = new List<MassRatioResultKey> { new MassRatioResultKey(QuantificationPurpose.UPbDating, R.Mass1, R.Mass2, R) };

            sdcUPb_207_206.SetChartFunction(ChartFunction.BrowseRatios);
            R = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 206));
            sdcUPb_207_206.VisibleRatios = new List<MassRatioResultKey> { new MassRatioResultKey(QuantificationPurpose.UPbDating, R.Mass1, R.Mass2, R) };

            sdcUPb_208_232.SetChartFunction(ChartFunction.BrowseRatios);
            R = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Th, 232));
            sdcUPb_208_232.VisibleRatios = new List<MassRatioResultKey> { new MassRatioResultKey(QuantificationPurpose.UPbDating, R.Mass1, R.Mass2, R) };

            sdcUPb_208_206.SetChartFunction(ChartFunction.BrowseRatios);
            R = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Pb, 206));
            sdcUPb_208_206.VisibleRatios = new List<MassRatioResultKey> { new MassRatioResultKey(QuantificationPurpose.UPbDating, R.Mass1, R.Mass2, R) };

            sdcUPb_235_238.SetChartFunction(ChartFunction.BrowseRatios);
            R = new IsotopeRatio(new Isotope(ElementSymbol.U, 235), new Isotope(ElementSymbol.U, 238));
            sdcUPb_235_238.VisibleRatios = new List<MassRatioResultKey> { new MassRatioResultKey(QuantificationPurpose.UPbDating, R.Mass1, R.Mass2, R) };

            // Each chart is handed the project's mass plotting parameters and then told, through
            // its own MassPlottingParams(), to show all masses.
            sdcUPb_208_232.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            sdcUPb_208_232.MassPlottingParams().ShowAllMasses();
            sdcUPb_207_206.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            sdcUPb_207_206.MassPlottingParams().ShowAllMasses();
            sdcUPb_206_238.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            sdcUPb_206_238.MassPlottingParams().ShowAllMasses();
            sdcUPb_208_206.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            sdcUPb_208_206.MassPlottingParams().ShowAllMasses();
            sdcUPb_235_238.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            sdcUPb_235_238.MassPlottingParams().ShowAllMasses();

            // Each chart's InitControl runs only after its ratio and plotting parameters are in
            // place. The linear Y axis set in ConfigureChart is applied once more after it.
            sdcUPb_208_232.InitControl(WorkingProfile, WorkingProject);
            sdcUPb_207_206.InitControl(WorkingProfile, WorkingProject);
            sdcUPb_206_238.InitControl(WorkingProfile, WorkingProject);
            sdcUPb_208_206.InitControl(WorkingProfile, WorkingProject);
            sdcUPb_235_238.InitControl(WorkingProfile, WorkingProject);
            sdcUPb_208_232.SetChartYAxisType(ChartAxisType.Linear);
            sdcUPb_207_206.SetChartYAxisType(ChartAxisType.Linear);
            sdcUPb_206_238.SetChartYAxisType(ChartAxisType.Linear);
            sdcUPb_208_206.SetChartYAxisType(ChartAxisType.Linear);
            sdcUPb_235_238.SetChartYAxisType(ChartAxisType.Linear);

            // The first Y axis is titled with the ratio string of the chart's single ratio.
            sdcUPb_208_232.UseCustomAxesTitles = true;
            sdcUPb_208_232.ChartAxisTitleY1 = sdcUPb_208_232.VisibleRatios[0].Ratio.MassRatioString;
            sdcUPb_208_232.ChartAxisTitleY2 = "Age (Ma)";
            // Only the 208/232, 207/206 and 206/238 charts get a decay chain and an "Age (Ma)"
            // second axis. The 208/206 and 235/238 charts get a first-axis title only.
            sdcUPb_208_232.ChartAxesY2DecayChain = KnownRadiogenicDecays.GetPb208Th232();

            sdcUPb_207_206.UseCustomAxesTitles = true;
            sdcUPb_207_206.ChartAxisTitleY1 = sdcUPb_207_206.VisibleRatios[0].Ratio.MassRatioString;
            sdcUPb_207_206.ChartAxisTitleY2 = "Age (Ma)";
            sdcUPb_207_206.ChartAxesY2DecayChain = KnownRadiogenicDecays.GetPb207Pb206();

            sdcUPb_206_238.UseCustomAxesTitles = true;
            sdcUPb_206_238.ChartAxisTitleY1 = sdcUPb_206_238.VisibleRatios[0].Ratio.MassRatioString;
            sdcUPb_206_238.ChartAxisTitleY2 = "Age (Ma)";
            sdcUPb_206_238.ChartAxesY2DecayChain = KnownRadiogenicDecays.GetPb206U238();

            sdcUPb_208_206.UseCustomAxesTitles = true;
            sdcUPb_208_206.ChartAxisTitleY1 = sdcUPb_208_206.VisibleRatios[0].Ratio.MassRatioString;

            sdcUPb_235_238.UseCustomAxesTitles = true;
            sdcUPb_235_238.ChartAxisTitleY1 = sdcUPb_235_238.VisibleRatios[0].Ratio.MassRatioString;

            // Zoom is turned off on every chart because UpdateGUI sets each chart's x range itself
            // through SetZoomByRangeX.
            sdcUPb_208_232.AllowZoom = false;
            sdcUPb_208_232.SetDrawingQuality(SmoothingMode.HighQuality);
            sdcUPb_207_206.AllowZoom = false;
            sdcUPb_207_206.SetDrawingQuality(SmoothingMode.HighQuality);
            sdcUPb_206_238.AllowZoom = false;
            sdcUPb_206_238.SetDrawingQuality(SmoothingMode.HighQuality);
            sdcUPb_208_206.AllowZoom = false;
            sdcUPb_208_206.SetDrawingQuality(SmoothingMode.HighQuality);
            sdcUPb_235_238.AllowZoom = false;
            sdcUPb_235_238.SetDrawingQuality(SmoothingMode.HighQuality);

            // Project ages are shown by default. The project and profile lists are both rebuilt on
            // every call, so the age-display menu only switches between lists already filled here.
            concordiaPlot1.ShowAgeStandards = ConcordiaPlot.AgeStandardDisplay.Project;
            concordiaPlot1.ProjectAgeStandards.Clear();
            foreach (LADRlib.SRM.SRM S in WorkingProject.StandardReferenceMaterials.StandardReferenceMaterials)
            {
                // A standard is added only when its Age is not null, is valid and is not zero. For
                // example, a reference material with a valid age of 0 gets no marker on the plot.
                if (!(S.Age == null))
                { // if missing age is 0
                    if (S.Age.IsValid() && S.Age.Number != 0)
                    {
                        var CPAS = new ConcordiaPlot.ConcordiaPlotAgeStandard();
                        CPAS.Age = S.Age.Clone();
                        CPAS.ShowUncertainty = true;
                        CPAS.StandardName = S.UniqueName;
                        concordiaPlot1.ProjectAgeStandards.Add(CPAS);
                    }
                }
            }

            // The profile's reference materials pass through the same null, valid and non-zero
            // filter as the project's.
            concordiaPlot1.ProfileAgeStandards.Clear();
            foreach (LADRlib.SRM.SRM S2 in WorkingProfile.StandardReferenceMaterials.StandardReferenceMaterials)
            {
                if (!(S2.Age == null))
                {
                    if (S2.Age.IsValid() && S2.Age.Number != 0)
                    {
                        var CPAS = new ConcordiaPlot.ConcordiaPlotAgeStandard();
                        CPAS.Age = S2.Age.Clone();
                        CPAS.ShowUncertainty = true;
                        CPAS.StandardName = S2.UniqueName;
                        concordiaPlot1.ProfileAgeStandards.Add(CPAS);
                    }
                }
            }

            // The concordia curve is set for the new project, and the caches are cleared so the
            // next UpdateGUI recomputes ratios and periods from it.
            ConfigureConcordia();
            AllRatios = null;
            ValidTimeperiods = null;
        }

        /// <summary>
        /// Redraws everything in a fixed order. It sets visibility from the setup, fills the
        /// caches, zooms every chart to the current sample, copies the selected entry's periods
        /// into highlights, refreshes each chart, and finally rebuilds the concordia data.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;
            // Layout is sized even when the control is not yet on a form.
            LayoutGUI();
            // Stops when the control has no form or its form is being disposed, so nothing below
            // touches a closing window.
            var F = this.FindForm();
            if (F == null || F.IsDisposed || F.Disposing)
                return;
            // Without a project the whole panel is hidden.
            if (WorkingProject == null)
            {
                Visible = false;
                return;
            }
            Visible = true;
            // When the name matches no setup, every plot is hidden and the method returns before
            // the caches or the concordia plot are touched. Each chart still receives the null
            // setup.
            var QS = WorkingProject.QuantificationSetups.GetByName(ActiveQSName);
            sdcUPb_208_232.CurrentQS = QS;
            sdcUPb_207_206.CurrentQS = QS;
            sdcUPb_206_238.CurrentQS = QS;
            sdcUPb_208_206.CurrentQS = QS;
            sdcUPb_235_238.CurrentQS = QS;

            if (QS == null)
            {
                concordiaPlot1.Visible = false;
                sdcUPb_208_232.Visible = false;
                sdcUPb_207_206.Visible = false;
                sdcUPb_206_238.Visible = false;
                sdcUPb_208_206.Visible = false;
                sdcUPb_235_238.Visible = false;
                return;
            }
            concordiaPlot1.Visible = true;

            // A chart is shown only when the setup's UPb options return at least one entry for its
            // ratio and the first entry is both available and enabled. An empty list hides the
            // chart.
            var RRs = QS.UPbDatingOptions.GetRatiosForRatio(sdcUPb_208_232.VisibleRatios[0].Ratio);
            sdcUPb_208_232.Visible = RRs.Count > 0 && RRs[0].Available && RRs[0].Enabled;
            RRs = QS.UPbDatingOptions.GetRatiosForRatio(sdcUPb_207_206.VisibleRatios[0].Ratio);
            sdcUPb_207_206.Visible = RRs.Count > 0 && RRs[0].Available && RRs[0].Enabled;
            RRs = QS.UPbDatingOptions.GetRatiosForRatio(sdcUPb_206_238.VisibleRatios[0].Ratio);
            sdcUPb_206_238.Visible = RRs.Count > 0 && RRs[0].Available && RRs[0].Enabled;
            RRs = QS.UPbDatingOptions.GetRatiosForRatio(sdcUPb_208_206.VisibleRatios[0].Ratio);
            sdcUPb_208_206.Visible = RRs.Count > 0 && RRs[0].Available && RRs[0].Enabled;
            RRs = QS.UPbDatingOptions.GetRatiosForRatio(sdcUPb_235_238.VisibleRatios[0].Ratio);
            sdcUPb_235_238.Visible = RRs.Count > 0 && RRs[0].Available && RRs[0].Enabled;

            // Both caches are rebuilt together when either is null, so a cleared ratio list always
            // comes with freshly computed periods.
            if (AllRatios == null || ValidTimeperiods == null)
            {
                AllRatios = QS.UPbDatingOptions.GetAllMassRatios();
                ValidTimeperiods = WorkingProject.GetAllValidDownHoleFractTimeperiods(ActiveQSName, AllRatios, QuantificationPurpose.UPbDating);
            }
            // All five charts are given the same list reference of allowed periods.
            sdcUPb_208_232.AllowedHighlightTimeperiods = ValidTimeperiods;
            sdcUPb_207_206.AllowedHighlightTimeperiods = ValidTimeperiods;
            sdcUPb_206_238.AllowedHighlightTimeperiods = ValidTimeperiods;
            sdcUPb_208_206.AllowedHighlightTimeperiods = ValidTimeperiods;
            sdcUPb_235_238.AllowedHighlightTimeperiods = ValidTimeperiods;

            // Zooms to the valid down-hole period of the sample containing CurrentChartSpan, or to
            // the span itself when none is found. For example, a span of 100–400 s whose sample
            // has a valid period of 120–380 s zooms every chart to 120–380. T is also used later
            // for the concordia data.
            var CurrSamp = WorkingProject.LogBookLedger.GetContainingSample(CurrentChartSpan);
            var T = WorkingProject.GetValidDownHoleFractTimeperiod(CurrSamp, ActiveQSName, AllRatios, QuantificationPurpose.UPbDating);
            if (!(T == null))
                sdcUPb_208_232.SetZoomByRangeX(T.StartTime, T.EndTime, true);
            else
                sdcUPb_208_232.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);

            if (!(T == null))
                sdcUPb_207_206.SetZoomByRangeX(T.StartTime, T.EndTime, true);
            else
                sdcUPb_207_206.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);

            if (!(T == null))
                sdcUPb_206_238.SetZoomByRangeX(T.StartTime, T.EndTime, true);
            else
                sdcUPb_206_238.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);
            if (!(T == null))
                sdcUPb_208_206.SetZoomByRangeX(T.StartTime, T.EndTime, true);
            else
                sdcUPb_208_206.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);

            if (!(T == null))
                sdcUPb_235_238.SetZoomByRangeX(T.StartTime, T.EndTime, true);
            else
                sdcUPb_235_238.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);
            // Editing is turned off when no sample contains the span or the sample is a
            // calibration standard. This matches the highlight handler, which ignores periods in
            // such places.
            if (CurrSamp == null || CurrSamp.LogBookEntryType.IsA(LADRlib.LogBook.SampleType.CalibrationStandard))
            {
                sdcUPb_208_232.CanEditHighlightTimeperiods = false;
                sdcUPb_207_206.CanEditHighlightTimeperiods = false;
                sdcUPb_206_238.CanEditHighlightTimeperiods = false;
                sdcUPb_208_206.CanEditHighlightTimeperiods = false;
                sdcUPb_235_238.CanEditHighlightTimeperiods = false;
            }
            else
            {
                sdcUPb_208_232.CanEditHighlightTimeperiods = true;
                sdcUPb_207_206.CanEditHighlightTimeperiods = true;
                sdcUPb_206_238.CanEditHighlightTimeperiods = true;
                sdcUPb_208_206.CanEditHighlightTimeperiods = true;
                sdcUPb_235_238.CanEditHighlightTimeperiods = true;
            }

            // Highlights are always cleared first, so with no selected entry the charts show none.
            // Otherwise each chart gets a copy of the entry's integration periods.
            sdcUPb_208_232.ClearHighlightTimeperiods();
            sdcUPb_207_206.ClearHighlightTimeperiods();
            sdcUPb_206_238.ClearHighlightTimeperiods();
            sdcUPb_208_206.ClearHighlightTimeperiods();
            sdcUPb_235_238.ClearHighlightTimeperiods();
            if (!(CurrentSelectedObject == null))
            {
                sdcUPb_208_232.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
                sdcUPb_207_206.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
                sdcUPb_206_238.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
                sdcUPb_208_206.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
                sdcUPb_235_238.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
            }
            // Each chart gets the result of its own GetAllIntegrationperiods call, covering every
            // entry in the analysis log, not only the selected one.
            sdcUPb_208_232.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
            sdcUPb_207_206.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
            sdcUPb_206_238.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
            sdcUPb_208_206.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
            sdcUPb_235_238.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();

            sdcUPb_208_232.CurrentAnalysisLogEntry = CurrentSelectedObject;
            sdcUPb_207_206.CurrentAnalysisLogEntry = CurrentSelectedObject;
            sdcUPb_206_238.CurrentAnalysisLogEntry = CurrentSelectedObject;
            sdcUPb_208_206.CurrentAnalysisLogEntry = CurrentSelectedObject;
            sdcUPb_235_238.CurrentAnalysisLogEntry = CurrentSelectedObject;

            // Y scaling is set on every chart before the charts redraw.
            sdcUPb_208_232.AutoScaleY(false);
            sdcUPb_207_206.AutoScaleY(false);
            sdcUPb_206_238.AutoScaleY(false);
            sdcUPb_208_206.AutoScaleY(false);
            sdcUPb_235_238.AutoScaleY(false);

            sdcUPb_208_232.UpdateGUI();
            sdcUPb_207_206.UpdateGUI();
            sdcUPb_206_238.UpdateGUI();
            sdcUPb_208_206.UpdateGUI();
            sdcUPb_235_238.UpdateGUI();

            // concordia plot vvv

            ConfigureConcordia();

            // The empty lists are replaced by the out arguments of the call below.
            List<double> I, J;
            I = new List<double>();
            J = new List<double>();
            ConcordiaPlotRatioGroup CPRG;
            // Builds the ratio group and the two sweep lists from the setup, the current
            // concordia, the sample's valid period T (which may be null) and the selected entry.
            WorkingProject.ComputeConcordiaAnalysisGroup(QS, concordiaPlot1.PlotConcordia, T, CurrentSelectedObject, out CPRG, out I, out J);
            // The group is fixed at one bin, with a standard-deviation ellipse and a label. This
            // is separate from the plot's own NumRatioBins, which the bins menu sets.
            CPRG.NumRatioBins = 1;
            CPRG.ShowStdDevEllipseForBinnedRatios = true;
            CPRG.LabelGroup = true;
            // The plot holds exactly one ratio group, replaced on every update.
            concordiaPlot1.RatioGroups.Clear();
            concordiaPlot1.RatioGroups.Add(CPRG);
            if (ShowAllSweeps)
                concordiaPlot1.SetRatios(I, J);
            else
                concordiaPlot1.SetRatios(CPRG.Xratios, CPRG.Yratios);
            // Zooms to fit both the concordia ages and the plotted ratios, then redraws.
            concordiaPlot1.AutoZoomToConcordiaAgesAndRatios(true);
            concordiaPlot1.UpdateGUI();
        }

        /// <summary>
        /// Forwards to OnWasEdited, so it does nothing once the closing flag is set.
        /// </summary>
        private void UpdateObjects()
        {
            OnWasEdited();
        }

        /// <summary>
        /// The width is the panel width minus both horizontal paddings and a further 24 px. The
        /// height is 4/3 of the panel height, so the table is taller than the control and
        /// AutoScroll adds a vertical scrollbar. With zero paddings, a 720×572 panel gives 696×762.
        /// </summary>
        public void LayoutGUI()
        {
            tableLayoutPanel1.Size = new Size(Width - Padding.Horizontal - tableLayoutPanel1.Padding.Horizontal - 24, (int)(Height * 1.3333f));
        }
        #endregion

        /// <summary>
        /// The affected period is the new value when adding or editing and the old value when
        /// deleting. Periods outside any sample, or inside a calibration standard, return before
        /// the project, the flag or the display are touched.
        /// </summary>
        private void simpleDataChart_HighlightTimeperiodChanged(object sender, HighlightTimeperiodChangedEventArgs e)
        {
            LADRlib.MathLib.TimePeriod TP = default(LADRlib.MathLib.TimePeriod);
            switch (e.Action)
            {
                case TimeperiodAction.Adding:
                case TimeperiodAction.Editing:
                    {
                        TP = e.NewTimeperiodValue;
                        break;
                    }

                case TimeperiodAction.Deleting:
                    {
                        TP = e.OldTimeperiodValue;
                        break;
                    }
            }
            var CurrSamp = WorkingProject.LogBookLedger.GetContainingSample(TP);
            if (CurrSamp == null)
                return;
            if (CurrSamp.LogBookEntryType.IsA(LADRlib.LogBook.SampleType.CalibrationStandard))
                return;

            switch (e.Action)
            {
                case TimeperiodAction.Adding:
                    {
                        // With the multiple-period flag set and an entry selected, the period is
                        // added to that entry. Otherwise a new entry is created, becomes the
                        // selection and is tagged with the active setup name. The log is sorted
                        // afterwards so entries stay in order.
                        if (AddingMultipleTimeperiods && CurrentSelectedObject != null)
                        { // add to current analysis
                            WorkingProject.ANLYS_AddIntegrationPeriodToAnalysisLogEntry(CurrentSelectedObject, e.NewTimeperiodValue, false);
                        }
                        else
                        { // new analysis
                            WorkingProject.ANLYS_CreateNewAnalysisLogEntry(e.NewTimeperiodValue, out CurrentSelectedObject, false);
                            CurrentSelectedObject.QuantSetupName = ActiveQSName;
                        }
                        WorkingProject.AnalysisLog.AnalysisList.Sort();
                        break;
                    }

                // With no selected entry, nothing in the project changes. After removal, if the
                // entry holds at most one period, the selection moves to the first log entry of
                // the sample that contained the deleted period, or becomes null if that sample has
                // none. For example, deleting one of two periods leaves one, so the selection is
                // looked up again.
                case TimeperiodAction.Deleting:
                    {
                        if (CurrentSelectedObject != null)
                        {
                            WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(CurrentSelectedObject, e.OldTimeperiodValue, false);
                            if (CurrentSelectedObject.IntegrationPeriods.Count <= 1)
                            { // if the last one was removed, get a new one
                                CurrentSelectedObject = null;
                                var DeletedSamp = WorkingProject.LogBookLedger.GetContainingSample(e.OldTimeperiodValue);
                                var AL = WorkingProject.AnalysisLog.GetFromSample(DeletedSamp);
                                if (AL.Count > 0)
                                    CurrentSelectedObject = AL[0];
                            }
                        }
                        break;
                    }

                // The selected entry's old period is replaced by the new one, and the log is
                // sorted again because its start time may have moved.
                case TimeperiodAction.Editing:
                    {
                        if (CurrentSelectedObject != null)
                        {
                            WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(CurrentSelectedObject, e.OldTimeperiodValue, e.NewTimeperiodValue);
                        }
                        WorkingProject.AnalysisLog.AnalysisList.Sort();
                        break;
                    }
            }
            // The flag is cleared so the next period drawn starts a new analysis unless it is set
            // again. With no WasEdited subscriber, OnWasEdited redraws highlights from the updated
            // selection.
            AddingMultipleTimeperiods = false;
            OnWasEdited();
        }

        /// <summary>
        /// Called by InitControl and by every UpdateGUI, so the concordia menu handlers only need
        /// to set CurrentConcordia and refresh.
        /// </summary>
        public void ConfigureConcordia()
        {
            switch (CurrentConcordia)
            {
                case ConcordiaOptions.Concordia_206_238_vs_207_235:
                    {
                        concordiaPlot1.PlotConcordia = ConcordiaFactory.GetConcordia(ConcordiaFactory.ConcordiaType.Concordia_206_238_vs_207_235);
                        break;
                    }

                case ConcordiaOptions.Concordia_208_232_vs_206_238:
                    {
                        concordiaPlot1.PlotConcordia = ConcordiaFactory.GetConcordia(ConcordiaFactory.ConcordiaType.Concordia_208_232_vs_206_238);
                        break;
                    }

                case ConcordiaOptions.Concordia_208_232_vs_207_235:
                    {
                        concordiaPlot1.PlotConcordia = ConcordiaFactory.GetConcordia(ConcordiaFactory.ConcordiaType.Concordia_208_232_vs_207_235);
                        break;
                    }

                case ConcordiaOptions.Concordia_207_206_vs_238_206:
                    {
                        concordiaPlot1.PlotConcordia = ConcordiaFactory.GetConcordia(ConcordiaFactory.ConcordiaType.Concordia_207_206_vs_238_206);
                        break;
                    }
            }
        }

        #region " Display Option "

        /// <summary>
        /// Syncs every check mark with the current state before the menu appears. The active sweep
        /// mode is checked and disabled, while the other mode is unchecked and enabled. Graduated
        /// palette is enabled only when the plot has zero bins. A multiplier other than 1, 2 or 3,
        /// or a bin count outside 0, 1, 2, 3, 5 and 10, leaves every item in that group unchecked.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            showAllSweepsToolStripMenuItem.Checked = ShowAllSweeps;
            showAllSweepsToolStripMenuItem.Enabled = !ShowAllSweeps;
            showSelectedSweepsToolStripMenuItem.Checked = !ShowAllSweeps;
            showSelectedSweepsToolStripMenuItem.Enabled = ShowAllSweeps;
            tsmiConc_tw.Checked = false;
            tsmiConc_U235ThPb.Checked = false;
            tsmiConc_wetherill.Checked = false;
            tsmiConc_U238ThPb.Checked = false;
            switch (CurrentConcordia)
            {
                case ConcordiaOptions.Concordia_206_238_vs_207_235:
                    {
                        tsmiConc_wetherill.Checked = true;
                        break;
                    }

                case ConcordiaOptions.Concordia_207_206_vs_238_206:
                    {
                        tsmiConc_tw.Checked = true;
                        break;
                    }

                case ConcordiaOptions.Concordia_208_232_vs_207_235:
                    {
                        tsmiConc_U235ThPb.Checked = true;
                        break;
                    }

                case ConcordiaOptions.Concordia_208_232_vs_206_238:
                    {
                        tsmiConc_U238ThPb.Checked = true;
                        break;
                    }
            }
            graduatedPalleteToolStripMenuItem.Checked = concordiaPlot1.ShowGraduatedPalleteForSingleRatios;
            graduatedPalleteToolStripMenuItem.Enabled = concordiaPlot1.NumRatioBins == 0;
            noneToolStripMenuItem2.Checked = false;
            errorEllipsesToolStripMenuItem.Checked = false;
            crossesToolStripMenuItem.Checked = false;
            switch (concordiaPlot1.ErrorDisplay)
            {
                case ConcordiaPlot.ErrorDisplayType.None:
                    {
                        noneToolStripMenuItem2.Checked = true;
                        break;
                    }

                case ConcordiaPlot.ErrorDisplayType.Ellipse:
                    {
                        errorEllipsesToolStripMenuItem.Checked = true;
                        break;
                    }

                case ConcordiaPlot.ErrorDisplayType.Cross:
                    {
                        crossesToolStripMenuItem.Checked = true;
                        break;
                    }
            }
            standardDeviationToolStripMenuItem.Checked = false;
            standardErrorToolStripMenuItem.Checked = false;
            switch (concordiaPlot1.ErrorCalc)
            {
                case ConcordiaPlot.ErrorCalcType.StandardDeviation:
                    {
                        standardDeviationToolStripMenuItem.Checked = true;
                        break;
                    }

                case ConcordiaPlot.ErrorCalcType.StandardError:
                    {
                        standardErrorToolStripMenuItem.Checked = true;
                        break;
                    }
            }
            errorx1ToolStripMenuItem.Checked = false;
            errorx2ToolStripMenuItem.Checked = false;
            errorx3ToolStripMenuItem.Checked = false;
            double ErrorMultiplier = concordiaPlot1.ErrorMultiplier;
            if (ErrorMultiplier == 1)
                errorx1ToolStripMenuItem.Checked = true;
            else if (ErrorMultiplier == 2)
                errorx2ToolStripMenuItem.Checked = true;
            else if (ErrorMultiplier == 3)
                errorx3ToolStripMenuItem.Checked = true;
            toolStripMenuItem2.Checked = concordiaPlot1.NumRatioBins == 1;
            toolStripMenuItem3.Checked = concordiaPlot1.NumRatioBins == 2;
            toolStripMenuItem4.Checked = concordiaPlot1.NumRatioBins == 3;
            toolStripMenuItem5.Checked = concordiaPlot1.NumRatioBins == 5;
            toolStripMenuItem6.Checked = concordiaPlot1.NumRatioBins == 10;
            noneToolStripMenuItem.Checked = concordiaPlot1.NumRatioBins == 0;
        }

        /// <summary>
        /// The bin handlers set the plot's NumRatioBins and redraw. UpdateGUI still sets the single
        /// ratio group to one bin.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 1;
            UpdateGUI();
        }

        private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 2;
            UpdateGUI();
        }

        private void toolStripMenuItem4_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 3;
            UpdateGUI();
        }

        private void toolStripMenuItem5_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 5;
            UpdateGUI();
        }

        private void toolStripMenuItem6_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 10;
            UpdateGUI();
        }

        private void noneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.NumRatioBins = 0;
            UpdateGUI();
        }

        /// <summary>
        /// Flips the plot's palette setting, then redraws.
        /// </summary>
        private void graduatedPalleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.ShowGraduatedPalleteForSingleRatios = !concordiaPlot1.ShowGraduatedPalleteForSingleRatios;
            UpdateGUI();
        }

        /// <summary>
        /// The sweep handlers switch which lists UpdateGUI passes to SetRatios.
        /// </summary>
        private void showAllSweepsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowAllSweeps = true;
            UpdateGUI();
        }

        private void showSelectedSweepsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowAllSweeps = false;
            UpdateGUI();
        }

        /// <summary>
        /// A resize only resizes the table and does not reload any data.
        /// </summary>
        private void AnalysisLogReview_UPbPanel_SizeChanged(object sender, System.EventArgs e)
        {
            LayoutGUI();
        }
        #endregion

        #region "Conc and RM"
        private void showSRMAgesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The three age-display handlers switch between the lists InitControl filled and do not
        /// reload reference materials.
        /// </summary>
        private void NoneToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.ShowAgeStandards = ConcordiaPlot.AgeStandardDisplay.None;
            UpdateGUI();
        }

        private void FromProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.ShowAgeStandards = ConcordiaPlot.AgeStandardDisplay.Project;
            UpdateGUI();
        }

        private void FromProfileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            concordiaPlot1.ShowAgeStandards = ConcordiaPlot.AgeStandardDisplay.Profile;
            UpdateGUI();
        }

        /// <summary>
        /// Checks exactly the item that matches the plot's current age display.
        /// </summary>
        private void ShowSRMAgesToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            noneToolStripMenuItem1.Checked = concordiaPlot1.ShowAgeStandards == ConcordiaPlot.AgeStandardDisplay.None;
            fromProjectToolStripMenuItem.Checked = concordiaPlot1.ShowAgeStandards == ConcordiaPlot.AgeStandardDisplay.Project;
            fromProfileToolStripMenuItem.Checked = concordiaPlot1.ShowAgeStandards == ConcordiaPlot.AgeStandardDisplay.Profile;
        }

        /// <summary>
        /// Wired to the U-Th-Pb 208/232 vs 206/238 menu item.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurrentConcordia = ConcordiaOptions.Concordia_208_232_vs_206_238;
            UpdateGUI();
        }

        private void Concordia_206_238_vs_207_235_Click(object sender, EventArgs e)
        {
            CurrentConcordia = ConcordiaOptions.Concordia_206_238_vs_207_235;
            UpdateGUI();
        }

        private void concordia208232vs207235ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentConcordia = ConcordiaOptions.Concordia_208_232_vs_207_235;
            UpdateGUI();
        }

        private void concordia207206vs238206ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentConcordia = ConcordiaOptions.Concordia_207_206_vs_238_206;
            UpdateGUI();
        }

        /// <summary>
        /// The uncertainty handlers change only plot settings, then redraw through UpdateGUI.
        /// </summary>
        private void noneToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorDisplay = ConcordiaPlot.ErrorDisplayType.None;
            UpdateGUI();
        }

        private void errorEllipsesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorDisplay = ConcordiaPlot.ErrorDisplayType.Ellipse;
            UpdateGUI();
        }

        private void crossesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorDisplay = ConcordiaPlot.ErrorDisplayType.Cross;
            UpdateGUI();
        }

        /// <summary>
        /// The multiplier items set 1, 2 or 3, the only values the menu can show as checked.
        /// </summary>
        private void errorx1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorMultiplier = 1;
            UpdateGUI();
        }

        private void errorx2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorMultiplier = 2;
            UpdateGUI();
        }

        private void errorx3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorMultiplier = 3;
            UpdateGUI();
        }

        /// <summary>
        /// Switches the plot between standard error and standard deviation.
        /// </summary>
        private void standardErrorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorCalc = ConcordiaPlot.ErrorCalcType.StandardError;
            UpdateGUI();
        }

        private void standardDeviationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            concordiaPlot1.ErrorCalc = ConcordiaPlot.ErrorCalcType.StandardDeviation;
            UpdateGUI();
        }
        #endregion

        #region DESIGNER
        /// <summary>
        /// Owns the context menu and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SimpleDataChart sdcUPb_206_238;
        private SimpleDataChart sdcUPb_207_206;
        private SimpleDataChart sdcUPb_208_232;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiConc_wetherill;
        private System.Windows.Forms.ToolStripMenuItem tsmiConc_U235ThPb;
        private System.Windows.Forms.ToolStripMenuItem tsmiConc_tw;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem numberOfBinsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem graduatedPalleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSRMAgesToolStripMenuItem;
        /// <summary>
        /// Public, unlike the charts, so code outside the panel can reach the concordia plot
        /// directly.
        /// </summary>
        public LorsaNor.RadiogenicDating.ConcordiaPlot concordiaPlot1;
        private System.Windows.Forms.ToolStripMenuItem showAllSweepsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSelectedSweepsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private SimpleDataChart sdcUPb_208_206;
        private SimpleDataChart sdcUPb_235_238;
        private System.Windows.Forms.ToolStripMenuItem fromProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiConc_U238ThPb;
        private System.Windows.Forms.ToolStripMenuItem uncertaintiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem errorEllipsesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncertaintyMultiplierToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorx1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorx2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorx3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncertaintyTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardErrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardDeviationToolStripMenuItem;

        /// <summary>
        /// The components container is released only when disposing is true. The child controls in
        /// Controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column grid with rows of 50%, 25% and 25%. Going by the controls'
        /// locations, the 206/238 chart and the concordia plot fill the top row, 208/232 and
        /// 207/206 the middle row, and 208/206 and 235/238 the bottom row. The context menu is
        /// attached only to the concordia plot, and its Opening event syncs the check marks.
        /// SizeChanged is wired to LayoutGUI, and AutoScroll lets the taller table scroll.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sdcUPb_208_206 = new LorsaNor.SimpleDataChart();
            this.sdcUPb_235_238 = new LorsaNor.SimpleDataChart();
            this.sdcUPb_207_206 = new LorsaNor.SimpleDataChart();
            this.sdcUPb_206_238 = new LorsaNor.SimpleDataChart();
            this.sdcUPb_208_232 = new LorsaNor.SimpleDataChart();
            this.concordiaPlot1 = new LorsaNor.RadiogenicDating.ConcordiaPlot();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showAllSweepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedSweepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiConc_wetherill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConc_tw = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConc_U238ThPb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConc_U235ThPb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uncertaintiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.errorEllipsesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncertaintyMultiplierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorx1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorx2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorx3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numberOfBinsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graduatedPalleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSRMAgesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fromProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncertaintyTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardErrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardDeviationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.sdcUPb_208_206, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.sdcUPb_235_238, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.sdcUPb_207_206, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.sdcUPb_206_238, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.sdcUPb_208_232, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.concordiaPlot1, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 300);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // sdcUPb_208_206
            // 
            this.sdcUPb_208_206.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdcUPb_208_206.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdcUPb_208_206.Location = new System.Drawing.Point(3, 228);
            this.sdcUPb_208_206.Name = "sdcUPb_208_206";
            this.sdcUPb_208_206.Size = new System.Drawing.Size(294, 69);
            this.sdcUPb_208_206.TabIndex = 8;
            // 
            // sdcUPb_235_238
            // 
            this.sdcUPb_235_238.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdcUPb_235_238.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdcUPb_235_238.Location = new System.Drawing.Point(303, 228);
            this.sdcUPb_235_238.Name = "sdcUPb_235_238";
            this.sdcUPb_235_238.Size = new System.Drawing.Size(294, 69);
            this.sdcUPb_235_238.TabIndex = 7;
            // 
            // sdcUPb_207_206
            // 
            this.sdcUPb_207_206.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdcUPb_207_206.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdcUPb_207_206.Location = new System.Drawing.Point(303, 153);
            this.sdcUPb_207_206.Name = "sdcUPb_207_206";
            this.sdcUPb_207_206.Size = new System.Drawing.Size(294, 69);
            this.sdcUPb_207_206.TabIndex = 5;
            // 
            // sdcUPb_206_238
            // 
            this.sdcUPb_206_238.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdcUPb_206_238.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdcUPb_206_238.Location = new System.Drawing.Point(3, 3);
            this.sdcUPb_206_238.Name = "sdcUPb_206_238";
            this.sdcUPb_206_238.Size = new System.Drawing.Size(294, 144);
            this.sdcUPb_206_238.TabIndex = 2;
            // 
            // sdcUPb_208_232
            // 
            this.sdcUPb_208_232.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdcUPb_208_232.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdcUPb_208_232.Location = new System.Drawing.Point(3, 153);
            this.sdcUPb_208_232.Name = "sdcUPb_208_232";
            this.sdcUPb_208_232.Size = new System.Drawing.Size(294, 69);
            this.sdcUPb_208_232.TabIndex = 3;
            // 
            // concordiaPlot1
            // 
            this.concordiaPlot1.ContextMenuStrip = this.contextMenuStrip1;
            this.concordiaPlot1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.concordiaPlot1.Location = new System.Drawing.Point(303, 3);
            this.concordiaPlot1.Name = "concordiaPlot1";
            this.concordiaPlot1.Size = new System.Drawing.Size(294, 144);
            this.concordiaPlot1.TabIndex = 6;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllSweepsToolStripMenuItem,
            this.showSelectedSweepsToolStripMenuItem,
            this.toolStripSeparator3,
            this.tsmiConc_wetherill,
            this.tsmiConc_tw,
            this.tsmiConc_U238ThPb,
            this.tsmiConc_U235ThPb,
            this.toolStripSeparator1,
            this.uncertaintyTypeToolStripMenuItem,
            this.uncertaintiesToolStripMenuItem,
            this.uncertaintyMultiplierToolStripMenuItem,
            this.numberOfBinsToolStripMenuItem,
            this.graduatedPalleteToolStripMenuItem,
            this.showSRMAgesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(333, 302);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // showAllSweepsToolStripMenuItem
            // 
            this.showAllSweepsToolStripMenuItem.Name = "showAllSweepsToolStripMenuItem";
            this.showAllSweepsToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.showAllSweepsToolStripMenuItem.Text = "Show All Sweeps";
            this.showAllSweepsToolStripMenuItem.Click += new System.EventHandler(this.showAllSweepsToolStripMenuItem_Click);
            // 
            // showSelectedSweepsToolStripMenuItem
            // 
            this.showSelectedSweepsToolStripMenuItem.Name = "showSelectedSweepsToolStripMenuItem";
            this.showSelectedSweepsToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.showSelectedSweepsToolStripMenuItem.Text = "Show Selected Sweeps";
            this.showSelectedSweepsToolStripMenuItem.Click += new System.EventHandler(this.showSelectedSweepsToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(329, 6);
            // 
            // tsmiConc_wetherill
            // 
            this.tsmiConc_wetherill.Name = "tsmiConc_wetherill";
            this.tsmiConc_wetherill.Size = new System.Drawing.Size(332, 22);
            this.tsmiConc_wetherill.Text = "Wetherill Concordia (206/238 vs 207/235)";
            this.tsmiConc_wetherill.Click += new System.EventHandler(this.Concordia_206_238_vs_207_235_Click);
            // 
            // tsmiConc_tw
            // 
            this.tsmiConc_tw.Name = "tsmiConc_tw";
            this.tsmiConc_tw.Size = new System.Drawing.Size(332, 22);
            this.tsmiConc_tw.Text = "Tera-Wasserburg Concordia (207/206 vs 238/206)";
            this.tsmiConc_tw.Click += new System.EventHandler(this.concordia207206vs238206ToolStripMenuItem_Click);
            // 
            // tsmiConc_U238ThPb
            // 
            this.tsmiConc_U238ThPb.Name = "tsmiConc_U238ThPb";
            this.tsmiConc_U238ThPb.Size = new System.Drawing.Size(332, 22);
            this.tsmiConc_U238ThPb.Text = "U-Th-Pb Concordia (208/232 vs 206/238)";
            this.tsmiConc_U238ThPb.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tsmiConc_U235ThPb
            // 
            this.tsmiConc_U235ThPb.Name = "tsmiConc_U235ThPb";
            this.tsmiConc_U235ThPb.Size = new System.Drawing.Size(332, 22);
            this.tsmiConc_U235ThPb.Text = "U-Th-Pb Concordia (208/232 vs 207/235)";
            this.tsmiConc_U235ThPb.Click += new System.EventHandler(this.concordia208232vs207235ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(329, 6);
            // 
            // uncertaintiesToolStripMenuItem
            // 
            this.uncertaintiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem2,
            this.errorEllipsesToolStripMenuItem,
            this.crossesToolStripMenuItem});
            this.uncertaintiesToolStripMenuItem.Name = "uncertaintiesToolStripMenuItem";
            this.uncertaintiesToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.uncertaintiesToolStripMenuItem.Text = "Uncertainty Display...";
            // 
            // noneToolStripMenuItem2
            // 
            this.noneToolStripMenuItem2.Name = "noneToolStripMenuItem2";
            this.noneToolStripMenuItem2.Size = new System.Drawing.Size(180, 22);
            this.noneToolStripMenuItem2.Text = "None";
            this.noneToolStripMenuItem2.Click += new System.EventHandler(this.noneToolStripMenuItem2_Click);
            // 
            // errorEllipsesToolStripMenuItem
            // 
            this.errorEllipsesToolStripMenuItem.Name = "errorEllipsesToolStripMenuItem";
            this.errorEllipsesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.errorEllipsesToolStripMenuItem.Text = "Error Ellipses";
            this.errorEllipsesToolStripMenuItem.Click += new System.EventHandler(this.errorEllipsesToolStripMenuItem_Click);
            // 
            // crossesToolStripMenuItem
            // 
            this.crossesToolStripMenuItem.Name = "crossesToolStripMenuItem";
            this.crossesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.crossesToolStripMenuItem.Text = "Crosses";
            this.crossesToolStripMenuItem.Click += new System.EventHandler(this.crossesToolStripMenuItem_Click);
            // 
            // uncertaintyMultiplierToolStripMenuItem
            // 
            this.uncertaintyMultiplierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.errorx1ToolStripMenuItem,
            this.errorx2ToolStripMenuItem,
            this.errorx3ToolStripMenuItem});
            this.uncertaintyMultiplierToolStripMenuItem.Name = "uncertaintyMultiplierToolStripMenuItem";
            this.uncertaintyMultiplierToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.uncertaintyMultiplierToolStripMenuItem.Text = "Uncertainty Multiplier...";
            // 
            // errorx1ToolStripMenuItem
            // 
            this.errorx1ToolStripMenuItem.Name = "errorx1ToolStripMenuItem";
            this.errorx1ToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.errorx1ToolStripMenuItem.Text = "1 x σ (68% Error Ellipse)";
            this.errorx1ToolStripMenuItem.Click += new System.EventHandler(this.errorx1ToolStripMenuItem_Click);
            // 
            // errorx2ToolStripMenuItem
            // 
            this.errorx2ToolStripMenuItem.Name = "errorx2ToolStripMenuItem";
            this.errorx2ToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.errorx2ToolStripMenuItem.Text = "2 x σ (95% Error Ellipse)";
            this.errorx2ToolStripMenuItem.Click += new System.EventHandler(this.errorx2ToolStripMenuItem_Click);
            // 
            // errorx3ToolStripMenuItem
            // 
            this.errorx3ToolStripMenuItem.Name = "errorx3ToolStripMenuItem";
            this.errorx3ToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.errorx3ToolStripMenuItem.Text = "3 x σ (99.7% Error Ellipse)";
            this.errorx3ToolStripMenuItem.Click += new System.EventHandler(this.errorx3ToolStripMenuItem_Click);
            // 
            // numberOfBinsToolStripMenuItem
            // 
            this.numberOfBinsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripSeparator2,
            this.noneToolStripMenuItem});
            this.numberOfBinsToolStripMenuItem.Name = "numberOfBinsToolStripMenuItem";
            this.numberOfBinsToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.numberOfBinsToolStripMenuItem.Text = "Number of Bins...";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem2.Text = "1";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem3.Text = "2";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem4.Text = "3";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem5.Text = "5";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem6.Text = "10";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.noneToolStripMenuItem.Text = "None";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // graduatedPalleteToolStripMenuItem
            // 
            this.graduatedPalleteToolStripMenuItem.Name = "graduatedPalleteToolStripMenuItem";
            this.graduatedPalleteToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.graduatedPalleteToolStripMenuItem.Text = "Graduated Pallete";
            this.graduatedPalleteToolStripMenuItem.Click += new System.EventHandler(this.graduatedPalleteToolStripMenuItem_Click);
            // 
            // showSRMAgesToolStripMenuItem
            // 
            this.showSRMAgesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem1,
            this.fromProjectToolStripMenuItem,
            this.fromProfileToolStripMenuItem});
            this.showSRMAgesToolStripMenuItem.Name = "showSRMAgesToolStripMenuItem";
            this.showSRMAgesToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.showSRMAgesToolStripMenuItem.Text = "Show RM Ages...";
            this.showSRMAgesToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ShowSRMAgesToolStripMenuItem_DropDownOpening);
            this.showSRMAgesToolStripMenuItem.Click += new System.EventHandler(this.showSRMAgesToolStripMenuItem_Click);
            // 
            // noneToolStripMenuItem1
            // 
            this.noneToolStripMenuItem1.Name = "noneToolStripMenuItem1";
            this.noneToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.noneToolStripMenuItem1.Text = "None";
            this.noneToolStripMenuItem1.Click += new System.EventHandler(this.NoneToolStripMenuItem1_Click);
            // 
            // fromProjectToolStripMenuItem
            // 
            this.fromProjectToolStripMenuItem.Name = "fromProjectToolStripMenuItem";
            this.fromProjectToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fromProjectToolStripMenuItem.Text = "From Project";
            this.fromProjectToolStripMenuItem.Click += new System.EventHandler(this.FromProjectToolStripMenuItem_Click);
            // 
            // fromProfileToolStripMenuItem
            // 
            this.fromProfileToolStripMenuItem.Name = "fromProfileToolStripMenuItem";
            this.fromProfileToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fromProfileToolStripMenuItem.Text = "From Profile";
            this.fromProfileToolStripMenuItem.Click += new System.EventHandler(this.FromProfileToolStripMenuItem_Click);
            // 
            // uncertaintyTypeToolStripMenuItem
            // 
            this.uncertaintyTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.standardErrorToolStripMenuItem,
            this.standardDeviationToolStripMenuItem});
            this.uncertaintyTypeToolStripMenuItem.Name = "uncertaintyTypeToolStripMenuItem";
            this.uncertaintyTypeToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.uncertaintyTypeToolStripMenuItem.Text = "Uncertainty Type...";
            // 
            // standardErrorToolStripMenuItem
            // 
            this.standardErrorToolStripMenuItem.Name = "standardErrorToolStripMenuItem";
            this.standardErrorToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.standardErrorToolStripMenuItem.Text = "Standard Error";
            this.standardErrorToolStripMenuItem.Click += new System.EventHandler(this.standardErrorToolStripMenuItem_Click);
            // 
            // standardDeviationToolStripMenuItem
            // 
            this.standardDeviationToolStripMenuItem.Name = "standardDeviationToolStripMenuItem";
            this.standardDeviationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.standardDeviationToolStripMenuItem.Text = "Standard Deviation";
            this.standardDeviationToolStripMenuItem.Click += new System.EventHandler(this.standardDeviationToolStripMenuItem_Click);
            // 
            // AnalysisLogReview_UPbPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "AnalysisLogReview_UPbPanel";
            this.Size = new System.Drawing.Size(720, 572);
            this.SizeChanged += new System.EventHandler(this.AnalysisLogReview_UPbPanel_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
