/*
 * Converts between SampleType values and three outside forms: free-text flags split into words,
 * fixed display labels, and list indexes 0 to 5. MakeSampleTypeComboKey folds a set of types into
 * one string key that does not depend on input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;

namespace LADRlib.LogBook
{
    public static class LogBookTypeHelper
    {
        /// <summary>
        /// The flag is trimmed and lower-cased before the word lists are tested. The tests run
        /// calibration, secondary, interference, map, then background, so the first list that
        /// matches decides, and a flag matching none is Unknown. A null flag throws at Trim.
        /// </summary>
        public static SampleType SampleFlagType(string flag)
        {
            List<string> CalibrationText = new List<string>();
            CalibrationText.Add("primary");
            CalibrationText.Add("calibration");
            List<string> SecondaryText = new List<string>() { "secondary" };
            List<string> BackgroundText = new List<string>() { "background", "gasblank", "bkg" };
            List<string> InterferenceText = new List<string>() { "interference" };
            List<string> imageText = new List<string>() { "map", "image" };

            string testvalue = flag.Trim().ToLowerInvariant();

            if (LADRlib.Misc.Parsing.Contains(CalibrationText, testvalue)) return SampleType.CalibrationStandard;
            else if (LADRlib.Misc.Parsing.Contains(SecondaryText, testvalue)) return SampleType.SecondaryReferenceMaterial;
            else if (LADRlib.Misc.Parsing.Contains(InterferenceText, testvalue)) return SampleType.InterferenceStandard;
            else if (LADRlib.Misc.Parsing.Contains(imageText, testvalue)) return SampleType.Map;
            else if (LADRlib.Misc.Parsing.Contains(BackgroundText, testvalue)) return SampleType.Background;
            return SampleType.Unknown;
        }

        /// <summary>
        /// Splits on underscores and drops empty pieces, so "primary_map" is classified as
        /// "primary" and "map" separately, and "__" gives an empty list. The result keeps the
        /// pieces' order and any repeats.
        /// </summary>
        public static List<SampleType> SampleFlagTypes(string SampleTypes)
        {
            List<SampleType> ans = new List<SampleType>();

            string[] spl = SampleTypes.Split(new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
            for (int ii = 0; ii < spl.Length; ii++) ans.Add(SampleFlagType(spl[ii]));
            return ans;
        }

        public static string MakeSampleTypeComboKey(SampleType Type)
        {
            List<SampleType> TempList = new List<SampleType>(1);
            TempList.Add(Type);
            return MakeSampleTypeComboKey(TempList);
        }

        /// <summary>
        /// Sorts the caller's list in place, so the argument's order changes. The key is the type
        /// names joined with no separator and with duplicates kept, so [Map, Map] and [Map] give
        /// different keys. Null and empty lists get the fixed keys NULL and EMPTY.
        /// </summary>
        public static string MakeSampleTypeComboKey(List<SampleType> Types)
        {
            if (Types == null) return "NULL";
            if (Types.Count <= 0) return "EMPTY";

            //Sort to remove any LogBook order dependence
            Types.Sort();

            string ans = "";
            foreach (SampleType Type in Types) ans += Type.ToString();
            return ans;
        }

        /// <summary>
        /// Must mirror LogBookTypeToString. Any label it does not know, including null, falls to
        /// Unknown rather than throwing.
        /// </summary>
        public static SampleType LogBookTypeFromString(string Label)
        {
            switch (Label)
            {
                case "Calibration Standard":
                    return SampleType.CalibrationStandard;
                case "Interference Standard":
                    return SampleType.InterferenceStandard;
                case "Secondary Standard":
                    return SampleType.SecondaryReferenceMaterial;
                case "Map":
                    return SampleType.Map;
                case "Background":
                    return SampleType.Background;
                case "Unknown":
                default:
                    return SampleType.Unknown;
            }
        }
        public static string LogBookTypeToString(SampleType Type)
        {
            switch (Type)
            {
                case SampleType.CalibrationStandard:
                    return "Calibration Standard";
                case SampleType.InterferenceStandard:
                    return "Interference Standard";
                case SampleType.SecondaryReferenceMaterial:
                    return "Secondary Standard";
                case SampleType.Map:
                    return "Map";
                case SampleType.Background:
                    return "Background";
                case SampleType.Unknown:
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Fixed order used for lists: calibration 0, interference 1, secondary 2, unknown 3, map
        /// 4, background 5. LogBookTypeFromIndex must use the same numbers, and it reads any index
        /// outside 0 to 5 back as Unknown.
        /// </summary>
        public static int LogBookTypeToIndex(SampleType Type)
        {
            switch (Type)
            {
                case SampleType.CalibrationStandard:
                    return 0;
                case SampleType.InterferenceStandard:
                    return 1;
                case SampleType.SecondaryReferenceMaterial:
                    return 2;
                case SampleType.Unknown:
                default:
                    return 3;
                case SampleType.Map:
                    return 4;
                case SampleType.Background:
                    return 5;
            }
        }

        public static SampleType LogBookTypeFromIndex(int Index)
        {
            switch (Index)
            {
                case 0:
                    return SampleType.CalibrationStandard;
                case 1:
                    return SampleType.InterferenceStandard;
                case 2:
                    return SampleType.SecondaryReferenceMaterial;
                default:
                case 3:
                    return SampleType.Unknown;
                case 4:
                    return SampleType.Map;
                case 5:
                    return SampleType.Background;
            }
        }

        /// <summary>
        /// Walks indexes from 0 to the number of SampleType names minus one through
        /// LogBookTypeFromIndex. The list therefore comes out in index order, not enum declaration
        /// order, and any index past 5 adds Unknown again.
        /// </summary>
        public static List<SampleType> AllLogBookTypes()
        {
            List<SampleType> ans = new List<SampleType>();
            for (int ii = 0; ii < Enum.GetNames(typeof(LADRlib.LogBook.SampleType)).Length; ii++) ans.Add(LADRlib.LogBook.LogBookTypeHelper.LogBookTypeFromIndex(ii));
            return ans;
        }
    }
}
