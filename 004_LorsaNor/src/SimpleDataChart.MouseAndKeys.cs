/*
 * Handles the chart's mouse and keyboard input and turns it into view changes and project edits.
 * Each mouse move records the pointer position, finds the hit-box and annotation under it,
 * advances whatever dragging action is in effect, picks the cursor shape, and collects every
 * visual change into one redraw request at the end. Clicks hand the first hit-box under the
 * pointer to a per-action handler that edits backgrounds, calibrations or highlight periods, and
 * double-clicks place laser times. Key presses apply a temporary zoom or end a drag, and leaving
 * the control resets the shared pointer and drag state that the move handler relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using LADRlib.MathLib;
using LADRlib.Data;
using LADRlib.Background;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Calibration;
using LorsaNor.Helpers;
using LADRlib.LogBook;

namespace LorsaNor
{
    public partial class SimpleDataChart : UserControl
    {
        /// <summary>
        /// Runs on every pointer move. Apart from the early returns, the dragging cases and the
        /// highlight, annotation and cursor work all feed the ReDraw flag, so at most one redraw is
        /// requested per event.
        /// </summary>
        private void SimpleDataChart_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bool ReDraw = false;
            bool JustGotMouseMove = (CurrentMousePosition == Point.Empty);
            // The deltas are taken before CurrentMousePosition is overwritten, so they measure
            // from the previous move to this one. Example: if the previous X maps to 10.0 and e.X
            // maps to 10.5, DataXDelta is 0.5.
            double DataXDelta = MapChartXToDataPointX(e.X) - MapChartXToDataPointX(CurrentMousePosition.X);	//Panning amount
            double DataYDelta = MapChartYToDataPointY(e.Y) - MapChartYToDataPointY(CurrentMousePosition.Y);	//Panning amount
            // This offset is measured from the drag's starting point, not from the previous move,
            // so it holds the whole distance dragged so far.
            double DataXDeltaFromDraggingStart = MapChartXToDataPointX(e.X) - MapChartXToDataPointX(DraggingActionStart.X);
            // The position is not stored on this early return, so a Point.Empty position stays
            // marked as the first move.
            if (!AnythingToShow()) { return; }

            // Point.Empty doubles as the marker for no recorded position, so the next event
            // computes deltas from here.
            CurrentMousePosition = e.Location;
            // The deltas above were measured from Point.Empty, that is pixel (0,0), so using them
            // here would jump the view.
            if(JustGotMouseMove) { return; }     //First mouse-move event doesn't have the previous mouse-move position!

            //Keep track of the hit-box under the cursor since they can be partially transparent and overlap... and whatnot.

            this.Focus();

            // The list is rebuilt on each move, so hit-boxes added to the overlay since the last
            // event are included.
            List<PlotHitBox> TestList = GetHitBoxTestList();
            
            bool AutoHideStateChgDetected = false;
            // The hover before this move is kept so that trace highlighting runs only when the
            // hovered hit-box actually changes.
            PlotHitBox PreMouseMoveHitbox = InAHitBoxBox;
            InAHitBoxBox = null;
            foreach (PlotHitBox p in TestList)
            {
                // No break: when several boxes contain the pointer, the last one in the test list
                // wins, which is the opposite end of the list from the one the click handler acts
                // on.
                if (p.HitBox.Contains(this.CurrentMousePosition))
                {
                    InAHitBoxBox = p;
                }

                //Also determine if we need to rehide or unhide any hit-boxes because we're in an unhide-trigger zone.
                if (p.AutoHide)
                {
                    // Compares the stored in-range state with the current one, so a redraw is
                    // requested only when the pointer crosses an auto-hide zone edge, not on every
                    // move inside it.
                    if (p.AutoHidePreviousState != p.PointWithinAutoHideRange(CurrentMousePosition))
                    {
                        AutoHideStateChgDetected = true;
                    }
                    // Stores the new state so the next move compares against it.
                    p.AutoHidePreviousState = p.PointWithinAutoHideRange(CurrentMousePosition);
                }
            }

            //We may only drag a few of the display elements.  Process dragging effects here:
            switch (CurrentDraggingAction)
            {
                // The selection rectangle is drawn from the current pointer position, so the chart
                // only needs repainting here.
                case ChartDraggingAction.SelectingZoomArea:
                    ReDraw = true;
                    break;
                // Moves the aerosol arrival time to the pointer's X data position on every move
                // while the drag lasts.
                case ChartDraggingAction.DraggingLaserAerosolTime:
                    {
                        //Update where the aerosol start is
                        double NewAerosolTime = MapChartXToDataPointX(e.X);

                        // The stored time is looked up by its previous value, so
                        // DraggingLaserAerosolStartTime must always hold the value currently saved
                        // in the project.
                        ChartProject.LaserTimes.UpdateAerosolArrivalTime(DraggingLaserAerosolStartTime, NewAerosolTime);

                        //Is there a need to update the stable signal time?
                        bool UseFixedRiseTime = ChartProject.Options.GetOption("LaserTimes.001.UseFixedRiseTime").BooleanValue;
                        // The fixed rise time is applied only when the current time period lies in
                        // a logbook sample, because the stable signal time is looked up by that
                        // sample's span.
                        LogBookEntry sE = ChartProject.LogBookLedger.GetContainingSample(this.GetCurrentTimeperiod());
                        // Example: with a fixed rise time of 3.5 and the aerosol time dragged to
                        // 12.0, the stable signal time becomes 15.5, or is added at 15.5 if the
                        // sample had none.
                        if (UseFixedRiseTime && sE != null)
                        {
                            double fixedRiseTimeDuration = ChartProject.Options.GetOption("LaserTimes.001.FixedRiseTime").DoubleValue;
                            double? StableSignalTime = ChartProject.LaserTimes.GetStableSignalTime(sE.SampleSpan);
                            if (StableSignalTime != null)
                            {
                                ChartProject.LaserTimes.UpdateStableSignalTime(StableSignalTime, NewAerosolTime + fixedRiseTimeDuration);
                            }
                            else
                            {
                                ChartProject.LaserTimes.AddStableSignalTime(NewAerosolTime + fixedRiseTimeDuration);
                            }
                        }

                        // Keeps the tracked value equal to the stored one for the next move's
                        // update lookup.
                        DraggingLaserAerosolStartTime = NewAerosolTime;
                        CreatePlotCaches(true);
                    }
                    return;                     //Things get really confused after forcing a redraw/cache rebuild.  We must get out and re-do mouse detection for new cache/plothitboxes
                // Same value-tracking pattern as the aerosol drag, but it never adjusts the
                // aerosol time.
                case ChartDraggingAction.DraggingLaserStableSignalTime:
                    {
                        //Update where the stable signal time is
                        double NewStableSignalTime = MapChartXToDataPointX(e.X);

                        // The old value locates the stored time, so the field below must follow
                        // each update.
                        ChartProject.LaserTimes.UpdateStableSignalTime(DraggingLaserStableSignalTime, NewStableSignalTime);

                        DraggingLaserStableSignalTime = NewStableSignalTime;
                        CreatePlotCaches(true);
                    }
                    return;
                // Returns without reaching the cursor, hit-box highlight and annotation code; the
                // SetZoomByRange calls handle the view change themselves.
                case ChartDraggingAction.Panning:
                    if(_ManualZoomInEffect)
                    {
                        // Panning subtracts the delta so the content follows the mouse. X and Y
                        // move by the mouse delta: a rightward move of 0.5 data units lowers MinX
                        // and MaxX by 0.5. Y pans only while a manual zoom is in effect.
                        SetZoomByRangeY(MinY - DataYDelta,MaxY - DataYDelta, true);
                    }
                    // X always pans, whatever the manual zoom state.
                    SetZoomByRangeX( MinX - DataXDelta, MaxX - DataXDelta);
                    return;
                // When the field is null or the pointer lies outside the project's time range, the
                // case breaks and falls through to cursor handling instead of returning.
                case ChartDraggingAction.DraggingBackgroundBoundary:
                    if (DraggingBackgroundBoundary != null)
                    {
                        double DraggingPosition = MapChartXToDataPointX(CurrentMousePosition.X);
                        // Boundaries can't be dragged before the first or after the last recorded
                        // timepoint.
                        if (DraggingPosition >= ChartProject.ProjectData.MinimumTimepoint &&
                            DraggingPosition <= ChartProject.ProjectData.MaximumTimepoint)      //Range check
                        {
                            // The shift gets the sample time periods, so the project code can take
                            // sample layout into account; a null result means no boundary was
                            // moved.
                            BackgroundBoundary BGB = ChartProject.Backgrounds.ShiftBackgroundBoundary(DraggingBackgroundBoundary.BackgroundToLeft, DraggingBackgroundBoundary.TimePeriodToLeft,
                                                                                            DraggingBackgroundBoundary.BackgroundToRight, DraggingBackgroundBoundary.TimePeriodToRight,
                                                                                            DraggingPosition, 
                                                                                            ChartProject.LogBookLedger.GetSampleTimePeriods());
                            if (BGB != null)
                            {
                                // Only the left background's mass is reported as changed, so both
                                // backgrounds next to a boundary are taken to share one mass.
                                ChartProject.BackgroundsForMassChanged(DraggingBackgroundBoundary.BackgroundToLeft.Mass);
                                // The returned boundary replaces the dragged one so the next move
                                // shifts the boundary as it now stands.
                                DraggingBackgroundBoundary = BGB;
                                this.OnWasEdited(SimpleDataChartWasEditedUserAction.BackgroundBoundaryDragged);
                            }
                            // Returns even when the shift gave null, so an in-range drag never
                            // reaches the cursor or highlight code.
                            return;
                        }
                    }
                    break;
                // Same flow as the background boundary drag, but no mass-change notice is raised.
                case ChartDraggingAction.DraggingCalibrationBoundary:
                    if (DraggingCalibrationBoundary != null)
                    {
                        double DraggingPosition = MapChartXToDataPointX(CurrentMousePosition.X);
                        if (DraggingPosition >= ChartProject.ProjectData.MinimumTimepoint &&
                            DraggingPosition <= ChartProject.ProjectData.MaximumTimepoint)      //Range check
                        {
                            CalibrationBoundary CB = ChartProject.Calibrations.ShiftCalibrationBoundary(DraggingCalibrationBoundary.CalibrationToLeft, DraggingCalibrationBoundary.TimePeriodToLeft,
                                                                                            DraggingCalibrationBoundary.CalibrationToRight, DraggingCalibrationBoundary.TimePeriodToRight,
                                                                                            DraggingPosition,
                                                                                            ChartProject.LogBookLedger.GetSampleTimePeriods());
                            if (CB != null)
                            {
                                DraggingCalibrationBoundary = CB;
                                this.OnWasEdited(SimpleDataChartWasEditedUserAction.CalibrationBoundaryDragged);
                            }
                            return;
                        }
                    }
                    break;
                // Drags one edge of a highlight period; the other edge keeps its stored value.
                case ChartDraggingAction.ResizingHighlightTimeperiod:
                    if (TimeperiodEdit != null)
                    {
                        TimePeriod edit=null;
                        switch (TimeperiodEdit.Editing)
                        {
                            case HighlightTimeperiodEditTime.StartTime:
                                edit = new TimePeriod(MapChartXToDataPointX(CurrentMousePosition.X), TimeperiodEdit.TimeperiodToEdit.EndTime);
                                break;
                            case HighlightTimeperiodEditTime.EndTime:
                                edit = new TimePeriod(TimeperiodEdit.TimeperiodToEdit.StartTime, MapChartXToDataPointX(CurrentMousePosition.X));
                                break;
                        }

                        // Any overlap with a different highlight period rejects this move and
                        // leaves the stored period as it was; the period being edited is skipped
                        // by its index.
                        if (!AllowEditedHighlightTimeperiodsToOverlap)
                        {
                            for (int l = 0; l < HighlightTimeperiods.Count; l++)
                            {
                                if (l != TimeperiodEdit.TimePeriodIndex && edit.Intersects(HighlightTimeperiods[l]))
                                {
                                    return;     //Can't overlap another highlight timeperiod, and don't update the editing timeperiod
                                }
                            }
                        }

                        // The allowed-period rule applies only when the allowed list is non-empty;
                        // a null or empty list accepts any edit.
                        if (this.AllowedHighlightTimeperiods != null && this.AllowedHighlightTimeperiods.Count > 0 && !this.IsTimeperiodAnAllowedHighlightTimeperiods(edit))
                        {
                            return; //don't update the highlight timeperiod
                        }

                        // The checks above run on the edit as built; it is ordered only just
                        // before it is stored.
                        edit.AutoOrder();
                        // TimePeriodIndex picks the slot to overwrite, so it must still point at
                        // the edited entry.
                        HighlightTimeperiods[TimeperiodEdit.TimePeriodIndex] = edit;
                        // Invalidate is used here instead of the ReDraw flag, and the case then
                        // continues into cursor handling.
                        this.Invalidate();
                    } 
                break;
                // Normalizes the drag rectangle so its width and height are never negative.
                // Example: a start of (100,50) and a pointer at (60,80) give X 60, width 40, Y 50,
                // height 30.
                case ChartDraggingAction.SelectingTimePeriods:
                    //Get "sorted" drag coordinats
                    int SelectedRegionXMin = DraggingActionStart.X;
                    int SelectedRegionYMin = DraggingActionStart.Y;
                    int RelatedRegionXSize;
                    int RelatedRegionYSize;
                    if (e.X < SelectedRegionXMin)
                    {
                        //LessThan
                        RelatedRegionXSize = SelectedRegionXMin - e.X;
                        SelectedRegionXMin = e.X;
                    }
                    else
                    {
                        //GreaterThan
                        RelatedRegionXSize = e.X - SelectedRegionXMin;
                    }
                    if (e.Y < SelectedRegionYMin)
                    {
                        //LessThan
                        RelatedRegionYSize = SelectedRegionYMin - e.Y;
                        SelectedRegionYMin = e.Y;
                    }
                    else
                    {
                        //GreaterThan
                        RelatedRegionYSize = e.Y - SelectedRegionYMin;
                    }

                    //Mouse coordinates to Data Chart coordinates
                    Rectangle SelectedRegion = new Rectangle(SelectedRegionXMin, SelectedRegionYMin, RelatedRegionXSize, RelatedRegionYSize);
                    // Left and Right map directly to data X, so the smaller pixel gives the
                    // smaller time.
                    double CurrentXMin = MapChartXToDataPointX(SelectedRegion.Left);
                    double CurrentXMax = MapChartXToDataPointX(SelectedRegion.Right);
                    double CurrentYMin = MapChartYToDataPointY(SelectedRegion.Top);               //Backwards on the Y axis relative to GDI
                    double CurrentYMax = MapChartYToDataPointY(SelectedRegion.Bottom);

                    // The Bottom-mapped Y value is passed before the Top-mapped one because screen
                    // Y grows downward while data Y grows upward.
                    CurrentSelection = new LADRlib.Data.SelectionRange(CurrentXMin, CurrentXMax, CurrentYMax, CurrentYMin);
                    ReDraw = true;
                    break;
                case ChartDraggingAction.GlobalDrag:
                    // The total offset since the drag began is applied to a snapshot, so the
                    // result depends only on where the pointer is now and small per-move deltas do
                    // not pile up.
                    ApplyGlobalDragSnapshot(DataXDeltaFromDraggingStart);
                    ReDraw = true;
                    break;
            }

            //Selection to show.
            bool MouseInHitBox = (InAHitBoxBox != null);
            // The first match in this chain sets the cursor, so highlight period edges take
            // priority over background, calibration and laser time edges, and all of these over
            // the cross and hand cursors. Hovering a hit-box always skips the resize cursors.
            if (!MouseInHitBox && this._ShowHighlightTimeperiods && this.CanEditHighlightTimeperiods && MouseNearHighlightTimeperiodBoundary(this.CurrentMousePosition))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (!MouseInHitBox && this.ChartFunction == ChartFunction.AssessBackgrounds && MouseNearBackgroundBoundary(this.CurrentMousePosition))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (!MouseInHitBox && this.ChartFunction == ChartFunction.AssessCalibrations && MouseNearCalibrationBoundary(this.CurrentMousePosition))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (!MouseInHitBox && this.CanEditLaserTimes && this.ShowLaserTimes && (MouseNearAerosolTime(this.CurrentMousePosition) || MouseNearStableSignalTime(this.CurrentMousePosition)))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (!MouseInHitBox && (this.CurrentDraggingAction == ChartDraggingAction.ResizingHighlightTimeperiod ||
                    this.CurrentDraggingAction == ChartDraggingAction.DraggingBackgroundBoundary))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (ShowCursor)
            {
                Cursor = Cursors.Cross;
            }
            else if (this.CurrentKeys == Keys.Space)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }


            //Was the hit-box change detected above only the "current" hit-box, or did the state
            //actually change?
            if (InAHitBoxBox != PreMouseMoveHitbox)
            {
                //Make it so that the mouse position is being monitored for highlight points.  In the case of
                //the mass highlighter hit-box, highlight all the points in the associated trace.
                foreach(PlotHitBox p in TestList)
                {
                    // Only mass highlight hit-boxes take part; every one of them is visited, so
                    // the trace the pointer left is restored in the same pass that highlights the
                    // new one.
                    if (p.TargetAction == HitBoxAction.Background_MassHiLight)
                    {
                        ActionHitBoxBackgroundMassHiLight hl = p.ActionParams as ActionHitBoxBackgroundMassHiLight;
                        if (hl.RelatedTrace.IsHighlightedTrace)
                        { continue; }    //Don't do this if the related trace happens to be highlighted already for some other reason.

                        if (p.HitBox.Contains(CurrentMousePosition))
                        {
                            //MouseIsOver
                            if (hl.OriginalAppearance == null)
                            {
                                hl.OriginalAppearance = hl.RelatedTrace.Appearance.Clone();
                            }
                            // Example: with LineWidth 2 the hovered trace is drawn with stroke
                            // width 6.
                            hl.RelatedTrace.Appearance.StrokeWidth = 3 * this.LineWidth;

                            //Try to bring this trace to the front
                            this.PlotTraceCache.Remove(hl.RelatedTrace);
                            this.PlotTraceCache.Add(hl.RelatedTrace);

                            //Bring highlight traces to the front if they happen to be highlight traces.  It is possible to get a highlight trace by default when the a MassHiLighttrace is
                            //No longer highlighted and is brought to the front of the cache.
                            List<PlotTrace> movedToFront = new List<PlotTrace>();
                            // Walking backward with RemoveAt keeps the indexes valid, and
                            // Insert(0) keeps the highlighted traces in their original order.
                            // Example: [A,H1,B,H2,C] becomes [A,B,C,H1,H2].
                            for (int l = PlotTraceCache.Count - 1; l >= 0; l--)
                            {
                                if (PlotTraceCache[l].IsHighlightedTrace)
                                {
                                    PlotTrace hiMe = PlotTraceCache[l];
                                    this.PlotTraceCache.RemoveAt(l);
                                    movedToFront.Insert(0, hiMe);
                                }
                            }
                            this.PlotTraceCache.AddRange(movedToFront);
                        }
                        else if (hl.OriginalAppearance != null)
                        {
                            //MouseHasLeft
                            hl.RelatedTrace.Appearance = hl.OriginalAppearance.Clone();
                        }
                    }
                }
                ReDraw = true;
            }

            //Redraw chart if we need to re-hide or unhide something.
            if (AutoHideStateChgDetected)
            {
                ReDraw = true;
            }

            //Cursor display
            if (ShowCursor == true)
            {
                ReDraw = true;
            }

            //Notice when the mouse is in or out of a point, and if so, change the graph to indicate that point's selection.
            //This is here because we need the hit-box information from a test CacheRedraw operation to run earlier.
            //Figure out which point we might highlight
            PlotAnnotation PreviousInA = InAPlotAnnotation;
            InAPlotAnnotation = null;
            foreach (PlotAnnotation p in PlotAnnotationCache)
            {
                // No break: when annotations overlap, the last one in the cache wins.
                if (p.HitBox.Contains(CurrentMousePosition))
                {
                    InAPlotAnnotation = p;
                }
            }

            //Highlight only the one point (or if we're not "in" one point, highlight none)
            if (PreviousInA != InAPlotAnnotation)
            {
                bool ShowingExpandedPlotAnnotation = false;
                bool Changed = false;
                // Expands only the hovered annotation and collapses every other one, marking a
                // change only where IsExpanded actually flips.
                foreach (PlotAnnotation p in PlotAnnotationCache)
                {
                    bool ChangeNow = (p == InAPlotAnnotation);
                    if (ChangeNow != p.IsExpanded)
                    {
                        p.IsExpanded = ChangeNow;
                        Changed = true;
                    }
                    if (ChangeNow)
                    {
                        ShowingExpandedPlotAnnotation = true;
                    }
                }
                if (Changed == true)
                {
                    ReDraw = true;
                }

                if (ShowingExpandedPlotAnnotation)
                {
                    // The pointer is hidden while an annotation is expanded;
                    // ClearAllInterationValues shows it again when the pointer leaves.
                    Cursor.Hide();
                }
                else
                {
                    Cursor.Show();
                }
            }
            if (ReDraw == true)
            {
                 RequestRedraw();
            }
        }

        /// <summary>
        /// The wheel only ever changes the top of the Y range and does nothing when the mode is
        /// OnlyX.
        /// </summary>
        private void SimpleDataChart_MouseWheel(Object sender, MouseEventArgs e)
        {
            if(!AnythingToShow())
            { return; }

            if (ScrollWheelZoomingMode == ChartZoomingMode.Both ||
                ScrollWheelZoomingMode == ChartZoomingMode.OnlyY)
            {
                // Scales with MaxY. Example: with Delta 120 and MaxY 1000, NewRange is 150 and
                // MaxY becomes 1150; turning the other way gives -150 and MaxY 850.
                double NewRange = MaxY * ((double)e.Delta / 800);
                SetZoomByRangeY(MinY, MaxY + NewRange, false);	//Do Mouse scroll wheel last

            }
        }

        /// <summary>
        /// For the current moment in time, returns the <see cref="PlotHitBox"/>s from <see cref="PlotHitBoxes"/> and <see cref="PlotOverlay"/>
        /// in proper appliccation order, with the last element in the list representing the hit-box that would be activated when a user clicks the mouse.
        /// </summary>
        private List<PlotHitBox> GetHitBoxTestList()
        {
            // Copies the list, so the Reverse below never reorders PlotHitBoxes itself.
            List<PlotHitBox> AppliedList = new List<PlotHitBox>(this.PlotHitBoxes);
            foreach(PlotElement e in PlotOverlay)
            {
                if(e is PlotHitBox)
                {
                    AppliedList.Add((PlotHitBox) e);
                }
            }
            // After reversing, overlay hit-boxes come before PlotHitBoxes, and the last one added
            // to either comes first.
            AppliedList.Reverse();
            return AppliedList;
        }

        /// <summary>
        /// Acts on the first hit-box in the test list that contains the click, which puts the
        /// newest overlay hit-boxes ahead of the rest.
        /// </summary>
        private void SimpleDataChart_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(!AnythingToShow())
            { return; }

            // While a sub-plot is open, any click only closes it and is not passed to the
            // hit-boxes.
            if (this.CurrentSubPlot != null)
            {
                CurrentSubPlot = null;
                RequestRedraw();
                return;
            }

            List<PlotHitBox> TestList = GetHitBoxTestList();
            for(int l=0; l < TestList.Count; l++)
            {
                if(TestList[l].Contains(e.Location))
                {
                    //Parse and deal with this hit-box.
                    switch(TestList[l].TargetAction)
                    {
                        case HitBoxAction.Generic:
                            // A generic hit-box with no parameters or no delegate does nothing
                            // when clicked.
                            if(TestList[l].ActionParams == null)
                            { break; }
                            if(TestList[l].ActionParams.GenericAction == null)
                            { break; }
                            TestList[l].ActionParams.GenericAction();
                            break;
                        // A left click toggles a time period in or out of a background's
                        // integration periods, and a right click opens a sub-plot for that period.
                        case HitBoxAction.Background_ToggleWorkingTimeperiod:
                            if(e.Button == MouseButtons.Left)
                            {
                                ActionHitBoxToggleTimeperiod htbgr = TestList[l].ActionParams as ActionHitBoxToggleTimeperiod;
                                LADRlib.Background.BackgroundObject BGR = null;
                                // The chart's single current background takes precedence; if there
                                // is none, the first background in the list that is valid for the
                                // clicked period is used.
                                if (this.CurrentBackground != null)
                                {
                                    BGR = this.CurrentBackground;
                                }
                                else if (this.CurrentBackgrounds.Count > 0)
                                {
                                    foreach(LADRlib.Background.BackgroundObject b in this.CurrentBackgrounds)
                                    {
                                        if(b.TimeValidity.ValidForTimePeriod(htbgr.TheTimePeriod))
                                        {
                                            BGR = b;
                                            break;
                                        }
                                    }
                                }

                                if (BGR == null)
                                { break; }

                                if (BGR.AllowTimeperiodSelection == false)
                                {
                                    break;
                                }
                                // A background keeps at least one integration period: the click is
                                // refused when the clicked period is the only one left.
                                if (BGR.IntegrationPeriods.Count == 1 && BGR.IntegrationPeriods[0].Equals(htbgr.TheTimePeriod))
                                {
                                    break;	//Don't permit the last time-period to be toggled
                                }

                                // The toggle is keyed by the visible mass instead of the chosen
                                // background object, then the change is announced for that mass
                                // and the chart objects are refreshed.
                                ChartProject.Backgrounds.ToggleTimeperiod(this.MassPlottingParams().VisibleMass, htbgr.TheTimePeriod);
                                ChartProject.BackgroundsForMassChanged(this.MassPlottingParams().VisibleMass);
                                this.UpdateObjects(SimpleDataChartWasEditedUserAction.BackgroundTimeperiodToggled);
                                break;
                            }
                            else if(e.Button == MouseButtons.Right)
                            {
                                // The sub-plot is built once and cached on the hit-box, so later
                                // right clicks reuse it.
                                if (TestList[l].CachedSubPlot == null)
                                {
                                    //Sub-plot
                                    TestList[l].CachedSubPlot = new PlotSubPlot();
                                    // The sub-plot is sized from the hit-box recorded by the last
                                    // mouse move, not from TestList[l].
                                    TestList[l].CachedSubPlot.DetermineSize(this.InAHitBoxBox.HitBox, this.ChartBounds);
                                    TestList[l].CachedSubPlot.SetUp(this, TestList[l].SubPlotTimePeriod, TestList[l].SubPlotMasses, TestList[l].SubPlotISes);
                                }
                                CurrentSubPlot = TestList[l].CachedSubPlot;
                                RequestRedraw();
                            }
                            break;
                        case HitBoxAction.Background_TimeSplit:
                            // The split gets the sample time periods as well as the split point,
                            // then the background's mass is marked as changed.
                            ActionHitBoxSplitBackgroundParams BGP = TestList[l].ActionParams as ActionHitBoxSplitBackgroundParams;
                            ChartProject.Backgrounds.TimeSplitBackground(BGP.TargetBackgroundObject, BGP.TargetSplitPoint, ChartProject.LogBookLedger.GetSampleTimePeriods());
                            ChartProject.BackgroundsForMassChanged(BGP.TargetBackgroundObject.Mass);
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.BackgroundSplit);
                            break;
                        case HitBoxAction.Calibration_TimeSplit:
                            ActionHitBoxSplitCalibrationParams CALP = TestList[l].ActionParams as ActionHitBoxSplitCalibrationParams;
                            // Unlike the background split, this call gets no sample time periods
                            // and no mass-change notice follows.
                            ChartProject.Calibrations.TimeSplitCalibration(CALP.TargetCalibrationObject, CALP.TargetSplitPoint);
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.CalibrationSplit);
                            break;
                        case HitBoxAction.Background_Merge:
                            ActionHitBoxMergeBackgroundParams BGM = TestList[l].ActionParams as ActionHitBoxMergeBackgroundParams;
                            // The mass change is reported using the first merged background's
                            // mass.
                            ChartProject.Backgrounds.MergeBackgrounds(BGM.MergeBG1, BGM.MergeBG2);
                            ChartProject.BackgroundsForMassChanged(BGM.MergeBG1.Mass);
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.BackgroundMerge);
                            break;
                        case HitBoxAction.Calibration_Merge:
                            ActionHitBoxMergeCalibrationParams CALM = TestList[l].ActionParams as ActionHitBoxMergeCalibrationParams;
                            ChartProject.Calibrations.MergeCalibrations(CALM.MergeCal1, CALM.MergeCal2);
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.CalibrationMerge);
                            break;
                        case HitBoxAction.Background_MassHiLight:
                            ActionHitBoxBackgroundMassHiLight BMHL = TestList[l].ActionParams as ActionHitBoxBackgroundMassHiLight;
                            // Both mass highlight actions make the chart highlight only the given
                            // mass, then raise the masses-highlighted notice.
                            MassPlottingParams().HiLightOneMass(BMHL.HiLightMass);
                            OnNewMassesHighLighted();
                            break;
                        case HitBoxAction.Calibration_MassHiLight:
                            ActionHitBoxCalibrationMassHiLight CMHL = TestList[l].ActionParams as ActionHitBoxCalibrationMassHiLight;
                            MassPlottingParams().HiLightOneMass(CMHL.HiLightMass);
                            OnNewMassesHighLighted();
                            break;
                        // Same selection and guard rules as the background toggle, but the toggle
                        // is keyed by CurrentQS and the calibration's mass ratio key.
                        case HitBoxAction.Calibration_ToggleWorkingTimeperiod:
                            ActionHitBoxToggleTimeperiod htcal = TestList[l].ActionParams as ActionHitBoxToggleTimeperiod;
                            LADRlib.Calibration.CalibrationObject CAL = null;
                            if (this.CurrentCalibration != null)
                            {
                                CAL = this.CurrentCalibration;
                            }
                            else if(this.CurrentCalibrations.Count > 0)
                            {
                                foreach(CalibrationObject c in this.CurrentCalibrations)
                                {
                                    if(c.TimeValidity.ValidForTimePeriod(htcal.TheTimePeriod))
                                    {
                                        CAL = c;
                                        break; 
                                    }
                                }
                            }

                            
                            if (CAL == null)
                            { break; }

                            if (CAL.AllowTimeperiodSelection == false)
                            {
                                break;
                            }
                            if (CAL.IntegrationPeriods.Count == 1 && CAL.IntegrationPeriods[0].Equals(htcal.TheTimePeriod))
                            {
                                break;	//Don't permit the last time-period to be toggled
                            }

                            
                            ChartProject.Calibrations.ToggleTimeperiod(CurrentQS, CAL.GetMassRatioKey(), htcal.TheTimePeriod);
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.CalibrationTimeperiodToggled);
                            break;
                        case HitBoxAction.Background_ChangeOrder:
                            ActionHitBoxBackgroundPolyOrderParams boctat = TestList[l].ActionParams as ActionHitBoxBackgroundPolyOrderParams;
                            LADRlib.Background.BackgroundComputationType BGinit = boctat.BGObject.CompType;
                            // The polynomial order stays between 0 and 8: at 8, Increase leaves it
                            // at 8, and at 0, Decrease leaves it at 0.
                            int Order = LADRlib.Background.CalCompTypeHelper.ToOrder(boctat.BGObject.CompType);
                            switch (boctat.Action)
                            {
                                case PolyOrderChange.Increase:
                                    Order += 1;
                                    if(Order > 8)
                                    {
                                        Order = 8;
                                    }
                                    break;
                                case PolyOrderChange.Decrease:
                                    Order -= 1;
                                    if (Order < 0)
                                    {
                                        Order = 0;
                                    }
                                    break;
                            }

                            boctat.BGObject.CompType = LADRlib.Background.CalCompTypeHelper.ToCompType(Order);
                            // The name is changed only when the clamped order really changed the
                            // computation type.
                            if (BGinit != boctat.BGObject.CompType)
                            {
                                // The rename swaps the old type text in the unique name for the
                                // new text.
                                string before = LADRlib.Background.CalCompTypeHelper.ToString(BGinit);
                                string after = LADRlib.Background.CalCompTypeHelper.ToString(boctat.BGObject.CompType);
                                // Example: if the old type's text is "P1" and the new one is "P2",
                                // a name containing "P1" gets "P2" in its place; a name without
                                // the old text comes back unchanged.
                                string newStr = boctat.BGObject.UniqueName.Replace(before, after);

                                ChartProject.Backgrounds.UpdateName(boctat.BGObject.UniqueName, newStr);
                            }

                            // The cache is cleared whether or not the type changed.
                            boctat.BGObject.ClearCache();
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.BackgroundOrderChanged);
                            break;
                        case HitBoxAction.Calibration_ChangeOrder:
                            ActionHitBoxCalibrationPolyOrderParams calOC = TestList[l].ActionParams as ActionHitBoxCalibrationPolyOrderParams;
                            // Same clamp to 0 through 8 as the background case.
                            int Order2 = LADRlib.Calibration.CalCompTypeHelper.ToOrder(calOC.CalObj.CompType);
                            switch (calOC.Action)
                            {
                                case PolyOrderChange.Increase:
                                    Order2 += 1;
                                    if (Order2 > 8)
                                    {
                                        Order2 = 8;
                                    }
                                    break;
                                case PolyOrderChange.Decrease:
                                    Order2 -= 1;
                                    if (Order2 < 0)
                                    {
                                        Order2 = 0;
                                    }
                                    break;
                            }

                            calOC.CalObj.CompType = LADRlib.Calibration.CalCompTypeHelper.ToCompType(Order2);
                            // Unlike the background case, the name is reset through SetName on
                            // every click, even when the clamp left the type unchanged.
                            ChartProject.Calibrations.SetName(calOC.CalObj, "");
                            calOC.CalObj.ClearCache();
                            this.UpdateObjects(SimpleDataChartWasEditedUserAction.CalibrationOrderChanged);
                            break;
                        case HitBoxAction.HighLightTimePeriod_Delete:
                            ActionHitBoxHighLightTimePeriodDelete ahhltpd = TestList[l].ActionParams as ActionHitBoxHighLightTimePeriodDelete;
                            // The period is not removed from HighlightTimeperiods here;
                            // subscribers get the whole list, the deleted period as the old value
                            // and null as the new value.
                            LorsaNor.Helpers.GUIEvents.HighlightTimeperiodChangedEventArgs ahhltpdArgs = new LorsaNor.Helpers.GUIEvents.HighlightTimeperiodChangedEventArgs(HighlightTimeperiods, LorsaNor.Helpers.GUIEvents.TimeperiodAction.Deleting);

                            ahhltpdArgs.NewTimeperiodValue = null;
                            ahhltpdArgs.OldTimeperiodValue = ahhltpd.TheTimePeriod;

                            //Notify the HighlightTimeperiodChanged event subscribers than we're editing.
                            OnHighlightTimeperiodChanged(ahhltpdArgs);
                            RequestRedraw();
                            break;
                        case HitBoxAction.HighLightTimePeriod_ZoomToTime:
                            ActionHitBoxHighLightTimePeriodZoomTo OChtp = TestList[l].ActionParams as ActionHitBoxHighLightTimePeriodZoomTo;
                            // Zooming to a highlight period is ignored while a manual zoom is
                            // already in effect.
                            if (this._ManualZoomInEffect == true)
                            {
                                break;
                            }
                            // The period is converted back to pixels so it can go through the same
                            // path as a mouse-drawn zoom box, covering the full current Y range;
                            // the int casts truncate fractions of a pixel.
                            SetManualZoomWithMouse((int)(MapDataPointXToChartX(OChtp.TheTimePeriod.StartTime)), (int)(MapDataPointXToChartX(OChtp.TheTimePeriod.EndTime)), (int)(MapDataPointYToChartY(MinY)), (int)(MapDataPointYToChartY(MaxY)));
                            break;
                        
                    }
                    return;     //Only the first hit-box under the mouse is acted upon
                }
            }
        }


        private void SimpleDataChart_MouseDoubleClick(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only events with exactly two clicks are handled.
            if(e.Clicks != 2)
            { return; }

            //It turns out that the first mouse click is always recognized properly, but the second one won't get captured by Mousedown and MouseUp events right away.  Typical MouseClick events will not trigger either.
            
            if(e.Button != MouseButtons.Left)
            { return; }

            // Laser times are placed only in the AddLaserTimes double-click mode, and only for the
            // sample containing the current time period.
            if (CurrentDoubleClickAction == DoubleClickAction.AddLaserTimes)
            {
                double ClickTime = MapChartXToDataPointX(e.Location.X);

                //Decide if we're looking at an aerosol or stable signal click time, and determine if we
                //need a fixed rise time to adjust the start/stop times.
                LogBookEntry sE = ChartProject.LogBookLedger.GetContainingSample(this.GetCurrentTimeperiod());
                if (sE == null)
                {
                    return;
                }

                // With no modifier the aerosol arrival time is set, and with Shift alone the
                // stable signal time is set; any other modifier combination changes neither.
                if (Control.ModifierKeys == System.Windows.Forms.Keys.None)
                {
                    //Modify the aerosol arrival time

                    double? PreviousAerosolValue = ChartProject.LaserTimes.GetAerosolArrivalTime(sE.SampleSpan);
                    // Each sample has one aerosol time: an existing value is moved to the click,
                    // otherwise a new one is added.
                    if (PreviousAerosolValue != null)
                    {
                        ChartProject.LaserTimes.UpdateAerosolArrivalTime(PreviousAerosolValue, ClickTime);
                    }
                    else
                    {
                        ChartProject.LaserTimes.AddAerosolArrivalTime(ClickTime);
                    }

                    bool UseFixedRiseTime = ChartProject.Options.GetOption("LaserTimes.001.UseFixedRiseTime").BooleanValue;
                    // Example: a click at 20.0 with a fixed rise time of 4.0 puts the stable
                    // signal time at 24.0, moving the sample's existing one if there is one.
                    if (UseFixedRiseTime)
                    {
                        double fixedRiseTimeDuration = ChartProject.Options.GetOption("LaserTimes.001.FixedRiseTime").DoubleValue;
                        double? StableSignalTime = ChartProject.LaserTimes.GetStableSignalTime(sE.SampleSpan);
                        if (StableSignalTime != null)
                        {
                            ChartProject.LaserTimes.UpdateStableSignalTime(StableSignalTime, ClickTime + fixedRiseTimeDuration);
                        }
                        else
                        {
                            ChartProject.LaserTimes.AddStableSignalTime(ClickTime + fixedRiseTimeDuration);
                        }
                    }
                }
                else if (Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                {
                    //Modify the aerosol stable signal time
                    double? PreviousStableSignalValue = ChartProject.LaserTimes.GetStableSignalTime(sE.SampleSpan);
                    if (PreviousStableSignalValue != null)
                    {
                        ChartProject.LaserTimes.UpdateStableSignalTime(PreviousStableSignalValue, ClickTime);
                    }
                    else
                    {
                        ChartProject.LaserTimes.AddStableSignalTime(ClickTime);
                    }
                }
                // Raised whenever a containing sample was found, including when the modifier state
                // changed nothing.
                this.OnWasEdited(SimpleDataChartWasEditedUserAction.LaserTimeAdded);
            }
        }

        /// <summary>
        /// Leaving the control drops all pointer, key and drag state.
        /// </summary>
        private void SimpleDataChart_MouseLeave(object sender, EventArgs e)
        {
            this.ClearAllInterationValues();
        }

        /// <summary>
        /// Clears temporary per-interaction values that only matter while the mouse is over the chart.  These are things like <see cref="ChartDraggingAction"/> types,
        /// <see cref="Cursor"/> visibility flags, and other mouse-position related interaction info.
        /// </summary>
        private void ClearAllInterationValues()
        {
            // Undoes the Hide applied while an annotation was expanded.
            Cursor.Show();
            this.CurrentKeys = Keys.None;
            // Point.Empty makes the next MouseMove count as a first move, so no pan or delta is
            // computed from a stale position.
            this.CurrentMousePosition = Point.Empty;
            this.CurrentDraggingAction = ChartDraggingAction.None;
            this.DemandRedraw();
        }

        /// <summary>
        /// CurrentKeys stores the key together with its modifiers, so the move handler's Space
        /// check fails when a modifier is held.
        /// </summary>
        private void SimpleDataChart_KeyDown(object sender, KeyEventArgs e)
        {
            CurrentKeys = e.KeyData;
            // While a temporary zoom is already applied, held-Control repeats return here and the
            // Alt and Space handling below is skipped.
            if (e.Control == true && AllowZoom == true)
            {
                //Temporary Zoom.  Zooms in.	Doesn't permit panning.  Once the control key is released, the original region is restored immediately.
                if (TempZoomApplied == true)
                {
                    return;
                }

                TempZoomApplied = true;
                // The previous range is saved so KeyUp can restore it exactly.
                PreTempZoomMaxX = MaxX;
                PreTempZoomMinX = MinX;
                double NewZoomSize = 0.10;
                // Zooms to 10% of the width while keeping the pointer's data X at the same
                // relative spot. Example: MinX 0, MaxX 100, pointer at 20 gives MinX 18 and MaxX
                // 28, and 20 is still a fifth of the way across. With no recorded position the
                // zoom centers on pixel column 0.
                double DistanceFromLeftEdge = MapChartXToDataPointX(CurrentMousePosition.X) * (1 - NewZoomSize);
                // MinX and MaxX are set directly, not through SetZoomByRangeX, so the zoom event
                // and cache rebuild are done by hand.
                MinX = NewZoomSize * MinX + DistanceFromLeftEdge;
                MaxX = NewZoomSize * MaxX + DistanceFromLeftEdge;
                TempZoomApplied = true;
                RaiseZoomChangedEvent();
                CreatePlotCaches(true);
            }

            if (e.Alt == true)
            {
                // Alt switches to the zoom-in cursor without changing the view here.
                this.Cursor = CustomCursors.GetZoomInCursor();
            }

            if (e.KeyData == Keys.Space && Cursor != Cursors.Hand)
            {
                Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Releasing any key ends the temporary zoom, not just Control.
        /// </summary>
        private void SimpleDataChart_KeyUp(object sender, KeyEventArgs e)
        {
            CurrentKeys = Keys.None;
            if (TempZoomApplied == true)
            {
                //Restore original size because we're not pressing control key any more.
                MinX = PreTempZoomMinX;
                MaxX = PreTempZoomMaxX;
                TempZoomApplied = false;
                RaiseZoomChangedEvent();
                CreatePlotCaches(true);
            }

            //Forget any dragging action in progress, it's now invalid (user no longer holds down either of these keys)
            if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
            {
                this.CurrentDraggingAction = ChartDraggingAction.None;
                RequestRedraw();
            }

            if (CurrentDraggingAction == ChartDraggingAction.Panning)
            {
                this.CurrentDraggingAction = ChartDraggingAction.None;
                RequestRedraw();
            }

            this.Cursor = Cursors.Default;  //No point in forcing a re-render here because the default cursor is almost always the result of this KeyUp event.
        }

        /// <summary>
        /// Losing focus clears the same state as the pointer leaving.
        /// </summary>
        private void SimpleDataChart_Leave(object sender, EventArgs e)
        {
            this.ClearAllInterationValues();
        }

        public enum GuideLineType
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// Holds the state of a highlight period edge drag: the period as it was, its index in
        /// HighlightTimeperiods and which edge is moving.
        /// </summary>
        private class HighlightTimeperiodEditVal
        {
            public TimePeriod TimeperiodToEdit;
            /// <summary>
            /// The index is used to overwrite the edited entry and to skip it in the overlap check;
            /// -1 marks no entry.
            /// </summary>
            public int TimePeriodIndex = -1;
            public HighlightTimeperiodEditTime Editing;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here, and only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DoubleBuffered = true;
            this.Name = "SimpleDataChart";
            this.Size = new System.Drawing.Size(534, 394);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SimpleDataChart_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SimpleDataChart_KeyUp);
            this.Leave += new System.EventHandler(this.SimpleDataChart_Leave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SimpleDataChart_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SimpleDataChart_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SimpleDataChart_MouseDown);
            this.MouseLeave += new System.EventHandler(this.SimpleDataChart_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SimpleDataChart_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SimpleDataChart_MouseUp);
            this.Resize += new System.EventHandler(this.SimpleDataChart_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
