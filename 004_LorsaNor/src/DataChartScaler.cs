/*
 * Draws a narrow strip that shows a parent SimpleDataChart's current vertical range as a shaded
 * box against the chart's full display limits, and lets the user change that range with the mouse.
 * InitControl must be called first to attach the chart and project. After that, the chart's zoom
 * and element events call UpdateGUI, which rebuilds the local ChartMapper and the max markers and
 * then invalidates so OnPaint redraws. Mouse down picks a mode, mouse move carries it out by
 * calling SetZoomByRangeY on the chart, and mouse up ends it. A double-click toggles between the
 * full range and the range saved before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib.Plotting;
using LorsaNor.Helpers;
using static LorsaNor.Helpers.GUIEvents;

namespace LorsaNor
{
	public class DataChartScaler : UserControl
	{
		/// <summary>
		/// Mode chosen on mouse down and cleared on mouse up or leave; OnPaint, SetCursor and the
		/// mouse move handler all branch on it.
		/// </summary>
		DataChartScalerUserAction CurrentUserAction = new DataChartScalerUserAction();
		private Point CurrentMousePosition = Point.Empty;
		/// <summary>
		/// Half-width in pixels of the band around each range edge that counts as a grab: with an
		/// edge at row 100, rows 98 to 102 qualify because both comparisons are strict.
		/// </summary>
		private int MouseProximity = 3;
		/// <summary>
		/// Data-unit ends of a fresh selection drag: the start is fixed at mouse down, the end
		/// follows the mouse, and either may be the larger.
		/// </summary>
		private double NewViewEndY, NewViewStartY;

		/// <summary>
		/// Maps between data values and pixel rows inside ChartBounds; replaced on each UpdateGUI
		/// so it follows the chart's display limits and axis type.
		/// </summary>
		private ChartMapper LocalChartMapper = new ChartMapper();

		private SimpleDataChart ParentChart;
		private LADRlib.Project ChartProject;
		private Rectangle ChartBounds = new Rectangle();

		/// <summary>
		/// Rebuilt by UpdateGUI with one entry per visible mass that has a positive maximum; each
		/// is drawn as a horizontal line at that value.
		/// </summary>
		private List<MassMaxMarker> Markers = new List<MassMaxMarker>();

		class MassMaxMarker
		{
			public double Value;
			public Color Col;
			public bool HiLighted;
		}
		/// <summary>
		/// Range saved by the first double-click so the second can restore it; any other zoom made
		/// from this control clears it through ClearPrevLimitedRange.
		/// </summary>
		private bool PrevLimitedRangeSet = false;
		private double PrevMinY = 0;
		private double PrevMaxY = 0;

		private IContainer components = null;



		//=========================================================================
		public DataChartScaler()
		{
			InitializeComponent();
		}


		//===================================================================================
		public void InitControl(SimpleDataChart NewParentChart, LADRlib.Project _ChartProject) 
		{
			// Detach from the previously attached chart so its events no longer trigger updates of
			// this control.
			if( ParentChart != null ) {
				ParentChart.ZoomChanged -= Chart_ZoomChanged;
				ParentChart.VisibleElementsChanged -= Chart_VisibleElementsChanged;
				ParentChart.PlotElementsChanged -= Chart_PlotElementsChanged;
			}

			// Removing before adding keeps one subscription per event even when the same chart is
			// passed in again.
			NewParentChart.ZoomChanged -= Chart_ZoomChanged;
			NewParentChart.ZoomChanged += Chart_ZoomChanged;

			NewParentChart.VisibleElementsChanged -= Chart_VisibleElementsChanged;
			NewParentChart.VisibleElementsChanged += Chart_VisibleElementsChanged;

			NewParentChart.PlotElementsChanged -= Chart_PlotElementsChanged;
			NewParentChart.PlotElementsChanged += Chart_PlotElementsChanged;

			ParentChart = NewParentChart;
			ChartProject = _ChartProject;
		}

		//===================================================
		public void UpdateGUI()
		{
			// Bounds are refreshed on the old mapper first. The guards then keep width and height
			// at least 1 for the new mapper: a 6-pixel-tall control gives 6 - 10 = -4, which is
			// raised to 1.
			UpdateChartBounds();
			if( ChartBounds.Width <= 0 ) ChartBounds.Width = 1;
			if( ChartBounds.Height <= 0 ) ChartBounds.Height = 1;

			Markers.Clear();

			// With no chart or project, the default mapper is kept and no markers are built.
			LocalChartMapper = new ChartMapper();
			if( ParentChart != null && ChartProject != null ) {
				ChartRange CR = ParentChart.GetChartDisplayLimits();
				LocalChartMapper = new ChartMapper(CR.MinX, CR.MaxX, CR.MinY, CR.MaxY, ParentChart.GetChartYAxisType(), ChartBounds, CR.PreferredValueOfC, CR.ClosestValueToZero);

				foreach( LADRlib.Chem.Isotope Is in ChartProject.ProjectData.ListOfMasses ) {
					if( ParentChart.MassPlottingParams().IsMassVisible(Is) == false ) continue;

					double Max = 0;

					// When the chart's time period spans the whole project, the precomputed
					// max/min stats supply the maximum; otherwise stats are computed for the
					// current period only.
					if( ParentChart.SourceData.IsTimespanEntireProject(ParentChart.GetCurrentTimeperiod().StartTime, ParentChart.GetCurrentTimeperiod().EndTime) ) {
						LADRlib.Data.MaxMinDataStats MinMaxStats = ParentChart.SourceData.GetMassDataList(Is).GetMaxMinStats();
						if( MinMaxStats.AnyPoints() == false ) continue;
						Max = MinMaxStats.MaxCPS;
					}
					else {
						try {
							LADRlib.Data.DataStatsSummary SummStats = ParentChart.SourceData.GetMassDataList(Is).GetStats(ParentChart.GetCurrentTimeperiod());
							if( SummStats.N <= 0 ) continue;
							Max = SummStats.Stats_CPS.Max;
						}
						catch {
							Debug.Assert(false, "interesting...didn't know this may be possible.");
						}
					}
					// Masses whose maximum is zero or negative get no marker.
					if( Max <= 0 ) continue;

					LADRlib.Plotting.PlotProperties JQuickPlotProperties = ParentChart.MassPlottingParams().GetPlotProperties(Is);
					MassMaxMarker J = new MassMaxMarker();
					J.Value = Max;
					J.Col = JQuickPlotProperties.DisplayColour.ToNativeObject();
					J.HiLighted = JQuickPlotProperties.HiLighted;
					Markers.Add(J);
				}
			}

			this.Invalidate();
		}

		//==================================================================
		private void Chart_PlotElementsChanged(object sender, EventArgs e)
		{
			UpdateGUI();
		}

		//==================================================================
		private void Chart_VisibleElementsChanged(object sender, EventArgs e)
		{
			UpdateGUI();
		}


		//==========================================================
		private void Chart_ZoomChanged(object sender, ZoomChangedEventArgs e)
		{
			UpdateGUI();
		}

		//========================================================
		private void UpdateChartBounds()
		{
			// Leaves a 5-pixel margin on each side, so a 52 by 447 control gives a plot area at
			// (5,5) sized 42 by 437; the size can be non-positive for small controls.
			ChartBounds = new Rectangle(5, 5, this.Width - 10, this.Height - 10);

			if( LocalChartMapper != null ) {
				LocalChartMapper.ChartBounds = ChartBounds;
				LocalChartMapper.UpdateChartBounds();
			}
		}


		//===============================================
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if( e.Graphics == null ) return;

			e.Graphics.Clear(this.BackColor);

			// Bounds are recomputed here because a resize only invalidates; clipping keeps the
			// box, markers and ticks inside the plot area.
			UpdateChartBounds();
			e.Graphics.SetClip(ChartBounds);

			if( ParentChart != null ) {
				using( SolidBrush whiteBrush = new SolidBrush(Color.White) ) {
					e.Graphics.FillRectangle(whiteBrush, ChartBounds);
				}

				//------
				if( CurrentUserAction == DataChartScalerUserAction.DraggingMinY
					|| CursorCloseToMinEdge() || CurrentUserAction == DataChartScalerUserAction.DraggingMaxY
					|| CursorCloseToMaxEdge() ) {
					// While an edge is being dragged, or the cursor is near either edge, the box
					// uses the selection shade to show it can be grabbed; otherwise the highlight
					// shade is used.
					using( SolidBrush B = new SolidBrush(LookAndFeel.NewSelectionShadeOverlay) ) {
						GDIHelper.FillRectangle(e.Graphics, B, GetViewBox());
					}
					using( Pen P = new Pen(LookAndFeel.NewSelectionShade, 2) ) {
						GDIHelper.DrawLine(e.Graphics, P, new Point(GetViewBox().Left, ViewMinY()), new Point(GetViewBox().Right, ViewMinY()));
						GDIHelper.DrawLine(e.Graphics, P, new Point(GetViewBox().Left, ViewMaxY()), new Point(GetViewBox().Right, ViewMaxY()));
					}
				}
				else {
					using( SolidBrush B = new SolidBrush(LookAndFeel.HiLightShadeOverlayLight) ) {
						GDIHelper.FillRectangle(e.Graphics, B, GetViewBox());
					}
					using( Pen P = new Pen(LookAndFeel.HiLightShade, 2) ) {
						GDIHelper.DrawLine(e.Graphics, P, new Point(GetViewBox().Left, GetViewBox().Top), new Point(GetViewBox().Right, GetViewBox().Top));
						GDIHelper.DrawLine(e.Graphics, P, new Point(GetViewBox().Left, GetViewBox().Bottom), new Point(GetViewBox().Right, GetViewBox().Bottom));
					}
				}
				// During a fresh selection drag, the proposed range is drawn on top of the current
				// view box.
				if( CurrentUserAction == DataChartScalerUserAction.SelectionNewView ) {
					using( SolidBrush B = new SolidBrush(LookAndFeel.NewSelectionShadeOverlay) ) {
						GDIHelper.FillRectangle(e.Graphics, B, GetNewViewBox());
					}
					using( Pen P = new Pen(LookAndFeel.NewSelectionShade) ) {
						GDIHelper.DrawRectangle(e.Graphics, P, GetNewViewBox());
					}
				}




				//draw the max markers
				int xStartPx = GetViewBox().Left + 1;
				// Markers run across the view box from one pixel inside its left edge to its right
				// edge; a highlighted mass gets a 3-pixel line, the others a 1-pixel line.
				int xEndPx = GetViewBox().Right;
				foreach( MassMaxMarker M in Markers ) {
					int yPx = LocalChartMapper.MapYtoPxY(M.Value);
					using( Pen P = new Pen(M.Col) ) {
						if( M.HiLighted == true ) P.Width = 3;
						else P.Width = 1;
						GDIHelper.DrawLine(e.Graphics, P, new Point(xStartPx, yPx), new Point(xEndPx, yPx));
					}
				}

				//draw the midline line.
				int MidLineYPx = LocalChartMapper.MapYtoPxY(0);
				// The black line marks the row of value 0.
				using( Pen P = new Pen(Color.Black, 2) ) {
					GDIHelper.DrawLine(e.Graphics, P, new Point(ChartBounds.Left, MidLineYPx), new Point(ChartBounds.Right, MidLineYPx));
				}

				//Tick Marks
				int TickMarkLen_Major = 3;
				int TickMarkLen_Minor = 2;
				// Major ticks are 3 pixels long and minor ticks 2 pixels, drawn inward from both
				// the left and right edges.
				foreach( double YPos in LocalChartMapper.GetMajorTicksY() ) {
					int Y = LocalChartMapper.MapYtoPxY(YPos);
					GDIHelper.DrawLine(e.Graphics, Pens.Black, new PointF(ChartBounds.Left, Y), new PointF(ChartBounds.Left + TickMarkLen_Major, Y));
					GDIHelper.DrawLine(e.Graphics, Pens.Black, new PointF(ChartBounds.Right, Y), new PointF(ChartBounds.Right - TickMarkLen_Major, Y));
				}
				foreach( double YPos in LocalChartMapper.GetMinorTicksY() ) {
					int Y = LocalChartMapper.MapYtoPxY(YPos);
					GDIHelper.DrawLine(e.Graphics, Pens.Black, new PointF(ChartBounds.Left, Y), new PointF(ChartBounds.Left + TickMarkLen_Minor, Y));
					GDIHelper.DrawLine(e.Graphics, Pens.Black, new PointF(ChartBounds.Right, Y), new PointF(ChartBounds.Right - TickMarkLen_Minor, Y));
				}

				//Box around the plot...do this last
				e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height));
				// The clip was widened to the whole control just before this line. The rectangle's
				// right and bottom edges sit one pixel past the clipped plot area and would
				// otherwise be cut off.
				GDIHelper.DrawRectangle(e.Graphics, Pens.Black, ChartBounds);
			}
		}

		//======================================================
		private void DataChartScaler_MouseMove(object sender, MouseEventArgs e)
		{
			// The previous position is kept because sliding moves the range by the pixel distance
			// between successive moves.
			Point PrevMousePosition = CurrentMousePosition;
			CurrentMousePosition = e.Location;

			if( ParentChart == null ) return;

			// The cursor is updated even when no mode is active, so hovering near an edge shows
			// the resize cursor.
			SetCursor();


			ChartRange ChartMaxRange = ParentChart.GetChartDisplayLimits();

			double NewMouseValY = LocalChartMapper.MapPxYtoY(CurrentMousePosition.Y);
			// The data value under the mouse is clamped to the chart's display limits, so dragging
			// past the strip pins an edge at the limit.
			if( NewMouseValY < ChartMaxRange.MinY ) NewMouseValY = ChartMaxRange.MinY;
			if( NewMouseValY > ChartMaxRange.MaxY ) NewMouseValY = ChartMaxRange.MaxY;

			//------------------
			double CurrYBottom, CurrYTop;
			ParentChart.CurrentVerticalRange(out CurrYBottom, out CurrYTop);

			//---------------------
			if( CurrentUserAction == DataChartScalerUserAction.SelectionNewView ) {
				// Only the preview changes while selecting; the chart itself is zoomed on mouse
				// up.
				NewViewEndY = NewMouseValY;
				Refresh();
			}
			else if( CurrentUserAction == DataChartScalerUserAction.DraggingMinY ) {
				ClearPrevLimitedRange();
				// Dragging the lower edge keeps the current top and moves the bottom to the mouse
				// value.
				ParentChart.SetZoomByRangeY(NewMouseValY, CurrYTop);
			}
			else if( CurrentUserAction == DataChartScalerUserAction.DraggingMaxY ) {
				ClearPrevLimitedRange();
				ParentChart.SetZoomByRangeY(CurrYBottom, NewMouseValY);
			}
			else if( CurrentUserAction == DataChartScalerUserAction.SlidingView ) {
				//not perfect, but pretty good.
				int DeltaPx = CurrentMousePosition.Y - PrevMousePosition.Y;
				// Sliding turns both current ends into pixel rows, shifts each by the mouse's
				// pixel movement and maps them back, so the range keeps roughly the same pixel
				// height.
				if( DeltaPx != 0 ) {//there should always be a difference. 

					//figure out where the top and bottom lines currently are - then shift them by the distence the mouse moved
					int PrevYTop = LocalChartMapper.MapYtoPxY(CurrYBottom);
					int CurrYTopPx = PrevYTop + DeltaPx;

					int PrevYBottom = LocalChartMapper.MapYtoPxY(CurrYTop);
					int CurrYBottomPx = PrevYBottom + DeltaPx;

					//map the pixels back into data units.
					double ModCurrYBottom = LocalChartMapper.MapPxYtoY(CurrYTopPx);
					double ModCurrYTop = LocalChartMapper.MapPxYtoY(CurrYBottomPx);

					//we have the new values, but we need to make sure we stay within the bounds of the chart.
					double Difference = ModCurrYTop - ModCurrYBottom;

					// The range's data span is held while clamping. With limits 0 to 100, a
					// shifted range of 85 to 105 moving up becomes 80 to 100. Moving up checks
					// only the top limit, and moving down only the bottom limit.
					if( DeltaPx < 0 ) { //moving up
											//if the top of the ranges is greater or equal to the top of the chart, then we can only slide so far, else we capture a range we don't want.
						if( ModCurrYTop >= ChartMaxRange.MaxY ) {
							ModCurrYTop = ChartMaxRange.MaxY;
							ModCurrYBottom = ModCurrYTop - Difference;
						}
					}
					else if( DeltaPx > 0 ) { // moving down.
						if( ModCurrYBottom <= ChartMaxRange.MinY ) {
							ModCurrYBottom = ChartMaxRange.MinY;
							ModCurrYTop = ModCurrYBottom + Difference;
						}
					}

					// Any zoom made here drops the range saved by double-click, so a later
					// double-click zooms out instead of restoring.
					ClearPrevLimitedRange();
					ParentChart.SetZoomByRangeY(ModCurrYBottom, ModCurrYTop);
				}
			}

		}


		//=====================================
		public void SetCursor()
		{
			//mouse cursor
			if( CurrentUserAction == DataChartScalerUserAction.DraggingMinY || CurrentUserAction == DataChartScalerUserAction.DraggingMaxY ||
				(CurrentUserAction == DataChartScalerUserAction.None && (CursorCloseToMinEdge() || CursorCloseToMaxEdge())) ) {
				// Invalidating on a cursor change repaints the box, because OnPaint picks its
				// shade from the same near-edge tests.
				if( this.Cursor != Cursors.SizeNS ) {
					this.Cursor = Cursors.SizeNS;
					Invalidate();
				}
			}
			else {
				if( this.Cursor != Cursors.Default ) {
					this.Cursor = Cursors.Default;
					Invalidate();
				}
			}
		}

		//=============
		private Rectangle GetNewViewBox()
		{
			// Both ends are mapped to rows and swapped if needed, so the rectangle's height is
			// never negative whichever way the user dragged.
			int PrevViewMinY = LocalChartMapper.MapYtoPxY(NewViewStartY);
			int PrevViewMaxY = LocalChartMapper.MapYtoPxY(NewViewEndY);

			if( PrevViewMaxY < PrevViewMinY ) {
				int p = PrevViewMinY;
				PrevViewMinY = PrevViewMaxY;
				PrevViewMaxY = p;
			}

			return new Rectangle(new Point(ChartBounds.Left + 1, PrevViewMinY), new Size(ChartBounds.Width - 2, PrevViewMaxY - PrevViewMinY));
		}


		//====================================================
		private Rectangle GetViewBox()
		{
			// The top comes from the upper value's row and the height from the lower row minus the
			// upper row; this is positive when larger values map to smaller rows.
			return new Rectangle(new Point(ChartBounds.Left + 1, ViewMaxY()), new Size(ChartBounds.Width - 2, ViewMinY() - ViewMaxY()));
		}

		//=========================
		private int ViewMinY()
		{
			// Without a chart, both edge rows are 0.
			if( ParentChart == null ) return 0;

			double YBottom, YTop;
			ParentChart.CurrentVerticalRange(out YBottom, out YTop);

			return LocalChartMapper.MapYtoPxY(YBottom);
		}

		//==========================
		private int ViewMaxY()
		{
			if( ParentChart == null ) return 0;

			double YBottom, YTop;
			ParentChart.CurrentVerticalRange(out YBottom, out YTop);

			return LocalChartMapper.MapYtoPxY(YTop);
		}


		//======================================
		private bool CursorCloseToMinEdge()
		{
			if( CurrentMousePosition.Y > ViewMinY() - MouseProximity & CurrentMousePosition.Y < ViewMinY() + MouseProximity ) {
				return true;
			}
			return false;
		}

		//=======================================
		private bool CursorCloseToMaxEdge()
		{
			if( CurrentMousePosition.Y > ViewMaxY() - MouseProximity & CurrentMousePosition.Y < ViewMaxY() + MouseProximity ) {
				return true;
			}
			return false;
		}

		//===========================================
		private void DataChartScaler_MouseLeave(object sender, EventArgs e)
		{
			// SetCursor runs while the mode is still set; the mode is then cleared so a drag does
			// not resume when the mouse comes back.
			SetCursor();
			CurrentUserAction = DataChartScalerUserAction.None;
			Invalidate();
		}

		//=============================================================
		private void DataChartScaler_MouseDown(object sender, MouseEventArgs e)
		{
			// Any press resets the mode first, so buttons other than the left one leave no action
			// active.
			CurrentUserAction = DataChartScalerUserAction.None;
			CurrentMousePosition = e.Location;
			if( e.Button != MouseButtons.Left ) return;
			if( ParentChart == null ) return;

			//figure out wich line we are closest to
			if( CursorCloseToMinEdge() == true ) {
				// The lower edge is checked before the upper one, so when the box is thin enough
				// for both bands to overlap, the lower edge wins. A press inside the box slides
				// it, and a press anywhere else starts a new selection.
				CurrentUserAction = DataChartScalerUserAction.DraggingMinY;
			}
			else if( CursorCloseToMaxEdge() == true ) {
				CurrentUserAction = DataChartScalerUserAction.DraggingMaxY;
			}
			else if( GetViewBox().Contains(e.Location) ) {
				CurrentUserAction = DataChartScalerUserAction.SlidingView;
			}
			else {
				CurrentUserAction = DataChartScalerUserAction.SelectionNewView;
			}

			// The start value is recorded for every mode but is only read by the selection preview
			// and mouse up.
			NewViewStartY = LocalChartMapper.MapPxYtoY(CurrentMousePosition.Y);
			NewViewEndY = NewViewStartY;

			Invalidate();
		}

		//=========================================================
		private void DataChartScaler_MouseUp(object sender, MouseEventArgs e)
		{
			// A selection is applied only on release, using the release row; SetZoomByRangeY
			// receives the ends in drag order, which may put the top first.
			if( CurrentUserAction == DataChartScalerUserAction.SelectionNewView ) {
				NewViewEndY = LocalChartMapper.MapPxYtoY(e.Location.Y);
				ClearPrevLimitedRange();
				ParentChart.SetZoomByRangeY(NewViewStartY, NewViewEndY);
			}

			//deselect userInteraction
			CurrentUserAction = DataChartScalerUserAction.None;
			SetCursor();
			Invalidate();
		}

		//==============================================================
		private void DataChartScaler_Resize(object sender, EventArgs e)
		{
			// Painting recomputes the bounds and passes them to the mapper, so invalidating is
			// enough here; markers are rebuilt only by UpdateGUI.
			Invalidate();
		}

		//==========================================
		private void ClearPrevLimitedRange()
		{
			PrevLimitedRangeSet = false;
			PrevMinY = 0;
			PrevMaxY = 0;
		}

		//================================================
		private void DataChartScaler_DoubleClick(object sender, EventArgs e)
		{
			if( ParentChart == null ) return;

			// Uses the last position seen by mouse down or move; double-clicks outside the view
			// box do nothing.
			if( GetViewBox().Contains(CurrentMousePosition) == false ) return;

			//capture the old limits...draw the onscreen limits with those - or maximumVisible if there are none.
			if( PrevLimitedRangeSet ) {//this equals true only is the prev limited range hasn't changed - such as after scaling.
				// The second double-click restores the saved range and then clears it.
				ParentChart.SetZoomByRangeY(PrevMinY, PrevMaxY);
				ClearPrevLimitedRange();
			}
			else {
				// The first double-click saves the current range, then zooms to the full display
				// limits.
				PrevLimitedRangeSet = true;
				ParentChart.CurrentVerticalRange(out PrevMinY, out PrevMaxY);

				//and then call view all.
				ChartRange ChartMaxRange = ParentChart.GetChartDisplayLimits();
				ParentChart.SetZoomByRangeY(ChartMaxRange.MinY, ChartMaxRange.MaxY);
			}
		}

		//================================================
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//================================================
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "DataChartScaler";
			this.Size = new Size(52, 447);
			this.DoubleClick += new EventHandler(this.DataChartScaler_DoubleClick);
			this.MouseDown += new MouseEventHandler(this.DataChartScaler_MouseDown);
			this.MouseLeave += new EventHandler(this.DataChartScaler_MouseLeave);
			this.MouseMove += new MouseEventHandler(this.DataChartScaler_MouseMove);
			this.MouseUp += new MouseEventHandler(this.DataChartScaler_MouseUp);
			this.Resize += new EventHandler(this.DataChartScaler_Resize);
			this.ResumeLayout(false);
		}
	}
}
