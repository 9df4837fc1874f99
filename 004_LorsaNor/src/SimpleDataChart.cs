/*
 * Rebuilds every cached plot element the chart draws (traces, markers, clickable hit boxes,
 * underlay and overlay graphics, annotations and ancillary traces) from the project data, mapped
 * into pixel space through a ChartMapper made from the current axis limits and ChartBounds. It
 * first disposes and clears everything left from the last build. It then branches on ChartFunction
 * and the background or calibration view style, each branch appending its own elements. Shared
 * extras follow: highlighted periods, annotations, ancillary data, and the zoom and development
 * buttons. Elements are only collected here; listeners are told through OnPlotElementsChanged, and
 * a redraw is requested only when Render is true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;
using Drawing2D = System.Drawing.Drawing2D;

namespace LorsaNor
{
    public partial class SimpleDataChart : UserControl
    {
        #region Render Methods

        /// <summary>
        /// Render only decides whether DemandRedraw runs at the end; the caches are rebuilt either
        /// way. Every pixel position stored here comes from the limits and bounds as they are at
        /// call time, so a change of range, axis type or size needs another call. If ChartProject
        /// is null the method returns after clearing, so the caches stay empty and neither
        /// OnPlotElementsChanged nor the redraw runs.
        /// </summary>
        public void CreatePlotCaches(bool Render)
        {
            // Times the whole rebuild; the elapsed milliseconds are read just before listeners are
            // notified.
            var Timer = new Stopwatch();
            Timer.Start();

            // Runs before the mapper and caches are rebuilt, so it sees the control as it was when
            // the call began.
            PlotCacheState.Update(this);

            // Both values are only used as inputs to the ChartMapper below. For a Linear axis both
            // stay 0, and for a Log axis minNonZeroOrDefault also stays 0 while AxisMinY takes
            // MinY.
            double AxisMinY = 0;
            double minNonZeroOrDefault = 0;
            
            // These receive the range scan's outputs. Of them, only maxValue is read, and only in
            // the SymLog case.
            double minNonZero;
            double maxNonZero;
            double minValue;
            double maxValue;
            
            var AxisType = this.YAxisType;
            switch (AxisType)
            {
                case ChartAxisType.Log:
                    AxisMinY = this.MinY;
                    break;
                case ChartAxisType.SymLog:
                    // For SymLog the range scan sets minNonZeroOrDefault through its out argument
                    // whenever the scan runs. AxisMinY is taken from maxValue only when the scan
                    // returns true; on false it keeps its initial 0.
                    if (this.AssessVerticalRanges(true, true, out minNonZero, out maxNonZero, out minValue, out maxValue, out minNonZeroOrDefault))
                    {
                        AxisMinY = maxValue;
                    }
                    break;
                case ChartAxisType.Linear:
                    break;
            }

            // A new mapper is built on every call from the current X and Y limits, the axis type,
            // ChartBounds and the two values worked out above, replacing any mapper from the
            // previous build.
            this.ChartMapper = new ChartMapper(
                this.MinX,
                this.MaxX,
                this.MinY,
                this.MaxY,
                this.YAxisType,
                this.ChartBounds,
                minNonZeroOrDefault,
                AxisMinY);

            ////// Clear cache

            PlotTraceCache.Clear();
            // Traces and markers hold no disposable state at this level, so clearing the lists is
            // enough for them.
            PlotMarkerCache.Clear();

            // Hit boxes are disposed before their list is cleared, because Clear only drops the
            // references and would skip whatever Dispose releases.
            foreach (var hitBox in PlotHitBoxes)
            {
                hitBox.Dispose();
            }

            // Annotations are cleared without disposal, like traces and markers.
            PlotHitBoxes.Clear();
            PlotAnnotationCache.Clear();

            // The underlay holds mixed element types. Only PlotHitBox entries are disposed; other
            // graphics are just dropped by the Clear that follows.
            foreach (var underlayElement in PlotUnderlay)
            {
                if (underlayElement is PlotHitBox)
                {
                    (underlayElement as PlotHitBox).Dispose();
                }
            }

            // After this the underlay is empty, and it is refilled only by the calibration and
            // down-hole branches further down.
            PlotUnderlay.Clear();

            // The overlay is handled like the underlay: hit boxes disposed, then the whole list
            // cleared.
            foreach (var overlayElement in PlotOverlay)
            {
                if (overlayElement is PlotHitBox)
                {
                    (overlayElement as PlotHitBox).Dispose();
                }
            }

            PlotOverlay.Clear();

            // A sub plot left from the previous build is disposed and nulled, so none survives
            // into the new set of hit boxes.
            if (CurrentSubPlot != null)
            {
                // Disposed before the reference is dropped, so its resources are freed now.
                CurrentSubPlot.Dispose();
                CurrentSubPlot = null;
            }

            // Legend width is recalculated, and the hover table is reset to the current
            // ChartBounds so mass hits from an earlier layout no longer apply. The table is filled
            // again only in the signal branch when the cursor is shown.
            this.CalculateLegendWidth();
            this.HoverHitTable.Init(ChartBounds);

            // Ancillary caches are cleared before the null-project return, so with no project
            // every cache ends empty.
            AncillaryPlotTraceCache.Clear();
            AncillaryPlotMarkerCache.Clear();

            // Everything below reads project data. With no project the build stops here, with
            // empty caches and no change notification.
            if (ChartProject == null) return;

            // Cached display limits are dropped only once a project exists, just before the
            // branches start adding elements.
            ClearCachedDisplayLimits();

            // ************************************************************************************************************
            // ****************** MULTI MASS BACKGROUND SUMMARY
            if (this.ChartFunction == ChartFunction.AssessBackgrounds)
            {
                // Of the three styles, only the first two add elements; SingleBackground adds
                // none. After this switch, the data range bars are added whatever the style, as
                // long as a mass is visible.
                switch (this.BackgroundViewStyle)
                {
                    // One trace per mass. Each point sits at the midpoint of a background working
                    // span that overlaps the visible period, at that span's mean CPS. Spans with
                    // no statistics add no point, and the trace simply joins the points on either
                    // side.
                    case ChartBackgroundViewStyle.MultiMassBackgroundSummary:
                        // Plain traces go here and highlighted ones go in their own list. Both
                        // lists are appended at the end, so every highlighted trace comes after
                        // every plain one in PlotTraceCache.
                        var tempList1 = new List<PlotTrace>();
                        var highlightedList = new List<PlotTrace>();

                        foreach (var mass in this.SourceData.ListOfMasses)
                        {
                            // Allows at most one label box per mass. It is set only when a label
                            // actually fits, so later points of the same mass keep trying until
                            // one does.
                            var backingGraphicAdded = false;

                            var points = new List<PointF>();
                            // The trace is made before its points are collected so that a label's
                            // action params can refer to it. Its Points array is set once the span
                            // loop ends.
                            var MassTrace = new PlotTrace(points, mass.ToString(), mass);
                            
                            foreach (var timePeriod in ChartProject.Backgrounds.WorkingTimeSpans)
                            {
                                // Spans that lie wholly outside the visible time period add
                                // nothing.
                                if (GetCurrentTimeperiod().Intersects(timePeriod))
                                {
                                    StatsSummary summaryStats = null;
                                    // Stats come from SourceData for this mass and span. A null
                                    // summary or N of 0 gives no point for the span.
                                    summaryStats = SourceData.GetMassDataList(mass).GetStats(timePeriod).Stats_CPS;

                                    if (summaryStats != null)
                                    {
                                        if (summaryStats.N > 0)
                                        {
                                            // The point sits at the span midpoint; for a span from
                                            // 10 to 20 the x value mapped is 15.
                                            var x = (float)this.MapDataPointXToChartX(timePeriod.MidPoint);
                                            var y = (float)this.MapDataPointYToChartY(summaryStats.Mean);

                                            var point = new PointF(x, y);

                                            points.Add(point);

                                            // For a highlighted mass, every point gets a 7 by 7
                                            // generic hit box that carries the span and mass for a
                                            // sub plot. It is hidden automatically outside
                                            // ChartBounds.
                                            if (MassPlottingParams().IsMassHiLighted(mass))
                                            {
                                                float HitBoxWidth = 7;

                                                var hitboxSize = new SizeF(HitBoxWidth, HitBoxWidth);
                                                // The null and empty arguments give a box with no
                                                // icon and no text; only the sub plot settings make
                                                // it useful.
                                                var ActionHitBox = new PlotHitBox(HitBoxAction.Generic, null, "", null);
                                                ActionHitBox.SetBox(Point.Round(point), Size.Round(hitboxSize));
                                                ActionHitBox.HasSubPlot = true;
                                                ActionHitBox.SubPlotTimePeriod = timePeriod;
                                                ActionHitBox.SubPlotMasses = new List<Isotope>();
                                                ActionHitBox.SubPlotMasses.Add(mass);
                                                ActionHitBox.AutoHide = true;
                                                ActionHitBox.AutoHideRangeRec = this.ChartBounds;
                                                PlotHitBoxes.Add(ActionHitBox);
                                            }

                                            // Tries to place this mass's label at the current
                                            // point, but only while no label has been placed for
                                            // the mass yet.
                                            if (!backingGraphicAdded)
                                            {
                                                var FontToUse = this.ChartFont;
                                                // A highlighted mass gets a bold copy of the chart
                                                // font for its label; other masses use ChartFont
                                                // itself.
                                                if (MassPlottingParams().IsMassHiLighted(mass)) FontToUse = new Font(ChartFont, FontStyle.Bold);

                                                // The label text is the mass name, and its action
                                                // highlights this mass when clicked.
                                                var HiLightHitBox = new PlotHitBox(HitBoxAction.Background_MassHiLight, null, mass.ToString(), FontToUse);

                                                // background annotation should only be added if there's room to show it...
                                                HiLightHitBox.SetBox(Point.Round(point), new Size(40, 20));
                                                // The fit test uses the box grown by 4 px on each
                                                // side, so a 40 by 20 label needs a 48 by 28 area
                                                // inside ChartBounds that touches no other hit box.
                                                var HiLightHitBox_HitBoxCheck = Rectangle.Inflate(HiLightHitBox.HitBox, 4, 4);
                                                // A label that would cross the chart edge is not
                                                // placed here, and the next point of the same mass
                                                // is tried.
                                                if (this.ChartBounds.Contains(HiLightHitBox_HitBoxCheck))
                                                {
                                                    var overlapsAnotherHitBox = false;
                                                    // Checked against every hit box added so far,
                                                    // including labels of earlier masses. Masses earlier
                                                    // in ListOfMasses therefore keep their preferred
                                                    // spots, and later ones move on to later points.
                                                    foreach (PlotHitBox Temp in PlotHitBoxes)
                                                    {
                                                        if (Temp.HitBox.IntersectsWith(HiLightHitBox_HitBoxCheck))
                                                        {
                                                            overlapsAnotherHitBox = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!overlapsAnotherHitBox)
                                                    {
                                                        // The click params tie the label to its mass and to
                                                        // the trace, so the action can find the trace this
                                                        // label belongs to.
                                                        var hiLightParams = new ActionHitBoxBackgroundMassHiLight();
                                                        hiLightParams.HiLightMass = mass;
                                                        hiLightParams.RelatedTrace = MassTrace;
                                                        HiLightHitBox.ActionParams = hiLightParams;

                                                        var plotProperties = MassPlottingParams().GetPlotProperties(mass);
                                                        // Each mass's own display colour is used; for a
                                                        // highlighted mass the first two colours are
                                                        // swapped, so the mass colour goes into the second
                                                        // slot and black into the first.
                                                        HiLightHitBox.SetColours(plotProperties.DisplayColour.ToNativeObject(), Color.White, Color.Black);
                                                        if (MassPlottingParams().IsMassHiLighted(mass))
                                                        {
                                                            HiLightHitBox.SetColours(Color.Black, plotProperties.DisplayColour.ToNativeObject(), Color.Black);
                                                        }

                                                        PlotHitBoxes.Add(HiLightHitBox);
                                                        // From here on, the rest of this mass's points add
                                                        // no labels.
                                                        backingGraphicAdded = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The list is copied to an array once every span has been visited.
                            MassTrace.Points = points.ToArray();
                            // Appearance is cloned before the width is set, so the width edits
                            // below are made on the copy and not on the object GetPlotProperties
                            // returned.
                            MassTrace.Appearance = MassPlottingParams().GetPlotProperties(mass).Clone();
                            // Plain traces are 1 times LineWidth wide. A highlighted trace is 3
                            // times, drawn over a black backing trace 5 times wide; with LineWidth
                            // 2 that is 6 px of colour inside 10 px of black, leaving 2 px of
                            // black on each side.
                            MassTrace.Appearance.StrokeWidth = 1 * this.LineWidth;

                            if (MassPlottingParams().IsMassHiLighted(mass))
                            {
                                MassTrace.Appearance.StrokeWidth = 3 * this.LineWidth;
                                MassTrace.IsHighlightedTrace = true;

                                // The backing trace is built from the same point list and named
                                // with a "_BACKING" suffix. It is added to the list before the
                                // coloured trace, so it comes first in the cache.
                                var BgTrace = new PlotTrace(points, mass + "_BACKING", mass);
                                BgTrace.Appearance = MassPlottingParams().GetPlotProperties(mass).Clone();
                                BgTrace.Appearance.StrokeWidth = 5 * this.LineWidth;
                                BgTrace.Appearance.DisplayColour = new Colour(Color.Black);
                                BgTrace.IsHighlightedTrace = true;
                                highlightedList.Add(BgTrace);

                                highlightedList.Add(MassTrace);
                            }
                            else
                            {
                                // Only plain traces are passed through Resample with 4.0 and
                                // ChartBounds; highlighted traces keep every point.
                                MassTrace.Resample(4.0f, this.ChartBounds);
                                tempList1.Add(MassTrace);
                            }
                        }

                        PlotTraceCache.AddRange(tempList1);
                        PlotTraceCache.AddRange(highlightedList);
                        break;

                    // ************************************************************************************************************
                    // ****************** SINGLE MASS BACKGROUND - MULTIPLT BGs
                    case ChartBackgroundViewStyle.SingleMassMultiBackgrounds:
                        // Shows every background curve for the one visible mass. When no mass is
                        // visible, this style adds nothing, including no clean-up markers.
                        Isotope SelectedMass = MassPlottingParams().VisibleMass;

                        if (SelectedMass != null)
                        {
                            // For each background: order buttons, a sampled curve for each
                            // applicable period, split buttons, and a merge button.
                            foreach (var bg in this.CurrentBackgrounds)
                            {
                                // The order buttons sit either side of the centre of the
                                // background's whole validity, from the start of its first period
                                // to the end of its last. With the centre at 300 px and a 24 px
                                // icon (28 px button), the decrease button starts at 270 and the
                                // increase button at 302.
                                if (!SuppressButtons & bg.AllowTimeperiodSelection)
                                {
                                    var MidPoint1 = MapDataPointXToChartX(bg.TimeValidity.ApplicableTimePeriods[0].StartTime);
                                    var MidPoint2 = MapDataPointXToChartX(bg.TimeValidity.ApplicableTimePeriods[bg.TimeValidity.GetLastIndex()].EndTime);

                                    // Button size is the icon width plus 4 px; both order buttons
                                    // use the increase icon's width.
                                    var ActionButtonSize = LorsaNor_Icons_v1.PolyOrder_Increase_24.Width + 4;
                                    var x1 = (int)(MidPoint1 + (MidPoint2 - MidPoint1) / 2 - ActionButtonSize - 2);
                                    var x2 = (int)(MidPoint1 + (MidPoint2 - MidPoint1) / 2 + 2);

                                    var ActionButtonY = ChartBounds.Top + 4;

                                    var ActionButton_Rec1 = new Rectangle(x1, ActionButtonY, ActionButtonSize, ActionButtonSize);
                                    var ActionButton_Rec2 = new Rectangle(x2, ActionButtonY, ActionButtonSize, ActionButtonSize);

                                    var ActionButton_HB1 = new PlotHitBox(HitBoxAction.Background_ChangeOrder, ActionButton_Rec1, LorsaNor_Icons_v1.PolyOrder_Decrease_24, "", ChartFont);
                                    var ActionButton_HB2 = new PlotHitBox(HitBoxAction.Background_ChangeOrder, ActionButton_Rec2, LorsaNor_Icons_v1.PolyOrder_Increase_24, "", ChartFont);

                                    // Decrease is offered only above order 0 and increase only
                                    // below 8, so the buttons keep the order between 0 and 8. Both
                                    // hit boxes are made, but only those that qualify are added.
                                    if (LADRlib.Background.CalCompTypeHelper.ToOrder(bg.CompType) > 0)
                                    {
                                        var decreaseParams = new ActionHitBoxBackgroundPolyOrderParams();
                                        decreaseParams.BGObject = bg;
                                        decreaseParams.Action = PolyOrderChange.Decrease;
                                        ActionButton_HB1.ActionParams = decreaseParams;
                                        PlotOverlay.Add(ActionButton_HB1);
                                    }

                                    if (LADRlib.Background.CalCompTypeHelper.ToOrder(bg.CompType) < 8)
                                    {
                                        var increaseParams = new ActionHitBoxBackgroundPolyOrderParams();
                                        increaseParams.BGObject = bg;
                                        increaseParams.Action = PolyOrderChange.Increase;
                                        ActionButton_HB2.ActionParams = increaseParams;
                                        PlotOverlay.Add(ActionButton_HB2);
                                    }
                                }

                                // Each applicable period is drawn as its own trace, so gaps
                                // between periods stay gaps.
                                foreach (var tp in bg.TimeValidity.GetApplicableTimePeriods())
                                {
                                    // The step is the data span covered by 4 px. If 4 px equal 0.5
                                    // s, the curve is evaluated every 0.5 s. A negative result
                                    // stops the loop for all of this background's periods, not
                                    // just this one.
                                    var ChartXAxisMinStepsize = this.MapChartXToDataPointX(4) - this.MapChartXToDataPointX(0);

                                    if (ChartXAxisMinStepsize < 0)
                                    {
                                        break;
                                    }

                                    // A period outside the visible X range is skipped; later periods
                                    // of this background are still plotted.
                                    if (!new TimePeriod(MinX, MaxX).Intersects(tp))
                                    {
                                        continue;
                                    }

                                    // Plot our background

                                    var PlotPoints = new List<PointF>();

                                    // And now loop through tp.start to tp.end plotting along the way.
                                    for (var i = tp.StartTime; i <= tp.EndTime; i += ChartXAxisMinStepsize)
                                    {
                                        // Samples outside MinX to MaxX are skipped, and NaN values
                                        // add no point; neither splits the trace, so the line runs
                                        // straight across the missing samples.
                                        if (i >= MinX & i <= MaxX)
                                        {
                                            // The value comes from the project for this background
                                            // and the selected mass, at data time i.
                                            var Value = ChartProject.GetBackgroundValue(bg, SelectedMass, i);
                                            if (!double.IsNaN(Value))
                                            {
                                                var x = (float)this.MapDataPointXToChartX(i);
                                                var y = (float)this.MapDataPointYToChartY(Value);

                                                PlotPoints.Add(new PointF(x, y));
                                            }
                                        }
                                    }

                                    // Trace 
                                    var tempTrace = new PlotTrace(PlotPoints, SelectedMass.ToString(), SelectedMass);
                                    tempTrace.Appearance = new PlotProperties();
                                    tempTrace.Appearance.DisplayColour = bg.DisplayColour.Clone();

                                    // A background for a different mass than the selected one is
                                    // drawn in grey instead of its own colour.
                                    if (!bg.Mass.Equals(SelectedMass)) tempTrace.Appearance.DisplayColour = new Colour(Color.Gray);

                                    tempTrace.Appearance.StrokeWidth = LineWidth;
                                    // The modifier is cast to int before the multiply, so a
                                    // modifier of 2.5 gives 2 times LineWidth.
                                    if (MassPlottingParams().IsMassHiLighted(SelectedMass)) tempTrace.Appearance.StrokeWidth = (int)HiLightElementWidthMod * LineWidth;

                                    // The dash style is always Custom. A pattern is set only when
                                    // the background's index in BackgroundList is above 0, so the
                                    // first background (index 0) and any missing from the list
                                    // (index -1) keep the default custom pattern of a new
                                    // PlotProperties.
                                    tempTrace.Appearance.DashStyle = Drawing2D.DashStyle.Custom;
                                    tempTrace.Appearance.StrokeCap = Drawing2D.LineCap.Round;

                                    var calIndex = ChartProject.Backgrounds.BackgroundList.IndexOf(bg);
                                    if (calIndex > 0) tempTrace.Appearance.CustomDashStyle = CustomDashPatterns.GetDashPattern(calIndex);

                                    // A solid white copy 4 px wider is added to the overlay just
                                    // before the dashed trace. If the overlay is drawn in list
                                    // order, the dashed line's gaps show white.
                                    var tempTrace2 = tempTrace.Clone();
                                    tempTrace2.Appearance.DashStyle = Drawing2D.DashStyle.Solid;
                                    tempTrace2.Appearance.DisplayColour = new Colour(Color.White);
                                    tempTrace2.Appearance.StrokeWidth = tempTrace.Appearance.StrokeWidth + 4;

                                    PlotOverlay.Add(tempTrace2);
                                    PlotOverlay.Add(tempTrace);

                                    // we can split an background object if there is a least one sample (before or after) that falls into it
                                    if (!SuppressButtons)
                                    {
                                        // A split button is offered only when the project allows a
                                        // split of this background at the period midpoint, given
                                        // the log book's sample periods.
                                        if (ChartProject.Backgrounds.CanSplitBackground(bg, tp.MidPoint, ChartProject.LogBookLedger.GetSampleTimePeriods()))
                                        {
                                            var StartPos = this.MapDataPointXToChartX(tp.StartTime);
                                            var EndPos = this.MapDataPointXToChartX(tp.EndTime);
                                            var ActionButtonSize = LorsaNor_Icons_v1.ActionCut_24.Width + 4;
                                            // The button is centred under the period and centred
                                            // vertically in the strip below the chart. With Height
                                            // 400, ChartBounds.Bottom 360 and a 28 px button, the
                                            // top edge is at 360 + 20 - 14 = 366.
                                            var ActionButton_X = (int)(StartPos + (EndPos - StartPos) / 2 - ActionButtonSize / 2.0);
                                            var ActionButton_Y = ChartBounds.Bottom + (this.Height - ChartBounds.Bottom) / 2 - ActionButtonSize / 2;
                                            // This x is used both for the guide lines and for the
                                            // split time, so the split time is the data time at
                                            // the button's centre pixel, not tp.MidPoint itself.
                                            var ActionMidLineXCoord = ActionButton_X + ActionButtonSize / 2;
                                            // A white line runs from the chart top down to the
                                            // button, and a dashed line in the background's colour
                                            // spans the full chart height at the same x.
                                            var BackGraphics0 = new BackingGraphic(Color.White, new PointF(ActionMidLineXCoord, ChartBounds.Top), new PointF(ActionMidLineXCoord, ActionButton_Y));
                                            var BackGraphics1 = new BackingGraphic(bg.DisplayColour.ToNativeObject(), new PointF(ActionMidLineXCoord, ChartBounds.Top), new PointF(ActionMidLineXCoord, ChartBounds.Bottom));
                                            BackGraphics1.PenStyle = Drawing2D.DashStyle.Dash;
                                            var ActionButtonRec = new Rectangle(ActionButton_X, ActionButton_Y, ActionButtonSize, ActionButtonSize);
                                            var ActionButtonHitBox = new PlotHitBox(HitBoxAction.Background_TimeSplit, ActionButtonRec, LorsaNor_Icons_v1.ActionCut_24, "", ChartFont);
                                            var splitParams = new ActionHitBoxSplitBackgroundParams();
                                            splitParams.TargetBackgroundObject = bg;
                                            splitParams.TargetSplitPoint = MapChartXToDataPointX(ActionMidLineXCoord);
                                            ActionButtonHitBox.ActionParams = splitParams;
                                            ActionButtonHitBox.BackingGraphics.Add(BackGraphics0);
                                            ActionButtonHitBox.BackingGraphics.Add(BackGraphics1);
                                            PlotOverlay.Add(ActionButtonHitBox);
                                        }
                                    }
                                }

                                // A merge button is offered for every selectable background except
                                // the first in CurrentBackgrounds. It merges the background with
                                // the one just before it in that list.
                                if (!SuppressButtons)
                                {
                                    if (bg.AllowTimeperiodSelection)
                                    {
                                        if (CurrentBackgrounds.IndexOf(bg) != 0)
                                        {
                                            // Left
                                            if (bg.TimeValidity.ApplicableTimePeriods.Count > 0)
                                            {
                                                // Sorting here changes the background's stored
                                                // validity. It is done so that index 0 below is its
                                                // earliest period.
                                                bg.TimeValidity.Sort();

                                                var StartPos = (int)MapDataPointXToChartX(bg.TimeValidity.GetApplicableTimePeriods()[0].StartTime);
                                                var ActionButton_HB1 = new PlotHitBox(HitBoxAction.Background_Merge, LorsaNor_Icons_v1.ActionMerge_24, "", ChartFont);
                                                // The button is centred at the background's start x,
                                                // halfway down the strip below the chart.
                                                ActionButton_HB1.SetAsAutoSize(new Point(StartPos, ChartBounds.Bottom + (Height - ChartBounds.Bottom) / 2));

                                                var mergeParams = new ActionHitBoxMergeBackgroundParams();
                                                mergeParams.MergeBG1 = this.CurrentBackgrounds[CurrentBackgrounds.IndexOf(bg) - 1]; // left bg
                                                mergeParams.MergeBG2 = bg;
                                                ActionButton_HB1.ActionParams = mergeParams;
                                                // The merge button is added only when the background
                                                // spans more pixels than the icon width plus 8. A 24
                                                // px icon needs more than 32 px.
                                                if ((int)MapDataPointXToChartX(bg.TimeValidity.ApplicableTimePeriods[bg.TimeValidity.GetLastIndex()].EndTime) - StartPos > LorsaNor_Icons_v1.ActionMerge_24.Width + 8)
                                                    PlotOverlay.Add(ActionButton_HB1);
                                            }
                                        }
                                    }
                                }
                            }

                            // adding background clean-up markers...
                            if (ChartProject.Backgrounds.WorkingTimeSpans.Count > 0)
                            {
                                // Markers are at least 4 px wide and 8 px high, so very short or
                                // very quiet spans can still be seen and clicked.
                                var GasBlankMarkerMinSize = 4;
                                var GasBlankMarkerMinHeight = 8;
                                // The noise floor comes from project options, and the multiplier
                                // and variance kind from the chart profile. Enum.Parse ignores
                                // case but throws when the stored name matches no VarianceType.
                                var MinSystemNoise = ChartProject.Options.GetOption("Quant.MinSystemNoiseGasBlanks").DoubleValue;
                                var RangeFormat = ChartProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.OutlierVarianceMultiplier").DoubleValue;
                                var VarianceOption = ChartProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.Variance").StringValue;
                                var Variance = (VarianceType)Enum.Parse(typeof(VarianceType), VarianceOption, true);

                                foreach (var wtp in ChartProject.Backgrounds.WorkingTimeSpans)
                                {
                                    // we cant use the cached bg object summaries because they are only
                                    // computed at integration periods
                                    var GasBlankSummary = ChartProject.ProjectData.GetMassDataList(SelectedMass).GetStats(wtp);
                                    // Each working span becomes one clickable box whose action
                                    // toggles that span.
                                    var GasBlankMarker = new PlotHitBox(HitBoxAction.Background_ToggleWorkingTimeperiod, null, "", null);

                                    var X_P = new Point(0, 0);
                                    var YX = new Size(0, 0);

                                    // The box is centred on the span midpoint, and its width is
                                    // the span's pixel width whichever way round the ends map.
                                    X_P.X = (int)this.MapDataPointXToChartX(wtp.MidPoint);

                                    YX.Width = (int)Math.Abs(MapDataPointXToChartX(wtp.StartTime) - MapDataPointXToChartX(wtp.EndTime));

                                    // compute effective range
                                    double Y1 = 0;
                                    double zero = 0;
                                    double temp = 0;
                                    // temp is the robust standard deviation or standard error
                                    // times the multiplier. Any other variance kind leaves temp at
                                    // 0, which gives a zero-height box that the minimum then
                                    // raises to 8 px.
                                    switch (Variance)
                                    {
                                        case VarianceType.StandardDeviation:
                                            temp = GasBlankSummary.GetRobustStandardDeviation(DataPointDataType.CPS, MinSystemNoise, RobustType.Background) * RangeFormat;
                                            break;
                                        case VarianceType.StandardError:
                                            temp = GasBlankSummary.GetRobustStandardError(DataPointDataType.CPS, MinSystemNoise, RobustType.Background) * RangeFormat;
                                            break;
                                        default:
                                            break;
                                    }

                                    // Y1 and Y2 are the pixel positions of mean plus and mean
                                    // minus temp. The centre is halfway between them, so with Y1
                                    // 100 and Y2 140 the box is centred at 120 and is 40 px high.
                                    Y1 = this.MapDataPointYToChartY(GasBlankSummary.Stats_CPS.Mean + temp);
                                    var Y2 = this.MapDataPointYToChartY(GasBlankSummary.Stats_CPS.Mean - temp); // Lower

                                    // zero is the pixel height of the mean and is used for the
                                    // horizontal line across the box.
                                    zero = this.MapDataPointYToChartY(GasBlankSummary.Stats_CPS.Mean);

                                    var temp2 = Y2 - Y1;

                                    X_P.Y = (int)(Y1 + temp2 / 2);
                                    YX.Height = (int)temp2;

                                    // On a Log axis, a box whose centre falls below the chart is
                                    // moved up, together with its mean line, so the mean line sits
                                    // 2 px above the bottom. With Bottom 360 and the mean at 400,
                                    // both move by -42, putting the line at 358.
                                    if (YAxisType == ChartAxisType.Log)
                                    {
                                        if (X_P.Y > ChartBounds.Bottom)
                                        {
                                            var bottom = ChartBounds.Bottom - 2 - zero;
                                            zero = zero + bottom;
                                            X_P.Y = X_P.Y + (int)bottom;
                                        }
                                    }

                                    //offset to make small things visible
                                    if (YX.Width < GasBlankMarkerMinSize) YX.Width = GasBlankMarkerMinSize;
                                    // Sizes below these minimums are raised to them. A negative
                                    // height from the cast is raised in the same way.
                                    if (YX.Height < GasBlankMarkerMinHeight) YX.Height = GasBlankMarkerMinHeight;

                                    // The box is placed from the computed centre point and size.
                                    GasBlankMarker.SetBox(X_P, YX);

                                    // colours
                                    foreach (var bg in this.CurrentBackgrounds)
                                    {
                                        // The fill comes from the last background in
                                        // CurrentBackgrounds whose validity covers this span: full
                                        // colour if the span is one of its integration periods,
                                        // alpha 64 if not. When no background covers the span,
                                        // ColFill is left as it is.
                                        if (bg.TimeValidity.ValidForTimePeriod(wtp))
                                        {
                                            if (bg.IntegrationPeriods.Contains(wtp))
                                                GasBlankMarker.ColFill = bg.DisplayColour.ToNativeObject();

                                            // faded colour if this bg object is not integrated over
                                            else
                                                GasBlankMarker.ColFill = bg.DisplayColour.ToNativeObject(64);
                                        }
                                    }

                                    // horizontal line
                                    var GasBankLine = new BackingGraphic(GasBlankMarker.ColBorder, new PointF(X_P.X - YX.Width / 2, (float)zero), new PointF(X_P.X + YX.Width / 2, (float)zero));
                                    // The mean line uses the box's border colour, is 2 times
                                    // LineWidth wide, and is added as a facing graphic across the
                                    // box width.
                                    GasBankLine.PenWidth = 2 * this.LineWidth;
                                    GasBlankMarker.FacingGraphics.Add(GasBankLine);

                                    // Development builds add a plain (not robust) standard
                                    // deviation or standard error bar with the same multiplier,
                                    // ending in 4 px filled squares, so it can be compared with
                                    // the robust box.
                                    if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                                    {
                                        double rangeTemp = 0;
                                        switch (Variance)
                                        {
                                            case VarianceType.StandardDeviation:
                                                rangeTemp = GasBlankSummary.Stats_CPS.StandardDeviation * RangeFormat;
                                                break;
                                            case VarianceType.StandardError:
                                                rangeTemp = GasBlankSummary.Stats_CPS.StandardErrorInMean * RangeFormat;
                                                break;
                                            default:
                                                break;
                                        }

                                        float rangeTop = (float)MapDataPointYToChartY(GasBlankSummary.Stats_CPS.Mean + rangeTemp);
                                        float rangeBottom = (float)MapDataPointYToChartY(GasBlankSummary.Stats_CPS.Mean - rangeTemp);

                                        var topPoint = new PointF(X_P.X, rangeTop);
                                        var bottomPoint = new PointF(X_P.X, rangeBottom);
                                        var rangeBar = new BackingGraphic(Color.Black, topPoint, bottomPoint);
                                        GasBlankMarker.FacingGraphics.Add(rangeBar);

                                        // The cap squares are 4 px across and centred on each end
                                        // of the bar.
                                        var MinMarkerSize = 4f;

                                        var topCap = new BackingGraphic(Color.Black, new RectangleF(new PointF(topPoint.X - MinMarkerSize / 2, topPoint.Y - MinMarkerSize / 2), new SizeF(MinMarkerSize, MinMarkerSize)));
                                        topCap.GraphicAction = BackingGraphicAction.Fill;
                                        GasBlankMarker.FacingGraphics.Add(topCap);

                                        var bottomCap = new BackingGraphic(Color.Black, new RectangleF(new PointF(bottomPoint.X - MinMarkerSize / 2, bottomPoint.Y - MinMarkerSize / 2), new SizeF(MinMarkerSize, MinMarkerSize)));
                                        bottomCap.GraphicAction = BackingGraphicAction.Fill;
                                        GasBlankMarker.FacingGraphics.Add(bottomCap);
                                    }

                                    // onClick action
                                    var toggleParams = new ActionHitBoxToggleTimeperiod();
                                    // Clicking the box toggles this working span.
                                    toggleParams.TheTimePeriod = wtp;
                                    GasBlankMarker.ActionParams = toggleParams;

                                    // The box is clipped to the chart and carries the selected
                                    // mass and this span for a sub plot.
                                    GasBlankMarker.ClipToChart = true;
                                    GasBlankMarker.HasSubPlot = true;
                                    GasBlankMarker.SubPlotMasses = new List<Isotope>(1);
                                    GasBlankMarker.SubPlotMasses.Add(SelectedMass);
                                    GasBlankMarker.SubPlotTimePeriod = wtp;

                                    PlotHitBoxes.Add(GasBlankMarker);
                                }
                            }

                            // Each analysis integration period with data gets a square marker at
                            // its mean CPS for the selected mass. A null summary or N of 0 gives
                            // no marker.
                            foreach (var analysePeriod in ChartProject.AnalysisLog.GetAllIntegrationperiods())
                            {
                                var GasBlankSummary = SourceData.GetMassDataList(SelectedMass).GetStats(analysePeriod).Stats_CPS;
                                if (GasBlankSummary != null)
                                {
                                    if (GasBlankSummary.N > 0)
                                    {
                                        // The marker position is cast to whole pixels.
                                        var x = (int)this.MapDataPointXToChartX(analysePeriod.MidPoint);
                                        var y = (int)this.MapDataPointYToChartY(GasBlankSummary.Mean);
                                        var marker = new PlotMarker(new Point(x, y), SelectedMass.ToString());
                                        marker.Appearance = MassPlottingParams().GetPlotProperties(SelectedMass).Clone();
                                        marker.Appearance.Marker = MarkerShape.Square;
                                        marker.ClipToChart = true;
                                        PlotMarkerCache.Add(marker);
                                    }
                                }
                            }
                        }

                        break;
                    // ************************************************************************************************************
                    // ****************** SINGLE BACKGROUND
                    case ChartBackgroundViewStyle.SingleBackground:
                        // This style adds no elements of its own; only the range bars below apply
                        // to it.
                        break;
                }

                // *********** DATA RANGE VIEW
                if (MassPlottingParams().VisibleMass != null)
                {
                    // ** HR range
                    var VisibleMass = MassPlottingParams().VisibleMass;
                    // Up to three bars are drawn in the strip right of the chart. A red 5 px bar
                    // shows the current background's integration means when it has more than one
                    // period. A blue 5 px bar shows all analysis integration means. A black bar
                    // spans both and covers the full project range.
                    var widthOfSummaryBar = 5;
                    // With ChartBounds.Right 500, bars start at 504. Red covers 504 to 509 and
                    // blue 509 to 514, so the black bar runs from 503 and is 11 px wide.
                    var starterLeft = ChartBounds.Right + 4;
                    var initialLeft = starterLeft;
                    var initialRight = starterLeft;
                    double boundBoxTop = 0;
                    double boundBoxHeight = 0;
                    PlotYAxisRangeBar ShowRangeBar;

                    // The red bar needs both a current background and more than one integration
                    // period; otherwise the blue bar starts at the first slot.
                    if (CurrentBackground != null)
                    {
                        if (CurrentBackground.IntegrationPeriods.Count > 1)
                        {
                            // The top is the pixel of the highest mean; the height is the distance
                            // down to the pixel of the lowest mean.
                            boundBoxTop = MapDataPointYToChartY(SourceData.GetMassDataList(VisibleMass).GetDataListTimeSpanStats(CurrentBackground.IntegrationPeriods).StatsOnMeans.Stats_CPS.Max);
                            boundBoxHeight = MapDataPointYToChartY(SourceData.GetMassDataList(VisibleMass).GetDataListTimeSpanStats(CurrentBackground.IntegrationPeriods).StatsOnMeans.Stats_CPS.Min) - boundBoxTop;
                            // With a control 400 px high, the height is capped at 800.
                            if (boundBoxHeight > this.Height * 2) boundBoxHeight = this.Height * 2; // so autoranging is not effected by huge masses

                            // Placed at the current left slot, one bar width wide.
                            var BarRec = new RectangleF(starterLeft, (float)boundBoxTop, widthOfSummaryBar, (float)boundBoxHeight);

                            ShowRangeBar = new PlotYAxisRangeBar(BarRec, Color.Red, true);

                            PlotOverlay.Add(ShowRangeBar);

                            // Move the next slot right, and record the bar's rounded right edge
                            // for the black bar's width.
                            starterLeft = starterLeft + widthOfSummaryBar;
                            initialRight = (int)Math.Round(BarRec.Right, 0, MidpointRounding.AwayFromZero);
                        }
                    }

                    // The blue bar needs at least one analysis and a non-null stats result.
                    if (ChartProject.AnalysisLog.AnalysisList.Count > 0)
                    {
                        var FullAnalysisSummaryStats = SourceData.GetMassDataList(VisibleMass).GetDataListTimeSpanStats(ChartProject.AnalysisLog.GetAllIntegrationperiods());

                        if (FullAnalysisSummaryStats != null)
                        {
                            boundBoxTop = MapDataPointYToChartY(FullAnalysisSummaryStats.StatsOnMeans.Stats_CPS.Max);
                            boundBoxHeight = MapDataPointYToChartY(FullAnalysisSummaryStats.StatsOnMeans.Stats_CPS.Min) - boundBoxTop;
                            if (boundBoxHeight > this.Height * 2) boundBoxHeight = this.Height * 2; // so autoranging is not effected by huge masses
                            var BarRec = new RectangleF(starterLeft, (float)boundBoxTop, widthOfSummaryBar, (float)boundBoxHeight);
                            ShowRangeBar = new PlotYAxisRangeBar(BarRec, Color.Blue, true);
                            PlotOverlay.Add(ShowRangeBar);
                            starterLeft = starterLeft + widthOfSummaryBar;
                            initialRight = (int)Math.Round(BarRec.Right, 0, MidpointRounding.AwayFromZero);
                        }
                    }

                    // The black bar covers the whole project range of CPS for the visible mass,
                    // not just the integration periods.
                    boundBoxTop = MapDataPointYToChartY(ChartProject.ProjectData.GetMassDataList(VisibleMass).GetStats().Stats_CPS.Max);
                    boundBoxHeight = MapDataPointYToChartY(ChartProject.ProjectData.GetMassDataList(VisibleMass).GetStats().Stats_CPS.Min) - boundBoxTop;
                    if (boundBoxHeight > this.Height * 2) boundBoxHeight = this.Height * 2; // so autoranging is not effected by huge masses

                    // It starts 1 px left of the first slot and ends at the right edge of the last
                    // coloured bar. With no coloured bars, initialRight still equals the first
                    // slot, so the black bar is 1 px wide.
                    var sampleLeft = (double)(initialLeft - 1);
                    var sampleRight = (double)(initialRight);
                    var BarRec2 = new RectangleF((float)sampleLeft, (float)boundBoxTop, (float)(sampleRight - sampleLeft), (float)boundBoxHeight);
                    // The black bar is made with false as its last argument, where the red and
                    // blue bars use true.
                    ShowRangeBar = new PlotYAxisRangeBar(BarRec2, Color.Black, false);
                    PlotOverlay.Add(ShowRangeBar);
                }
            }

            // ************************************************************************************************************
            // ****************** MULTI MASS MWASURED MASS RATIO SUMMARY
            if (this.ChartFunction == ChartFunction.AssessCalibrations)
            {
                // Read from the project options.
                var PointsOnlyIfNMoreThanX = ChartProject.Options.GetOption("Quant.MinSystemNoise").DoubleValue;

                // The variance kind is read from the profile, and Enum.Parse throws on a name that
                // matches no VarianceType.
                var VarianceOption = ChartProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.Variance").StringValue;
                var Variance = (VarianceType)Enum.Parse(typeof(VarianceType), VarianceOption, true);

                // RangeFormat scales error bars and boxes. WiggleEnvelope multiplies on top of it
                // for the pink envelope in the single-mass view.
                var RangeFormat = ChartProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.OutlierVarianceMultiplier").DoubleValue;
                var WiggleEnvelope = ChartProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.WiggleEnvelope_VarianceMultiplier").DoubleValue;

                LADRlib.Calibration.CurveFitStyle CurveFitStyle;
                var CalibrationFittingOption = ChartProject.Options.GetOption("Quant.CalibrationFittingStyle").StringValue;

                // A fitting style other than the three named ones throws before any calibration
                // element is built, whatever the view style. The style is used only for the
                // development error bars.
                switch (CalibrationFittingOption)
                {
                    case "RatioOfMeans":
                        CurveFitStyle = LADRlib.Calibration.CurveFitStyle.RatioOfMeans;
                        break;

                    case "Sweeps":
                        CurveFitStyle = LADRlib.Calibration.CurveFitStyle.Sweeps;
                        break;

                    case "MeanRatio":
                        CurveFitStyle = LADRlib.Calibration.CurveFitStyle.MeanRatio;
                        break;

                    default:
                        throw new Exception("Programming Error: Unknown fitting type \"" + CalibrationFittingOption + "\" for option \"Quant.CalibrationFittingStyle\".");
                }

                switch (this.CalibrationViewStyle)
                {
                    // Two separate blocks share this style, one for U-Pb ratios and one for extra
                    // quant ratios. Each appends its own plain and highlighted traces.
                    case ChartCalibrationViewStyle.MultiRatioCalibrationSummary:
                        if (CurrentQS != null && CurrentQS.EnableUPbDating)
                        {
                            var tempList1 = new List<PlotTrace>();
                            var highLightedPlotTraces = new List<PlotTrace>();

                            // quantify each of the radiogenic ratios
                            foreach (var radiogenicRatio in CurrentQS.UPbDatingOptions.GetRatiosToQuantify())
                            {
                                // A ratio is plotted only when it is available, enabled, and both
                                // measured masses exist in the project.
                                if (radiogenicRatio.Available && radiogenicRatio.Enabled)
                                {
                                    if (ChartProject.ProjectData.IsMassDefined(radiogenicRatio.MeasuredRatio.Mass1) && ChartProject.ProjectData.IsMassDefined(radiogenicRatio.MeasuredRatio.Mass2))
                                    {
                                        // *** seperate plot traces for each laser parameter setup
                                        var LogBook = ChartProject.LogBookLedger;
                                        // Only calibration standards are searched, and there is
                                        // one trace for each distinct set of laser parameters
                                        // (compared under the ratio's mask) found for this SRM in
                                        // the working spans.
                                        var sods = new List<LADRlib.LogBook.SampleType>();
                                        sods.Add(LADRlib.LogBook.SampleType.CalibrationStandard);
                                        var TargetLaserParamsMask = CurrentQS.GetCalibrationsParamsMask(radiogenicRatio.GetRatioResultKey());
                                        var SRMNames = new List<string>();
                                        SRMNames.Add(radiogenicRatio.SRMName);

                                        foreach (var laserParams in LogBook.GetUniqueLaserParams(sods, TargetLaserParamsMask, SRMNames, ChartProject.Calibrations.WorkingTimeSpans))
                                        {
                                            var points = new List<PointF>();
                                            var CompleteDataList = false;
                                            var ThisTrace = new PlotTrace(points, radiogenicRatio.Name, null);

                                            // compute quantfactor option and increment param (cached if possible)
                                            foreach (var timePeriod in ChartProject.Calibrations.WorkingTimeSpans)
                                            {
                                                // A working span counts only if it lies in a log
                                                // book sample that is a standard, has this ratio's
                                                // SRM, and has laser parameters equal to the trace's
                                                // under the mask.
                                                var SampleDetails = ChartProject.LogBookLedger.GetContainingSample(timePeriod);

                                                if (SampleDetails != null && SampleDetails.LogBookEntryType.IsAStandard())
                                                {
                                                    if (SampleDetails.SRMName == radiogenicRatio.SRMName)
                                                    {
                                                        if (SampleDetails.LaserParameters.CompareTo(laserParams, CurrentQS.GetCalibrationsParamsMask(radiogenicRatio.GetRatioResultKey())))
                                                        {
                                                            // Proxy ratios are looked up from the ratio's own
                                                            // masses, while the corrected stats use the measured
                                                            // masses for U-Pb dating.
                                                            var Proxies = CurrentQS.GetProxyRatio(ChartProject, radiogenicRatio.Ratio.Mass1, radiogenicRatio.Ratio.Mass2);
                                                            LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;
                                                            var CorrectedRatio = ChartProject.GetCorrectedRatioStats(CurrentQS, radiogenicRatio.MeasuredRatio.Mass1, radiogenicRatio.MeasuredRatio.Mass2, timePeriod, LADRlib.Analysis.QuantificationPurpose.UPbDating, Proxies, out Error);
                                                            var Ratio = CorrectedRatio.GetRatioForCalibrations(ChartProfile, ChartProject);

                                                            // When a quant factor is present, the ratio is
                                                            // multiplied by its conversion factor as a Value, so
                                                            // the factor is applied to the plotted number.
                                                            if (radiogenicRatio.IsQuantFactorPresent)
                                                            {
                                                                Ratio = LADRlib.MathLib.ValueMath.Multiply(Ratio, radiogenicRatio.QuantificationFactor.ConversionFactor);
                                                            }

                                                            if (CorrectedRatio != null)
                                                            {
                                                                // A point is added only when the stats have samples
                                                                // and no error was reported.
                                                                if (CorrectedRatio.N > 0 && Error == LADRlib.Data.GetDataErrorType.None)
                                                                {
                                                                    var x = (float)this.MapDataPointXToChartX(timePeriod.MidPoint);
                                                                    var y = (float)this.MapDataPointYToChartY(Ratio.Number);

                                                                    var point = new PointF(x, y);

                                                                    points.Add(point);

                                                                    // Highlighting follows the ratio's first mass. The
                                                                    // point's sub plot shows Mass1 as a ratio to Mass2
                                                                    // as its internal standard.
                                                                    if (MassPlottingParams().IsMassHiLighted(radiogenicRatio.Ratio.Mass1))
                                                                    {
                                                                        float HitBoxWidth = 7;

                                                                        var hitboxSize = new SizeF(HitBoxWidth, HitBoxWidth);
                                                                        var ActionHitBox = new PlotHitBox(HitBoxAction.Generic, null, "", null);
                                                                        ActionHitBox.SetBox(Point.Round(point), Size.Round(hitboxSize));
                                                                        ActionHitBox.HasSubPlot = true;
                                                                        ActionHitBox.SubPlotTimePeriod = timePeriod;
                                                                        ActionHitBox.SubPlotMasses = new List<Isotope>();
                                                                        ActionHitBox.SubPlotMasses.Add(radiogenicRatio.Ratio.Mass1);
                                                                        ActionHitBox.ShowRatioToIS = true;
                                                                        ActionHitBox.SubPlotISes = new List<Isotope>();
                                                                        ActionHitBox.SubPlotISes.Add(radiogenicRatio.Ratio.Mass2);
                                                                        ActionHitBox.AutoHide = true;
                                                                        ActionHitBox.AutoHideRangeRec = this.ChartBounds;
                                                                        PlotHitBoxes.Add(ActionHitBox);
                                                                    }

                                                                    // As in the background summary, CompleteDataList
                                                                    // marks that this trace's label has been placed.
                                                                    if (!CompleteDataList)
                                                                    {
                                                                        var FontToUse = this.ChartFont;
                                                                        if (MassPlottingParams().IsMassHiLighted(radiogenicRatio.Ratio.Mass1)) FontToUse = new Font(ChartFont, FontStyle.Bold);

                                                                        // The label text is the ratio's mass ratio string,
                                                                        // and its click action highlights the calibration
                                                                        // mass.
                                                                        var HiLightHitBox = new PlotHitBox(HitBoxAction.Calibration_MassHiLight, null, radiogenicRatio.Ratio.MassRatioString, FontToUse);

                                                                        // Annotation should be at least 100 pixels in length
                                                                        HiLightHitBox.SetBox(Point.Round(point), new Size(100, 20));
                                                                        // The 100 by 20 label is tested as 108 by 28: it
                                                                        // must fit inside ChartBounds and touch no existing
                                                                        // hit box.
                                                                        var HiLightHitBox_HitBoxCheck = Rectangle.Inflate(HiLightHitBox.HitBox, 4, 4);
                                                                        if (this.ChartBounds.Contains(HiLightHitBox_HitBoxCheck))
                                                                        {
                                                                            var overlapsAnotherHitBox = false;

                                                                            foreach (PlotHitBox Temp in PlotHitBoxes)
                                                                            {
                                                                                if (Temp.HitBox.IntersectsWith(HiLightHitBox_HitBoxCheck))
                                                                                {
                                                                                    overlapsAnotherHitBox = true;
                                                                                    break;
                                                                                }
                                                                            }

                                                                            if (!overlapsAnotherHitBox)
                                                                            {
                                                                                var NewActionParams = new ActionHitBoxCalibrationMassHiLight();
                                                                                NewActionParams.HiLightMass = radiogenicRatio.Ratio.Mass1;
                                                                                // The label is tied to Mass1 and to this laser-setup
                                                                                // trace.
                                                                                NewActionParams.RelatedTrace = ThisTrace;
                                                                                HiLightHitBox.ActionParams = NewActionParams;

                                                                                var plotProperties = MassPlottingParams().GetPlotProperties(radiogenicRatio.Ratio.Mass1);
                                                                                HiLightHitBox.SetColours(plotProperties.DisplayColour.ToNativeObject(), Color.White, Color.Black);
                                                                                if (MassPlottingParams().IsMassHiLighted(radiogenicRatio.Ratio.Mass1))
                                                                                {
                                                                                    HiLightHitBox.SetColours(Color.Black, plotProperties.DisplayColour.ToNativeObject(), Color.Black);
                                                                                }

                                                                                PlotHitBoxes.Add(HiLightHitBox);
                                                                                // Set only after a label is added, so later points
                                                                                // of this trace can still try.
                                                                                CompleteDataList = true;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            ThisTrace.Points = points.ToArray();
                                            // Appearance comes from Mass1, so every laser-setup
                                            // trace of the same ratio gets the same colour and
                                            // width.
                                            ThisTrace.Appearance = MassPlottingParams().GetPlotProperties(radiogenicRatio.Ratio.Mass1).Clone();
                                            ThisTrace.Appearance.StrokeWidth = 1 * this.LineWidth;

                                            if (MassPlottingParams().IsMassHiLighted(radiogenicRatio.Ratio.Mass1))
                                            {
                                                // Highlighted traces are 3 times LineWidth wide over
                                                // a black backing trace 5 times wide, as in the
                                                // background summary.
                                                ThisTrace.Appearance.StrokeWidth = 3 * this.LineWidth;
                                                ThisTrace.IsHighlightedTrace = true;

                                                // The backing trace has no mass and a "_BACKING"
                                                // name, and is added before the coloured trace.
                                                var BgTrace = new PlotTrace(points, radiogenicRatio.Name + "_BACKING", null);
                                                BgTrace.Appearance = MassPlottingParams().GetPlotProperties(radiogenicRatio.Ratio.Mass1).Clone();
                                                BgTrace.Appearance.StrokeWidth = 5 * this.LineWidth;
                                                BgTrace.Appearance.DisplayColour = new Colour(Color.Black);
                                                BgTrace.IsHighlightedTrace = true;
                                                highLightedPlotTraces.Add(BgTrace);

                                                highLightedPlotTraces.Add(ThisTrace);
                                            }
                                            else
                                            {
                                                // Only plain traces are resampled.
                                                ThisTrace.Resample(4.0f, this.ChartBounds);
                                                tempList1.Add(ThisTrace);
                                            }
                                        }
                                    }
                                }
                            }

                            // Plain traces go in first, then highlighted ones, after any traces
                            // the U-Pb block has not already added.
                            PlotTraceCache.AddRange(tempList1);
                            PlotTraceCache.AddRange(highLightedPlotTraces);
                        }

                        // Runs independently of the U-Pb block; both can add traces in the same
                        // build.
                        if (CurrentQS != null && CurrentQS.EnableQuantRatios)
                        {
                            var tempList1 = new List<PlotTrace>();
                            var highLightedPlotTraces = new List<PlotTrace>();

                            // quantify each of the additional quant ratios
                            foreach (var quantRatio in CurrentQS.RatiosToQuantify.Ratios)
                            {
                                // Both masses must be defined in the project.
                                if (ChartProject.ProjectData.IsMassDefined(quantRatio.MassRatio.Mass1) && ChartProject.ProjectData.IsMassDefined(quantRatio.MassRatio.Mass2))
                                {
                                    // *** seperate plot traces for each laser parameter setup
                                    var LogBook = ChartProject.LogBookLedger;
                                    var sods = new List<LADRlib.LogBook.SampleType>();
                                    sods.Add(LADRlib.LogBook.SampleType.CalibrationStandard);

                                    // The mask is taken from this ratio's result key, as in the
                                    // span test below.
                                    var TempMask = CurrentQS.GetCalibrationsParamsMask(quantRatio.GetRatioResultKey());

                                    // The SRMs come from the ratio's own list, so a sample passes
                                    // when its SRM is any one of them.
                                    foreach (var laserParams in LogBook.GetUniqueLaserParams(sods, TempMask, quantRatio.StandardReferenceMaterials, ChartProject.Calibrations.WorkingTimeSpans))
                                    {
                                        var points = new List<PointF>();
                                        var CompleteDataList = false;
                                        var ThisTrace = new PlotTrace(points, quantRatio.Name, null);

                                        // compute quantfactor option and increment param (cached if possible)
                                        foreach (var timePeriod in ChartProject.Calibrations.WorkingTimeSpans)
                                        {
                                            var SampleDetails = ChartProject.LogBookLedger.GetContainingSample(timePeriod);

                                            if (SampleDetails != null && SampleDetails.LogBookEntryType.IsAStandard())
                                            {
                                                // Membership in the list replaces the single-SRM
                                                // equality used for U-Pb ratios.
                                                if (quantRatio.StandardReferenceMaterials.Contains(SampleDetails.SRMName))
                                                {
                                                    if (SampleDetails.LaserParameters.CompareTo(laserParams, CurrentQS.GetCalibrationsParamsMask(quantRatio.GetRatioResultKey())))
                                                    {
                                                        // No proxy ratio is passed for quant ratios.
                                                        LADRlib.Analysis.ProxyRatio Proxies = null;
                                                        LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;
                                                        // Stats are built for quantified ratios from the
                                                        // ratio's two masses over this span.
                                                        var CorrectedRatio = ChartProject.GetCorrectedRatioStats(CurrentQS, quantRatio.MassRatio.Mass1, quantRatio.MassRatio.Mass2, timePeriod, LADRlib.Analysis.QuantificationPurpose.QuantifiedRatios, Proxies, out Error);
                                                        var Ratio = CorrectedRatio.GetRatioForCalibrations(ChartProfile, ChartProject); ;

                                                        if (CorrectedRatio != null)
                                                        {
                                                            // A point needs samples and no reported error.
                                                            if (CorrectedRatio.N > 0 && Error == LADRlib.Data.GetDataErrorType.None)
                                                            {
                                                                var x = (float)this.MapDataPointXToChartX(timePeriod.MidPoint);
                                                                var y = (float)this.MapDataPointYToChartY(Ratio.Number);

                                                                var point = new PointF(x, y);

                                                                points.Add(point);

                                                                // The ratio's first mass drives highlighting and the
                                                                // sub plot, with Mass2 as internal standard.
                                                                if (MassPlottingParams().IsMassHiLighted(quantRatio.MassRatio.Mass1))
                                                                {
                                                                    float HitBoxWidth = 7;

                                                                    var hitboxSize = new SizeF(HitBoxWidth, HitBoxWidth);
                                                                    var ActionHitBox = new PlotHitBox(HitBoxAction.Generic, null, "", null);
                                                                    ActionHitBox.SetBox(Point.Round(point), Size.Round(hitboxSize));
                                                                    ActionHitBox.HasSubPlot = true;
                                                                    ActionHitBox.SubPlotTimePeriod = timePeriod;
                                                                    ActionHitBox.SubPlotMasses = new List<Isotope>();
                                                                    ActionHitBox.SubPlotMasses.Add(quantRatio.MassRatio.Mass1);
                                                                    ActionHitBox.ShowRatioToIS = true;
                                                                    ActionHitBox.SubPlotISes = new List<Isotope>();
                                                                    ActionHitBox.SubPlotISes.Add(quantRatio.MassRatio.Mass2);
                                                                    ActionHitBox.AutoHide = true;
                                                                    ActionHitBox.AutoHideRangeRec = this.ChartBounds;
                                                                    PlotHitBoxes.Add(ActionHitBox);
                                                                }

                                                                if (!CompleteDataList)
                                                                {
                                                                    var FontToUse = this.ChartFont;
                                                                    if (MassPlottingParams().IsMassHiLighted(quantRatio.MassRatio.Mass1)) FontToUse = new Font(ChartFont, FontStyle.Bold);
                                                                    // The label shows the mass ratio string.
                                                                    var HiLightHitBox = new PlotHitBox(HitBoxAction.Calibration_MassHiLight, null, quantRatio.MassRatio.MassRatioString, FontToUse);

                                                                    // Annotation should be at least 100 pixels in length
                                                                    HiLightHitBox.SetBox(Point.Round(point), new Size(100, 20));
                                                                    var HiLightHitBox_HitBoxCheck = Rectangle.Inflate(HiLightHitBox.HitBox, 4, 4);
                                                                    if (this.ChartBounds.Contains(HiLightHitBox_HitBoxCheck))
                                                                    {
                                                                        var overlapsAnotherHitBox = false;

                                                                        foreach (PlotHitBox Temp in PlotHitBoxes)
                                                                        {
                                                                            if (Temp.HitBox.IntersectsWith(HiLightHitBox_HitBoxCheck))
                                                                            {
                                                                                overlapsAnotherHitBox = true;
                                                                                break;
                                                                            }
                                                                        }

                                                                        // Placed only if the inflated box touches no earlier
                                                                        // hit box.
                                                                        if (!overlapsAnotherHitBox)
                                                                        {
                                                                            var NewActionParams = new ActionHitBoxCalibrationMassHiLight();
                                                                            NewActionParams.HiLightMass = quantRatio.MassRatio.Mass1;
                                                                            NewActionParams.RelatedTrace = ThisTrace;
                                                                            HiLightHitBox.ActionParams = NewActionParams;

                                                                            var plotProperties = MassPlottingParams().GetPlotProperties(quantRatio.MassRatio.Mass1);
                                                                            HiLightHitBox.SetColours(plotProperties.DisplayColour.ToNativeObject(), Color.White, Color.Black);
                                                                            if (MassPlottingParams().IsMassHiLighted(quantRatio.MassRatio.Mass1))
                                                                            {
                                                                                HiLightHitBox.SetColours(Color.Black, plotProperties.DisplayColour.ToNativeObject(), Color.Black);
                                                                            }

                                                                            PlotHitBoxes.Add(HiLightHitBox);
                                                                            CompleteDataList = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        ThisTrace.Points = points.ToArray();
                                        // No quant factor is applied to these ratios; the colour
                                        // comes from Mass1.
                                        ThisTrace.Appearance = MassPlottingParams().GetPlotProperties(quantRatio.MassRatio.Mass1).Clone();
                                        ThisTrace.Appearance.StrokeWidth = 1 * this.LineWidth;

                                        if (MassPlottingParams().IsMassHiLighted(quantRatio.MassRatio.Mass1))
                                        {
                                            ThisTrace.Appearance.StrokeWidth = 3 * this.LineWidth;
                                            ThisTrace.IsHighlightedTrace = true;

                                            // Backing trace as in the other summaries.
                                            var BgTrace = new PlotTrace(points, quantRatio.Name + "_BACKING", null);
                                            BgTrace.Appearance = MassPlottingParams().GetPlotProperties(quantRatio.MassRatio.Mass1).Clone();
                                            BgTrace.Appearance.StrokeWidth = 5 * this.LineWidth;
                                            BgTrace.Appearance.DisplayColour = new Colour(Color.Black);
                                            BgTrace.IsHighlightedTrace = true;
                                            highLightedPlotTraces.Add(BgTrace);

                                            highLightedPlotTraces.Add(ThisTrace);
                                        }
                                        else
                                        {
                                            // Plain traces are resampled before caching.
                                            ThisTrace.Resample(4.0f, this.ChartBounds);
                                            tempList1.Add(ThisTrace);
                                        }
                                    }
                                }
                            }

                            PlotTraceCache.AddRange(tempList1);
                            PlotTraceCache.AddRange(highLightedPlotTraces);
                        }
                        break;

                    // ************************************************************************************************************
                    // ****************** MULTI MASS CALIBRATION SUMMARY
                    case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                        // One trace per mass, showing its ratio to its internal standard on
                        // standards of its first calibration SRM.
                        var tempList2 = new List<PlotTrace>();
                        var highlightedList2 = new List<PlotTrace>();

                        foreach (var mass in this.SourceData.ListOfMasses)
                        {
                            // Without a quantification setup no mass gets a trace.
                            if (CurrentQS != null)
                            {
                                // The internal standard is taken per mass from the setup.
                                var IS = CurrentQS.GetInternalStandard(mass);

                                // accomodate only "one SRM calibration assessment"
                                // because that is the model and the one we tuned for ...
                                var SRMs = CurrentQS.GetCalibrationSRMsForTraceElements(mass);

                                // A mass with no calibration SRM gets no trace; with several, only
                                // the first listed SRM is used.
                                if (SRMs.Count >= 1)
                                {
                                    var SRM = SRMs[0];

                                    var backingGraphicAdded = false;

                                    var points = new List<PointF>();
                                    var Trace = new PlotTrace(points, mass.ToString(), mass);
                                    
                                    foreach (var timePeriod in ChartProject.Calibrations.WorkingTimeSpans)
                                    {
                                        // The span's containing sample must be a standard with
                                        // this SRM.
                                        var SampleDetails = ChartProject.LogBookLedger.GetContainingSample(timePeriod);

                                        if (SampleDetails != null && SampleDetails.LogBookEntryType.IsAStandard())
                                        {
                                            if (SampleDetails.SRMName == SRM)
                                            {
                                                NormalisedDataStatsSummary CorrectedRatio = null;
                                                LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;

                                                if (CurrentQS != null)
                                                {
                                                    // The purpose is Unknown, and the proxy is looked up
                                                    // for this mass and its internal standard.
                                                    CorrectedRatio = ChartProject.GetCorrectedRatioStats(CurrentQS, mass, IS, timePeriod, LADRlib.Analysis.QuantificationPurpose.Unknown, CurrentQS.GetProxyRatio(ChartProject, mass, IS), out Error);
                                                }
                                                else
                                                {
                                                    throw new Exception("QS should not be null.");
                                                }

                                                if (CorrectedRatio != null)
                                                {
                                                    // Points need samples and no reported error.
                                                    if (CorrectedRatio.N > 0 && Error == LADRlib.Data.GetDataErrorType.None)
                                                    {
                                                        // The ratio is read only after the null check, and
                                                        // no quant factor is applied here.
                                                        var Ratio = CorrectedRatio.GetRatioForCalibrations(ChartProfile, ChartProject);

                                                        var x = (float)this.MapDataPointXToChartX(timePeriod.MidPoint);
                                                        var y = (float)this.MapDataPointYToChartY(Ratio.Number);

                                                        var point = new PointF(x, y);

                                                        points.Add(point);

                                                        // A highlighted mass's points get sub plot boxes
                                                        // that show the mass against its internal standard.
                                                        if (MassPlottingParams().IsMassHiLighted(mass))
                                                        {
                                                            var HitBoxWidth = 7;

                                                            var hitboxSize = new SizeF(HitBoxWidth, HitBoxWidth);
                                                            var ActionHitBox = new PlotHitBox(HitBoxAction.Generic, null, "", null);
                                                            ActionHitBox.SetBox(Point.Round(point), Size.Round(hitboxSize));
                                                            ActionHitBox.HasSubPlot = true;
                                                            ActionHitBox.SubPlotTimePeriod = timePeriod;
                                                            ActionHitBox.SubPlotMasses = new List<Isotope>();
                                                            ActionHitBox.SubPlotMasses.Add(mass);
                                                            ActionHitBox.ShowRatioToIS = true;
                                                            ActionHitBox.SubPlotISes = new List<Isotope>();
                                                            ActionHitBox.SubPlotISes.Add(IS);
                                                            ActionHitBox.AutoHide = true;
                                                            ActionHitBox.AutoHideRangeRec = this.ChartBounds;
                                                            PlotHitBoxes.Add(ActionHitBox);
                                                        }

                                                        if (!backingGraphicAdded)
                                                        {
                                                            var FontToUse = this.ChartFont;
                                                            if (MassPlottingParams().IsMassHiLighted(mass)) FontToUse = new Font(ChartFont, FontStyle.Bold);

                                                            // Labels are 40 by 20, tested as 48 by 28.
                                                            var HiLightHitBox = new PlotHitBox(HitBoxAction.Calibration_MassHiLight, null, mass.ToString(), FontToUse);

                                                            // Annotation should be at least 40 pixels in length
                                                            HiLightHitBox.SetBox(Point.Round(point), new Size(40, 20));
                                                            var HiLightHitBox_HitBoxCheck = Rectangle.Inflate(HiLightHitBox.HitBox, 4, 4);
                                                            if (this.ChartBounds.Contains(HiLightHitBox_HitBoxCheck))
                                                            {
                                                                var overlapsAnotherHitBox = false;

                                                                foreach (PlotHitBox Temp in PlotHitBoxes)
                                                                {
                                                                    if (Temp.HitBox.IntersectsWith(HiLightHitBox_HitBoxCheck))
                                                                    {
                                                                        overlapsAnotherHitBox = true;
                                                                        break;
                                                                    }
                                                                }

                                                                if (!overlapsAnotherHitBox)
                                                                {
                                                                    var NewActionParams = new ActionHitBoxCalibrationMassHiLight();
                                                                    NewActionParams.HiLightMass = mass;
                                                                    // The label refers to this mass's trace.
                                                                    NewActionParams.RelatedTrace = Trace;
                                                                    HiLightHitBox.ActionParams = NewActionParams;

                                                                    var plotProperties = MassPlottingParams().GetPlotProperties(mass);
                                                                    HiLightHitBox.SetColours(plotProperties.DisplayColour.ToNativeObject(), Color.White, Color.Black);
                                                                    if (MassPlottingParams().IsMassHiLighted(mass))
                                                                    {
                                                                        HiLightHitBox.SetColours(Color.Black, plotProperties.DisplayColour.ToNativeObject(), Color.Black);
                                                                    }

                                                                    PlotHitBoxes.Add(HiLightHitBox);
                                                                    backingGraphicAdded = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    Trace.Points = points.ToArray();
                                    // Widths and backing follow the same 1, 3 and 5 times
                                    // LineWidth scheme as the other summaries.
                                    Trace.Appearance = MassPlottingParams().GetPlotProperties(mass).Clone();
                                    Trace.Appearance.StrokeWidth = 1 * this.LineWidth;

                                    if (MassPlottingParams().IsMassHiLighted(mass))
                                    {
                                        Trace.Appearance.StrokeWidth = 3 * this.LineWidth;
                                        Trace.IsHighlightedTrace = true;

                                        var BgTrace = new PlotTrace(points, mass + "_BACKING", mass);
                                        BgTrace.Appearance = MassPlottingParams().GetPlotProperties(mass).Clone();
                                        BgTrace.Appearance.StrokeWidth = 5 * this.LineWidth;
                                        BgTrace.Appearance.DisplayColour = new Colour(Color.Black);
                                        BgTrace.IsHighlightedTrace = true;
                                        highlightedList2.Add(BgTrace);

                                        highlightedList2.Add(Trace);
                                    }
                                    else
                                    {
                                        // Plain traces are resampled before caching.
                                        Trace.Resample(4.0f, this.ChartBounds);
                                        tempList2.Add(Trace);
                                    }
                                }
                            }
                        }

                        PlotTraceCache.AddRange(tempList2);
                        PlotTraceCache.AddRange(highlightedList2);
                        break;

                    // ************************************************************************************************************
                    // ****************** SINGLE MASS CALIBRATION - MULTIPLT CALs
                    case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                        // Needs a visible mass; without one this style adds nothing.
                        Isotope VisibleMass = MassPlottingParams().VisibleMass;
                        if (VisibleMass != null)
                        {
                            // Each entry pairs a grouped assessment span with its corrected,
                            // factored ratio. These drive the shaded rectangles and the pink
                            // envelope.
                            var OverlayPoints = new List<Tuple<TimePeriod, Value>>();

                            foreach (var cal in this.CurrentCalibrations)
                            {
                                if (CurrentQS != null && VisibleMass != null)
                                {
                                    // A calibration adds nothing unless the project can resolve
                                    // its setup details, which supply the grouped assessment
                                    // periods.
                                    if (ChartProject.GetQSDetails(CurrentQS, cal.Mass, cal.InternalStandard, cal.GetMassRatioKey(), cal.LaserParametersMask, cal.LaserParameters, cal.StandardReferenceMaterial, cal.Proxies, cal.QuantificationFactor, out var SRM, out var ExpandedCalibrationAssessmentPeriod, out var ConcCalIntegrationPeriod, out var ConcCalResizedAssessmentPeriod, out var ConcCalGroupedAssessmentPeriodGroups, out var ClosestLaserParamsKnown))
                                    {
                                        // Called with the visible mass, the calibration's internal
                                        // standard and purpose, and the expanded assessment
                                        // period.
                                        ChartProject.GetNormCleanUpOptionsForQuantification(CurrentQS, VisibleMass, cal.InternalStandard, cal.QuantPurpose, ExpandedCalibrationAssessmentPeriod);

                                        foreach (var TPgroup in ConcCalGroupedAssessmentPeriodGroups)
                                        {
                                            // Empty groups are skipped, and a group counts only if
                                            // the calibration is valid for all of it.
                                            if (TPgroup.Count != 0)
                                            {
                                                if (cal.TimeValidity.ValidForTimePeriods(TPgroup))
                                                {
                                                    LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;
                                                    NormalisedDataStatsSummary CorrectedRatio;

                                                    if (CurrentQS != null)
                                                    {
                                                        // Stats for the whole group of periods use the
                                                        // calibration's measured masses, purpose and
                                                        // proxies.
                                                        CorrectedRatio = ChartProject.GetCorrectedRatioStats(CurrentQS, cal.MeasuredRatio.Mass1, cal.MeasuredRatio.Mass2, TPgroup, cal.QuantPurpose, cal.Proxies, out Error);
                                                    }
                                                    else
                                                    {
                                                        throw new Exception("Programming Error: QS shouldn't be null.");
                                                    }

                                                    if (CorrectedRatio != null && Error == LADRlib.Data.GetDataErrorType.None)
                                                    {
                                                        // The quant factor, if present, is applied to the
                                                        // group ratio.
                                                        var Ratio = CorrectedRatio.GetRatioForCalibrations(ChartProfile, ChartProject);

                                                        if (cal.IsQuantFactorPresent())
                                                        {
                                                            Ratio = LADRlib.MathLib.ValueMath.Multiply(Ratio, cal.QuantificationFactor.ConversionFactor);
                                                        }

                                                        // The group's span runs from its first period's
                                                        // start to its last period's end, so a group of 10
                                                        // to 12 and 14 to 16 becomes 10 to 16.
                                                        var tempTuple = new Tuple<TimePeriod, Value>(new TimePeriod(TPgroup[0].StartTime, TPgroup[TPgroup.Count - 1].EndTime), Ratio);

                                                        OverlayPoints.Add(tempTuple);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Shading and the envelope are built only when at least one group gave
                            // a ratio.
                            if (OverlayPoints.Count > 0)
                            {
                                // The rectangles go into one underlay element clipped to the
                                // chart. It has a fill at alpha 96 in the visible mass colour and
                                // a black outline at alpha 128.
                                var GraphBG = new PlotGraphics();
                                GraphBG.ClipToChart = true;
                                PlotUnderlay.Add(GraphBG);

                                // One fill and one outline graphic each hold a rectangle for every
                                // group.
                                var FillGraphic = new BackingGraphic();
                                FillGraphic.Colour = Color.FromArgb(96, MassPlottingParams().GetPlotProperties(VisibleMass).DisplayColour.ToNativeObject());
                                FillGraphic.Rectangles = new List<RectangleF>();
                                FillGraphic.GraphicAction = BackingGraphicAction.Fill;
                                GraphBG.BackingGraphics.Add(FillGraphic);

                                var OutlineGraphic = new BackingGraphic();
                                OutlineGraphic.Colour = Color.FromArgb(128, Color.Black);
                                OutlineGraphic.Rectangles = new List<RectangleF>();
                                OutlineGraphic.GraphicAction = BackingGraphicAction.Draw;
                                GraphBG.BackingGraphics.Add(OutlineGraphic);

                                foreach (var tuple in OverlayPoints)
                                {
                                    // Each group becomes a full-height rectangle between its start
                                    // and end pixels.
                                    var leftRec = (int)MapDataPointXToChartX(tuple.Item1.StartTime);
                                    var rightRec = (int)MapDataPointXToChartX(tuple.Item1.EndTime);
                                    FillGraphic.Rectangles.Add(new Rectangle(leftRec, ChartBounds.Top, rightRec - leftRec, ChartBounds.Height));
                                    OutlineGraphic.Rectangles.Add(new Rectangle(leftRec, ChartBounds.Top, rightRec - leftRec, ChartBounds.Height));

                                    // Development builds add a red circle at the group ratio with
                                    // an error bar of absolute error times RangeFormat. The bar
                                    // has 3 px caps, and a black 4 px square marks the centre.
                                    if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                                    {
                                        double upperError = tuple.Item2.Number + tuple.Item2.GetAbsoluteError().PositiveError * RangeFormat;
                                        double lowerError = tuple.Item2.Number - tuple.Item2.GetAbsoluteError().NegativeError * RangeFormat;

                                        int midpointX = (int)MapDataPointXToChartX(tuple.Item1.MidPoint);
                                        int midpointYTop = (int)MapDataPointYToChartY(tuple.Item2.Number);
                                        // Despite their names, midpointYBottom holds the pixel of
                                        // the upper error value and midpointYTop2 that of the
                                        // lower.
                                        int midpointYBottom = (int)MapDataPointYToChartY(upperError);
                                        int midpointYTop2 = (int)MapDataPointYToChartY(lowerError);

                                        Point Midpoint = new Point(midpointX, midpointYTop);
                                        Point erroryTop = new Point(midpointX, midpointYBottom);
                                        Point erroryBottom = new Point(midpointX, midpointYTop2);

                                        var Trace95 = new PlotMarker(Midpoint, "GroupMean");
                                        Trace95.Appearance = new PlotProperties(new Colour(Color.Red));
                                        Trace95.Appearance.Marker = MarkerShape.Circle;
                                        Trace95.Appearance.MarkerSize = 9;

                                        var Range95 = new BackingGraphic(Color.Red, erroryTop, erroryBottom);
                                        Trace95.BackingGraphics.Add(Range95);

                                        int capWidth = 3;
                                        float markerSize = 4;

                                        BackingGraphic Range95Top = new BackingGraphic(Color.Red, new Point(erroryTop.X - capWidth, erroryTop.Y), new Point(erroryTop.X + capWidth, erroryTop.Y));
                                        Trace95.BackingGraphics.Add(Range95Top);
                                        BackingGraphic Range95Bottom = new BackingGraphic(Color.Red, new Point(erroryBottom.X - capWidth, erroryBottom.Y), new Point(erroryBottom.X + capWidth, erroryBottom.Y));
                                        Trace95.BackingGraphics.Add(Range95Bottom);

                                        var markerG1 = new BackingGraphic(Color.Black, new RectangleF(new PointF(Midpoint.X - markerSize / 2, Midpoint.Y - markerSize / 2), new SizeF(markerSize, markerSize)));
                                        markerG1.GraphicAction = BackingGraphicAction.Fill;
                                        Trace95.FacingGraphics.Add(markerG1);

                                        PlotOverlay.Add(Trace95);
                                    }
                                }

                                // now plot line plot
                                var PlotPoints_Upper = new List<Point>();
                                // The envelope has an upper and a lower polyline. The first and
                                // last points use their own relative error, and each neighbouring
                                // pair uses the two errors combined in quadrature.
                                var PlotPoints_Lower = new List<Point>();

                                var FirstPoint = OverlayPoints[0];

                                // For the first point, the upper bound is Number plus |Number|
                                // times relative error times WiggleEnvelope times RangeFormat.
                                // With Number 5, error 0.01, WiggleEnvelope 2 and RangeFormat 2,
                                // that is 5.2.
                                double lowerYtop = FirstPoint.Item2.GetRelativeError().PositiveError;
                                double lowerYbottom = FirstPoint.Item2.GetRelativeError().NegativeError;

                                double lowerYtop2 = FirstPoint.Item2.Number + Math.Abs(FirstPoint.Item2.Number) * lowerYtop * WiggleEnvelope * RangeFormat;
                                double lowerYbottom2 = FirstPoint.Item2.Number - Math.Abs(FirstPoint.Item2.Number) * lowerYbottom * WiggleEnvelope * RangeFormat;

                                int lowerMidpointX = (int)MapDataPointXToChartX(FirstPoint.Item1.MidPoint);
                                int lowerMidpointYTop = (int)MapDataPointYToChartY(lowerYtop2);
                                int lowerMidpointYBottom = (int)MapDataPointYToChartY(lowerYbottom2);

                                var leftTop = new Point(lowerMidpointX, lowerMidpointYTop);
                                var leftBottom = new Point(lowerMidpointX, lowerMidpointYBottom);

                                PlotPoints_Upper.Add(leftTop);
                                PlotPoints_Lower.Add(leftBottom);

                                // Each neighbouring pair adds two upper and two lower points, one
                                // at each group midpoint. Segments therefore meet at the same x
                                // with possibly different y, giving vertical steps.
                                for (var i = 0; i < OverlayPoints.Count - 1; i++)
                                {
                                    var tuple = OverlayPoints[i];
                                    var tuple2 = OverlayPoints[i + 1];

                                    // With relative errors 0.02 and 0.03 the pair error is the
                                    // square root of 0.0013, about 0.036. For a ratio of 10 with
                                    // both multipliers at 2, the upper point is 10 + 10 × 0.036 ×
                                    // 4, about 11.44.
                                    var errorY1 = Math.Sqrt(Math.Pow(tuple.Item2.GetRelativeError().PositiveError, 2) + Math.Pow(tuple2.Item2.GetRelativeError().PositiveError, 2));
                                    var errorY2 = Math.Sqrt(Math.Pow(tuple.Item2.GetRelativeError().NegativeError, 2) + Math.Pow(tuple2.Item2.GetRelativeError().NegativeError, 2));

                                    // The combined positive error sets both upper points of the
                                    // pair, and the combined negative error sets both lower
                                    // points.
                                    double upperError = tuple.Item2.Number + Math.Abs(tuple.Item2.Number) * errorY1 * WiggleEnvelope * RangeFormat;
                                    double upperError2 = tuple2.Item2.Number + Math.Abs(tuple2.Item2.Number) * errorY1 * WiggleEnvelope * RangeFormat;
                                    double lowerError = tuple.Item2.Number - Math.Abs(tuple.Item2.Number) * errorY2 * WiggleEnvelope * RangeFormat;
                                    double lowerError2 = tuple2.Item2.Number - Math.Abs(tuple2.Item2.Number) * errorY2 * WiggleEnvelope * RangeFormat;

                                    int midpointX = (int)MapDataPointXToChartX(tuple.Item1.MidPoint);
                                    int midpointX2 = (int)MapDataPointXToChartX(tuple2.Item1.MidPoint);

                                    int midpointYTop = (int)MapDataPointYToChartY(upperError);
                                    // Despite their names, midpointYTop2 is the first point's
                                    // lower bound and midpointYBottom the second point's upper
                                    // bound.
                                    int midpointYTop2 = (int)MapDataPointYToChartY(lowerError);
                                    int midpointYBottom = (int)MapDataPointYToChartY(upperError2);
                                    int midpointYBottom2 = (int)MapDataPointYToChartY(lowerError2);

                                    var pointTop = new Point(midpointX, midpointYTop);
                                    var pointBottom = new Point(midpointX, midpointYTop2);

                                    var pointTop2 = new Point(midpointX2, midpointYBottom);
                                    var pointBottom2 = new Point(midpointX2, midpointYBottom2);

                                    PlotPoints_Upper.Add(pointTop);
                                    PlotPoints_Upper.Add(pointTop2);

                                    PlotPoints_Lower.Add(pointBottom);
                                    PlotPoints_Lower.Add(pointBottom2);
                                }

                                // The last group closes the envelope with its own single error,
                                // like the first.
                                var lastPoint = OverlayPoints[OverlayPoints.Count - 1];

                                double rt = lastPoint.Item2.GetRelativeError().PositiveError;
                                double rb = lastPoint.Item2.GetRelativeError().NegativeError;
                                double rt2 = lastPoint.Item2.Number + Math.Abs(lastPoint.Item2.Number) * rt * WiggleEnvelope * RangeFormat;
                                double rb2 = lastPoint.Item2.Number - Math.Abs(lastPoint.Item2.Number) * rb * WiggleEnvelope * RangeFormat;
                                int midpointX3 = (int)MapDataPointXToChartX(lastPoint.Item1.MidPoint);
                                int midpointY3Top = (int)MapDataPointYToChartY(rt2);
                                int midpointY3Bottom = (int)MapDataPointYToChartY(rb2);

                                var tempTop = new Point(midpointX3, midpointY3Top);
                                var tempBottom = new Point(midpointX3, midpointY3Bottom);

                                PlotPoints_Upper.Add(tempTop);
                                PlotPoints_Lower.Add(tempBottom);

                                // Both lists hold at least the first and last points by now, so
                                // this holds whenever OverlayPoints is not empty.
                                if (PlotPoints_Upper.Count > 1 & PlotPoints_Lower.Count > 1)
                                {
                                    var GraphBG2 = new PlotGraphics();
                                    GraphBG2.ClipToChart = true;

                                    // The envelope fill is pink at alpha 128, in its own clipped
                                    // underlay element added after the group rectangles.
                                    var TraceBG = new BackingGraphic();
                                    TraceBG.Colour = System.Drawing.Color.FromArgb(128, System.Drawing.Color.Pink);
                                    TraceBG.Points = new List<PointF>();
                                    TraceBG.GraphicAction = BackingGraphicAction.Fill;
                                    GraphBG2.BackingGraphics.Add(TraceBG);
                                    PlotUnderlay.Add(GraphBG2);

                                    // The polygon is extended sideways to the project's first and
                                    // last time points at the end heights, so the envelope spans
                                    // the whole project.
                                    var LeftMostEdgeOfPlot = (int)MapDataPointXToChartX(this.ChartProject.ProjectData.MinimumTimepoint);

                                    var RightMostEdgeOfPlot = (int)MapDataPointXToChartX(this.ChartProject.ProjectData.MaximumTimepoint);

                                    // add left-most horizontal edge ...
                                    TraceBG.Points.Add(new PointF(LeftMostEdgeOfPlot, PlotPoints_Upper[0].Y));
                                    // add top plot
                                    for (var i = 0; i < PlotPoints_Upper.Count; i++)
                                        TraceBG.Points.Add(PlotPoints_Upper[i]);

                                    // go to the right-most end
                                    TraceBG.Points.Add(new PointF(RightMostEdgeOfPlot, PlotPoints_Upper[PlotPoints_Upper.Count - 1].Y));
                                    // now cross to the bottom of the plot
                                    TraceBG.Points.Add(new PointF(RightMostEdgeOfPlot, PlotPoints_Lower[PlotPoints_Lower.Count - 1].Y));

                                    // plot bottom plot
                                    for (var i = PlotPoints_Lower.Count - 1; i >= 0; i--)
                                        TraceBG.Points.Add(PlotPoints_Lower[i]);

                                    // now finish the polygon
                                    TraceBG.Points.Add(new PointF(LeftMostEdgeOfPlot, PlotPoints_Lower[0].Y));
                                }
                            }

                            // Order, split and merge controls are built per calibration, mirroring
                            // the background view but with the calibration helpers and actions.
                            foreach (var cal in this.CurrentCalibrations)
                            {
                                // Order buttons sit either side of the centre of the calibration's
                                // validity; decrease is shown above order 0 and increase below 8.
                                if (!SuppressButtons & cal.AllowTimeperiodSelection)
                                {
                                    var MidPoint1 = MapDataPointXToChartX(cal.TimeValidity.ApplicableTimePeriods[0].StartTime);
                                    var MidPoint2 = MapDataPointXToChartX(cal.TimeValidity.ApplicableTimePeriods[cal.TimeValidity.GetLastIndex()].EndTime);

                                    var ActionButtonSize = LorsaNor_Icons_v1.PolyOrder_Increase_24.Width + 4;
                                    var x1 = (int)(MidPoint1 + (MidPoint2 - MidPoint1) / 2 - ActionButtonSize - 2);
                                    var x2 = (int)(MidPoint1 + (MidPoint2 - MidPoint1) / 2 + 2);

                                    var ActionButtonY = ChartBounds.Top + 4;

                                    var ActionButton_Rec1 = new Rectangle(x1, ActionButtonY, ActionButtonSize, ActionButtonSize);
                                    var ActionButton_Rec2 = new Rectangle(x2, ActionButtonY, ActionButtonSize, ActionButtonSize);

                                    var ActionButton_HB1 = new PlotHitBox(HitBoxAction.Calibration_ChangeOrder, ActionButton_Rec1, LorsaNor_Icons_v1.PolyOrder_Decrease_24, "", ChartFont);
                                    var ActionButton_HB2 = new PlotHitBox(HitBoxAction.Calibration_ChangeOrder, ActionButton_Rec2, LorsaNor_Icons_v1.PolyOrder_Increase_24, "", ChartFont);

                                    if (LADRlib.Calibration.CalCompTypeHelper.ToOrder(cal.CompType) > 0)
                                    {
                                        var decreaseParams = new ActionHitBoxCalibrationPolyOrderParams();
                                        decreaseParams.CalObj = cal;
                                        decreaseParams.Action = PolyOrderChange.Decrease;
                                        ActionButton_HB1.ActionParams = decreaseParams;
                                        PlotOverlay.Add(ActionButton_HB1);
                                    }

                                    if (LADRlib.Calibration.CalCompTypeHelper.ToOrder(cal.CompType) < 8)
                                    {
                                        var increaseParams = new ActionHitBoxCalibrationPolyOrderParams();
                                        increaseParams.CalObj = cal;
                                        increaseParams.Action = PolyOrderChange.Increase;
                                        ActionButton_HB2.ActionParams = increaseParams;
                                        PlotOverlay.Add(ActionButton_HB2);
                                    }
                                }

                                // Every applicable period is drawn as its own dashed trace over a
                                // white halo.
                                foreach (var tp in cal.TimeValidity.GetApplicableTimePeriods())
                                {
                                    // The same 4 px sampling is used as for backgrounds; a
                                    // negative step ends the loop for this calibration, and a
                                    // period off screen is skipped.
                                    var ChartXAxisMinStepsize = this.MapChartXToDataPointX(4) - this.MapChartXToDataPointX(0);

                                    if (ChartXAxisMinStepsize < 0)
                                    {
                                        break;
                                    }

                                    if (!new TimePeriod(MinX, MaxX).Intersects(tp))
                                    {
                                        continue;
                                    }

                                    // Plot our calibration

                                    var PlotPoints = new List<PointF>();

                                    // And now loop through tp.start to tp.end plotting along the way.
                                    for (var i = tp.StartTime; i <= tp.EndTime; i += ChartXAxisMinStepsize)
                                    {
                                        if (i >= MinX & i <= MaxX)
                                        {
                                            // The curve value is taken at data time i. NaN or
                                            // infinite values add no point, and a quant factor
                                            // multiplies only the plain number.
                                            var Value = ChartProject.GetCalibrationValue_Curve(cal, i);

                                            if (!(double.IsNaN(Value) | double.IsInfinity(Value)))
                                            {
                                                if (cal.IsQuantFactorPresent())
                                                {
                                                    Value = Value * cal.QuantificationFactor.ConversionFactor.Number;
                                                }

                                                var x = (float)this.MapDataPointXToChartX(i);
                                                var y = (float)this.MapDataPointYToChartY(Value);

                                                PlotPoints.Add(new PointF(x, y));
                                            }
                                        }
                                    }

                                    // Trace 
                                    var tempTrace = new PlotTrace(PlotPoints, VisibleMass.ToString(), VisibleMass);
                                    tempTrace.Appearance = new PlotProperties();
                                    tempTrace.Appearance.DisplayColour = cal.DisplayColour.Clone();

                                    // Calibrations for a different mass than the visible one are
                                    // drawn grey.
                                    if (!cal.Mass.Equals(VisibleMass)) tempTrace.Appearance.DisplayColour = new Colour(Color.Gray);

                                    // These widths are 1 px, or the modifier cast to int when
                                    // highlighted, without the LineWidth factor used for the
                                    // background curves.
                                    tempTrace.Appearance.StrokeWidth = 1;
                                    if (MassPlottingParams().IsMassHiLighted(VisibleMass)) tempTrace.Appearance.StrokeWidth = (int)HiLightElementWidthMod;

                                    tempTrace.Appearance.DashStyle = Drawing2D.DashStyle.Custom;
                                    tempTrace.Appearance.StrokeCap = Drawing2D.LineCap.Round;

                                    // The dash pattern follows the calibration's index in
                                    // CalibrationList; index 0 and -1 keep the default pattern.
                                    var calIndex = ChartProject.Calibrations.CalibrationList.IndexOf(cal);
                                    if (calIndex > 0) tempTrace.Appearance.CustomDashStyle = CustomDashPatterns.GetDashPattern(calIndex);

                                    // A solid white copy 4 px wider is added just before the
                                    // dashed trace.
                                    var tempTrace2 = tempTrace.Clone();
                                    tempTrace2.Appearance.DashStyle = Drawing2D.DashStyle.Solid;
                                    tempTrace2.Appearance.DisplayColour = new Colour(Color.White);
                                    tempTrace2.Appearance.StrokeWidth = tempTrace.Appearance.StrokeWidth + 4;

                                    PlotOverlay.Add(tempTrace2);
                                    PlotOverlay.Add(tempTrace);

                                    // A split button is placed under every applicable period of a
                                    // selectable calibration; there is no extra split test as
                                    // there is for backgrounds.
                                    if (!SuppressButtons & cal.AllowTimeperiodSelection)
                                    {
                                        var StartPos = this.MapDataPointXToChartX(tp.StartTime);
                                        var EndPos = this.MapDataPointXToChartX(tp.EndTime);
                                        var ActionButtonSize = LorsaNor_Icons_v1.ActionCut_24.Width + 4;
                                        var ActionButton_X = (int)(StartPos + (EndPos - StartPos) / 2 - ActionButtonSize / 2.0);
                                        var ActionButton_Y = ChartBounds.Bottom + (this.Height - ChartBounds.Bottom) / 2 - ActionButtonSize / 2;
                                        var ActionMidLineXCoord = ActionButton_X + ActionButtonSize / 2;
                                        var BackGraphics0 = new BackingGraphic(Color.White, new PointF(ActionMidLineXCoord, ChartBounds.Top), new PointF(ActionMidLineXCoord, ActionButton_Y));
                                        var BackGraphics1 = new BackingGraphic(cal.DisplayColour.ToNativeObject(), new PointF(ActionMidLineXCoord, ChartBounds.Top), new PointF(ActionMidLineXCoord, ChartBounds.Bottom));
                                        BackGraphics1.PenStyle = Drawing2D.DashStyle.Dash;
                                        var ActionButtonRec = new Rectangle(ActionButton_X, ActionButton_Y, ActionButtonSize, ActionButtonSize);
                                        var ActionButtonHitBox = new PlotHitBox(HitBoxAction.Calibration_TimeSplit, ActionButtonRec, LorsaNor_Icons_v1.ActionCut_24, "", ChartFont);
                                        var splitParams = new ActionHitBoxSplitCalibrationParams();
                                        splitParams.TargetCalibrationObject = cal;
                                        // The split time is the data time at the button's centre
                                        // pixel.
                                        splitParams.TargetSplitPoint = MapChartXToDataPointX(ActionMidLineXCoord);
                                        ActionButtonHitBox.ActionParams = splitParams;
                                        ActionButtonHitBox.BackingGraphics.Add(BackGraphics0);
                                        ActionButtonHitBox.BackingGraphics.Add(BackGraphics1);
                                        PlotOverlay.Add(ActionButtonHitBox);
                                    }
                                }

                                // Every calibration but the first in CurrentCalibrations gets a
                                // merge button with the one before it. Unlike the background view,
                                // there is no width check and no AllowTimeperiodSelection test.
                                if (!SuppressButtons & this.CurrentCalibrations.IndexOf(cal) != 0)
                                {
                                    if (cal.TimeValidity.ApplicableTimePeriods.Count > 0)
                                    {
                                        // The sort changes the stored validity so that index 0 is
                                        // the earliest period.
                                        cal.TimeValidity.Sort();

                                        var StartPos = (int)MapDataPointXToChartX(cal.TimeValidity.GetApplicableTimePeriods()[0].StartTime);

                                        var ActionButton_HB1 = new PlotHitBox(HitBoxAction.Calibration_Merge, LorsaNor_Icons_v1.ActionMerge_24, "", ChartFont);

                                        ActionButton_HB1.SetAsAutoSize(new Point(StartPos, ChartBounds.Bottom + (Height - ChartBounds.Bottom) / 2));

                                        var mergeParams = new ActionHitBoxMergeCalibrationParams();
                                        mergeParams.MergeCal1 = this.CurrentCalibrations[CurrentCalibrations.IndexOf(cal) - 1]; // left cal
                                        mergeParams.MergeCal2 = cal;
                                        ActionButton_HB1.ActionParams = mergeParams;
                                        PlotOverlay.Add(ActionButton_HB1);
                                    }
                                }
                            }

                            // adding calibration clean-up markers...

                            var CalMarkerMinSize = 4;
                            // Markers are at least 4 px wide and 8 px high, as for gas blanks.
                            var CalMarkerMinHeight = 8;

                            // Each integration period becomes an outline box in the underlay;
                            // these boxes cannot be clicked. The clickable boxes come from the
                            // working-span loop below.
                            foreach (var calLB in this.CurrentCalibrations)
                            {
                                foreach (var tp in calLB.IntegrationPeriods)
                                {
                                    LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;
                                    NormalisedDataStatsSummary RatioStats;

                                    if (CurrentQS != null)
                                    {
                                        // Stats use the calibration's measured masses, purpose and
                                        // proxies over this one period.
                                        RatioStats = ChartProject.GetCorrectedRatioStats(CurrentQS, calLB.MeasuredRatio.Mass1, calLB.MeasuredRatio.Mass2, tp, calLB.QuantPurpose, calLB.Proxies, out Error);
                                    }
                                    else
                                    {
                                        throw new Exception("Programming Error: QS shouldn't be null.");
                                    }

                                    if (RatioStats != null && Error == LADRlib.Data.GetDataErrorType.None)
                                    {
                                        var Ratio = RatioStats.GetRatioForCalibrations(ChartProfile, ChartProject);

                                        // The quant factor is applied before the box is sized.
                                        if (calLB.IsQuantFactorPresent())
                                        {
                                            Ratio = LADRlib.MathLib.ValueMath.Multiply(Ratio, calLB.QuantificationFactor.ConversionFactor);
                                        }

                                        var GraphicPlot = new PlotGraphics();

                                        // Each box gets its own clipped underlay element.
                                        PlotUnderlay.Add(GraphicPlot);
                                        GraphicPlot.ClipToChart = true;

                                        var X_P = new Point(0, 0);
                                        var YX = new Size(0, 0);

                                        // Position and width come from the stats' SourceTP, not
                                        // from tp directly.
                                        X_P.X = (int)this.MapDataPointXToChartX(RatioStats.SourceTP.MidPoint);

                                        YX.Width = (int)Math.Abs(MapDataPointXToChartX(RatioStats.SourceTP.StartTime) - MapDataPointXToChartX(RatioStats.SourceTP.EndTime));

                                        double Y1 = 0;
                                        // The box spans Number plus and minus absolute error times
                                        // RangeFormat. Its centre is halfway between the two
                                        // pixels, and its height is their difference cast to int.
                                        Y1 = this.MapDataPointYToChartY(Ratio.Number + Ratio.GetAbsoluteError().PositiveError * RangeFormat);
                                        var Y2 = this.MapDataPointYToChartY(Ratio.Number - Ratio.GetAbsoluteError().NegativeError * RangeFormat); // Lower

                                        var zero = this.MapDataPointYToChartY(Ratio.Number);

                                        var temp = Y2 - Y1;

                                        X_P.Y = (int)(Y1 + temp / 2.0);
                                        YX.Height = (int)temp;

                                        //offset to make small things visible
                                        if (YX.Width < CalMarkerMinSize) YX.Width = CalMarkerMinSize;
                                        if (YX.Height < CalMarkerMinHeight) YX.Height = CalMarkerMinHeight;

                                        var bg = new BackingGraphic();
                                        GraphicPlot.BackingGraphics.Add(bg);

                                        // The backing graphic is placed as a box from the computed
                                        // centre and size and drawn as an outline in the
                                        // calibration colour.
                                        bg.SetBox(X_P, YX);

                                        bg.GraphicAction = BackingGraphicAction.Draw;
                                        bg.Colour = calLB.DisplayColour.ToNativeObject();
                                    }
                                }
                            }

                            // Each working span that the calibration is valid for, lying in a
                            // calibration standard with the calibration's SRM, gets a clickable
                            // box.
                            foreach (var cal in this.CurrentCalibrations)
                            {
                                foreach (var timePeriod in ChartProject.Calibrations.WorkingTimeSpans)
                                {
                                    if (cal.TimeValidity.ValidForTimePeriod(timePeriod))
                                    {
                                        var SampleDetails = ChartProject.LogBookLedger.GetContainingSample(timePeriod);
                                        // A span that lies in no log book sample gets no box, as in
                                        // the earlier loops.
                                        if (SampleDetails != null && SampleDetails.LogBookEntryType.IsA(LADRlib.LogBook.SampleType.CalibrationStandard))
                                        {
                                            // The SRM must match exactly.
                                            if (cal.StandardReferenceMaterial == SampleDetails.SRMName)
                                            {
                                                LADRlib.Data.GetDataErrorType Error = LADRlib.Data.GetDataErrorType.None;
                                                NormalisedDataStatsSummary RatioStats;

                                                if (CurrentQS != null)
                                                {
                                                    RatioStats = ChartProject.GetCorrectedRatioStats(CurrentQS, cal.MeasuredRatio.Mass1, cal.MeasuredRatio.Mass2, timePeriod, cal.QuantPurpose, cal.Proxies, out Error);
                                                }
                                                else
                                                {
                                                    throw new Exception("Programming Error: QS shouldn't be null.");
                                                }

                                                if (RatioStats != null && Error == LADRlib.Data.GetDataErrorType.None)
                                                {
                                                    LADRlib.MathLib.Value Ratio;

                                                    Ratio = RatioStats.GetRatioForCalibrations(ChartProfile, ChartProject);


                                                    if (cal.IsQuantFactorPresent())
                                                    {
                                                        Ratio = LADRlib.MathLib.ValueMath.Multiply(Ratio, cal.QuantificationFactor.ConversionFactor);
                                                    }

                                                    var ActionHitBox = new PlotHitBox(HitBoxAction.Calibration_ToggleWorkingTimeperiod, null, "", null);
                                                    var X_P = new Point(0, 0);
                                                    var YX = new Size(0, 0);

                                                    X_P.X = (int)this.MapDataPointXToChartX(RatioStats.SourceTP.MidPoint);

                                                    YX.Width = (int)Math.Abs(MapDataPointXToChartX(RatioStats.SourceTP.StartTime) - MapDataPointXToChartX(RatioStats.SourceTP.EndTime));

                                                    // compute effective range
                                                    double Y1 = 0;
                                                    double Y2 = 0;
                                                    Y1 = this.MapDataPointYToChartY(Ratio.Number + Ratio.GetAbsoluteError().PositiveError * RangeFormat);
                                                    var Y2_1 = this.MapDataPointYToChartY(Ratio.Number - Ratio.GetAbsoluteError().NegativeError * RangeFormat); // Ratio.lower

                                                    // Y2 is reused here as the pixel of the ratio
                                                    // itself, for the mean line.
                                                    Y2 = this.MapDataPointYToChartY(Ratio.Number);

                                                    var temp = Y2_1 - Y1;

                                                    // As for gas blanks, the centre is halfway between
                                                    // the upper and lower pixels.
                                                    X_P.Y = (int)(Y1 + temp / 2.0);
                                                    YX.Height = (int)temp;

                                                    //offset to make small things visible
                                                    if (YX.Width < CalMarkerMinSize) YX.Width = CalMarkerMinSize;
                                                    if (YX.Height < CalMarkerMinHeight) YX.Height = CalMarkerMinHeight;

                                                    ActionHitBox.SetBox(X_P, YX);

                                                    // The fill is faded to alpha 64 when the span is not
                                                    // one of the calibration's integration periods, and
                                                    // full colour otherwise.
                                                    if (!cal.IntegrationPeriods.Contains(RatioStats.SourceTP)) ActionHitBox.ColFill = cal.DisplayColour.ToNativeObject(64);

                                                    else ActionHitBox.ColFill = cal.DisplayColour.ToNativeObject();

                                                    // A horizontal line at the ratio, in the border
                                                    // colour, 2 times LineWidth wide.
                                                    var Range = new BackingGraphic(ActionHitBox.ColBorder, new PointF(X_P.X - YX.Width / 2, (float)Y2), new PointF(X_P.X + YX.Width / 2, (float)Y2));
                                                    Range.PenWidth = 2 * this.LineWidth;
                                                    ActionHitBox.FacingGraphics.Add(Range);

                                                    // Clicking toggles the stats' SourceTP.
                                                    var toggleParams = new ActionHitBoxToggleTimeperiod();
                                                    toggleParams.TheTimePeriod = RatioStats.SourceTP;
                                                    ActionHitBox.ActionParams = toggleParams;

                                                    ActionHitBox.ClipToChart = true;
                                                    // The sub plot shows only the visible mass, with no
                                                    // internal standard.
                                                    ActionHitBox.HasSubPlot = true;
                                                    ActionHitBox.SubPlotMasses = new List<Isotope>(1);
                                                    ActionHitBox.SubPlotMasses.Add(VisibleMass);
                                                    ActionHitBox.SubPlotTimePeriod = RatioStats.SourceTP;

                                                    PlotHitBoxes.Add(ActionHitBox);

                                                    // In development builds, a black bar with 4 px end
                                                    // squares shows the ratio's observed uncertainty
                                                    // under the chosen fitting style and variance kind,
                                                    // times RangeFormat, centred on the plotted ratio.
                                                    if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                                                    {
                                                        // Display error bar representing current apppreciation of scatter
                                                        var calValue = RatioStats.GetRatioWithObservedUncertainty(CurveFitStyle, Variance);

                                                        float measuredResults_95_Top = (float)this.MapDataPointYToChartY(Ratio.Number + calValue.GetAbsoluteError().PositiveError * RangeFormat);
                                                        float measuredResults_95_Bottom = (float)this.MapDataPointYToChartY(Ratio.Number - calValue.GetAbsoluteError().NegativeError * RangeFormat);

                                                        System.Drawing.PointF _95_Top = new PointF(X_P.X, measuredResults_95_Top);
                                                        System.Drawing.PointF _95_Bottom = new PointF(X_P.X, measuredResults_95_Bottom);

                                                        var New95Error = new BackingGraphic(Color.Black, _95_Top, _95_Bottom);
                                                        ActionHitBox.FacingGraphics.Add(New95Error);
                                                        float markerWidth = 4;

                                                        var markerTop = new BackingGraphic(Color.Black, new RectangleF(new PointF(_95_Top.X - markerWidth / 2, _95_Top.Y - markerWidth / 2), new SizeF(markerWidth, markerWidth)));
                                                        markerTop.GraphicAction = BackingGraphicAction.Fill;
                                                        ActionHitBox.FacingGraphics.Add(markerTop);

                                                        var markerBottom = new BackingGraphic(Color.Black, new RectangleF(new PointF(_95_Bottom.X - markerWidth / 2, _95_Bottom.Y - markerWidth / 2), new SizeF(markerWidth, markerWidth)));
                                                        markerBottom.GraphicAction = BackingGraphicAction.Fill;
                                                        ActionHitBox.FacingGraphics.Add(markerBottom);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }
            }

            // ************************************************************************************************************
            // ****************** BROWSE MEASURED MASS RATIO
            if (this.ChartFunction == ChartFunction.BrowseRatios)
            {
                // Break times lie halfway between the end of one file entry and the start of the
                // next. An entry ending at 100 followed by one starting at 110 gives 105. Pairs
                // where either span is null give no break.
                var PotentialFileEntryBreakPoint = new List<double>();
                var AllFileMetaData2 = ChartProject.GetAllFileEntryMetaDataEntries();

                for (var i = 0; i < AllFileMetaData2.Count - 1; i++)
                {
                    if (!(AllFileMetaData2[i].Span == null) && !(AllFileMetaData2[i + 1].Span == null))
                    {
                        var temp = AllFileMetaData2[i].Span.EndTime + (AllFileMetaData2[i + 1].Span.StartTime - AllFileMetaData2[i].Span.EndTime) / 2;
                        PotentialFileEntryBreakPoint.Add(temp);
                    }
                }

                // Sorted so that the list is in time order whatever order the file entries came
                // in.
                PotentialFileEntryBreakPoint.Sort();

                // Each visible ratio key adds its own traces, or a message when it cannot be
                // plotted.
                foreach (var MassRatioKey in VisibleRatios)
                {
                    // No point in plotting these ...
                    if (MassRatioKey.QuantPurpose == LADRlib.Analysis.QuantificationPurpose.Unknown)
                        throw new Exception("Bug: invalid quant purpose.");

                    // A missing first mass puts a message across ChartBounds in the overlay and
                    // moves on to the next ratio.
                    if (!ChartProject.ProjectData.IsMassDefined(MassRatioKey.MeasuredRatio.Mass1) == true)
                    {
                        var DataStatsSummaryToDisplay1 = new BackingGraphic("Unable to plot ratio. Mass " + MassRatioKey.MeasuredRatio.Mass1.ToString() + " is not in the project.", ChartBounds, Color.Black, ChartFont);
                        var BC = new PlotGraphics();
                        BC.BackingGraphics.Add(DataStatsSummaryToDisplay1);
                        PlotOverlay.Add(BC);
                        continue;
                    }

                    // Same message handling when the second mass is missing.
                    if (!ChartProject.ProjectData.IsMassDefined(MassRatioKey.MeasuredRatio.Mass2) == true)
                    {
                        var DataStatsSummaryToDisplay1 = new BackingGraphic("Unable to plot ratio. Mass " + MassRatioKey.MeasuredRatio.Mass2.ToString() + " is not in the project.", ChartBounds, Color.Black, ChartFont);
                        var BC = new PlotGraphics();
                        BC.BackingGraphics.Add(DataStatsSummaryToDisplay1);
                        PlotOverlay.Add(BC);
                        continue;
                    }

                    string BugFixNotes;
                    // Drift-corrected ratios are fetched for the visible period; the notes they
                    // return are added to the message shown when there is too little data.
                    var NormDataPointCollection = ChartProject.GetDriftCorrectedRatios(CurrentQS, MassRatioKey.MeasuredRatio.Mass1, MassRatioKey.MeasuredRatio.Mass2, MassRatioKey.QuantPurpose, GetCurrentTimeperiod(), out BugFixNotes);

                    // One or no point is treated as no data. This also ensures index 0 exists
                    // below.
                    if (NormDataPointCollection.Count <= 1)
                    {
                        var DataStatsSummaryToDisplay1 = new BackingGraphic("Unable to plot ratio. No normalised drift-corrected data available." + Environment.NewLine + BugFixNotes, ChartBounds, Color.Black, ChartFont);
                        var BC = new PlotGraphics();
                        BC.BackingGraphics.Add(DataStatsSummaryToDisplay1);
                        PlotOverlay.Add(BC);
                        continue;
                    }

                    var BackGraphics = new List<BackingGraphic>();

                    // Result lines are added only when live results are enabled in the profile and
                    // a usable result exists for this analysis, setup and ratio.
                    if (ChartProfile.Options.GetOption("Profile.LiveResults.Enabled").BooleanValue)
                    {
                        LADRlib.Analysis.QuantResultObject QuantObj;

                        if (ChartProject.QuantResults.HasUsableResult(CurrentAnalysisLogEntry, CurrentQS, MassRatioKey, out QuantObj))
                        {
                            // Development builds also draw a red line with a labelled value chosen
                            // by the analysis computation style. An unrecognised style throws.
                            if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                            {
                                var Conc0 = 0.0;
                                var ComputationStyle = ChartProject.Options.GetOption("Quant.AnalysisComputationStyle").StringValue;

                                switch (ComputationStyle)
                                {
                                    // The default label comes first, but a switch still matches
                                    // the named cases before falling to it.
                                    default:
                                        throw new Exception("Programming Error: Unknown computation style \"" + ComputationStyle + "\" for option \"Quant.AnalysisComputationStyle\".");

                                    case "Sweeps":
                                    case "MeanRatio":
                                        Conc0 = QuantObj.Result_RatioOfMeans;
                                        break;
                                    case "RatioOfMeans":
                                        Conc0 = QuantObj.Result_MeanRatio;
                                        break;
                                }

                                // The red line spans the full X range at Conc0, labelled at the
                                // left in E6 format, 4 px in, with a red border.
                                var DevBBG = new BackingGraphic(Color.Red, this.MapDataPointXYToChartXY(this.MinX, Conc0), this.MapDataPointXYToChartXY(this.MaxX, Conc0));
                                BackGraphics.Add(DevBBG);

                                var AnnotationBBG = new BackingGraphic(Conc0.ToString("E6"), this.MapDataPointXYToChartXY(this.MinX, Conc0), Color.Black, this.Font);
                                AnnotationBBG.LabelLocation.X += 4;
                                AnnotationBBG.LabelLocationAnchor = BackingGraphicAnchor.MiddleLeft;
                                AnnotationBBG.DecorateLabel = true;
                                AnnotationBBG.LabelBorderColour = Color.Red;
                                AnnotationBBG.LabelBackingColour = Color.White;
                                BackGraphics.Add(AnnotationBBG);
                            }

                            // The blue line marks the quantified concentration across the full X
                            // range.
                            var BBG = new BackingGraphic(Color.Blue, this.MapDataPointXYToChartXY(this.MinX, QuantObj.Concentration), this.MapDataPointXYToChartXY(this.MaxX, QuantObj.Concentration));
                            BackGraphics.Add(BBG);

                            var concentration = QuantObj.Concentration;
                            // E6 gives six decimals in exponent form, so 0.000123 shows as
                            // 1.230000E-004.
                            var concentrationText = concentration.ToString("E6");
                            var AnnotationBBG2 = new BackingGraphic(concentrationText, this.MapDataPointXYToChartXY(this.MinX, QuantObj.Concentration), Color.Black, this.Font);
                            AnnotationBBG2.LabelLocation.X += 4;
                            AnnotationBBG2.LabelLocationAnchor = BackingGraphicAnchor.MiddleLeft;
                            AnnotationBBG2.DecorateLabel = true;
                            AnnotationBBG2.LabelBorderColour = Color.Blue;
                            AnnotationBBG2.LabelBackingColour = Color.White;
                            BackGraphics.Add(AnnotationBBG2);

                            // The age label is added at the right end unless the age is NaN,
                            // infinite or exactly 0. It shows one decimal, so 452.36 shows as
                            // "452.4 Ma".
                            var AgeResult = QuantObj.GetAgeWithUncertainty(ChartProfile, LADRlib.Analysis.UncertaintyType.U1, 1);
                            if (!(double.IsNaN(AgeResult.Number) | double.IsInfinity(AgeResult.Number) | AgeResult.Number == 0.0))
                            {
                                var AnnotationBBG3 = new BackingGraphic((AgeResult.Number).ToString("F1") + " Ma", this.MapDataPointXYToChartXY(this.MaxX, QuantObj.Concentration), Color.Black, this.Font);
                                AnnotationBBG3.LabelLocation.X -= 4;
                                AnnotationBBG3.LabelLocationAnchor = BackingGraphicAnchor.MiddleRight;
                                AnnotationBBG3.DecorateLabel = true;
                                AnnotationBBG3.LabelBorderColour = Color.Blue;
                                AnnotationBBG3.LabelBackingColour = Color.White;
                                BackGraphics.Add(AnnotationBBG3);
                            }
                        }
                    }

                    // Points are thinned to about one per pixel of chart width. 2500 points over
                    // 800 px gives 4 per pixel, so indexes 1, 5, 9 and so on are visited after the
                    // first point.
                    var NumberOfPointsToPlot = NormDataPointCollection.Count;
                    var PointsPerPixel = (int)Math.Ceiling(NumberOfPointsToPlot / (double)ChartBounds.Width);
                    if (PointsPerPixel < 1) PointsPerPixel = 1;

                    // The first point always starts the first segment, and the loop starts at
                    // index 1.
                    var ptA = NormDataPointCollection[0];
                    var CurrentChartPoint = MapDataPointXYToChartXY(ptA.TimePoint, ptA.RatioCPS);
                    var MultiTracePoints = new List<List<PointF>>();
                    MultiTracePoints.Add(new List<PointF>());
                    MultiTracePoints[MultiTracePoints.Count - 1].Add(CurrentChartPoint);

                    var i = 1;
                    while (i < NormDataPointCollection.Count)
                    {
                        var ptB = NormDataPointCollection[i];
                        var NewChartPt = MapDataPointXYToChartXY(ptB.TimePoint, ptB.RatioCPS);

                        var startTension = ptA.TimePoint;
                        var endTension = ptB.TimePoint;

                        // When a break lies between the last kept point and this one, a new
                        // segment starts at this point.
                        if (CrossesChartBreak(startTension, endTension, PotentialFileEntryBreakPoint))
                        {
                            MultiTracePoints.Add(new List<PointF>());
                            MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                            ptA = ptB;
                            CurrentChartPoint = NewChartPt;
                        }
                        else if (!(Math.Abs(CurrentChartPoint.X - NewChartPt.X) < 1) || !(Math.Abs(CurrentChartPoint.Y - NewChartPt.Y) < 1))
                        {
                            // A visited point is kept only if it moves at least 1 px in x or y
                            // from the last kept point. ptA moves only on kept points, so the
                            // break test always looks back to the last kept point.
                            MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                            ptA = ptB;
                            CurrentChartPoint = NewChartPt;

                            // Markers are added only for kept points after the first.
                            if (this.ShowPointMarkers)
                            {
                                var NewMarker = new PlotMarker(Point.Round(NewChartPt), "Mass Ratio: " + MassRatioKey.ToString());
                                NewMarker.Appearance = MassPlottingParams().GetPlotProperties(MassRatioKey.Ratio.Mass1).Clone();
                                NewMarker.Appearance.MarkerSize = (int)(5 * this.ResolutionFactor);
                                NewMarker.Appearance.Marker = MarkerShape.Square;
                                PlotMarkerCache.Add(NewMarker);
                            }
                        }

                        i = i + PointsPerPixel;
                    }

                    // Segments with one point are dropped. Each remaining segment is cached twice:
                    // first a solid trace in Mass2's appearance, then a dashed trace in Mass1's
                    // appearance.
                    foreach (var set in MultiTracePoints)
                    {
                        if (set.Count > 1)
                        {
                            PlotTrace BackingTrace = new PlotTrace(set, "Mass Ratio: " + MassRatioKey.Ratio.ToString(), null);
                            BackingTrace.Appearance = MassPlottingParams().GetPlotProperties(MassRatioKey.Ratio.Mass2).Clone();
                            // The stroke width from the plot properties is scaled by LineWidth.
                            BackingTrace.Appearance.StrokeWidth = BackingTrace.Appearance.StrokeWidth * this.LineWidth;

                            PlotTraceCache.Add(BackingTrace);

                            var Trace = new PlotTrace(set, "Mass Ratio: " + MassRatioKey.ToString(), null);
                            Trace.Appearance = MassPlottingParams().GetPlotProperties(MassRatioKey.Ratio.Mass1).Clone();
                            Trace.Appearance.DashStyle = Drawing2D.DashStyle.Custom;
                            // The dash pattern is 5 on and 7 off, scaled; at ResolutionFactor 2
                            // that is 10 px dashes and 14 px gaps.
                            Trace.Appearance.CustomDashStyle = new float[]{
                                5 * this.ResolutionFactor,
                                7 * this.ResolutionFactor
                            };
                            Trace.Appearance.StrokeWidth = Trace.Appearance.StrokeWidth * this.LineWidth;
                            // The result lines are attached to every dashed segment, so with
                            // several segments they appear once per segment.
                            Trace.FacingGraphics.AddRange(BackGraphics);
                            PlotTraceCache.Add(Trace);
                        }
                    }
                }
            }

            // ************************************************************************************************************
            // ****************** BROWSE SIGNALS
            if (this.ChartFunction == ChartFunction.BrowseSignals | this.ShowSignalWithBackgroundsOrCalibrations)
            {
                // Also runs for the other chart functions when signals are to be shown with
                // backgrounds or calibrations.
                if (GetShowLaserTimes())
                {
                    // All laser-time graphics go into one clipped overlay element, added after the
                    // log book loop.
                    var OverlayGraphic = new PlotGraphics();
                    OverlayGraphic.ClipToChart = true;

                    var AerosolColor = Color.Red;
                    var SignalStaningColor = Color.Green;
                    var tp = GetCurrentTimeperiod();

                    // Aerosol arrivals inside the visible period are red vertical lines, and
                    // stable signal times are green, both 2 times LineWidth wide.
                    foreach (var time in ChartProject.LaserTimes.AerosolArrivalTimes)
                    {
                        if (tp.Contains(time))
                        {
                            var x = (int)MapDataPointXToChartX(time);
                            var CrossHairGraphic = new BackingGraphic(AerosolColor, new PointF(x, ChartBounds.Top), new PointF(x, ChartBounds.Bottom));
                            CrossHairGraphic.PenWidth = 2 * this.LineWidth;
                            CrossHairGraphic.GraphicAction = BackingGraphicAction.Draw;
                            OverlayGraphic.FacingGraphics.Add(CrossHairGraphic);
                        }
                    }

                    foreach (var time in ChartProject.LaserTimes.StableSignalTimes)
                    {
                        if (tp.Contains(time))
                        {
                            var x = (int)MapDataPointXToChartX(time);
                            var CrossHairGraphic = new BackingGraphic(SignalStaningColor, new PointF(x, ChartBounds.Top), new PointF(x, ChartBounds.Bottom));
                            CrossHairGraphic.PenWidth = 2 * this.LineWidth;
                            CrossHairGraphic.GraphicAction = BackingGraphicAction.Draw;
                            OverlayGraphic.FacingGraphics.Add(CrossHairGraphic);
                        }
                    }

                    TimePeriod ReltaiveTemporaryAbsoluteWindow;
                    TimePeriod ReltaiveTemporaryStableSignalWindow;

                    // The relative windows are fetched once and applied to every log book entry
                    // below.
                    ChartProject.GetAcceptableRelativeLaserTimeWindows(true, out ReltaiveTemporaryAbsoluteWindow, out ReltaiveTemporaryStableSignalWindow);

                    // Each log book entry overlapping the view gets a faint red fill (alpha 16)
                    // over its absolute sample window.
                    foreach (var logBookEntry in ChartProject.LogBookLedger.Log)
                    {
                        if (tp.Intersects(logBookEntry.SampleSpan))
                        {
                            var LaserSampleAreaRelativeToTP = logBookEntry.GetSampleSpanAbsoluteTimeperiod(ReltaiveTemporaryAbsoluteWindow);
                            var startX2 = (int)MapDataPointXToChartX(LaserSampleAreaRelativeToTP.StartTime);
                            var endX2 = (int)MapDataPointXToChartX(LaserSampleAreaRelativeToTP.EndTime);

                            var SampleAreaBackingGraphic = new BackingGraphic();
                            SampleAreaBackingGraphic.Colour = Color.FromArgb(16, AerosolColor);
                            SampleAreaBackingGraphic.Rectangles = new List<RectangleF>();
                            SampleAreaBackingGraphic.Rectangles.Add(new Rectangle(startX2, ChartBounds.Top, endX2 - startX2, ChartBounds.Height));
                            SampleAreaBackingGraphic.GraphicAction = BackingGraphicAction.Fill;
                            OverlayGraphic.BackingGraphics.Add(SampleAreaBackingGraphic);

                            var AerosolArrivalIfKnown = ChartProject.LaserTimes.GetAerosolArrivalTime(logBookEntry.SampleSpan);

                            // When the entry's aerosol arrival is known, the stable window is
                            // offset from the arrival's relative time. An arrival at 3 s with a
                            // window of 5 to 20 gives 8 to 23, which is then converted to absolute
                            // time and filled faint green.
                            if (AerosolArrivalIfKnown != null)
                            {
                                double AerosolArrivalTime = AerosolArrivalIfKnown.Value;
                                var aerosolArrivalRelativTimepoint = logBookEntry.GetSampleSpanRelativeTimepoint(AerosolArrivalTime);
                                var AcceptableSignalArea = new TimePeriod(
                                    aerosolArrivalRelativTimepoint + ReltaiveTemporaryStableSignalWindow.StartTime,
                                    aerosolArrivalRelativTimepoint + ReltaiveTemporaryStableSignalWindow.EndTime);

                                var TheSignalAreaRelativeToTP = logBookEntry.GetSampleSpanAbsoluteTimeperiod(AcceptableSignalArea);
                                startX2 = (int)MapDataPointXToChartX(TheSignalAreaRelativeToTP.StartTime);
                                endX2 = (int)MapDataPointXToChartX(TheSignalAreaRelativeToTP.EndTime);

                                SampleAreaBackingGraphic = new BackingGraphic();
                                SampleAreaBackingGraphic.Colour = Color.FromArgb(16, SignalStaningColor);
                                SampleAreaBackingGraphic.Rectangles = new List<RectangleF>();
                                SampleAreaBackingGraphic.Rectangles.Add(new Rectangle(startX2, ChartBounds.Top, endX2 - startX2, ChartBounds.Height));
                                SampleAreaBackingGraphic.GraphicAction = BackingGraphicAction.Fill;
                                OverlayGraphic.BackingGraphics.Add(SampleAreaBackingGraphic);
                            }
                        }
                    }

                    this.PlotOverlay.Add(OverlayGraphic);
                }

                // The setup is looked up by NormalisedDataQSToUse and may be null, in which case
                // no down-hole windows are drawn.
                LADRlib.Analysis.QuantSetup QS = ChartProject.QuantificationSetups.GetByName(NormalisedDataQSToUse);
                if (GetShowDownHoleWindow() & QS != null)
                {
                    if (QS.AnyDownHoleFractionationCorrection())
                    {
                        // Each valid down-hole period overlapping the view gets two LawnGreen edge
                        // lines and a faint fill, all in one clipped underlay element.
                        List<TimePeriod> TimePeriodsToPlot = ChartProject.GetAllValidDownHoleFractTimeperiodsForChart(QS);
                        var OverlayGraphic = new PlotGraphics();
                        OverlayGraphic.ClipToChart = true;
                        this.PlotUnderlay.Add(OverlayGraphic);
                        var tp = GetCurrentTimeperiod();

                        foreach (var pair in TimePeriodsToPlot)
                        {
                            if (tp.Intersects(pair))
                            {
                                // plot first one
                                var x = (int)MapDataPointXToChartX(pair.StartTime);
                                var x2 = (int)MapDataPointXToChartX(pair.EndTime);
                                var CrossHairGraphic = new BackingGraphic(Color.LawnGreen, new PointF(x, ChartBounds.Top), new PointF(x, ChartBounds.Bottom));
                                CrossHairGraphic.PenWidth = 1 * this.LineWidth;
                                CrossHairGraphic.GraphicAction = BackingGraphicAction.Draw;
                                OverlayGraphic.FacingGraphics.Add(CrossHairGraphic);

                                // plot second one
                                CrossHairGraphic = new BackingGraphic(Color.LawnGreen, new PointF(x2, ChartBounds.Top), new PointF(x2, ChartBounds.Bottom));
                                CrossHairGraphic.PenWidth = 1 * this.LineWidth;
                                CrossHairGraphic.GraphicAction = BackingGraphicAction.Draw;
                                OverlayGraphic.FacingGraphics.Add(CrossHairGraphic);

                                // plot tp
                                var SampleAreaBackingGraphic = new BackingGraphic();
                                SampleAreaBackingGraphic.Colour = Color.FromArgb(16, Color.LawnGreen);
                                SampleAreaBackingGraphic.Rectangles = new List<RectangleF>();
                                SampleAreaBackingGraphic.Rectangles.Add(new Rectangle(x, ChartBounds.Top, x2 - x, ChartBounds.Height));
                                SampleAreaBackingGraphic.GraphicAction = BackingGraphicAction.Fill;
                                OverlayGraphic.BackingGraphics.Add(SampleAreaBackingGraphic);
                            }
                        }
                    }
                }

                // Break times are built the same way as for ratios.
                var PotentialFileEntryBreakPoint = new List<double>();
                var AllFileMetaData2 = ChartProject.GetAllFileEntryMetaDataEntries();

                for (var i = 0; i < AllFileMetaData2.Count - 1; i++)
                {
                    // Spans that are null are skipped here, as in the ratio and ancillary break
                    // lists.
                    if (!(AllFileMetaData2[i].Span == null) && !(AllFileMetaData2[i + 1].Span == null))
                    {
                        var temp = AllFileMetaData2[i].Span.EndTime + (AllFileMetaData2[i + 1].Span.StartTime - AllFileMetaData2[i].Span.EndTime) / 2;
                        PotentialFileEntryBreakPoint.Add(temp);
                    }
                }

                PotentialFileEntryBreakPoint.Sort();

                var ALLDataToPlotList = new List<DataList>();

                // For BrowseSignals, AssessBackgrounds and AssessCalibrations only visible masses
                // are plotted. Any other chart function reaching this branch plots every mass.
                foreach (var mass in SourceData.ListOfMasses)
                {
                    // Find only enabled masses ...

                    switch (this.ChartFunction)
                    {
                        case ChartFunction.BrowseSignals:
                            if (!MassPlottingParams().IsMassVisible(mass))
                                continue;
                            break;

                        case ChartFunction.AssessBackgrounds:
                        case ChartFunction.AssessCalibrations:
                            if (!MassPlottingParams().IsMassVisible(mass))
                                continue;
                            break;
                    }

                    // ********* lets go ****
                    var data = SourceData.GetMassDataList(mass);
                    var DataToAdd = new DataList(mass);
                    // Appearance is cloned, and a highlighted mass gets triple stroke width.
                    DataToAdd.PlottingProperties = MassPlottingParams().GetPlotProperties(mass).Clone();
                    if (MassPlottingParams().IsMassHiLighted(mass)) DataToAdd.PlottingProperties.StrokeWidth *= 3;
                    // Only data within MinX to MaxX is fetched.
                    DataToAdd.MassData = data.GetData(this.MinX, this.MaxX, true);

                    // Only lists with points are added, so index 0 exists in the plotting loop
                    // below.
                    if (DataToAdd.Count > 0)
                    {
                        if (DataToAdd.Count > 0)
                            ALLDataToPlotList.Add(DataToAdd);

                        // for CPb correction
                        if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION & data.AnyDataViews())
                        {
                            // In development builds, each data view of the mass adds a second list
                            // on a cloned isotope labelled "(CPb Corrected)".
                            foreach (var key in data.GetDataViewKeys())
                            {
                                var newIso = mass.Clone();
                                var DataToAdd2 = new DataList(newIso);
                                DataToAdd2.PlottingProperties = MassPlottingParams().GetPlotProperties(newIso).Clone();
                                DataToAdd2.Element.CustomSymbolName = "(CPb Corrected)";
                                DataToAdd2.MassData = data.GetViewData(new DataViewKey(key, DataViewOption.ViewOnly), this.MinX, this.MaxX, true);

                                if (DataToAdd2.Count > 0)
                                    ALLDataToPlotList.Add(DataToAdd2);
                            }
                        }
                    }
                }

                // **************** handle sums -
                if (ShowSumData)
                {
                    // Sum data is regenerated as needed, then the raw and cleaned-up sums are each
                    // added when they have points in range.
                    ChartProject.CheckAndGenerateSumData();

                    var RawSumData = new DataList();
                    RawSumData.PlottingProperties = ChartProject.SumData.PlottingProperties.Clone();
                    RawSumData.Element = ChartProject.SumData.Element;
                    RawSumData.MassData = ChartProject.SumData.GetData(this.MinX, this.MaxX, true);
                    if (RawSumData.Count > 0)
                        ALLDataToPlotList.Add(RawSumData);

                    var CorrectedSumData = new DataList();
                    CorrectedSumData.PlottingProperties = ChartProject.SumDataCleanedUp.PlottingProperties.Clone();
                    CorrectedSumData.Element = ChartProject.SumDataCleanedUp.Element;
                    CorrectedSumData.MassData = ChartProject.SumDataCleanedUp.GetData(this.MinX, this.MaxX, true);
                    if (CorrectedSumData.Count > 0)
                        ALLDataToPlotList.Add(CorrectedSumData);
                }

                // Actually plot the data...
                foreach (var dataList in ALLDataToPlotList)
                {
                    // Thinned to about one point per pixel of chart width, as for ratios.
                    var NumberOfPointsToPlot = dataList.Count;
                    var PointsPerPixel = (int)Math.Ceiling(NumberOfPointsToPlot / (double)ChartBounds.Width);
                    if (PointsPerPixel < 1) PointsPerPixel = 1;

                    var ptA = dataList.MassData[0];
                    var CurrentChartPoint = MapDataPointToChart(ptA);
                    var MultiTracePoints = new List<List<PointF>>();
                    MultiTracePoints.Add(new List<PointF>());

                    // Starting at 0 puts the first point through the same tests; the first-index
                    // clause in the last branch always keeps it.
                    var i = 0;
                    while (i < dataList.Count)
                    {
                        var ptB = dataList.MassData[i];
                        var NewChartPt = MapDataPointToChart(ptB);

                        // Markers are made for every visited point inside ChartBounds, before the
                        // 1 px thinning test, so markers can be denser than the line.
                        if (this.ShowPointMarkers)
                        {
                            if (this.ChartBounds.Contains(Point.Round(NewChartPt)))
                            {
                                var NewMarker = new PlotMarker(Point.Round(NewChartPt), "Sweep Point");
                                NewMarker.Appearance = MassPlottingParams().GetPlotProperties(dataList.Element).Clone();
                                NewMarker.Appearance.MarkerSize = (int)(5 * this.ResolutionFactor);
                                NewMarker.Appearance.Marker = MarkerShape.Square;

                                // Error bars are added to markers only in BrowseSignals, for raw,
                                // cleaned-up or background-subtracted display, and only when the
                                // setup is found.
                                var QSToUse = ChartProject.QuantificationSetups.GetByName(NormalisedDataQSToUse);
                                if (QSToUse != null)
                                {
                                    if ((ChartDisplayType == ChartDataType.RawSignal | ChartDisplayType == ChartDataType.CleanedUpRawSignal | ChartDisplayType == ChartDataType.BackgroundSubtractedSignal) && this.ChartFunction == ChartFunction.BrowseSignals)
                                    {
                                        var raw = ptB.Counts.Number;
                                        var bkgSubbed = ptB.GetCPSdbl();
                                        var minErr = QSToUse.QuantOptions.GetOption("AAS.002.General.MinSignalError").DoubleValue;
                                        var cutOff = QSToUse.QuantOptions.GetOption("AAS.002.General.SignalCleanUpThreshold").DoubleValue;
                                        var aas = QSToUse.QuantOptions.GetOption("AAS.001.AASThreshold").DoubleValue;
                                        var p = QSToUse.QuantOptions.GetOption("AAS.001.PsychometricFactor").DoubleValue;
                                        var addition = QSToUse.QuantOptions.GetOption("AAS.001.TheorErrMultiplierAdjustment").DoubleValue;
                                        // The three model results are treated as percentages of
                                        // the background-subtracted value. A value of 1000 with a
                                        // result of 5 gives a bar of plus and minus 50.
                                        var PoisErr = bkgSubbed * LADRlib.MathLib.UncertaintyModels.ErrF0(raw, minErr) / 100;
                                        var difErr = bkgSubbed * LADRlib.MathLib.UncertaintyModels.ErrF1(raw, minErr, cutOff, addition) / 100;
                                        var psyErr = bkgSubbed * LADRlib.MathLib.UncertaintyModels.ErrF2(raw, minErr, cutOff, aas, p, addition) / 100;

                                        float PoiY1 = (float)MapDataPointYToChartY(bkgSubbed + PoisErr);
                                        float PoiY2 = (float)MapDataPointYToChartY(bkgSubbed - PoisErr);
                                        float difY1 = (float)MapDataPointYToChartY(bkgSubbed + difErr);
                                        float difY2 = (float)MapDataPointYToChartY(bkgSubbed - difErr);
                                        float psyY1 = (float)MapDataPointYToChartY(bkgSubbed + psyErr);
                                        float psyY2 = (float)MapDataPointYToChartY(bkgSubbed - psyErr);

                                        // Blue, red and black bars are added in that order, all at
                                        // the marker's x.
                                        NewMarker.BackingGraphics.Add(new BackingGraphic(Color.Blue, new PointF(NewChartPt.X, psyY1), new PointF(NewChartPt.X, psyY2)));
                                        NewMarker.BackingGraphics.Add(new BackingGraphic(Color.Red, new PointF(NewChartPt.X, difY1), new PointF(NewChartPt.X, difY2)));
                                        NewMarker.BackingGraphics.Add(new BackingGraphic(Color.Black, new PointF(NewChartPt.X, PoiY1), new PointF(NewChartPt.X, PoiY2)));
                                    }
                                }

                                PlotMarkerCache.Add(NewMarker);
                            }
                        }

                        var startTension = ptA.TimePoint;
                        var endTension = ptB.TimePoint;

                        // On a Log axis a non-positive CPS ends the current segment: a new empty
                        // one is opened if the current one has points, and this point is not
                        // added. ptA does not move.
                        if (i > 0 && YAxisType == ChartAxisType.Log && dataList.MassData[i].GetCPSdbl() <= 0)
                        {
                            if (MultiTracePoints[MultiTracePoints.Count - 1].Count > 0) MultiTracePoints.Add(new List<PointF>());
                        }
                        else if (i > 0 && CrossesChartBreak(startTension, endTension, PotentialFileEntryBreakPoint))
                        {
                            // Crossing a break starts a new segment at this point.
                            MultiTracePoints.Add(new List<PointF>());
                            MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                            ptA = ptB;
                            CurrentChartPoint = NewChartPt;
                        }
                        else if (i <= 0 || !(Math.Abs(CurrentChartPoint.X - NewChartPt.X) < 1) || !(Math.Abs(CurrentChartPoint.Y - NewChartPt.Y) < 1))
                        {
                            // Kept when it is the first point or moves at least 1 px from the last
                            // kept point.
                            MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                            ptA = ptB;
                            CurrentChartPoint = NewChartPt;
                        }

                        i = i + PointsPerPixel;
                    }

                    foreach (var set in MultiTracePoints)
                    {
                        // Single-point segments are dropped; each other segment becomes a trace in
                        // the list's appearance, with width scaled by LineWidth.
                        if (set.Count > 1)
                        {
                            PlotTrace NewTrace = new PlotTrace(set, dataList.Element.ToString(), dataList.Element);

                            NewTrace.Appearance = dataList.PlottingProperties.Clone();
                            NewTrace.Appearance.StrokeWidth = NewTrace.Appearance.StrokeWidth * this.LineWidth;
                            PlotTraceCache.Add(NewTrace);
                        }
                    }

                    // Each spike of this element not undone by the user and lying wholly in view
                    // is redrawn dashed through its original points. The points just before and
                    // after it, by project sweep number, are added when they exist.
                    if (ShowSpikes)
                    {
                        var relevantFill3 = new TimePeriod(this.MinX, this.MaxX);
                        foreach (var spikeInstance in ChartProject.SpikeRemoval.SpikeHistory)
                        {
                            if (!spikeInstance.SpikeRemovalUndoneByUser)
                            {
                                if (spikeInstance.Element == dataList.Element)
                                {
                                    if (relevantFill3.Contains(spikeInstance.OriginalSpikeData.TimeSpan))
                                    {
                                        var before = ChartProject.ProjectData.GetMassDataList(spikeInstance.Element).GetDataPointByProjectSweep(spikeInstance.OriginalSpikeData.FirstDataPoint.ProjectSweepNumber - 1);
                                        var after = ChartProject.ProjectData.GetMassDataList(spikeInstance.Element).GetDataPointByProjectSweep(spikeInstance.OriginalSpikeData.LastDataPoint.ProjectSweepNumber + 1);

                                        var newSpike = new List<PointF>();
                                        if (before != null)
                                            newSpike.Add(MapDataPointToChart(before));

                                        foreach (var eachPoint in spikeInstance.OriginalSpikeData.MassData)
                                            newSpike.Add(MapDataPointToChart(eachPoint));

                                        if (after != null)
                                            newSpike.Add(MapDataPointToChart(after));

                                        var NewTrace = new PlotTrace(newSpike, dataList.Element.ToString(), dataList.Element);
                                        NewTrace.Appearance = dataList.PlottingProperties.Clone();
                                        NewTrace.Appearance.StrokeWidth = NewTrace.Appearance.StrokeWidth * this.LineWidth;
                                        NewTrace.Appearance.DashStyle = Drawing2D.DashStyle.Dash;
                                        PlotTraceCache.Add(NewTrace);
                                    }
                                }
                            }
                        }
                    }
                }

                // Builds the hover table from every cached trace that has a mass and at least two
                // points, so hovering can find a mass.
                if (GetShowCursor())
                {
                    var HitBoxSize = 3;

                    foreach (var trace in PlotTraceCache)
                    {
                        if (trace.Mass != null & trace.Points != null && trace.Points.Length >= 2)
                        {
                            // Each segment is stepped in 1 px x increments from p1.X to p2.X. A
                            // segment whose p2.X is left of p1.X adds no cells.
                            for (var index = 0; index < trace.Points.Length - 1; index++)
                            {
                                var p1 = trace.Points[index];
                                var p2 = trace.Points[index + 1];

                                var line = LADRlib.MathLib.LinearFit.Fit(new double[] { p1.X, p2.X }, new double[] { p1.Y, p2.Y });

                                for (double i = p1.X; i <= p2.X; i += 1)
                                {
                                    var y = line.Compute(i).Number;

                                    var ChartPointX = (int)Math.Round(i);
                                    var ChartPointY = (int)Math.Round(y);

                                    // For shallow segments, a vertical band of 7 cells (plus or
                                    // minus 3) is marked at each x. When the slope is steeper than
                                    // 1.5 either way, a 7 by 7 square is marked instead, so 49
                                    // cells for each x.
                                    for (var j = ChartPointY - HitBoxSize; j <= ChartPointY + HitBoxSize; j++)
                                    {
                                        if (line.m.Number > 1.5 || line.m.Number < -1.5)
                                        {
                                            for (var k = ChartPointX - HitBoxSize; k <= ChartPointX + HitBoxSize; k++)
                                            {
                                                this.HoverHitTable.AddMass(k, j, trace.Mass);
                                            }
                                        }
                                        else
                                        {
                                            this.HoverHitTable.AddMass(ChartPointX, j, trace.Mass);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // ************************************************************************************************************
            // ****************** BROWSE OVERLAID SIGNALS
            if (this.ChartFunction == ChartFunction.BrowseOverlaidSignals)
            {
                // Each log book entry with a known aerosol arrival overlays its visible masses,
                // shifted so the arrival is at time 0.
                foreach (var logBookEntry in ChartProject.LogBookLedger.Log)
                {
                    var AerosolArrivalIfKnown = ChartProject.LaserTimes.GetAerosolArrivalTime(logBookEntry.SampleSpan);

                    if (AerosolArrivalIfKnown != null)
                    {
                        var AerosolArrivalTime = (double)AerosolArrivalIfKnown.Value;

                        var ALLDataToPlotList = new List<DataList>();

                        var ColourIndex = 0;
                        foreach (var mass in SourceData.ListOfMasses)
                        {
                            if (!MassPlottingParams().IsMassVisible(mass))
                                continue;

                            var DataToAdd = new DataList(mass);
                            DataToAdd.PlottingProperties = MassPlottingParams().GetPlotProperties(mass).Clone();

                            // Colour comes from the red-blue palette at spot size over 100, so
                            // entries with the same spot size share a colour.
                            DataToAdd.PlottingProperties.DisplayColour = ColourHelper.PaletteRedBlue(logBookEntry.LaserParameters.SpotSize / 100f);

                            if (MassPlottingParams().IsMassHiLighted(mass)) DataToAdd.PlottingProperties.StrokeWidth *= 3;
                            // Data is taken over the entry's sample span, not the chart's X range.
                            DataToAdd.MassData = SourceData.GetMassDataList(mass).GetData(logBookEntry.SampleSpan.StartTime, logBookEntry.SampleSpan.EndTime, true);

                            if (DataToAdd.Count > 0)
                            {
                                ALLDataToPlotList.Add(DataToAdd);
                                ColourIndex = ColourIndex + DataToAdd.Count;
                            }
                        }

                        foreach (var dataList in ALLDataToPlotList)
                        {
                            var NumberOfPointsToPlot = dataList.Count;
                            var PointsPerPixel = (int)Math.Ceiling(NumberOfPointsToPlot / (double)ChartBounds.Width);
                            if (PointsPerPixel < 1) PointsPerPixel = 1;

                            var ptA = dataList.MassData[0];
                            var CurrentChartPoint = MapDataPointToChart(ptA);
                            var MultiTracePoints = new List<List<PointF>>();
                            MultiTracePoints.Add(new List<PointF>());

                            var i = 0;
                            while (i < dataList.Count)
                            {
                                // The point is cloned so shifting its time leaves the stored data
                                // untouched.
                                var ptB = dataList.MassData[i].Clone();
                                ptB.TimePoint = ptB.TimePoint - AerosolArrivalTime;

                                var NewChartPt = MapDataPointToChart(ptB);

                                if (this.ShowPointMarkers)
                                {
                                    if (this.ChartBounds.Contains(Point.Round(NewChartPt)))
                                    {
                                        var NewMarker = new PlotMarker(Point.Round(NewChartPt), "Sweep Point");
                                        NewMarker.Appearance = MassPlottingParams().GetPlotProperties(dataList.Element).Clone();
                                        NewMarker.Appearance.MarkerSize = (int)(5 * this.ResolutionFactor);
                                        NewMarker.Appearance.Marker = MarkerShape.Square;
                                        PlotMarkerCache.Add(NewMarker);
                                    }
                                }

                                // No file-break handling here; only non-positive CPS on a Log axis
                                // splits a trace.
                                if (i > 0 && YAxisType == ChartAxisType.Log && dataList.MassData[i].GetCPSdbl() <= 0)
                                {
                                    if (MultiTracePoints[MultiTracePoints.Count - 1].Count > 0) MultiTracePoints.Add(new List<PointF>());
                                }
                                else if (i <= 0 || !(Math.Abs(CurrentChartPoint.X - NewChartPt.X) < 1) || !(Math.Abs(CurrentChartPoint.Y - NewChartPt.Y) < 1))
                                {
                                    MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                                    ptA = ptB;
                                    CurrentChartPoint = NewChartPt;
                                }

                                i = i + PointsPerPixel;
                            }

                            foreach (var set in MultiTracePoints)
                            {
                                if (set.Count > 1)
                                {
                                    PlotTrace NewTrace = new PlotTrace(set, dataList.Element.ToString(), dataList.Element);
                                    NewTrace.Appearance = dataList.PlottingProperties.Clone();
                                    NewTrace.Appearance.StrokeWidth = NewTrace.Appearance.StrokeWidth * this.LineWidth;
                                    // Overlaid traces are set to alpha 128 on the cloned colour,
                                    // so stacked entries stay visible.
                                    NewTrace.Appearance.DisplayColour.A = 128;
                                    PlotTraceCache.Add(NewTrace);
                                }
                            }
                        }
                    }
                }
            }

            // ************************************************************************************************************
            // ****************** ADDITIONAL SPECIAL CHART ELEMENTS

            // Highlight Timeperiods
            if (_ShowHighlightTimeperiods && HighlightTimeperiods != null)
            {
                // Each highlighted period overlapping the view can get a delete button and a zoom
                // button.
                for (var i = 0; i < HighlightTimeperiods.Count; i++)
                {
                    if (this.GetCurrentTimeperiod().Intersects(HighlightTimeperiods[i]))
                    {
                        var TPStart = (int)MapDataPointXToChartX(HighlightTimeperiods[i].StartTime);
                        var TPEnd = (int)MapDataPointXToChartX(HighlightTimeperiods[i].EndTime);
                        // hazZoom is true exactly when both buttons can appear, apart from
                        // SuppressButtons, and then they are spread either side of the centre.
                        bool hazZoom = this.CanEditHighlightTimeperiods & !this._ManualZoomInEffect & AllowZoom;

                        if (!SuppressButtons && CanEditHighlightTimeperiods)
                        {
                            // delete button which makes the highlighted timeperiod go away
                            Image BtnIcon2 = LorsaNor_Icons_v1.ListRemove_24;
                            PlotHitBox ActionBtn2 = new PlotHitBox(HitBoxAction.HighLightTimePeriod_Delete, BtnIcon2, "", ChartFont);
                            // With a 24 px icon and hazZoom, the delete button sits 16 px left of
                            // the period centre and the zoom button 16 px right.
                            Point BtnPosn = new Point(TPStart + (TPEnd - TPStart) / 2, ChartBounds.Top + BtnIcon2.Height / 2 + ActionBtn2.Padding + 2);
                            if (hazZoom) BtnPosn.X = BtnPosn.X - (BtnIcon2.Width / 2) - 4;
                            ActionBtn2.SetAsAutoSize(BtnPosn);
                            ActionBtn2.ClipToChart = true;

                            ActionHitBoxHighLightTimePeriodDelete ActionParams2 = new ActionHitBoxHighLightTimePeriodDelete();
                            ActionParams2.TheTimePeriod = HighlightTimeperiods[i];
                            ActionBtn2.ActionParams = ActionParams2;

                            PlotHitBoxes.Add(ActionBtn2);
                        }

                        // The zoom button is shown only when no manual zoom is in effect and
                        // zooming is allowed.
                        if (!SuppressButtons && !_ManualZoomInEffect && AllowZoom)
                        {
                            // zoom-to-highlight area if were not already in this mode
                            Image BtnIcon = LorsaNor_Icons_v1.ZoomIn_24;
                            PlotHitBox ActionBtn = new PlotHitBox(HitBoxAction.HighLightTimePeriod_ZoomToTime, BtnIcon, "", ChartFont);
                            Point BtnPosn = new Point(TPStart + (TPEnd - TPStart) / 2, ChartBounds.Top + BtnIcon.Height / 2 + ActionBtn.Padding + 2);
                            if (hazZoom) BtnPosn.X = BtnPosn.X + (BtnIcon.Width / 2) + 4;
                            ActionBtn.SetAsAutoSize(BtnPosn);
                            ActionBtn.ClipToChart = true;

                            ActionHitBoxHighLightTimePeriodZoomTo ActionParams = new ActionHitBoxHighLightTimePeriodZoomTo();
                            ActionParams.TheTimePeriod = HighlightTimeperiods[i];
                            ActionBtn.ActionParams = ActionParams;

                            PlotHitBoxes.Add(ActionBtn);
                        }
                    }
                }
            }

            // Show Annotations
            if (_ShowAnnotations && GetAnnotations() != null && GetAnnotations().Count > 0)
            {
                // Only annotations inside the visible period are drawn. Item1 is the time, Item2
                // the short text and Item3 the full message, and each marker is placed halfway
                // down the chart.
                foreach (var ann in _Annotations)
                {
                    if (GetCurrentTimeperiod().Contains(ann.Item1))
                    {
                        int MarkerTimePosition = (int)MapDataPointXToChartX(ann.Item1);
                        int MarkerTimeTopPosition = ChartBounds.Top;
                        int MarkerTimeBottomPosition = ChartBounds.Top + ChartBounds.Height / 2;

                        var MyPlotAnnotation = new PlotAnnotation();
                        MyPlotAnnotation.Midpoint = new Point(MarkerTimePosition, MarkerTimeBottomPosition);
                        MyPlotAnnotation.DisplayString = ann.Item2;
                        MyPlotAnnotation.CompleteMessageString = ann.Item3;
                        MyPlotAnnotation.DisplayFont = this.ChartFont;
                        this.PlotAnnotationCache.Add(MyPlotAnnotation);
                    }
                }
            }

            // Add ancillary data
            if (this.ChartProject.AncillaryData.AnyData())
            {
                // The same break times are built again for the ancillary traces.
                var PotentialFileEntryBreakPoint = new List<double>();
                var AllFileMetaData2 = ChartProject.GetAllFileEntryMetaDataEntries();

                for (var i = 0; i < AllFileMetaData2.Count - 1; i++)
                {
                    if (!(AllFileMetaData2[i].Span == null) && !(AllFileMetaData2[i + 1].Span == null))
                    {
                        var temp = AllFileMetaData2[i].Span.EndTime + (AllFileMetaData2[i + 1].Span.StartTime - AllFileMetaData2[i].Span.EndTime) / 2;
                        PotentialFileEntryBreakPoint.Add(temp);
                    }
                }

                PotentialFileEntryBreakPoint.Sort();

                for (var i = 0; i < this.ChartProject.AncillaryData.Data.Count; i++)
                {
                    var currentList = ChartProject.AncillaryData.Data[i];
                    // Each ancillary list gets the colour at its index in indexcolors.
                    var CurrentPP = new PlotProperties(new Colour(ColourHelper.indexcolors[i]));

                    var data = currentList.GetData(this.MinX, this.MaxX);

                    // A new linear mapper is made per list, with the list's own value range on the
                    // ancillary bounds. It is made before the empty-data check, so after the loop
                    // it maps the last list.
                    this.AncillaryChartMapper = new ChartMapper(MinX, MaxX, currentList.GetValueStats().Min, currentList.GetValueStats().Max, ChartAxisType.Linear, this.AncillaryChartBounds, 0.0, 0.0);
                    if (data.Count == 0) continue;
                    {
                        var NumberOfPointsToPlot = data.Count;
                        // Thinning uses the main chart's width, not the ancillary bounds.
                        var PointsPerPixel = (int)Math.Ceiling(NumberOfPointsToPlot / (double)ChartBounds.Width);
                        if (PointsPerPixel < 1) PointsPerPixel = 1;

                        var ptA = data[0];
                        // Positions come from the ancillary mapper as integer Points.
                        var CurrentChartPoint = new Point(AncillaryChartMapper.MapXtoPxX(ptA.TimePoint), AncillaryChartMapper.MapYtoPxY(ptA.Reading.Number));
                        var MultiTracePoints = new List<List<PointF>>();
                        MultiTracePoints.Add(new List<PointF>());

                        var i2 = 0;
                        while (i2 < data.Count)
                        {
                            var ptB = data[i2];

                            var NewChartPt = new Point(AncillaryChartMapper.MapXtoPxX(ptB.TimePoint), AncillaryChartMapper.MapYtoPxY(ptB.Reading.Number));
                            if (this.ShowPointMarkers)
                            {
                                if (this.AncillaryChartBounds.Contains(Point.Round(NewChartPt)))
                                {
                                    var NewMarker = new PlotMarker(Point.Round(NewChartPt), ptB.Label);
                                    // CurrentPP is one object shared by every marker and trace of
                                    // this list, so settings made on it apply to all of them.
                                    NewMarker.Appearance = CurrentPP;
                                    NewMarker.Appearance.MarkerSize = (int)(5 * this.ResolutionFactor);
                                    NewMarker.Appearance.Marker = MarkerShape.Square;
                                    AncillaryPlotMarkerCache.Add(NewMarker);
                                }
                            }

                            var startTension = ptA.TimePoint;
                            var endTension = ptB.TimePoint;
                            // Crossing a break starts a new segment; otherwise a point is kept
                            // after moving at least 1 px.
                            if (i2 > 0 && CrossesChartBreak(startTension, endTension, PotentialFileEntryBreakPoint))
                            {
                                MultiTracePoints.Add(new List<PointF>());
                                MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                                ptA = ptB;
                                CurrentChartPoint = NewChartPt;
                            }
                            else if (i2 <= 0 || Math.Abs(CurrentChartPoint.X - NewChartPt.X) >= 1 || Math.Abs(CurrentChartPoint.Y - NewChartPt.Y) >= 1)
                            {
                                MultiTracePoints[MultiTracePoints.Count - 1].Add(NewChartPt);
                                ptA = ptB;
                                CurrentChartPoint = NewChartPt;
                            }

                            i2 = i2 + PointsPerPixel;
                        }

                        foreach (var set in MultiTracePoints)
                        {
                            if (set.Count > 1)
                            {
                                // Each segment with more than one point becomes a trace named
                                // after the list's label.
                                PlotTrace NewTrace = new PlotTrace(set, currentList.Label, null);
                                NewTrace.Appearance = CurrentPP;
                                NewTrace.Appearance.StrokeWidth = NewTrace.Appearance.StrokeWidth * this.LineWidth;

                                this.AncillaryPlotTraceCache.Add(NewTrace);
                            }
                        }
                    }
                }
            }

            // Zoom Reset
            if (!SuppressButtons && ManualZoomInEffect && AllowZoom)
            {
                // While a manual zoom is in effect, a "Reset Zoom" button appears at the top right
                // of the chart; clicking it calls ResetManualZoom.
                Image BtnIcon = LorsaNor_Icons_v1.ZoomCancel_24;
                PlotHitBox ActionBtn = new PlotHitBox(HitBoxAction.Generic, BtnIcon, "Reset Zoom", ChartFont);
                ActionBtn.SetAsAutoSize(new Point(ChartBounds.Right - BtnIcon.Width / 2 - 4, ChartBounds.Top + BtnIcon.Height / 2 + ActionBtn.Padding + 2));
                ActionBtn.SetColours(Color.DarkGray, Color.White, Color.Gray);

                ActionHitBoxActionParams ActionParams = new ActionHitBoxActionParams();
                ActionParams.GenericAction = delegate ()
                {
                    ResetManualZoom();
                };
                ActionBtn.ActionParams = ActionParams;
                ActionBtn.ClipToChart = true;

                this.PlotHitBoxes.Add(ActionBtn);
            }

            // Development builds add two toggles below the chart: drawing quality, and the Y axis
            // type.
            if (!SuppressButtons && LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
            {
                // GFX Preference Change Buttons - BEGIN
                string DrawingQualityString = "";

                // The label shows the current mode. Any smoothing mode other than these two leaves
                // it empty.
                switch (DrawingQuality)
                {
                    case Drawing2D.SmoothingMode.HighSpeed:
                        DrawingQualityString = "Speed";
                        break;
                    case Drawing2D.SmoothingMode.HighQuality:
                        DrawingQualityString = "Quality";
                        break;
                }

                PlotHitBox ChangeDrawingQuality = new PlotHitBox(HitBoxAction.Generic, null, DrawingQualityString, ChartFont);
                ChangeDrawingQuality.SetAsAutoSize(new Point(ChartBounds.Right - (int)(80 * this.ResolutionFactor), ChartBounds.Bottom + (int)(ChartPadding.Bottom * 0.66)));
                ChangeDrawingQuality.SetColours(Color.DarkGray, Color.LightGray, Color.Gray);

                ActionHitBoxActionParams ActionParams = new ActionHitBoxActionParams();
                ActionParams.GenericAction = delegate ()
                {
                    // Clicking sets the label to the other mode, then switches the mode and
                    // triggers an update. Any other mode leaves both unchanged.
                    switch (this.DrawingQuality)
                    {
                        case Drawing2D.SmoothingMode.HighSpeed:
                            DrawingQualityString = "Quality";
                            break;
                        case Drawing2D.SmoothingMode.HighQuality:
                            DrawingQualityString = "Speed";
                            break;
                    }

                    ChangeDrawingQuality.Text = DrawingQualityString;

                    switch (this.DrawingQuality)
                    {
                        case Drawing2D.SmoothingMode.HighSpeed:
                            this.SetDrawingQualityAndUpdate(Drawing2D.SmoothingMode.HighQuality);
                            break;
                        case Drawing2D.SmoothingMode.HighQuality:
                            this.SetDrawingQualityAndUpdate(Drawing2D.SmoothingMode.HighSpeed);
                            break;
                    }
                };
                ChangeDrawingQuality.ActionParams = ActionParams;

                PlotHitBoxes.Add(ChangeDrawingQuality);
                // GFX Preference Change Buttons - END

                PlotHitBox ChangeChartModel = new PlotHitBox(HitBoxAction.Generic, null, YAxisType.ToString(), ChartFont);
                // Clicking cycles the axis type from Linear to Log to SymLog and back to Linear.
                ChangeChartModel.SetAsAutoSize(new Point(ChartBounds.Right - (int)(150 * this.ResolutionFactor), ChartBounds.Bottom + (int)(ChartPadding.Bottom * 0.66)));
                ChangeChartModel.SetColours(Color.DarkGray, Color.LightGray, Color.Gray);

                var ChartModelParams = new ActionHitBoxActionParams();
                ChartModelParams.GenericAction = delegate ()
                {
                    switch (this.YAxisType)
                    {
                        case ChartAxisType.Linear:
                            this.SetChartYAxisTypeAndUpdate(ChartAxisType.Log);
                            break;
                        case ChartAxisType.Log:
                            this.SetChartYAxisTypeAndUpdate(ChartAxisType.SymLog);
                            break;
                        case ChartAxisType.SymLog:
                            this.SetChartYAxisTypeAndUpdate(ChartAxisType.Linear);
                            break;
                    }
                };

                ChangeChartModel.ActionParams = ChartModelParams;
                PlotHitBoxes.Add(ChangeChartModel);
            }

            // Stops timing once every element has been built.
            Timer.Stop();

            var X = Timer.ElapsedMilliseconds;

            // Listeners are told only after all caches are complete, and the redraw, when asked
            // for, comes last.
            OnPlotElementsChanged();
            if (Render) this.DemandRedraw();
        }

        #endregion
    }
}
