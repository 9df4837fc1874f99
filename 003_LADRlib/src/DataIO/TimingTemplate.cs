using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Util;
using LADRlib.Chem;
using LADRlib.DataIO;
using LADRlib.DataIO.Importers;
using LADRlib.MathLib;

namespace LADRlib.DataIO
{
    #region class TimingTemplate
    /// <summary>
    /// Timing of one measurement cycle for one data format. Sweep time is the whole cycle; each
    /// entry holds a per-mass dwell and jump time, each tagged with how it was obtained (guessed,
    /// guidance from absolute values, or loaded as additive values).
    /// </summary>
    [Serializable]
    public class TimingTemplate : IComparable<TimingTemplate>
    {
        public string                          UniqueName               = "New Template";
        public DataFileFormats                 SourceFormat;
        public bool                            ContainsUnseenEstimatedValues;
        public double                          SweepTime;
        public TimingTemplateValueType         SweepTimeType;
        public List<TimingTemplateEntry>       TimingInfo = new List<TimingTemplateEntry>();
        public string                          Notes;
        public DateTime                        LastEdited               = DateTime.UtcNow;
        public DateTime                        FirstCreated             = DateTime.UtcNow;
        
        //private

        //helper dictionary to speed up some common tasks
        private Dictionary<Isotope, TimingTemplateEntry> _LookupDictionary;




        //this getter is injected into the XML dump as it can not be directly serialised
        [XmlIgnore]
        public bool SimultaneousData {  get { return Import.SimultaneousData(SourceFormat); } }

        [XmlIgnore]
        public DateTime LastEditedLocal { get { return DateTime.SpecifyKind(LastEdited, DateTimeKind.Utc).ToLocalTime(); ; } }

        [XmlIgnore]
        public DateTime FirstCreatedLocal { get { return DateTime.SpecifyKind(FirstCreated, DateTimeKind.Utc).ToLocalTime(); } }




        public double GetTotalDuration()
        {
            return 0;
        }




        public void TrimAllNames()
        {
            UniqueName = Tools.Trim(UniqueName);
            Notes = Tools.Trim(Notes);
        }





        public TimingTemplate() { }



        public List<Isotope> GetMassList()
        {
            List<Isotope> Results = new List<Isotope>();
            foreach (TimingTemplateEntry t in TimingInfo)
                Results.Add(t.Mass.Clone());
            return Results;
        }
        public int GetNumberOfMasses() { return TimingInfo.Count; }



        [XmlIgnore]
        public TimingTemplateValueType DwellTimeType
        {
            get
            {
                // An empty template reports Guess. If the entries disagree, the result is Mixed,
                // which no single entry ever holds.
                if (TimingInfo.Count <= 0)                                  return TimingTemplateValueType.Guess;
                if (TimingInfo.Count == 1)                                  return TimingInfo[0].DwellTimeType;
                TimingTemplateValueType FirstType = TimingInfo[0].DwellTimeType;
                for (int i = 1; i < TimingInfo.Count; i++)
                    if (TimingInfo[i].DwellTimeType != FirstType)           return TimingTemplateValueType.Mixed;
                return FirstType;
            }
        }
        [XmlIgnore]
        public bool AnyDwellTimesPresent
        {
            get
            {
                foreach (TimingTemplateEntry t in TimingInfo)
                    if (t.DwellTimePresent())                               return true;
                return false;
            }
        }


        [XmlIgnore]
        public TimingTemplateValueType JumpTimeType
        {
            get
            {
                if (TimingInfo.Count <= 0)                                  return TimingTemplateValueType.Guess;
                if (TimingInfo.Count == 1)                                  return TimingInfo[0].JumpTimeType;
                TimingTemplateValueType FirstType = TimingInfo[0].JumpTimeType;
                for (int i = 1; i < TimingInfo.Count; i++)
                    if (TimingInfo[i].JumpTimeType != FirstType)            return TimingTemplateValueType.Mixed;
                return FirstType;
            }
        }
        [XmlIgnore]
        public bool AnyJumpTimesPresent
        {
            get
            {
                foreach (TimingTemplateEntry t in TimingInfo)
                    if (t.JumpTimePresent())                                return true;
                return false;
            }
        }




        public bool ValidateAgainst(FileTemplate LoadedTemplate)
        {
            if (LoadedTemplate == null)                                     return false;

            //Compare Source Format
            if (LoadedTemplate.SourceFormat != SourceFormat)                return false;

            //check mass counts
            List<Isotope> LoadedMassList      = LoadedTemplate.GetMassList();
            List<Isotope> ThisTTMassList      = GetMassList();
            if (ThisTTMassList.Count != LoadedMassList.Count)               return false;
            // Masses are compared as sorted sets, so a different acquisition order still counts as
            // a match. The sort relies on the ordering defined by Isotope.
            if (!ThisTTMassList.OrderBy(s => s)
                .SequenceEqual(LoadedMassList.OrderBy(s => s)))             return false;

            //Compare whether sweep times are present if either template have it
            if (LoadedTemplate.SweepTimesPresent() != SweepTimePresent())   return false;

            //Dwell and Jump times should be consistent at the mass level
            foreach (Isotope I in ThisTTMassList)
            {
                // Template-wide presence on the FileTemplate side is compared with per-mass
                // presence here. This repeats the presence check that the dwell loop below also
                // makes.
                if (LoadedTemplate.DwellTimesPresent() != GetEntry(I).DwellTimePresent())   return false;
                if (LoadedTemplate.JumpTimesPresent()  != GetEntry(I).JumpTimePresent())    return false;
            }

            //Compare times, if present
            if (LoadedTemplate.SweepTimesPresent() & SweepTimePresent())
            {
                double OV_SweepTime  = 0;
                // An absolute sweep value can only match a Guidance entry, and an additive one
                // only a Loaded entry, mirroring how Init assigns the types.
                if (LoadedTemplate.SweepTimeType == SweepTimingType.Absolute)
                {
                    //if meant to be guidance then ok, otherwise no
                    if (SweepTimeType != TimingTemplateValueType.Guidance)  return false;    // this shouldn't happen as an absolute value can only be present in the timing template as a guidance value
                    OV_SweepTime = LoadedTemplate.GetAverageSweepFromAbsoluteSweepValues();
                }
                else if (LoadedTemplate.SweepTimeType == SweepTimingType.Additive)
                {
                        // if meant to be from load then ok, otherwise no
                    if (SweepTimeType != TimingTemplateValueType.Loaded)    return false;
                    OV_SweepTime = LoadedTemplate.GetSweepTimeValueInSeconds(0);
                }

                double SweepMeasure = this.SweepTime;
                // The tolerance is format specific, because files round or jitter timing
                // differently.
                if (!TimePointComparison.Equals(OV_SweepTime, SweepMeasure, DataFileFormatsHelper.GetSweepTimeJitter(SourceFormat)))    return false;
            }

            //Check Dwell times

            //first ensure dwell times present or absent in both at same location
            foreach (Isotope I in ThisTTMassList)
            {
                if (LoadedTemplate.DwellTimesPresent() != GetEntry(I).DwellTimePresent())   return false;

                if (LoadedTemplate.DwellTimeType == DwellTimingType.Additive)
                {
                    //if meant to be loaded then ok, otherwise no
                    if (this.GetEntry(I).DwellTimeType != TimingTemplateValueType.Loaded)   return false;
                    if (!this.GetEntry(I).DwellTimePresent())                               return false;
                    if (!TimePointComparison.Equals(this.GetEntry(I).DwellTime, LoadedTemplate.GetDwellTimeValueInSeconds(I), DataFileFormatsHelper.GetDwellTimeJitter(SourceFormat))) return false;
                }
                else if (LoadedTemplate.DwellTimeType == DwellTimingType.Absolute)
                {
                    //if meant to be guidance then ok, otherwise no
                    if (this.GetEntry(I).DwellTimeType != TimingTemplateValueType.Guidance)   return false;    // this shouldn't happen as an absolute value can only be present in the timing template as a guidance value
                    if (!this.GetEntry(I).DwellTimePresent())                                 return false;    // this shouldn't happen as an absolute value can only be present in the timing template as a guidance value
                    if (!TimePointComparison.Equals(this.GetEntry(I).DwellTime, LoadedTemplate.GetAdditiveDwellFromAbsoluteDwellValues(I), DataFileFormatsHelper.GetDwellTimeJitter(SourceFormat))) return false;
                }
            }

            //Jump times

            //first ensure jump times present or absent in both at same location
            foreach (Isotope I in ThisTTMassList)
            {
                if (LoadedTemplate.JumpTimesPresent() != GetEntry(I).JumpTimePresent())     return false;

                // Absolute jump times are never imported by Init, so only additive ones are
                // compared.
                if (LoadedTemplate.JumpTimeType == JumpTimingType.Additive)
                {
                    //if meant to be loaded then ok, otherwise no
                    if (this.GetEntry(I).JumpTimeType != TimingTemplateValueType.Loaded)   return false;
                    if (!this.GetEntry(I).JumpTimePresent())                                return false;
                    if (!TimePointComparison.Equals(this.GetEntry(I).JumpTime, LoadedTemplate.GetJumpTimeValueInSeconds(I), DataFileFormatsHelper.GetJumpTimeJitter(SourceFormat))) return false;
                }
            }                        

            return true;            
        }
        public bool ValidateAgainst(TimingTemplate OtherTemplate)
        {
            if (OtherTemplate == null)                                      return false;

            //Compare Source Format
            if (OtherTemplate.SourceFormat != SourceFormat)                 return false;

            //check mass counts
            List<Isotope> OtherMassList       = OtherTemplate.GetMassList();
            List<Isotope> ThisTTMassList      = GetMassList();
            if (ThisTTMassList.Count != OtherMassList.Count)                return false;
            if (!ThisTTMassList.OrderBy(s => s)
                .SequenceEqual(OtherMassList.OrderBy(s => s)))              return false;

            //Compare whether sweep times are present if either template have it
            if (OtherTemplate.SweepTimePresent() != SweepTimePresent())     return false;
            
            //Dwell and Jump times should be consistent at the mass level
            foreach (Isotope I in ThisTTMassList)
            {
                if (OtherTemplate.GetEntry(I).DwellTimePresent() != GetEntry(I).DwellTimePresent())   return false;
                if (OtherTemplate.GetEntry(I).JumpTimePresent()  != GetEntry(I).JumpTimePresent())    return false;
            }
           
            //Compare Sweep time, if present
            if (SweepTimeType != OtherTemplate.SweepTimeType)                                                                           return false;
            if (SweepTimeType != TimingTemplateValueType.Guess && !TimePointComparison.Equals(OtherTemplate.SweepTime, SweepTime, DataFileFormatsHelper.GetSweepTimeJitter(SourceFormat))) return false;

            //Compare Dwell times
            foreach (Isotope I in ThisTTMassList)
            {
                if (OtherTemplate.GetEntry(I).DwellTimeType != GetEntry(I).DwellTimeType)                                                                                         return false;
                if (GetEntry(I).DwellTimeType != TimingTemplateValueType.Guess && !TimePointComparison.Equals(OtherTemplate.GetEntry(I).DwellTime, GetEntry(I).DwellTime, DataFileFormatsHelper.GetDwellTimeJitter(SourceFormat))) return false;
            }

            //Compare Jump times
            foreach (Isotope I in ThisTTMassList)
            {
                if (OtherTemplate.GetEntry(I).JumpTimeType != GetEntry(I).JumpTimeType)                                                                                         return false;
                if (GetEntry(I).JumpTimeType != TimingTemplateValueType.Guess && !TimePointComparison.Equals(OtherTemplate.GetEntry(I).JumpTime, GetEntry(I).JumpTime, DataFileFormatsHelper.GetJumpTimeJitter(SourceFormat))) return false;
            }            

            return true;        
        }




        public bool Init(FileTemplate LoadedTemplate, bool EnforceMassUniqueness, double SettlingTime_ms, out string ErrorMessage)
        {
            //Early stopper if FT not sound
            if (!LoadedTemplate.RunConsistencyCheck(EnforceMassUniqueness, out ErrorMessage))
            {
                ErrorMessage = "Unable to Init() TimingTemplate based on invalid FileTemplate.\n\n" + ErrorMessage;
                return false;
            }

            //transfer source format
            SourceFormat = LoadedTemplate.SourceFormat;

            //extract masses
            List<Isotope> LoadedMassList = LoadedTemplate.GetMassList();
            // A fresh list replaces the old entries. The lookup cache is cleared because it still
            // points at the old entries.
            TimingInfo = new List<TimingTemplateEntry>(LoadedMassList.Count);
            _LookupDictionary = null;
            foreach (Isotope I in LoadedMassList)
                TimingInfo.Add(new TimingTemplateEntry(I));


            //start computing times
            
            //Sweep time
            if (LoadedTemplate.SweepTimesPresent())
            {
                // Absolute timestamps only give an averaged sweep, so it is marked Guidance.
                // Additive values are taken as read and marked Loaded.
                if (LoadedTemplate.SweepTimeType == SweepTimingType.Absolute)
                {
                    SweepTime      = LoadedTemplate.GetAverageSweepFromAbsoluteSweepValues();
                    SweepTimeType  = TimingTemplateValueType.Guidance;
                }
                else if (LoadedTemplate.SweepTimeType == SweepTimingType.Additive)
                {
                    SweepTime     = LoadedTemplate.GetSweepTimeValueInSeconds(0);
                    SweepTimeType = TimingTemplateValueType.Loaded;
                }
            }
            else
            { 
                //take a best guess attack and move on
                SweepTime     = 1.0d;   // ie. 1 second
                SweepTimeType = TimingTemplateValueType.Guess;
            }


            //Dwell time
            if (LoadedTemplate.DwellTimesPresent())
            {
                if (LoadedTemplate.DwellTimeType == DwellTimingType.Absolute)
                {
                    foreach (Isotope I in LoadedMassList)
                    {
                        GetEntry(I).DwellTime       = LoadedTemplate.GetAdditiveDwellFromAbsoluteDwellValues(I);
                        GetEntry(I).DwellTimeType   = TimingTemplateValueType.Guidance;
                    }
                }
                else if (LoadedTemplate.DwellTimeType == DwellTimingType.Additive)
                {
                    foreach (Isotope I in LoadedMassList)
                    {
                        GetEntry(I).DwellTime     = LoadedTemplate.GetDwellTimeValueInSeconds(I);
                        GetEntry(I).DwellTimeType = TimingTemplateValueType.Loaded;
                    }
                }
            }
            else
            {
                //take a best guess attack and move on  (defaults to 0 already - this is mostly just a redundant check)
                foreach (Isotope I in LoadedMassList)
                {
                    GetEntry(I).DwellTime     = 0;
                    GetEntry(I).DwellTimeType = TimingTemplateValueType.Guess;
                }
            }

            //Jump time
            if (LoadedTemplate.JumpTimesPresent())
            {
                // Absolute jump times are not converted. In that case the entries keep the
                // defaults from construction: 0 and Guess.
                if (LoadedTemplate.JumpTimeType == JumpTimingType.Additive)
                {
                    foreach (Isotope I in LoadedMassList)
                    {
                        GetEntry(I).JumpTime     = LoadedTemplate.GetJumpTimeValueInSeconds(I);
                        GetEntry(I).JumpTimeType = TimingTemplateValueType.Loaded;
                    }
                }
            }
            else
            {
                //take a best guess attack and move on (defaults to 0 already - this is mostly just a redundant check)
                foreach (Isotope I in LoadedMassList)
                {
                    GetEntry(I).JumpTime     = 0;
                    GetEntry(I).JumpTimeType = TimingTemplateValueType.Guess;
                }
            }


            //fixed timepoints are not imported, an unconstrained run is assumed
            LoadedTemplate.FixedTimepointsPresent();

        

            //trigger from specific data formats
            bool Res = false; 
            // The format-specific importers run last, so they can overwrite or complete the
            // generic values set above. Some formats take no settling time.
            switch (this.SourceFormat)
            {
                case DataFileFormats.Agilent_ChemStation_v1:
                    Res = Import_Agilent_ChemStation_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.Agilent_MassHunter_v1:
                    Res = Import_Agilent_MassHunter_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    Res = Import_Agilent_MassHunterBatch_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.PerkinElmer_REPFile_v1:
                    Res = Import_PerkinElmer_REPFile_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.PerkinElmer_NetCDF_v1:
                    Res = Import_PerkinElmer_NetCDF_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.PerkinElmer_XLFile_v1:
                    Res = Import_PerkinElmer_XLFile_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    Res = Import_ThermoFisher_XSeriesIIPlasmaLab2_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    Res = Import_ThermoFisher_iCAPQtegra_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                    Res = Import_ThermoFisher_iCAPInstrumentControl_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                    Res = Import_ThermoFisher_iCAPTQQtegra_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                    Res = Import_ThermoFisher_ElementTXT_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    Res = Import_ThermoFisher_ElementFIN2_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.ThermoFisher_Neptune_v1:
                    //note: dwell and jump times are not relevant since they appear to be based on whatever came before the data file bit
                    Res = Import_ThermoFisher_Neptune_v1.InitTimingTemplate(this, LoadedTemplate);
                    break;

                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    //note: dwell and jump times are not relevant since they appear to be based on whatever came before the data file bit
                    Res = Import_ThermoFisher_NeptuneFIN2_v1.InitTimingTemplate(this, LoadedTemplate);                    
                    break;

                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    Res = Import_AnalytikJena_CSVFile_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    Res = Import_AnalytikJena_PRNFile_v1.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.TOFWERK_Tofware_v2:
                    //note: dwell and jump times are not relevant since they appear to be based on whatever came before the data file bit
                    Res = Import_TOFWERK_Tofware_v2.InitTimingTemplate(this, LoadedTemplate);
                    break;

                case DataFileFormats.TOFWERK_Tofware_v3:
                    Res = Import_TOFWERK_Tofware_v3.InitTimingTemplate(this, LoadedTemplate);
                    break;

                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    Res = Import_NuInstruments_AttomTRA.InitTimingTemplate(this, LoadedTemplate, SettlingTime_ms);
                    break;

                case DataFileFormats.NuInstruments_NP2TRA_v1:
                    //note: dwell and jump times are not relevant since they appear to be based on whatever came before the data file bit
                    Res = Import_NuInstruments_NP2TRA.InitTimingTemplate(this, LoadedTemplate);                    
                    break;

                case DataFileFormats.NuInstruments_NPRUN_v1:
                    //note: dwell and jump times are not relevant since they appear to be based on whatever came before the data file bit
                    Res = Import_NuInstruments_NPRUN_v1.InitTimingTemplate(this, LoadedTemplate);
                    break;

                // Any format without an importer here is a hard error rather than a false return.
                default: throw new Exception("Unknown format. Unable to initialise the timing template.");
            }
            if (!Res)   ErrorMessage = "Unable to initialise Timing Template. This may be caused by the data file having an unexpected or unusual format.";
            return Res;
        }

        public bool SweepTimePresent()
        {
            if (SweepTimeType != TimingTemplateValueType.Guess)    return true;
            return false;
        }
        public bool DwellTimePresent(Isotope aMass)
        {
            TimingTemplateEntry TTE = GetEntry(aMass);
            if (TTE == null)     return false;

            // Unlike TimingTemplateEntry.DwellTimePresent, this tests the value rather than the
            // type. A Guess entry with a computed dwell therefore counts as present here. Unknown
            // masses return false.
            if (TTE.DwellTime > 0)    return true;
            return false;
        }
        public bool JumpTimePresent(Isotope aMass)
        {
            TimingTemplateEntry TTE = GetEntry(aMass);
            if (TTE == null) return false;
            
            if (TTE.JumpTime > 0)    return true;
            return false;
        }


        private void BuildLookupDict()
        {
            _LookupDictionary = new Dictionary<Isotope, TimingTemplateEntry>();
            foreach (TimingTemplateEntry TTE in TimingInfo)
                _LookupDictionary[TTE.Mass] = TTE;   
        }
        /// <summary>
        /// The cache is built lazily from TimingInfo and is not updated when entries are added
        /// directly. Code replacing TimingInfo must set _LookupDictionary to null. Unknown masses
        /// return null.
        /// </summary>
        public TimingTemplateEntry GetEntry(Isotope aMass)
        {
            //check whether lookup dictionary needs to be built
            if (_LookupDictionary == null)   BuildLookupDict();
            
            //lookup requested entry and return it
            TimingTemplateEntry TTE = null;
            _LookupDictionary.TryGetValue(aMass, out TTE);
            return TTE;
        }




        /// <summary>
        /// Creates a complete deep clone of the TimingTemplate, with new instances of all timing entries.
        /// </summary>
        /// <returns></returns>
        public TimingTemplate Clone()
        {
            TimingTemplate TT = new TimingTemplate();
            TT.ContainsUnseenEstimatedValues      = ContainsUnseenEstimatedValues;
            TT.SourceFormat                       = SourceFormat;
            TT.UniqueName                         = UniqueName;
            TT.SweepTime                          = SweepTime;
            TT.SweepTimeType                      = SweepTimeType;
            TT.Notes                              = Notes;
            TT.FirstCreated                       = FirstCreated;
            TT.LastEdited                         = LastEdited;
            foreach (TimingTemplateEntry TTE in TimingInfo) TT.TimingInfo.Add(TTE.Clone());
            return TT;
        }

        /// <summary>
        /// Copies across all data from a another timing template. Does not clone references, fills data structures with new instances of the same data. Meaning downstream changes will not propagate from one template to any of its copies.
        /// </summary>
        /// <param name="anotherTT">The timing template to copy into the present template.</param>
        public void CopyAcross(TimingTemplate anotherTT)
        {
            SourceFormat                          = anotherTT.SourceFormat;
            UniqueName                            = anotherTT.UniqueName;
            SweepTime                             = anotherTT.SweepTime;
            SweepTimeType                         = anotherTT.SweepTimeType;
            TimingInfo.Clear();
            _LookupDictionary                     = null;
            foreach (TimingTemplateEntry TTE in anotherTT.TimingInfo) TimingInfo.Add(TTE.Clone());
        }




        /// <summary>
        /// Checks whether the entire TimingTemplate is fully configured.Any TimingTemplateEntry with absent values, or any TimingTemplateEntry with duration times that are not sequential in summation will cause it to return false.
        /// </summary>
        /// <returns></returns>
        public bool Validate(out string ErrorMessage)
        {
            ErrorMessage = "";
            if (SweepTime <= 0)     { ErrorMessage = "Undefined sweep time"; return false; }

            // For simultaneous formats all masses are measured in parallel, so each mass only has
            // to fit inside the sweep on its own. Sequential formats must add up to the sweep
            // exactly.
            if (SimultaneousData)
            {
                foreach (TimingTemplateEntry t in TimingInfo)
                    if ((t.DwellTime + t.JumpTime) > SweepTime)
                    { ErrorMessage = "Sum of dwell time and jump time (" + (t.DwellTime + t.JumpTime).ToString() + ") for mass " + t.Mass.ToString() + " exceeds the sweep time (" + SweepTime.ToString() + ")."; return false; }
                //they're all fine
                return true;
            }
            else
            {
                double Sum = 0;
                foreach (TimingTemplateEntry t in TimingInfo)
                {
                    // Zero jump time is allowed but zero dwell is not, because a mass must
                    // actually be measured.
                    if (t.DwellTime <= 0 || t.JumpTime <  0)
                    {
                        if (t.DwellTime <= 0 & t.JumpTime < 0)   ErrorMessage = "Undefined dwell and jump time for mass " + t.Mass.ToString();
                        else if (t.DwellTime <= 0)               ErrorMessage = "Undefined dwell time for mass " + t.Mass.ToString();
                        else if (t.JumpTime  <  0)               ErrorMessage = "Undefined jump time for mass " + t.Mass.ToString();
                        //return
                        return false;
                    }
                    Sum += t.DwellTime + t.JumpTime;
                }
                // The default tolerance of TimePointComparison is used here, not the per-format
                // jitter used by ValidateAgainst.
                if (!TimePointComparison.Equals(SweepTime, Sum)) { ErrorMessage = "Per mass dwell and jump times (" + Sum.ToString() + ") do not sum to set sweep time (" + SweepTime.ToString() + ")"; return false; }
                //they're all fine
                return true;
            }
        }
        /// <summary>
        /// Sums up dwell and jump times depending whether data format is simultaneous (select maximum) or sequential (sum up)
        /// </summary>
        /// <returns></returns>
        public double SummedSweepTime() { return SummedDwellTime() + SummedJumpTime(); }

        /// <summary>
        /// Sums up dwell times depending whether data format is simultaneous (select maximum) or sequential (sum up)
        /// </summary>
        /// <returns></returns>
        public double SummedDwellTime()
        {
            double SimultaneousResult = 0;
            double SequentialResult   = 0;
            foreach (TimingTemplateEntry t in TimingInfo)
            {
                SequentialResult += t.DwellTime;
                if (t.DwellTime > SimultaneousResult) SimultaneousResult = t.DwellTime;
            }
            if (SimultaneousData) return SimultaneousResult;
            return SequentialResult;
        }
        /// <summary>
        /// Sums up jump times depending whether data format is simultaneous (select maximum) or sequential (sum up)
        /// </summary>
        /// <returns></returns>
        public double SummedJumpTime()
        {
            double SimultaneousResult = 0;
            double SequentialResult   = 0;
            foreach (TimingTemplateEntry t in TimingInfo)
            {
                SequentialResult += t.JumpTime;
                if (t.JumpTime > SimultaneousResult) SimultaneousResult = t.JumpTime;
            }
            if (SimultaneousData) return SimultaneousResult;
            return SequentialResult;
        }
        /// <summary>
        /// Computes the sweep time by summing up all dwell and jump times depending on whether data format is simultaneous (select maximum) or sequential (sum up) and returns true if succeeded. Instead returns false (on failure) if not every entries' dwell and jump time are set (not zero).
        /// </summary>
        /// <returns></returns>
        public bool ComputeSweepTime()
        {
            if (SimultaneousData)
            {
                // For simultaneous data this is the longest dwell plus the longest jump, which may
                // come from different masses. Example: dwells 0.2/0.3 s and jumps 0.05/0.01 s give
                // 0.35 s.
                SweepTime = SummedDwellTime() + SummedJumpTime();
                return true;
            }
            else
            {
                double Sum = 0;
                foreach (TimingTemplateEntry t in TimingInfo)
                    if (t.DwellTime > 0 & t.JumpTime >= 0)
                        Sum += t.DwellTime + t.JumpTime;
                    else return false;
                SweepTime = Sum;
                return true;
            }
        }

        /// <summary>
        /// Sets an array of dwell times with 1:1 correspondence with the timing info list.
        /// Only entries whose dwell time is still a guess are changed.
        /// </summary>
        /// <param name="DwellTimes">The dwell time array.</param>
        /// <returns></returns>
        public bool SetDwellTimes(double[] DwellTimes)
        {
            if (TimingInfo.Count <= 0) return true;    // hey nothing to do, it's ok!
            if (DwellTimes == null) return false;      // well there's something to do!
            if (DwellTimes.Length != TimingInfo.Count) return false;
            for (int i = 0; i < DwellTimes.Length; i++) if (DwellTimes[i] <= 0) return false;
            //all pre-checks pass, sequentially set the dwell times 1 to 1
            for (int i = 0; i < TimingInfo.Count; i++) if (TimingInfo[i].DwellTimeType == TimingTemplateValueType.Guess) TimingInfo[i].DwellTime = DwellTimes[i];
            return true;
        }
        /// <summary>
        /// Sets all dwell times to a single value.
        /// </summary>
        /// <param name="DwellTimeInSeconds">Value in seconds to set all dwell times in the template to.</param>
        /// <returns></returns>
        public bool SetUniformDwellTime(double DwellTimeInSeconds)
        {
            if (DwellTimeInSeconds <= 0) return false;
            if (TimingInfo.Count   <= 0) return true; // no entries? hey nothing to do, still ok!
            //all pre-checks pass, sequentially set the dwell times 1 to 1
            for (int i = 0; i < TimingInfo.Count; i++) if (TimingInfo[i].DwellTimeType == TimingTemplateValueType.Guess) TimingInfo[i].DwellTime = DwellTimeInSeconds;
            return true;
        }
        public bool SetUniformJumpTime(double JumpTimeInSeconds)
        {
            // Zero is rejected here even though Validate accepts zero jump times.
            if (JumpTimeInSeconds <= 0) return false;
            if (TimingInfo.Count <= 0) return true;    // no entries? hey nothing to do, still ok!
            //all pre-checks pass, sequentially set the jump times 1 to 1
            for (int i = 0; i < TimingInfo.Count; i++) if (TimingInfo[i].JumpTimeType == TimingTemplateValueType.Guess) TimingInfo[i].JumpTime = JumpTimeInSeconds;
            return true;
        }

        /// <summary>
        /// Computes the dwell times based on the sweep time and the jump times (if not yet set, will be 0).
        /// </summary>
        /// <returns></returns>
        public bool ComputeDwellTime()
        {
            if (SweepTime <= 0) return false;          // hey there's something to do, but its not possible. D:!
            if (TimingInfo.Count <= 0) return true;    // no entries? hey nothing to do, still ok!
            //take just jump times off the sweep time and divide the rest amongst available entries
            double DwellTime = (SweepTime - SummedJumpTime()) / (double)TimingInfo.Count;
            // Jumps already longer than the sweep would give a negative dwell, so it is clamped to
            // 0. Validate later reports such zero dwells as undefined.
            if (DwellTime < 0) DwellTime = 0;
            //all pre-checks pass, sequentially set the dwell times 1 to 1
            for (int i = 0; i < TimingInfo.Count; i++) if (TimingInfo[i].DwellTimeType == TimingTemplateValueType.Guess) TimingInfo[i].DwellTime = DwellTime;
            return true;
        }

        /// <summary>
        /// Computes the jump times based on the sweep time and the dwell times (if not yet set, will be 0).
        /// This sets all times uniformly!
        /// </summary>
        /// <returns></returns>
        public bool ComputeJumpTime_Simple()
        {
            // This requires a non-guessed sweep, whereas ComputeDwellTime only requires a positive
            // value.
            if (!SweepTimePresent())   return false;      // hey there's something to do, but its not possible. D:!
            if (TimingInfo.Count <= 0) return true;    // no entries? hey nothing to do, still ok!
            //take just dwell times off the sweep time and divide the rest amongst available entries
            double JumpTime = (SweepTime - SummedDwellTime()) / (double)TimingInfo.Count;
            if (JumpTime < 0) JumpTime = 0;
            //all pre-checks pass, sequentially set the jump times 1 to 1, but skipping fixed jump times
            double RunningSum = 0;
            // The last entry is left out of the loop so it can absorb the remainder below. Fixed
            // (non-Guess) jump times are still added to RunningSum, so the remainder accounts for
            // them.
            for (int i = 0; i < TimingInfo.Count - 1; i++)
            {
                if (TimingInfo[i].JumpTimeType == TimingTemplateValueType.Guess) TimingInfo[i].JumpTime = JumpTime;
                RunningSum += TimingInfo[i].JumpTime;
            }
            //Fix any rounding errors by setting the last one post-hoc, but only if not fixed.
            if (TimingInfo[TimingInfo.Count - 1].JumpTimeType == TimingTemplateValueType.Guess)
            {
                // Example: sweep 1.0 s, dwell sum 0.7 s, 3 masses. The first two get 0.1 s each,
                // and the last gets 1.0 - 0.7 - 0.2 = 0.1 s. Any drift from the division lands
                // here.
                double RemainingJumpTime = SweepTime - SummedDwellTime() - RunningSum;
                if (RemainingJumpTime < 0) RemainingJumpTime = 0;
                TimingInfo[TimingInfo.Count - 1].JumpTime = RemainingJumpTime;
            }
            return true;
        }

        /// <summary>
        /// Computes the jump times based on the sweep time and the dwell times (if not yet set, will be 0).
        /// Each jump time is a settling time plus a share proportional to the mass difference to the next mass.
        /// </summary>
        /// <returns></returns>
        public bool ComputeJumpTime_Proportional(double SettlingTime_ms)
        {
            if (!SweepTimePresent())   return false;      // hey there's something to do, but its not possible. D:!
            if (TimingInfo.Count <= 0) return true;    // no entries? hey nothing to do, still ok!
            //take just dwell times off the sweep time and divide the rest amongst available entries, taking into account mass to mass divisions
            double TotalMassDifference = 0;
            double RunningSum          = 0;
            // Seeding HoldMass with the last mass makes the first step the wrap-around from the
            // last mass back to the first. TotalMassDifference therefore covers the closed cycle,
            // including the return jump. Example: masses 7, 23, 208 give |7-208| + |23-7| +
            // |208-23| = 201 + 16 + 185 = 402.
            double HoldMass            = (double)TimingInfo[TimingInfo.Count - 1].Mass.ExactA;
            foreach (TimingTemplateEntry t in TimingInfo)
            {
                RunningSum         += t.DwellTime;
                TotalMassDifference += Math.Abs((double)t.Mass.ExactA - (double)HoldMass);
                HoldMass            = (double)t.Mass.ExactA;
            }
            double AvailableTime_s   = SweepTime - RunningSum;
            // The settling time arrives in ms while all stored times are in seconds.
            double SettlingTime_s    = SettlingTime_ms / 1000;
            // If the time left after dwells cannot even cover one settling time per mass, it falls
            // back to the uniform split rather than producing negative shares.
            if (AvailableTime_s <= SettlingTime_s * GetNumberOfMasses()) return ComputeJumpTime_Simple();
            AvailableTime_s         -= SettlingTime_s * GetNumberOfMasses();
            double SecondsPerMassDifference = 0;
            // A single mass, or identical masses, gives zero total difference. The shares then
            // stay 0 and each jump is just the settling time, which avoids dividing by zero.
            if (TotalMassDifference > 0) SecondsPerMassDifference = AvailableTime_s / TotalMassDifference;
            if (SecondsPerMassDifference < 0) SecondsPerMassDifference = 0;
            //all pre-checks pass, sequentially set the jump times 1 to 1, but skipping fixed jump times
            double JumpTimeRunningSum = 0;
            for (int i = 0; i < TimingInfo.Count - 1; i++)
            {
                if (TimingInfo[i].JumpTimeType == TimingTemplateValueType.Guess)
                {
                    // Entry i is charged for the jump to entry i+1, so list order matters here.
                    // With 0.5 s available, 402 mass units and settling 1 ms, the jump from 7 to
                    // 23 is 0.001 + 16 * 0.5/402 ≈ 0.0209 s.
                    double Diff = Math.Abs((double)TimingInfo[i].Mass.ExactA - (double)TimingInfo[i + 1].Mass.ExactA);
                    TimingInfo[i].JumpTime = SettlingTime_s + (SecondsPerMassDifference * Diff);
                }
                JumpTimeRunningSum += TimingInfo[i].JumpTime;
            }
            //Fix any rounding errors by setting the last one post-hoc, but only if not fixed.
            if (TimingInfo[TimingInfo.Count - 1].JumpTimeType == TimingTemplateValueType.Guess)
            {
                // The last entry takes whatever sweep time remains, which absorbs its wrap-around
                // share and floating point remainders. It is clamped at 0 when fixed jump times
                // already overrun the sweep.
                double RemainingJumpTime = SweepTime - SummedDwellTime() - JumpTimeRunningSum;
                if (RemainingJumpTime < 0) RemainingJumpTime = 0;
                TimingInfo[TimingInfo.Count - 1].JumpTime = RemainingJumpTime;
            }
            return true;
        }






        /// <summary>
        /// Compare one TT against another. Utilises UniqueName for sorting.
        /// </summary>
        /// <param name="OtherEntry"></param>
        /// <returns></returns>
        public int CompareTo(TimingTemplate OtherEntry)
        {
            // Sorting is by name only; a null UniqueName throws.
            return UniqueName.CompareTo(OtherEntry.UniqueName);
        }

    }
    #endregion

    #region class TimingTemplateValueType

    public enum TimingTemplateValueType
    {
        Guess           = 0,
        /// <summary>
        /// Guidance marks values derived from absolute timestamps. Loaded marks additive values
        /// read directly. Mixed is produced only by the aggregate properties.
        /// </summary>
        Guidance        = 1,
        Loaded          = 2,
        Mixed           = 3
    }
    #endregion
    #region class TimingTemplateEntry

    [Serializable]
    public class TimingTemplateEntry : IComparable<TimingTemplateEntry>
    {
        public Isotope                   Mass;
        public double                    DwellTime;
        public TimingTemplateValueType   DwellTimeType;
        public double                    JumpTime;
        public TimingTemplateValueType   JumpTimeType;

        [XmlIgnore]
        public double DwellTime_ms { get { return DwellTime * 1000; } set { DwellTime = value / 1000; } }
        [XmlIgnore]
        public double JumpTime_ms { get { return JumpTime * 1000; } set { JumpTime = value / 1000; } }

        public TimingTemplateEntry() { }
        /// <summary>
        /// The mass is cloned, so later changes to the caller's Isotope do not affect the entry.
        /// </summary>
        public TimingTemplateEntry(Isotope _Mass) { Mass = _Mass.Clone(); }

        public TimingTemplateEntry Clone() { return new TimingTemplateEntry() { Mass = Mass.Clone(), DwellTime = DwellTime, DwellTimeType = DwellTimeType, JumpTime = JumpTime, JumpTimeType = JumpTimeType }; }



        /// <summary>
        /// Presence is based on the type, not the value: a Guess with a non-zero time still counts
        /// as absent.
        /// </summary>
        public bool DwellTimePresent() { if (DwellTimeType != TimingTemplateValueType.Guess) return true; return false; }
        public bool JumpTimePresent() { if (JumpTimeType  != TimingTemplateValueType.Guess) return true; return false; }




        public int CompareTo(TimingTemplateEntry OtherEntry)
        {
            return Mass.CompareTo(OtherEntry.Mass);
        }
    }
    #endregion
}
