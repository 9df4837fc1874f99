using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.DataIO;
using LADRlib.Misc;
using LADRlib.Util;

namespace LADRlib.DataIO.Importers {

    /// <summary>
    /// Data importer class for handling Perkin Elmer Nexion ".rep" data files. These files are a text type with CSV
    /// </summary>
    public class Import_PerkinElmer_REPFile_v1 {

        /// <summary>
        /// Character encoding to use when reading files. Default is ASCII (smallest number of bytes per character)
        /// </summary>
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// REP files supply dwell times, so only jump times are derived.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms) {

            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);

        }

        /// <summary>
        /// Parses a file to a list of templates.
        /// </summary>
        /// <param name="DataFileObject"></param>
        /// <param name="Templates"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool ParseToTemplates( DataFile DataFileObject, 
                                             out List<FileTemplate> Templates, 
                                             out string ErrorMessage ) {

            Templates = new List<FileTemplate>();

            char Comma = ',';

            // Any line starting with one of these labels switches the parser into header mode.
            List<string> HeaderLabels = new List<string>();
            HeaderLabels.Add( "Sample Date/Time:" );
            HeaderLabels.Add( "Number of Sweeps:" );
            HeaderLabels.Add( "Number of Readings:" );
            HeaderLabels.Add( "Number of Replicates:" );
            HeaderLabels.Add( "Dataset File:" );
            HeaderLabels.Add( "Sample ID:" );
            HeaderLabels.Add( "Batch ID:" );
            HeaderLabels.Add( "Method File:" );
            HeaderLabels.Add( "Optimization File:" );

            string DwellHeaderStart = "Analyte,Mass,Dwell Time";

            string TimestampFlag = "Scan Time Stamps";

            string DataHeaderDelim = "Mass,Dual Counts";

            // Load data file
            string[] FileContents;
            if ( !Tools.SimpleTextFileLoader( DataFileObject.GetFileContents() , CharacterEncoding, out FileContents, out ErrorMessage ) ) {
                return false;
            }

            // File section placeholders
            bool UseHeaderParser = false;
            bool UseDwellParser = false;
            int RepFileFlexIndex = 0;  // This index counts up until a new header tag is found, or a new data section is started
            bool UseTimestampParser = false;
            bool UseDataParser = false;
            int RepFileFlexScanSweepIndex = 0; // This counts up, one per "Scan" packet. This variable is to fill the index inside the template object
            int DataFileIndex = -1;  // Just keep track of which template we're building

            // Iterate through all lines in the file
            for ( int i = 0 ; i <= FileContents.GetUpperBound( 0 ) ; i++ ) {

                // Clean and split this line
                string[] LineSplit = FileContents[i].Trim().Split( new char[] { Comma } );

                // Maybe the user is entering the dwell time headers
                if ( FileContents[i].Trim() == DwellHeaderStart ) {
                    UseDwellParser = true;
                    UseHeaderParser = false;
                    UseTimestampParser = false;
                    UseDataParser = false;
                    RepFileFlexIndex = 0;
                }

                // Maybe we're in the timestamp data block?
                else if ( FileContents[i].Trim() == TimestampFlag ) {
                    UseTimestampParser = true;
                    UseDwellParser = false;
                    UseHeaderParser = false;
                    UseDataParser = false;
                    RepFileFlexIndex = 0;
                    RepFileFlexScanSweepIndex = 0;
                }

                // Maybe it is the regular data parser?
                else if ( FileContents[i].Trim() == "Raw Data" ) {
                    UseDataParser = true;
                    UseDwellParser = false;
                    UseHeaderParser = false;
                    UseTimestampParser = false;
                }

                // Otherwise, parse the line
                else {

                    // Is the user starting a new sample entry?
                    if ( HeaderLabels.Contains( LineSplit[0].Trim() ) ) {
                        // This is a header line, so set the header mode
                        UseHeaderParser = true;
                        UseDwellParser = false;
                        UseTimestampParser = false;
                        UseDataParser = false;
                    }

                    // Start by handling just the header states
                    if ( UseHeaderParser ) {

                        if ( LineSplit[0].Trim() == "Number of Sweeps:" ) {
                            // Only single-sweep, single-replicate files are accepted, because
                            // sweep timestamps are mapped one to one onto data rows.
                            if ( LineSplit[1].Trim() != "1" ) {
                                ErrorMessage = "Nexion REP file processing error. Expected 1 sweep per reading, this importer does not support multiple sweeps per reading.";
                                return false;
                            }
                        }

                        else if ( LineSplit[0].Trim() == "Number of Replicates:" ) {
                            if ( LineSplit[1].Trim() != "1" ) {
                                ErrorMessage = "Nexion REP file processing error. Expected 1 replicate per sample, this importer does not support multiple replicates per reading.";
                                return false;
                            }
                        }

                        else if ( LineSplit[0].Trim() == "Sample Date/Time:" ) {
                            // Make a new template - I'm being lazy and constructing the template here instead of 
                            // using the loop and an empty-line condition to trigger new templates.
                            // Start by making a base template
                            DataFileIndex++;
                            FileTemplate template = new FileTemplate( DataFileFormats.PerkinElmer_REPFile_v1, DataFileIndex );
                            template.SweepTimeUnits = ImporterTimeUnits.Seconds;
                            template.SweepTimeType = SweepTimingType.Absolute;
                            template.DwellTimeUnits = ImporterTimeUnits.Milliseconds;
                            template.DwellTimeType = DwellTimingType.Additive;
                            template.JumpTimeType = JumpTimingType.Absent;
                            template.HeaderType = HeaderImporterTypes.StandardElementMass;

                            // Add to our list
                            Templates.Add( template );

                        }

                        else if ( LineSplit[0].Trim() == "Sample ID:" ) {
                            // Throws if "Sample ID:" appears before any "Sample Date/Time:" line.
                            Templates.Last().FileEntryName = LineSplit[1].Trim();
                        }

                    } // End Header Parsing

                    // Now handle the dwell time switch
                    else if ( UseDwellParser ) {

                        if ( Templates == null || Templates.Count <= 0 ) {
                            ErrorMessage = "Malformed data file. Header must come before data.";
                            return false;
                        }

                        // There should be 3 elements in this line. Analyte, Mass, and Dwell Time.
                        if ( LineSplit.GetUpperBound( 0 ) != 2 ) {
                            ErrorMessage = "Malformed data file. Dwell time row must contain three comma separated values.";
                            return false;
                        }

                        // Analyte and mass are concatenated, for example "Fe" and "56" give
                        // "Fe56", to form an element-mass header.
                        string MassString = LineSplit[0].Trim() + LineSplit[1].Trim();

                        // Add to our headers
                        Templates.Last().FlexHeaders.Add( MassString );
                        // Add our dwell time
                        Templates.Last().FlexDwellTimes.Add( LineSplit[2].Trim() );

                        // Increment the index. This should be the same increment used for the header lines.
                        RepFileFlexIndex++;

                    } // End dwell parsing

                    // Now handle the timestamp parsing
                    else if ( UseTimestampParser ) {

                        if ( Templates == null || Templates.Count <= 0 ) {
                            ErrorMessage = "Malformed data file. Header must come before data.";
                            return false;
                        }

                        // Skips the column title row of the timestamp block.
                        if ( LineSplit[0].Trim() == "Start Time" ) {
                            // This is how the file defines when each sweep starts
                            continue;
                        }


                        else {
                            Templates.Last().FlexSweepTimePoints.Add( LineSplit[0].Trim() );
                        }

                    } // End timestamp parser

                    // Now handle the actual reading data
                    else if ( UseDataParser ) {

                        if ( Templates == null || Templates.Count <= 0 ) {
                            ErrorMessage = "Malformed data file. Header must come before data.";
                            return false;
                        }

                        // Each "Scan" line opens a row of empty strings, one per header, so masses
                        // with no reading stay blank.
                        if ( LineSplit[0].Trim() == "Scan" ) {

                            // This is a new scan, but some of the readings may not be recorded because there are no
                            // sample readings.

                            // Add a new line of blank data to the end of FlexData
                            Templates.Last().FlexData.Add( new List<string>( Templates.Last().FlexHeaders.Count ) );
                            for ( int j = 0 ; j < Templates.Last().FlexHeaders.Count ; j++ ) {
                                Templates.Last().FlexData[Templates.Last().FlexData.Count - 1].Add( "" );
                            }

                            RepFileFlexScanSweepIndex++;

                        }

                        // We can skip this header line
                        else if ( FileContents[i].Trim() == DataHeaderDelim ) {
                            continue;
                        }

                        // Otherwise, we need to fill this value into place. Data lines are left out when no data 
                        // exists for that isotope, so each value is matched to its header by mass.
                        else if ( LineSplit.GetUpperBound( 0 ) == 1 ) {

                            string ElementDelim1 = LineSplit[0];
                            string ValueString = LineSplit[1];

                            if ( ElementDelim1 != "" && ValueString != "" ) {
                                // Convert.ToDecimal throws on a non-numeric mass and uses the
                                // invariant culture.
                                decimal b = Convert.ToDecimal( ElementDelim1, System.Globalization.CultureInfo.InvariantCulture );
                                b = Math.Round( b, 0, MidpointRounding.AwayFromZero );

                                // Loop through, looking for the correct index
                                for ( int j = 0 ; j < Templates.Last().FlexHeaders.Count ; j++ ) {
                                    // Find the header in the list
                                    decimal c = Math.Round( HeaderImporter.GetAFromStandardHeader( Templates.Last().FlexHeaders[j], HeaderMassElementOrder.ElementMass ), 0, MidpointRounding.AwayFromZero );
                                    if ( c == b ) {
                                        Templates.Last().FlexData[Templates.Last().FlexData.Count - 1][j] = ValueString;
                                        break;
                                    }
                                }
                            }



                        }

                    } // End Data parser

                    // Maybe we haven't set anything? Then do nothing.

                }

            }

            // Here we've hit the end of the file, we need to convert all of the flexible data
            foreach ( FileTemplate t in Templates ) {
                if ( !t.ConvertFlexToTemplate( out ErrorMessage ) ) {
                    return false;
                }
                if ( !t.SortMasses( HeaderSortOrder.IncreasingMass, out ErrorMessage ) ) {
                    return false;
                }
            }


            // All done
            ErrorMessage = "";
            return true;

        }
    }
}
