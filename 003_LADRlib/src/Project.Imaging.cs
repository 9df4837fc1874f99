using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Data;
using LADRlib.Imaging;
using LADRlib.LogBook;
using LADRlib.MathLib;

namespace LADRlib
{
    public partial class Project
    {
        #region Maps

        /// <summary>
        /// One map of all the log book samples marked as maps, with each of their analyses as a
        /// scan line in time order, its readings placed on it.
        /// </summary>
        public void CreateSingleMap()
        {
            List<LogBookEntry> Samples = GetMapSamples();
            if (Samples.Count > 0)
            {
                AddMap("Map", Samples);
                PlaceMapReadings();
            }
        }

        /// <summary>
        /// One map for each sample name among the log book samples marked as maps, named after
        /// the sample, their readings placed on them.
        /// </summary>
        public void CreateMapsFromSamples()
        {
            List<LogBookEntry> Samples = GetMapSamples();
            foreach (IGrouping<string, LogBookEntry> Sample in Samples.GroupBy(E => E.SampleName))
            {
                AddMap(Sample.Key, Sample.ToList());
            }
            if (Samples.Count > 0) { PlaceMapReadings(); }
        }

        private void PlaceMapReadings()
        {
            string Message;
            if (!UpdateDatapointGeometry(out Message))
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, "The map readings were not placed: " + Message);
            }
        }

        private List<LogBookEntry> GetMapSamples()
        {
            List<LogBookEntry> Samples = LogBookLedger.Log.Where(E => E.LogBookEntryType.IsA(SampleType.Map)).ToList();
            if (Samples.Count <= 0)
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, "No map was made: no log book sample is marked as a map.");
            }
            return Samples;
        }

        /// <summary>
        /// The new map takes its beam size, scan speed and repetition rate from the laser
        /// parameters of its first sample, with the scan lines one beam size apart.
        /// </summary>
        private void AddMap(string Name, List<LogBookEntry> Samples)
        {
            LAImage Map = new LAImage(CurrentWorkingProfile, this);
            Map.Name = Name;
            List<AnalysisLogEntry> Rows = Samples.SelectMany(S => AnalysisLog.GetFromSample(S)).Distinct().ToList();
            foreach (AnalysisLogEntry Row in Rows.OrderBy(R => R.GetTotalIntegrationSpan().StartTime))
            {
                Map.ImageData.AddAnalysis(Row.AnalysisHashCode, 0);
            }
            LaserParams Laser = Samples[0].LaserParameters;
            LAImageGeometry G = Map.ImageGeometry;
            G.SpotWidth = Laser.SpotSize;
            G.SpotHeight = Laser.SpotSize;
            G.ScanLineSpacing = Laser.SpotSize;
            G.ScanSpeed = Laser.ScanRate;
            G.RepetitionRate = Laser.RepRate;
            Images.ImageList.Add(Map);
            SyncMapsToLogbook();
        }

        /// <summary>
        /// Keeps the maps in step with the analyses of the log book: rows whose analyses are gone
        /// are dropped, and each map's size is worked out again from its geometry, in µm: the
        /// width is the longest row (its duration plus its time offset, at the scan speed) plus
        /// one beam width, the height the spacing of the scan lines plus one beam height.
        /// </summary>
        public void SyncMapsToLogbook()
        {
            foreach (LAImage Map in Images.ImageList)
            {
                LAImageData Rows = Map.ImageData;
                foreach (string Hash in Rows.AnalysisHashCodes.Where(H => AnalysisLog.GetFromLookupDictionary(H) == null).ToList())
                {
                    Rows.RemoveAnalysis(Hash);
                }
                LAImageGeometry G = Map.ImageGeometry;
                G.NumScanLines = Rows.AnalysisHashCodes.Count;
                double LongestRow = 0;
                foreach (string Hash in Rows.AnalysisHashCodes)
                {
                    double Duration = AnalysisLog.GetFromLookupDictionary(Hash).GetTotalIntegrationSpan().TotalTimeSpan;
                    LongestRow = Math.Max(LongestRow, Duration + Rows.GetTimeOffset(Hash));
                }
                G.Width = G.NumScanLines > 0 ? LongestRow * G.ScanSpeed + G.SpotWidth : 0;
                G.Height = G.NumScanLines > 0 ? (G.NumScanLines - 1) * G.ScanLineSpacing + G.SpotHeight : 0;
            }
        }

        /// <summary>
        /// Gives each reading of the maps' analyses its place on the map, measured from the map's
        /// corner to the beam centre: row n of a map is the scan line at Y = n × line spacing, and
        /// a reading taken t seconds after its row's analysis starts sits at X = (t + the row's
        /// time offset) × scan speed. Readings of every measured mass get the place, beam size and
        /// shape; readings outside the maps lose any place they had. Returns false, changing
        /// nothing, when there is no map or no data, or a map's scan speed, line spacing or beam
        /// size is not above zero (maps without rows have nothing to place and are not checked).
        /// </summary>
        public bool UpdateDatapointGeometry(out string Message)
        {
            if (Images.ImageList.Count <= 0) { Message = "The project has no maps."; return false; }
            if (ProjectData.Masses.Count <= 0) { Message = "The project has no data."; return false; }
            foreach (LAImage Map in Images.ImageList)
            {
                LAImageGeometry G = Map.ImageGeometry;
                if (Map.ImageData.AnalysisHashCodes.Count > 0 && (G.ScanSpeed <= 0 || G.ScanLineSpacing <= 0 || G.SpotWidth <= 0 || G.SpotHeight <= 0))
                {
                    Message = "The scan speed, scan spacing and beam size of map \"" + Map.Name + "\" must be above zero.";
                    return false;
                }
            }
            SyncMapsToLogbook();

            List<Tuple<TimePeriod, double, double, LAImageGeometry>> Lines = new List<Tuple<TimePeriod, double, double, LAImageGeometry>>();
            foreach (LAImage Map in Images.ImageList)
            {
                LAImageGeometry G = Map.ImageGeometry;
                for (int Row = 0; Row < Map.ImageData.AnalysisHashCodes.Count; Row++)
                {
                    string Hash = Map.ImageData.AnalysisHashCodes[Row];
                    TimePeriod Span = AnalysisLog.GetFromLookupDictionary(Hash).GetTotalIntegrationSpan();
                    // The time at which the line's X is zero.
                    double TimeAtZero = Span.StartTime - Map.ImageData.GetTimeOffset(Hash);
                    Lines.Add(Tuple.Create(Span, TimeAtZero, Row * G.ScanLineSpacing, G));
                }
            }
            foreach (DataList Mass in ProjectData.Masses)
            {
                foreach (DataPoint P in Mass.MassData)
                {
                    P.ClearGeometry();
                }
                foreach (Tuple<TimePeriod, double, double, LAImageGeometry> Line in Lines)
                {
                    LAImageGeometry G = Line.Item4;
                    foreach (DataPoint P in Mass.GetData(Line.Item1.StartTime, Line.Item1.EndTime))
                    {
                        P.SetGeometry(G.SpotWidth / 2 + (P.TimePoint - Line.Item2) * G.ScanSpeed, G.SpotHeight / 2 + Line.Item3,
                            G.SpotWidth, G.SpotHeight, G.BeamShape, G.ScanSpeed);
                    }
                }
            }
            // Virtual masses and the summed data are made again from the placed readings.
            ProjectData.ClearCachedValues();
            ClearSummedData();
            Message = "";
            return true;
        }

        #endregion
    }
}
