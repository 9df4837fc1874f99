/*
 * Writes rows of strings as fully quoted CSV, and parses delimited text from a file, a byte array
 * or a single line with TextFieldParser. It also converts one Excel worksheet to a CSV file
 * through EPPlus. For that conversion, ConvertExceltoCSV opens the package and ConvertToCsv picks
 * the sheet. ConvertToCsv then walks every row of its used range, BuildRow reads and quotes each
 * cell, and WriteRecordToFile joins the fields with commas into an in-memory UTF-8 stream. The
 * parse and convert entry points catch exceptions and report them as a false result plus an error
 * message.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Linq;

namespace LADRlib.Util
{
    public static class CSV
    {
        /// <summary>
        /// Each row becomes one quoted line followed by the writer's own newline; sw is neither
        /// flushed nor closed, so the caller still owns it.
        /// </summary>
        public static void EncodeCSV(List<List<string>> Data, StreamWriter sw)
        {
            for (int I = 0; I < Data.Count; I++)
            {
                sw.WriteLine(EncodeCSVLine(Data[I]));
            }
        }

        /// <summary>
        /// Each row, the last one included, ends with Environment.NewLine; an empty Data gives an
        /// empty string.
        /// </summary>
        public static string EncodeCSV(List<List<string>> Data)
        {
            StringBuilder SB = new StringBuilder();
            for (int I = 0; I < Data.Count; I++)
            {
                SB.Append(EncodeCSVLine(Data[I]) + Environment.NewLine);
            }
            return SB.ToString();
        }

        /// <summary>
        /// Every field is wrapped in double quotes, inner quotes are doubled and null becomes
        /// empty, so ["a", "say \"hi\"", null] gives "a","say ""hi""","". An empty list still
        /// yields a pair of quotes, the same text as a row with one empty field.
        /// </summary>
        public static string EncodeCSVLine(List<string> Line)
        {
            StringBuilder SB = new StringBuilder();
            SB.Append("\"");
            SB.Append(String.Join("\",\"", Line.Select(x => (x ?? string.Empty).Replace("\"", "\"\"")).ToArray()));
            SB.Append("\"");
            return SB.ToString();
        }

        /// <summary>
        /// Each row is added to ReturnData before its fields are read, so if ReadFields throws
        /// partway, the out list keeps the rows parsed so far plus an empty last row while the
        /// method returns false.
        /// </summary>
        public static bool ParseCSV(string DELIM, string Filename, out List<List<string>> ReturnData, out string ErrorMessage)
        {
            ReturnData = new List<List<string>>();
            try
            {
                // Opening a missing or locked file throws here and is turned into the false result
                // below.
                using (Microsoft.VisualBasic.FileIO.TextFieldParser MyReader = new Microsoft.VisualBasic.FileIO.TextFieldParser(Filename))
                {
                    MyReader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                    MyReader.SetDelimiters(DELIM);

                    while (!MyReader.EndOfData)
                    {
                        List<string> CurrentRow = new List<string>();
                        ReturnData.Add(CurrentRow);
                        foreach (string Current in MyReader.ReadFields())
                        {
                            // Trimming runs after unquoting, so spaces inside a quoted field are
                            // removed too.
                            CurrentRow.Add(Current.Trim());
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error processing CSV file. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// This overload parses the same way as the file overload but reads from an in-memory
        /// stream over FileContents, with the same partial-result behaviour on failure.
        /// </summary>
        public static bool ParseCSV(string DELIM, byte[] FileContents, out List<List<string>> ReturnData, out string ErrorMessage)
        {
            ReturnData = new List<List<string>>();
            try
            {
                using (MemoryStream MS = new MemoryStream(FileContents))
                {
                    using (Microsoft.VisualBasic.FileIO.TextFieldParser MyReader = new Microsoft.VisualBasic.FileIO.TextFieldParser(MS))
                    {
                        MyReader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                        MyReader.SetDelimiters(DELIM);

                        while (!MyReader.EndOfData)
                        {
                            List<string> CurrentRow = new List<string>();
                            ReturnData.Add(CurrentRow);
                            foreach (string Current in MyReader.ReadFields())
                            {
                                CurrentRow.Add(Current.Trim());
                            }
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error processing CSV file. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Unlike the other overloads, a null or empty DELIM falls back to a comma, so 'a,"b,c", d'
        /// gives ["a", "b,c", "d"]. An empty Line makes ReadFields return null, so the loop throws
        /// and the method reports failure.
        /// </summary>
        public static bool ParseCSVLine(string DELIM, string Line, out List<string> LineFields, out string ErrorMessage)
        {
            try
            {
                using (MemoryStream MS = new MemoryStream(Encoding.UTF8.GetBytes(Line)))
                {
                    using (Microsoft.VisualBasic.FileIO.TextFieldParser MyReader = new Microsoft.VisualBasic.FileIO.TextFieldParser(MS))
                    {
                        MyReader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                        MyReader.SetDelimiters(string.IsNullOrEmpty(DELIM) ? "," : DELIM);
                        LineFields = new List<string>();
                        foreach (string Current in MyReader.ReadFields())
                        {
                            LineFields.Add(Current.Trim());
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                // LineFields is reset so callers always get a non-null, empty list on failure.
                LineFields = new List<string>();
                ErrorMessage = "Error processing CSV line. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets worksheets from an Excel file.
        /// </summary>
        /// <param name="XLSXFileName"></param>
        /// <param name="SheetNames"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool GetWorksheetsFromExcel(string XLSXFileName, out List<string> SheetNames, out string ErrorMessage)
        {
            // Assigned before any return so every failure path still hands back an empty list.
            SheetNames = new List<string>();
            if (!File.Exists(XLSXFileName))
            {
                ErrorMessage = "Unable to read Excel file. File does not exist.";
                return false;
            }
            try
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(XLSXFileName)))
                {
                    if (package.Workbook.Worksheets.Count <= 0)
                    {
                        ErrorMessage = "No worksheets in Excel file.";
                        return false;
                    }
                    foreach (ExcelWorksheet CurrentWorksheet in package.Workbook.Worksheets)
                    {
                        // Dimension is null when a sheet has no used cells, so blank sheets are
                        // left out of the list.
                        if (CurrentWorksheet.Dimension != null)
                        {
                            SheetNames.Add(CurrentWorksheet.Name);
                        }
                    }
                }
                if (SheetNames.Count <= 0)
                {
                    ErrorMessage = "No non-empty worksheets in Excel file.";
                    return false;
                }
                // The names come back in sorted order rather than the workbook's tab order.
                SheetNames.Sort();
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unable to read worksheets from Excel file. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Converts Excel to CSV - the worksheet must be specified, there no default.
        /// </summary>
        /// <param name="ExcelFileName"></param>
        /// <param name="WorkSheetName"></param>
        /// <param name="CSVFileName"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool ConvertExceltoCSV(string ExcelFileName, string WorkSheetName, string CSVFileName, out string ErrorMessage)
        {
            if (!File.Exists(ExcelFileName))
            {
                ErrorMessage = "Unable to read Excel file. File does not exist.";
                return false;
            }
            try
            {
                using (ExcelPackage package = new ExcelPackage(new FileInfo(ExcelFileName)))
                {
                    // The whole CSV is built in memory first, so when conversion throws, no output
                    // file is written; an existing CSVFileName is overwritten.
                    File.WriteAllBytes(CSVFileName, ConvertToCsv(package, WorkSheetName));
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unable to convert Excel file to CSV. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Quotes the value the same way EncodeCSVLine does; s must not be null, which GetCellText
        /// ensures.
        /// </summary>
        private static void AddCellValue(string s, List<string> record)
        {
            record.Add(string.Format("{0}{1}{0}", '"', s.Replace("\"", "\"\"")));
        }

        /// <summary>
        /// Columns run from 1 to maxColumnNumber for every row, so all records have the same field
        /// count and unused cells become "".
        /// </summary>
        private static void BuildRow(ExcelWorksheet worksheet, List<string> currentRow, int currentRowNum, int maxColumnNumber)
        {
            for (int i = 1; i <= maxColumnNumber; i++)
            {
                ExcelRange cell = worksheet.Cells[currentRowNum, i];
                var cellText = string.Empty;

                if (cell == null)
                {
                    AddCellValue(cellText, currentRow);
                    continue;
                }
                {
                    // Uses the cell's stored value converted with ToString, not Excel's formatted
                    // display text.
                    cellText = GetCellText(cell);
                    AddCellValue(cellText, currentRow);
                }
            }
        }

        /// <summary>
        /// The sheet name is matched exactly and case-sensitively; a blank or whitespace name falls
        /// back to the worksheet at index 1 of the collection.
        /// </summary>
        private static byte[] ConvertToCsv(this ExcelPackage package, string WorkSheetName)
        {
            ExcelWorksheet Worksheet = null;

            if (!string.IsNullOrEmpty(WorkSheetName) && !string.IsNullOrWhiteSpace(WorkSheetName))
            {
                foreach (var currentWorksheet in package.Workbook.Worksheets)
                {
                    if (currentWorksheet.Name == WorkSheetName)
                    {
                        Worksheet = currentWorksheet;
                        break;
                    }
                }
            }
            else
            {
                Worksheet = package.Workbook.Worksheets[1];
            }

            using (MemoryStream MS = new MemoryStream())
            {
                if (Worksheet != null)
                {
                    // Thrown exceptions are caught by ConvertExceltoCSV and become its error
                    // message.
                    if (Worksheet.Dimension == null)
                    {
                        throw new Exception("Empty worksheet \"" + WorkSheetName + "\".");
                    }
                    // The row and column loops start at 1 rather than at Dimension.Start, so
                    // leading empty rows and columns are kept. For example, a used range of B2:D5
                    // gives 5 records of 4 fields, with the first record and first field empty.
                    int maxColumnNumber = Worksheet.Dimension.End.Column;
                    // The one list is reused for every row and cleared after that row is written.
                    List<string> currentRow = new List<string>(maxColumnNumber);
                    int totalRowCount = Worksheet.Dimension.End.Row;
                    int CurrentRow = 1;

                    // StreamWriter with Encoding.UTF8 writes a byte order mark at the start of the
                    // output.
                    using (StreamWriter sw = new StreamWriter(MS, Encoding.UTF8))
                    {
                        for (; CurrentRow <= totalRowCount; CurrentRow++)
                        {
                            BuildRow(Worksheet, currentRow, CurrentRow, maxColumnNumber);
                            // The row number is passed so that the final record is written without
                            // a trailing newline.
                            WriteRecordToFile(currentRow, sw, CurrentRow, totalRowCount);
                            currentRow.Clear();
                        }
                    }
                }
                else
                {
                    // Thrown when no sheet has the exact requested name.
                    throw new Exception("Worksheet \"" + WorkSheetName + "\" not found.");
                }
                // ToArray is called after the writer is disposed, which flushes its buffered text;
                // MemoryStream.ToArray still works once the stream is closed.
                return MS.ToArray();
            }
        }

        private static string DuplicateTicksForSql(this string s)
        {
            return s.Replace("'", "''");
        }

        private static string GetCellText(ExcelRangeBase cell)
        {
            // An empty cell's null Value becomes "" so AddCellValue never sees null.
            return cell.Value != null ? cell.Value.ToString() : string.Empty;
        }

        /// <summary>
        /// Joins the items with the delimiter, optionally followed by a space, optionally wraps
        /// each item in the qualifier and optionally doubles single quotes. For example, ["x","y"]
        /// with "," gives x,y, and with qualifier "'" it gives 'x','y'.
        /// </summary>
        private static string ToDelimitedString(this List<string> list, string delimiter = ":", bool insertSpaces = false, string qualifier = "", bool duplicateTicksForSQL = false)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                var s = duplicateTicksForSQL ? DuplicateTicksForSql(list[i]) : list[i];
                sb.Append(qualifier == string.Empty ? s : string.Format("{1}{0}{1}", s, qualifier));
                if (i < list.Count - 1)
                {
                    sb.Append(delimiter);
                    if (insertSpaces)
                    {
                        sb.Append(' ');
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every record except the last ends with the writer's newline, so the output has no
        /// trailing line break.
        /// </summary>
        private static void WriteRecordToFile(List<string> record, StreamWriter sw, int rowNumber, int totalRowCount)
        {
            string s = record.ToDelimitedString(",");
            if (rowNumber == totalRowCount)
            {
                sw.Write(s);
            }
            else
            {
                sw.WriteLine(s);
            }
        }
    }
}
