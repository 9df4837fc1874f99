using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Util;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace LADRlib.DataIO
{
    /// <summary>
    /// Describes settings for custom data file formats for the LADR system.
    /// </summary>
    /// <remarks>Needs to have a full strict parameterless XML constructor.
    /// Every field must be serializable by XML in the same way as the object itself, as
    /// it's serialized as a sub-element of the standard Options class.</remarks>
    [Serializable]
    public class DataFileLoadingOptions
    {
        /// <summary>Forced type of data to specific files - if none specified, the data is
        /// determined by the file.  Normally this is to set the data type if the data
        /// file doesn't specify it, or incorrectly specifies it.</summary>
        [XmlElement(ElementName = "DT")]
        public DataPointDataType? ForcedDataType;

        /// <summary>Overrides the triggering type of a mass spec file.  If set to null,
        /// does not use an override.</summary>
        [XmlElement(ElementName = "TT")]
        public TriggeringType? TriggeringType;

        /// <summary>Whether to ignore timestamps in the data files when sequencing.  If set to null,
        /// does not use an override.</summary>
        [XmlElement(ElementName = "IT")]
        public bool? IgnoreTimestampInFile;

        /// <summary>Forced datetime format strings to specific files - if null,
        /// then the default format strings are used.</summary>
        [XmlElement(ElementName = "DF")]
        public string ForcedDateFormatString;

        /// <summary>Supplementary (but incomplete, often I'm getting supplementary data
        /// from another source such as NuPRODisplay's log files) list of masses.</summary>
        [XmlElement(ElementName = "ML")]
        public string SupplementaryMassList;

        /// <summary>The sweep time comparison percentage factor for precision in TOF mode.</summary>
        [XmlElement(ElementName = "TW_STCP")]
        public double? TOFWERK_SweepTimeComparePercent;

        /// <summary>
        /// The ShouldSerialize methods tell XmlSerializer to write an element only when it holds a
        /// value. This keeps unset overrides out of the stored Options XML, so they read back as
        /// null rather than as defaults.
        /// </summary>
        public bool ShouldSerializeForcedDataType()
        {
            return this.ForcedDataType.HasValue;
        }

        public bool ShouldSerializeTriggeringType()
        {
            return this.TriggeringType.HasValue;
        }

        public bool ShouldSerializeIgnoreTimestampInFile()
        {
            return this.IgnoreTimestampInFile.HasValue;
        }

        public bool ShouldSerializeForcedDateFormatString()
        {
            // An empty string is treated the same as null and is not written.
            return !String.IsNullOrEmpty(this.ForcedDateFormatString);
        }

        public bool ShouldSerializeSupplementaryMassList()
        {
            return !String.IsNullOrEmpty(this.SupplementaryMassList);
        }

        public bool ShouldSerializeTOFWERK_SweepTimeComparePercent()
        {
            return TOFWERK_SweepTimeComparePercent != null;
        }

        /// <summary>
        /// Creates an instance of DataFileLoadingOptions with default properties.
        /// </summary>
        public DataFileLoadingOptions()
        {
            // Every field starts as null, meaning "no override", so the file's own values are used
            // unless a caller sets one.
            this.ForcedDataType = null;
            this.IgnoreTimestampInFile = null;
            this.ForcedDateFormatString = null;
            this.TriggeringType = null;
            this.SupplementaryMassList = null;
            this.TOFWERK_SweepTimeComparePercent = null;
        }

        /// <summary>Clones so the new object shares no references with the old one.</summary>
        public DataFileLoadingOptions Clone()
        {
            // A field-by-field copy is enough here: the nullable fields are value types and
            // strings are immutable.
            return new DataFileLoadingOptions()
            {
                ForcedDataType = this.ForcedDataType,
                IgnoreTimestampInFile = this.IgnoreTimestampInFile,
                ForcedDateFormatString = this.ForcedDateFormatString,
                TriggeringType = this.TriggeringType,
                SupplementaryMassList = this.SupplementaryMassList,
                TOFWERK_SweepTimeComparePercent = this.TOFWERK_SweepTimeComparePercent
            };
        }
    }

    /// <summary>
    /// Maps between per-format profile options and DataFileLoadingOptions. Each format uses only
    /// its own subset of fields.
    /// </summary>
    public static class DataFileLoadingOptionsTranslators
    {
        /// <summary>Defines if a file format is supported by this class - useful ina  try/catch,
        /// or to check before using the class.</summary>
        /// <param name="SpecifiedFormat">The format to check.</param>
        /// <returns>If the format is supported.</returns>
        public static bool IsDataFileFormatSupported(DataFileFormats SpecifiedFormat)
        {
            // Only these formats have option mappings in the translators below. Any other format
            // gives null or no change there.
            switch(SpecifiedFormat)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                case DataFileFormats.TOFWERK_Tofware_v3:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Converts a mass list stored in a way very hard to understand by an end user
        /// into a format that's clearer to the end user.</summary>
        /// <param name="MassList">The string to convert</param>
        /// <returns>The converted string.</returns>
        public static string MassListToOnScreenFormat(string MassList)
        {
            // Stored mass lists use "~" as the entry separator so they stay on one line. Throws on
            // a null list.
            return MassList.Trim().Replace("~", Environment.NewLine);
        }

        /// <summary>Converts a mass list stored in a way that's clearer to the end
        /// user into a format hard to be misinterpreted by end user programs.</summary>
        /// <param name="MassList">The string to convert</param>
        /// <returns>The converted string.</returns>
        public static string MassListFromOnScreenFormat(string MassList)
        {
            // Only Environment.NewLine is replaced. A lone "\n" or "\r" from another source stays
            // as it is. Throws on a null list.
            return MassList.Trim().Replace(Environment.NewLine, "~");
        }

        /// <summary>Converts ModularOptions into DataFileLoadingOptions, for passing
        /// to the data loading functions.  Can cause windows to appear to the
        /// user if fundamental options aren't set correctly.</summary>
        /// <param name="SpecifiedFormat">The data file format.</param>
        /// <param name="DataLoadingOptions">The ModularOptions that are converted
        /// into the DataFileLoadingOptions</param>
        /// <returns>A DataFileLoadingOptions with the specified options in it.</returns>
        public static DataFileLoadingOptions ModularOptionsToLoadingOptions(DataFileFormats SpecifiedFormat, ModularOptions DataLoadingOptions)
        {
            // A null profile gives null, the same result as an unsupported format.
            if(DataLoadingOptions == null)
            {
                return null;
            }

            // Stays null for any format not handled in the switch, so callers must handle a null
            // result.
            DataFileLoadingOptions outputLoadingOptions = null;
            bool isUsingTimestamps;

            switch (SpecifiedFormat)
            {
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    outputLoadingOptions = new DataFileLoadingOptions();
                    isUsingTimestamps = DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_iCAPQQtegra.UseTimeStamps").BooleanValue;
                    // IgnoreTimestampInFile is always set, to true or false, for the timestamp
                    // formats. It is never left null, so the setting is always written when
                    // serialized.
                    outputLoadingOptions.IgnoreTimestampInFile = !isUsingTimestamps;
                    // The format string is read only when timestamps are used. Otherwise it stays
                    // null and falls back to the default formats.
                    if (isUsingTimestamps)
                    {
                        outputLoadingOptions.ForcedDateFormatString = DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_iCAPQQtegra.TimeStampFormat").StringValue;
                    }
                    break;

                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    outputLoadingOptions = new DataFileLoadingOptions();
                    string datatypeString = DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.DataType").StringValue;

                    // Any value other than exactly "CPS" or "Counts" leaves ForcedDataType null,
                    // so the type is taken from the file.
                    if (datatypeString == "CPS")
                    {
                        outputLoadingOptions.ForcedDataType = DataPointDataType.CPS;
                    }
                    else if (datatypeString == "Counts")
                    {
                        outputLoadingOptions.ForcedDataType = DataPointDataType.Counts;
                    }

                    isUsingTimestamps = DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.UseTimeStamps").BooleanValue;
                    outputLoadingOptions.IgnoreTimestampInFile = !isUsingTimestamps;
                    if (isUsingTimestamps)
                    {
                        outputLoadingOptions.ForcedDateFormatString = DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.TimeStampFormat").StringValue;
                    }
                    break;

                case DataFileFormats.Agilent_MassHunter_v1:
                    outputLoadingOptions = new DataFileLoadingOptions();
                    isUsingTimestamps = DataLoadingOptions.GetOption("Profile.FileLoading.Agilent_MassHunter.UseTimeStamps").BooleanValue;
                    outputLoadingOptions.IgnoreTimestampInFile = !isUsingTimestamps;
                    if (isUsingTimestamps)
                    {
                        outputLoadingOptions.ForcedDateFormatString = DataLoadingOptions.GetOption("Profile.FileLoading.Agilent_MassHunter.TimeStampFormat").StringValue;
                    }
                    break;

                case DataFileFormats.TOFWERK_Tofware_v3:
                    outputLoadingOptions = new DataFileLoadingOptions();
                    string triggerString = DataLoadingOptions.GetOption("Profile.FileLoading.TOFWERK_Tofware_v3.Triggering").StringValue;
                    // An unrecognised trigger string leaves TriggeringType null, so no override is
                    // applied.
                    switch (triggerString)
                    {
                        case "Internal (Continuous)":
                            outputLoadingOptions.TriggeringType = TriggeringType.InternalContinuous;
                            break;

                        case "External (Single-Shot)":
                            outputLoadingOptions.TriggeringType = TriggeringType.ExternalSingleShot;
                            break;
                    }
                    // The threshold is always copied, so this field is never null for this format.
                    outputLoadingOptions.TOFWERK_SweepTimeComparePercent = DataLoadingOptions.GetOption("Profile.FileLoading.TOFWERK_Tofware_v3.SweepTimePrecisionThreshold").DoubleValue;
                    break;

                case DataFileFormats.NuInstruments_NPRUN_v1:
                    outputLoadingOptions = new DataFileLoadingOptions();
                    // The list is copied in stored form, with "~" separators. An empty string is
                    // kept as it is here but is not serialized.
                    outputLoadingOptions.SupplementaryMassList = DataLoadingOptions.GetOption("Profile.FileLoading.NuInstruments_NPRUN.MassList").StringValue;
                    break;
            }

            return outputLoadingOptions;
        }

        /// <summary>Converts DataFileLoadingOptions into ModularOptions.  Maybe have to
        /// use this if you want to put up profile management stuff, or force override
        /// saved properties etc.</summary>
        /// <param name="SpecifiedFormat">The file format.</param>
        /// <param name="LoadingOptions">The Loading options to be converted into ModularOptions.</param>
        /// <param name="DataLoadingOptions">The date loading options modular options that are overriden with what's
        /// in LoadingOptions.</param>
        public static void LoadingOptionsToModularOptions(DataFileFormats SpecifiedFormat, 
            DataFileLoadingOptions LoadingOptions, ModularOptions DataLoadingOptions)
        {
            // A null on either side is a no-op, not an error.
            if(LoadingOptions == null)
            {
                return;
            }
            if(DataLoadingOptions == null)
            {
                return;
            }
            // Only fields set in LoadingOptions overwrite profile values. Null or blank fields
            // leave the existing profile settings untouched.
            switch(SpecifiedFormat)
            {
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    if(LoadingOptions.IgnoreTimestampInFile != null)
                    {
                        // The stored option means "use timestamps", so the ignore flag is
                        // inverted.
                        DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_iCAPQQtegra.UseTimeStamps").Set(!LoadingOptions.IgnoreTimestampInFile);
                    }
                    // IsNullOrWhiteSpace already covers null. Whitespace-only strings are skipped,
                    // so they never overwrite a saved format.
                    if (LoadingOptions.ForcedDateFormatString != null && !String.IsNullOrWhiteSpace(LoadingOptions.ForcedDateFormatString))
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_iCAPQQtegra.TimeStampFormat").Set(LoadingOptions.ForcedDateFormatString);
                    }
                    break;

                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    if (LoadingOptions.ForcedDataType != null)
                    {
                        // Data types other than Counts and CPS leave the profile value unchanged.
                        switch (LoadingOptions.ForcedDataType)
                        {
                            case DataPointDataType.Counts:
                                // These strings are matched against the values that
                                // ModularOptionsToLoadingOptions compares when reading the setting
                                // back.
                                DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.DataType").Set("Counts");
                                break;

                            case DataPointDataType.CPS:
                                DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.DataType").Set("CPS");
                                break;
                        }
                    }
                    if (LoadingOptions.IgnoreTimestampInFile != null)
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.UseTimeStamps").Set(!LoadingOptions.IgnoreTimestampInFile);
                    }
                    if (LoadingOptions.ForcedDateFormatString != null && !String.IsNullOrWhiteSpace(LoadingOptions.ForcedDateFormatString))
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.TimeStampFormat").Set(LoadingOptions.ForcedDateFormatString);
                    }
                    break;

                case DataFileFormats.Agilent_MassHunter_v1:
                    if (LoadingOptions.IgnoreTimestampInFile != null)
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.Agilent_MassHunter.UseTimeStamps").Set(!LoadingOptions.IgnoreTimestampInFile);
                    }
                    if (LoadingOptions.ForcedDateFormatString != null && !String.IsNullOrWhiteSpace(LoadingOptions.ForcedDateFormatString))
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.Agilent_MassHunter.TimeStampFormat").Set(LoadingOptions.ForcedDateFormatString);
                    }
                    break;

                case DataFileFormats.TOFWERK_Tofware_v3:
                    // The sweep-time threshold is not written back for this format. Only the
                    // triggering type is.
                    if (LoadingOptions.TriggeringType != null)
                    {
                        // The strings must match the ones compared in
                        // ModularOptionsToLoadingOptions, or the choice is lost when read back.
                        switch(LoadingOptions.TriggeringType)
                        {
                            case TriggeringType.InternalContinuous:
                                DataLoadingOptions.GetOption("Profile.FileLoading.TOFWERK_Tofware_v3.Triggering").Set("Internal (Continuous)");
                                break;

                            case TriggeringType.ExternalSingleShot:
                                DataLoadingOptions.GetOption("Profile.FileLoading.TOFWERK_Tofware_v3.Triggering").Set("External (Single-Shot)");
                                break;
                        }
                    }
                    break;

                case DataFileFormats.NuInstruments_NPRUN_v1:
                    // A blank list never clears an existing profile mass list.
                    if (LoadingOptions.SupplementaryMassList != null && !String.IsNullOrWhiteSpace(LoadingOptions.SupplementaryMassList))
                    {
                        DataLoadingOptions.GetOption("Profile.FileLoading.NuInstruments_NPRUN.MassList").Set(LoadingOptions.SupplementaryMassList);
                    }
                    break;
            }
        }

    }
}
