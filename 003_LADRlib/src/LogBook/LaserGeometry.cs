using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LADRlib.LogBook
{
    /// <summary>
    /// The stage positions an ablation passed through, in the order the laser log or log book gave
    /// them. A point is written "[X Y]" or "[X Y Z]".
    /// </summary>
    [Serializable]
    public class LaserGeometry
    {
        /// <summary>
        /// Each point holds X and Y, and Z when one was given.
        /// </summary>
        public List<double[]> Points = new List<double[]>();

        /// <summary>
        /// A scan (line or raster) has more than one point; a spot has one.
        /// </summary>
        public bool IsAScan
        {
            get { return Points.Count > 1; }
        }

        public LaserGeometry() { }

        /// <summary>
        /// Starts a fresh list of NumPoints unset points, to be filled with SetPoint.
        /// </summary>
        public void InitialisePoints(int NumPoints)
        {
            Points = new List<double[]>(NumPoints);
            for (int i = 0; i < NumPoints; i++)
            {
                Points.Add(null);
            }
        }

        /// <summary>
        /// Parses "X Y", "X Y Z", with or without brackets and with spaces, commas or semicolons between the
        /// numbers, into point Index. Returns false when the text is not two or three numbers.
        /// </summary>
        public bool SetPoint(int Index, string PointText)
        {
            if (Index < 0 || Index >= Points.Count || PointText == null) return false;
            string[] Fields = PointText.Trim().Trim('[', ']').Split(new char[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (Fields.Length < 2 || Fields.Length > 3) return false;
            double[] Coordinates = new double[Fields.Length];
            for (int i = 0; i < Fields.Length; i++)
            {
                if (!Misc.Parsing.TryParseDouble(Fields[i], out Coordinates[i])) return false;
            }
            Points[Index] = Coordinates;
            return true;
        }

        public LaserGeometry Clone()
        {
            LaserGeometry R = new LaserGeometry();
            foreach (double[] P in Points)
            {
                R.Points.Add(P == null ? null : (double[])P.Clone());
            }
            return R;
        }

        /// <summary>
        /// The points as "[X Y][X Y]", the form FromString reads back.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(Points.Where(P => P != null).Select(P => "[" + string.Join(" ", P.Select(v => v.ToString(CultureInfo.InvariantCulture))) + "]"));
        }

        /// <summary>
        /// Replaces the points with those in the text, one per bracketed group. Text that is not
        /// a valid point list leaves no points.
        /// </summary>
        public void FromString(string Text)
        {
            List<string> Groups = Misc.Parsing.SplitGeometryList(Text);
            InitialisePoints(Groups.Count);
            for (int i = 0; i < Groups.Count; i++)
            {
                if (!SetPoint(i, Groups[i]))
                {
                    Points.Clear();
                    return;
                }
            }
        }
    }
}
