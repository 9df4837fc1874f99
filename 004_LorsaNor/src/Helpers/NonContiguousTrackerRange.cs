using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Provide access to multiple contiguous selections of range (but not really implemented yet)
    /// </summary>
    public class NonContiguousTrackerRange  
    {

        /// <summary>
        /// The list of current selections
        /// </summary>
        public List<ContiguousTrackerRange> SelectedRanges = new List<ContiguousTrackerRange>();

        /// <summary>
        /// Get the extremities of positions covered by all (contiguous) selections
        /// </summary>
        public void TotalSpan(out int ColStart, out int ColEnd, out int RowStart, out int RowEnd)
        {
            // Min and Max throw InvalidOperationException on an empty list, so callers must check
            // SelectionPresent first.
            List<int> Cols = new List<int>();
            List<int> Rows = new List<int>();
            foreach (var r in this.SelectedRanges)
            {
                Cols.Add(r.SelectionStart_ColIndex);
                Cols.Add(r.SelectionEnd_ColIndex);
                Rows.Add(r.SelectionStart_RowIndex);
                Rows.Add(r.SelectionEnd_RowIndex);
            }
            ColStart = Cols.Min();
            ColEnd = Cols.Max();
            RowStart = Rows.Min();
            RowEnd = Rows.Max();
        }


        /// <summary>
        /// Start a new selection at the given cell
        /// </summary>
        public void Start(int Col, int Row )
        {
            // Starting discards every earlier range, leaving exactly one single-cell range.
            SelectedRanges.Clear();
            SelectedRanges.Add(new ContiguousTrackerRange(Col, Row, Col, Row));
        }

        /// <summary>
        /// Extend the current selection to the position supplied
        /// </summary>
        /// <param name="Col"></param>
        /// <param name="Row"></param>
        public void Extend(int Col, int Row)
        {
            if (this.SelectedRanges.Count == 0) // Just in case
            {
                // Extending with no range creates a single-cell range at the given cell.
                SelectedRanges.Add(new ContiguousTrackerRange(Col, Row, Col, Row));
            }
            else
            {
                // Only the end of the last range changes; its start stays put.
                SelectedRanges[SelectedRanges.Count - 1].SelectionEnd_ColIndex = Col;
                SelectedRanges[SelectedRanges.Count - 1].SelectionEnd_RowIndex = Row;
            }
            
        }


        /// <summary>
        /// Determines if the current selection contains a given cell
        /// </summary>
        /// <param name="Col"></param>
        /// <param name="Row"></param>
        /// <returns></returns>
        public bool Contains(int Col, int Row)
        {
            foreach (var r in this.SelectedRanges)
            {
                if (r.Contains(Col, Row)) return true;
            }
            return false;
        }

        /// <summary>
        /// True if the entire selection consists of a single cell
        /// </summary>
        public bool SingleCell
        {
            get
            {
                if (this.SelectedRanges.Count != 1) return false;
                return this.SelectedRanges[0].SingleCell;
            }
        }

        /// <summary>
        /// Returns true if any selections are registered
        /// </summary>
        public bool SelectionPresent
        {
            get
            {
                // A single cell counts as a selection.
                return this.SelectedRanges.Count > 0;
            }

        }

        /// <summary>
        /// Rmove all selections
        /// </summary>
        public void Clear()
        {
            this.SelectedRanges.Clear();
        }


        /// <summary>
        /// Simplify overlapping selections to try making as few contiguous selections as possible.
        /// </summary>
        public void ConsolodateRanges()
        {
            // Trivial case 1 - nothing to merge
            if (SelectedRanges.Count <= 1) return;

            // Ensure each point does not have an inverted order otherwise the sorting won't work correctly
            foreach (var range in SelectedRanges)
            {
                range.ValidateOrder();
            }
            // Sort left-to-right and top-to-bottom, where all start-points must have increasing order up the hierarchy so we don't need all four corners to get a selection into an appropriate order
            SelectedRanges.Sort();

            List<ContiguousTrackerRange> ClearList = new List<ContiguousTrackerRange>();
            // Each range is compared only with the next one, and after a merge the absorbed range
            // is skipped. So one pass over three adjoining ranges A, B, C yields A+B and C.
            for (int n=0; n < SelectedRanges.Count() - 1; n++)
            {
                if (SelectedRanges[n].AdjoinsX(SelectedRanges[n + 1]))
                {
                    // The merged range takes the neighbour's end column; AdjoinsX has already
                    // required equal row spans.
                    SelectedRanges[n].SelectionEnd_ColIndex = SelectedRanges[n + 1].SelectionEnd_ColIndex;
                    ClearList.Add(SelectedRanges[n + 1]);
                    n++; continue;
                }
                if (SelectedRanges[n].AdjoinsY(SelectedRanges[n + 1]))
                {
                    SelectedRanges[n].SelectionEnd_RowIndex = SelectedRanges[n + 1].SelectionEnd_RowIndex;
                    ClearList.Add(SelectedRanges[n + 1]);
                    n++; continue;
                }

                


            }
            // Removal waits until after the scan so the indices used above stay valid.
            foreach (var r in ClearList)
            {
                SelectedRanges.Remove(r);
            }
        }


        
    }

}
