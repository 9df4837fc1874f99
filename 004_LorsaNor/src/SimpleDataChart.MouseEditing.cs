/*
 * Handles mouse interaction for the chart control: it hit-tests the pointer against highlight time
 * periods, marker periods, background and calibration boundaries and laser times, and turns press,
 * drag and release gestures into edits. On press, one CurrentDraggingAction is chosen by a fixed
 * priority and the item being dragged is recorded in shared fields. On release, that state is
 * read, the result is checked and applied or discarded, the matching event is raised, and the drag
 * fields are reset. Hit tests map data X values to pixels through ChartMapper and accept a pointer
 * strictly within MouseEditPixelThreshold pixels on either side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LADRlib;
using LADRlib.MathLib;
using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Helpers;
using LADRlib.Background;
using LADRlib.Data;
using LADRlib.Plotting;
using LADRlib.Calibration;

namespace LorsaNor
{
    public partial class SimpleDataChart : UserControl
    {
        #region "Render Highlight Timeperiod"
        /// <summary>
        /// Draws one highlight box and returns the rectangle actually drawn, after any enlargement.
        /// Rectangle is a struct, so adjusting TargetRec here never changes the caller's copy;
        /// callers that need the drawn bounds must use the return value.
        /// </summary>
        private Rectangle RenderSelectionBox(ref Graphics g, Rectangle TargetRec, Color HighlightColour, bool Selected, double? MeanValue)
        {
            // Smallest width and height a box is drawn at, so a zero-length period still shows up
            // as a visible sliver.
            int MinDimention = 2; //[Px]

            // Only the alpha of HighlightColour is taken here; its RGB is used only for a selected
            // box's fill.
            byte Alpha = HighlightColour.A;

            //Set to half opacity if the mouse is hovering over it
            if (TargetRec.Contains(CurrentMousePosition))
                Alpha = (byte)(Alpha / 2);

            //Make Sure the selected area has a width/height greater then 0
            if (TargetRec.Width < MinDimention)
            {
                // Grows the box about its centre using integer division. For example, width 0
                // gives X -= 1 and width 2, while width 1 gives X -= 0 and width 2, so a one-pixel
                // box grows only to the right.
                TargetRec.X -= ((MinDimention - TargetRec.Width) / 2);
                TargetRec.Width = MinDimention;
            }
            if (TargetRec.Height < MinDimention) {
                TargetRec.Y -= ((MinDimention - TargetRec.Height) / 2);
                TargetRec.Height = MinDimention;
            }

            // An unselected box gets an opaque white fill and a dark grey outline at the computed
            // alpha. A selected box takes its fill from the highlight colour and gets a black
            // outline. For example, alpha 200 under the mouse becomes 100 for both pen and brush.
            Color PenColour = Color.FromArgb(Alpha, Color.DarkGray);
            Color BrushColor = Color.White;
            if (Selected) {
                BrushColor = Color.FromArgb(Alpha, HighlightColour);
                PenColour = Color.FromArgb(Alpha, Color.Black);
            }

            // The brush and pen are created per call and disposed through using, so no GDI objects
            // outlive the draw.
            using (SolidBrush b = new SolidBrush(BrushColor)) {
                GDIHelper.FillRectangle(g, b, TargetRec);
            }

            using (Pen p = new Pen(PenColour, LineWidth)) {
                GDIHelper.DrawRectangle(g, p, TargetRec);
                // MeanValue is cast straight to int and used as a pixel Y coordinate, so callers
                // must pass it already mapped to chart pixels, not as a data value.
                if (MeanValue != null) {
                    GDIHelper.DrawLine(g, p, new Point(TargetRec.Left, (int)(double)MeanValue), new Point(TargetRec.Right, (int)(double)MeanValue));
                }
            }
            return TargetRec;
        }

        #endregion
        #region "Helper Functions"
        //Checks to see if a x axis value crosses any chart breaks, if it does then it wil return true
        bool CrossesChartBreak(double X1, double X2, List<double> BreakPoints)
        {
            //Order X1 and X2
            double SmallerX = Math.Min(X1, X2);
            // The order of the two arguments does not matter; only the span between them is
            // tested.
            double LargerX = Math.Max(X1, X2);

            //Cycle through the chart breaks
            int BreakCount = BreakPoints.Count;
            // The scan relies on BreakPoints being sorted ascending: the loop below stops at the
            // first break beyond LargerX.
            int StartIndex = 0;

            //Jump to where we need to start looking if there are a lot of chart breaks in the chart
            if (BreakCount > 20)
            {
                //10% of the total size of the chart breaks
                int JumpSize = BreakCount / 10;
                //90% of the total size of the chart breaks
                int EndPoint = BreakCount - JumpSize;
                // Steps backward from the 90% mark in strides of JumpSize until it finds a break
                // left of SmallerX. For example, 50 breaks give JumpSize 5 and probes at indices
                // 45, 40, ... 5. Index 0 is never probed, so the scan falls back to starting at 0.
                while (EndPoint > 0)
                {
                    // Every break at or before this index is below SmallerX, so none of them can
                    // lie inside the span, and the linear scan can start here.
                    if (SmallerX > BreakPoints[EndPoint])
                    {
                        StartIndex = EndPoint;
                        break;
                    }
                    EndPoint -= JumpSize;
                }
            }

            for (int i = StartIndex; i < BreakCount; i++)
            {
                // Both comparisons are strict, so a break exactly at X1 or X2 does not count as
                // crossed.
                if (SmallerX < BreakPoints[i] & LargerX > BreakPoints[i])
                    return true;
                else if (LargerX < BreakPoints[i])
                    break;
            }
            
            return false;
        }

        //Returns a Point converted to pixel values
        PointF MapDataPointToChart(DataPoint DP) 
        {
            // The X axis is the time point and the Y axis is the counts-per-second value, each
            // mapped through ChartMapper.
            double ChartXPoint = MapDataPointXToChartX(DP.TimePoint);
            double ChartYPoint = MapDataPointYToChartY(DP.GetCPSdbl());

            return new PointF((float)ChartXPoint, (float)ChartYPoint);
        }

        /// <summary>
        /// Each of these mappers delegates to ChartMapper, so they always follow the chart's
        /// current zoom and pan.
        /// </summary>
        double MapChartYToDataPointY(int Y){
            return ChartMapper.MapPxYtoY(Y);
        }

        double MapDataPointYToChartY(double DPy)
        {
            return ChartMapper.MapYtoPxY(DPy);
        }

        PointF MapDataPointXYToChartXY(double DPx, double DPy)
        {
            return new PointF((float)MapDataPointXToChartX(DPx), (float)MapDataPointYToChartY(DPy));
        }

        double MapDataPointXToChartX(double DPx)
        {
            return ChartMapper.MapXtoPxX(DPx);
        }

        double MapChartXToDataPointX(int X)
        {
            return ChartMapper.MapPxXtoX(X);
        }

        /// <summary>
        /// Finds the first highlight period, in list order, that overlaps the visible time period
        /// and has its start or end pixel within the threshold of Location.X. Returns null if no
        /// boundary is near or the list is null.
        /// </summary>
        HighlightTimeperiodEditVal UserSelectedTimeperiodDraggingBoundary(Point Location)
        {
            if (HighlightTimeperiods == null)
            {
                return null;
            }
            var TPEditingInfo = new HighlightTimeperiodEditVal();
            for (int i = 0; i < HighlightTimeperiods.Count; i++)
            {
                // Periods outside the visible range are skipped, so boundaries that are off-screen
                // cannot be grabbed.
                if (GetCurrentTimeperiod().Intersects(HighlightTimeperiods[i]))
                {
                    // The pixel is truncated to int before comparing. With a threshold of 5 and a
                    // boundary at 100 px, X values 96 to 104 match.
                    int CurrentPX = (int)MapDataPointXToChartX(HighlightTimeperiods[i].StartTime);
                    if (Location.X > CurrentPX - MouseEditPixelThreshold & Location.X < CurrentPX + MouseEditPixelThreshold)
                    {
                        TPEditingInfo.TimePeriodIndex = i;
                        // A clone is stored so that the unmodified period survives the drag and
                        // can be reported later as OldTimeperiodValue.
                        TPEditingInfo.TimeperiodToEdit = HighlightTimeperiods[i].Clone();
                        // The start is tested before the end. When a period is so narrow that both
                        // boundaries fall within the window, the start boundary is the one picked.
                        TPEditingInfo.Editing = HighlightTimeperiodEditTime.StartTime;
                        return TPEditingInfo;
                    }
                    CurrentPX = (int)MapDataPointXToChartX(HighlightTimeperiods[i].EndTime);
                    if (Location.X > CurrentPX - MouseEditPixelThreshold & Location.X < CurrentPX + MouseEditPixelThreshold)
                    {
                        TPEditingInfo.TimePeriodIndex = i;
                        TPEditingInfo.TimeperiodToEdit = HighlightTimeperiods[i].Clone();
                        TPEditingInfo.Editing = HighlightTimeperiodEditTime.EndTime;
                        return TPEditingInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the full boundary search and throws away the result, so MouseDown ends up running
        /// the search twice on a hit.
        /// </summary>
        bool MouseNearHighlightTimeperiodBoundary(Point Location)
        {
            if (UserSelectedTimeperiodDraggingBoundary(Location) == null){
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports whether the pointer's X lies inside any visible highlight period or marker
        /// period; the bounds are inclusive. Only X is tested, so the full chart height counts.
        /// </summary>
        bool MouseInsideGlobalDragTimeperiod(Point Location)
        {
            if (HighlightTimeperiods != null)
            {
                for (int i = 0; i < HighlightTimeperiods.Count; i++)
                {
                    if (GetCurrentTimeperiod().Intersects(HighlightTimeperiods[i]))
                    {
                        int CurrentPXstart = (int)MapDataPointXToChartX(HighlightTimeperiods[i].StartTime);
                        int CurrentPXend = (int)MapDataPointXToChartX(HighlightTimeperiods[i].EndTime);
                        if (Location.X >= CurrentPXstart & Location.X <= CurrentPXend)
                        {
                            return true;
                        }
                    }
                }
            }
            if (MarkerTimeperiods != null)
            {
                for (int i = 0; i < MarkerTimeperiods.Count; i++)
                {
                    if (GetCurrentTimeperiod().Intersects(MarkerTimeperiods[i]))
                    {
                        int CurrentPXstart = (int)MapDataPointXToChartX(MarkerTimeperiods[i].StartTime);
                        int CurrentPXend = (int)MapDataPointXToChartX(MarkerTimeperiods[i].EndTime);
                        if (Location.X >= CurrentPXstart & Location.X <= CurrentPXend)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion
        private void SimpleDataChart_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A null allowed list accepts everything, but a null period is rejected. Both endpoints
        /// must lie in some allowed period, which need not be the same one for each endpoint.
        /// </summary>
        bool IsTimeperiodAnAllowedHighlightTimeperiods(TimePeriod TPtoCheck)
        {
            if (AllowedHighlightTimeperiods == null)
            {
                return true;
            }
            if (TPtoCheck == null)
            {
                return false;
            }
            if (!IsTimePointAnAllowedHighlightTimeperiods(TPtoCheck.StartTime))
            {
                return false;
            }
            if (!IsTimePointAnAllowedHighlightTimeperiods(TPtoCheck.EndTime))
            {
                return false;
            }

            // Items are checked in order, and the first decisive one wins. A period equal by == to
            // an allowed item is accepted at once, before later items are checked. Containing a
            // whole allowed item, or straddling one by having just one endpoint inside it, rejects
            // the period.
            foreach (TimePeriod item in AllowedHighlightTimeperiods)
            {
                if (item == TPtoCheck)
                {
                    return true;
                }
                if (TPtoCheck.Contains(item))
                {
                    return false;
                }
                if (item.Contains(TPtoCheck.StartTime) & !item.Contains(TPtoCheck.EndTime))
                {
                    return false;
                }
                if (!item.Contains(TPtoCheck.StartTime) & item.Contains(TPtoCheck.EndTime))
                {
                    return false;
                }
            }
            // An empty allowed list also ends here as accepted, since the point test treats a
            // count of zero as no restriction.
            return true;
        }

        bool IsMouseXWithinAnAllowedHighlightTimeperiod(double dX)
        {
            // The pixel X is truncated to int before it is mapped back to a time.
            return IsTimePointAnAllowedHighlightTimeperiods(MapChartXToDataPointX((int)dX));
        }

        bool IsTimePointAnAllowedHighlightTimeperiods(double TimePoint)
        {
            // A null list and an empty list both mean no restriction, so every time point is
            // allowed.
            if (AllowedHighlightTimeperiods == null)
            {
                return true;
            }
            if (AllowedHighlightTimeperiods.Count <= 0)
            {
                return true;
            }
            foreach (TimePeriod item in AllowedHighlightTimeperiods)
            {
                if (item.Contains(TimePoint))
                {
                    return true;
                }
            }
            return false;
        }

        #region "Mouse Editing Rendering Backgrounds"
        /// <summary>
        /// The parameter hides the control's own CurrentMousePosition, so the point passed in is
        /// what gets tested. The first boundary within the threshold is returned. Unlike the
        /// laser-time searches, boundaries are not filtered to the visible period.
        /// </summary>
        BackgroundBoundary GetBackgroundBoundaryNearMouse(Point CurrentMousePosition)
        {
            if (CurrentBackgrounds == null){
                return null;
            }
            foreach (BackgroundBoundary CurrentBoundary in ChartProject.Backgrounds.GetBackgroundBoundaries(CurrentBackgrounds)) {
                int ComputedAXisValue = (int)MapDataPointXToChartX(CurrentBoundary.TimePoint);
                
                if (CurrentMousePosition.X > ComputedAXisValue - MouseEditPixelThreshold & CurrentMousePosition.X < ComputedAXisValue + MouseEditPixelThreshold)
                    return CurrentBoundary;
            }
            return null;
        }

        bool MouseNearBackgroundBoundary(Point CurrentMousePosition)
        {
            return GetBackgroundBoundaryNearMouse(CurrentMousePosition) != null;
        }
       #endregion
        #region "Mouse Editing Rendering Calibrations"
        /// <summary>
        /// Same pixel-window search as for backgrounds, applied to the boundaries of the current
        /// calibrations. Returns null when there are none.
        /// </summary>
        CalibrationBoundary GetCalibrationBoundaryNearMouse(Point CurrentMousePosition)
        {
            if (CurrentCalibrations == null)
            {
                return null;
            }
            foreach (CalibrationBoundary CurrentBoundary in ChartProject.Calibrations.GetCalibrationBoundaries(CurrentCalibrations))
            {
                int ComputedAXisValue = (int)MapDataPointXToChartX(CurrentBoundary.TimePoint);

                if (CurrentMousePosition.X > ComputedAXisValue - MouseEditPixelThreshold & CurrentMousePosition.X < ComputedAXisValue + MouseEditPixelThreshold)
                    return CurrentBoundary;
            }
            return null;
        }

        bool MouseNearCalibrationBoundary(Point CurrentMousePosition)
        {
            return GetCalibrationBoundaryNearMouse(CurrentMousePosition) != null;
        }
        #endregion
        #region "Mouse Editing Rendering Laser Times"
        /// <summary>
        /// Returns the matching time value rather than an index, so the drag tracks the aerosol
        /// arrival time by value. Only times inside the visible period are considered, and the
        /// first one within the threshold wins.
        /// </summary>
        double? GetLaserAerosolTimeNearMouse(Point CurrentMousePosition)
        {
            var TPtoSearch = GetCurrentTimeperiod();
            foreach (double ts in this.ChartProject.LaserTimes.AerosolArrivalTimes)
            {
                if (TPtoSearch.Contains(ts))
                {
                    int ComputedAXisValue = (int)MapDataPointXToChartX(ts);

                    if (CurrentMousePosition.X > ComputedAXisValue - MouseEditPixelThreshold & CurrentMousePosition.X < ComputedAXisValue + MouseEditPixelThreshold)
                        return ts;
                }
            }
            return null;
        }

        bool MouseNearAerosolTime(Point CurrentMousePosition)
        {
            return GetLaserAerosolTimeNearMouse(CurrentMousePosition) != null;
        }

        /// <summary>
        /// Same search over the stable-signal times, kept separate so that dragging one list never
        /// picks up a time from the other.
        /// </summary>
        double? GetLaserStableSignalTimeNearMouse(Point CurrentMousePosition)
        {
            var TPtoSearch = GetCurrentTimeperiod();
            foreach (double ts in this.ChartProject.LaserTimes.StableSignalTimes)
            {
                if (TPtoSearch.Contains(ts))
                {
                    int ComputedAXisValue = (int)MapDataPointXToChartX(ts);

                    if (CurrentMousePosition.X > ComputedAXisValue - MouseEditPixelThreshold & CurrentMousePosition.X < ComputedAXisValue + MouseEditPixelThreshold)
                        return ts;
                }
            }
            return null;
        }

        bool MouseNearStableSignalTime(Point CurrentMousePosition)
        {
            return GetLaserStableSignalTimeNearMouse(CurrentMousePosition) != null;
        }
        #endregion
        #region "Mouse Handling"
        /// <summary>
        /// Chooses one drag action by priority. With nothing shown, every press is ignored. The
        /// middle button always pans. For the left button the first matching branch wins: hit box,
        /// highlight boundary, background boundary, calibration boundary, Alt zoom, Space pan,
        /// aerosol time, stable-signal time, global drag, then new selection. Other buttons do
        /// nothing.
        /// </summary>
        private void SimpleDataChart_MouseDown(object sender, MouseEventArgs e)
		{
		    if (!AnythingToShow())
		    {
		        return;
		    }
            // Panning
		    if (e.Button == MouseButtons.Middle)
		    {
		        CurrentDraggingAction = ChartDraggingAction.Panning;
		        return;
		    }
            //Left clicks
			else if (e.Button == MouseButtons.Left) {
                // While the pointer is over a hit box, left clicks start no editing at all.
                if (InAHitBoxBox != null)
                {
                    CurrentDraggingAction = ChartDraggingAction.None;
                    return;
                }// Highlight timeperiod
				else if (_ShowHighlightTimeperiods & CanEditHighlightTimeperiods & MouseNearHighlightTimeperiodBoundary(CurrentMousePosition))
				{
					CurrentDraggingAction = ChartDraggingAction.ResizingHighlightTimeperiod;
					TimeperiodEdit = UserSelectedTimeperiodDraggingBoundary(CurrentMousePosition);
				}// Dragging background
				else if (ChartFunction == ChartFunction.AssessBackgrounds && MouseNearBackgroundBoundary(CurrentMousePosition))
				{
					CurrentDraggingAction = ChartDraggingAction.DraggingBackgroundBoundary;
					DraggingBackgroundBoundary = GetBackgroundBoundaryNearMouse(CurrentMousePosition);
				}// Dragging calibration
				else if (ChartFunction == ChartFunction.AssessCalibrations && MouseNearCalibrationBoundary(CurrentMousePosition))
				{
					CurrentDraggingAction = ChartDraggingAction.DraggingCalibrationBoundary;
					DraggingCalibrationBoundary = GetCalibrationBoundaryNearMouse(CurrentMousePosition);
				}// Zooming
				else if (ModifierKeys == Keys.Alt && AllowZoom)
				{
					CurrentDraggingAction = ChartDraggingAction.SelectingZoomArea;
					DraggingActionStart = e.Location;
				}// Panning
				else if (CurrentKeys == Keys.Space)
				{
					CurrentDraggingAction = ChartDraggingAction.Panning;
				}// Dragging laser time
				else if (ShowLaserTimes & CanEditLaserTimes & MouseNearAerosolTime(CurrentMousePosition))
				{
					CurrentDraggingAction = ChartDraggingAction.DraggingLaserAerosolTime;
					DraggingLaserAerosolStartTime = GetLaserAerosolTimeNearMouse(CurrentMousePosition);
				}// Dragging laser time
				else if (ShowLaserTimes & CanEditLaserTimes & MouseNearStableSignalTime(CurrentMousePosition))
				{
					CurrentDraggingAction = ChartDraggingAction.DraggingLaserStableSignalTime;
					DraggingLaserStableSignalTime = GetLaserStableSignalTimeNearMouse(CurrentMousePosition);
				}
				else if (AllowGlobalDrag & MouseInsideGlobalDragTimeperiod(e.Location))
				{
					CurrentDraggingAction = ChartDraggingAction.GlobalDrag;
					DraggingActionStart = e.Location;
					// The snapshot is taken on press; on release, the closing cleanup in MouseUp
					// clears it.
					TakeGlobalDragSnapshot();
				}// Selecting highlight time periods
				else if (SelectionType != ChartSelectionType.None && CanEditHighlightTimeperiods)
				{
					CurrentDraggingAction = ChartDraggingAction.SelectingTimePeriods;
					DraggingActionStart = e.Location;
				}
			}

		}

		/// <summary>
		/// Ends whatever drag MouseDown started. Cases that return early skip the shared reset at
		/// the bottom and clear their own state instead.
		/// </summary>
		private void SimpleDataChart_MouseUp(object sender, MouseEventArgs e)
		{
			switch (CurrentDraggingAction) {
				case ChartDraggingAction.DraggingLaserAerosolTime:
					CurrentDraggingAction = ChartDraggingAction.None;
					DraggingLaserAerosolStartTime = null;
					// The laser-time edit is reported only on release, as LaserTimeEdited, with no
					// details of the old or new value.
					OnWasEdited(SimpleDataChartWasEditedUserAction.LaserTimeEdited);
					return;
				case ChartDraggingAction.DraggingLaserStableSignalTime:
					CurrentDraggingAction = ChartDraggingAction.None;
					DraggingLaserStableSignalTime = null;
					OnWasEdited(SimpleDataChartWasEditedUserAction.LaserTimeEdited);
					return;
				case ChartDraggingAction.SelectingZoomArea:
					CurrentDraggingAction = ChartDraggingAction.None;
					if (AllowZoom) {
						// The zoom box is built from the press point and the release point, in
						// pixels.
						SetManualZoomWithMouse(DraggingActionStart.X, e.X, DraggingActionStart.Y, e.Y);
					}
					return;
				case ChartDraggingAction.DraggingBackgroundBoundary:
					// Releasing a background boundary raises no event here; only the drag state is
					// cleared.
					DraggingBackgroundBoundary = null;
					CurrentDraggingAction = ChartDraggingAction.None;
					return;
				case ChartDraggingAction.Panning:
					CurrentDraggingAction = ChartDraggingAction.None;
					return;
				case ChartDraggingAction.ResizingHighlightTimeperiod:
					// The index is checked against the live list, so a list that shrank or was
					// replaced during the drag cancels the edit silently.
					if ((TimeperiodEdit != null) && HighlightTimeperiods != null && TimeperiodEdit.TimePeriodIndex >= 0 && TimeperiodEdit.TimePeriodIndex < HighlightTimeperiods.Count) {
						TimePeriod ResizedTimeperiod = null;
						//LeftBoundary
						if (TimeperiodEdit.Editing == HighlightTimeperiodEditTime.StartTime) {
							// The moved boundary takes the release X mapped back to a time, and
							// the other boundary keeps its value from the clone taken when the
							// drag started.
							ResizedTimeperiod = new TimePeriod(MapChartXToDataPointX(CurrentMousePosition.X), TimeperiodEdit.TimeperiodToEdit.EndTime);
						//Right Boundary
						} else if (TimeperiodEdit.Editing == HighlightTimeperiodEditTime.EndTime) {
							ResizedTimeperiod = new TimePeriod(TimeperiodEdit.TimeperiodToEdit.StartTime, MapChartXToDataPointX(CurrentMousePosition.X));
						}
						// ResizedTimeperiod is null only when Editing is neither boundary; the early return
						// leaves TimeperiodEdit and the drag state set.
						if (ResizedTimeperiod == null){
							return;
						}
						// The period being edited is excluded by index, so it does not count as
						// overlapping itself. Any other overlap cancels the edit and repaints to
						// restore the old box.
						if (!AllowEditedHighlightTimeperiodsToOverlap)
						{
							for (int i = 0; i < HighlightTimeperiods.Count; i++) {
								if (i != TimeperiodEdit.TimePeriodIndex && ResizedTimeperiod.Intersects(HighlightTimeperiods[i])) {
									CurrentDraggingAction = ChartDraggingAction.None;
									TimeperiodEdit = null;
									Invalidate();
									return;
								}
							}
						}
						// This is checked only when an allowed list exists and is non-empty, so
						// both the time points and the shape of the resized period must pass.
						if (AllowedHighlightTimeperiods != null && AllowedHighlightTimeperiods.Count > 0 && !IsTimeperiodAnAllowedHighlightTimeperiods(ResizedTimeperiod))
						{
							CurrentDraggingAction = ChartDraggingAction.None;
							TimeperiodEdit = null;
							Invalidate();
							return;
						}
                        // The list is changed in place before the event fires, so handlers already
                        // see the new period in the list.
                        HighlightTimeperiods[TimeperiodEdit.TimePeriodIndex] = ResizedTimeperiod;
                        var ChangedArgsEdited = new HighlightTimeperiodChangedEventArgs(HighlightTimeperiods, TimeperiodAction.Editing);
                        ChangedArgsEdited.OldTimeperiodValue = TimeperiodEdit.TimeperiodToEdit; 
                        ChangedArgsEdited.NewTimeperiodValue = ResizedTimeperiod;
                        // The action is reset before the event is raised, so anything the handler
                        // starts sees no drag in progress.
                        CurrentDraggingAction = ChartDraggingAction.None;
						OnHighlightTimeperiodChanged(ChangedArgsEdited);
					}
					break;
				case ChartDraggingAction.SelectingTimePeriods:
                    // The selection is used only when AddSelectionAsNewHighlightTimeperiods is
                    // set. Otherwise the case falls through to the shared reset and leaves the
                    // selection in place.
                    if ((CurrentSelection != null) && AddSelectionAsNewHighlightTimeperiods) {
                        if (HighlightTimeperiods == null) {
                            HighlightTimeperiods = new List<TimePeriod>();
                        }
                        var TimeperiodToAdd = new TimePeriod(CurrentSelection.TP1, CurrentSelection.TP2);
                        // Selections narrower than 5 pixels are treated as clicks and discarded,
                        // whatever time span they cover.
                        if (CurrentSelection_px.Width < 5) {
                            ClearSelection();
                            RequestRedraw();
                            CurrentDraggingAction = ChartDraggingAction.None;
                            return;
                        }
                        var AddArgsEdited = new HighlightTimeperiodChangedEventArgs(HighlightTimeperiods, TimeperiodAction.Adding);
                        // Unlike a resize, an addition must not touch any existing period, because
                        // there is no index of its own to skip.
                        if (!AllowNewHighlightTimeperiodsToOverlap) {
							for (int i = 0; i < HighlightTimeperiods.Count; i++) {
								if (TimeperiodToAdd.Intersects(HighlightTimeperiods[i])) {
                                    ClearSelection();
                                    RequestRedraw();
                                    CurrentDraggingAction = ChartDraggingAction.None;
                                    return;
                                }
                            }
                        }
						if (AllowedHighlightTimeperiods != null && AllowedHighlightTimeperiods.Count > 0 && !IsTimeperiodAnAllowedHighlightTimeperiods(TimeperiodToAdd))
						{
                            ClearSelection();
                            RequestRedraw();
                            CurrentDraggingAction = ChartDraggingAction.None;
                            return;
                        }
						ClearSelection();
						// The new period is not inserted into HighlightTimeperiods here. It
						// reaches handlers only as NewTimeperiodValue, with a null
						// OldTimeperiodValue marking an addition.
						AddArgsEdited.OldTimeperiodValue = null; 
                        AddArgsEdited.NewTimeperiodValue = TimeperiodToAdd;
						OnHighlightTimeperiodChanged(AddArgsEdited);
                        RequestRedraw();
					}
					break;
				case ChartDraggingAction.GlobalDrag:
					// CanDrag starts out false, so the highlight scan always runs and the marker
					// scan runs only when no highlight period is visible.
					var CanDrag = false;
                    if (!(CanDrag) & HighlightTimeperiods != null) {
						for (int i = 0; i < HighlightTimeperiods.Count; i++) {
							if (GetCurrentTimeperiod().Intersects(HighlightTimeperiods[i])) {
                                CanDrag = true;
                                break;
                            }
                        }
                    }

                    if (!(CanDrag) & MarkerTimeperiods != null) {
						for (int i = 0; i < MarkerTimeperiods.Count; i++) {
							if (GetCurrentTimeperiod().Intersects(MarkerTimeperiods[i])) {
                                CanDrag = true;
                                break;
                            }
                        }
                    }
                    if (CanDrag) {
                        // The shift is measured in data units. For example, if a press at 100 px
                        // maps to 10.0 and a release at 150 px maps to 12.5, handlers receive a
                        // move of 2.5.
                        double TPDragMove = MapChartXToDataPointX(e.X) - MapChartXToDataPointX(DraggingActionStart.X);
                        OnGlobalDrag(new GlobalDragEventArgs(TPDragMove));
                    }
					break;
				default:
					// This covers None and every action without its own case: any selection is
					// cleared and a repaint is requested.
					ClearSelection();
					RequestRedraw();
					break;
			}

			// This shared reset runs after every case that breaks instead of returning. It clears
			// the action, the edit record, the press point and any global drag snapshot.
			CurrentDraggingAction = ChartDraggingAction.None;
			TimeperiodEdit = null;
			DraggingActionStart = Point.Empty;
			ClearGlobalDragSnapshots();
		}

		#endregion
	}
}
