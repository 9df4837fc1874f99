using System;
using System.Collections.Generic;

using System.Xml;
using System.Drawing;
using LADRlib.Data;
using LADRlib.Chem;
using LADRlib.Analysis;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LADRlib.Plotting
{
    #region Fill Style Library
    public static class CustomFillStyles
    {
        #region HatchStyle Enum
        public enum FillStyle
        {
            None,

            HatchStyle_BackwardDiagonal,

            HatchStyle_Cross,

            HatchStyle_DarkDownwardDiagonal,

            HatchStyle_DarkHorizontal,

            HatchStyle_DarkUpwardDiagonal,

            HatchStyle_DarkVertical,

            HatchStyle_DashedDownwardDiagonal,

            HatchStyle_DashedHorizontal,

            HatchStyle_DashedUpwardDiagonal,

            HatchStyle_DashedVertical,

            HatchStyle_DiagonalBrick,

            HatchStyle_DiagonalCross,

            HatchStyle_Divot,

            HatchStyle_DottedDiamond,

            HatchStyle_DottedGrid,

            HatchStyle_ForwardDiagonal,

            HatchStyle_Horizontal,

            HatchStyle_HorizontalBrick,

            HatchStyle_LargeCheckerBoard,

            HatchStyle_LargeConfetti,

            HatchStyle_LargeGrid,

            HatchStyle_LightDownwardDiagonal,

            HatchStyle_LightHorizontal,

            HatchStyle_LightUpwardDiagonal,

            HatchStyle_LightVertical,

            HatchStyle_Max,

            HatchStyle_Min,

            HatchStyle_NarrowHorizontal,

            HatchStyle_NarrowVertical,

            HatchStyle_OutlinedDiamond,

            HatchStyle_Percent05,

            HatchStyle_Percent10,

            HatchStyle_Percent20,

            HatchStyle_Percent25,

            HatchStyle_Percent30,

            HatchStyle_Percent40,

            HatchStyle_Percent50,

            HatchStyle_Percent60,

            HatchStyle_Percent70,

            HatchStyle_Percent75,

            HatchStyle_Percent80,

            HatchStyle_Percent90,

            HatchStyle_Plaid,

            HatchStyle_Shingle,

            HatchStyle_SmallCheckerBoard,

            HatchStyle_SmallConfetti,

            HatchStyle_SmallGrid,

            HatchStyle_SolidDiamond,

            HatchStyle_Sphere,

            HatchStyle_Trellis,

            HatchStyle_Vertical,

            HatchStyle_Wave,

            HatchStyle_Weave,

            HatchStyle_WideDownwardDiagonal,

            HatchStyle_WideUpwardDiagonal,

            HatchStyle_ZigZag,

        }

        #endregion HatchStyle Enum
        /// <summary>
        /// Returns a new GDI+ brush on every call, and the caller owns it and must dispose of it.
        /// None gives a solid brush in BackgroundCol and ignores ForegroundCol.
        /// </summary>
        public static System.Drawing.Brush GetBrush(FillStyle Fill, Color ForegroundCol, Color BackgroundCol)
        {
            if (Fill == FillStyle.None)
            {
                return new System.Drawing.SolidBrush(BackgroundCol);
            }

            // Any value without the hatch prefix falls through to the solid background brush
            // below, the same brush that None gives.
            if (Fill.ToString().StartsWith("HatchStyle_"))
            {
                string StyleName = Fill.ToString().Replace("HatchStyle_", "");
                // Each FillStyle name after the "HatchStyle_" prefix must match a
                // System.Drawing.Drawing2D.HatchStyle member exactly, because Enum.Parse throws
                // ArgumentException for any name it cannot find. Renaming an entry here breaks
                // that lookup.
                return new System.Drawing.Drawing2D.HatchBrush((System.Drawing.Drawing2D.HatchStyle)(Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), StyleName)), ForegroundCol, BackgroundCol);
            }

            return new System.Drawing.SolidBrush(BackgroundCol);
        }
    }
    #endregion

    #region Font Library
    public static class Fonts
    {
        private static string _FamilyName;
        private static string _FontName;
        private static bool InitOK = false;
        private static void InitFonts()
        {
            try
            {
                // The family and font names are read back from the font that was actually created,
                // so whatever family GDI+ resolved is what gets stored.
                using (Font ft = new Font("Tahoma", 12, FontStyle.Regular))
                {
                    _FamilyName = ft.FontFamily.Name;
                    _FontName = ft.Name;
                }
            }
            catch
            {
                _FamilyName = System.Drawing.SystemFonts.DefaultFont.FontFamily.Name;
                _FontName = System.Drawing.SystemFonts.DefaultFont.Name;
            }
            // Set only after both names are assigned. Nothing guards the first call against
            // concurrent callers, so two threads may both run InitFonts; each writes the same
            // names.
            InitOK = true;
        }
        public static string SafeFontFamilyName { get { if (!InitOK) { InitFonts(); } return _FamilyName; } }
        public static string SafeFontName { get { if (!InitOK) { InitFonts(); } return _FontName; } }
        /// <summary>
        /// Builds a new 12 pt Font on every read, and the caller must dispose of it.
        /// </summary>
        public static Font SafeFont
        {
            get
            {
                if (!InitOK)
                {
                    InitFonts();
                }
                return new Font(SafeFontFamilyName, 12);
            }
        }
    }
#endregion


    #region MassPlotProperties
    [Serializable()]
    public class MassPlotProperties: IComparable<MassPlotProperties>
    {
        [XmlElement(ElementName = "M")]
        public int Mass; //deprecated field

        [XmlElement(ElementName = "I")]
        public Isotope Isotope; //not all analyses were saved with the Isotope field, so Masses have built in defaults if this is null

        /// <summary>
        /// Mass is written to XML only when it is non-zero, and Isotope only when it is non-null,
        /// so a zero or null value simply disappears from the saved file.
        /// </summary>
        public bool ShouldSerializeMass() { return Mass != 0; }
        public bool ShouldSerializeIsotope() { return Isotope != null; }

        /// <summary>
        /// Rebuilds Isotope from the old integer Mass when a file was loaded without the Isotope
        /// element. The new isotope takes its symbol from the first candidate the periodic table
        /// returns for that A. If there is no candidate, it keeps only the value built from Mass.
        /// </summary>
        public void ApplyFix_20180417()
        {
            if (Isotope == null)
            {
                //if the Isotope isn't defined, we need to try to build one from the Mass value
                Isotope = new Isotope(Mass);
                List<Isotope> PotentialIsos =  PeriodicTable.GetAllIsotopesToNearestA(Mass);
                if (PotentialIsos.Count > 0)
                {
                    // Both branches copy the first candidate, so with several isotopes at the same
                    // A the table's order decides the result.
                    if (PotentialIsos.Count == 1)
                    {
                        Isotope.Symbol = PotentialIsos[0].Symbol;
                        Isotope.CustomSymbolName = PotentialIsos[0].CustomSymbolName;
                    }
                    else if (PotentialIsos.Count > 1) //if there is more than one choice, just take the first one
                    {
                        Isotope.Symbol = PotentialIsos[0].Symbol;
                        Isotope.CustomSymbolName = PotentialIsos[0].CustomSymbolName;
                    }
                }
                //if the Isotope is invalid after this, the RemoveInvalidMassesAndRatios method of MassColouration will remove it from the MassColouration structure
            }
        }

        [XmlElement(ElementName = "A")] public PlotProperties Appearance = new PlotProperties();

        public MassPlotProperties() { }
        public MassPlotProperties(Isotope _Mass, PlotProperties _Appearance)
        {
            Isotope = _Mass;
            Appearance = _Appearance;
        }
        public MassPlotProperties(Isotope _Mass)
        {
            Isotope = _Mass;
            Appearance = new PlotProperties();
        }
        /// <summary>
        /// Appearance is deep-copied through its own Clone, while the Isotope reference is passed
        /// to the new object as it is.
        /// </summary>
        public MassPlotProperties Clone()
        {
            return new MassPlotProperties(Isotope, Appearance.Clone());
        }

        /// <summary>
        /// A null other sorts before this one. If either Isotope is null, the two compare as equal,
        /// so entries without an isotope keep no defined place after sorting.
        /// </summary>
        public int CompareTo(MassPlotProperties OtherMPP)
        {
            if (OtherMPP == null) { return 1; }
            if (Isotope != null && OtherMPP.Isotope != null)
                return Isotope.CompareTo(OtherMPP.Isotope);
            return 0;
        }
    }
    #endregion

    #region RatioPlotProperties
    [Serializable()]
    public class RatioPlotProperties : IComparable<RatioPlotProperties>
    {
        [XmlElement(ElementName = "R")]
        public IsotopeRatio Ratio;

        public bool ShouldSerializeRatio() { return Ratio != null; }

        [XmlElement(ElementName = "A")] public PlotProperties Appearance = new PlotProperties();

        public RatioPlotProperties() { }
        public RatioPlotProperties(IsotopeRatio _Ratio, PlotProperties _Appearance)
        {
            Ratio = _Ratio;
            Appearance = _Appearance;
        }
        public RatioPlotProperties(IsotopeRatio _Ratio)
        {
            Ratio = _Ratio;
            Appearance = new PlotProperties();
        }
        public RatioPlotProperties Clone()
        {
            return new RatioPlotProperties(Ratio, Appearance.Clone());
        }

        /// <summary>
        /// Same ordering rules as MassPlotProperties: a null other is smaller, and a missing Ratio
        /// on either side compares as equal.
        /// </summary>
        public int CompareTo(RatioPlotProperties OtherMPP)
        {
            if (OtherMPP == null) { return 1; }
            if (Ratio != null && OtherMPP.Ratio != null)
                return Ratio.CompareTo(OtherMPP.Ratio);
            return 0;
        }
    }
    #endregion

    #region MassColouration

    /// <summary>
    /// Associates plotting properties (color, line width, etc.) with particular masses and ratios of masses
    /// Has the capability to approximate appearances if one is not defined explicitly in the MassPlotProperties structure
    /// </summary>
    [Serializable()]
    public class MassColouration
    {

        /// <summary>
        /// Empty or null lists are left out of the XML. After deserialization the field
        /// initializers leave empty lists in place rather than null.
        /// </summary>
        public bool ShouldSerializeMassAppearances(){ return MassAppearances != null && MassAppearances.Count > 0; }
        public bool ShouldSerializeRatioAppearances() { return RatioAppearances != null && RatioAppearances.Count > 0; }

        [XmlArrayItem("MPP")]
        public List<MassPlotProperties> MassAppearances = new List<MassPlotProperties>();

        [XmlArrayItem("RPP")]
        public List<RatioPlotProperties> RatioAppearances = new List<RatioPlotProperties>();

        public MassColouration()
        { }

        /// <summary>
        /// Determines if this structure contains enough information to generate all plots (extrapolation is possible and makes MassColouration "complete)")
        /// </summary>
        /// <returns></returns>
        public bool IsComplete()
        {
            // Complete means that every integer mass from 1 to 255 has at least one isotope entry.
            // A colouration holding only a few masses therefore reports false even if it covers
            // every mass a project uses.
            for (int i = 1; i <= 255; i++) //its improbable that we'll have a mass greater than 255
            {
                if (GetDefinedMasses(i).Count <= 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if this structure contains enough information to generate all plots (extrapolation is possible and makes MassColouration "complete") for the given project
        /// </summary>
        /// <returns></returns>
        public bool IsComplete(Project TargetProject)
        {
            // Only the project's own masses are checked, using the same == match as the lookups.
            // Ratios are not checked.
            foreach (Isotope IsoItem in TargetProject.ProjectData.ListOfMasses)
            {
                if (!ArePlotPropertiesDefined(IsoItem))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Destroys the existing mass data stored in this structure and replaces it with the software defaults for all masses.
        /// </summary>
        public void AssignSoftwareDefaultColours()
        {
            // Ratio appearances are kept; only the mass list is replaced.
            MassAppearances.Clear();
            MassAppearances.AddRange(SoftwareDefaults.GetAllDefaultAppearances());
        }

        /// <summary>
        /// Creates a new MassColourationObject and clones onto it all the contents of the current one. Any changes made to the returned object will not affect the current one.
        /// </summary>
        /// <returns></returns>
        public MassColouration Clone()
        {
            MassColouration ReturnValue = new MassColouration();
            // A null list on the source is replaced with an empty one, so Clone can change this
            // object as well as the copy.
            if (MassAppearances == null)
            {
                MassAppearances = new List<MassPlotProperties>();
            }
            // Capacity is preset to the source count so the loop below never reallocates.
            ReturnValue.MassAppearances.Capacity = MassAppearances.Count;
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                ReturnValue.MassAppearances.Add(MassAppearances[i].Clone());
            }

            if (RatioAppearances == null)
            {
                RatioAppearances = new List<RatioPlotProperties>();
            }
            ReturnValue.RatioAppearances.Capacity = RatioAppearances.Count;
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                ReturnValue.RatioAppearances.Add(RatioAppearances[i].Clone());
            }

            return ReturnValue;
        }

        /// <summary>
        /// Fixes the colouration map when it is loaded from old data files that were corrupted but did not have the Mass Isotope fields to determine valid masses.
        /// These files will have mass zero, and must be removed.
        /// </summary>
        public void ApplyFix_20180417()
        {
            // Matches are collected first and removed afterwards. Removing inside the foreach
            // would make the enumerator throw InvalidOperationException.
            List<MassPlotProperties> KillList = new List<MassPlotProperties>();
            foreach (MassPlotProperties MPP in MassAppearances)
            {
                // Each entry is repaired before its Isotope is tested for null, so only entries
                // that the repair could not give an isotope are dropped.
                MPP.ApplyFix_20180417();
                if (MPP.Isotope == null)
                    KillList.Add(MPP);
            }
            foreach(MassPlotProperties MPP in KillList)
            {
                MassAppearances.Remove(MPP);
            }

            // Sorting uses MassPlotProperties.CompareTo, which orders by Isotope.
            MassAppearances.Sort();

            // This must run after the null entries are removed, because
            // RemoveInvalidMassesAndRatios calls IsValid on every Isotope and Ratio without a null
            // check.
            RemoveInvalidMassesAndRatios();
        }

        /// <summary>
        /// Removes any mass appearances or mass ratio appearances from the mass appearance structure that are invalid.
        /// </summary>
        public void RemoveInvalidMassesAndRatios()
        {
            List<MassPlotProperties> KillList = new List<MassPlotProperties>();
            for(int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                // A null Isotope here throws NullReferenceException rather than counting as
                // invalid.
                if(!aMPP.Isotope.IsValid())
                {
                    KillList.Add(aMPP);
                }
            }
            foreach(MassPlotProperties MDie in KillList)
            {
                MassAppearances.Remove(MDie);
            }

            List<RatioPlotProperties> RatioKillList = new List<RatioPlotProperties>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                // A null Ratio likewise throws instead of being removed.
                if (!aRPP.Ratio.IsValid())
                {
                    RatioKillList.Add(aRPP);
                }
            }
            foreach (RatioPlotProperties MDie in RatioKillList)
            {
                RatioAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// Trims the mass colouration to contain properties for only the masses and ratios in the supplied list only. Invalid Masses or Ratios defined in the MassAppearances or RatioAppearances lists are removed as well.
        /// </summary>
        /// <param name="MassesToKeep"></param>
        public void TrimToMassList(List<Isotope> MassesToKeep)
        {
            List<MassPlotProperties> KillList = new List<MassPlotProperties>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                // Invalid entries are removed even if they appear in MassesToKeep. Valid ones are
                // kept only if MassesToKeep contains them, which is decided by List.Contains and
                // so by Isotope.Equals.
                if(!aMPP.Isotope.IsValid())
                { KillList.Add(aMPP); }
                else if (!MassesToKeep.Contains(aMPP.Isotope))
                {
                    KillList.Add(aMPP);
                }
            }
            foreach (MassPlotProperties MDie in KillList)
            {
                MassAppearances.Remove(MDie);
            }

            List<RatioPlotProperties> RatioKillList = new List<RatioPlotProperties>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                if (!aRPP.Ratio.IsValid())
                { RatioKillList.Add(aRPP); }
                else if (!MassesToKeep.Contains(aRPP.Ratio.Mass1))
                {
                    RatioKillList.Add(aRPP);
                }
                else if (!MassesToKeep.Contains(aRPP.Ratio.Mass2))
                {
                    RatioKillList.Add(aRPP);
                }
            }
            foreach (RatioPlotProperties MDie in RatioKillList)
            {
                RatioAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// Trace-element keys look up by mass; ratio and U-Pb keys look up by ratio. Any other
        /// purpose throws, so a new QuantificationPurpose needs a case here.
        /// </summary>
        public PlotProperties GetPlotProperties(MassRatioResultKey RatioKey)
        {
            switch (RatioKey.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return GetPlotProperties(RatioKey.Mass);                    
                case QuantificationPurpose.QuantifiedRatios:
                case QuantificationPurpose.UPbDating:
                    return GetPlotProperties(RatioKey.Ratio);
                default:
                    throw new Exception("Unsupported quant purpose");
            }
        }

        #region Mass-Related Methods

        /// <summary>
        /// Returns every stored isotope whose A equals TargetMass, so several isotopes can share
        /// one integer mass. Entries with a null Isotope are skipped, and the result is sorted.
        /// </summary>
        public List<Isotope> GetDefinedMasses(int TargetMass)
        {
            List<Isotope> ReturnValue = new List<Isotope>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Isotope == null)
                    continue;

                if (aMPP.Isotope.A == TargetMass)
                    ReturnValue.Add(aMPP.Isotope);
            }
            ReturnValue.Sort();
            return ReturnValue;
        }
        public List<Isotope> GetDefinedMasses()
        {
            List<Isotope> ReturnValue = new List<Isotope>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Isotope == null)
                    continue;
                ReturnValue.Add(aMPP.Isotope);
            }
            ReturnValue.Sort();
            return ReturnValue;
        }

        /// <summary>
        /// Matching uses the == operator on Isotope, the same test as ArePlotPropertiesDefined and
        /// GetPlotProperties.
        /// </summary>
        public void RemovePlotProperties(Isotope aMass)
        {
            List<MassPlotProperties> KillList = new List<MassPlotProperties>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Isotope == aMass)
                {
                    KillList.Add(aMPP);
                }
            }
            foreach (MassPlotProperties MDie in KillList)
            {
                MassAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// Unlike GetPlotProperties, this never adds an entry.
        /// </summary>
        public bool ArePlotPropertiesDefined(Isotope aMass)
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Isotope == aMass)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A miss does not return a temporary value. CreatePlotProperties adds a new entry to
        /// MassAppearances and returns it, so every lookup, including the Is... and Get... readers,
        /// can grow the list. A null mass that is not found throws.
        /// </summary>
        public PlotProperties GetPlotProperties(Isotope aMass)
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Isotope == aMass)
                    return aMPP.Appearance;
            }
            return CreatePlotProperties(aMass);
        }

        /// <summary>
        /// The stored appearance object is updated in place through Set instead of being replaced,
        /// so references already held to it stay current. A missing mass is created first.
        /// </summary>
        public void SetPlotProperties(Isotope aMass, PlotProperties NewAppearance)
        {
            GetPlotProperties(aMass).Set(NewAppearance);
        }
        #endregion Mass Related Methods

        #region Ratio-Related Methods
        public void RemovePlotProperties(IsotopeRatio aRatio)
        {
            List<RatioPlotProperties> KillList = new List<RatioPlotProperties>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties RPP = RatioAppearances[i];
                // Ratio matching uses Equals, not ==. A null Ratio in the list throws here.
                if (RPP.Ratio.Equals(aRatio))
                {
                    KillList.Add(RPP);
                }
            }
            foreach (RatioPlotProperties MDie in KillList)
            {
                RatioAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// A miss creates and stores a new ratio entry, just as the mass lookup does.
        /// </summary>
        public PlotProperties GetPlotProperties(IsotopeRatio aRatio)
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                if (aRPP.Ratio.Equals(aRatio))
                    return aRPP.Appearance;
            }
            return CreatePlotProperties(aRatio);
        }

        public void SetPlotProperties(IsotopeRatio aRatio, PlotProperties NewAppearance)
        {
            GetPlotProperties(aRatio).Set(NewAppearance);
        }
        #endregion Ratio Related Methods

        #region Common Color Methods

        /// <summary>
        /// removes any and all appearance records associated with the mass.
        /// </summary>
        /// <param name="aMass"></param>
        private void RemoveAppearance(Isotope aMass)
        {
            List<MassPlotProperties> KillList = new List<MassPlotProperties>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                // A stored entry with a null Isotope throws NullReferenceException here.
                if (aMPP.Isotope.Equals(aMass))
                {
                    KillList.Add(aMPP);
                }
            }
            foreach (MassPlotProperties MDie in KillList)
            {
                MassAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// creates new default appearance plot properties, for the specified mass, and returns a reference to these properties
        /// </summary>
        /// <param name="aMass"></param>
        /// <returns></returns>
        private PlotProperties CreatePlotProperties(Isotope aMass)
        {
            if (aMass == null)
                throw new Exception("Mass cannot be null.");

            //Ensure that no existing appearance records exist for this mass
            RemoveAppearance(aMass);

            MassPlotProperties newMPP;
            // When this instance is the system default, it creates plain default properties.
            // Otherwise it asks the default colouration, which may itself create and store an
            // entry. The identity check stops that lookup from recursing without end.
            if (this == LADRlibSystem.SystemConfig.DefaultMassColouration)
            {
                newMPP = new MassPlotProperties(aMass);
            }
            else
            {
                newMPP = new MassPlotProperties(aMass, LADRlibSystem.SystemConfig.DefaultMassColouration.GetPlotProperties(aMass).Clone());
            }

            MassAppearances.Add(newMPP);
            return newMPP.Appearance;
        }

        /// <summary>
        /// removes any and all appearance records associated with the ratio.
        /// </summary>
        /// <param name="aRatio"></param>
        private void RemoveAppearance(IsotopeRatio aRatio)
        {
            List<RatioPlotProperties> KillList = new List<RatioPlotProperties>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                if (aRPP.Ratio.Equals(aRatio))
                {
                    KillList.Add(aRPP);
                }
            }
            foreach (RatioPlotProperties MDie in KillList)
            {
                RatioAppearances.Remove(MDie);
            }
        }

        /// <summary>
        /// creates new default appearance plot properties, for the specified ratio, and returns a reference to these properties
        /// </summary>
        /// <param name="aRatio"></param>
        /// <returns></returns>
        private PlotProperties CreatePlotProperties(IsotopeRatio aRatio)
        {
            if (aRatio == null)
                throw new Exception("Ratio cannot be null.");

            //Ensure that no existing appearance records exist for this ratio
            RemoveAppearance(aRatio);

            RatioPlotProperties newRPP;
            // Same default fallback as for masses: the system default colouration supplies the
            // look for any ratio this instance lacks.
            if (this == LADRlibSystem.SystemConfig.DefaultMassColouration)
            {
                newRPP = new RatioPlotProperties(aRatio);
            }
            else
            {
                newRPP = new  RatioPlotProperties(aRatio, LADRlibSystem.SystemConfig.DefaultMassColouration.GetPlotProperties(aRatio).Clone());
            }
            RatioAppearances.Add(newRPP);
            return newRPP.Appearance;
        }
        #endregion Common Methods

        #region Visibility Methods

        /// <summary>
        /// Makes all masses in the supplied list visible and hides all others
        /// </summary>
        /// <param name="VisibleMasses"></param>
        public void ShowMasses(List<Isotope> VisibleMasses)
        {
            // Only existing entries are changed. Masses in VisibleMasses that have no entry are
            // not added, and so stay without an appearance.
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (VisibleMasses.Contains(aMPP.Isotope))
                {
                    aMPP.Appearance.Visible = true;
                }
                else
                {
                    aMPP.Appearance.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets the visibility of one and only one mass to True, and sets all other masses and all ratios to false
        /// </summary>
        /// <param name="aMass"></param>
        public void ShowOneMass(Isotope aMass)
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                // A null or unmatched mass leaves every mass hidden. Ratios are hidden in every
                // case.
                if (aMass != null && aMPP.Isotope == aMass)
                {
                    aMPP.Appearance.Visible = true;
                }
                else
                {
                    aMPP.Appearance.Visible = false;
                }
            }
            HideAllRatios();
        }
        
        /// <summary>
        /// Returns a list of the data set's masses that are tentatively visible (visibility flag true)
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetVisibleMasses(DataSet ProjectData)
        {
            // IsMassVisible adds an entry for any project mass not yet stored, so this can grow
            // MassAppearances.
            List<Isotope> ReturnValue = new List<Isotope>();
            foreach (Isotope Iso in ProjectData.ListOfMasses)
            {
                if (this.IsMassVisible(Iso))
                {
                    ReturnValue.Add(Iso);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Returns a list of masses that are tentatively visible (visibility flag true)
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetVisibleMasses()
        {
            List<Isotope> ReturnValue = new List<Isotope>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Appearance.Visible)
                {
                    ReturnValue.Add(aMPP.Isotope);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// If one and only one mass has visibility state true, then this method returns that mass, else it returns null.
        /// If when setting the VisibleMass value, no mass matches the supplied value, then the visibility property is set false for all masses.
        /// </summary>
        public Isotope VisibleMass
        {
            // Returns null both when no mass is visible and when more than one is.
            get
            {
                List<Isotope> VisMasses = this.GetVisibleMasses();
                if (VisMasses.Count == 1)
                {
                    return VisMasses[0];
                }
                return null;
            }
            // Setting this also hides all ratios, because it goes through ShowOneMass.
            set
            {
                ShowOneMass(value);
            }
        }

        /// <summary>
        /// Sets the visibility flag associated with the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        /// <param name="Visibility"></param>
        public void SetMassVisibility(Isotope aMass, bool Visibility)
        {
            if (Visibility)
                ShowMass(aMass);
            else
                HideMass(aMass);
        }

        /// <summary>
        /// Gets the visibility flag associated with the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        public bool IsMassVisible(Isotope aMass)
        {
            // For an unknown mass the answer comes from the newly created entry, which is then
            // kept.
            return GetPlotProperties(aMass).Visible;
        }

        /// <summary>
        /// Sets visibility flag true for the specified mass, other masses are unmodified
        /// </summary>
        /// <param name="aMass"></param>
        public void ShowMass(Isotope aMass)
        {
            GetPlotProperties(aMass).Visible = true;
        }

        /// <summary>
        /// Sets visibility flag false for the specified mass, other masses are unmodified
        /// </summary>
        /// <param name="aMass"></param>
        public void HideMass(Isotope aMass)
        {
            GetPlotProperties(aMass).Visible = false;
        }
        /// <summary>
        /// Toggles the visibility state of the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        public void ToggleMassVisibility(Isotope aMass)
        {
            // Reads the flag and then writes it. Both calls create the entry if it is missing, so
            // the first toggle of an unknown mass flips its default.
            if (IsMassVisible(aMass))
            {
                HideMass(aMass);
            }
            else
            {
                ShowMass(aMass);
            }
        }
        /// <summary>
        /// Sets all masses in the Masscolouration data structure to be invisible.
        /// </summary>
        public void HideAllMasses()
        {
            // Only stored entries are changed. Masses looked up later start from their defaults.
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.Visible = false;
            }
        }

        /// <summary>
        /// Sets all masses in the Masscolouration data structure to be visible.
        /// </summary>
        public void ShowAllMasses()
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.Visible = true;
            }
        }

        /// <summary>
        /// Toggles the visibility state of all masses in the Masscolouration data structure.
        /// </summary>
        public void ToggleAllMasses()
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.Visible = !aMPP.Appearance.Visible;
            }
        }
        #endregion

        #region HiLighting Methods

        /// <summary>
        /// Highlights one and only one mass, and removes the highlight from all other masses and all ratios
        /// </summary>
        /// <param name="aMass"></param>
        public void HiLightOneMass(Isotope aMass)
        {

            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                // A null or unmatched mass leaves nothing highlighted. Ratio highlights are always
                // cleared.
                if (aMass != null && aMPP.Isotope == aMass)
                {
                    aMPP.Appearance.HiLighted = true;
                }
                else
                {
                    aMPP.Appearance.HiLighted = false;
                }
            }
            UnHiLightAllRatios();
        }

        /// <summary>
        /// Returns a list of masses that are highlighted (highlight flag true)
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetHiLightedMasses()
        {
            // Duplicate isotopes are not removed here, unlike GetHiLightedRatios, so two entries
            // for one isotope count as two.
            List<Isotope> ReturnValue = new List<Isotope>();
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                if (aMPP.Appearance.HiLighted)
                {
                    ReturnValue.Add(aMPP.Isotope);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// If one and only one mass is highlighted, then this property returns that mass, else it returns null.
        /// Setting it highlights only the supplied mass; if no mass matches the supplied value, no mass is highlighted.
        /// </summary>
        public Isotope HiLightedMass
        {
            // Returns null when none is highlighted or when more than one is.
            get
            {
                List<Isotope> VisMasses = this.GetHiLightedMasses();
                if (VisMasses.Count == 1)
                {
                    return VisMasses[0];
                }
                return null;
            }
            set
            {
                HiLightOneMass(value);
            }
        }

        /// <summary>
        /// Sets the highlight flag associated with the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        /// <param name="HiLightState"></param>
        public void SetMassHiLight(Isotope aMass, bool HiLightState)
        {
            if (HiLightState)
                HiLightMass(aMass);
            else
                UnHiLightMass(aMass);
        }

        /// <summary>
        /// Gets the highlight flag associated with the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        public bool IsMassHiLighted(Isotope aMass)
        {
            return GetPlotProperties(aMass).HiLighted;
        }

        /// <summary>
        /// Sets highlight flag true for the specified mass, other masses are unmodified
        /// </summary>
        /// <param name="aMass"></param>
        public void HiLightMass(Isotope aMass)
        {
            GetPlotProperties(aMass).HiLighted = true;
        }

        /// <summary>
        /// Sets highlight flag false for the specified mass, other masses are unmodified
        /// </summary>
        /// <param name="aMass"></param>
        public void UnHiLightMass(Isotope aMass)
        {
            GetPlotProperties(aMass).HiLighted = false;
        }
        /// <summary>
        /// Toggles the highlight state of the specified mass
        /// </summary>
        /// <param name="aMass"></param>
        public void ToggleMassHiLight(Isotope aMass)
        {
            // Any missing entry is created before it is toggled.
            if (IsMassHiLighted(aMass))
            {
                UnHiLightMass(aMass);
            }
            else
            {
                HiLightMass(aMass);
            }
        }
        /// <summary>
        /// Removes the highlight from all masses in the Masscolouration data structure.
        /// </summary>
        public void UnHiLightAllMasses()
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.HiLighted = false;
            }
        }

        /// <summary>
        /// Highlights all masses in the Masscolouration data structure.
        /// </summary>
        public void HiLightAllMasses()
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.HiLighted = true;
            }
        }

        /// <summary>
        /// Toggles the highlight state of all masses in the Masscolouration data structure.
        /// </summary>
        public void ToggleHiLightAllMasses()
        {
            for (int i = 0; i < MassAppearances.Count; i++)
            {
                MassPlotProperties aMPP = MassAppearances[i];
                aMPP.Appearance.HiLighted = !aMPP.Appearance.HiLighted;
            }
        }
        #endregion

        #region Mass Ratio Plot Methods

        #region Visibility Methods

        /// <summary>
        /// Makes all ratios in the supplied list visible and hides all others
        /// </summary>
        /// <param name="VisibleRatioses"></param>
        public void ShowRatioses(List<IsotopeRatio> VisibleRatioses)
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                // Membership uses List.Contains, so it depends on IsotopeRatio.Equals. Ratios with
                // no entry are not added.
                if (VisibleRatioses.Contains(aRPP.Ratio))
                {
                    aRPP.Appearance.Visible = true;
                }
                else
                {
                    aRPP.Appearance.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets the visibility of one and only one mass ratio to True, and sets all other ratios and all masses to false
        /// </summary>
        /// <param name="aRatio"></param>
        public void ShowOneRatio(IsotopeRatio aRatio)
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                // A null or unmatched ratio hides every ratio. All masses are hidden in every
                // case.
                if (aRatio != null && aRPP.Ratio.Equals(aRatio))
                {
                    aRPP.Appearance.Visible = true;
                }
                else
                {
                    aRPP.Appearance.Visible = false;
                }
            }
            HideAllMasses();
        }

        /// <summary>
        /// Returns a list of the setup's ratios that are tentatively visible (visibility flag true)
        /// </summary>
        /// <returns></returns>
        public List<IsotopeRatio> GetVisibleRatios(QuantSetup aQS)
        {
            List<IsotopeRatio> ReturnValue = new List<IsotopeRatio>();

            // Only the ratios of the keys this setup returns are considered. IsRatioVisible adds
            // an entry for any ratio not yet stored.
            List<MassRatioResultKey> SRBKeyList = aQS.GetMassRatioKeys(false, true, true);
            for (int i = 0; i < SRBKeyList.Count; i++)
            {
                if (IsRatioVisible(SRBKeyList[i].Ratio))
                {
                    ReturnValue.Add(SRBKeyList[i].Ratio);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Returns a list of ratios that are tentatively visible (visibility flag true)
        /// </summary>
        /// <returns></returns>
        public List<IsotopeRatio> GetVisibleRatios()
        {
            List<IsotopeRatio> ReturnValue = new List<IsotopeRatio>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                if (aRPP.Appearance.Visible)
                {
                    ReturnValue.Add(aRPP.Ratio);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// If one and only one ratio has visibility state true, then this property returns that ratio, else it returns null.
        /// If when setting the value, no ratio matches the supplied value, then the visibility property is set false for all ratios.
        /// </summary>
        public IsotopeRatio VisibleRatios
        {
            // Returns null when no ratio is visible or when more than one is. Setting it goes
            // through ShowOneRatio and so also hides all masses.
            get
            {
                List<IsotopeRatio> VisMasses = this.GetVisibleRatios();
                if (VisMasses.Count == 1)
                {
                    return VisMasses[0];
                }
                return null;
            }
            set
            {
                ShowOneRatio(value);
            }
        }

        /// <summary>
        /// Sets the visibility flag associated with the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        /// <param name="Visibility"></param>
        public void SetRatioVisibility(IsotopeRatio aRatio, bool Visibility)
        {
            if (Visibility)
                ShowRatio(aRatio);
            else
                HideRatio(aRatio);
        }

        /// <summary>
        /// Gets the visibility flag associated with the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        public bool IsRatioVisible(IsotopeRatio aRatio)
        {
            // For an unknown ratio the answer comes from the newly created entry, which is then
            // kept.
            return GetPlotProperties(aRatio).Visible;
        }

        /// <summary>
        /// Sets visibility flag true for the specified ratio, other ratios are unmodified
        /// </summary>
        /// <param name="aRatio"></param>
        public void ShowRatio(IsotopeRatio aRatio)
        {
            GetPlotProperties(aRatio).Visible = true;
        }

        /// <summary>
        /// Sets visibility flag false for the specified ratio, other ratios are unmodified
        /// </summary>
        /// <param name="aRatio"></param>
        public void HideRatio(IsotopeRatio aRatio)
        {
            GetPlotProperties(aRatio).Visible = false;
        }
        /// <summary>
        /// Toggles the visibility state of the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        public void ToggleRatioVisibility(IsotopeRatio aRatio)
        {
            // The first toggle of an unknown ratio flips the default it was created with.
            if (IsRatioVisible(aRatio))
            {
                HideRatio(aRatio);
            }
            else
            {
                ShowRatio(aRatio);
            }
        }
        /// <summary>
        /// Sets all ratios in the Masscolouration data structure to be invisible.
        /// </summary>
        public void HideAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.Visible = false;
            }
        }

        /// <summary>
        /// Sets all ratios in the Masscolouration data structure to be visible.
        /// </summary>
        public void ShowAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.Visible = true;
            }
        }

        /// <summary>
        /// Toggles the visibility state of all ratios in the Masscolouration data structure.
        /// </summary>
        public void ToggleAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.Visible = !aRPP.Appearance.Visible;
            }
        }
        #endregion

        #region HiLighting Methods

        /// <summary>
        /// Highlights one and only one ratio, and removes the highlight from all other ratios and all masses
        /// </summary>
        /// <param name="aRatio"></param>
        public void HiLightOneRatio(IsotopeRatio aRatio)
        {

            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                // A null or unmatched ratio leaves no ratio highlighted. Mass highlights are
                // always cleared.
                if (aRatio != null && aRPP.Ratio.Equals(aRatio))
                {
                    aRPP.Appearance.HiLighted = true;
                }
                else
                {
                    aRPP.Appearance.HiLighted = false;
                }
            }
            UnHiLightAllMasses();
        }

        /// <summary>
        /// Returns a list of distinct ratios that are highlighted (highlight flag true)
        /// </summary>
        /// <returns></returns>
        public List<IsotopeRatio> GetHiLightedRatios()
        {
            List<IsotopeRatio> ReturnValue = new List<IsotopeRatio>();
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                // Equal ratios are counted only once, so duplicate entries do not stop
                // HiLightedRatio from returning a single ratio.
                if (aRPP.Appearance.HiLighted && !ReturnValue.Contains(aRPP.Ratio))
                {
                    ReturnValue.Add(aRPP.Ratio);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// If one and only one ratio is highlighted, then this property returns that ratio, else it returns null.
        /// Setting it highlights only the supplied ratio; if no ratio matches the supplied value, no ratio is highlighted.
        /// </summary>
        public IsotopeRatio HiLightedRatio
        {
            // Returns null when no distinct ratio is highlighted or when more than one is.
            get
            {
                List<IsotopeRatio> VisMasses = this.GetHiLightedRatios();
                if (VisMasses.Count == 1)
                {
                    return VisMasses[0];
                }
                return null;
            }
            set
            {
                HiLightOneRatio(value);
            }
        }

        /// <summary>
        /// Sets the highlight flag associated with the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        /// <param name="HiLightState"></param>
        public void SetRatioHiLight(IsotopeRatio aRatio, bool HiLightState)
        {
            if (HiLightState)
                HiLightRatio(aRatio);
            else
                UnHiLightRatio(aRatio);
        }

        /// <summary>
        /// Gets the highlight flag associated with the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        public bool IsRatioHiLighted(IsotopeRatio aRatio)
        {
            return GetPlotProperties(aRatio).HiLighted;
        }

        /// <summary>
        /// Sets highlight flag true for the specified ratio, other ratios are unmodified
        /// </summary>
        /// <param name="aRatio"></param>
        public void HiLightRatio(IsotopeRatio aRatio)
        {
            GetPlotProperties(aRatio).HiLighted = true;
        }

        /// <summary>
        /// Sets highlight flag false for the specified ratio, other ratios are unmodified
        /// </summary>
        /// <param name="aRatio"></param>
        public void UnHiLightRatio(IsotopeRatio aRatio)
        {
            GetPlotProperties(aRatio).HiLighted = false;
        }
        /// <summary>
        /// Toggles the highlight state of the specified ratio
        /// </summary>
        /// <param name="aRatio"></param>
        public void ToggleRatioHiLight(IsotopeRatio aRatio)
        {
            // Any missing entry is created before it is toggled.
            if (IsRatioHiLighted(aRatio))
            {
                UnHiLightRatio(aRatio);
            }
            else
            {
                HiLightRatio(aRatio);
            }
        }
        /// <summary>
        /// Removes the highlight from all ratios in the Masscolouration data structure.
        /// </summary>
        public void UnHiLightAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.HiLighted = false;
            }
        }

        /// <summary>
        /// Highlights all ratios in the Masscolouration data structure.
        /// </summary>
        public void HiLightAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {
                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.HiLighted = true;
            }
        }

        /// <summary>
        /// Toggles the highlight state of all ratios in the Masscolouration data structure.
        /// </summary>
        public void ToggleHiLightAllRatios()
        {
            for (int i = 0; i < RatioAppearances.Count; i++)
            {

                RatioPlotProperties aRPP = RatioAppearances[i];
                aRPP.Appearance.HiLighted = !aRPP.Appearance.HiLighted;
            }
        }
        #endregion

        #endregion Mass Ratio Plot Methods
    }
    #endregion

}
