using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using BrightIdeasSoftware;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Provides data for a selection update.
    /// </summary>
    public class OLVTrackerSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Selection is carried here because the underlying Tracker is gone by the time we handle the update
        /// </summary>
        private NonContiguousTrackerRange Range;

        
        /// <summary>
        /// Selection as a System.Drawing.Rectangle
        /// </summary>
        public System.Drawing.Rectangle Selection
        {
            get
            {
                // Rectangle(-1, -1, 0, 0) means "nothing usable". It is returned for a null range,
                // an empty range, and more than one range. A single-cell selection also has zero
                // width and height, so test for X == -1, not for an empty rectangle.
                Rectangle Unselected = new Rectangle(-1, -1, 0, 0);
                if (this.Range == null) return Unselected;
                if (!this.Range.SelectionPresent) return Unselected;
                if (this.Range.SelectedRanges.Count != 1) return Unselected;//Support for multiple selections is not implemented yet
                // Width and height are end index minus start index, so columns 2..4 give Width 2,
                // not 3.
                return this.Range.SelectedRanges[0].ToRectangle();

            }
        }


        /// <summary>
        /// Upon creation, provide a snapshot of how the tracker's Selection looks
        /// (this can be inconvenient to use directly as we can't ever assume that the reference to Tracker.Selection is still active)
        /// </summary>
        /// <param name="_Range"></param>
        public OLVTrackerSelectionEventArgs(NonContiguousTrackerRange _Range)
        {
            // The range is held by reference, so Selection reports the tracker's range as it is
            // when read, not as it was when the event was raised.
            Range = _Range;
        }

    }



    /// <summary>
    /// Extends ObjectListView which doesn't provide a selection or clipboard facility (or easily-consumed events we could use)
    /// </summary>
    public class ObjectListViewWithTracker : BrightIdeasSoftware.FastObjectListView
    {
        /// <summary>
        /// Allow paste operations?
        /// </summary>
        public bool AllowPaste = true;

        /// <summary>
        /// Allow copy operations?
        /// </summary>
        public bool AllowCopy = true;

        /// <summary>
        /// Colour to use for anything selected
        /// </summary>
        public Color SelectedCellShade = Color.Orange;

        /// <summary>
        /// Chosen range to highlight, copy, paste etc.
        /// </summary>
        public NonContiguousTrackerRange Selection = new NonContiguousTrackerRange();

        /// <summary>
        /// Set while a batch of updates is being applied
        /// </summary>
        public bool SuspendUpdates;

        /// <summary>
        /// True while a drag-selection is in progress
        /// </summary>
        public bool Dragging;

        /// <summary>
        /// Column index of the cell under the cursor
        /// </summary>
        public int CurrentColIndex;

        /// <summary>
        /// Row index of the cell under the cursor
        /// </summary>
        public int CurrentRowIndex;

        /// <summary>
        /// Dim everything with a low index
        /// </summary>
        private int ColLimitLower = -1;
        /// <summary>
        /// Dim everything with a high index
        /// </summary>
        private int ColLimitUpper = -1;
        
        /// <summary>
        /// DEBUG Events for tracking purposes
        /// </summary>
        public event DebugEventArgsHandler DebugStatusUpdate;

        /// <summary>
        /// DEBUG Call to trigger tracking event
        /// </summary>
        public void OnDebugStatusUpdate()
        {
            // Write out current status to be handled by event listener
            DebugEventArgs e = new DebugEventArgs();
            // With the cursor on column 3, row 7, while dragging, this gives "Current Selection:
            // [3,7]  Dragging: True" (two spaces before Dragging).
            e.Status = "Current Selection: ";
            e.Status += "[" + CurrentColIndex.ToString() + "," + CurrentRowIndex.ToString() + "] ";
            e.Status += " Dragging: " + Dragging.ToString();

            // Make sure someone is listening to event
            if (DebugStatusUpdate == null) return;

            // Trigger event
            DebugStatusUpdate(this, e);
        }

        /// <summary>
        /// DEBUG Highlight the cell under the cursor
        /// </summary>
        public bool DebugHotTrackCursor = false;

        /// <summary>
        /// New selection events for tracking purposes
        /// </summary>
        public event OLVTrackerSelectionEventHandler NewSelection;

        /// <summary>
        /// Call to trigger tracking event
        /// </summary>
        public void OnNewSelection()
        {
            // Provide snapshot of current selection
            OLVTrackerSelectionEventArgs e = new OLVTrackerSelectionEventArgs(this.Selection);

            // Make sure someone is listening to event
            if (NewSelection == null) return;
            
            // Trigger event
            NewSelection(this, e);
        }


        /// <summary>
        /// Initialise interaction. Note: this must be done AFTER the control has added columns, adding them afterwards will ruin the colour banding.
        /// </summary>
        /// <param name="LowerColLimit"></param>
        /// <param name="UpperColLimit"></param>
        public void InitialiseTracker(int LowerColLimit , int UpperColLimit)
        {
            // Set optional column limits (dim columns outside them)
            this.ColLimitLower =LowerColLimit;
            // A negative limit turns off dimming on that side. Limits are inclusive column
            // indices: (2, 5) keeps columns 2 to 5 active and dims 0-1 and 6 onwards.
            this.ColLimitUpper = UpperColLimit;

            // Need to pass control back here
            this.UseCellFormatEvents = true;

            // Named 'housekeeping' style functions - doesnt really explain that these are what gives us most of the interactivity (via team-standard colouring).
            this.FullRowSelect = true;
            this.UseTranslucentSelection = true;

            // Do not show row-highlights ever
            RowBorderDecoration HighlightDecoration = new RowBorderDecoration();
            // Alpha 0 on both pen and brush means the row decoration draws nothing, leaving the
            // cell backgrounds set in OnFormatCell visible.
            HighlightDecoration.BorderPen = new Pen(Color.FromArgb(0, 255, 255, 255));
            HighlightDecoration.FillBrush = new SolidBrush(Color.FromArgb(0, 255, 255, 255));
            HighlightDecoration.BoundsPadding = new Size(0, 0);
            HighlightDecoration.CornerRounding = 0f;
            this.SelectedRowDecoration =HighlightDecoration;

            // Housekeeping function again - but we do set the background colour when responding to FormatCell so BandStripe settings will be ignored in favour of repeated pattern of 2x.
            this.UseAlternatingBackColors = true;

            // So that formatcell events are actually passed back here.
            this.OwnerDraw = true;

            // Show it
            UpdateControl();
        }

        /// <summary>
        /// Removes the selection
        /// </summary>
        public void ClearSelection()
        {
            // NewSelection is raised after the clear, so listeners receive the unselected
            // rectangle.
            Dragging = false;
            Selection.Clear();
            OnNewSelection();
            UpdateControl();
        }


        /// <summary>
        /// Copies the current selection to the clipboard (only works for a NonContiguousSelection consisting of a single ContiguousSelection)
        /// </summary>
        public string Copy()
        {
            string SelectionText = "";
            if (Selection.SelectionPresent)
            {
                // Start iteration on each range
                foreach (ContiguousTrackerRange Range in Selection.SelectedRanges)
                {
                    // Each row becomes tab-joined cells followed by Environment.NewLine, including
                    // the last row. A 2x2 range gives "a\tb\r\nc\td\r\n". Several ranges are
                    // appended with no separator.
                    for (int row = Range.SelectionStart_RowIndex; row <= Range.SelectionEnd_RowIndex; row++)
                    {
                        List<string> CellTexts = new List<string>();
                        for (int col = Range.SelectionStart_ColIndex; col <= Range.SelectionEnd_ColIndex; col++)
                        {
                            // A row with no model object contributes only an empty line.
                            object model_row = this.GetModelObject(row);
                            if (model_row != null)
                            {
                                // This is the column's formatted string, not the raw aspect value.
                                var s = this.GetColumn(col).GetStringValue(model_row);
                                CellTexts.Add(s);
                            }
                        }
                        SelectionText += string.Join("\t", CellTexts.ToArray()) + Environment.NewLine;
                    }
                }   
            }

            Clipboard.SetText(SelectionText);
            return SelectionText;


        }


        /// <summary>
        /// Ctrl+V entry point that reads the clipboard. The overload below never touches the
        /// clipboard, so it can be driven with any string.
        /// </summary>
        public void Paste()
        {
            // Pass to an overloaded version that has no UI dependence
            string ClipboardString = Clipboard.GetText();
            Paste(ClipboardString);
        }

        /// <summary>
        /// Takes the first contiguous range, and pastes tab-separated text into it (sensible when pasting a XxY range into a 1xY range - but it does compensate for newlines and tabs in the paste
        /// (couldn't find an API for this in the C# listview)
        /// </summary>
        public void Paste(string ClipboardString)
        {
            // The first range's top-left corner is the anchor for the whole pasted block.
            if (!Selection.SelectionPresent) return;
            // If all goes well we dont need to specifically go for large parcels of updates, so long as we them as a batch, we shouldn't need to do an entire rebuild each time.
            this.SuspendLayout();
            SuspendUpdates = true;
            // A single-cell selection is only an anchor: the block spreads right and down from it
            // unclipped. Otherwise cells outside the first range are dropped, so a 3x3 block
            // pasted into a 2x2 selection keeps only its top-left 2x2.
            bool SinglePaste = Selection.SingleCell; // So we can paste 1x1 into 3x3, so long as they are contiguous

            // Paste the contents of each cell at a time
            string[] AllRows = ClipboardString.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            for (int Row = 0; Row < AllRows.Length; Row++)
            {
                string[] AllCols = AllRows[Row].Split(new string[] { "\t" }, StringSplitOptions.None);
                for (int Col = 0; Col < AllCols.Length; Col++)
                {
                    // Blank or whitespace-only cells leave the target cell unchanged rather than
                    // clearing it.
                    string s = AllCols[Col].Trim();
                    if (s == string.Empty) continue;

                    // Calculate where we want this blob of text to land
                    int RowTarget = Selection.SelectedRanges[0].SelectionStart_RowIndex + Row;
                    int ColTarget = Selection.SelectedRanges[0].SelectionStart_ColIndex + Col;

                    // Check we can accept it
                    if (!SinglePaste & (RowTarget > Selection.SelectedRanges[0].SelectionEnd_RowIndex | ColTarget > Selection.SelectedRanges[0].SelectionEnd_ColIndex)) continue;
                    // Columns past the last one are dropped even in single-cell mode.
                    if (ColTarget > this.Columns.Count - 1) continue;

                    // Get the modelobject for this row
                    object model = this.GetModelObject(RowTarget);
                    // Targets below the last row return no model and are skipped.
                    if (model == null) continue;

                    OLVColumn c = this.GetColumn(ColTarget);
                    // With an AspectPutter, the raw string is handed over and conversion is left
                    // to the putter.
                    if (c.AspectPutter != null)
                    {
                        // Valid as-is
                        c.PutValue(model, s);
                    }
                    else
                    {
                        // Not valid as-is, but maybe we can convert it


                        // Do the update
                        c.PutValue(model, s);

                        // Check if it worked
                        if (c.GetStringValue(model) == s) continue; // Works okay, move on to next

                        // Could be a string representation of a type, try parsing
                        bool testresultbool = false;
                        if (bool.TryParse(s, out testresultbool))
                        {
                            // Try again
                            c.PutValue(model, testresultbool);
                            if (c.GetStringValue(model) == s) continue; // Works okay, move on to next
                        }

                        // Could be an integer
                        int testresultint = 0;
                        if (LADRlib.Misc.Parsing.TryParseInt(s, out testresultint))
                        {
                            // Try again
                            c.PutValue(model, testresultint);
                            if (c.GetStringValue(model) == s) continue; // Works okay, move on to next
                        }

                        // Potentially a double
                        double testresultdbl = 0.0;
                        if (LADRlib.Misc.Parsing.TryParseDouble(s, out testresultdbl))
                        {
                            c.PutValue(model, testresultdbl); 
                            if (c.GetStringValue(model) == s) continue;
                        }

                        // Fail
                    }
                }
            }


            // Update
            // If anything has changed we want to update those cells
            this.ResumeLayout();
            SuspendUpdates = false;
            
            // A single rebuild after the whole batch instead of one per cell.
            this.BuildList(true);


        }


        /// <summary>
        /// Copy highest variant of the selected rows down through the dataset (needs better optomisation,setting suspend/resume stops any processing).
        /// If value is not valid then this operation doesn't alter it.
        /// </summary>
        public void FillDown()
        {
            if (!Selection.SelectionPresent) return;
            int ColMin; int ColMax; int RowMin; int RowMax;
            // The span is the bounding box of all ranges, and row RowMin is the source row. This
            // must follow the SelectionPresent check because TotalSpan throws on an empty list.
            Selection.TotalSpan(out ColMin, out ColMax, out RowMin, out RowMax);

            // Get the value we want to set every row to
            object model = GetModelObject(RowMin);
            if (model == null) return;

            // Get the completed variants for each cell up until the final row
            this.SuspendLayout();
            this.SuspendUpdates = true;
            // All source values are read before any write.
            List<object> CopyValues = new List<object>();
            for (int c = ColMin; c <= ColMax; c++)
            {
                object val = GetColumn(c).GetValue(model);
                CopyValues.Add(val);
            }

            // If we didnt REPLACE the model here then it would exist into the next layout, might be preferable
            for (int c = ColMin; c <= ColMax; c++)
            {
                OLVColumn col = GetColumn(c);
                // CopyValues starts at ColMin, hence the offset.
                object val = CopyValues[c - ColMin];

                // Don't bother updating blank values or any which are already marked 'n/a' due to numerical failure.
                if (val == null || (val is string && (string.IsNullOrEmpty((string)val) || (string)val == "NaN" || (string)val == "n/a"))) continue;
                if (val is double && (Double.IsNaN((double)val) | Double.IsInfinity((double)val))) continue;

                // Copy this value to all desired cells
                for (int r = RowMin+1; r <= RowMax; r++)
                {
                    object r_model =  GetModelObject(r);
                    if (!this.Selection.Contains(c, r)) continue;
                    col.PutValue(r_model, val);
                }
            }


            // Update

            // If anything has changed we want to update those cells
            this.ResumeLayout();
            this.SuspendUpdates = false;
            this.BuildList(true);
        }

        private bool UpdateCurrentCell(CellOverEventArgs e)
        {
            // Since this fires constantly even when hovering over the same cell we want to filter out anything with changes to it
            if (CurrentColIndex == e.ColumnIndex & CurrentRowIndex == e.RowIndex) return false;

            CurrentColIndex = e.ColumnIndex;
            CurrentRowIndex = e.RowIndex;
            return true;
        }

        /// <summary>
        /// Mouse-down event (starts selection)
        /// </summary>
        private void StartNewSelection()
        {
            // Only respond to events in the desired columns
            if (ColLimitLower >= 0 & CurrentColIndex < ColLimitLower) return;
            if (ColLimitUpper >= 0 & CurrentColIndex > ColLimitUpper) return;

            // Start the drag-select event
            Dragging = true;
            // This uses the cell recorded by the last CellOver, not the mouse-down position.
            Selection.Start(CurrentColIndex, CurrentRowIndex);
            UpdateControl();
                        
        }

        /// <summary>
        /// Mouse-over-cell event while dragging (extends selection)
        /// </summary>
        private void ExtendCurrentSelection()
        {
            if (!Selection.SelectionPresent) return;

            // Don't respond to events in dimmed columns
            if (ColLimitLower >= 0 & CurrentColIndex < ColLimitLower) return;
            // Moving into dimmed columns leaves the edge at the last active cell reached.
            if (ColLimitUpper >= 0 & CurrentColIndex > ColLimitUpper) return;

            // Extend the selection boundary
            Selection.Extend(CurrentColIndex, CurrentRowIndex);
            UpdateControl();
            return;
        }

        private void RangeCheckSelection()
        {
            Selection.ConsolodateRanges();
        }

        /// <summary>
        /// Mouse-up event (ends selection)
        /// </summary>
        private void EndSelection()
        {
            // Dragging is cleared first, then, if a drag was in progress, the edge is moved to the
            // last hovered cell, then listeners are told. This also runs on every left mouse-up and
            // on focus loss, so NewSelection can fire with nothing changed.
            bool WasDragging = Dragging;
            Dragging = false;
            if (WasDragging) ExtendCurrentSelection();
            OnNewSelection();
            
        }

        /// <summary>
        /// Process using competing dialog keys - BEFORE OnKeyDown, so we can trap clipboard keystrokes. 
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Copy and paste events
            if (keyData == (Keys.V | Keys.Control) && AllowPaste && this.Focused && Selection.SelectionPresent) { Paste(); return true; }
            if (keyData == (Keys.C | Keys.Control) && AllowCopy && this.Focused && Selection.SelectionPresent) { Copy(); return true; }
            
            // Continue as planned
            return base.ProcessDialogKey(keyData);

        }

        /// <summary>
        /// Mouse-down event (starts selection)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only pick up events from LEFT button
            if (e.Button == MouseButtons.Left)
            {
                // If this is an ADD event (with pre-existing selection) as opposed to a NEW selection
                if (Selection.SelectionPresent && ModifierKeys == Keys.Shift)
                {
                    // Shift+click moves the end of the last range to the current cell and keeps
                    // its start.
                    ExtendCurrentSelection();
                }
                else
                {
                    StartNewSelection();
                }
                
            }
            base.OnMouseDown(e);

        }

        /// <summary>
        /// Mouse-up event (ends selection)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                EndSelection();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Mouse-over-cell event (both within a selection 'drag select' or not).
        /// Fires a LOT,however, so we check it.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnCellOver(CellOverEventArgs args)
        {
            if (UpdateCurrentCell(args))
            {
                // Only a change of cell extends the selection, and only while dragging.
                if (Dragging) ExtendCurrentSelection();
            }
            

            base.OnCellOver(args);
        }

        /// <summary>
        /// Control loses focus (ends a drag-select)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Leaving the control raises NewSelection even when no drag was in progress.
            EndSelection(); // stops dragonly select
            base.OnLeave(e);
        }

       

        /// <summary>
        /// Refreshes the control
        /// </summary>
        private void UpdateControl()
        {
            // Note: this is called on drag-selection updates
            
            // DEBUG Provide update that current selection has changed
            OnDebugStatusUpdate();



            // Update the control
            this.BuildList(true);
            
        }


        /// <summary>
        /// Keypress event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape means let go of the current selection
            if (e.KeyData == Keys.Escape)
            {
                ClearSelection();
                // Escape is marked handled, but the base handler is still called.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Clear the selection when edit mode starts
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCellEditStarting(BrightIdeasSoftware.CellEditEventArgs e)
        {
            // Both the start and the end of an in-place edit drop the selection and rebuild the
            // list.
            ClearSelection();
            base.OnCellEditStarting(e);
        }

        /// <summary>
        /// Clear the selection when edit mode finishes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCellEditFinishing(BrightIdeasSoftware.CellEditEventArgs e)
        {
            ClearSelection();
            base.OnCellEditFinishing(e);
        }


        /// <summary>
        /// Custom formatter suceeds base behaviour (dims columns outside the limits and recolours selected parts)
        /// </summary>
        /// <param name="args"></param>
        protected override void OnFormatCell(FormatCellEventArgs args)
        {
            // Allow default interactivity
            base.OnFormatCell(args);

            // Columns we want to isolate
            if ((ColLimitLower >= 0 && args.ColumnIndex < ColLimitLower) || (ColLimitUpper >= 0 && args.ColumnIndex > ColLimitUpper))
            {
                // We want to 'de-emphasize background colour only' of certain cells
                byte DeShadeAmount = 8;
                // Each channel is reduced by 8, so white (255) becomes 247.
                Color BackColor1 = Color.FromArgb(Dim(this.BackColor.R, DeShadeAmount), Dim(this.BackColor.G, DeShadeAmount), Dim(this.BackColor.B, DeShadeAmount));
                Color Shade = BackColor1;
                // Odd DisplayIndex values are the alternate-colour rows in display order, so the
                // dimmed shade follows the banding.
                if (this.UseAlternatingBackColors && args.DisplayIndex % 2 == 1)
                {
                    Shade = Color.FromArgb(Dim(this.AlternateRowBackColorOrDefault.R, DeShadeAmount), Dim(this.AlternateRowBackColorOrDefault.G, DeShadeAmount), Dim(this.AlternateRowBackColorOrDefault.B, DeShadeAmount));
                }

                // Set the dimmed colour
                args.SubItem.BackColor = Shade;
            }

            // Handle the colouring (selected)
            if (this.Selection.SelectionPresent && Selection.Contains(args.ColumnIndex, args.RowIndex))
            {
                Color Shade = this.SelectedCellShade;
                if (this.UseAlternatingBackColors && args.DisplayIndex % 2 == 1)
                {
                    // On odd rows the default Orange (255,165,0) becomes (239,149,0).
                    Shade = Color.FromArgb(Dim(Shade.R, 16), Dim(Shade.G, 16), Dim(Shade.B, 16));
                }

                // Set the selection colour
                args.SubItem.BackColor = Shade;
            }

            // Handle the colouring (cursor)
            if (this.DebugHotTrackCursor & (args.RowIndex == CurrentRowIndex & args.ColumnIndex == CurrentColIndex))
            {
                // Override colour on that cell
                args.SubItem.BackColor = Color.LightBlue;
            }
            
        }

        private byte Dim(byte Shade, byte Amount)
        {
            // The result is clamped at 0, so 5 - 8 gives 0 rather than wrapping.
            int Result = Shade - Amount;
            if (Result < 0) Result = 0;
            if (Result > 255) Result = 255;
            return Convert.ToByte(Result);
        }

    }
}
