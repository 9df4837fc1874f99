/*
 * Describes one logbook entry: its sample types, names, time spans, laser settings and element
 * compositions, and converts times between absolute values and values relative to the sample span
 * or the source-file span. KnownAblationSpan is kept relative to SampleSpan, so UpdateSampleSpan
 * re-expresses it whenever the sample span moves. UpdateSourceFile fills in the file name and file
 * span by asking the project which file matches SampleSpan. Type changes go through SetType or
 * SetTypes, which clear SRMName once the entry no longer counts as a standard. The XmlIgnore
 * properties are views over the stored fields, and CompareTo lets a list of entries be sorted by
 * time.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;

using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Util;

namespace LADRlib.LogBook
{
    /// <summary>
    /// Implements IComparable so that a plain List.Sort, as used by the project logbook, orders
    /// entries by their time spans.
    /// </summary>
    [Serializable]
    public class LogBookEntry : IComparable
    {
        public bool LogBookEntryOKFlag;

        /// <summary>
        /// The entry's set of sample types; MasterLogBookEntryType, SetType, SetTypes and every
        /// AspectType flag read and write through this one object.
        /// </summary>
        public SampleTypeList LogBookEntryType = new SampleTypeList();

        public EntryProvenance Provenance;

        public string SourceFilename;

        /// <summary>
        /// Span of the file the sample came from, set by UpdateSourceFile; while it is null the
        /// GetFileSpan helpers return their input unchanged.
        /// </summary>
        public TimePeriod SourceFileSpan;

        public string CreatingAnalysisHashCode;

        /// <summary>
        /// Held relative to SampleSpan, as GetKnownAblationSpanAbsolute and UpdateSampleSpan show;
        /// a null, zero-length or invalid span counts as unknown.
        /// </summary>
        public TimePeriod KnownAblationSpan;

        [XmlIgnore]
        public SampleType MasterLogBookEntryType
        {
            get
            {
                return LogBookEntryType.MasterSampleType;
            }
            set
            {
                LogBookEntryType.MasterSampleType = value;
            }
        }

        /// <summary>
        /// Passes the type to the type list, then empties SRMName if the list no longer holds a
        /// standard, so a reference-material name only survives on standard entries.
        /// </summary>
        public void SetType(SampleType NewType)
        {
            LogBookEntryType.SetType(NewType);

            if(!LogBookEntryType.IsAStandard())
            {
                SRMName = "";
            }
        }

        /// <summary>
        /// Same rule as SetType for a whole list of types: SRMName is emptied when the result holds
        /// no standard.
        /// </summary>
        public void SetTypes(List<SampleType> NewTypes)
        {
            LogBookEntryType.SetTypes(NewTypes);

            if (!LogBookEntryType.IsAStandard())
            {
                SRMName = "";
            }
        }

        /// <summary>
        /// Every AspectType flag works the same way: setting true goes through SetType and can
        /// clear SRMName, while setting false only removes that one type and leaves SRMName as it
        /// was.
        /// </summary>
        [XmlIgnore]
        public bool AspectTypeUnknown
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.Unknown);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.Unknown);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.Unknown);
                }
            }
        }

        [XmlIgnore]
        public bool AspectTypeMap
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.Map);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.Map);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.Map);
                }
            }
        }

        [XmlIgnore]
        public bool AspectTypeBackground
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.Background);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.Background);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.Background);
                }
            }
        }

        [XmlIgnore]
        public bool AspectTypeCalibrationStandard
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.CalibrationStandard);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.CalibrationStandard);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.CalibrationStandard);
                }
            }
        }

        [XmlIgnore]
        public bool AspectTypeInterferenceStandard
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.InterferenceStandard);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.InterferenceStandard);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.InterferenceStandard);
                }
            }
        }

        [XmlIgnore]
        public bool AspectTypeSecondaryReferenceMaterial
        {
            get
            {
                return LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial);
            }
            set
            {
                if (value)
                {
                    SetType(SampleType.SecondaryReferenceMaterial);
                }
                else
                {
                    LogBookEntryType.RemoveType(SampleType.SecondaryReferenceMaterial);
                }
            }
        }

        /// <summary>
        /// Rejects a null span, a zero-length span and one that fails IsValid, in that order;
        /// UpdateSampleSpan uses this to decide whether the ablation span must be carried over.
        /// </summary>
        public bool IsAblationSpanKnown()
        {
            if (KnownAblationSpan == null)
            {
                return false;
            }
            if (KnownAblationSpan.TotalTimeSpan == 0)
            {
                return false;
            }
            if (KnownAblationSpan.IsValid() == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the stored relative ablation span into absolute time through SampleSpan; with no
        /// SampleSpan the stored span comes back unchanged.
        /// </summary>
        public TimePeriod GetKnownAblationSpanAbsolute()
        {
            return GetSampleSpanAbsoluteTimeperiod(KnownAblationSpan);
        }

        public string MineralName;

        /// <summary>
        /// Reads SRMName for standards and SampleEntryName otherwise, but the setter writes only
        /// SampleEntryName, so on a standard the value read back does not change.
        /// </summary>
        [XmlIgnore]
        public string SampleName
        {
            get
            {
                if (LogBookEntryType.IsAStandard())
                {
                    return SRMName;
                }
                else
                {
                    return SampleEntryName;
                }
            }
            set
            {
                SampleEntryName = value;
            }
        }

        public string SampleEntryName;

        public string SRMName;

        public TimePeriod SampleSpan;

        public string QSName;

        public string Comment;

        public SerializableDictionary MetaData = new SerializableDictionary();

        public List<Composition> Compositions = new List<Composition>();

        public LaserParams LaserParameters = new LaserParams();

        public LaserGeometry Geometry = new LaserGeometry();

        public LogBookEntry()
        {

        }

        public LogBookEntry(EntryProvenance _Provenance)
        {
            Provenance = _Provenance;
        }

        /// <summary>
        /// Builds a copy in which spans, the type list, metadata, compositions, laser parameters
        /// and geometry are cloned rather than shared, while strings and Provenance are assigned
        /// directly.
        /// </summary>
        public LogBookEntry Clone()
        {
            LogBookEntry New = new LogBookEntry(Provenance);

            New.LogBookEntryType = LogBookEntryType.Clone();

            New.MetaData = MetaData.Clone();

            New.CreatingAnalysisHashCode = CreatingAnalysisHashCode;

            New.Provenance = Provenance;

            New.SourceFilename = SourceFilename;
            if(SourceFileSpan == null)
            {
                New.SourceFileSpan = null;
            }
            else
            {
                New.SourceFileSpan = SourceFileSpan.Clone();
            }

            if (SampleSpan == null)
            {
                New.SampleSpan = null;
            }
            else
            {
                New.SampleSpan = SampleSpan.Clone();
            }

            if (KnownAblationSpan == null)
            {
                New.KnownAblationSpan = null;
            }
            else
            {
                New.KnownAblationSpan = KnownAblationSpan.Clone();
            }

            New.SampleEntryName = SampleEntryName;

            New.SRMName = SRMName;

            New.MineralName = MineralName;

            New.QSName = QSName;

            New.Comment = Comment;

            foreach (Composition Comp in Compositions)
            {
                New.Compositions.Add(Comp.Clone());
            }

            // When the source has no LaserParameters, the copy keeps the default instance from its
            // field initialiser instead of null; the same holds for Geometry just below.
            if (LaserParameters != null)
            {
                New.LaserParameters = LaserParameters.Clone();
            }
            if (Geometry != null)
            {
                New.Geometry = Geometry.Clone();
            }

            New.LogBookEntryOKFlag = LogBookEntryOKFlag;

            return New;
        }

        /// <summary>
        /// Matches on the element symbol only, so any isotope of an element finds that element's
        /// composition; returns the first match, or null when there is none or the list is null.
        /// </summary>
        public Composition GetComposition(Isotope Mass)
        {
            if (Compositions == null)
            {
                return null;
            }

            foreach (Composition Comp in Compositions)
            {
                if (Comp.Element.Symbol == Mass.Symbol)
                {
                    return Comp;
                }
            }
            return null;
        }

        /// <summary>
        /// The four GetFileSpan helpers convert between absolute times and times relative to
        /// SourceFileSpan, delegating to TimePeriod; with no file span they pass the input straight
        /// back.
        /// </summary>
        public TimePeriod GetFileSpanRelativeTimeperiod(TimePeriod AbsoluteTimePeriod)
        {
            if (SourceFileSpan == null)
            {
                return AbsoluteTimePeriod;
            }

            return SourceFileSpan.GetRelativeTimeperiod(AbsoluteTimePeriod);
        }

        public TimePeriod GetFileSpanAbsoluteTimeperiod(TimePeriod RelativeTimePeriod)
        {
            if (SourceFileSpan == null)
            {
                return RelativeTimePeriod;
            }

            return SourceFileSpan.GetAbsoluteTimeperiod(RelativeTimePeriod);
        }

        public double GetFileSpanRelativeTimepoint(double AbsoluteTimePoint)
        {
            if (SourceFileSpan == null)
            {
                return AbsoluteTimePoint;
            }

            return SourceFileSpan.GetRelativeTimepoint(AbsoluteTimePoint);
        }

        public double GetFileSpanAbsoluteTimepoint(double RelativeTimePoint)
        {
            if (SourceFileSpan == null)
            {
                return RelativeTimePoint;
            }

            return SourceFileSpan.GetAbsoluteTimepoint(RelativeTimePoint);
        }

        /// <summary>
        /// The four GetSampleSpan helpers follow the same pattern against SampleSpan;
        /// KnownAblationSpan is converted through them.
        /// </summary>
        public TimePeriod GetSampleSpanRelativeTimeperiod(TimePeriod AbsoluteTimePeriod)
        {
            if (SampleSpan == null)
            {
                return AbsoluteTimePeriod;
            }

            return SampleSpan.GetRelativeTimeperiod(AbsoluteTimePeriod);
        }

        public TimePeriod GetSampleSpanAbsoluteTimeperiod(TimePeriod RelativeTimePeriod)
        {
            if (SampleSpan == null)
            {
                return RelativeTimePeriod;
            }

            return SampleSpan.GetAbsoluteTimeperiod(RelativeTimePeriod);
        }

        public double GetSampleSpanRelativeTimepoint(double AbsoluteTimePoint)
        {
            if (SampleSpan == null)
            {
                return AbsoluteTimePoint;
            }

            return SampleSpan.GetRelativeTimepoint(AbsoluteTimePoint);
        }

        public double GetSampleSpanAbsoluteTimepoint(double RelativeTimePoint)
        {
            if (SampleSpan == null)
            {
                return RelativeTimePoint;
            }

            return SampleSpan.GetAbsoluteTimepoint(RelativeTimePoint);
        }

        /// <summary>
        /// Asks the project for file metadata matching SampleSpan and copies the file's name and
        /// span; if nothing matches, the name becomes empty and the span null, so the file-span
        /// helpers fall back to passing times through.
        /// </summary>
        public void UpdateSourceFile(Project WorkingProject)
        {
            FileEntryMetaData FileMeta = WorkingProject.GetMetaDataByTimespan(SampleSpan);

            if (FileMeta != null)
            {
                SourceFilename = FileMeta.FileName;
                SourceFileSpan = FileMeta.Span;
            }
            else
            {
                SourceFilename = "";
                SourceFileSpan = null;
            }
        }

        /// <summary>
        /// Keeps the ablation span fixed in absolute time while the sample span moves: its absolute
        /// position is taken before SampleSpan changes, then expressed again relative to the new
        /// span.
        /// </summary>
        public void UpdateSampleSpan(TimePeriod NewSpan)
        {
            TimePeriod OldKnownAblationSpanAbsolute = null;
            if (IsAblationSpanKnown())
            {
                OldKnownAblationSpanAbsolute = GetSampleSpanAbsoluteTimeperiod(KnownAblationSpan);
            }

            // Changes the existing SampleSpan object in place, so SampleSpan must not be null
            // here, and anything holding a reference to it sees the new times.
            SampleSpan.Set(NewSpan);

            // The null check limits the carry-over to spans that were already known before the
            // change; KnownAblationSpan is also updated in place rather than replaced.
            if (IsAblationSpanKnown() & OldKnownAblationSpanAbsolute != null)
            {
                KnownAblationSpan.Set(GetSampleSpanRelativeTimeperiod(OldKnownAblationSpanAbsolute));
            }
        }

        /// <summary>
        /// The index and string views of the master type both convert through LogBookTypeHelper in
        /// each direction, so the two stay consistent.
        /// </summary>
        [XmlIgnore]
        public int AspectLogBookTypeIndex
        {
            get
            {
                return LogBookTypeHelper.LogBookTypeToIndex(MasterLogBookEntryType);
            }
            set
            {
                MasterLogBookEntryType = LogBookTypeHelper.LogBookTypeFromIndex(value);
            }
        }

        [XmlIgnore]
        public string AspectLogBookTypeString
        {
            get
            {
                return LogBookTypeHelper.LogBookTypeToString(MasterLogBookEntryType);
            }
            set
            {
                MasterLogBookEntryType = LogBookTypeHelper.LogBookTypeFromString(value);
            }
        }

        /// <summary>
        /// Creates a default LaserGeometry whenever none exists, on both get and set, so the text
        /// form can always be read or parsed.
        /// </summary>
        [XmlIgnore]
        public string AspectGeometry
        {
            get
            {
                if (Geometry == null)
                {
                    Geometry = new LaserGeometry();
                }
                return Geometry.ToString();
            }
            set
            {
                if (Geometry == null)
                {
                    Geometry = new LaserGeometry();
                }
                Geometry.FromString(value);
            }
        }

        /// <summary>
        /// Shows the span using the F1 format, that is with one decimal place, and as an empty
        /// string while it is unknown.
        /// </summary>
        [XmlIgnore]
        public string AspectKnownAblationSpan
        {
            get
            {
                if (KnownAblationSpan == null)
                {
                    return "";
                }
                return KnownAblationSpan.ToString("F1");
            }
            set
            {
                // Blank or whitespace-only text clears the span; text that SetFromString rejects
                // leaves the previous span untouched.
                if (string.IsNullOrEmpty(value) | string.IsNullOrWhiteSpace(value))
                {
                    KnownAblationSpan = null;
                }
                else
                {
                    TimePeriod NewSpan = new TimePeriod();
                    if (NewSpan.SetFromString(value) == true)
                    {
                        KnownAblationSpan = NewSpan;
                    }
                }
            }
        }

        /// <summary>
        /// Orders entries by SampleSpan, or by KnownAblationSpan when there is no sample span,
        /// using TimePeriod.CompareTo. An entry with neither span sorts after the other entry, and
        /// when both lack spans this still returns +1; an argument that is not an entry compares as
        /// equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj is LogBookEntry)
            {
                LogBookEntry LogEntry2 = obj as LogBookEntry;

                TimePeriod MyTestSpan;

                if (SampleSpan != null)
                {
                    MyTestSpan = SampleSpan;
                }
                else if (KnownAblationSpan != null)
                {
                    MyTestSpan = KnownAblationSpan;
                }
                else
                {
                    return +1;
                }
                TimePeriod RemoteTestSpan;

                if (LogEntry2.SampleSpan != null)
                {
                    RemoteTestSpan = LogEntry2.SampleSpan;
                }
                else if (LogEntry2.KnownAblationSpan != null)
                {
                    RemoteTestSpan = LogEntry2.KnownAblationSpan;
                }
                else
                {
                    return -1;
                }

                return MyTestSpan.CompareTo(RemoteTestSpan);
            }
            else
            {
                return 0;
            }
        }
    }
}
