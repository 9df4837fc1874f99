using System;

namespace LADRlib.DataIO
{
    /// <summary>
    /// Known source data file formats
    /// </summary>
    public enum DataFileFormats
    {
        /// <summary>
        /// Values are explicit and fixed, so new formats must take new numbers and Unknown should
        /// keep 23.
        /// </summary>
        Agilent_MassHunter_v1 = 0,
        Agilent_MassHunterBatch_v1 = 1,
        Agilent_ChemStation_v1 = 2,
        PerkinElmer_XLFile_v1 = 3,
        PerkinElmer_REPFile_v1 = 4,
        PerkinElmer_NetCDF_v1 = 5,
        ThermoFisher_XSeriesII_PlasmaLab2_v1 = 6,
        ThermoFisher_iCAPQ_Qtegra_v1 = 7,
        ThermoFisher_iCAP_InstrumentControl_v1 = 8,
        ThermoFisher_iCAPTQ_Qtegra_v1 = 9,
        ThermoFisher_ElementTXT_v1 = 10,
        ThermoFisher_ElementFIN2_v1 = 11,
        ThermoFisher_Neptune_v1 = 12,
        ThermoFisher_NeptuneFIN2_v1 = 13,
        AnalytikJena_CSVFile_v1 = 14,
        AnalytikJena_PRNFile_v1 = 15,
        TOFWERK_Tofware_v2 = 16,
        TOFWERK_Tofware_v3 = 17,
        /// <summary>
        /// Separate from the TOFWERK members above despite the similar name; both spellings are
        /// distinct values.
        /// </summary>
        TofWerk_TofWare_v1 = 18,
        TofWerk_TofWare207_v1 = 19,
        NuInstruments_AttomTRA_v1 = 20,
        NuInstruments_NP2TRA_v1 = 21,
        NuInstruments_NPRUN_v1 = 22,
        Unknown = 23
    }

    /// <summary>
    /// Whether data values are counts or counts per second
    /// </summary>
    [Serializable]
    public enum DataValueType
    {
        Counts = 0,
        CPS = 1
    }

    /// <summary>
    /// How dwell times are given
    /// </summary>
    [Serializable]
    public enum DwellTimingType
    {
        /// <summary>
        /// Absent is 0, so an unset timing means no dwell times given.
        /// </summary>
        Absent = 0,
        Absolute = 1,
        Additive = 2
    }

    /// <summary>
    /// How the timings in a file template list are given
    /// </summary>
    [Serializable]
    public enum FileTemplateListTimingType
    {
        AllAbsolute = 0,
        AllAdditive = 1,
        Mixed = 2
    }

    /// <summary>
    /// What a fixed timepoint is relative to
    /// </summary>
    [Serializable]
    public enum FixedTimepointType
    {
        GlobalToTimeline = 0,
        RelativeToFile = 1
    }

    /// <summary>
    /// The sort order of headers
    /// </summary>
    [Serializable]
    public enum HeaderSortOrder
    {
        IncreasingMass = 0,
        DecreasingMass = 1
    }

    /// <summary>
    /// How jump times are given
    /// </summary>
    [Serializable]
    public enum JumpTimingType
    {
        /// <summary>
        /// Unlike dwell and sweep timing, jump timing has no Absolute option.
        /// </summary>
        Absent = 0,
        Additive = 1
    }

    /// <summary>
    /// How sweep times are given
    /// </summary>
    [Serializable]
    public enum SweepTimingType
    {
        Absent = 0,
        Absolute = 1,
        Additive = 2
    }


    /// <summary>
    /// How the acquisition is triggered
    /// </summary>
    [Serializable]
    public enum TriggeringType
    {
        /// <summary>
        /// None is 0 and so the default trigger type.
        /// </summary>
        None = 0,
        InternalContinuous = 1,
        ExternalSingleShot = 2
    }
}
