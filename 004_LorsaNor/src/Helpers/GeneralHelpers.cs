/*
 * Extension that copies a ListView's selected indices, in collection order, into a new List<int>.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    public static class GeneralHelpers
    {

        public static List<int> ConvertToIntList(this ListView.SelectedIndexCollection SelectedIndices)
        {
            List<int> Dest = new List<int>();
            foreach (int i in SelectedIndices)
                Dest.Add(i);
            return Dest;
        }
    }
}
