/*
 * Supplies small helper types for the user interface. One row pairs a radiogenic or quantified
 * ratio with laser parameters and a mask; the mask decides which parameters show as text. Another
 * row holds drift values keyed by mass or ratio and reads missing ones back as NaN. Two routines
 * wrap a control in a fixed 800x600 modal dialog. A final table row places a time period inside
 * its containing log book entry. The row types share no state: each is built from its inputs and
 * then read through properties or lookups, and equality and ordering let rows be compared and
 * sorted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LADRlib.LogBook;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib;
using LADRlib.MathLib;

using System.Drawing;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Groups the nested row and form helper types; the outer class holds no state of its own.
    /// </summary>
    public class ThrowAwayObjects
    {
        /// <summary>
        /// Holds either a radiogenic ratio or a quantified ratio, depending on which constructor
        /// built it, with the other slot left null; the Aspect properties turn the row into display
        /// text.
        /// </summary>
        public class RatioLaserParamsRow : IComparable<RatioLaserParamsRow>, IEquatable<RatioLaserParamsRow>
        {
            public RadiogenicRatio aRadiogenicRatio;
            public QuantifiedRatio aQuantRatio;
            public LaserParams Params;
            public LaserParamsMask ParamsMask;

            /// <summary>
            /// Shown in place of a laser parameter whose compare flag in the mask is off.
            /// </summary>
            const string IgnoredParamsPlaceholder = "Any";

            /// <summary>
            /// Leaves aQuantRatio null, so AspectRatio and AspectSRM take the radiogenic branch.
            /// </summary>
            public RatioLaserParamsRow(RadiogenicRatio _Ratio, LaserParams _Params, LaserParamsMask _ParamsMask, bool _UseAgilentFormat)
            {
                aRadiogenicRatio = _Ratio;
                Params = _Params;
                ParamsMask = _ParamsMask;
            }

            /// <summary>
            /// Leaves aRadiogenicRatio null, so the ratio and SRM properties fall through to the
            /// quantified ratio.
            /// </summary>
            public RatioLaserParamsRow(QuantifiedRatio _Ratio, LaserParams _Params, LaserParamsMask _ParamsMask, bool _UseAgilentFormat)
            {
                aQuantRatio = _Ratio;
                Params = _Params;
                ParamsMask = _ParamsMask;
            }

            public static bool operator !=(RatioLaserParamsRow RLPR1, RatioLaserParamsRow RLPR2)
            {
                // Casting to object makes these null tests reference comparisons; comparing the
                // typed operands would call this operator again and recurse.
                if ((object)RLPR1 == null && (object)RLPR2 == null) return false;
                if ((object)RLPR1 != null && (object)RLPR2 == null) return true;
                if ((object)RLPR1 == null && (object)RLPR2 != null) return true;
                return !RLPR1.Equals(RLPR2);
            }

            /// <summary>
            /// Mirrors the inequality operator: two nulls are equal, a single null is not, and
            /// otherwise Equals decides.
            /// </summary>
            public static bool operator ==(RatioLaserParamsRow RLPR1, RatioLaserParamsRow RLPR2)
            {
                if ((object)RLPR1 == null && (object)RLPR2 == null) return true;
                if ((object)RLPR1 != null && (object)RLPR2 == null) return false;
                if ((object)RLPR1 == null && (object)RLPR2 != null) return false;
                return RLPR1.Equals(RLPR2);
            }

            /// <summary>
            /// Two rows are equal when each ratio slot matches, with null matching only null, and
            /// both the laser parameters and the mask are equal.
            /// </summary>
            public bool Equals(RatioLaserParamsRow other)
            {
                // Goes through the == operator, which returns true here only when other is null.
                if (other == null) return false;

                if (aRadiogenicRatio == null)
                {
                    if (other.aRadiogenicRatio != null) return false;
                }
                else if (!aRadiogenicRatio.Equals(other.aRadiogenicRatio)) return false;

                if (aQuantRatio == null)
                {
                    if (other.aQuantRatio != null) return false;
                }
                else if (!aQuantRatio.Equals(other.aQuantRatio)) return false;

                if (!Params.Equals(other.Params)) return false;

                if (!ParamsMask.Equals(other.ParamsMask)) return false;

                return true;
            }

            /// <summary>
            /// Combines the same fields Equals compares and skips a null ratio slot, so equal rows
            /// give equal hashes; with only Params and ParamsMask set the result is (17*31 + Params
            /// hash)*31 + mask hash.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 17;

                if (aRadiogenicRatio != null)
                {
                    hash = (hash * 31) + aRadiogenicRatio.GetHashCode();
                }

                if (aQuantRatio != null)
                {
                    hash = (hash * 31) + aQuantRatio.GetHashCode();
                }

                hash = (hash * 31) + Params.GetHashCode();

                hash = (hash * 31) + ParamsMask.GetHashCode();

                return hash;
            }

            public string AspectRatio
            {
                get
                {
                    // A radiogenic ratio takes precedence; a quantified ratio shows the text of
                    // its MassRatio.
                    if (aRadiogenicRatio != null)
                        return aRadiogenicRatio.Name;
                    else if (aQuantRatio != null)
                        return aQuantRatio.MassRatio.ToString();
                    else
                        return "---"; //this shouldn't happen though
                }
            }
            public string AspectSRM
            {
                get
                {
                    if (aRadiogenicRatio != null)
                    {
                        return aRadiogenicRatio.SRMName;
                    }
                    else if (aQuantRatio != null && aQuantRatio.StandardReferenceMaterials.Count > 0)
                    {
                        return aQuantRatio.StandardReferenceMaterials[0];
                    }
                    else
                    {
                        return "---"; //this shouldn't happen though
                    }
                }
            }
            public string AspectSpotSize
            {
                get
                {
                    // F0 rounds to a whole number, so a spot size of 50.4 shows as 50.
                    if (ParamsMask.CompareSpotSize)
                        return Params.SpotSize.ToString("F0");
                    else
                        return IgnoredParamsPlaceholder;
                }
            }
            public string AspectRepRate
            {
                get
                {
                    // F1 keeps one decimal, so a rate of 10 shows as 10.0.
                    if (ParamsMask.CompareRepRate)
                        return Params.RepRate.ToString("F1");
                    else
                        return IgnoredParamsPlaceholder;
                }
            }
            public string AspectFluence
            {
                get
                {
                    if (ParamsMask.CompareFluence)
                        return Params.Fluence.ToString("F1");
                    else
                        return IgnoredParamsPlaceholder;
                }
            }
            public string AspectType
            {
                get
                {
                    if (ParamsMask.CompareTypeOfAblation)
                        return Params.TypeOfAblation.ToString();
                    else
                        return IgnoredParamsPlaceholder;
                }
            }
            public string AspectScanRate
            {
                get
                {
                    if (ParamsMask.CompareScanRate)
                        return Params.ScanRate.ToString("F1");
                    else
                        return IgnoredParamsPlaceholder;
                }
            }

            /// <summary>
            /// Orders by the radiogenic ratio's first mass, then second mass, then SRM name, then
            /// spot size, so both rows need aRadiogenicRatio set; a null other row counts as equal.
            /// </summary>
            public int CompareTo(RatioLaserParamsRow OtherRow)
            {
                if (OtherRow == null) return 0;

                //Compare mass1.
                if (aRadiogenicRatio.Ratio.Mass1 != OtherRow.aRadiogenicRatio.Ratio.Mass1)
                    return aRadiogenicRatio.Ratio.Mass1.CompareTo(OtherRow.aRadiogenicRatio.Ratio.Mass1);

                //Compare mass2.
                if (aRadiogenicRatio.Ratio.Mass2 != OtherRow.aRadiogenicRatio.Ratio.Mass2)
                    return aRadiogenicRatio.Ratio.Mass2.CompareTo(OtherRow.aRadiogenicRatio.Ratio.Mass2);

                //Compare SRM.
                if (aRadiogenicRatio.SRMName != OtherRow.aRadiogenicRatio.SRMName)
                    return aRadiogenicRatio.SRMName.CompareTo(OtherRow.aRadiogenicRatio.SRMName);

                //Compare spot size.
                return Params.SpotSize.CompareTo(OtherRow.Params.SpotSize);
            }

        }

        /// <summary>
        /// One table row of drift values for a QS, SRM and IS combination under given laser
        /// conditions, keyed by mass or ratio result key.
        /// </summary>
        public class DriftRow : IComparable<DriftRow>
        {
            public Dictionary<MassRatioResultKey, double> DriftValues;
            public String QS;
            public String SRM;
            public String IS;
            public String LaserConditions;

            /// <summary>
            /// Returns NaN instead of throwing when the dictionary or the key is null or the key is
            /// absent.
            /// </summary>
            public double GetValue(MassRatioResultKey RatioKey)
            {
                if (DriftValues == null) return double.NaN;
                if (RatioKey == null) return double.NaN;
                double driftValue;
                if (DriftValues.TryGetValue(RatioKey, out driftValue))
                {
                    return driftValue;
                }
                else
                {
                    return double.NaN;
                }
            }

            public string GetValueAsString(MassRatioResultKey RatioKey, int Precision)
            {
                double MyValue;
                MyValue = GetValue(RatioKey);
                // NaN, including a missing key, shows as an empty cell; otherwise N formatting
                // applies the given decimals, so 1234.5 with precision 2 gives 1,234.50 under a
                // culture that groups with commas.
                if (double.IsNaN(MyValue))
                    return "";
                else
                    return MyValue.ToString("N" + Precision.ToString());
            }

            public void Set(MassRatioResultKey RatioKey, double DriftValue)
            {
                // Recreates the dictionary if it was set to null; an existing key is overwritten.
                if (DriftValues == null) DriftValues = new Dictionary<MassRatioResultKey, double>();
                DriftValues[RatioKey] = DriftValue;
            }

            public DriftRow(String _QS, String _SRM, String _IS, String _LaserConditions)
            {
                QS = _QS;
                IS = _IS;
                SRM = _SRM;
                LaserConditions = _LaserConditions;
                // Starts empty so Set and the lookups work at once.
                DriftValues = new Dictionary<MassRatioResultKey, double>();
            }

            /// <summary>
            /// For values 0.9, 1.2 and 1.05 the result is 0.9 and 1.2. With no entries the outputs
            /// stay at double.MaxValue and double.MinValue, so the minimum ends above the maximum;
            /// NaN entries fail both comparisons and are skipped.
            /// </summary>
            public void GetMinMaxDrift(out double MinDrift, out double MaxDrift)
            {
                MinDrift = double.MaxValue;
                MaxDrift = double.MinValue;

                foreach (KeyValuePair<MassRatioResultKey, double> kvPair in DriftValues)
                {
                    if (kvPair.Value < MinDrift) MinDrift = kvPair.Value;
                    if (kvPair.Value > MaxDrift) MaxDrift = kvPair.Value;
                }
            }

            public List<MassRatioResultKey> GetMasses()
            {
                List<MassRatioResultKey> massList = new List<MassRatioResultKey>();

                foreach (KeyValuePair<MassRatioResultKey, double> kvPair in DriftValues)
                {
                    // Trace element keys count as masses, while GetRatios takes the U-Pb dating
                    // and quantified ratio keys; a key with any other purpose appears in neither
                    // list.
                    if (kvPair.Key.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                    {
                        massList.Add(kvPair.Key);
                    }
                }

                return massList;
            }

            public List<MassRatioResultKey> GetRatios()
            {
                List<MassRatioResultKey> ratioList = new List<MassRatioResultKey>();

                foreach (KeyValuePair<MassRatioResultKey, double> kvPair in DriftValues)
                {
                    if (kvPair.Key.QuantPurpose == QuantificationPurpose.UPbDating || kvPair.Key.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        ratioList.Add(kvPair.Key);
                    }
                }

                return ratioList;
            }

            /// <summary>
            /// Sorts by QS, then SRM, then IS, using string CompareTo; a null other row counts as
            /// equal.
            /// </summary>
            public int CompareTo(DriftRow OtherRow)
            {
                if (OtherRow == null) return 0;

                if (QS == OtherRow.QS && SRM == OtherRow.SRM)
                    return IS.CompareTo(OtherRow.IS);
                else if (QS == OtherRow.QS)
                    return SRM.CompareTo(OtherRow.SRM);
                else
                    return QS.CompareTo(OtherRow.QS);
            }
        }

        /// <summary>
        /// This is a static class container holding form objects that are not really meant to be thrown away. 
        /// </summary>
        public static class Forms
        {

            //Displays the "throw away" pictorial objects.
            public static void ShowThrowAwayForm(Form Parent, PictureBox ThrowAwayPB, string Title)
            {
                // The using block disposes the dialog once ShowDialog returns, and disposing a
                // form also disposes the PictureBox in its Controls, so the caller cannot show the
                // same box again.
                using (Form MyForm = new Form())
                {
                    // Fixed border with no maximize or minimize keeps the dialog at this size, so
                    // the added control sits in a frame of known dimensions.
                    MyForm.Size = new Size(800, 600);

                    //Put the form smack dab in the middle.
                    MyForm.StartPosition = FormStartPosition.CenterParent;

                    MyForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                    MyForm.MaximizeBox = false; //Not maximizeable since i'm hard wired to 800x600 size.
                    MyForm.MinimizeBox = false;

                    MyForm.ShowInTaskbar = false;

                    //Set the text.
                    MyForm.Text = Title;

                    //Put the picture box in it.
                    MyForm.Controls.Add(ThrowAwayPB);

                    //Show the results.
                    MyForm.ShowDialog(Parent);
                }
            }

            //Displays the "throw away" control objects.
            public static void ShowThrowAwayForm(Form Parent, Control ThrowAwayControl, string Title)
            {
                // Same dialog as the PictureBox overload; a PictureBox argument binds to that more
                // specific overload and any other control to this one. This control is also
                // disposed along with the form.
                using (Form MyForm = new Form())
                {
                    MyForm.Size = new Size(800, 600);

                    //Put the form smack dab in the middle.
                    MyForm.StartPosition = FormStartPosition.CenterParent;

                    MyForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                    MyForm.MaximizeBox = false; //Not maximizeable since i'm hard wired to 800x600 size.
                    MyForm.MinimizeBox = false;

                    MyForm.ShowInTaskbar = false;

                    //Set the text.
                    MyForm.Text = Title;

                    //Put the control in it.
                    MyForm.Controls.Add(ThrowAwayControl);

                    //Show the results.
                    MyForm.ShowDialog(Parent);
                }
            }

        }

        /// <summary>
        /// This object is the row that gets displayed in an objectlistview for a collection of TimePeriods.
        /// 
        /// 
        /// In this way, we want to select only rows that correspond to a particular spanning logbookentry period, and 
        /// we want the times displayed to be the times within that entry.
        /// </summary>
        public class TimeSpanForTable
        {
            /// <summary>
            /// Stays null when the period lies in no log book entry.
            /// </summary>
            public Image SampleTypeComboIcon;
            /// <summary>
            /// Set to -1 when the period has no containing entry.
            /// </summary>
            public int SampleTypeIconIndex;
            public string SampleName;

            public bool Selected; //if the checkbox is selected. 
            
            //Times relative to the logbookentry.
            public double LocalStartTime;
            public double LocalEndTime;

            //Times spanning the whole experiment.
            public double StartTime;
            public double EndTime;

            /// <summary>
            /// Copied from the period rather than computed from the start and end times.
            /// </summary>
            public double TotalTimeSpan; //the time span of the region.


            //This is only meaningful if the row is a signal or background
            public string Background;

            public SampleType SampleType;

            /// <summary>
            /// Rebuilds the period from the experiment-wide times, not the entry-relative ones.
            /// </summary>
            public TimePeriod GetTimePeriod()
            {
                return new TimePeriod(StartTime, EndTime);
            }

            /// <summary>
            /// Looks up the log book entry that contains the period; when one is found, the icon,
            /// name, type and entry-relative times come from it, otherwise placeholders fill the
            /// row. Background is not set here.
            /// </summary>
            public TimeSpanForTable(TimePeriod TP, ProjectLogBook LB)
            {
                StartTime = TP.StartTime;
                EndTime = TP.EndTime;
                TotalTimeSpan = TP.TotalTimeSpan;
                LogBookEntry ParentLBE = LB.GetContainingSample(TP);

                if (ParentLBE != null)
                {
                    SampleTypeComboIcon = GUIHelpers.GetComboIcon(ParentLBE.LogBookEntryType);
                    SampleTypeIconIndex = LogBookTypeHelper.LogBookTypeToIndex(ParentLBE.MasterLogBookEntryType);
                    SampleName = ParentLBE.SampleName;
                    SampleType = ParentLBE.MasterLogBookEntryType;

                    //Tabulate the local times.
                    LocalStartTime = ParentLBE.GetSampleSpanRelativeTimepoint(TP.StartTime);
                    LocalEndTime = ParentLBE.GetSampleSpanRelativeTimepoint(TP.EndTime);
                }
                else
                {
                    SampleName = "--";
                    SampleTypeIconIndex = -1;
                    SampleType = SampleType.Unknown;
                    LocalEndTime = 0;
                    LocalStartTime = 0;
                    
                }

                // Every new row starts checked.
                Selected = true;

            }

        }

    }

   
}
