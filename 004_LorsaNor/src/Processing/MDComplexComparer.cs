/*
 * Orders ObjectListView rows by several columns in turn, for use as a row comparer. For each
 * listed name the matching column is found among all the view's columns, and the two rows' display
 * strings are compared ignoring case. The first unequal column decides the result. Names that
 * match no column are skipped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace LorsaNor.Processing
{
    /// <summary>
    /// IComparer implementation that compares multiple fields by sorting column n-1 
    /// for columns 1...n.
    /// </summary>
    public class MDComplexComparer : System.Collections.Generic.IComparer<BrightIdeasSoftware.OLVListItem>
    {
        #region Protected Properties

        protected BrightIdeasSoftware.ObjectListView oOLV;  // Object List View
        /// <summary>
        /// Array order sets priority: a later column is only consulted when every earlier one ties.
        /// </summary>
        protected String[] aColumnList;                     // List of column names
        protected SortOrder nSortOrder;                     // Sorting order

        #endregion

        public MDComplexComparer(BrightIdeasSoftware.ObjectListView oLV, String[] aColList, SortOrder nSort)
        {
            oOLV = oLV;
            aColumnList = aColList;
            nSortOrder = nSort;
        }


        #region IComparer<OLVListItem> Members

        public int Compare(OLVListItem oX, OLVListItem oY)
        {
            int nCompare = 0;
            String szX, szY;
            OLVColumn oColumn;

            foreach (String szColumn in aColumnList)
            {
                // get the column
                oColumn = null;
                // The lookup is repeated on every comparison, and the first column with a matching
                // Name wins.
                foreach (OLVColumn oCol in oOLV.AllColumns)
                {
                    if (oCol.Name == szColumn)
                    {
                        oColumn = oCol;
                        break;
                    }
                }

                if (oColumn != null)
                {
                    szX = oColumn.GetStringValue(oX.RowObject);
                    szY = oColumn.GetStringValue(oY.RowObject);
                    // Display text is compared, not underlying values, so "10" sorts before "9".
                    nCompare = String.Compare(szX, szY, StringComparison.InvariantCultureIgnoreCase);
                    if (nCompare != 0)
                    {
                        break;
                    }
                }
            }
            // Negating the combined result makes every column sort in the same direction, while
            // ties stay 0.
            if (nSortOrder == SortOrder.Descending)
            {
                nCompare = 0 - nCompare;
            }
            return nCompare;
        }

        #endregion
    }
}
