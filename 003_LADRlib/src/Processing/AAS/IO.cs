/*
 * Builds the comma-separated report header and its matching rows, draws a legend bitmap for the
 * three exclusion stages and the selected interval, formats the excluded-RM message, and derives
 * major- and trace-element mass lists from quant options. The header and AASReport.ToString must
 * list the same 21 columns in the same order. The stage colour and fill getters feed both the
 * legend and the run-record highlighting, so changing one pair changes both. The trace-element
 * list is built by removing the major-element list, so the two never share a mass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.Analysis;

namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Column labels of a report file.
    /// </summary>
    internal static class AASReportHeader
    {
        public static string HeaderLine()
        {
            // Column order here must match the order in AASReport.ToString; adding, removing or
            // moving a column means changing both, or values land under the wrong label.
            return ""
                + "ProjectSweepNumber,"
                + "LocalSweepNumber,"
                + "ProjectTime,"
                + "LocalTime,"
                + "Mass,"
                + "IS,"
                + "Mass_Counts," //actual
                + "IS_Counts," //actual
                + "Mass_IS_Ratio_Initial," //Actual ratio before cleanup
                + "Mass_IS_Ratio_AfterCleanup," //Actual ratio after cleanup
                + "Mass_TheoRSD,"
                + "IS_TheoRSD,"
                + "Mass_TheoRSD_for_RatioToIS,"
                + "IS_TheoRSD_for_RatioToIS,"
                + "WindowStart,"
                + "WindowEnd,"
                + "WindowSize,"
                + "Mass_Calc_RSD_For_RatioToIS,"
                + "Mass_RatioTheoCalc,"
                + "Factor,"
                + "Mass_RatioTheoAdjCalc"
                ;
        }
    }

    /// <summary>
    /// One row of a report, in the column order of <see cref="AASReportHeader.HeaderLine"/>.
    /// </summary>
    internal class AASReport
    {
        public long ProjectSweepNumber;
        public long LocalSweepNumber;
        public double ProjectTime;
        public double LocalTime;
        public Isotope Mass;
        public Isotope IS;
        public double Mass_Counts;
        public double IS_Counts;
        public double Mass_IS_Ratio_Initial;
        public double Mass_IS_Ratio_AfterCleanup;
        public double Mass_TheoRSD;
        public double IS_TheoRSD;
        public double Mass_TheoRSD_for_RatioToIS;
        public double IS_TheoRSD_for_RatioToIS;
        public int WindowStart;
        public int WindowEnd;
        public int WindowSize;
        public double Mass_Calc_RSD_For_RatioToIS;
        public double Mass_RatioTheoCalc;
        public double Factor;
        public double Mass_RatioTheoAdjCalc;

        /// <summary>
        /// Returns all fields separated by commas.
        /// </summary>
        /// <returns></returns>
        public string ToString()
        {
            // Decimal numbers are formatted with the invariant culture, so the decimal separator
            // is never a comma and the fields can be told apart in the CSV output.
            List<String> Fields = new List<string>();
            // Integer fields use the default format, which has no decimal or group separators, so
            // no culture is passed.
            Fields.Add(ProjectSweepNumber.ToString());
            Fields.Add(LocalSweepNumber.ToString());
            Fields.Add(ProjectTime.ToString(CultureInfo.InvariantCulture));
            Fields.Add(LocalTime.ToString(CultureInfo.InvariantCulture));
            // Mass and IS are written with Isotope.ToString and must be non-null, or the call
            // throws before any text is returned.
            Fields.Add(Mass.ToString());
            Fields.Add(IS.ToString());
            Fields.Add(Mass_Counts.ToString(CultureInfo.InvariantCulture));
            Fields.Add(IS_Counts.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_IS_Ratio_Initial.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_IS_Ratio_AfterCleanup.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_TheoRSD.ToString(CultureInfo.InvariantCulture));
            Fields.Add(IS_TheoRSD.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_TheoRSD_for_RatioToIS.ToString(CultureInfo.InvariantCulture));
            Fields.Add(IS_TheoRSD_for_RatioToIS.ToString(CultureInfo.InvariantCulture));
            Fields.Add(WindowStart.ToString());
            Fields.Add(WindowEnd.ToString());
            Fields.Add(WindowSize.ToString());
            Fields.Add(Mass_Calc_RSD_For_RatioToIS.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_RatioTheoCalc.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Factor.ToString(CultureInfo.InvariantCulture));
            Fields.Add(Mass_RatioTheoAdjCalc.ToString(CultureInfo.InvariantCulture));
            return String.Join(",", Fields.ToArray());
        }
    }

    /// <summary>
    /// Each exclusion stage and the selected interval has one colour getter and one fill getter,
    /// and both the legend and the run-record highlighting read them, so charts and legend always
    /// agree.
    /// </summary>
    public class AASHelpers
    {
        /// <summary>
        /// Render a colour legend with rectangles containing hatching, transparency, and labels based on the sub-ranges selected/defined by the QS.
        /// </summary>
        /// <param name="W"></param>
        /// <param name="H"></param>
        public static Bitmap RenderColourLegend(int W, int H, Font Font)
        {
            // Any failure while drawing returns null instead of throwing; for example, a W or H of
            // zero makes the Bitmap constructor throw. Callers must therefore check for null.
            try
            {
                Bitmap bmp = new Bitmap(W, H, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                #region nesting (context)
                using (Graphics gBMP = Graphics.FromImage(bmp))
                {
                    gBMP.Clear(Color.White);
                    gBMP.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    // The swatch is a square half the bitmap height, centred vertically, with
                    // padding of half a swatch. For H = 40: bsize 20 and xpad 10, so the first box
                    // spans x 10 to 30 and y 10 to 30, its label starts at x 40, and the next box
                    // starts three paddings (30) after the label ends.
                    int bsize = H / 2;
                    int xpad = bsize / 2;
                    int xloc = xpad;
                    // Entries are laid out left to right with no wrapping; anything past W is
                    // clipped by the bitmap edge.
                    foreach (Tuple<String, Color, Plotting.CustomFillStyles.FillStyle> legend in GetColourLegend())
                    {
                        Rectangle rec = new Rectangle(xloc, H / 2 - (bsize / 2), bsize, bsize);
                        // The fill uses the legend colour at alpha 128 and alpha 64. Each brush is
                        // disposed after one rectangle, so none outlive the loop.
                        using (Brush cb = Plotting.CustomFillStyles.GetBrush(legend.Item3, Color.FromArgb(128, legend.Item2), Color.FromArgb(64, legend.Item2)))
                        {
                            gBMP.FillRectangle(cb, rec);
                        }
                        // The outline is drawn after the fill so it stays visible over the
                        // translucent hatching.
                        gBMP.DrawRectangle(Pens.Black, rec);
                        xloc = xloc + bsize + xpad;
                        SizeF msize = gBMP.MeasureString(legend.Item1, Font);
                        // The label is centred vertically on its measured height, so its middle
                        // lines up with the swatch centre.
                        Point textpoint = new Point(xloc, H / 2 - (Convert.ToInt32(msize.Height / 2f)));
                        gBMP.DrawString(legend.Item1, Font, Brushes.Black, textpoint);
                        xloc = xloc + Convert.ToInt32(msize.Width) + xpad + xpad + xpad;
                    }
                #endregion
                }
                // The Graphics object has already been disposed by the using block. The caller
                // owns the returned bitmap and is responsible for disposing it.
                return bmp;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// A new list is built on each call. Its order (stage 1, stage 2, stage 3, selected) is the
        /// left-to-right order of the legend.
        /// </summary>
        public static List<Tuple<String, Color, Plotting.CustomFillStyles.FillStyle>> GetColourLegend()
        {
            return new List<Tuple<string, Color, Plotting.CustomFillStyles.FillStyle>>()
            {
                new Tuple<String, Color, Plotting.CustomFillStyles.FillStyle>
                ("Excluded by Stage 1", GetExcludedByStage1Colour(), GetExcludedByStage1Fill()),
                new Tuple<String, Color, Plotting.CustomFillStyles.FillStyle>
                ("Excluded by Stage 2", GetExcludedByStage2Colour(), GetExcludedByStage2Fill()),
                new Tuple<String, Color, Plotting.CustomFillStyles.FillStyle>
                ("Excluded by Stage 3", GetExcludedByStage3Colour(), GetExcludedByStage3Fill()),
                new Tuple<String, Color, Plotting.CustomFillStyles.FillStyle>
                ("Selected for Analysis", GetSelectedIntervalColor(), GetSelectedIntervalFill())
            };
        }
        public static Color GetExcludedByStage1Colour()
        {
            return Color.Blue;
        }
        public static Plotting.CustomFillStyles.FillStyle GetExcludedByStage1Fill()
        {
            return Plotting.CustomFillStyles.FillStyle.HatchStyle_DashedUpwardDiagonal;
        }
        public static Color GetExcludedByStage2Colour()
        {
            return Color.Yellow;
        }
        public static Plotting.CustomFillStyles.FillStyle GetExcludedByStage2Fill()
        {
            return Plotting.CustomFillStyles.FillStyle.HatchStyle_DashedDownwardDiagonal;
        }
        public static Color GetExcludedByStage3Colour()
        {
            return Color.Red;
        }
        public static Plotting.CustomFillStyles.FillStyle GetExcludedByStage3Fill()
        {
            return Plotting.CustomFillStyles.FillStyle.HatchStyle_BackwardDiagonal;
        }
        public static Color GetSelectedIntervalColor()
        {
            return Color.Green;
        }
        public static Plotting.CustomFillStyles.FillStyle GetSelectedIntervalFill()
        {
            return Plotting.CustomFillStyles.FillStyle.None;
        }

        /// <summary>
        /// Returns a string in the format (masses assigned to show as written - e.g. only report masses + numbers):
        /// <para>The following RMs were excluded from tuning for the reasons given:</para>
        /// <para><excluded mass> <TAB> <mass that lead to exclusion> <TAB> <mass that lead to exclusion></para>
        /// <para><excluded mass> <TAB> <mass that lead to exclusion> <TAB> <mass that lead to exclusion></para>
        /// </summary>
        /// <param name="ExcludedRMs"></param>
        /// <returns></returns>
        public static String GetExcludedRMsMessage(List<Tuple<String, String>> ExcludedRMs)
        {
            // Null or empty input gives an empty string, so no heading appears when nothing was
            // excluded.
            if (ExcludedRMs == null || ExcludedRMs.Count <= 0)
            {
                return "";
            }
            StringBuilder Report = new StringBuilder();
            Report.Append("The following RMs were excluded from tuning for the reasons given:");
            Report.Append(Environment.NewLine);
            foreach (Tuple<String, String> tuple in ExcludedRMs)
            {
                // Each entry is one tab-indented line with its two items separated by a tab. Every
                // line, including the last, ends with a newline.
                Report.Append("\t" + tuple.Item1 + "\t" + tuple.Item2);
                Report.Append(Environment.NewLine);
            }
            return Report.ToString();
        }

        public static List<ElementSymbol> GetMajorElementElementsAndISs(Project WorkingProject, QuantSetup aQS)
        {
            // The element list is derived from the combined mass list, so it covers the internal
            // standards as well as the major masses.
            return IsotopeHelper.MassListToElementList(GetMajorElementMassesAndISs(WorkingProject, aQS));
        }
        public static List<Isotope> GetMajorElementMassesAndISs(Project WorkingProject, QuantSetup aQS)
        {
            // This list has already had its internal standards removed, so the loop below adds
            // back only the standards the major masses refer to.
            List<Isotope> Masses = GetMajorElementMasses(WorkingProject, aQS);
            List<Isotope> ISs = new List<Isotope>();
            foreach (Isotope mass in Masses)
            {
                Isotope IS = aQS.GetInternalStandard(mass);
                // Each standard is added once, and never when it is already one of the masses. For
                // example, masses A and B that both use standard C give A, B, C after sorting.
                if (!Masses.Contains(IS) && !ISs.Contains(IS))
                {
                    ISs.Add(IS);
                }
            }
            Masses.AddRange(ISs);
            // Sorting uses Isotope's own ordering, so standards end up interleaved with the masses
            // rather than appended.
            Masses.Sort();
            return Masses;
        }

        public static List<Isotope> GetMajorElementMasses(Project WorkingProject, QuantSetup aQS)
        {
            // The option text is parsed into masses, then cut down to those the project contains,
            // so a listed mass missing from the data is silently dropped.
            List<Isotope> Masses = IsotopeHelper.StringToMassList(aQS.QuantOptions.GetOption("AAS.002.MajSignals.TargetMasses").StringValue);
            Masses = IsotopeHelper.FilterMassListToProject(Masses, WorkingProject); //filters to only those that are available in file
            //Remove the IS's
            for (int i = Masses.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt never shifts an element that has not
                // been visited yet. A mass whose internal standard is itself is treated as a
                // standard and removed.
                Isotope m = Masses[i];
                Isotope IS = aQS.GetInternalStandard(m);
                if (m.Equals(IS))
                {
                    Masses.RemoveAt(i);
                }
            }
            return Masses;
        }

        public static List<Isotope> GetTraceElementMasses(Project WorkingProject, QuantSetup aQS)
        {
            // Trace masses come from their own option but go through the same parsing and project
            // filtering as the major masses.
            List<Isotope> Masses = IsotopeHelper.StringToMassList(aQS.QuantOptions.GetOption("AAS.002.TraceElements.TargetMasses").StringValue);
            Masses = IsotopeHelper.FilterMassListToProject(Masses, WorkingProject); //filter masses to accessible columns in the file.
            // A mass listed in both options is kept only as a major element. Because the major
            // list is recomputed here, both options and the project filter affect the result.
            List<Isotope> MajorElementMasses = GetMajorElementMasses(WorkingProject, aQS);
            for (int i = Masses.Count - 1; i >= 0; i--)
            {
                Isotope m = Masses[i];
                if (MajorElementMasses.Contains(m)) //remove the major element masses, which we've already processed.
                {
                    Masses.RemoveAt(i);
                }
            }
            //Remove the IS's
            for (int i = Masses.Count - 1; i >= 0; i--)
            {
                // Standards are removed the same way as in GetMajorElementMasses. Running this
                // after the major-mass removal gives the same result as running it before.
                Isotope m = Masses[i];
                Isotope IS = aQS.GetInternalStandard(m);
                if (m.Equals(IS))
                {
                    Masses.RemoveAt(i);
                }
            }
            return Masses;
        }
    }
}
