/*
 * Holds the settings for drawing images for each mass ratio key. Four static helper classes each
 * pair an enum with display labels and parse those labels back. LAImageDisplayOutput carries the
 * colour map, scale, resolution, binning and format for one key. LAImageDisplay keeps a global set
 * of the same values plus the list of per-key outputs. SyncGlobalToDisplaySettings is the only
 * place the globals are copied into outputs flagged UseGlobalSettings, so those outputs see a
 * global change only after it runs. GetColourMap turns a map choice into a ColourMap, taking
 * isotope colours from the project's plotting parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.LogBook;
using LADRlib.Misc;

namespace LADRlib.Imaging
{
    public static class LAImageDisplayColourMap
    {
        public enum ColourMapType { TransparentToIsotopeColour, WhiteToIsotopeColour, BlackToIsotopeColour, Greyscale, Rainbow, Hot, Custom };

        /// <summary>
        /// Each label here must match its case in FromString exactly, because FromString compares
        /// whole strings. If a label is changed in only one of the two methods, FromString throws
        /// for text that ToString produced.
        /// </summary>
        public static String ToString(ColourMapType ColMap)
        {
            switch (ColMap)
            {
                case ColourMapType.TransparentToIsotopeColour: return "Transparent → Isotope Colour";
                case ColourMapType.WhiteToIsotopeColour: return "White → Isotope Colour";
                case ColourMapType.BlackToIsotopeColour: return "Black → Isotope Colour";
                case ColourMapType.Greyscale: return "Greyscale";
                case ColourMapType.Rainbow: return "Rainbow";
                case ColourMapType.Hot: return "Hot";
                case ColourMapType.Custom: return "Custom";
            }

            throw new Exception("Unsupported ColourMap value: " + ColMap.ToString());
        }

        /// <summary>
        /// Exact, case-sensitive match against the ToString labels; any other text, including null,
        /// reaches the throw.
        /// </summary>
        public static ColourMapType FromString(String strColMap)
        {
            switch (strColMap)
            {
                case "Transparent → Isotope Colour": return ColourMapType.TransparentToIsotopeColour;
                case "White → Isotope Colour": return ColourMapType.WhiteToIsotopeColour;
                case "Black → Isotope Colour": return ColourMapType.BlackToIsotopeColour;
                case "Greyscale": return ColourMapType.Greyscale;
                case "Rainbow": return ColourMapType.Rainbow;
                case "Hot": return ColourMapType.Hot;
                case "Custom": return ColourMapType.Custom;
            }

            throw new Exception("Unknown ColourMap value: " + strColMap);
        }
    }

    public static class LAImageDisplayScale
    {
        public enum Scale { Linear, Log, SymLog, ECDF };

        public static String ToString(Scale DisplayScale)
        {
            switch (DisplayScale)
            {
                case Scale.Linear: return "Linear";
                case Scale.Log: return "Log";
                case Scale.SymLog: return "SymLog";
                case Scale.ECDF: return "ECDF";
            }

            throw new Exception("Unsupported Scale value: " + DisplayScale.ToString());
        }

        /// <summary>
        /// Same exact-match rule as the colour map parser, so "log" or " Log" is rejected and
        /// throws.
        /// </summary>
        public static Scale FromString(String strScale)
        {
            switch (strScale)
            {
                case "Linear": return Scale.Linear;
                case "Log": return Scale.Log;
                case "SymLog": return Scale.SymLog;
                case "ECDF": return Scale.ECDF;
            }

            throw new Exception("Unknown Scale value: " + strScale);
        }
    }

    public static class LAImageDisplayBinning
    {
        public enum Binning { None_Bin1x1, Bin2x1, Bin1x2, Bin2x2, Bin3x2, Bin2x3, Bin3x3, Bin4x4, Bin5x5 };

        /// <summary>
        /// Turns a binning choice into step sizes along x and y. The first number in the name is
        /// xstep, so Bin3x2 gives xstep 3 and ystep 2. Every enum member has a case, so the throw
        /// is reached only by a value cast from an integer outside the enum.
        /// </summary>
        public static void GetSteps(Binning OutputFormat, out int xstep, out int ystep)
        {
            switch (OutputFormat)
            {
                case Binning.None_Bin1x1:
                    xstep = 1;
                    ystep = 1;
                    return;
                case Binning.Bin2x1:
                    xstep = 2;
                    ystep = 1;
                    return;
                case Binning.Bin1x2:
                    xstep = 1;
                    ystep = 2;
                    return;
                case Binning.Bin2x2:
                    xstep = 2;
                    ystep = 2;
                    return;
                case Binning.Bin2x3:
                    xstep = 2;
                    ystep = 3;
                    return;
                case Binning.Bin3x2:
                    xstep = 3;
                    ystep = 2;
                    return;
                case Binning.Bin3x3:
                    xstep = 3;
                    ystep = 3;
                    return;
                case Binning.Bin4x4:
                    xstep = 4;
                    ystep = 4;
                    return;
                case Binning.Bin5x5:
                    xstep = 5;
                    ystep = 5;
                    return;
            }

            throw new Exception("Unsupported Format value: " + OutputFormat.ToString());
        }

        public static String ToString(Binning OutputFormat)
        {
            switch (OutputFormat)
            {
                case Binning.None_Bin1x1: return "None (1×1)";
                case Binning.Bin2x1: return "2×1";
                case Binning.Bin1x2: return "1×2";
                case Binning.Bin2x2: return "2×2";
                case Binning.Bin2x3: return "2×3";
                case Binning.Bin3x2: return "3×2";
                case Binning.Bin3x3: return "3×3";
                case Binning.Bin4x4: return "4×4";
                case Binning.Bin5x5: return "5×5";
            }

            throw new Exception("Unsupported Format value: " + OutputFormat.ToString());
        }

        /// <summary>
        /// Labels use the multiplication sign ×, not the letter x, so "2x2" typed with a letter
        /// does not parse.
        /// </summary>
        public static Binning FromString(String strFormat)
        {
            switch (strFormat)
            {
                case "None (1×1)": return Binning.None_Bin1x1;
                case "2×1": return Binning.Bin2x1;
                case "1×2": return Binning.Bin1x2;
                case "2×2": return Binning.Bin2x2;
                case "3×2": return Binning.Bin3x2;
                case "2×3": return Binning.Bin2x3;
                case "3×3": return Binning.Bin3x3;
                case "4×4": return Binning.Bin4x4;
                case "5×5": return Binning.Bin5x5;
            }

            throw new Exception("Unknown Format value: " + strFormat);
        }
    }

    public static class LAImageDisplayFormat
    {
        public enum Format { PNG, JPEG, TEXT };

        public static String ToString(Format OutputFormat)
        {
            switch (OutputFormat)
            {
                case Format.PNG: return "PNG";
                case Format.JPEG: return "JPEG";
                case Format.TEXT: return "Text";
            }

            throw new Exception("Unsupported Format value: " + OutputFormat.ToString());
        }

        public static Format FromString(String strFormat)
        {
            switch (strFormat)
            {
                case "PNG": return Format.PNG;
                case "JPEG": return Format.JPEG;
                case "Text": return Format.TEXT;
            }

            throw new Exception("Unknown Format value: " + strFormat);
        }
    }

    /// <summary>
    /// Display settings for the images of one ratio key. Binning and Format have no initialiser, so
    /// a new instance starts at their first enum members, None_Bin1x1 and PNG. The other settings
    /// start at black-to-isotope-colour, log scale and resolution 10.
    /// </summary>
    [Serializable]
    public class LAImageDisplayOutput : IComparable<LAImageDisplayOutput>
    {
        public MassRatioResultKey RatioKey;
        /// <summary>
        /// When true, SyncGlobalToDisplaySettings overwrites this object's map, scale, resolution,
        /// binning and format with the global values. Set it to false to keep per-key values
        /// through that call.
        /// </summary>
        public bool UseGlobalSettings = true;

        public LAImageDisplayColourMap.ColourMapType ColMap = LAImageDisplayColourMap.ColourMapType.BlackToIsotopeColour;
        public ColourMap CustomColourMap = LADRlib.Misc.ColourMapHelper.Greyscale();
        public bool ReverseColMap;
        public LAImageDisplayScale.Scale Scale = LAImageDisplayScale.Scale.Log;
        public double Resolution = 10;   //in pixels / mm
        public LAImageDisplayBinning.Binning Binning;
        public LAImageDisplayFormat.Format Format;

        public LAImageDisplayOutput()
        {
        }

        public LAImageDisplayOutput(MassRatioResultKey _RatioKey)
        {
            RatioKey = _RatioKey;
        }

        /// <summary>
        /// Clones the key and the custom map when they are present. If CustomColourMap is null, the
        /// copy keeps the greyscale map from its own field initialiser rather than null.
        /// </summary>
        public LAImageDisplayOutput Clone()
        {
            LAImageDisplayOutput Ans = new LAImageDisplayOutput();
            if (RatioKey != null) Ans.RatioKey = RatioKey.Clone();

            Ans.UseGlobalSettings = UseGlobalSettings;
            Ans.Scale = Scale;
            Ans.ColMap = ColMap;
            if(CustomColourMap != null) Ans.CustomColourMap = CustomColourMap.Clone();
            Ans.ReverseColMap = ReverseColMap;
            Ans.Resolution = Resolution;
            Ans.Binning = Binning;
            Ans.Format = Format;

            return Ans;
        }

        #region IComparable<LAImageDisplayOutput> Members

        /// <summary>
        /// This is an explicit interface implementation, so it is used only through
        /// IComparable&lt;LAImageDisplayOutput&gt;, for example by List.Sort with the default
        /// comparer. Outputs with no RatioKey come before those with one; otherwise the keys' own
        /// ordering decides.
        /// </summary>
        int IComparable<LAImageDisplayOutput>.CompareTo(LAImageDisplayOutput other)
        {
            if (RatioKey == null) return -1;
            if (other == null) return 1;
            if (other.RatioKey == null) return 1;
            return RatioKey.CompareTo(other.RatioKey);
        }

        #endregion

        /// <summary>
        /// True for the three map types built from the key's display colour. GetGlobalColourMap
        /// uses this to decide whether the map needs a key label.
        /// </summary>
        public bool ColourMapContainsIsotopeColour()
        {
            switch (ColMap)
            {
                case LAImageDisplayColourMap.ColourMapType.TransparentToIsotopeColour: return true;
                case LAImageDisplayColourMap.ColourMapType.WhiteToIsotopeColour: return true;
                case LAImageDisplayColourMap.ColourMapType.BlackToIsotopeColour: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Starts from greyscale as the fallback, which is also what Custom gives when
        /// CustomColourMap is null. The three isotope-colour types read the DisplayColour stored
        /// for RatioKey in WorkingProject.MassPlottingParams, so they need a project and a key; the
        /// other types use neither.
        /// </summary>
        public ColourMap GetColourMap(Project WorkingProject)
        {
            ColourMap Ans = LADRlib.Misc.ColourMapHelper.Greyscale();

            switch (ColMap)
            {
                case LAImageDisplayColourMap.ColourMapType.BlackToIsotopeColour:
                    Ans = LADRlib.Misc.ColourMapHelper.BlackToColour(WorkingProject.MassPlottingParams.GetPlotProperties(RatioKey).DisplayColour);
                    break;
                case LAImageDisplayColourMap.ColourMapType.WhiteToIsotopeColour:
                    Ans = LADRlib.Misc.ColourMapHelper.WhiteToColour(WorkingProject.MassPlottingParams.GetPlotProperties(RatioKey).DisplayColour);
                    break;
                case LAImageDisplayColourMap.ColourMapType.TransparentToIsotopeColour:
                    Ans = LADRlib.Misc.ColourMapHelper.TransparentToColour(WorkingProject.MassPlottingParams.GetPlotProperties(RatioKey).DisplayColour);
                    break;
                case LAImageDisplayColourMap.ColourMapType.Rainbow:
                    Ans = LADRlib.Misc.ColourMapHelper.Rainbow();
                    break;
                case LAImageDisplayColourMap.ColourMapType.Greyscale:
                    Ans = LADRlib.Misc.ColourMapHelper.Greyscale();
                    break;
                case LAImageDisplayColourMap.ColourMapType.Hot:
                    Ans = LADRlib.Misc.ColourMapHelper.Hot();
                    break;
                case LADRlib.Imaging.LAImageDisplayColourMap.ColourMapType.Custom:
                    if (CustomColourMap != null) Ans = CustomColourMap;
                    break;
            }

            // Reverse changes the map it is called on. For Custom, Ans is the CustomColourMap
            // object itself, so cloning first keeps the stored map from being flipped again on
            // every call.
            if (ReverseColMap)
            {
                Ans = Ans.Clone();
                Ans.Reverse();
            }

            return Ans;
        }
    }

    /// <summary>
    /// Global image settings plus one LAImageDisplayOutput per ratio key. Changing a Global field
    /// does not touch OutputSettings; only SyncGlobalToDisplaySettings copies the values across.
    /// </summary>
    [Serializable]
    public class LAImageDisplay
    {
        public bool GlobalReverseColMap;

        public LAImageDisplayColourMap.ColourMapType GlobalColMap = LAImageDisplayColourMap.ColourMapType.BlackToIsotopeColour;
        public ColourMap GlobalCustomColourMap = LADRlib.Misc.ColourMapHelper.Greyscale();
        public LAImageDisplayScale.Scale GlobalScale = LAImageDisplayScale.Scale.Log;
        public double GlobalResolution = 10;   //in pixels / mm
        public LAImageDisplayBinning.Binning GlobalBinning;
        public LAImageDisplayFormat.Format GlobalFormat;
        public List<LAImageDisplayOutput> OutputSettings = new List<LAImageDisplayOutput>();
        public bool SaveOverviewImage = true;

        public LAImageDisplay()
        {
        }

        /// <summary>
        /// Deep-copies the custom map and every output entry, so the copy can be edited without
        /// changing the original's outputs.
        /// </summary>
        public LAImageDisplay Clone()
        {
            LAImageDisplay Ans = new LAImageDisplay();
            Ans.GlobalColMap = this.GlobalColMap;
            Ans.GlobalReverseColMap = this.GlobalReverseColMap;
            if (this.GlobalCustomColourMap != null) Ans.GlobalCustomColourMap = this.GlobalCustomColourMap.Clone();
            Ans.GlobalScale = this.GlobalScale;
            Ans.GlobalResolution = this.GlobalResolution;
            Ans.GlobalBinning = this.GlobalBinning;
            Ans.GlobalFormat = this.GlobalFormat;
            foreach (LAImageDisplayOutput entry in OutputSettings) Ans.OutputSettings.Add(entry.Clone());
            Ans.SaveOverviewImage = SaveOverviewImage;

            return Ans;
        }

        /// <summary>
        /// Each output that follows the globals receives its own clone of GlobalCustomColourMap, so
        /// reversing or editing one output's map does not reach the global map or the other
        /// outputs. RatioKey and the UseGlobalSettings flag are left as they are, and outputs with
        /// the flag off are not touched.
        /// </summary>
        public void SyncGlobalToDisplaySettings()
        {
            foreach (LAImageDisplayOutput output in OutputSettings)
            {
                if (output.UseGlobalSettings)
                {
                    output.ColMap = GlobalColMap;
                    output.ReverseColMap = GlobalReverseColMap;
                    output.CustomColourMap = GlobalCustomColourMap.Clone();
                    output.Scale = GlobalScale;
                    output.Resolution = GlobalResolution;
                    output.Binning = GlobalBinning;
                    output.Format = GlobalFormat;
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first output whose RatioKey equals the argument under
        /// MassRatioResultKey's == operator. A null key returns null at once, and if duplicates
        /// exist only the first is ever found.
        /// </summary>
        public LAImageDisplayOutput GetDisplaySettings(MassRatioResultKey aMRRK)
        {
            if (aMRRK == null) return null;

            foreach (LAImageDisplayOutput Output in OutputSettings)
            {
                if (Output.RatioKey == aMRRK) return Output;
            }

            return null;
        }

        /// <summary>
        /// Appends a default output when none matches. A null key finds nothing, so each call with
        /// null appends another entry with a null RatioKey.
        /// </summary>
        public LAImageDisplayOutput GetOrAddDisplaySettings(MassRatioResultKey aMRRK)
        {
            LAImageDisplayOutput Output = GetDisplaySettings(aMRRK);
            if (Output == null)
            {
                Output = new LAImageDisplayOutput(aMRRK);
                OutputSettings.Add(Output);
            }
            return Output;
        }

        /// <summary>
        /// Skips the lookup, so calling it for a key already present leaves two entries, and
        /// GetDisplaySettings returns only the earlier one.
        /// </summary>
        public void AddDisplaySettingsWithoutCheck(MassRatioResultKey aMRRK)
        {
            OutputSettings.Add(new LAImageDisplayOutput(aMRRK));
        }

        /// <summary>
        /// Builds the map from the global settings. Those settings carry no ratio key, so the first
        /// output's key is borrowed to give the isotope-colour map types a colour to look up.
        /// ColMapLabel is that key's text only for isotope-colour maps that have a key, and is
        /// empty otherwise.
        /// </summary>
        public ColourMap GetGlobalColourMap(Project WorkingProject, out string ColMapLabel)
        {
            ColMapLabel = "";
            LAImageDisplayOutput TempOut = new LAImageDisplayOutput();
            if (this.OutputSettings.Count > 0) TempOut = OutputSettings[0];
            LAImageDisplayOutput output = GetGlobalDisplayOutput();
            output.RatioKey = TempOut.RatioKey;

            if (output.ColourMapContainsIsotopeColour() && output.RatioKey != null)
            {
                ColMapLabel = output.RatioKey.ToString();
            }

            return output.GetColourMap(WorkingProject);
        }

        /// <summary>
        /// A fresh output with UseGlobalSettings off and no RatioKey. Its CustomColourMap is the
        /// GlobalCustomColourMap object itself, not a clone, which is why GetColourMap clones
        /// before calling Reverse.
        /// </summary>
        public LAImageDisplayOutput GetGlobalDisplayOutput()
        {
            return new LAImageDisplayOutput() { ColMap = GlobalColMap, ReverseColMap = GlobalReverseColMap, CustomColourMap = GlobalCustomColourMap, Binning = GlobalBinning, Format = GlobalFormat, Scale = GlobalScale, UseGlobalSettings = false };
        }
    }
}
