/*
 * Defines combinable flag sets for project and profile parts, and the compression choices for
 * source files.
 */
using System;

namespace LADRlib
{
    /// <summary>
    /// Each value is a power of two, so parts combine with |, e.g. Options | Data = 17.
    /// </summary>
    [Flags]
    public enum ProjectParts
    {
        Options = 1,
        SRMs = 2,
        TimingTemplates = 4,
        DataFiles = 8,
        Data = 16,
        AncillaryData = 32,
        LogBook = 64,
        QuantSetups = 128,
        LaserTimes = 256,
        AnalysisLog = 512,
        Backgrounds = 1024,
        Calibrations = 2048,
        DownHole = 4096,
        Cache = 8192,
        Interferences = 16384,
        Images = 32768,
        PlotAppearance = 65536,
        Spikes = 131072
    }
    /// <summary>
    /// Bits differ from ProjectParts: Options is 16 here and 1 there.
    /// </summary>
    [Flags]
    public enum ProfileParts
    {
        TimingTemplates = 1,
        SRMs = 2,
        QuantSetups = 4,
        PlotAppearance = 8,
        Options = 16, 
        Interferences = 32,
        MassMappings = 64
    }

    /// <summary>
    /// Whether to use no compression or GZip compression for source data files
    /// </summary>
    public enum SourceFileCompression
    {
        None = 0,
        GZIP = 1
    }


}
