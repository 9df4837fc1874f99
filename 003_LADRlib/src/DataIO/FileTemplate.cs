/*
 * Holds one data set imported from an isotope data file as raw strings, with Data laid out by mass
 * and then sweep. It checks and parses that data and turns it into a DataSet of timed data points.
 * Importers either fill the string arrays directly, or fill the Flex lists and call
 * ConvertFlexToTemplate to transpose them into those arrays. RunConsistencyCheck checks array
 * shapes and parses every string into the XmlIgnore numeric caches, which are not serialized;
 * Process runs that check first and then reads the caches, reparsing a string only where its cache
 * is null. Process builds each point's time from sweep, dwell and jump values, falling back to a
 * TimingTemplate, and loads ancillary readings alongside.
 */
using System;

namespace LADRlib.DataIO
{
    // This class is used to contain a set of data that was imported from an isotope data file.
    // A distinct template will be defined for each data set found in a data file.
    // Suported native file formats can be broadly subdivided into the following categories:
    // * single channel, no hops, sweeps are not identified, time is ignored
    // * single (or unknown) channel, no hops, sweeps are not identified, time is sorted into channels
    // * single (or unknown) channel, no hops, sweeps are identified, time is ignored
    // * single (or unknown) channel, hops, sweeps are not identified, time is ignored
    // * single (or unknown) channel, hops, sweeps are identified, time is ignored
    // Recent versions of the DataExC program will have imported all files into this common template, for further processing
    // * single channel, no hops, sweeps are identified, time is ignored

    [Serializable()]
    public class FileTemplate
    {
        // The name of the individual data set contained in the template.
        public string FileEntryName;

        // The source filename of the source file. Might be an empty string for files such as MagSection and Pfeiffer
        public string SourceFilename;

        // The data file format this data was derived from
        public DataFileFormats SourceFormat;

        // The header importer used for this data file
        public LADRlib.DataIO.Importers.HeaderImporterTypes HeaderType;

        // Any logged metadata that was pulled from the file. MagSection type files will log a number of these. Added 02/15/2012.
        public string TemplateMetaDataString;

        // this data may be the first import in a document, or it may
        // be the second or third, etc, we don't know yet.
        public int IndexInDataFile;

        // by default consistency check will fail unless it is run.
        [System.Xml.Serialization.XmlIgnore]
        public bool PassedConsistencyCheck = false;

        // The mass spec header fields (measured isotopes) contained in the above
        // arrays of data. e.g., 'He4', 'A40'. Will either lack a decimal point, or
        // will have a single decimal, as appropriate for the supported formats.
        // See the class definition for the Isotope class, this is the text format
        // forming the foundation of such.
        public string[] Headers;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public LADRlib.Chem.Isotope[] Headers_Isotopes;

        // The type of data comprising the template's data matrix
        public DataValueType DataType;

        // raw value based float data in string format, with formatting as
        // read from the original data file
        public string[,] Data;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public double[,] Data_Numeric;

        // The absolute start time marking the beginning time of the first sweep in the series of sweeps.
        public string AbsoluteStartTime;

        // A .NET compatible DateTime string format that will used to parse the AbsoluteStartTime variable
        public string AbsoluteStartTimeFormat;

        /// <summary>
        /// Optional per-mass uncertainty type, indexed like Headers. UncertaintyType uses it only
        /// when its length equals that of Headers_Isotopes; otherwise the format-wide default
        /// applies.
        /// </summary>
        public LADRlib.Data.DataPointUncertaintyType[] PerMassUncertaintyTypes;

        // String values indicating the time offset (in seconds) from the
        // beginning of each sweep when the data in each row of the Data
        // array was acquired and counted by the mass spectrometer.
        public string[] SweepTimes;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        // This will only perform the parsing of the sweep time data strings. This will not do anything with starttime.
        [System.Xml.Serialization.XmlIgnore]
        public double[] SweepTimes_Numeric;

        // Is the timing that was found/calculated absolute (relative to sweep start), or additive (relative to previous measurement)
        public SweepTimingType SweepTimeType;

        // Specifies whether the time values in the data set are seconds, milliseconds, or microseconds.
        public LADRlib.DataIO.Importers.ImporterTimeUnits SweepTimeUnits;

        // String values indicating the dwell time (in seconds, within one mass) for
        // each sweep row in the above data matrix
        public string[] DwellTimes;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public double[] DwellTimes_Numeric;

        // Is the dwell that was found/calculated absolute (relative to sweep start), or additive (relative to previous measurement)
        public DwellTimingType DwellTimeType;

        // Specifies whether the time values in the data set are seconds, milliseconds, or microseconds.
        public LADRlib.DataIO.Importers.ImporterTimeUnits DwellTimeUnits;

        // This only holds values if the estimated dwell time is different from 2 * timepoint of first measurement in file.
        public double[] EstimatedDwellTimes_Numeric;

        /// <summary>
        /// Per-mass jump times as read from the file, indexed like Headers. RunConsistencyCheck
        /// requires exactly one entry per header whenever JumpTimeType is not Absent. SortMasses
        /// moves each entry with its mass when the lengths match.
        /// </summary>
        public string[] JumpTimes;

        // String values indicating the jump time (in seconds) between the
        // measurement of each mass. Not all importers compute this value.
        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public double[] JumpTimes_Numeric;

        // Is the time that was found/calculated absolute (relative to sweep start), or additive (relative to previous measurement)
        public JumpTimingType JumpTimeType;

        // Specifies whether the time values in the data set are seconds, milliseconds, or microseconds.
        public LADRlib.DataIO.Importers.ImporterTimeUnits JumpTimeUnits;

        // Strings that might be used to help the FixedTimepointDataFormat convert ticks to date-time
        public string FixedTimepointFormat;

        /// <summary>
        /// Is the TimeIndex value an integer tick or a DateTimeTick? Used in parsing.
        /// </summary>
        public FixedTimepointType FixedTimepointType;

        /// <summary>
        /// Fixed timepoint strings laid out [mass, row] in the same way as Data.
        /// ConvertFlexToTemplate fills them from FlexFixedTimepoints, and FixedTimepointsPresent
        /// requires both dimensions to be non-empty.
        /// </summary>
        public string[,] FixedTimepoints;

        /// <summary>
        /// Parallel arrays with one entry per ancillary set. RunConsistencyCheck requires Labels,
        /// Descriptions, Values and Timepoints to have as many entries as Keys. Process copies the
        /// key, label and description of each set into its AncillaryDataList.
        /// </summary>
        public string[] AncillaryDataKeys;
        public string[] AncillaryDataLabels;
        public string[] AncillaryDataDescriptions;
        /// <summary>
        /// One inner array per ancillary set. Within a set, timepoint i pairs with value i of
        /// AncillaryDataValues, and both inner arrays must be the same length. Process treats these
        /// timepoints as offsets and adds its StartTime to each one.
        /// </summary>
        public string[][] AncillaryDataTimepoints;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public double[][] AncillaryDataTimepoints_Numeric;

        /// <summary>
        /// String readings for each ancillary set, aligned with AncillaryDataTimepoints by set and
        /// by row.
        /// </summary>
        public string[][] AncillaryDataValues;

        // This variable is not saved to XML, and is filled in once a load operation
        // is completed by the RunConsistencyCheck(Boolean EnforceUniqueMasses, out String ErrorMessage) function
        [System.Xml.Serialization.XmlIgnore]
        public double[][] AncillaryDataValues_Numeric;

        // Frameworks for flexible data handling, where the number and identify of
        // elements in a row (flex rows) is defined by a user, the user only provides
        // what the system is known to be able to handle, the import system will
        // later parse the data, but the initial builder system is open format
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<string> FlexHeaders = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Per-mass dwell strings in header order. ConvertFlexToTemplate copies them into
        /// DwellTimes only when the list is non-empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<string> FlexDwellTimes = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Per-mass jump strings in header order. ConvertFlexToTemplate copies them into JumpTimes
        /// only when the list is non-empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<string> FlexJumpTimes = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Sweep time strings, one per data row. After ConvertFlexToTemplate copies them into
        /// SweepTimes, RunConsistencyCheck accepts as many entries as sweeps, or one more.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<string> FlexSweepTimePoints = new System.Collections.Generic.List<string>();

        /// <summary>
        /// One inner list per sweep, holding one value per flex header in header order.
        /// ConvertFlexToTemplate transposes this into Data[mass, sweep] and requires every inner
        /// list to be as long as the first.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<System.Collections.Generic.List<string>> FlexData = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();

        /// <summary>
        /// Same row-per-entry shape as FlexData. ConvertFlexToTemplate transposes it into
        /// FixedTimepoints[mass, row].
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<System.Collections.Generic.List<string>> FlexFixedTimepoints = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();

        /// <summary>
        /// Parameterless constructor required by XmlSerializer to rebuild a template.
        /// Deserialization fills the fields afterwards, and the Flex lists start empty from their
        /// initializers.
        /// </summary>
        public FileTemplate()
        {

        }

        /// <summary>
        /// True when the source format measures all masses at the same moment. Process then never
        /// advances the within-sweep offset, so every mass in a sweep gets the sweep start plus
        /// half its own dwell.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SimultaneousData
        {
            get
            {
                // The answer depends only on SourceFormat, so it is available as soon as the
                // constructor has set the format.
                return LADRlib.DataIO.Import.SimultaneousData(this.SourceFormat);
            }
        }

        /// <summary>
        /// Finds aMass among the parsed headers with Equals and returns that position's per-mass
        /// uncertainty type. The format default from Import.UncertaintyType is returned instead
        /// when PerMassUncertaintyTypes is null, when Headers_Isotopes has not been filled by
        /// RunConsistencyCheck, when their lengths differ, or when no header matches.
        /// </summary>
        public LADRlib.Data.DataPointUncertaintyType UncertaintyType(LADRlib.Chem.Isotope aMass)
        {
            if ((this.PerMassUncertaintyTypes != null) && (this.Headers_Isotopes != null) && (this.PerMassUncertaintyTypes.Length == this.Headers_Isotopes.Length))
            {
                for (int I = 0; I < this.Headers_Isotopes.Length; I++)
                {
                    if (this.Headers_Isotopes[I].Equals(aMass))
                    {
                        return this.PerMassUncertaintyTypes[I];
                    }
                }
            }
            // Reached both when no override array is usable and when the isotope is not among the
            // headers.
            return LADRlib.DataIO.Import.UncertaintyType(this.SourceFormat);
        }

        /// <summary>
        /// Only tests that the string is non-empty. Whether it actually parses is checked by
        /// RunConsistencyCheck through GetStartTime.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool AbsoluteStartTimePresent
        {
            get
            {
                return !string.IsNullOrEmpty(this.AbsoluteStartTime);
            }
        }

        /// <summary>
        /// Parses AbsoluteStartTime against the exact AbsoluteStartTimeFormat pattern, using the
        /// invariant culture so results do not change with the machine's locale. DateTime.MinValue
        /// marks "no start time" when either string is null or empty. A string that does not fit
        /// the pattern makes ParseExact throw a FormatException, which the caller has to handle.
        /// </summary>
        public DateTime GetStartTime()
        {
            if (string.IsNullOrEmpty(this.AbsoluteStartTimeFormat))
            {
                return DateTime.MinValue;
            }
            else
            {
                if (string.IsNullOrEmpty(this.AbsoluteStartTime))
                {
                    return DateTime.MinValue;
                }
                else
                {
                    // The invariant culture fixes month names and separators, so the same file
                    // parses the same way on any system.
                    DateTime D = DateTime.ParseExact(this.AbsoluteStartTime, this.AbsoluteStartTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
                    return D;
                }

            }
        }

        /// <summary>
        /// Converts the start time to seconds since the Unix epoch by subtracting an epoch
        /// DateTime. DateTime subtraction ignores Kind, so no time-zone adjustment is made. Returns
        /// 0 when no start time is set.
        /// </summary>
        public double GetStartTimeUNIXSeconds()
        {
            DateTime D = this.GetStartTime();
            // MinValue is GetStartTime's marker for a missing time. Mapping it to 0 avoids
            // returning a huge negative offset.
            if (D == DateTime.MinValue)
            {
                return 0;
            }
            // TotalSeconds keeps fractional seconds, so a start time with milliseconds gives a
            // non-integer result.
            TimeSpan TS = D - new DateTime(1970, 1, 1, 0, 0, 0);
            return TS.TotalSeconds;
        }

        #region Processing Functions

        /// <summary>
        /// Data is indexed [mass, sweep], so the second dimension counts sweeps. A null Data gives
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int NumSweeps
        {
            get
            {
                if (this.Data == null)
                {
                    return 0;
                }
                // GetUpperBound returns length minus one, so adding 1 gives the count, and a
                // zero-length dimension gives 0.
                return (this.Data.GetUpperBound(1) + 1);
            }
        }
        /// <summary>
        /// The first dimension of Data counts masses, one per header. A null Data gives 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int NumMasses
        {
            get
            {
                if (this.Data == null)
                {
                    return 0;
                }
                // Same count as Headers once RunConsistencyCheck has passed, because it rejects
                // any mismatch.
                return (this.Data.GetUpperBound(0) + 1);
            }
        }

        /// <summary>
        /// Reorders Headers and the mass rows of Data by isotope order: ascending, or descending
        /// for DecreasingMass. Each header is rewritten with HeaderImporter.ToHeaderString for
        /// HeaderType. Each new position finds its old row through GetMassIndex, so the header
        /// strings must still parse. Numeric caches such as Data_Numeric and Headers_Isotopes are
        /// not touched and keep their old order. Returns false with a message when a header fails
        /// to parse.
        /// </summary>
        public bool SortMasses(HeaderSortOrder SortOrder, out string ErrorMessage)
        {
            // sort all masses including rows in the data table in either increasing
            // or decreasing  masses

            if (this.Headers.GetUpperBound(0) < 0)
            {
                // An empty header array leaves nothing to reorder, so the method returns true and
                // the message is only informational.
                ErrorMessage = "No headers in file.";
                return true;
            }

            // The new arrays are built in full and swapped in at the end, so an early return
            // leaves Headers, Data and the time arrays unchanged.
            string[] NewHeaders = new string[this.Headers.GetUpperBound(0) + 1];
            string[,] NewData = new string[this.Data.GetUpperBound(0) + 1, this.Data.GetUpperBound(1) + 1];

            // GetMassList skips headers that parse to null, so its count falls short of the header
            // count exactly when at least one header cannot be parsed.
            System.Collections.Generic.List<LADRlib.Chem.Isotope> Masses = this.GetMassList();

            // if this happens, it implies something is wrong with the mass parsing code
            if (Masses.Count != this.Headers.GetUpperBound(0) + 1)
            {
                ErrorMessage = "Error processing FileTemplate headers.\n\nAt least one of the headers could not be parsed correctly.\n\nUnable to sort data by mass.";
                return false;
            }

            // List.Sort uses the Isotope type's own comparison. Descending order is that ascending
            // result reversed.
            switch (SortOrder)
            {
                case HeaderSortOrder.DecreasingMass:
                    Masses.Sort();
                    Masses.Reverse();
                    break;
                default: Masses.Sort(); break;
            }

            // Per-mass dwell and jump times move with their masses.
            string[] NewDwellTimes = (this.DwellTimes != null && this.DwellTimes.Length == Masses.Count) ? new string[Masses.Count] : this.DwellTimes;
            // A fresh array is allocated only when there is one time per mass; otherwise the
            // existing reference is kept as it is. The reference comparisons in the loop then use
            // that identity to decide whether entries need to be moved.
            string[] NewJumpTimes = (this.JumpTimes != null && this.JumpTimes.Length == Masses.Count) ? new string[Masses.Count] : this.JumpTimes;

            // Example, assuming the Isotope ordering puts 4 before 20 before 40: headers for 40,
            // 4, 20 sort to 4, 20, 40. New position 0 takes old row 1, position 1 takes old row 2,
            // and position 2 takes old row 0, each along with its dwell and jump entry.
            for (int I = 0; I < Masses.Count; I++)
            {
                // write new header value
                NewHeaders[I] = LADRlib.DataIO.Importers.HeaderImporter.ToHeaderString(Masses[I], this.HeaderType);

                // get the old index of the mass, so that the rows can be replicated
                int OldLoc = this.GetMassIndex(Masses[I]);
                // A reference that differs from the field means a new per-mass array was allocated
                // above, so this mass's entry is copied from its old index.
                if (NewDwellTimes != this.DwellTimes) { NewDwellTimes[I] = this.DwellTimes[OldLoc]; }
                if (NewJumpTimes != this.JumpTimes) { NewJumpTimes[I] = this.JumpTimes[OldLoc]; }

                // write new column
                for (int II = 0; II <= this.Data.GetUpperBound(1); II++)
                {
                    // Copies every sweep of the old mass row in order, so sweep positions are
                    // unchanged and only the mass order moves.
                    NewData[I, II] = this.Data[OldLoc, II];
                }

            }

            // write new headers and data out
            this.Headers = NewHeaders;
            // Headers, Data and the per-mass time arrays are assigned together so they stay
            // aligned by mass index.
            this.Data = NewData;
            this.DwellTimes = NewDwellTimes;
            this.JumpTimes = NewJumpTimes;

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Turns the row-oriented Flex lists into the fixed arrays. Each FlexData row is one sweep,
        /// and its first FlexHeaders.Count values become that sweep's column in Data[mass, sweep].
        /// Extra values are dropped: with 3 headers and rows of 5, only the first 3 values of each
        /// row are kept. Sweep, jump and dwell strings are copied only from non-empty lists;
        /// otherwise the existing arrays stay in place. On success every Flex list is set to null,
        /// so a second call fails at the first check.
        /// </summary>
        public bool ConvertFlexToTemplate(out string ErrorMessage)
        {
            // sanity checks

            if (FlexHeaders == null || FlexHeaders.Count <= 0)
            {
                ErrorMessage = "Flexible header list was null or empty.";
                return false;
            }
            if (FlexData == null || FlexData.Count <= 0)
            {
                ErrorMessage = "Flexible data list was null or empty.";
                return false;
            }

            // Empty or null rows are rejected before the width test below, which reads the Count
            // of the first row and then of every row.
            foreach (System.Collections.Generic.List<string> row in FlexData)
            {
                if (row == null || row.Count <= 0)
                {
                    ErrorMessage = "Flexible data row was null or empty.";
                    return false;
                }
            }

            // The first row sets the required width i for every other row.
            int i = FlexData[0].Count;
            foreach (System.Collections.Generic.List<string> row in FlexData)
            {
                if (row.Count != i)
                {
                    ErrorMessage = "Flexible data row did not match count length of first row.";
                    return false;
                }
            }

            // Rows may be wider than the header list but never narrower, because the copy loop
            // reads indices 0 to FlexHeaders.Count - 1 in every row.
            if (i < FlexHeaders.Count)
            {
                ErrorMessage = "Flexible data row count length was less than the flexible header count.";
                return false;
            }

            // copy data

            this.Headers = FlexHeaders.ToArray();

            // Transposed layout: the first index is the mass (flex header) and the second is the
            // sweep (FlexData row), matching NumMasses and NumSweeps.
            this.Data = new string[FlexHeaders.Count, FlexData.Count];

            for (int I = 0; I < FlexData.Count; I++)
            {
                for (int II = 0; II < FlexHeaders.Count; II++)
                {
                    this.Data[II, I] = FlexData[I][II];
                }
            }

            // Each optional list is copied only when it has entries. Previously set arrays, and
            // their counts checked later by RunConsistencyCheck, are otherwise left as they were.
            if (FlexSweepTimePoints != null && FlexSweepTimePoints.Count > 0)
            {
                this.SweepTimes = FlexSweepTimePoints.ToArray();
            }

            if (FlexJumpTimes != null && FlexJumpTimes.Count > 0)
            {
                this.JumpTimes = FlexJumpTimes.ToArray();
            }

            if (FlexDwellTimes != null && FlexDwellTimes.Count > 0)
            {
                this.DwellTimes = FlexDwellTimes.ToArray();
            }

            if (FlexFixedTimepoints != null && FlexFixedTimepoints.Count > 0)
            {
                // Fixed timepoint rows go through a width check before they are transposed.
                int k = FlexFixedTimepoints[0].Count;
                foreach (System.Collections.Generic.List<string> row in FlexFixedTimepoints)
                {
                    if (row.Count != i)
                    {
                        ErrorMessage = "Flexible fixed timepoint row did not match count length of first row.";
                        return false;
                    }
                }

                // One FlexFixedTimepoints row becomes one second-dimension index of
                // FixedTimepoints, and only the first FlexHeaders.Count values of each row are
                // copied.
                FixedTimepoints = new string[FlexHeaders.Count, FlexFixedTimepoints.Count];

                for (int I = 0; I < FlexFixedTimepoints.Count; I++)
                {
                    for (int II = 0; II < FlexHeaders.Count; II++)
                    {
                        FixedTimepoints[II, I] = FlexFixedTimepoints[I][II];
                    }
                }
            }

            // drop remaining List objects to save memory
            FlexData = null;
            // Nulling the lists frees their memory, since the arrays now hold the data. Any later
            // code that reads a Flex list must allow for null.
            FlexDwellTimes = null;
            FlexHeaders = null;
            FlexJumpTimes = null;
            FlexSweepTimePoints = null;
            FlexFixedTimepoints = null;

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Builds an independent template. Value fields are assigned directly, and every array and
        /// Flex list gets a new container with its elements copied in, so resizing or overwriting
        /// the clone's arrays leaves this template's arrays unchanged. Caches and the consistency
        /// flag are copied too, so a checked template yields a checked clone. Ancillary arrays are
        /// copied only when AncillaryDataKeys is non-null.
        /// </summary>
        public FileTemplate Clone()
        {
            // The constructor already sets SourceFormat and IndexInDataFile; the assignments below
            // set them again together with the other fields.
            FileTemplate clone = new FileTemplate(this.SourceFormat, this.IndexInDataFile);

            clone.PassedConsistencyCheck = this.PassedConsistencyCheck;
            clone.AbsoluteStartTime = this.AbsoluteStartTime;
            clone.AbsoluteStartTimeFormat = this.AbsoluteStartTimeFormat;
            clone.DwellTimeType = this.DwellTimeType;
            clone.DwellTimeUnits = this.DwellTimeUnits;
            clone.FileEntryName = this.FileEntryName;
            clone.FixedTimepointFormat = this.FixedTimepointFormat;
            clone.HeaderType = this.HeaderType;
            clone.IndexInDataFile = this.IndexInDataFile;
            clone.JumpTimeType = this.JumpTimeType;
            clone.JumpTimeUnits = this.JumpTimeUnits;
            clone.SourceFilename = this.SourceFilename;
            clone.SourceFormat = this.SourceFormat;
            clone.DataType = this.DataType;
            clone.SweepTimeType = this.SweepTimeType;
            clone.SweepTimeUnits = this.SweepTimeUnits;
            clone.TemplateMetaDataString = this.TemplateMetaDataString;
            clone.FixedTimepointType = this.FixedTimepointType;

            // Each array is copied only when present; a null array in the source stays null in the
            // clone instead of becoming an empty array.
            if (this.Headers != null)
            {
                clone.Headers = new string[this.Headers.GetUpperBound(0) + 1];
                Array.Copy(this.Headers, clone.Headers, this.Headers.GetUpperBound(0) + 1);
            }

            if (this.Data != null)
            {
                clone.Data = new string[this.Data.GetUpperBound(0) + 1, this.Data.GetUpperBound(1) + 1];
                // Array.Copy treats a two-dimensional array as one run of elements in row-major
                // order. Passing rows times columns into a target of the same shape therefore
                // copies the whole matrix cell for cell.
                Array.Copy(this.Data, clone.Data, (this.Data.GetUpperBound(0)+1)*( this.Data.GetUpperBound(1) + 1));
            }

            if (DwellTimes != null)
            {
                clone.DwellTimes = new string[this.DwellTimes.GetUpperBound(0) + 1];
                Array.Copy(this.DwellTimes, clone.DwellTimes, this.DwellTimes.GetUpperBound(0) + 1);
            }

            if (JumpTimes != null)
            {
                clone.JumpTimes = new string[this.JumpTimes.GetUpperBound(0) + 1];
                Array.Copy(this.JumpTimes, clone.JumpTimes, this.JumpTimes.GetUpperBound(0) + 1);
            }

            if (SweepTimes != null)
            {
                clone.SweepTimes = new string[this.SweepTimes.GetUpperBound(0) + 1];
                Array.Copy(this.SweepTimes, clone.SweepTimes, this.SweepTimes.GetUpperBound(0) + 1);
            }

            if (FixedTimepoints != null)
            {
                clone.FixedTimepoints = new string[this.FixedTimepoints.GetUpperBound(0) + 1, this.FixedTimepoints.GetUpperBound(1) + 1];
                Array.Copy(this.FixedTimepoints, clone.FixedTimepoints, (this.FixedTimepoints.GetUpperBound(0) + 1) * (this.FixedTimepoints.GetUpperBound(1) + 1));
            }

            // The parsed isotopes and the numeric caches are copied as well, so the clone can go
            // straight to Process without parsing its strings again.
            if (Headers_Isotopes != null)
            {
                clone.Headers_Isotopes = new LADRlib.Chem.Isotope[this.Headers_Isotopes.GetUpperBound(0) + 1];
                Array.Copy(this.Headers_Isotopes, clone.Headers_Isotopes, this.Headers_Isotopes.GetUpperBound(0) + 1);
            }

            if (Data_Numeric != null)
            {
                clone.Data_Numeric = new double[this.Data_Numeric.GetUpperBound(0) + 1, this.Data_Numeric.GetUpperBound(1) + 1];
                Array.Copy(this.Data_Numeric, clone.Data_Numeric, (this.Data_Numeric.GetUpperBound(0) + 1) * (this.Data_Numeric.GetUpperBound(1) + 1));
            }

            if (DwellTimes_Numeric != null)
            {
                clone.DwellTimes_Numeric = new double[this.DwellTimes_Numeric.GetUpperBound(0) + 1];
                Array.Copy(this.DwellTimes_Numeric, clone.DwellTimes_Numeric, this.DwellTimes_Numeric.GetUpperBound(0) + 1);
            }

            if (JumpTimes_Numeric != null)
            {
                clone.JumpTimes_Numeric = new double[this.JumpTimes_Numeric.GetUpperBound(0) + 1];
                Array.Copy(this.JumpTimes_Numeric, clone.JumpTimes_Numeric, this.JumpTimes_Numeric.GetUpperBound(0) + 1);
            }

            if (SweepTimes_Numeric != null)
            {
                clone.SweepTimes_Numeric = new double[this.SweepTimes_Numeric.GetUpperBound(0) + 1];
                Array.Copy(this.SweepTimes_Numeric, clone.SweepTimes_Numeric, this.SweepTimes_Numeric.GetUpperBound(0) + 1);
            }

            if (PerMassUncertaintyTypes != null)
            {
                clone.PerMassUncertaintyTypes = new LADRlib.Data.DataPointUncertaintyType[this.PerMassUncertaintyTypes.GetUpperBound(0) + 1];
                Array.Copy(this.PerMassUncertaintyTypes, clone.PerMassUncertaintyTypes, this.PerMassUncertaintyTypes.GetUpperBound(0) + 1);
            }

            if (EstimatedDwellTimes_Numeric != null)
            {
                clone.EstimatedDwellTimes_Numeric = new double[this.EstimatedDwellTimes_Numeric.GetUpperBound(0) + 1];
                Array.Copy(this.EstimatedDwellTimes_Numeric, clone.EstimatedDwellTimes_Numeric, this.EstimatedDwellTimes_Numeric.GetUpperBound(0) + 1);
            }

            // Each inner list is copied into a new list, so editing rows of the clone does not
            // change this template's rows.
            if (FlexData != null)
            {
                clone.FlexData = new System.Collections.Generic.List<System.Collections.Generic.List<string>>(this.FlexData.Count);
                foreach (System.Collections.Generic.List<string> T in this.FlexData)
                {
                    System.Collections.Generic.List<string> V = new System.Collections.Generic.List<string>(T.Count);
                    V.AddRange(T);
                    clone.FlexData.Add(V);
                }
            }

            if (FlexDwellTimes != null)
            {
                clone.FlexDwellTimes = new System.Collections.Generic.List<string>(this.FlexDwellTimes.Count);
                clone.FlexDwellTimes.AddRange(this.FlexDwellTimes);
            }

            if (FlexHeaders != null)
            {
                clone.FlexHeaders = new System.Collections.Generic.List<string>(this.FlexHeaders.Count);
                clone.FlexHeaders.AddRange(this.FlexHeaders);
            }

            if (FlexJumpTimes != null)
            {
                clone.FlexJumpTimes = new System.Collections.Generic.List<string>(this.FlexJumpTimes.Count);
                clone.FlexJumpTimes.AddRange(this.FlexJumpTimes);
            }

            if (FlexSweepTimePoints != null)
            {
                clone.FlexSweepTimePoints = new System.Collections.Generic.List<string>(this.FlexSweepTimePoints.Count);
                clone.FlexSweepTimePoints.AddRange(this.FlexSweepTimePoints);
            }

            if (FlexFixedTimepoints != null)
            {
                clone.FlexFixedTimepoints = new System.Collections.Generic.List<System.Collections.Generic.List<string>>(this.FlexFixedTimepoints.Count);
                foreach (System.Collections.Generic.List<string> T in this.FlexFixedTimepoints)
                {
                    System.Collections.Generic.List<string> V = new System.Collections.Generic.List<string>(T.Count);
                    V.AddRange(T);
                    clone.FlexFixedTimepoints.Add(V);
                }
            }

            // Labels, descriptions, values and timepoints are all sized from the key count.
            // Array.Copy throws if any of them is null or shorter than the keys array.
            if (this.AncillaryDataKeys != null)
            {
                int I = this.AncillaryDataKeys.Length;
                clone.AncillaryDataKeys = new string[I];
                Array.Copy(this.AncillaryDataKeys, clone.AncillaryDataKeys, I);

                clone.AncillaryDataLabels = new string[I];
                Array.Copy(this.AncillaryDataLabels, clone.AncillaryDataLabels, I);

                clone.AncillaryDataDescriptions = new string[I];
                Array.Copy(this.AncillaryDataDescriptions, clone.AncillaryDataDescriptions, I);

                clone.AncillaryDataTimepoints = new string[I][];
                clone.AncillaryDataValues = new string[I][];

                // The numeric ancillary caches are copied only if RunConsistencyCheck filled them
                // on this template; otherwise the clone leaves them null as well.
                if (this.AncillaryDataTimepoints_Numeric != null) { clone.AncillaryDataTimepoints_Numeric = new double[I][]; }
                if (this.AncillaryDataValues_Numeric != null) { clone.AncillaryDataValues_Numeric = new double[I][]; }

                for (int II = 0; II < I; II++)
                {
                    // Each set's length comes from its timepoint array and is reused for its
                    // values, relying on the equal-length rule that RunConsistencyCheck enforces.
                    int III = this.AncillaryDataTimepoints[II].Length;

                    clone.AncillaryDataTimepoints[II] = new string[III];
                    Array.Copy(this.AncillaryDataTimepoints[II], clone.AncillaryDataTimepoints[II], III);

                    clone.AncillaryDataValues[II] = new string[III];
                    Array.Copy(this.AncillaryDataValues[II], clone.AncillaryDataValues[II], III);

                    if (this.AncillaryDataTimepoints_Numeric != null)
                    {
                        clone.AncillaryDataTimepoints_Numeric[II] = new double[III];
                        Array.Copy(this.AncillaryDataTimepoints_Numeric[II], clone.AncillaryDataTimepoints_Numeric[II], III);
                    }

                    if (this.AncillaryDataValues_Numeric != null)
                    {
                        clone.AncillaryDataValues_Numeric[II] = new double[III];
                        Array.Copy(this.AncillaryDataValues_Numeric[II], clone.AncillaryDataValues_Numeric[II], III);
                    }

                }               
            }

            return clone;
        }

        /// <summary>
        /// Sets only the format and the position within the source file; every other field starts
        /// at its default. Format-dependent helpers such as SimultaneousData and UncertaintyType
        /// work from this point on.
        /// </summary>
        public FileTemplate(DataFileFormats _SourceFormat, int IndexInFile = 0)
        {
            this.IndexInDataFile = IndexInFile;
            this.SourceFormat = _SourceFormat;
        }

        /// <summary>
        /// Sweep times count as present only when the type is not Absent and the array exists with
        /// at least one entry. Process and the time helpers test this before indexing SweepTimes.
        /// </summary>
        public bool SweepTimesPresent()
        {
            return !(
                this.SweepTimeType == SweepTimingType.Absent
                || this.SweepTimes == null
                || this.SweepTimes.GetUpperBound(0) < 0
                );
        }

        /// <summary>
        /// Same three-way test for per-mass dwell times: a declared type, a non-null array and at
        /// least one entry.
        /// </summary>
        public bool DwellTimesPresent()
        {
            return !(
                this.DwellTimeType == DwellTimingType.Absent
                || this.DwellTimes == null
                || this.DwellTimes.GetUpperBound(0) < 0
                );
        }

        /// <summary>
        /// Same three-way test for per-mass jump times.
        /// </summary>
        public bool JumpTimesPresent()
        {
            return !(
                this.JumpTimeType == JumpTimingType.Absent
                || this.JumpTimes == null
                || this.JumpTimes.GetUpperBound(0) < 0
                );
        }

        /// <summary>
        /// There is no type field for fixed timepoints here, so both dimensions of the matrix have
        /// to be non-empty.
        /// </summary>
        public bool FixedTimepointsPresent()
        {
            return !(
                this.FixedTimepoints == null
                || this.FixedTimepoints.GetUpperBound(0) < 0
                || this.FixedTimepoints.GetUpperBound(1) < 0
                );
        }

        /// <summary>
        /// Parses each header again with HeaderImporter.Process and returns the first position
        /// whose isotope equals TargetMass under the == operator, or -1 if none does. Parsing on
        /// every call means the result does not depend on Headers_Isotopes having been filled, at
        /// the cost of one parse per header per call.
        /// </summary>
        public int GetMassIndex(LADRlib.Chem.Isotope TargetMass)
        {
            for (int I = 0; I <= this.Headers.GetUpperBound(0); I++)
            {
                // Headers that do not parse give null, which is compared like any other value and
                // does not stop the search.
                if (LADRlib.DataIO.Importers.HeaderImporter.Process(this.Headers[I], this.HeaderType) == TargetMass)
                {
                    return I;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the parsed isotopes in header order and skips any header that parses to null.
        /// List indices therefore match Headers only when every header parses.
        /// </summary>
        public System.Collections.Generic.List<LADRlib.Chem.Isotope> GetMassList()
        {
            System.Collections.Generic.List<LADRlib.Chem.Isotope> O = new System.Collections.Generic.List<LADRlib.Chem.Isotope>();
            for (int I = 0; I <= this.Headers.GetUpperBound(0); I++)
            {
                LADRlib.Chem.Isotope I1 = LADRlib.DataIO.Importers.HeaderImporter.Process(this.Headers[I], this.HeaderType);
                // Skipping unparsable headers is what lets SortMasses detect a parse failure by
                // comparing counts.
                if (I1 != null)
                {
                    O.Add(I1);
                }
            }

            return O;
        }

        /// <summary>
        /// Reads the sweep time at SweepIndex and converts it to seconds from SweepTimeUnits; for
        /// example, "250" in Milliseconds gives 0.25. Returns 0 when sweep times are absent or the
        /// string does not parse, so a result of 0 cannot be told apart from a real zero time.
        /// </summary>
        public double GetSweepTimeValueInSeconds(int SweepIndex)
        {
            if (!SweepTimesPresent())
            {
                return 0;
            }
            double ScanTime = 0;
            // Seconds is the base unit; only Milliseconds and Microseconds are divided, and any
            // other unit is returned unchanged.
            if (LADRlib.Misc.Parsing.TryParseDouble(this.SweepTimes[SweepIndex], out ScanTime))
            {
                if (this.SweepTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds)
                {
                    ScanTime /= 1000;
                }
                if (this.SweepTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds)
                {
                    ScanTime /= 1000000;
                }
                return ScanTime;
            }
            return 0;
        }

        /// <summary>
        /// Estimates the length of one sweep from absolute sweep start times, mostly as the mean
        /// gap between consecutive entries. Falls back to 0.001 s when there are no sweep times or
        /// when the estimate is not positive and finite. With one entry, that value itself is used
        /// as the length; with two, the second entry is used, measured from zero.
        /// </summary>
        public double GetAverageSweepFromAbsoluteSweepValues()
        {
            double Defaultv = 0.001;

            // could not compute a sweep time;
            if (!SweepTimesPresent()) { return Defaultv; }
            // SweepTimesPresent already excludes an empty array, so this repeats that guard.
            if (SweepTimes.Length == 0) { return Defaultv; }

            // likely a single sweep sector magnet data file
            if (SweepTimes.Length == 1)
            {
                // A single sweep has no gap to measure, so its own time offset stands in for the
                // sweep length.
                double DT = this.GetSweepTimeValueInSeconds(0);
                if (DT <= 0) { return Defaultv; }
                return DT;
            }

            if (SweepTimes.Length == 2)
            {
                // With two entries, the second one is taken directly as the sweep length rather
                // than the difference between the two.
                double DT = this.GetSweepTimeValueInSeconds(1);
                if (DT <= 0) { return Defaultv; }
                return DT;
            }

            // For Agilent formats the gap between the first two entries is skipped, so averaging
            // starts with the gap from index 1 to index 2.
            int StartIndex = 0;
            switch (this.SourceFormat)
            {
                case DataFileFormats.Agilent_ChemStation_v1:
                case DataFileFormats.Agilent_MassHunter_v1:
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    StartIndex = 1;
                    break;
                default:
                    StartIndex = 0;
                    break;
            }

            // For the Analytik Jena formats the gaps are also collected, rounded to the format's
            // sweep-time precision, so that ValueStats.Mode can be used instead of the mean.
            System.Collections.Generic.List<double> tl = null;
            switch (this.SourceFormat)
            {
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    tl = new System.Collections.Generic.List<double>(this.SweepTimes.Length);
                    break;
                default:
                    break;
            }

            double sweepsum = 0;
            int num = 0;
            // Pairs each entry with the next one. The bound is the last index, so the final pair
            // is (n-2, n-1). Example: 0, 0.5, 1.0, 1.6 gives gaps 0.5, 0.5 and 0.6, and a mean of
            // 1.6 / 3 ≈ 0.533.
            for (int I = StartIndex; I < (this.SweepTimes.GetUpperBound(0)); I++)
            {
                double currentv = GetSweepTimeValueInSeconds(I + 1);
                double prevv = GetSweepTimeValueInSeconds(I + 0);
                double diffv = currentv - prevv;
                // Negative gaps, such as a time that resets, are skipped and are not counted in
                // num, so they do not pull the mean down.
                if (diffv < 0) { continue; }

                if (tl != null) { tl.Add(Math.Round(diffv, DataFileFormatsHelper.GetSweepTimePrecision(this.SourceFormat))); }
                sweepsum += diffv;
                num += 1;
            }

            if (tl != null && tl.Count > 0)
            {
                double md = 0;
                // The mode is used only if it is finite and positive; otherwise the plain mean
                // below applies.
                md = LADRlib.MathLib.ValueStats.Mode(tl);
                if (!(double.IsNaN(md) | double.IsInfinity(md)))
                {
                    if (md > 0)
                    {
                        return md;
                    }
                }
            }

            // If every gap was skipped, num is 0 and 0 / 0 gives NaN. NaN fails the <= 0 test, but
            // the NaN check below catches it and returns the default.
            double avgv = sweepsum / num;
            if (avgv <= 0)
            {
                return Defaultv;
            }

            // Also catches infinities from extreme parsed values, so callers get a usable positive
            // duration.
            if (double.IsNaN(avgv) | double.IsInfinity(avgv))
            {
                return Defaultv;
            }

            return avgv;
        }
        /// <summary>
        /// Reads the dwell time of the mass at HeaderIndex and converts it to seconds from
        /// DwellTimeUnits. Returns 0 when dwell times are absent or the string does not parse.
        /// </summary>
        public double GetDwellTimeValueInSeconds(int HeaderIndex)
        {
            if (!DwellTimesPresent())
            {
                return 0;
            }
            double DwellTime = 0;
            if (LADRlib.Misc.Parsing.TryParseDouble(this.DwellTimes[HeaderIndex], out DwellTime))
            {
                if (this.DwellTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds)
                {
                    DwellTime /= 1000;
                }
                if (this.DwellTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds)
                {
                    DwellTime /= 1000000;
                }
                return DwellTime;
            }
            return 0;
        }

        /// <summary>
        /// Resolves the isotope to its header position first. A mass that is not among the headers
        /// gives 0, the same result as a missing dwell.
        /// </summary>
        public double GetDwellTimeValueInSeconds(LADRlib.Chem.Isotope aMass)
        {
            int iH = GetMassIndex(aMass);
            if (iH < 0)
            {
                return 0;
            }
            return GetDwellTimeValueInSeconds(iH);
        }

        /// <summary>
        /// Resolves the isotope to its header position first. A mass that is not among the headers
        /// gives 0.
        /// </summary>
        public double GetAdditiveDwellFromAbsoluteDwellValues(LADRlib.Chem.Isotope aMass)
        {
            int iH = GetMassIndex(aMass);
            if (iH < 0)
            {
                return 0;
            }
            return GetAdditiveDwellFromAbsoluteDwellValues(iH);
        }
        /// <summary>
        /// Derives a mass's counting time from absolute dwell marks: the gap from this mass's dwell
        /// value to the next mass's, minus the jump time in between. Example: marks of 0.000 and
        /// 0.020 s with a 0.005 s jump give 0.015 s. All three values are taken in seconds through
        /// the conversion helpers, so mixed units are handled.
        /// </summary>
        public double GetAdditiveDwellFromAbsoluteDwellValues(int HeaderIndex)
        {
            if (!DwellTimesPresent()) { return 0; }
            // The guard tests the SweepTimes upper bound, so it throws whenever SweepTimes has two
            // entries or fewer.
            if (SweepTimes.GetUpperBound(0) <= 1) { throw new Exception("Unable to compute average dwell time when there is 1 (or fewer) sweeps present."); }

            double dt0 = 0;
            double tj = 0;
            // Every mass except the last has a following dwell mark to measure against.
            if (HeaderIndex < this.Headers.GetUpperBound(0))
            {
                // compute all dwells from the first value to second to the last to first

                dt0 = GetDwellTimeValueInSeconds(HeaderIndex);
                double dt1 = GetDwellTimeValueInSeconds(HeaderIndex + 1);
                tj = GetJumpTimeValueInSeconds(HeaderIndex);

                return dt1 - dt0 - tj;
            }
            else
            {
                // compute dwell from last value to first sweep value of the next sweep
                dt0 = GetDwellTimeValueInSeconds(HeaderIndex);
                // For the last mass the following mark is sweep time 0.
                double ts0 = GetSweepTimeValueInSeconds(0);
                tj = GetJumpTimeValueInSeconds(HeaderIndex);

                return ts0 - dt0 - tj;
            }
        }

        /// <summary>
        /// Reads the jump time after the mass at HeaderIndex and converts it to seconds from
        /// JumpTimeUnits. Returns 0 when jump times are absent or the string does not parse.
        /// </summary>
        public double GetJumpTimeValueInSeconds(int HeaderIndex)
        {
            if (!JumpTimesPresent())
            {
                return 0;
            }
            double JumpTime = 0;
            if (LADRlib.Misc.Parsing.TryParseDouble(this.JumpTimes[HeaderIndex], out JumpTime))
            {
                if (this.JumpTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds)
                {
                    JumpTime /= 1000;
                }
                if (this.JumpTimeUnits == LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds)
                {
                    JumpTime /= 1000000;
                }
                return JumpTime;
            }
            return 0;
        }

        public double GetJumpTimeValueInSeconds(LADRlib.Chem.Isotope aMass)
        {
            int iH = GetMassIndex(aMass);
            if (iH < 0)
            {
                return 0;
            }
            return GetJumpTimeValueInSeconds(iH);
        }

        /// <summary>
        /// Rejects null or empty strings before Parsing.TryParseDouble, leaving DblVal at 0 on that
        /// path. RunConsistencyCheck relies on this false result to report empty or invalid cells.
        /// </summary>
        public bool ParseDouble(string StrVal, out double DblVal)
        {
            DblVal = 0;
            if (string.IsNullOrEmpty(StrVal))
            {
                return false;
            }

            return LADRlib.Misc.Parsing.TryParseDouble(StrVal, out DblVal);
        }

        /// <summary>
        /// Drops all numeric caches and clears the pass flag. Until the check runs again, Process
        /// finds the caches null and parses the strings directly.
        /// </summary>
        public void ResetConsistencyCheck()
        {
            this.DwellTimes_Numeric = null;
            this.JumpTimes_Numeric = null;
            this.Headers_Isotopes = null;
            this.Data_Numeric = null;
            this.SweepTimes_Numeric = null;
            this.AncillaryDataTimepoints_Numeric = null;
            this.AncillaryDataValues_Numeric = null;
            this.PassedConsistencyCheck = false;
        }

        /// <summary>
        /// Checks shapes and contents and fills the numeric caches in a single pass. The order is:
        /// header and data shape, each header parsing to an isotope, optional mass uniqueness,
        /// every data cell, then sweep, dwell and jump arrays whose types are not Absent, then
        /// ancillary sets. It stops with a message at the first problem, so after a failure some
        /// caches may already be filled. Cached values keep the file's units; Process converts
        /// them.
        /// </summary>
        public bool RunConsistencyCheck(Boolean EnforceUniqueMasses, out string ErrorMessage)
        {
            ErrorMessage = "";

            // A template already flagged as passed returns at once without checking or reparsing
            // anything.
            if (this.PassedConsistencyCheck)
            {
                return true;
            }

            // Caches from an earlier run are cleared first, so values from older strings never mix
            // with this run's results.
            ResetConsistencyCheck();

            if (this.Headers == null)
            {
                ErrorMessage = "Null headers";
                return false;
            }

            if (this.Data == null)
            {
                ErrorMessage = "Null data";
                return false;
            }

            if (this.Headers.GetUpperBound(0) < 0)
            {
                ErrorMessage = "No headers";
                return false;
            }

            if (this.Data.GetUpperBound(0) < 0)
            {
                ErrorMessage = "No data rows";
                return false;
            }

            if (this.Data.GetUpperBound(1) < 0)
            {
                ErrorMessage = "No data cols";
                return false;
            }
            // The first dimension of Data holds masses, so it must have exactly one row per
            // header.
            if (this.Headers.GetUpperBound(0) != this.Data.GetUpperBound(0))
            {
                ErrorMessage = "Header count doesn't match data column count";
                return false;
            }

            // GetStartTime throws on a string that does not fit AbsoluteStartTimeFormat. Catching
            // it here turns that into an error message with the parser's reason.
            if (this.AbsoluteStartTimePresent)
            {
                try
                {
                    this.GetStartTime();
                }
                catch (Exception ex)
                {
                    ErrorMessage = "Invalid timestamp string. " + ex.Message;
                    return false;
                }
            }

            // Check and fill in isotopes
            this.Headers_Isotopes = new LADRlib.Chem.Isotope[this.Headers.GetUpperBound(0) + 1];
            // Null and empty headers are rejected before parsing so that the message can name the
            // column. Each parsed isotope is kept in Headers_Isotopes for later use by
            // UncertaintyType and Process.
            for (int I = 0; I <= (this.Headers.GetUpperBound(0)); I++)
            {
                if (this.Headers[I] == null)
                {
                    ErrorMessage = "Empty header value, column " + I.ToString();
                    return false;
                }

                if (this.Headers[I].Length <= 0)
                {
                    ErrorMessage = "Empty header value, column " + I.ToString();
                    return false;
                }

                // A null result means HeaderImporter could not read the header under this
                // HeaderType.
                LADRlib.Chem.Isotope CheckIsotope = LADRlib.DataIO.Importers.HeaderImporter.Process(this.Headers[I], this.HeaderType);
                if(CheckIsotope == null)
                {
                    ErrorMessage = "Invalid header value, column " + I.ToString();
                    return false;
                }

                // Store isotope to avoid repeat parsing, which CAN happen (and was happening) during condition check and load process.
                
                Headers_Isotopes[I] = CheckIsotope;
            }

            // Check mass uniqueness
            if (EnforceUniqueMasses && !LADRlib.Chem.PeriodicTable.CheckMassUniqueness(Headers_Isotopes, out ErrorMessage))
            {
                // CheckMassUniqueness has already written its own message into ErrorMessage.
                return false;
            }

            // Check and fill in data
            this.Data_Numeric = new double[this.Data.GetUpperBound(0) + 1, this.Data.GetUpperBound(1) + 1];
            // Every cell is parsed, so a single bad value anywhere fails the whole template. The
            // message reports the mass index as the column and the sweep index as the row.
            for (int I = 0; I <= (this.Data.GetUpperBound(0)); I++)
            {
                for (int II = 0; II <= (this.Data.GetUpperBound(1)); II++)
                {
                    if (string.IsNullOrEmpty(this.Data[I, II]))
                    {
                        // Tofware exports can leave cells empty. For these formats the empty cell
                        // is written back as "0" into Data itself, changing the string matrix, and
                        // a warning naming the mass and file is logged instead of failing.
                        if ((this.SourceFormat == DataFileFormats.TOFWERK_Tofware_v2) | (this.SourceFormat == DataFileFormats.TOFWERK_Tofware_v3))
                        {
                            this.Data[I, II] = "0";
                            LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Empty cell for mass " + this.Headers[I] + " in Tofware CSV file: " + this.SourceFilename);
                        }
                        else
                        {
                            ErrorMessage = "Empty data value, column " + I.ToString() + ", row " + II.ToString();
                            return false;
                        }
                    }
                    double iD = 0;
                    // ParseDouble returns false both for text that does not parse and for anything
                    // still empty.
                    if (ParseDouble(this.Data[I, II], out iD) == false)
                    {
                        ErrorMessage = "Invalid data value \"" + this.Data[I, II] + "\" at column " + I.ToString() + ", row " + II.ToString() + ".";
                        return false;
                    }
                    this.Data_Numeric[I, II] = iD;
                }
            }


            // check and fill in sweep times
            if (this.SweepTimeType != SweepTimingType.Absent)
            {
                // The sweep time array may have as many entries as there are sweeps, or one more;
                // for example, 10 sweeps accept 10 or 11 entries. Process reads only the first
                // NumSweeps of them.
                if (this.SweepTimes.GetUpperBound(0) != (this.Data.GetUpperBound(1)) && (this.SweepTimes.GetUpperBound(0) != (this.Data.GetUpperBound(1) + 1)))
                {
                    ErrorMessage = "Sweep time count doesn't match data row count (because sweeps were defined in data file)";
                    return false;
                }
                // The cache matches the string array in length, including a possible extra entry.
                this.SweepTimes_Numeric = new double[this.SweepTimes.GetUpperBound(0) + 1];
                for (int I = 0; I <= (this.SweepTimes.GetUpperBound(0)); I++)
                {
                    if (this.SweepTimes[I] == null)
                    {
                        ErrorMessage = "Empty sweep time point, row " + I.ToString() + "  (because sweeps were defined in data file)";
                        return false;
                    }
                    if (this.SweepTimes[I].Length <= 0)
                    {
                        ErrorMessage = "Empty sweep time point, row " + I.ToString() + "  (because sweeps were defined in data file)";
                        return false;
                    }
                    double iD = 0;
                    if (ParseDouble(this.SweepTimes[I], out iD) == false)
                    {
                        ErrorMessage = "Invalid sweep time point, row " + I.ToString() + "  (because sweeps were defined in data file)";
                        return false;
                    }
                    this.SweepTimes_Numeric[I] = iD;
                }
            }


            // Check and fill in dwell times
            if (this.DwellTimeType != DwellTimingType.Absent)
            {
                // Dwell times are per mass, so their count must equal the header count exactly.
                if (this.DwellTimes.GetUpperBound(0) != (this.Headers.GetUpperBound(0)))
                {
                    ErrorMessage = "Dwell time count doesn't match header count (because dwell times were defined in data file)";
                    return false;
                }
                this.DwellTimes_Numeric = new double[this.DwellTimes.GetUpperBound(0) + 1];
                for (int I = 0; I <= (this.DwellTimes.GetUpperBound(0)); I++)
                {
                    if (this.DwellTimes[I] == null)
                    {
                        ErrorMessage = "Empty dwell time, column " + I.ToString() + " (because dwell times were defined in data file)";
                        return false;
                    }
                    if (this.DwellTimes[I].Length <= 0)
                    {
                        ErrorMessage = "Empty dwell time, column " + I.ToString() + " (because dwell times were defined in data file)";
                        return false;
                    }
                    double iD = 0;
                    if (ParseDouble(this.DwellTimes[I], out iD) == false)
                    {
                        ErrorMessage = "Invalid dwell time, column " + I.ToString() + " (because dwell times were defined in data file)";
                        return false;
                    }
                    this.DwellTimes_Numeric[I] = iD;
                }
            }


            // Check and fill in jump times
            if (this.JumpTimeType != JumpTimingType.Absent)
            {
                // Jump times are per mass as well, so their count must equal the header count
                // exactly.
                if (this.JumpTimes.GetUpperBound(0) != (this.Headers.GetUpperBound(0)))
                {
                    ErrorMessage = "Jump time count doesn't match header count (because jump times were defined in data file)";
                    return false;
                }
                this.JumpTimes_Numeric = new double[this.JumpTimes.GetUpperBound(0) + 1];
                for (int I = 0; I <= (this.JumpTimes.GetUpperBound(0)); I++)
                {
                    if (this.JumpTimes[I] == null)
                    {
                        ErrorMessage = "Empty jump time, column " + I.ToString() + " (because jump times were defined in data file)";
                        return false;
                    }
                    if (this.JumpTimes[I].Length <= 0)
                    {
                        ErrorMessage = "Empty jump time, column " + I.ToString() + " (because jump times were defined in data file)";
                        return false;
                    }
                    double iD = 0;
                    if (ParseDouble(this.JumpTimes[I], out iD) == false)
                    {
                        ErrorMessage = "Invalid jump time, column " + I.ToString() + " (because jump times were defined in data file)";
                        return false;
                    }
                    this.JumpTimes_Numeric[I] = iD;
                }
            }

            // check ancillary data sets
            if (this.AncillaryDataKeys != null)
            {
                // Once keys exist, each of the four per-set arrays must have the same number of
                // entries as the keys.
                if (this.AncillaryDataKeys.GetUpperBound(0) != this.AncillaryDataLabels.GetUpperBound(0))
                {
                    ErrorMessage = "Ancillary name count does not match expected number";
                    return false;
                }

                if (this.AncillaryDataKeys.GetUpperBound(0) != this.AncillaryDataDescriptions.GetUpperBound(0))
                {
                    ErrorMessage = "Ancillary description count does not match expected number";
                    return false;
                }

                if (this.AncillaryDataKeys.GetUpperBound(0) != this.AncillaryDataValues.GetUpperBound(0))
                {
                    ErrorMessage = "Ancillary data columns does not match expected number";
                    return false;
                }

                if (this.AncillaryDataKeys.GetUpperBound(0) != this.AncillaryDataTimepoints.GetUpperBound(0))
                {
                    ErrorMessage = "Ancillary data timepoint columns does not match expected number";
                    return false;
                }

                // Both numeric ancillary caches are allocated with one inner array per key before
                // any set is parsed.
                int K = this.AncillaryDataKeys.Length;
                this.AncillaryDataTimepoints_Numeric = new double[K][];
                this.AncillaryDataValues_Numeric = new double[K][];

                for (int I = 0; I < K; I++)
                {
                    int J = this.AncillaryDataTimepoints[I].Length;

                    // Each reading needs a timepoint, so the two inner arrays of a set must be
                    // equal in length. Messages number sets and rows from 1.
                    if (this.AncillaryDataTimepoints[I].Length != this.AncillaryDataValues[I].Length)
                    {
                        ErrorMessage = "Ancillary data missmatch in set #" + (I + 1).ToString() + ". Number of data rows must equal number of timepoint rows";
                        return false;
                    }

                    this.AncillaryDataTimepoints_Numeric[I] = new double[J];
                    this.AncillaryDataValues_Numeric[I] = new double[J];

                    for (int II = 0; II < J; II++)
                    {
                        // Timepoint and value are checked in turn for each row, so the first bad
                        // cell in row order is the one reported.
                        if (string.IsNullOrEmpty(this.AncillaryDataTimepoints[I][II]))
                        {
                            ErrorMessage = "Empty ancillary data timepoint value, set #" + (I + 1).ToString() + ", row #" + (II + 1).ToString();
                            return false;
                        }
                        double D = 0;
                        if (ParseDouble(this.AncillaryDataTimepoints[I][II], out D) == false)
                        {
                            ErrorMessage = "Invalid ancillary data timepoint value \"" + this.AncillaryDataTimepoints[I][II] + "\" in set #" + (I + 1).ToString() + ", row #" + (II + 1).ToString();
                            return false;
                        }
                        this.AncillaryDataTimepoints_Numeric[I][II] = D;

                        if (string.IsNullOrEmpty(this.AncillaryDataValues[I][II]))
                        {
                            ErrorMessage = "Empty ancillary data value, set #" + (I + 1).ToString() + ", row #" + (II + 1).ToString();
                            return false;
                        }
                        if (ParseDouble(this.AncillaryDataValues[I][II], out D) == false)
                        {
                            ErrorMessage = "Invalid ancillary data value \"" + this.AncillaryDataValues[I][II] + "\" in set #" + (I + 1).ToString() + ", row #" + (II + 1).ToString();
                            return false;
                        }
                        this.AncillaryDataValues_Numeric[I][II] = D;
                    }
                }
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Turns the checked template into a DataSet with one DataList per header and one DataPoint
        /// per mass per sweep. Counts or CPS come from Data_Numeric, and each point's time is the
        /// sweep start plus the offset within the sweep plus half its dwell. When TT is given, it
        /// supplies dwell and jump times for masses the file leaves untimed. StartTime is added to
        /// every point time and ancillary timepoint, and PreviousProjectSweepNum shifts sweep
        /// numbers into project numbering. Returns false with LoadedData null when the consistency
        /// check or TT validation fails.
        /// </summary>
        public bool Process(TimingTemplate TT, double StartTime, long PreviousProjectSweepNum, Boolean EnforceMassUniqueness, out LADRlib.Data.DataSet LoadedData, out LADRlib.Data.AncillaryDataSet LoadedAncillaryData, out string ErrorMessage)
        {
            LoadedAncillaryData = null;

            LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.RunConsistencyCheck");

            // Besides checking, this call fills the numeric caches that the loops below prefer
            // over reparsing strings.
            if (!this.RunConsistencyCheck(EnforceMassUniqueness, out ErrorMessage))
            {
                // The inner message is wrapped with the source filename so the failing file can be
                // identified.
                ErrorMessage = "Inconsistent data loaded!" + Environment.NewLine + Environment.NewLine + ErrorMessage + Environment.NewLine + Environment.NewLine + " File: " + this.SourceFilename;
                LoadedData = null;
                return false;
            }
            LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.RunConsistencyCheck");

            // validate timing template
            LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.ValidateTT");
            // A null TT is accepted; the file's own times and the 0.010 s dwell fallback are then
            // the only timing sources.
            if (TT != null)
            {
                if (!TT.Validate(out ErrorMessage))
                {
                    LoadedData = null;
                    return false;
                }
            }
            LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.ValidateTT");

            // create new dataset object
            LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.InitDataSet");
            LADRlib.Data.DataSet D = new LADRlib.Data.DataSet();
            // Capacity is set to the mass count because exactly one DataList is added per header.
            D.Masses = new System.Collections.Generic.List<LADRlib.Data.DataList>(this.Data.GetUpperBound(0) + 1);
            D.LoadingData = true;

            // Populate data list cache made in RunConisistencyCheck.
            // If for some reason we cannot do this, we'll fall backout to reparsing.
            LADRlib.Chem.Isotope[] TempIsotopeHeaders = new LADRlib.Chem.Isotope[this.Headers.GetUpperBound(0) + 1];

            for (int I = 0; I <= (this.Headers.GetUpperBound(0)); I++)
            {
                // Cached isotopes come from RunConsistencyCheck; the reparse branch is used only
                // when that cache is null.
                if (Headers_Isotopes != null)
                {
                    TempIsotopeHeaders[I] = Headers_Isotopes[I];
                }
                else
                {
                    TempIsotopeHeaders[I] = LADRlib.DataIO.Importers.HeaderImporter.Process(this.Headers[I], this.HeaderType);
                }

                LADRlib.Data.DataList NL = new LADRlib.Data.DataList();
                NL.Element = TempIsotopeHeaders[I];
                // Takes the per-mass override where one is usable, otherwise the format default,
                // as UncertaintyType decides.
                NL.DataUncType = this.UncertaintyType(NL.Element);
                NL.MassData = new System.Collections.Generic.List<LADRlib.Data.DataPoint>(this.Data.GetUpperBound(1) + 1);
                NL.LoadingData = true;

                D.Masses.Add(NL);
            }

            LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.InitDataSet");

            // copy timing values (multiple sweeps might be loaded via the above)
            double SweepOffset = 0;
            // CurrentTimepoint adds up the within-sweep durations of all earlier sweeps and serves
            // as the sweep start when the file gives no usable sweep times. SweepOffset holds the
            // previous sweep's start for additive timing.
            double CurrentTimepoint = 0;

            for (int II = 0; II <= (this.Data.GetUpperBound(1)); II++)
            {
                // calculate timepoint for sweep as a whole
                LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep");
                LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.GetSweepTime");

                double CTOffsetInSeconds = 0;
                // SweepTimesPresent includes the Absent-type test, so a file without sweep times
                // goes straight to the accumulated timepoint.
                if (this.SweepTimesPresent())
                {
                    // calculate absolute timepoint based on the current value combined with the previous value.
                    double SweepTimeInSeconds = 0;
                    // SweepTimes_Numeric holds values in the file's units, so a cached value is
                    // converted exactly like a freshly parsed one.
                    if (SweepTimes_Numeric != null)
                    {
                        SweepTimeInSeconds = SweepTimes_Numeric[II];
                    }
                    else
                    {
                        this.ParseDouble(this.SweepTimes[II], out SweepTimeInSeconds);
                    }

                    // time in milli or micro ??
                    switch (this.SweepTimeUnits)
                    {
                        case LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds: SweepTimeInSeconds = SweepTimeInSeconds / 1000.0; break;
                        case LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds: SweepTimeInSeconds = SweepTimeInSeconds / 1000000.0; break;
                    }

                    // Absolute times are the sweep start itself. Additive times are gaps, so the
                    // first sweep starts at 0 and each later one at the previous start plus its
                    // own value. Example: additive values 0.3, 0.5, 0.5 give starts 0, 0.5 and
                    // 1.0; the first value is not used.
                    switch (this.SweepTimeType)
                    {
                        case SweepTimingType.Absolute:
                            CTOffsetInSeconds = SweepTimeInSeconds;
                            break;
                        case SweepTimingType.Additive:
                            if (II == 0)
                            {
                                CTOffsetInSeconds = 0;
                            }
                            else
                            {
                                CTOffsetInSeconds = SweepOffset + SweepTimeInSeconds;
                            }
                            break;
                        // Any other timing type falls back to the accumulated duration of earlier
                        // sweeps.
                        default:
                            CTOffsetInSeconds = CurrentTimepoint;
                            break;
                    }
                }
                else
                {
                    // Without sweep times, sweeps are laid end to end, each starting where the
                    // previous sweep's dwells and jumps ended.
                    CTOffsetInSeconds = CurrentTimepoint;
                }
                // Remembered so the next additive step can build on this sweep's start.
                SweepOffset = CTOffsetInSeconds;

                LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.GetSweepTime");
                LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop");

                // Offset from the sweep start to the mass being loaded; it restarts at 0 for each
                // sweep.
                double IntraTimepoint = 0;

                for (int III = 0; III <= (this.Data.GetUpperBound(0)); III++)
                {
                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass");
                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.CreateDataPointObject");

                    // perform data loading
                    LADRlib.Data.DataPoint NP = new LADRlib.Data.DataPoint();
                    // Sweep numbers start at 1 within the template. For example, with
                    // PreviousProjectSweepNum at 100, the third sweep (II = 2) becomes project
                    // sweep 103.
                    NP.SweepNumber = II + 1;
                    NP.ProjectSweepNumber = PreviousProjectSweepNum + (II + 1);

                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.CreateDataPointObject");
                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.GetDwellTime");

                    // Dwell sources in order of priority: the file's per-mass dwell times, then
                    // the timing template's entry for this isotope, then a 0.010 s default when
                    // only sweep times are known. If none applies, DwellTime keeps the value the
                    // DataPoint started with.
                    if (this.DwellTimesPresent())
                    {
                        // dwell time per isotope, 
                        if (DwellTimes_Numeric != null)
                        {
                            NP.DwellTime = DwellTimes_Numeric[III];
                        }
                        else
                        {
                            ParseDouble(this.DwellTimes[III], out NP.DwellTime);
                        }

                        switch (this.DwellTimeUnits)
                        {
                            case LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds: NP.DwellTime = NP.DwellTime / 1000.0; break;
                            case LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds: NP.DwellTime = NP.DwellTime / 1000000.0; break;
                        }
                    }
                    else if (TT != null && TT.DwellTimePresent(TempIsotopeHeaders[III]))
                    {
                        // dwell timing table per isotope
                        NP.DwellTime = TT.GetEntry(TempIsotopeHeaders[III]).DwellTime;
                    }
                    else if (SweepTimesPresent())
                    {
                        // fall back to a 'default' dwell.
                        NP.DwellTime = 0.010;
                    }


                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.GetDwellTime");
                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.SetCountsAndTime");

                    // set counts SAM beyond dwell times
                    double S1 = 0;
                    // Data_Numeric is indexed [mass, sweep], so III selects the mass and II the
                    // sweep.
                    if (this.Data_Numeric != null)
                    {
                        S1 = this.Data_Numeric[III, II];
                    }
                    else
                    {
                        ParseDouble(this.Data[III, II], out S1);
                    }

                    // Counts are stored as they are, while CPS values go through SetCPS; DwellTime
                    // has already been set on the point by this step. Any other DataValueType
                    // throws.
                    switch (this.DataType)
                    {
                        case LADRlib.DataIO.DataValueType.Counts:
                            NP.Counts = new LADRlib.MathLib.Value(S1);
                            break;
                        case LADRlib.DataIO.DataValueType.CPS:
                            NP.SetCPS(new LADRlib.MathLib.Value(S1));
                            break;
                        default:
                            throw new Exception("DataType not implemented. Or programming error.");
                    }

                    // The time point is the middle of the mass's counting window. Example: with a
                    // dwell of 0.010 s, a jump of 0.002 s and a sweep start of 1.0, the first mass
                    // gets 1.005. IntraTimepoint then grows to 0.012, so the second mass gets
                    // 1.017.
                    NP.TimePoint = CTOffsetInSeconds + IntraTimepoint + (NP.DwellTime / 2);

                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.SetCountsAndTime");

                    // Rounding uses the format's timing precision and happens before StartTime is
                    // added, so StartTime's own digits are not cut off.
                    NP.TimePoint = Math.Round(NP.TimePoint, DataFileFormatsHelper.GetTimingPrecision(this.SourceFormat));
                    NP.DwellTime = Math.Round(NP.DwellTime, DataFileFormatsHelper.GetTimingPrecision(this.SourceFormat));
                    // StartTime turns the time since the file's start into the caller's time base.
                    NP.TimePoint = NP.TimePoint + StartTime;

                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.AddDataPoint");

                    D.Masses[III].MassData.Add(NP);
                    // The dwell added here has already been rounded, so offsets within a sweep
                    // accumulate at the format's precision. Simultaneous formats skip this step
                    // and keep every mass at the sweep start.
                    if (!SimultaneousData)
                    {
                        IntraTimepoint += NP.DwellTime;
                    }

                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.AddDataPoint");

                    // increment timing pointers, data format dependent
                    LADRlib.Util.BenchmarkTiming.Start("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.GetJumpTime");

                    // The jump after every mass, including the last, is added: file values first,
                    // then TT, otherwise nothing. Because the last jump is included, it also
                    // counts toward the next sweep's start when sweep times are absent.
                    if (!SimultaneousData)
                    {
                        if (this.JumpTimesPresent())
                        {
                            double CJ = 0;
                            if (JumpTimes_Numeric != null)
                            {
                                CJ = JumpTimes_Numeric[III];
                            }
                            else
                            {
                                ParseDouble(this.JumpTimes[III], out CJ);
                            }

                            switch (this.JumpTimeUnits)
                            {
                                case LADRlib.DataIO.Importers.ImporterTimeUnits.Milliseconds: CJ = CJ / 1000.0; break;
                                case LADRlib.DataIO.Importers.ImporterTimeUnits.Microseconds: CJ = CJ / 1000000.0; break;
                            }

                            IntraTimepoint += CJ;
                        }
                        else if (TT != null && TT.JumpTimePresent(TempIsotopeHeaders[III]))
                        {
                            IntraTimepoint += TT.GetEntry(TempIsotopeHeaders[III]).JumpTime;
                        }
                        else
                        {
                            IntraTimepoint += 0;
                        }
                    }

                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass.GetJumpTime");
                    LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop.LoadMass");
                }
                // After the mass loop, IntraTimepoint holds the whole sweep's total of dwells and
                // jumps, and this next advances CurrentTimepoint.
                LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep.MassLoop");

                // increment CT pointer
                CurrentTimepoint += IntraTimepoint;
                LADRlib.Util.BenchmarkTiming.Stop("LoadData.LoadSingleDataFile.LoadSingleTemplate.ProcessTemplate.LoadSweep");
            }

            // load ancillary data
            if (this.AncillaryDataKeys != null)
            {
                // Ancillary points read the numeric caches directly; those exist because
                // RunConsistencyCheck succeeded at the start. Their times are offset by StartTime
                // but are not rounded.
                LoadedAncillaryData = new LADRlib.Data.AncillaryDataSet();
                for (int I = 0; I < this.AncillaryDataKeys.Length; I++)
                {
                    LADRlib.Data.AncillaryDataList AL = new LADRlib.Data.AncillaryDataList();
                    // The list is added before it is filled; it is the same object, so the
                    // assignments that follow show up in LoadedAncillaryData.
                    LoadedAncillaryData.Data.Add(AL);

                    AL.KEY = this.AncillaryDataKeys[I];
                    AL.Label = this.AncillaryDataLabels[I];
                    AL.Description = this.AncillaryDataDescriptions[I];

                    // The counts come from the numeric cache and match each set's string arrays,
                    // since the check built the cache from them.
                    int C = this.AncillaryDataTimepoints_Numeric[I].Length;
                    AL.Data = new System.Collections.Generic.List<LADRlib.Data.AncillaryDataPoint>(C);

                    for (int II = 0; II < C; II++)
                    {
                        LADRlib.Data.AncillaryDataPoint DP = new LADRlib.Data.AncillaryDataPoint();
                        AL.Data.Add(DP);

                        // Ancillary timepoints are offsets from the start, like sweep-based times,
                        // so they share the same StartTime shift as the mass data.
                        DP.TimePoint = StartTime + this.AncillaryDataTimepoints_Numeric[I][II];
                        DP.Reading = new LADRlib.MathLib.Value(this.AncillaryDataValues_Numeric[I][II]);
                    }
                }
            }

            // finish
            ErrorMessage = "";
            // LoadingData is set to false only after every point has been added; ClearCachedValues
            // runs before NewDataLoaded is called.
            LoadedData = D;
            LoadedData.ClearCachedValues();
            LoadedData.LoadingData = false;
            LoadedData.NewDataLoaded();
            return true;
        }
        #endregion
    }
}
