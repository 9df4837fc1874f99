using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using BrightIdeasSoftware;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Here we provide a representation of what we want to select for interaction with Tracker
    /// </summary>
    public class ContiguousTrackerRange
    {
        /// <summary>
        /// Indices are inclusive at both ends; a single cell has start equal to end. Start is not
        /// guaranteed to be less than or equal to End until ValidateOrder has run.
        /// </summary>
        public int SelectionStart_ColIndex;
        public int SelectionStart_RowIndex;
        public int SelectionEnd_ColIndex;
        public int SelectionEnd_RowIndex;


        /// <summary>
        /// Represent this range as a rectangle (with row/col values converted down to indices, overwriting the rectangle defintion)
        /// If the real range is negative width/height then it realigns the rectangle to a positive orientation.
        /// </summary>
        /// <returns></returns>
        public Rectangle ToRectangle()
        {
            // This normalises the fields in place, so reading the rectangle changes the range.
            this.ValidateOrder(); // We cannot trust the ordering of the range edges
            // Columns 1..3 and rows 4..4 give Rectangle(1, 4, 2, 0).
            return new Rectangle(SelectionStart_ColIndex, SelectionStart_RowIndex, SelectionEnd_ColIndex - SelectionStart_ColIndex, SelectionEnd_RowIndex - SelectionStart_RowIndex);
        }


        /// <summary>
        /// If this cell is one of the selection members
        /// </summary>
        /// <param name="Col"></param>
        /// <param name="Row"></param>
        /// <returns></returns>
        public bool Contains(int Col, int Row)
        {
            // Contains also reorders the fields in place as a side effect.
            ValidateOrder(); // Cannot trust the order of the range edges, may have been enetered using context of opposite to left->right, top->bottom
            if (Col < SelectionStart_ColIndex) return false;
            if (Col > SelectionEnd_ColIndex) return false;
            if (Row < SelectionStart_RowIndex) return false;
            if (Row > SelectionEnd_RowIndex) return false;
            return true;
        }


        /// <summary>
        /// Determines if the selected range is a single cell or more.
        /// </summary>
        public bool SingleCell
        {
            // Equality does not depend on edge order, so no reordering is needed here.
            get { return (this.SelectionStart_ColIndex == this.SelectionEnd_ColIndex && this.SelectionStart_RowIndex == SelectionEnd_RowIndex); }
        }

        /// <summary>
        /// Hold references to matching up limits of our spreadsheet-like control
        /// </summary>
        /// <param name="Start_Col"></param>
        /// <param name="Start_Row"></param>
        /// <param name="End_Col"></param>
        /// <param name="End_Row"></param>
        public ContiguousTrackerRange(int Start_Col, int Start_Row, int End_Col, int End_Row)
        {
            this.SelectionStart_ColIndex = Start_Col;
            this.SelectionStart_RowIndex = Start_Row;
            this.SelectionEnd_ColIndex = End_Col;
            this.SelectionEnd_RowIndex = End_Row;
            this.ValidateOrder();
        }

        /// <summary>
        /// For contiguous selection entry we cannot allow selections that are 'reversed'
        /// </summary>
        public void ValidateOrder()
        {
            List<int> Cols = new List<int>() { this.SelectionStart_ColIndex, this.SelectionEnd_ColIndex };
            List<int> Rows = new List<int>() { this.SelectionStart_RowIndex, this.SelectionEnd_RowIndex };
            // Each axis is sorted on its own: start (5,2) and end (3,7) become start (3,2) and end
            // (5,7).
            this.SelectionStart_ColIndex = Cols.Min();
            this.SelectionStart_RowIndex = Rows.Min();
            this.SelectionEnd_ColIndex = Cols.Max();
            this.SelectionEnd_RowIndex = Rows.Max();
        }


        /// <summary>
        /// Determines if the selections abutt in the X direction - needs to be the same vertical span to be considered
        /// </summary>
        /// <param name="OtherRange"></param>
        /// <returns></returns>
        public bool AdjoinsX(ContiguousTrackerRange OtherRange)
        {
            this.ValidateOrder();
            OtherRange.ValidateOrder();
            if (!(this.SelectionStart_RowIndex == OtherRange.SelectionStart_RowIndex & this.SelectionEnd_RowIndex == OtherRange.SelectionEnd_RowIndex)) return false;
            // Row spans must match exactly. The test checks that the column spans touch or leave
            // no gap between them, so overlapping ranges also count.
            return OtherRange.SelectionStart_ColIndex <= this.SelectionEnd_ColIndex + 1 && OtherRange.SelectionEnd_ColIndex >= this.SelectionStart_ColIndex - 1;
        }


        /// <summary>
        /// Determines if the selections abutt in the Y direction - needs to be the same horizontal span to be considered
        /// </summary>
        /// <param name="OtherRange"></param>
        /// <returns></returns>
        public bool AdjoinsY(ContiguousTrackerRange OtherRange)
        {
            this.ValidateOrder();
            OtherRange.ValidateOrder();
            if (!(this.SelectionStart_ColIndex== OtherRange.SelectionStart_ColIndex & this.SelectionEnd_ColIndex == OtherRange.SelectionEnd_ColIndex)) return false;
            // Column spans must match exactly. Overlapping ranges also count as adjoining.
            return OtherRange.SelectionStart_RowIndex <= this.SelectionEnd_RowIndex + 1 && OtherRange.SelectionEnd_RowIndex >= this.SelectionStart_RowIndex - 1;
        }

    }
}
