/*
 * Holds a serializable selection of 18 project parts as one public boolean field per part, all on
 * by default. A selection can be built flag by flag, copied from a ProjectParts flags value with
 * Set, or reset in bulk with SetAll, ClearAll or one of the two presets. Clone gives an
 * independent copy, and ToString gives a readable list of the parts that are on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib
{
    /// <summary>
    /// With this attribute, runtime serialization writes the public fields under their own names,
    /// so renaming or removing a flag changes the serialized form.
    /// </summary>
    [Serializable()]
    public class ProjectMask
    {
        /// <summary>
        /// Every flag starts true, so a new instance selects every part, the same state SetAll
        /// produces.
        /// </summary>
        public bool Options = true;
        public bool SRMs = true;
        public bool TimingTemplates = true;
        public bool DataFiles = true;
        public bool Data = true;
        public bool AncillaryData = true;
        public bool LogBook = true;
        public bool QuantSetups = true;
        public bool LaserTimes = true;
        public bool AnalysisLog = true;
        public bool Backgrounds = true;
        public bool Calibrations = true;
        public bool DownHole = true;
        public bool Cache = true;
        public bool Interferences = true;
        public bool Images = true;
        public bool PlotAppearance = true;
        public bool Spikes = true;

        public ProjectMask() { }

        public override string ToString()
        {
            // Parts are listed in field order, and multi-word flags get spaced labels, for example
            // "Timing Templates". When every flag is false the list is empty and the method
            // returns an empty string.
            List<string> items = new List<string>();
            
            if (Options) items.Add("Options");
            if (SRMs) items.Add("SRMs");
            if (TimingTemplates) items.Add("Timing Templates");
            if (DataFiles) items.Add("Data Files");
            if (Data) items.Add("Data");
            if (AncillaryData) items.Add("Ancillary Data");
            if (LogBook) items.Add("LogBook");
            if (QuantSetups) items.Add("Quant Setups");
            if (LaserTimes) items.Add("Laser Times");
            if (AnalysisLog) items.Add("Analysis Log");
            if (Backgrounds) items.Add("Backgrounds");
            if (Calibrations) items.Add("Calibrations");
            if (DownHole) items.Add("DownHole");
            if (Cache) items.Add("Cache");
            if (Interferences) items.Add("Interferences");
            if (Images) items.Add("Images");
            if (PlotAppearance) items.Add("Plot Appearance");
            if (Spikes) items.Add("Spikes");
            return string.Join(", ", items.ToArray());
        }

        /// <summary>
        /// Copies each of the 18 flags into a new instance, so later changes to either mask do not
        /// affect the other. A new flag must be added here and in ToString, Set, SetAll, ClearAll
        /// and both presets, or it will fall back to its default or be skipped.
        /// </summary>
        public ProjectMask Clone()
        {
            return new ProjectMask
            {
                Options = this.Options,
                SRMs = this.SRMs,
                TimingTemplates = this.TimingTemplates,
                DataFiles = this.DataFiles,
                Data = this.Data,
                AncillaryData = this.AncillaryData,
                LogBook = this.LogBook,
                QuantSetups = this.QuantSetups,
                LaserTimes = this.LaserTimes,
                AnalysisLog = this.AnalysisLog,
                Backgrounds = this.Backgrounds,
                Calibrations = this.Calibrations,
                DownHole = this.DownHole,
                Cache = this.Cache,
                Interferences = this.Interferences,
                Images = this.Images,
                PlotAppearance = this.PlotAppearance,
                Spikes = this.Spikes,
            };
        }

        /// <summary>
        /// Overwrites every flag from the matching ProjectParts bit, so parts missing from the
        /// argument become false rather than keeping their old value. For example,
        /// ProjectParts.Options | ProjectParts.SRMs leaves only Options and SRMs true and the other
        /// 16 flags false.
        /// </summary>
        public void Set(ProjectParts Parts)
        {
            Options = Parts.HasFlag(ProjectParts.Options);
            SRMs = Parts.HasFlag(ProjectParts.SRMs);
            TimingTemplates = Parts.HasFlag(ProjectParts.TimingTemplates);
            DataFiles = Parts.HasFlag(ProjectParts.DataFiles);
            Data = Parts.HasFlag(ProjectParts.Data);
            AncillaryData = Parts.HasFlag(ProjectParts.AncillaryData);
            LogBook = Parts.HasFlag(ProjectParts.LogBook);
            QuantSetups = Parts.HasFlag(ProjectParts.QuantSetups);
            LaserTimes = Parts.HasFlag(ProjectParts.LaserTimes);
            AnalysisLog = Parts.HasFlag(ProjectParts.AnalysisLog);
            Backgrounds = Parts.HasFlag(ProjectParts.Backgrounds);
            Calibrations = Parts.HasFlag(ProjectParts.Calibrations);
            DownHole = Parts.HasFlag(ProjectParts.DownHole);
            Cache = Parts.HasFlag(ProjectParts.Cache);
            Interferences = Parts.HasFlag(ProjectParts.Interferences);
            Images = Parts.HasFlag(ProjectParts.Images);
            PlotAppearance = Parts.HasFlag(ProjectParts.PlotAppearance);
            Spikes = Parts.HasFlag(ProjectParts.Spikes);
        }

        public void SetAll()
        {
            Options = true;
            SRMs = true;
            TimingTemplates = true;
            DataFiles = true;
            Data = true;
            AncillaryData = true;
            LogBook = true;
            QuantSetups = true;
            LaserTimes = true;
            AnalysisLog = true;
            Backgrounds = true;
            Calibrations = true;
            DownHole = true;
            Cache = true;
            Interferences = true;
            Images = true;
            PlotAppearance = true;
            Spikes = true;
        }

        /// <summary>
        /// After this call ToString returns an empty string, because no part is listed.
        /// </summary>
        public void ClearAll()
        {
            Options = false;
            SRMs = false;
            TimingTemplates = false;
            DataFiles = false;
            Data = false;
            AncillaryData = false;
            LogBook = false;
            QuantSetups = false;
            LaserTimes = false;
            AnalysisLog = false;
            Backgrounds = false;
            Calibrations = false;
            DownHole = false;
            Cache = false;
            Interferences = false;
            Images = false;
            PlotAppearance = false;
            Spikes = false;
        }

        /// <summary>
        /// Selects every part except DataFiles, Data and AncillaryData, so the resulting mask
        /// leaves out those three parts while keeping settings, logs, calibrations and the other
        /// parts.
        /// </summary>
        public void SetForLightClone()
        {
            Options = true;
            SRMs = true;
            TimingTemplates = true;
            DataFiles = false;
            Data = false;
            AncillaryData = false;
            LogBook = true;
            QuantSetups = true;
            LaserTimes = true;
            AnalysisLog = true;
            Backgrounds = true;
            Calibrations = true;
            DownHole = true;
            Cache = true;
            Interferences = true;
            Images = true;
            PlotAppearance = true;
            Spikes = true;
        }

        /// <summary>
        /// Matches SetAll except that Cache is false, so a mask set this way selects every part but
        /// the cache.
        /// </summary>
        public void SetForSave()
        {
            Options = true;
            SRMs = true;
            TimingTemplates = true;
            DataFiles = true;
            Data = true;
            AncillaryData = true;
            LogBook = true;
            QuantSetups = true;
            LaserTimes = true;
            AnalysisLog = true;
            Backgrounds = true;
            Calibrations = true;
            DownHole = true;
            Cache = false;
            Interferences = true;
            Images = true;
            PlotAppearance = true;
            Spikes = true;
        }
    }
}
